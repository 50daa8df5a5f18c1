// Stand-in of Unity's Resources: reads "<path>.*" under the Resources folder beside the program
// (.xml/.txt/.bytes... give a TextAsset); anything else is a blank placeholder of the asked type
// (a GameObject template for prefabs). Never null; the same path gives the same asset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.FullName;
            Object asset;
            if (cache.TryGetValue(key, out asset) && asset) return asset;
            asset = null;
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path);
                if (file != null) asset = new TextAsset(File.ReadAllBytes(file));
            }
            if (asset == null) asset = Placeholder(path, systemTypeInstance);
            asset.name = Path.GetFileName(path);
            return cache[key] = asset;
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(Root, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, stem + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta")) return f;
            return null;
        }

        // A blank object of the asked type: a GameObject template (with the component when a
        // component type is asked) or an empty asset.
        internal static Object Placeholder(string name, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(Path.GetFileName(name), true);
                if (!typeof(Component).IsAssignableFrom(type)) return go;
                return go.GetComponent(type) ?? go.transform;
            }
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return new GameObject(Path.GetFileName(name), true);
            try { return (Object)Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type); }
        }

        internal static void Forget() { cache.Clear(); }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }
}
