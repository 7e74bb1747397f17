// Stand-in for UnityEngine.Resources, AssetBundle and their requests (engine asset loading). There is
// no asset database: Resources finds text and byte files under <dataPath>/Resources by path and
// hands them out as TextAssets, and PNG files as Texture2Ds where a texture is asked for; an
// AssetBundle holds the assets added to it by name.
using System;
using System.Collections.Generic;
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
            if (_type == typeof(Texture2D) && File.Exists(image))
            {
                Texture2D texture = new Texture2D(1, 1) { name = Path.GetFileNameWithoutExtension(image) };
                return texture.LoadImage(File.ReadAllBytes(image)) ? texture : null;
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

    public class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public void Add(string _name, Object _asset)
        {
            assets[_name] = _asset;
        }

        public Object LoadAsset(string _name)
        {
            Object asset;
            return assets.TryGetValue(_name, out asset) ? asset : null;
        }

        public AssetBundleRequest LoadAssetAsync(string _name)
        {
            return new AssetBundleRequest { asset = LoadAsset(_name) };
        }

    }
}
