// Stand-in for the Unity engine's Resources: loads what Unity would find under a "Resources" folder from
// the folder "Resources" beside the running assemblies (src/Resources, copied there by the build).
// Data files (.csv, .txt, .json, .bytes) are TextAssets; a plain .prefab file (see PrefabFile) is a
// GameObject that is an asset, not in the scene; art and sound (materials, atlases, fonts, audio clips
// and any other engine object type asked for) are blank placeholders of the asked type named after
// their path, since nothing is drawn or played here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] sTextExtensions = { ".csv", ".txt", ".json", ".bytes" };
        private static readonly string[] sPrefabExtension = { ".prefab" };

        // Folders of art that the scripts load with a plain Load(path) and cast to its type
        // (SoundManager: (AudioClip)Resources.Load("Sound/Music/Button")).
        private static readonly KeyValuePair<string, Type>[] sArtFolders =
        {
            new KeyValuePair<string, Type>("Sound/", typeof(AudioClip)),
        };

        private static readonly Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<(string, Type), Object> sPlaceholders = new Dictionary<(string, Type), Object>();

        // The stand-in's own, not Unity's: the folder it loads from.
        public static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        private static Object Load(string path, Type type)
        {
            if (path == null) throw new ArgumentNullException(nameof(path));
            path = path.Replace('\\', '/').Trim().TrimStart('/');

            bool wantsObject = type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type);
            if (wantsObject)
            {
                GameObject prefab = LoadPrefab(path);
                if (prefab != null)
                {
                    if (type.IsInstanceOfType(prefab)) return prefab;
                    return prefab.GetComponent(type);
                }
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path, sTextExtensions);
                if (file != null)
                {
                    return new TextAsset(AssetName(path), File.ReadAllText(file));
                }
            }
            if (type == typeof(Object))
            {
                foreach (KeyValuePair<string, Type> folder in sArtFolders)
                {
                    if (path.StartsWith(folder.Key, StringComparison.OrdinalIgnoreCase)) return Placeholder(path, folder.Value);
                }
                return null;
            }
            if (type == typeof(GameObject) || type == typeof(TextAsset) || !typeof(Object).IsAssignableFrom(type) || type.IsAbstract)
            {
                return null;
            }
            return Placeholder(path, type);
        }

        // Unity frees the assets nothing holds; here assets hold nothing worth freeing.
        public static AsyncOperation UnloadUnusedAssets()
        {
            var operation = new AsyncOperation();
            operation.progress = 1f;
            operation.isDone = true;
            return operation;
        }

        private static GameObject LoadPrefab(string path)
        {
            if (sPrefabs.TryGetValue(path, out GameObject cached) && cached != null) return cached;
            string file = FindFile(path, sPrefabExtension);
            if (file == null) return null;
            GameObject prefab = PrefabFile.Read(File.ReadAllText(file), file);
            sPrefabs[path] = prefab;
            return prefab;
        }

        private static Object Placeholder(string path, Type type)
        {
            if (sPlaceholders.TryGetValue((path, type), out Object cached) && cached != null) return cached;
            Object asset;
            if (typeof(Component).IsAssignableFrom(type))
            {
                var holder = new GameObject(AssetName(path), false);
                asset = holder.AttachNew(type);
            }
            else
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = AssetName(path);
            }
            sPlaceholders[(path, type)] = asset;
            return asset;
        }

        private static string AssetName(string path)
        {
            int slash = path.LastIndexOf('/');
            return slash < 0 ? path : path.Substring(slash + 1);
        }

        // The file for a path given without its extension; as in Unity, the case of the letters may differ.
        private static string FindFile(string path, string[] extensions)
        {
            string root = Root;
            foreach (string ext in extensions)
            {
                string exact = Path.Combine(root, path + ext);
                if (File.Exists(exact)) return exact;
            }
            string[] parts = path.Split('/');
            string dir = root;
            for (int i = 0; i < parts.Length - 1 && dir != null; i++)
            {
                dir = Match(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], parts[i]);
            }
            if (dir == null || !Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir);
            foreach (string ext in extensions)
            {
                string found = Match(files, parts[parts.Length - 1] + ext);
                if (found != null) return found;
            }
            return null;
        }

        private static string Match(string[] entries, string name)
        {
            foreach (string entry in entries)
            {
                if (string.Equals(Path.GetFileName(entry), name, StringComparison.OrdinalIgnoreCase)) return entry;
            }
            return null;
        }
    }
}
