/*
 * Controls the player rhino across three lanes. Taps or swipes above or below it start a lane
 * tween, and trigger contacts with same-lane Target obstacles end the run through ISlowDown and
 * the current manager's JobComplite; other contacts can collect coins. m_enabled is false during
 * any tween or slow-down, which blocks gestures and turns a hit in mid-tween into a deferred stop.
 * After Finish, an obstacle no longer stops the rhino; it steps aside through AfterCheck instead.
 */
using System.Collections;
using UnityEngine;

public class g6_Rhino : TouchReceiver
{
    public Game_6_Manager m_master_manager;
    public Game_6_ObstacleManager m_obst_manager;
    public Camera m_Camera;
    public SpriteObjAnimation m_Animator;
    public AudioClip a_Run_Sound;

    public Transform[] m_Lines = new Transform[3];
    [HideInInspector]
    public int i_currentLine = 1;
    public float f_ChangeRoadTime = 0.35f;
    public int i_Coin_taken;
    public SinColorBlinkers m_Blinker;
    Collider2D m_LastObstacle = null;
    bool b_controlled = true;
    public int i_Box_number;
    Vector3 m_Spawn_Point;

    AnimatorStateInfo _state;
    AnimatorClipInfo[] _clip;

    public override void Init()
    {
        base.Init();
        float _left =  Scene_Manager.insta.m_AnchorLeft.position.x;
        // The spawn point sits m_Offset.x right of the left screen anchor on the middle lane, 0.1
        // in front of it in z.
        m_Spawn_Point = new Vector3(_left + m_Offset.x, m_Lines[1].position.y, m_Lines[1].position.z - 0.1f);
    }

    public override void Init_AtStart()
    {
        i_currentLine = 1;
        i_Coin_taken = 0;
        transf.rotation = Quaternion.identity;
        transf.position = m_Spawn_Point;
        Obj.SetActive(true);
        m_enabled = true;
        b_deferredKick = false;
        // Clears hit state from the previous run so obstacles can hit again.
        b_controlled = true;

        _obstacle = null;
        m_LastObstacle = null;
        m_Animator.StopAnimation();
    }

    public override void Initilization()
    {
        base.Initilization();
        Run();
    }

    void Run()
    {
        m_Animator.PlayAnimation();
        SoundManager.insta.PlaySoundLoop(a_Run_Sound);
    }

    public void Finish()
    {
        b_controlled = false;
    }

    public void Stopped()
    {
        m_Animator.StopAnimation();
    }

    public AnimationCurve m_X_kick_curve;

    public override void OnGesture(CGesture gesture)
    {
        // The gesture must end inside m_Resolution, and its start point decides the direction.
        m_InZone = m_Resolution.Contains(gesture.endPoint);
        if (!m_InZone || !b_controlled)
            return;
        if (!m_enabled)
            return;
        if (gesture.type == CGesture.EType.tap || gesture.type == CGesture.EType.swipe) 
        {
            Vector2 _pos = m_Camera.ScreenToWorldPoint(gesture.startPoint);
            // Positive when the touch is below the rhino. More than 0.2 above moves to the
            // previous lane index, and more than 0.2 below to the next. Touches within 0.2 do
            // nothing, and the index checks keep the lane within 0 to 2.
            float _distY = transf.position.y - _pos.y;
            if (_distY < -0.2f && i_currentLine > 0)
            {
                Vector3 _offset = m_Lines[i_currentLine - 1].position - m_Lines[i_currentLine].position;
                StartCoroutine(IChangeRoad(_offset.y, _offset.z));
                i_currentLine--;
            } else if (_distY > 0.2f && i_currentLine <= 1)
            {
                Vector3 _offset = m_Lines[i_currentLine + 1].position - m_Lines[i_currentLine].position;
                StartCoroutine(IChangeRoad(_offset.y, _offset.z));
                i_currentLine++;
            }
        }
    }

