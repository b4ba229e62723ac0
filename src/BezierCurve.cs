/*
 * Evaluates a cubic Bezier curve over four stored control points. The points are set either by the
 * two-argument GetPoint just before evaluating, or by Reset to four points on the x axis. Velocity
 * and direction come from the first derivative.
 */
using UnityEngine;

public class BezierCurve : MonoBehaviour {
    private Vector3[] points;
    public Vector3 GetPoint(float t, Vector3[] _points)
    {
        points = _points;
        return GetPoint(t);
    }
    public Vector3 GetPoint (float t) {
        return Bezier.GetPoint(points[0], points[1], points[2], points[3], t);
    }

    public Vector3 GetVelocity (float t) {
        return Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t);
    }

    public Vector3 GetDirection (float t) {
        return GetVelocity(t).normalized;
    }

    public void Reset () {
        points = new Vector3[] {
            new Vector3(1f, 0f, 0f),
            new Vector3(2f, 0f, 0f),
            new Vector3(3f, 0f, 0f),
            new Vector3(4f, 0f, 0f)
        };
    }
}
