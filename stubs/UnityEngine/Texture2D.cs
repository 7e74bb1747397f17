// Stand-in for UnityEngine.Texture2D and TextureFormat (engine texture): it keeps its size;
// LoadImage reads the size from PNG data and refuses anything else.
namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public class Texture2D : Object
    {
        public Texture2D(int _width, int _height)
            : this(_width, _height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int _width, int _height, TextureFormat _format, bool _mipmap)
        {
            width = _width;
            height = _height;
        }

        public int width { get; private set; }

        public int height { get; private set; }

        public bool LoadImage(byte[] _data)
        {
            byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
            if (_data == null || _data.Length < 24)
            {
                return false;
            }
            for (int i = 0; i < signature.Length; i++)
            {
                if (_data[i] != signature[i])
                {
                    return false;
                }
            }
            width = (_data[16] << 24) | (_data[17] << 16) | (_data[18] << 8) | _data[19];
            height = (_data[20] << 24) | (_data[21] << 16) | (_data[22] << 8) | _data[23];
            return true;
        }
    }
}
