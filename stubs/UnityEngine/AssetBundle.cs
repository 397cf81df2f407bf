// Stand-in for UnityEngine.AssetBundle: bundles are Unity's binary format and the repository holds
// none, so every bundle (from a file, from memory, or missing) is blank and hands out placeholders
// for the assets asked of it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();

        internal AssetBundle(string bundleName) { name = bundleName; }

        public static AssetBundle CreateFromFile(string path) { return new AssetBundle(System.IO.Path.GetFileNameWithoutExtension(path ?? "")); }
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle("memory"); }

        public Object mainAsset { get { return Load(name, typeof(Object)); } }

        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type)
        {
            string key = type.FullName + ":" + name;
            if (!m_assets.TryGetValue(key, out Object asset) || !asset)
                m_assets[key] = asset = Placeholders.Asset(type, name);
            return asset;
        }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object asset in m_assets.Values) DestroyImmediate(asset);
            m_assets.Clear();
        }
    }
}
