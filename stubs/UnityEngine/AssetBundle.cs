// Stand-in of Unity's AssetBundle: a blank bundle; each asset asked for is a blank placeholder.
using System;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public Object mainAsset { get { return Resources.Placeholder(name, typeof(GameObject)); } }
        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type) { return Resources.Placeholder(name, type); }
        public Object[] LoadAll() { return new Object[0]; }
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }
}
