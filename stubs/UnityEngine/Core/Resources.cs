// Stand-in for Unity's UnityEngine.Resources: text files under the resources folder, prefabs from Prefabs.txt, blank art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] _textExtensions = { ".txt", ".json", ".csv", ".xml", ".bytes" };
        private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, null);

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>A prefab or declared asset of Prefabs.txt, a text file, else a blank object or art placeholder named after the path.</summary>
        internal static Object Load(string path, Type type)
        {
            path = path.Trim('/');
            if (type == typeof(TextAsset) || (type == null && !Prefabs.Has(path) && TextFile(path) != null))
            {
                string file = TextFile(path);
                return file == null ? null : Cached(path, typeof(TextAsset), () => new TextAsset(File.ReadAllText(file)) { name = Last(path) });
            }
            Type art = Prefabs.ArtType(path);
            if (type == null && art != null)
            {
                type = art;
            }
            if (type == null || type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = (GameObject)Cached(path, typeof(GameObject), () => Prefabs.Build(path));
                return type != null && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
            }
            return Cached(path, type, () =>
            {
                var o = (Object)Activator.CreateInstance(type, true);
                o.name = Last(path);
                return o;
            });
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o);
        }

        /// <summary>What the folder holds: its prefabs and assets listed in Prefabs.txt and its text files.</summary>
        private static Object[] LoadAll(string path, Type type)
        {
            string prefix = path.Trim('/') + "/";
            var found = new List<Object>();
            foreach (string listed in Prefabs.Paths())
            {
                if (!listed.StartsWith(prefix) && prefix != "/")
                {
                    continue;
                }
                Type art = Prefabs.ArtType(listed);
                if (art != null)
                {
                    if (type.IsAssignableFrom(art))
                    {
                        found.Add(Load(listed, art));
                    }
                    continue;
                }
                var go = (GameObject)Load(listed, typeof(GameObject));
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                else if (typeof(Component).IsAssignableFrom(type))
                {
                    found.AddRange(Array.FindAll(go.GetComponents<Component>(), c => type.IsInstanceOfType(c)));
                }
            }
            string dir = Path.Combine(Host.ResourcesPath, path.Trim('/'));
            if (type.IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                {
                    if (Array.IndexOf(_textExtensions, Path.GetExtension(file)) >= 0)
                    {
                        string rel = Path.GetRelativePath(Host.ResourcesPath, file).Replace('\\', '/');
                        found.Add(Load(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length), typeof(TextAsset)));
                    }
                }
            }
            return found.ToArray();
        }

        private static string TextFile(string path)
        {
            foreach (string ext in _textExtensions)
            {
                string file = Path.Combine(Host.ResourcesPath, path + ext);
                if (File.Exists(file))
                {
                    return file;
                }
            }
            return null;
        }

        private static Object Cached(string path, Type type, Func<Object> make)
        {
            string key = type.FullName + "|" + path;
            if (!_cache.TryGetValue(key, out Object o) || !o)
            {
                _cache[key] = o = make();
            }
            return o;
        }

        internal static string Last(string path) => path.Substring(path.LastIndexOf('/') + 1);

        internal static void Reset()
        {
            Prefabs.Reset();
        }
    }
}
