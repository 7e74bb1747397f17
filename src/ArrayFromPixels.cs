using System;
using UnityEngine;

/// <summary>
/// The pixels of a map image, one value per pixel (the colour as 0xRRGGBB), addressed by world
/// position with the image's centre at 0, 0.
/// </summary>
public class ArrayFromPixels<T>
{
    private T[] values;
    private int width;
    private int height;

    public ArrayFromPixels(Color32[] _pixels, int _width, int _height)
    {
        this.width = _width;
        this.height = _height;
        this.values = new T[_pixels.Length];
        for (int i = 0; i < _pixels.Length; i++)
        {
            uint rgb = ((uint)_pixels[i].r << 16) | ((uint)_pixels[i].g << 8) | _pixels[i].b;
            this.values[i] = (T)Convert.ChangeType(rgb, typeof(T));
        }
    }

    public bool Contains(int _x, int _z)
    {
        int x = _x + this.width / 2;
        int z = _z + this.height / 2;
        return x >= 0 && x < this.width && z >= 0 && z < this.height;
    }

    public T this[int _x, int _z]
    {
        get { return this.values[(_z + this.height / 2) * this.width + _x + this.width / 2]; }
    }
}
