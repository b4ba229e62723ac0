/*
 * Moves an obstacle rhino along its lane by m_Move_speed each frame. Every tenth frame it either
 * hides once it passes x 3 or raycasts 0.4 units to the right for a Target and dodges into another
 * lane. Lane changes tween y over f_ChangeRoadTime while horizontal movement is paused, and Stop
 * freezes the rhino in place.
 */
using UnityEngine;
using System.Collections;

public class g6_Obstacle_Rhino : g6_Obstacle
{
    public SpriteObjAnimation m_Animator;

    public Transform[] m_Lines = new Transform[3];
    public float f_ChangeRoadTime = 0.35f;

    public Transform m_RayPoint;
    public LayerMask m_RayMask;
    public Vector3 m_Move_speed;
    int i_frame_counter;
    int i_frame_counter_max = 10;
    public override void Spawn(int _line)
    {
        i_frame_counter = 0;
        // Re-enables movement and restarts the frame count for a reused instance.
        m_enabled = true;
        base.Spawn(_line);
        m_Animator.PlayAnimation();
    }

    public void Stop()
    {
        m_enabled = false;
        m_Animator.StopAnimation();
    }

    void LateUpdate()
    {
        if (m_enabled)
        {
            transf.localPosition += m_Move_speed * Find.dt;
            i_frame_counter++;
            if(i_frame_counter >= i_frame_counter_max)
            {
                i_frame_counter = 0;
                if (transf.position.x >= 3)
                {
                    Obj.SetActive(false);
                    return;
                }
                CheckObstacle();
            }
        }
    }

    void CheckObstacle()
    {
        RaycastHit2D hit = Physics2D.Raycast(m_RayPoint.position, Vector2.right, 0.4f, m_RayMask);
        if (hit && hit.collider.CompareTag("Target"))
        {
            ChangeLine();
        }
    }

    void ChangeLine()
    {
        if(i_Line == 0)
        {
            Down();
        } else if (i_Line == 1)
        {
            if(UnityEngine.Random.value > 0.5f)
            {
                Down();
            } else
            {
                Up();
            }
        } else
        {
            Up();
        }
    }

    void Down()
    {
        // The offset is read before i_Line changes; i_Line updates at once while the tween still
        // runs.
        Vector3 _offset = m_Lines[i_Line + 1].position - m_Lines[i_Line].position;
        StartCoroutine(IChangeRoad(_offset.y, _offset.z));
        i_Line++;
    }
    void Up()
    {
        Vector3 _offset = m_Lines[i_Line - 1].position - m_Lines[i_Line].position;
        StartCoroutine(IChangeRoad(_offset.y, _offset.z));
        i_Line--;
    }

    IEnumerator IChangeRoad(float _offsetY, float _offsetZ)
    {

        m_enabled = false;
        float _posY1 = transf.localPosition.y;
        float _posY2 = _posY1 + _offsetY;
        float _posZ1 = transf.localPosition.z;
        float _posZ2 = _posZ1 + _offsetZ;
        // t grows by deltaTime / f_ChangeRoadTime, which is about 21 frames at 0.35 s and 60 fps.
        // z jumps to its target on the first frame.
        for (float t = 0f; t < 1f; t += Time.deltaTime / (f_ChangeRoadTime))
        {
            transf.localPosition = new Vector3(transf.localPosition.x, Mathf.Lerp(_posY1, _posY2, t), _posZ2);
            yield return null;
        }
        transf.localPosition = new Vector3(transf.localPosition.x, _posY2, transf.localPosition.z);
        m_enabled = true;
    }

}
