// Stand-in for UnityEngine.Resources (Unity engine): Load(path) gives the asset the host registered for that path
// (built once, then cached). GameObjects made while an asset is built are assets ("prefabs"): outside the scene,
// no messages, not found by Find; Instantiate makes scene copies of them. An unregistered path gives a blank
// GameObject asset named after the path's last part.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> builders = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static int building;

        // HOST
        public static void Register(string path, Func<Object> build)
        {
            builders[path] = build;
            cache.Remove(path);
        }

        // HOST / tests
        public static void Clear()
        {
            builders.Clear();
            cache.Clear();
        }

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object asset) && asset) return asset;
            building++;
            try
            {
                asset = builders.TryGetValue(path, out Func<Object> build) ? build() : new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            }
            finally
            {
                building--;
            }
            cache[path] = asset;
            return asset;
        }
    }
}
