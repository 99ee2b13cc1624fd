// Stand-in for UnityEngine's Resources (engine stand-in: prefabs the host registered, blank placeholders for any other path;
// a path registered with a builder that gives null is an asset the game lacks, and loads as null).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Resources
    {
        internal static Dictionary<string, Func<GameObject>> s_Prefabs = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
        static Dictionary<string, GameObject> s_Built = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        static Dictionary<string, Object> s_Placeholders = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        // Untyped: the prefab if one is registered; otherwise a material (src/'s only untyped loads are materials).
        public static Object Load(string path)
        {
            GameObject prefab = LoadPrefab(path);
            // A path with no registered builder gives a blank placeholder material here, unlike
            // Unity, which returns null when no asset is found at the path.
            return (object)prefab != null || s_Prefabs.ContainsKey(path) ? prefab : Placeholder(path, typeof(Material));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject prefab = LoadPrefab(path);
            if ((object)prefab != null)
            {
                if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
                {
                    return prefab;
                }
                Component c = prefab.GetComponent(systemTypeInstance);
                if ((object)c != null)
                {
                    return c;
                }
            }
            else if (s_Prefabs.ContainsKey(path))
            {
                return null;
            }
            // An unregistered path, or a registered prefab lacking the asked-for component, gives
            // a placeholder of the asked type here, unlike Unity, which returns null.
            return Placeholder(path, systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance);
        }

        /// <summary>
        /// The body is empty, so nothing is freed, unlike Unity, which unloads the asset from
        /// memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        /// <summary>
        /// Nothing is unloaded here; Unity releases assets that nothing references any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        static string FileName(string path)
        {
            return path.Substring(path.LastIndexOf('/') + 1);
        }

        // The registered builder runs once, in the asset scope (no lifecycle, not in the scene).
        static GameObject LoadPrefab(string path)
        {
            GameObject prefab;
            if (s_Built.TryGetValue(path, out prefab))
            {
                return prefab;
            }
            Func<GameObject> build;
            if (!s_Prefabs.TryGetValue(path, out build))
            {
                return null;
            }
            PlayerLoop.s_AssetDepth++;
            try
            {
                prefab = build();
            }
            finally
            {
                PlayerLoop.s_AssetDepth--;
            }
            if ((object)prefab != null && prefab.m_Name == "New Game Object")
            {
                prefab.m_Name = FileName(path);
            }
            s_Built[path] = prefab;
            return prefab;
        }

        static Object Placeholder(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            Object asset;
            if (s_Placeholders.TryGetValue(key, out asset))
            {
                return asset;
            }
            string name = FileName(path);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                PlayerLoop.s_AssetDepth++;
                try
                {
                    GameObject go = new GameObject(name);
                    asset = type == typeof(GameObject) ? (Object)go : go.AddComponent(type);
                }
                finally
                {
                    PlayerLoop.s_AssetDepth--;
                }
            }
            else
            {
                asset = Object.NewInstance(type);
                asset.m_Name = name;
            }
            asset.m_IsAsset = true;
            s_Placeholders[key] = asset;
            return asset;
        }

        internal static void Reset()
        {
            s_Prefabs.Clear();
            s_Built.Clear();
            s_Placeholders.Clear();
        }
    }
}
