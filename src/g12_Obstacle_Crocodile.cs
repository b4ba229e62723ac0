/*
 * Drives an enemy crocodile that dodges hazards between three lanes. Spawn sets its lane, tilt and
 * animation. While it is enabled, every fifth LateUpdate it casts a short ray ahead; if the ray
 * meets a Damager, it looks at the lane children of the Damager's grandparent and slides into the
 * first preferred lane that is empty or holds a Target. During the slide m_enabled is off, so no
 * checks run, and i_Line changes only when the slide ends.
 */
using UnityEngine;
using System.Collections;

public class g12_Obstacle_Crocodile : g12_Obstacle
{
    public SpriteObjAnimation m_Animator;
    public Transform[] m_Lines = new Transform[3];

    public Transform m_RayPoint_0, m_RayPoint_1; //Для проверки направления движения
    public LayerMask m_RayMask;

    public Vector3 v_Angle_range = new Vector3(-25, 0, 25);
    public float f_ChangeRoadTime = 0.35f;
    public float m_Ray_distance = 0.075f;

    private int i_frame_counter; //Счетчик кардцов
    /// <summary>
    /// With a limit of 5, the check runs on the 5th, 10th and 15th frame after Spawn and so on,
    /// since Spawn resets the counter.
    /// </summary>
    private int i_frame_counter_max = 5;   //Проверяет видимые объекты через каждое n-кадров.

    public override void Spawn(int _line)
    {
        i_frame_counter = 0;
        m_enabled = true;
        base.Spawn(_line);

        // Lane 0 tilts to v_Angle_range.x, lane 1 to .y, and any other value to .z; with the
        // defaults that is -25, 0 and 25 degrees.
        transf.rotation = Quaternion.Euler(new Vector3(0, 0, i_Line == 0 ? v_Angle_range.x : i_Line == 1 ? v_Angle_range.y : v_Angle_range.z ));

        Obj.SetActive(true);
        m_Animator.PlayAnimation();
    }

    void LateUpdate()
    {
        if (m_enabled)
        {
            i_frame_counter++;
            if (i_frame_counter >= i_frame_counter_max)
            {
                i_frame_counter = 0;
                CheckObstacle();
            }
        }
    }

    void CheckObstacle()
    {
        // The ray points along the line from m_RayPoint_0 to m_RayPoint_1, starts at m_RayPoint_1
        // and reaches m_Ray_distance further; only layers in m_RayMask are hit.
        Vector2 _ray_dir = (m_RayPoint_1.position - m_RayPoint_0.position).normalized;
        RaycastHit2D _ray = Physics2D.Raycast(m_RayPoint_1.position, _ray_dir, m_Ray_distance, m_RayMask);
        if (_ray)
        {
            if (_ray.collider.CompareTag("Damager"))
            {
                // The Damager's grandparent is read as a row whose children 0, 1 and 2 are the
                // lanes. A lane counts as open when it has no child or its first child is tagged
                // Target.
                Transform _parent = _ray.collider.transform.parent.parent;
                // Lane preference: from 0 try 1 then 2, from 1 try 0 then 2, and from any other
                // lane try 1 then 0. If no lane is open, nothing happens and the check repeats
                // five frames later.
                if (i_Line == 0)
                {
                    Transform _Tr1 = _parent.GetChild(1);
                    if (_Tr1.childCount == 0 || _Tr1.childCount > 0 && _Tr1.GetChild(0).CompareTag("Target"))
                    {
                        // The target world x is 0 for lane 1 and minus or plus localScale.x for
                        // lanes 0 and 2, so the lane spacing follows this object's scale.
                        StartCoroutine(IMove(new Vector3(0, transf.position.y, transf.position.z),
                         Quaternion.Euler(new Vector3(0, 0, v_Angle_range.y)), 1));
                    }
                    else
                    {
                        Transform _Tr2 = _parent.GetChild(2);
                        if (_Tr2.childCount == 0 || _Tr2.childCount > 0 && _Tr2.GetChild(0).CompareTag("Target"))
                        {
                            StartCoroutine(IMove(new Vector3(transf.localScale.x, transf.position.y, transf.position.z),
                             Quaternion.Euler(new Vector3(0, 0, v_Angle_range.z)), 2));
                        }
                    }
                }
                else if (i_Line == 1)
                {
                    Transform _Tr0 = _parent.GetChild(0);
                    if (_Tr0.childCount == 0 || _Tr0.childCount > 0 && _Tr0.GetChild(0).CompareTag("Target"))
                    {
                        StartCoroutine(IMove(new Vector3(-transf.localScale.x, transf.position.y, transf.position.z),
                         Quaternion.Euler(new Vector3(0, 0, v_Angle_range.x)), 0));
                    }
                    else
                    {
                        Transform _Tr2 = _parent.GetChild(2);
                        if (_Tr2.childCount == 0 || _Tr2.childCount > 0 && _Tr2.GetChild(0).CompareTag("Target"))
                        {
                            StartCoroutine(IMove(new Vector3(transf.localScale.x, transf.position.y, transf.position.z),
                             Quaternion.Euler(new Vector3(0, 0, v_Angle_range.z)), 2));
                        }
                    }
                }
                else
                {
                    Transform _Tr1 = _parent.GetChild(1);
                    if (_Tr1.childCount == 0 || _Tr1.childCount > 0 && _Tr1.GetChild(0).CompareTag("Target"))
                    {
                        StartCoroutine(IMove(new Vector3(0, transf.position.y, transf.position.z),
                         Quaternion.Euler(new Vector3(0, 0, v_Angle_range.y)), 1));
                    }
                    else
                    {
                        Transform _Tr0 = _parent.GetChild(0);
                        if (_Tr0.childCount == 0 || _Tr0.childCount > 0 && _Tr0.GetChild(0).CompareTag("Target"))
                        {
                            StartCoroutine(IMove(new Vector3(-transf.localScale.x, transf.position.y, transf.position.z),
                             Quaternion.Euler(new Vector3(0, 0, v_Angle_range.x)), 0));
                        }
                    }
                }
            }
        }
    }

    private IEnumerator IMove(Vector3 targetPos, Quaternion _targetAngle, int _targetLine)
    {
        // t advances by deltaTime / f_ChangeRoadTime, so the slide takes about 0.35 seconds by
        // default; position and rotation then snap to the exact target.
        m_enabled = false;
        Vector3 _pos1 = transf.position;
        Vector3 _pos2 = targetPos;
        Quaternion _rot1 = transf.rotation;
        Quaternion _rot2 = _targetAngle;
        for (float t = 0; t < 1f; t += Time.deltaTime / f_ChangeRoadTime)
        {
            transf.position = Vector3.Lerp(_pos1, _pos2, t);
            transf.rotation = Quaternion.Lerp(_rot1, _rot2, t);
            yield return null;
        }
        transf.position = _pos2;
        transf.rotation = _rot2;
        m_enabled = true;
        // Set last, so i_Line names the old lane for the whole slide.
        i_Line = _targetLine;
    }
}
