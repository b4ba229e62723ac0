/*
 * Controls the player turtle, which rides the river road as a child transform and, on each tap,
 * swims one row forward and optionally one lane sideways. A tap on the left or right picks the
 * target lane; ISwim tweens there and then asks the generator to refresh the lane circles.
 * Dropping too low or hitting a fish at its own height starts ISlowDown, which reports JobComplite
 * to the current manager and plays a bounce. Touching a coin adds it to the count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class g10_Turtle : TouchReceiver
{
    public Game_10_Fish_Manager m_Generator;
    public Camera m_Camera;
    public float f_time_Swim = 0.25f;
    public Transform m_body;
    public float f_Y_swim_offset = 0.5f;
    public Transform m_Swim_Point;
    public Animator m_Animator;
    public SinColorBlinkers m_Blinker;
    public AnimationCurve m_RotateCurve;

    bool b_Work;

    [Header("Counted")]
    public int i_Coin_taken;

    public override void Init()
    {
        base.Init();
    
        // The original parent and world position are kept so that Init_AtStart can put the turtle
        // back for a new round.
        m_parent = transf.parent;
        m_Resp_Point = transf.position;
    }

    Vector3 m_Resp_Point;
    Transform m_parent;
    public AnimationCurve m_X_kick_curve;
    public override void Init_AtStart()
    {
        i_Coin_taken = 0;
        transf.SetParent(m_parent);
        transf.position = m_Resp_Point;
        Obj.SetActive(true);
    }

    public override void Initilization()
    {
        base.Initilization();
        m_enabled = true;
        b_Work = true;

        // Parenting to the road makes the turtle scroll along with the obstacles between swims.
        transf.SetParent(m_Generator.m_RiverRoad);

        m_Generator.SpawnCircles(transf.position);
    }

    public  void Spawn(Vector3 _pos)
    {
        transf.position = _pos + m_Offset;
        transf.SetParent(m_Generator.m_RiverRoad);
    }

    public override void OnGesture(CGesture gesture)
    {
        base.OnGesture(gesture);
        if (!m_InZone || !m_enabled) return;

        if (gesture.type == CGesture.EType.tap)
        {
            // Taps are ignored once the turtle is at world y 0.45 or higher, and m_enabled stays
            // false until the swim ends, which blocks queued taps.
            if (transf.position.y < 0.45f)
            {
                m_enabled = false;

                Vector3 _pos = m_Camera.ScreenToWorldPoint(gesture.startPoint);
                float _offset = m_Generator.m_Offset.y;
                // A left tap moves one lane toward m_Offset.x and a right tap one lane toward
                // m_Offset.z, stopping at the edge. A tap with world x within 0.3 of zero, or a
                // turtle x not exactly equal to a lane offset, sends the turtle to the middle
                // lane.
                if (_pos.x < -0.3f)
                {
                    if (transf.position.x == m_Generator.m_Offset.z) _offset = m_Generator.m_Offset.y;
                    else if (transf.position.x == m_Generator.m_Offset.y) _offset = m_Generator.m_Offset.x;
                    else if (transf.position.x == m_Generator.m_Offset.x) _offset = m_Generator.m_Offset.x;
                }
                else if (_pos.x > 0.3f)
                {
                    if (transf.position.x == m_Generator.m_Offset.x) _offset = m_Generator.m_Offset.y;
                    else if (transf.position.x == m_Generator.m_Offset.y) _offset = m_Generator.m_Offset.z;
                    else if (transf.position.x == m_Generator.m_Offset.z) _offset = m_Generator.m_Offset.z;
                }

                m_Swim_Point.localPosition = new Vector3(_offset, transf.localPosition.y + f_Y_swim_offset, transf.localPosition.z);

                if (Obj.activeSelf) StartCoroutine("ISwim");
            }
        }
    }

    IEnumerator ISwim ()
    {
        SoundManager.insta.PlaySound(a_Swim);

        Vector3 _dir = transf.position - m_Swim_Point.position;
        // The angle is measured from the backward direction. Swimming straight ahead gives 180, so
        // rot1 is identity; swimming up and to the right tilts the body clockwise, and up and to
        // the left tilts it anticlockwise.
        float angle = Vector2.Angle(Mathf.Sign(_dir.x) * Vector2.up, new Vector2(_dir.x, _dir.y)) + (Mathf.Sign(_dir.x) == -1 ? 180 : 0);

        Quaternion rot1 = Quaternion.Euler(new Vector3(0, 0, -angle+180));

        Vector3 pos1 = transf.localPosition;
        // t advances by frame time divided by f_time_Swim, so the loop can end with t below 1; the
        // final pose is therefore set after the loop.
        for (float t = 0; t < 1; t += Time.deltaTime / f_time_Swim)
        {
            transf.localPosition = Vector3.Lerp(pos1, m_Swim_Point.localPosition, t);
            m_body.rotation = Quaternion.Lerp(Quaternion.identity, rot1, m_RotateCurve.Evaluate(t));
            yield return null;
        }
        m_body.rotation = rot1;
        transf.localPosition = m_Swim_Point.localPosition;

        for (float t = 0; t < 1; t += Time.deltaTime / 0.175f)
        {
            m_body.rotation = Quaternion.Lerp(rot1, Quaternion.identity, m_RotateCurve.Evaluate(t));
            yield return null;
        }
        m_body.rotation = Quaternion.identity;

        m_enabled = true;
        m_Generator.SpawnCircles(transf.position);
    }

    void LateUpdate()
    {
        // Dropping below world y -0.9 ends the round; clearing b_Work stops this from starting
        // ISlowDown again.
        if (b_Work) if (transf.position.y < -0.9f)
            {
                b_Work = false;
                StopAllCoroutines();
                if (Obj.activeSelf) StartCoroutine("ISlowDown");
            }
    }

    void OnTriggerEnter2D (Collider2D col)
    {
        if (!b_Work) return;

        if (col.CompareTag("Damager"))
        {
            // A damager more than 0.2 below the turtle does not end the round.
            if (transf.position.y - col.transform.position.y < 0.2f)
            {
                SoundManager.insta.PlaySound(ESound.s_Collision);

                StopAllCoroutines();
                if (Obj.activeSelf) StartCoroutine("ISlowDown");
            }
        }

        if (col.CompareTag("Target"))
        {
            g1_Coin _coin = col.transform.GetComponent<g1_Coin>();
            // Checking the coin's m_enabled flag stops one coin from being counted twice.
            if (_coin != null && _coin.m_enabled)
            {
                _coin.Touched();
                i_Coin_taken++;
            }
        }
    }

    public AudioClip a_Swim, a_Roar;

    IEnumerator ISlowDown ()
    {
        SoundManager.insta.PlaySound(a_Roar);

        b_Work = false;
        m_enabled = false;

        // The manager is told immediately, while the straightening and the one-second bounce along
        // m_X_kick_curve continue to play.
        Scene_Manager.insta.m_current_manager.JobComplite();

        Quaternion rot1 = m_body.rotation;
        for (float t = 0; t < 1; t += Time.deltaTime / 0.075f)
        {
            m_body.rotation = Quaternion.Lerp(rot1, Quaternion.identity, t);
            yield return null;
        }
        m_body.rotation = Quaternion.identity;

        Vector3 tPos = transf.position;
        for (float t = 0; t < 1; t += Time.deltaTime / 1)
        {
            Vector3 _kick_offset = new Vector3(0, m_X_kick_curve.Evaluate(t), 0);
            transf.position = tPos + _kick_offset;

            yield return null;
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(m_Swim_Point.transform.position, 0.05f);
    }
}
