// Stand-in for the Unity engine: the assets the host has put under a path.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            assets.TryGetValue(path, out Object asset);
            return asset;
        }

        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
        }
    }
}
