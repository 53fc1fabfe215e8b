// The example plays the engine's part: it starts the game (MainGame, as the first scene holds it),
// runs the frames until the login is done, then reads commands from standard input.
//   open <dialog> <content_id> <data>  data: dragon:<type>, skill:<type>:<skill_id>, or JSON
//                                      (now+N in it is the server time N seconds on)
//   new <path> <Component>...         a new object (under the object the path leads to) with components
//   prefab <path> <Component>...      the same, built as a prefab placeholder: its fields filled with children
//   call <path> <Component>.<Method> [json args]
//   invoke <Type>.<member>....<Method> [json args]   a method reached from a class of the game
//                                      (a callback left null prints what it is handed)
//   set <path> <Component>.<field> <json>   (a string names an object's path for a component field)
//   click <path>                       an NGUI click on the object
//   mouse <x> <y> | mouse up           the left button goes down (or moves) at x, y, or comes up
//   wait <seconds>                     runs the frames
//   show [path]                        the active objects with their labels, sprites, buttons, sliders, meshes
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using JsonFx.Json;
using SELSAVIO;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = Encoding.UTF8;
        new GameObject("MainGame").AddComponent<MainGame>();
        Engine.RunUntil(() => AccountProxy.UserID != 0, 5);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    private static void Run(string line)
    {
        string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "open":
                GKFrameManager.Instance.Show(words[1], words[2], Data(words[2], words[3]));
                break;
            case "new":
            case "prefab":
                int slash = words[1].LastIndexOf('/');
                Transform parent = slash > 0 ? Object(words[1].Substring(0, slash)).transform : null;
                string[] types = line.Split(' ', StringSplitOptions.RemoveEmptyEntries)[2..];
                GameObject go = words[0] == "new" ? new GameObject()
                    : UnityEngine.Object.Instantiate(Prefabs.Load(JsonWriter.Serialize(new Dictionary<string, object> { { "components", types } }), "prefab"));
                go.name = words[1].Substring(slash + 1);
                go.transform.SetParent(parent, false);
                if (words[0] == "new") foreach (string name in types) go.AddComponent(Type(name));
                break;
            case "call":
                Component target = Part(words[1], words[2], out string method);
                Invoke(target, target.GetType(), method, words.Length > 3 ? words[3] : null);
                break;
            case "invoke":
                string[] chain = words[1].Split('.');
                Type type = Array.Find(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == "Game").GetType(chain[0]);
                object owner = null;
                for (int i = 1; i < chain.Length - 1; i++)
                {
                    MemberInfo member = type.GetMember(chain[i])[0];
                    owner = member is PropertyInfo p ? p.GetValue(owner) : ((FieldInfo)member).GetValue(owner);
                    type = owner.GetType();
                }
                Invoke(owner, type, chain[chain.Length - 1], line.Split(' ', 3).Length > 2 ? line.Split(' ', 3)[2] : null);
                break;
            case "set":
                Component part = Part(words[1], words[2], out string field);
                FieldInfo f = part.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                using (JsonDocument doc = JsonDocument.Parse(words[3]))
                {
                    if (f != null) f.SetValue(part, Value(doc.RootElement, f.FieldType));
                    else
                    {
                        PropertyInfo p = part.GetType().GetProperty(field);
                        p.SetValue(part, Value(doc.RootElement, p.PropertyType));
                    }
                }
                break;
            case "click":
                UICamera.Notify(Object(words[1]), "OnClick");
                break;
            case "mouse":
                if (words[1] == "up") Engine.MouseUp();
                else Engine.MouseDown(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "wait":
                Engine.Run(float.Parse(words[1]));
                break;
            case "show":
                if (words.Length > 1) Print(Object(words[1]).transform, 0);
                else
                {
                    foreach (GameObject root in Engine.Objects())
                    {
                        if (root.transform.parent == null && root.activeInHierarchy) Print(root.transform, 0);
                    }
                }
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    /// <summary>Calls the method with the JSON args (an array of them, or the one), printing what it gives.</summary>
    private static void Invoke(object target, Type type, string method, string json)
    {
        MethodInfo m = Array.Find(type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic),
            mi => mi.Name == method);
        if (m == null) throw new ArgumentException("no method " + method);
        ParameterInfo[] ps = m.GetParameters();
        object[] args = new object[ps.Length];
        if (json != null)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                JsonElement[] given = doc.RootElement.ValueKind == JsonValueKind.Array && (ps.Length != 1 || !ps[0].ParameterType.IsArray && !typeof(System.Collections.IList).IsAssignableFrom(ps[0].ParameterType))
                    ? new List<JsonElement>(doc.RootElement.EnumerateArray()).ToArray() : new[] { doc.RootElement };
                for (int i = 0; i < given.Length; i++) args[i] = Value(given[i], ps[i].ParameterType);
            }
        }
        for (int i = 0; i < ps.Length; i++)
        {
            if (args[i] == null && ps[i].HasDefaultValue) args[i] = ps[i].DefaultValue;
            else if (args[i] == null && ps[i].ParameterType.IsGenericType && ps[i].ParameterType.GetGenericTypeDefinition() == typeof(Action<>))
            {
                args[i] = typeof(Program).GetMethod(nameof(Callback), BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(ps[i].ParameterType.GetGenericArguments()).Invoke(null, null);
            }
        }
        object result = m.Invoke(target, args);
        if (m.ReturnType != typeof(void)) Console.WriteLine("= " + Show(result));
    }

    /// <summary>A callback that prints what it is handed.</summary>
    private static Action<T> Callback<T>()
    {
        return value => Console.WriteLine("callback: " + Show(value));
    }

    /// <summary>The JSON data type of the contents that take JSON.</summary>
    private static readonly Dictionary<string, Type> dataTypes = new Dictionary<string, Type>
    {
        { "build_fog_tower_list", typeof(List<MapViewPoint>) },
    };

    private static object Data(string contentId, string data)
    {
        string[] parts = data.Split(':');
        DragonVO dragon = parts.Length > 1 ? DragonProxy.Instance.dragons.Find(d => d.DragonType.ToString() == parts[1]) : null;
        switch (parts[0])
        {
            case "dragon":
                return dragon;
            case "skill":
                return new Dictionary<string, object>
                {
                    { "dragon", dragon }, { "skill", dragon.SkillList.Find(s => s.gds.DRAGON_SKILL_ID.ToString() == parts[2]) }
                };
        }
        data = Regex.Replace(data, @"now\+(\d+)", m => (Settings.ServerTime + int.Parse(m.Groups[1].Value)).ToString());
        Type type;
        return JsonReader.Deserialize(data, dataTypes.TryGetValue(contentId, out type) ? type : typeof(object));
    }

    private static GameObject Object(string path)
    {
        GameObject go = Engine.Find(path, true);
        if (go == null) throw new ArgumentException("no object " + path);
        return go;
    }

    private static Type Type(string name)
    {
        Type t = Engine.FindType(name);
        if (t == null) throw new ArgumentException("no component " + name);
        return t;
    }

    private static Component Part(string path, string member, out string name)
    {
        int dot = member.LastIndexOf('.');
        name = member.Substring(dot + 1);
        Component c = Object(path).GetComponent(Type(member.Substring(0, dot)));
        if (c == null) throw new ArgumentException(path + " has no " + member.Substring(0, dot));
        return c;
    }

    /// <summary>A JSON value for a parameter or field; a string names an object's path where a scene object is wanted.</summary>
    private static object Value(JsonElement json, Type type)
    {
        if (json.ValueKind == JsonValueKind.String && typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            GameObject go = Object(json.GetString());
            return type == typeof(GameObject) ? go : go.GetComponent(type);
        }
        return JsonReader.Deserialize(json.GetRawText(), type);
    }

    private static string Show(object value)
    {
        return value is string s ? s : JsonWriter.Serialize(value is UnityEngine.Object o ? o.ToString() : value);
    }

    private static void Print(Transform t, int depth)
    {
        if (!t.gameObject.activeInHierarchy) return;
        StringBuilder sb = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
        foreach (Component c in t.gameObject.GetComponents<Component>())
        {
            switch (c)
            {
                case UILabel label:
                    sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
                    break;
                case UISprite sprite:
                    sb.Append(" sprite:").Append(sprite.spriteName);
                    break;
                case UITexture texture:
                    sb.Append(" texture:").Append(texture.mainTexture == null ? "none" : texture.mainTexture.name);
                    break;
                case UIButton button:
                    sb.Append(button.isEnabled ? " [button]" : " [button disabled]");
                    break;
                case UISlider slider:
                    sb.Append(" slider:").Append(slider.value.ToString("0.##"));
                    break;
                case UIInput input:
                    sb.Append(" input:\"").Append(input.value).Append('"');
                    break;
                case MeshFilter filter when filter.sharedMesh != null:
                    sb.Append(" mesh:").Append(filter.sharedMesh.vertices.Length).Append(" vertices, ").Append(filter.sharedMesh.triangles.Length / 3).Append(" triangles");
                    break;
            }
        }
        if (t.localPosition != Vector3.zero) sb.Append(' ').Append(t.localPosition);
        Console.WriteLine(sb.ToString());
        foreach (Transform child in t) Print(child, depth + 1);
    }
}
