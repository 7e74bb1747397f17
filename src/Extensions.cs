using System.Globalization;
using UnityEngine;

/// <summary>
/// Extension methods shared by the game's code: numbers written the same in every locale, and
/// lookups on the engine's objects.
/// </summary>
public static class Extensions
{
    public static string ToCultureInvariantString(this float _value)
    {
        return _value.ToString(CultureInfo.InvariantCulture);
    }

    public static string ToCultureInvariantString(this float _value, string _format)
    {
        return _value.ToString(_format, CultureInfo.InvariantCulture);
    }

    public static string ToCultureInvariantString(this Vector3 _value)
    {
        return "(" + _value.x.ToCultureInvariantString() + ", " + _value.y.ToCultureInvariantString() + ", " + _value.z.ToCultureInvariantString() + ")";
    }

    public static string ToCultureInvariantString(this double _value)
    {
        return _value.ToString(CultureInfo.InvariantCulture);
    }

    public static string ToCultureInvariantString(this decimal _value)
    {
        return _value.ToString(CultureInfo.InvariantCulture);
    }

    public static string ToCultureInvariantString(this decimal _value, string _format)
    {
        return _value.ToString(_format, CultureInfo.InvariantCulture);
    }

    /// <summary>A difference of temperatures in degrees Fahrenheit, in degrees Celsius.</summary>
    public static float ToRelativeCelsius(this float _fahrenheit)
    {
        return _fahrenheit * 5f / 9f;
    }

    public static T GetOrAddComponent<T>(this GameObject _go) where T : Component
    {
        T component = _go.GetComponent<T>();
        return component != null ? component : _go.AddComponent<T>();
    }

    /// <summary>The first object of that name below the transform, searched depth first.</summary>
    public static Transform FindInChilds(this Transform _transform, string _name, bool _onlyActive = false)
    {
        foreach (Transform child in _transform)
        {
            if (_onlyActive && !child.gameObject.activeSelf)
            {
                continue;
            }
            if (child.name == _name)
            {
                return child;
            }
            Transform found = child.FindInChilds(_name, _onlyActive);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
