// Stand-in of Unity's Types: a type by full name from a named assembly.
using System;
using System.Reflection;

namespace UnityEngine
{
    public static class Types
    {
        public static Type GetType(string typeName, string assemblyName)
        {
            try { return Assembly.Load(assemblyName).GetType(typeName); }
            catch (Exception) { return null; }
        }
    }
}
