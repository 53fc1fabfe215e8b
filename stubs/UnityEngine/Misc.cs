// Unity engine stand-in: logging, time, input, resources and the plain built-in components
// (textures, materials, meshes, camera, collider).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void Log(object message, LogType type, string stackTrace = "")
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);
            logMessageReceived?.Invoke(text, stackTrace, type);
        }
    }

    /// <summary>Writes to the console, and to whoever listens to Application.logMessageReceived.</summary>
    public static class Debug
    {
        public static void Log(object message) { Application.Log(message, LogType.Log); }
        public static void LogWarning(object message) { Application.Log(message, LogType.Warning); }
        public static void LogError(object message) { Application.Log(message, LogType.Error); }

        public static void LogException(Exception exception)
        {
            Application.Log(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>Seconds since start that Time.timeScale does not slow down.</summary>
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        internal static bool held;
        internal static bool down;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 can ever report a press here, so buttons 1 and 2 always give false; Unity
        /// reports presses of every mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
    }

    /// <summary>Reads assets from the Resources folder beside the running program.</summary>
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(root, path);
            if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".prefab"))
            {
                GameObject prefab;
                if (!prefabs.TryGetValue(path, out prefab) || prefab == null)
                {
                    prefab = Prefabs.Load(File.ReadAllText(file + ".prefab"), Path.GetFileName(path));
                    prefabs[path] = prefab;
                }
                return prefab;
            }
            if (type.IsAssignableFrom(typeof(Texture2D)) && File.Exists(file + ".png"))
            {
                // The .png file is only checked for existence and never read, so the texture holds
                // no image data, unlike Unity, which loads the picture with its real size.
                return new Texture2D(0, 0) { name = Path.GetFileName(path) };
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in new[] { ".json", ".txt", ".bytes" })
                {
                    if (File.Exists(file + ext))
                    {
                        return new TextAsset(File.ReadAllText(file + ext)) { name = Path.GetFileName(path) };
                    }
                }
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public enum TextureWrapMode
    {
        Repeat,
        Clamp
    }

    public class Texture : Object
    {
        public TextureWrapMode wrapMode = TextureWrapMode.Clamp;
    }

    public class Texture2D : Texture
    {
        /// <summary>A blank texture: no pixels are kept.</summary>
        public Texture2D(int width, int height)
        {
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;

        public Material(string name)
        {
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
    }

    public class MeshFilter : Component
    {
        private bool ownMesh;
        public Mesh sharedMesh;

        /// <summary>Gives this filter its own copy of the shared mesh the first time it is read, or a new mesh when it has none.</summary>
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null)
                {
                    mesh = new Mesh();
                }
                else if (!ownMesh)
                {
                    // The instance takes the very same vertex and triangle arrays as the shared
                    // mesh, so changing an element of one changes the other; Unity gives the
                    // instance its own copies of the mesh data.
                    sharedMesh = new Mesh { name = sharedMesh.name + " Instance", vertices = sharedMesh.vertices, triangles = sharedMesh.triangles };
                    ownMesh = true;
                }
                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
                ownMesh = true;
            }
        }
    }

    public class MeshRenderer : Component
    {
        public Material[] sharedMaterials = new Material[0];

        /// <summary>Copies of the shared materials, for this renderer alone.</summary>
        public Material[] materials
        {
            get
            {
                // Every read wraps each material in a new copy here, so reading twice makes copies
                // of copies; Unity creates instance materials only the first time and then hands
                // back those same instances.
                sharedMaterials = Array.ConvertAll(sharedMaterials, m => new Material(m));
                return sharedMaterials;
            }
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera of the scene; tags are not kept, so it stands for the one tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.all)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled && go.activeInHierarchy) return camera;
                }
                return null;
            }
        }

        /// <summary>The world point of a screen point: the inverse of WorldToScreenPoint.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Only the camera's transform is applied here, with no projection or screen size, so
            // this differs from Unity's result for any camera with a real viewport.
            return transform.TransformPoint(position);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return transform.InverseTransformPoint(position);
        }
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size;
    }

    public struct RaycastHit
    {
    }

    /// <summary>The values kept on the device.</summary>
    public static class PlayerPrefs
    {
        /// <summary>Nothing is kept on this stand-in device, so every key gives its default.</summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            return defaultValue;
        }
    }
}
