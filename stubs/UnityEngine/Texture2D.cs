// Stand-in for UnityEngine.Texture2D and TextureFormat (engine texture): it keeps its size and
// pixels; LoadImage decodes PNG data (through StbImageSharp) and refuses anything else.
// GetPixels and GetPixels32 give the pixels row by row from the bottom row up, as the engine does. SetPixel and
// GetPixel write and read one pixel; ReadPixels copies from the screen, which nothing is drawn on
// here: its pixels are the cleared black.
using StbImageSharp;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public class Texture2D : Texture
    {
        private Color32[] pixels;

        public Texture2D(int _width, int _height)
            : this(_width, _height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int _width, int _height, TextureFormat _format, bool _mipmap)
        {
            width = _width;
            height = _height;
            pixels = new Color32[_width * _height];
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
            ImageResult image = ImageResult.FromMemory(_data, ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            pixels = new Color32[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int source = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color32(image.Data[source], image.Data[source + 1], image.Data[source + 2], image.Data[source + 3]);
                }
            }
            return true;
        }

        public void SetPixel(int _x, int _y, Color _color)
        {
            pixels[_y * width + _x] = _color;
        }

        public Color GetPixel(int _x, int _y)
        {
            return pixels[Mathf.Clamp(_y, 0, height - 1) * width + Mathf.Clamp(_x, 0, width - 1)];
        }

        /// <summary>The pixels set are what the texture shows; nothing is uploaded here.</summary>
        public void Apply()
        {
        }

        public void ReadPixels(Rect _source, int _destX, int _destY)
        {
            for (int y = 0; y < (int)_source.height && _destY + y < height; y++)
            {
                for (int x = 0; x < (int)_source.width && _destX + x < width; x++)
                {
                    pixels[(_destY + y) * width + _destX + x] = new Color32(0, 0, 0, 255);
                }
            }
        }

        public Color[] GetPixels()
        {
            Color[] colors = new Color[pixels.Length];
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = pixels[i];
            }
            return colors;
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])pixels.Clone();
        }
    }
}
