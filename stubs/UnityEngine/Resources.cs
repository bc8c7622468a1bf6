// Stand-in for Unity's Resources folder: Assets/Resources. "Prefabs/X" is built from the plain
// description Prefabs/X.txt, a ".wav" file gives an AudioClip, any other file a TextAsset; a missing
// resource gives null, as in Unity.
//
// A prefab description has one line per object: "path = Type, Type" (the root's path is "."),
// where the types are component class names, each optionally followed by the values the prefab
// gives its fields ("UIGrid cellHeight=280"); a line holding only a path makes an object with no
// component. Parents are made before their children.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static Object Load(string path)
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset)) return asset;
            string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            string stem = Path.GetFileName(path);
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, stem + ".*").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem)
                : null;
            if (file == null) return null;
            if (path.StartsWith("Prefabs/") && file.EndsWith(".txt")) asset = BuildPrefab(stem, File.ReadAllLines(file));
            else if (file.EndsWith(".wav")) asset = AudioClip.FromWav(stem, File.ReadAllBytes(file));
            else asset = new TextAsset { name = stem, bytes = File.ReadAllBytes(file) };
            loaded[path] = asset;
            return asset;
        }

        static GameObject BuildPrefab(string name, string[] lines)
        {
            GameObject root = new GameObject(name, true);
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0) continue;
                string[] parts = line.Split(new[] { '=' }, 2);
                string path = parts[0].Trim();
                GameObject go = path == "." ? root : MakePath(root, path);
                if (parts.Length > 1)
                    foreach (string entry in parts[1].Split(','))
                    {
                        string[] words = entry.Trim().Split(' ');
                        Component c = go.AddComponent(FindType(words[0]));
                        foreach (string[] field in words.Skip(1).Select(w => w.Split('=')))
                        {
                            FieldInfo f = c.GetType().GetField(field[0]);
                            f.SetValue(c, Convert.ChangeType(field[1], f.FieldType, CultureInfo.InvariantCulture));
                        }
                    }
            }
            return root;
        }

        static GameObject MakePath(GameObject root, string path)
        {
            Transform cur = root.transform;
            foreach (string part in path.Split('/'))
            {
                Transform next = cur.Find(part);
                if (next == null)
                {
                    GameObject child = new GameObject(part, true);
                    child.SetParentInternal(cur);
                    next = child.transform;
                }
                cur = next;
            }
            return cur.gameObject;
        }

        static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in asm.GetExportedTypesSafe())
                    if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
            throw new InvalidOperationException("prefab names an unknown component type: " + name);
        }

        static Type[] GetExportedTypesSafe(this System.Reflection.Assembly asm)
        {
            try { return asm.IsDynamic ? Type.EmptyTypes : asm.GetExportedTypes(); }
            catch (Exception) { return Type.EmptyTypes; }
        }

        /// <summary>Every live GameObject in the scene (the game asks for no other type).</summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject g in Engine.roots.ToArray())
                foreach (Transform t in g.GetComponentsInChildren<Transform>(true))
                    if (type.IsInstanceOfType(t.gameObject)) found.Add(t.gameObject);
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes;
    }
}