    /// <summary>
    /// Blocks gestures during the tween. y is lerped over f_ChangeRoadTime while z jumps at once,
    /// then y is snapped to its target.
    /// </summary>
    IEnumerator IChangeRoad(float _offsetY, float _offsetZ)
    {
        m_enabled = false;
        float _posY1 = transf.localPosition.y;
        float _posY2 = _posY1 + _offsetY;
        float _posZ1 = transf.localPosition.z;
        float _posZ2 = _posZ1 + _offsetZ;
        for (float t = 0f; t < 1f; t += Time.deltaTime / (f_ChangeRoadTime))
        {
            transf.localPosition = new Vector3(transf.localPosition.x, Mathf.Lerp(_posY1, _posY2, t), _posZ2);
            yield return null;
        }
        transf.localPosition = new Vector3(transf.localPosition.x, _posY2, transf.localPosition.z);
        // A hit that came during the tween is handled now with a glide to a stop rather than a
        // kick back; otherwise control returns.
        if (b_deferredKick)
        {
            b_deferredKick = false;
            StartCoroutine(ISlowDown(false));
        }
        else
            m_enabled = true;
    }

    IEnumerator ISlowDown(bool _kickBack)
    {
        SoundManager.insta.StopSoundLoop();
        m_enabled = false;
        // Sets the obstacle manager's f_TimerMult to -1 for the rest of the run.
        m_obst_manager.f_TimerMult = -1;
        Vector3 _speed = m_master_manager.m_Road_Speed;
        Vector3 tPos = transf.position;
        Vector3 _kick_offset = Vector3.zero;
        // Runs for about 0.5 s. A kick reads m_X_kick_curve over t, pushes the rhino by that x and
        // drives the road at its negative; a plain stop lerps road speed from its current value to
        // zero.
        for (float t = 0.0f; t < 1; t += Time.deltaTime / 0.5f)
        {
            if (_kickBack)
            {
                _kick_offset = new Vector3(m_X_kick_curve.Evaluate(t), 0, 0);
                m_master_manager.m_Road_Speed = -_kick_offset;
            }
            else
                m_master_manager.m_Road_Speed = Vector3.Lerp(_speed, Vector3.zero, t);
            transf.position = tPos + _kick_offset;
            yield return null;
        }
        // Restores the rhino's position, freezes the animation and hands the end of the run to the
        // current manager. m_enabled stays false, so gestures stay blocked.
        transf.position = tPos;
        m_Animator.StopAnimationLastFrame();
        Scene_Manager.insta.m_current_manager.JobComplite();
    }

    bool b_deferredKick;

    g6_Obstacle _obstacle;

    void OnTriggerEnter2D(Collider2D col)
    {
        // m_LastObstacle keeps the same collider from registering twice.
        if (col.CompareTag("Target") && col != m_LastObstacle)
        {
            _obstacle = col.GetComponent<g6_Obstacle>();
            // Only an obstacle in the rhino's current lane counts; any other contact is checked
            // for a coin.
            if (_obstacle != null && _obstacle.i_Line == i_currentLine)
            {
                if (m_enabled)
                {
                    if (b_controlled)
                    {
                        m_LastObstacle = col;
                        m_Blinker.Play();
                        _obstacle.Touched();
                        SoundManager.insta.PlaySound(ESound.s_Collision);
                        // A hit while free to act blinks the rhino, notifies the obstacle and
                        // starts the kick-back stop.
                        StartCoroutine(ISlowDown(true));
                    } else
                    {
                        // After Finish, the rhino is steered out of the obstacle's lane instead.
                        AfterCheck();
                    }
                }
                else if(b_controlled)
                {
                    m_LastObstacle = col;
                    b_deferredKick = true;
                    m_Blinker.Play();
                    _obstacle.Touched();
                    SoundManager.insta.PlaySound(ESound.s_Collision);
                }

            }
            else
            {
                g1_Coin _coin = col.GetComponent<g1_Coin>();
                if (_coin != null && _coin.m_enabled)
                {
                    // Counts each enabled coin touched and notifies it.
                    i_Coin_taken++;
                    _coin.Touched();
                }
            }
        }
    }

    void AfterCheck()
    {
        // Moves one lane toward index 0, or from 0 to 1.
        if (i_currentLine > 0)
        {
            Vector3 _offset = m_Lines[i_currentLine - 1].position - m_Lines[i_currentLine].position;
            StartCoroutine(IChangeRoad(_offset.y, _offset.z));
            i_currentLine--;
        } else if(i_currentLine == 0)
        {
            Vector3 _offset = m_Lines[i_currentLine + 1].position - m_Lines[i_currentLine].position;
            StartCoroutine(IChangeRoad(_offset.y, _offset.z));
            i_currentLine++;
        }
    }
}
