// Stand-in of Unity's AndroidJavaClass: each static call goes to the C# handler registered for the
// Java class name (Register); without one it is logged and gives the default value.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        static readonly Dictionary<string, Func<string, object[], object>> handlers = new Dictionary<string, Func<string, object[], object>>();
        readonly string className;

        /// <summary>Hands the static calls on that Java class to handler(methodName, args). A name
        /// without a package stands for that class in any package.</summary>
        public static void Register(string className, Func<string, object[], object> handler) { handlers[className] = handler; }

        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object r = Call(methodName, args);
            return r is T ? (T)r : default(T);
        }

        object Call(string methodName, object[] args)
        {
            Func<string, object[], object> handler;
            if (handlers.TryGetValue(className, out handler) || handlers.TryGetValue(className.Substring(className.LastIndexOf('.') + 1), out handler))
                return handler(methodName, args ?? new object[0]);
            Debug.Log("AndroidJavaClass " + className + "." + methodName + ": no Java side");
            return null;
        }

        public void Dispose() { }
    }
}
