using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bezier curves of world generation.
/// </summary>
public class Bezier
{
    /// <summary>_pointsOnCurve points, evenly spaced in the curve's parameter, of the Bezier curve of the control points.</summary>
    public void BezierVector2D(Vector2[] _controlPoints, int _pointsOnCurve, out List<Vector2> _curve)
    {
        _curve = new List<Vector2>();
        Vector2[] work = new Vector2[_controlPoints.Length];
        for (int i = 0; i < _pointsOnCurve; i++)
        {
            float t = _pointsOnCurve > 1 ? (float)i / (_pointsOnCurve - 1) : 0f;
            _controlPoints.CopyTo(work, 0);
            for (int n = work.Length - 1; n > 0; n--)
            {
                for (int j = 0; j < n; j++)
                {
                    work[j] = work[j] + (work[j + 1] - work[j]) * t;
                }
            }
            _curve.Add(work[0]);
        }
    }
}
