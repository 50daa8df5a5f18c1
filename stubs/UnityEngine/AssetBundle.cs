// Stand-in of Unity's AssetBundle: a plain zip archive of asset files (the build makes them from
// src/Resources). An entry named like the asset (any extension) is a TextAsset when the type asked
// allows one; other assets are blank placeholders, as art is missing; a name not in the archive is
// null, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();

        public AssetBundle() { }

        internal AssetBundle(byte[] archive)
        {
            using (ZipArchive zip = new ZipArchive(new MemoryStream(archive), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (entry.Name.Length == 0) continue;
                    MemoryStream data = new MemoryStream();
                    using (Stream s = entry.Open()) s.CopyTo(data);
                    entries[Path.GetFileNameWithoutExtension(entry.Name)] = data.ToArray();
                }
            }
        }

        /// <summary>The asset of a one-asset bundle.</summary>
        public Object mainAsset
        {
            get
            {
                foreach (string asset in entries.Keys) return Load(asset, typeof(Object));
                return null;
            }
        }

        public Object Load(string name) { return Load(name, typeof(Object)); }

        public Object Load(string name, Type type)
        {
            byte[] data;
            if (!entries.TryGetValue(name, out data)) return null;
            Object asset = type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(data) : Resources.Placeholder(name, type);
            asset.name = name;
            return asset;
        }

        public Object[] LoadAll()
        {
            List<Object> all = new List<Object>();
            foreach (string asset in entries.Keys) all.Add(Load(asset, typeof(Object)));
            return all.ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }
}
