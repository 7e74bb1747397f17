/*
 * Copies a texture's top pixel row into a colour lookup table indexed by a fraction.
 */
using UnityEngine;

public class ColorSpectrum
{
    private Color[] pixels;

    public ColorSpectrum(Texture2D _tex)
    {
        Color[] allPixels = _tex.GetPixels();
        pixels = new Color[_tex.width];
        // GetPixels lists rows bottom-up, so (height-1)*width starts the top row.
        for (int i = 0; i < _tex.width; i++)
            pixels[i] = allPixels[i + ((_tex.height - 1) * _tex.width)];
    }

    public static ColorSpectrum FromResource(string _filename)
    {
        Texture2D tex = Resources.Load(_filename) as Texture2D;
        if (tex == null)
            return null;

        ColorSpectrum spectrum = new ColorSpectrum(tex);
        Resources.UnloadAsset(tex);
        return spectrum;
    }

    public Color GetValue(float _v)
    {
        // Width 256 and 0.5 give index 128; _v must lie in [0,1).
        return pixels[(int)(pixels.Length * _v)];
    }

    public static bool Exists(string _filename)
    {
        return Resources.Load(_filename) != null;
    }
}
