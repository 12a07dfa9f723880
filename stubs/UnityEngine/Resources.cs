// Stand-in for the Unity engine: assets. A text asset is read from the data folder (GAME_DATA, or
// data/ beside the program): Load<TextAsset>("Config/RefCard") reads data/Config/RefCard.json
// (or .txt, .bytes), and is null where there is no such file. The project ships no art, so every
// other asset loads as a blank placeholder: a game object (see GameObject.CreatePlaceholder) or an
// empty object of the type asked.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (loaded.TryGetValue(key, out Object asset) && asset)
                return asset;
            string name = System.IO.Path.GetFileNameWithoutExtension(path);
            if (type == typeof(TextAsset))
                return TextAsset.Read(path);
            if (type == typeof(GameObject) || type == typeof(Object))
                asset = GameObject.CreateAsset(name);
            else if (typeof(Component).IsAssignableFrom(type))
                asset = GameObject.CreateAsset(name).GetComponent(type);
            else
                asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            loaded[key] = asset;
            return asset;
        }

        public static string dataPath
        {
            get { return Environment.GetEnvironmentVariable("GAME_DATA") ?? System.IO.Path.Combine(AppContext.BaseDirectory, "data"); }
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        internal static TextAsset Read(string path)
        {
            foreach (string ext in new[] { "", ".json", ".txt", ".bytes" })
            {
                string file = System.IO.Path.Combine(Resources.dataPath, path + ext);
                if (System.IO.File.Exists(file))
                {
                    byte[] bytes = System.IO.File.ReadAllBytes(file);
                    return new TextAsset { name = System.IO.Path.GetFileNameWithoutExtension(path), text = System.Text.Encoding.UTF8.GetString(bytes) };
                }
            }
            return null;
        }
    }
}
