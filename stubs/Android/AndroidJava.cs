// Android runtime stand-in (a device, not rebuilt): AndroidJavaClass and AndroidJavaObject. A call
// goes to the C# stand-in registered for that Java class name; any other call is written to the log
// and gives the default value.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>The stand-ins, by Java class name.</summary>
        public static readonly Dictionary<string, object> standIns = new Dictionary<string, object>
        {
            { "com.unity3d.player.UnityPlayer", new UnityPlayer() },
            { "com.elvaza.rok.soltebex.WancmsNativeLib", new WancmsNativeLib() },
        };

        public AndroidJavaClass(string className) : base(className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Call(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object result = Call(methodName, args);
            return result == null ? default(T) : (T)result;
        }

        public T GetStatic<T>(string fieldName)
        {
            return CallStatic<T>(fieldName);
        }

        private object Call(string methodName, object[] args)
        {
            object standIn;
            MethodInfo method = null;
            if (standIns.TryGetValue(className, out standIn))
            {
                method = Array.Find(standIn.GetType().GetMethods(), m => m.Name == methodName && m.GetParameters().Length == args.Length);
            }
            if (method == null)
            {
                Debug.Log("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
                return null;
            }
            return method.Invoke(standIn, args);
        }
    }
}
