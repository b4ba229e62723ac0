/*
 * Draws a trail with two LineRenderers that share one point list. The second line sits 0.05
 * further along z, and each line has sprite markers at both ends. An EdgeCollider2D is rebuilt to
 * match the points. DrawStart resets the trail and either shows it or hides it. Each UpdatePos
 * call then appends a point, if it lies far enough from the last appended one, or else drags the
 * last point; the oldest points are dropped once the count passes i_MaxLen. Each append also
 * smooths the newest points with a Bezier curve and rebuilds the collider. ColorLine recolours the
 * first line and hides the whole trail after a delay.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class DrawLine : GameObj_Base
{
    public Transform point1;
    public SpriteRenderer point1_render;
    public Transform point2;
    public SpriteRenderer point2_render;
    [SerializeField]
    public Color line1color;
    public LineRenderer secondLine;
    public Transform sec_point1;
    public SpriteRenderer sec_point1_render;
    public Transform sec_point2;
    public SpriteRenderer sec_point2_render;
    [SerializeField]
    public Color sec_lineColor;

    public EdgeCollider2D m_Collider;
    public LineRenderer line;
    public BezierCurve m_Bezier_curve;
    private bool isTouchStarted;
    public List<Vector3> pointsList;
    private Vector3 mousePos;
    /// <summary>
    /// Minimum distance from the last appended point that a verified position needs before
    /// UpdatePos appends it instead of dragging the last point.
    /// </summary>
    public float f_min_len_pos = 0.015f;
    /// <summary>
    /// Maximum number of points kept; when an append goes past it, the oldest points are removed.
    /// </summary>
    public int i_MaxLen = 50;
    /// <summary>
    /// While true, dragging the head also pulls the tail forward so the length stays about the
    /// same; while false, the trail lengthens as the head moves.
    /// </summary>
    public bool b_Grow = true;
    private bool b_inited;

    public override void Init()
    {
        // Guard so a repeated Init keeps the existing point list.
        if (b_inited) return;

        line.useWorldSpace = true;
        pointsList = new List<Vector3>();
        b_inited = true;
    }
    /// <summary>
    /// Parks all four end markers at Find.hiddenPoint and ignores UpdatePos until DrawStart(true)
    /// is called.
    /// </summary>
    private void OnEnable()
    {
        EnableCircles(false, Find.hiddenPoint);
        isTouchStarted = false;
    }
    /// <summary>
    /// The start and end markers of each line are placed together at _pos, ready for a trail of one
    /// point.
    /// </summary>
    private void EnableCircles(bool value, Vector3 _pos)
    {
        point1.position = _pos;
        point1.gameObject.SetActive(value);

        point2.position = point1.position;
        point2.gameObject.SetActive(value);

        sec_point1.position = _pos;
        sec_point1.gameObject.SetActive(value);

        sec_point2.position = sec_point1.position;
        sec_point2.gameObject.SetActive(value);
    }
    public void DrawStop()
    {
        isTouchStarted = false;
    }

    /// <summary>
    /// With value true, starts a new trail at _pos; with false, clears it and deactivates the
    /// object. UpdatePos runs last because it needs isTouchStarted set and an empty list, so that
    /// the first point also places the start markers.
    /// </summary>
    public void DrawStart(bool value, Vector3 _pos)
    {
        if (value) gameObject.SetActive(true);

        isTouchStarted = value;

        EnableCircles(value, _pos);

        // Resets the reference point that PointNotNear measures from.
        v_Last_Point = _pos;

        line.positionCount = 0;
        line.startColor = line1color;
        line.endColor = line1color;
        point1_render.color = line1color;
        point2_render.color = line1color;

        secondLine.positionCount = 0;
        secondLine.startColor = sec_lineColor;
        secondLine.endColor = sec_lineColor;
        sec_point1_render.color = sec_lineColor;
        sec_point2_render.color = sec_lineColor;

        pointsList.RemoveRange(0, pointsList.Count);

        if (!value) gameObject.SetActive(false);

        if (value)
            UpdatePos(_pos, false);
    }

    /// <summary>
    /// Only the first line and its markers change colour; the second line keeps sec_lineColor. The
    /// delayed stop is started only while active, because coroutines cannot start on an inactive
    /// object.
    /// </summary>
    public void ColorLine(float _time, Color _color)
    {
        line.startColor = _color;
        line.endColor = _color;
        point1_render.color = _color;
        point2_render.color = _color;

        if (gameObject.activeInHierarchy) StartCoroutine(DelayedStop(_time));
    }
    private IEnumerator DelayedStop(float _time)
    {
        yield return new WaitForSeconds(_time);

        DrawStart(false, Find.hiddenPoint);
    }
    public void ForceStop()
    {
        DrawStart(false, Find.hiddenPoint);
    }
    /// <summary>
    /// Points are kept at z = -2 and the second line's copies at z = -1.95, so the second line
    /// draws behind the first.
    /// </summary>
    public void UpdatePos(Vector3 _pos,bool _verify)
    {
        if (isTouchStarted)
        {
            mousePos = _pos;
            mousePos.z = -2.0f;

            // Unverified positions are always appended. Verified ones are appended only when
            // PointNotNear allows it. Example: with f_min_len_pos 0.015, a head 0.01 from the last
            // appended point falls through to the drag branch below.
            if ((_verify)&&(PointNotNear(mousePos)) || (!_verify))
            {
                if (pointsList.Count == 0) point1.position = mousePos;

                point2.position = mousePos;
                pointsList.Add(mousePos);
                v_Last_Point = mousePos;
                // Trim example: i_MaxLen 50 and 51 points gives one removal. Every remaining point
                // has shifted down one index, so all 50 positions on both lines are rewritten.
                if (pointsList.Count > i_MaxLen)
                {
                    int __excess = pointsList.Count - i_MaxLen;
                    for (int i = 0; i < __excess; i++)
                        pointsList.RemoveAt(0);

                    for (int i = 0; i < i_MaxLen; i++)
                    {
                        line.SetPosition(i, pointsList[i]);
                        secondLine.SetPosition(i, pointsList[i] + new Vector3(0, 0, 0.05f));
                    }

                    line.positionCount = i_MaxLen;
                    secondLine.positionCount = i_MaxLen;
                    point1.position = pointsList[0];
                    sec_point1.position = pointsList[0] + new Vector3(0, 0, 0.05f);
                }

                // Earlier positions stay set from earlier calls; only the newest index needs
                // writing here.
                line.positionCount = pointsList.Count;
                line.SetPosition(pointsList.Count - 1, pointsList[pointsList.Count - 1]);
                mousePos.z += 0.05f;

                if (pointsList.Count==1)
                {
                    sec_point1.position = mousePos;
                }
                sec_point2.position = mousePos;
                secondLine.positionCount = pointsList.Count;
                secondLine.SetPosition(pointsList.Count - 1, pointsList[pointsList.Count - 1] + new Vector3(0, 0, 0.05f));

                SmoothLine();
                AddColliderPoints();

            }
            else if (pointsList.Count > 1)
            {
                float __dist_diff = (pointsList[pointsList.Count - 1] - mousePos).magnitude;
                pointsList[pointsList.Count - 1] = mousePos;

                if (b_Grow)
                {
                    // The tail moves along the first segment by the distance the head just moved,
                    // unless that distance is longer than the segment. Example: head moved 0.01
                    // and the first segment is 0.015, so pointsList[0] advances 0.01 toward
                    // pointsList[1].
                    float __line_len = (pointsList[1] - pointsList[0]).magnitude;

                    if (__dist_diff <= __line_len)
                    {
                        Vector3 __p_dir= (pointsList[1] - pointsList[0]);
                        Vector3 __p_dir_normal = __p_dir.normalized;
                        Vector3 __p_dir_normal_diff = __p_dir_normal * __dist_diff;

                        pointsList[0] += __p_dir_normal_diff;
                        point1.position = pointsList[0];
                        line.SetPosition(0, pointsList[0]);
                    }
                }

                point2.position = pointsList[pointsList.Count - 1];
                line.SetPosition(pointsList.Count - 1, pointsList[pointsList.Count - 1]);
                mousePos.z += 0.05f;
                sec_point2.position = mousePos;
                sec_point1.position = point1.position + new Vector3(0, 0, 0.05f);
                secondLine.SetPosition(0, pointsList[0] + new Vector3(0, 0, 0.05f));
                secondLine.SetPosition(pointsList.Count - 1, pointsList[pointsList.Count - 1] + new Vector3(0, 0, 0.05f));
            }
        }
    }
    /// <summary>
    /// Last appended position, or the DrawStart position; the drag branch does not update it, so
    /// drag distances add up until a new point is appended.
    /// </summary>
    private Vector3 v_Last_Point;
    private bool PointNotNear(Vector3 _pos)
    {
        if (pointsList.Count == 0)
            return true;

        if ((_pos - v_Last_Point).magnitude >= f_min_len_pos)
            return true;

        return false;
    }
    /// <summary>
    /// Needs at least five points. The newest four points become Bezier control points, and the two
    /// middle ones are replaced by curve points at 0.33 and 0.66. The second GetPoint call passes
    /// no point array. Both results are reset to z = -2 and then offset for the second line.
    /// </summary>
    private void SmoothLine()
    {
        if (pointsList.Count < 5) return;

        Vector3[] _points = new Vector3[4];

        _points[0] = pointsList[pointsList.Count - 4];
        _points[1] = pointsList[pointsList.Count - 3];
        _points[2] = pointsList[pointsList.Count - 2];
        _points[3] = pointsList[pointsList.Count - 1];

        Vector3 __newPos1 = m_Bezier_curve.GetPoint(0.33f, _points);
        Vector3 __newPos2 = m_Bezier_curve.GetPoint(0.66f);

        __newPos1.z = -2.0f;
        __newPos2.z = -2.0f;

        pointsList[pointsList.Count - 3] = __newPos1;
        pointsList[pointsList.Count - 2] = __newPos2;

        line.SetPosition(pointsList.Count - 3, __newPos1);
        line.SetPosition(pointsList.Count - 2, __newPos2);

        __newPos1.z+= 0.05f;
        __newPos2.z += 0.05f;

        secondLine.SetPosition(pointsList.Count - 3, __newPos1);
        secondLine.SetPosition(pointsList.Count - 2, __newPos2);
    }
    /// <summary>
    /// Copies the first positionCount points into the collider as Vector2, so z is dropped. A trail
    /// with fewer than two points leaves the collider unchanged.
    /// </summary>
    private void AddColliderPoints()
    {
        if (line.positionCount <= 1) return;

        // точки
        Vector2[] __collPoints = new Vector2[line.positionCount];

        for (int i = 0; i < line.positionCount; i++)
            __collPoints[i] = pointsList[i]; // save points

        m_Collider.points = __collPoints; // apply points
    }
}
