// Stand-in for UnityEngine.Resources, AssetBundle and their requests (engine asset loading). There is
// no asset database: Resources finds text and byte files under <dataPath>/Resources by path and
// hands them out as TextAssets, PNG files as Texture2Ds and .prefab files as GameObjects (a
// placeholder prefab names its engine components, one a line), where the type asked for allows
// them; no asset bundle is built here, so a bundle holds no assets.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string _text)
        {
            text = _text;
            bytes = System.Text.Encoding.UTF8.GetBytes(_text);
        }

        internal TextAsset(byte[] _bytes)
        {
            bytes = _bytes;
            text = System.Text.Encoding.UTF8.GetString(_bytes);
        }

        public string text { get; }

        public byte[] bytes { get; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; protected set; } = true;

        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        private static readonly string[] extensions = { ".txt", ".xml", ".bytes", ".json", ".csv", "" };

        public static Object Load(string _path)
        {
            return Load(_path, typeof(Object));
        }

        public static Object Load(string _path, Type _type)
        {
            string image = Path.Combine(Application.dataPath, "Resources", _path + ".png");
            if (_type.IsAssignableFrom(typeof(Texture2D)) && File.Exists(image))
            {
                Texture2D texture = new Texture2D(1, 1) { name = Path.GetFileNameWithoutExtension(image) };
                return texture.LoadImage(File.ReadAllBytes(image)) ? texture : null;
            }
            string prefab = Path.Combine(Application.dataPath, "Resources", _path + ".prefab");
            if (_type.IsAssignableFrom(typeof(GameObject)) && File.Exists(prefab))
            {
                GameObject go = new GameObject(Path.GetFileNameWithoutExtension(prefab));
                foreach (string component in File.ReadAllLines(prefab))
                {
                    if (component.Trim().Length > 0)
                    {
                        go.AddComponent(typeof(GameObject).Assembly.GetType("UnityEngine." + component.Trim(), true));
                    }
                }
                return go;
            }
            foreach (string ext in extensions)
            {
                string file = Path.Combine(Application.dataPath, "Resources", _path + ext);
                if (File.Exists(file))
                {
                    TextAsset asset = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
                    return _type.IsInstanceOfType(asset) ? asset : null;
                }
            }
            return null;
        }

        public static T Load<T>(string _path) where T : Object
        {
            return Load(_path, typeof(T)) as T;
        }

        /// <summary>Nothing is held for a loaded asset beyond the object itself, which the caller lets go.</summary>
        public static void UnloadAsset(Object _asset)
        {
        }

        public static ResourceRequest LoadAsync(string _path)
        {
            return new ResourceRequest { asset = Load(_path) };
        }

        public static ResourceRequest LoadAsync(string _path, Type _type)
        {
            return new ResourceRequest { asset = Load(_path, _type) };
        }

    }

    /// <summary>No bundle file is read here (nothing builds one), so a bundle holds no assets.</summary>
    public class AssetBundle : Object
    {
        public Object LoadAsset(string _name)
        {
            return null;
        }

        public AssetBundleRequest LoadAssetAsync(string _name)
        {
            return new AssetBundleRequest { asset = LoadAsset(_name) };
        }

    }
}
