// Stand-in of Unity's WWW: reads file:// URLs at once (text, bytes, an assetBundle: a zip archive); any
// other scheme ends with an error, as without a network.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        readonly byte[] data;
        AssetBundle bundle;

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = url.Substring(7);
                try { path = Uri.UnescapeDataString(path); data = File.ReadAllBytes(path); }
                catch (Exception e) { error = "Couldn't open file " + path + ": " + e.Message; }
            }
            else error = "Could not resolve host: no network in the stand-in (" + url + ")";
            if (error != null) Debug.LogWarning("WWW " + error);
        }

        public string url { get; private set; }
        public string error { get; private set; }
        /// <summary>
        /// Always true here, because the constructor reads the file before returning. Unity's WWW
        /// loads asynchronously and becomes done only later.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public byte[] bytes { get { return data ?? new byte[0]; } }
        public string text { get { return data == null ? "" : TextAsset.Decode(data); } }

        public AssetBundle assetBundle
        {
            get { if (bundle == null && error == null) bundle = new AssetBundle(data) { name = Path.GetFileNameWithoutExtension(url) }; return bundle; }
        }

        public void Dispose() { }
    }
}
