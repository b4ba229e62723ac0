/*
 * Runs a snake that moves in one of four directions and uses the DrawLine trail as its body.
 * LateUpdate moves the head each frame and feeds its position to the painter. It also eases the
 * camera toward the head in Y and raycasts just ahead for colliders on m_FruitMask. Food lengthens
 * the trail and counts toward the target set by Target_Fruits_Count. An obstacle or the snake's
 * own body (tag Player) ends the run through Killed. Bushes fade while the head is inside them,
 * and a coin stops play as a win. Gestures turn the head 90 degrees, then block input for 0.45 s.
 */
using UnityEngine;
using System.Collections;

public class g11_Snake_Line : TouchReceiver
{
    public Camera m_Camera;

    public Transform m_Head;
    public Obj_Shaker[] m_Eyes;
    public Transform m_Camera_transf;
    public Vector2 v_Cam_Y_range;
    private float f_Cam_offset;

    /// <summary>
    /// x is the base speed, z the increase per level and y the cap, as applied in Init_AtStart.
    /// </summary>
    public Vector3 f_Move_Speed = new Vector3(0.125f, 0.25f, 0.025f);
    public float f_Move_CurSpeed = 0.125f;

    private Vector2 v_Dir = Vector2.up;

    public DrawLine m_Painter;
    /// <summary>
    /// Points added to the painter's maximum length for each food eaten.
    /// </summary>
    public int i_Len_Add = 10;
    public int i_Level;
    public int i_Coin_taken;
    public int i_Fruit_taken;
    public int i_LenMax = 60;
    /// <summary>
    /// Starting body length; Init_AtStart adds 4 per level and caps the sum at i_LenMax.
    /// </summary>
    public int i_Len = 50;
    private int i_Target_Fruits_Taken;
    private int i_Target_Fruits;
    private bool b_move;
    private bool b_play;
    private bool b_selfKill;
    private bool b_inBush;
    public LayerMask m_FruitMask;
    private g11_obstacle m_Last_obstacle;

    public AudioClip a_Eat_Fruit;
    public AudioClip a_Bush;

    /// <summary>
    /// Sets how many foods raise the level and restarts that count.
    /// </summary>
    public void Target_Fruits_Count(int _targetCount)
    {
        i_Target_Fruits = _targetCount;
        i_Target_Fruits_Taken = 0;
    }
    /// <summary>
    /// Stops movement and turns off gesture input.
    /// </summary>
    public void StopMove()
    {
        b_move = false;
        m_enabled = false;
    }
    public void InitLevel_Zero()
    {
        i_Level = 0;
        m_Painter.i_MaxLen = i_Len;
        f_Move_CurSpeed = f_Move_Speed.x;
        i_Coin_taken = 0;
    }
    /// <summary>
    /// Builds a straight upward body from (0, -0.1) and sets the speed. Example: level 3 gives
    /// min(50 + 12, 60) = 62 capped to 60 points, and speed 0.125 + 3 × 0.025 = 0.2; level 6 would
    /// give 0.275, capped to 0.25.
    /// </summary>
    public override void Init_AtStart()
    {
        Vector3 __start_pos = new Vector3(0, -0.1f, 0.5f);
        m_Painter.i_MaxLen = Mathf.Min(i_Len + i_Level * 4, i_LenMax);
        m_Painter.DrawStart(true, __start_pos);
        // DrawStart adds the first point and this loop adds i_MaxLen - 1 more, each f_min_len_pos
        // apart and unverified, so the body fills exactly the maximum with no trimming.
        for (int i = 0; i < m_Painter.i_MaxLen - 1; i++)
        {
            __start_pos += new Vector3(0, m_Painter.f_min_len_pos, 0);
            m_Painter.UpdatePos(__start_pos, false);
        }

        m_Head.position = __start_pos;
        m_Head.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        v_Dir = Vector3.up;
        // Cleared so that the first thing hit counts as new.
        m_Last_obstacle = null;// обнуляем
        f_Move_CurSpeed = f_Move_Speed.x + i_Level * f_Move_Speed.z;
        if (f_Move_CurSpeed > f_Move_Speed.y)
            f_Move_CurSpeed = f_Move_Speed.y;
    }

    /// <summary>
    /// Turns on movement, play and input and clears the bush and self-hit flags; Init_AtStart only
    /// lays out the body.
    /// </summary>
    public override void Initilization()
    {
        base.Initilization();

        m_enabled = true;
        b_move = true;
        b_play = true;
        b_selfKill = false;
        b_inBush = false;
    }

    /// <summary>
    /// Appending runs verified, so a slow head mostly drags the last point and only adds one every
    /// f_min_len_pos.
    /// </summary>
    private void LateUpdate()
    {
        if (b_move)
        {
            m_Head.position += (Vector3)v_Dir * f_Move_CurSpeed * Find.dt;
            m_Painter.UpdatePos(m_Head.position, true);

            // move camera
            float __y = Mathf.Clamp(m_Head.position.y - f_Cam_offset, v_Cam_Y_range.x, v_Cam_Y_range.y);
            // The camera stays at x 0 and z -10; only its Y follows the head, clamped to
            // v_Cam_Y_range.
            m_Camera_transf.position = new Vector3(0, Mathf.Lerp(m_Camera_transf.position.y, __y, Time.deltaTime * 2f), -10.0f);

            if (b_play)
            {
                // m_Last_obstacle holds what the ray hit on the previous frame, so an item that
                // stays under the ray across frames is handled only once.
                g11_obstacle __taken_fruit = VerifyFruit();
                if (__taken_fruit == null)
                {
                    // Nothing is hit now, but a bush was hit last frame, so the head has just left
                    // the bush: its alpha goes back to full and b_inBush is cleared.
                    if (m_Last_obstacle != null)
                    {
                        // если на кусте и нет препятствия
                        if (m_Last_obstacle.e_Type == E11Obstacle.bush)
                        {
                            // включаем счет снова
                            b_inBush = false;
                            // делаем куст непрозрачным
                            m_Last_obstacle.DefaultAlpha();
                            SoundManager.insta.PlaySound(a_Bush);
                        }
                    }

                    // Set by VerifyFruit when the ray hits the body, which returns no obstacle, so
                    // the kill happens on that same frame.
                    if (b_selfKill)
                    {
                        Killed();
                    }
                }
                else
                {
                    if (__taken_fruit.e_Type == E11Obstacle.food)
                    {
                        if (__taken_fruit != m_Last_obstacle)
                        {
                            SoundManager.insta.PlaySound(a_Eat_Fruit);
                            i_Fruit_taken++;
                            i_Target_Fruits_Taken++;

                            // Reaching the target reports Taken to the current manager; the snake
                            // still grows below.
                            if (i_Target_Fruits_Taken >= i_Target_Fruits)
                            {
                                // + level
                                Scene_Manager.insta.m_current_manager.Taken();
                            }

                            // grow
                            m_Painter.i_MaxLen += i_Len_Add;
                            // Raising the maximum alone only lets more points be kept; IDelayGrow
                            // also stops the tail from following for 0.4 s so the body actually
                            // lengthens.
                            StartCoroutine("IDelayGrow");
                        }
                    }
                    else if (__taken_fruit.e_Type == E11Obstacle.obstacle)
                    {
                        Killed();
                    }
                    else if (__taken_fruit.e_Type == E11Obstacle.bush)
                    {
                        // Only entering a bush plays the sound and fades it; b_inBush stays set
                        // until the ray hits nothing.
                        if (!b_inBush)
                        {
                            // флаг куста
                            b_inBush = true;
                            // звук куста
                            SoundManager.insta.PlaySound(a_Bush);
                            // помечается как пройденый
                            __taken_fruit.Complite();
                        }
                    }
                }
                // Stored even when null, which is what the leaving-bush check relies on next
                // frame.
                m_Last_obstacle = __taken_fruit;
            }
        }
    }
    private IEnumerator IDelayGrow()
    {
        m_Painter.b_Grow = false;

        yield return new WaitForSeconds(0.4f);

        m_Painter.b_Grow = true;
    }

    /// <summary>
    /// Plays the collision sound, stops movement and input, shakes every eye and reports
    /// JobComplite to the current manager.
    /// </summary>
    private void Killed()
    {
        SoundManager.insta.PlaySound(ESound.s_Collision);
        StopMove();

        for (int i = 0; i < m_Eyes.Length; i++)
        {
            m_Eyes[i].Play();
        }
        Scene_Manager.insta.m_current_manager.JobComplite();
    }

    /// <summary>
    /// The ray starts 0.025 ahead of the head and is 0.025 long, so it sees 0.025 to 0.05 ahead. A
    /// repeated obstacle is still returned but not touched again. Coin and body checks run only
    /// when no new obstacle was hit.
    /// </summary>
    private g11_obstacle VerifyFruit()
    {
        g11_obstacle __fruit = null;

        RaycastHit2D __hit = Physics2D.Raycast((Vector2)m_Head.position + v_Dir * 0.025f, v_Dir, 0.025f, m_FruitMask);

        if (__hit)
        {
            __fruit = __hit.collider.GetComponent<g11_obstacle>();
            if (__fruit != null && __fruit != m_Last_obstacle)
            {
                __fruit.Touched();
            }
            else
            {
                g1_Coin __coin= __hit.collider.GetComponent<g1_Coin>();

                if(__coin!=null && __coin.m_enabled)
                {
                    __coin.Touched();
                    i_Coin_taken++;
                    // With b_play false, LateUpdate skips all hit handling while the snake keeps
                    // moving.
                    b_play = false;
                    // выиграл!
                    Scene_Manager.insta.m_current_manager.StartTouch();
                }
                /// Player
                else if (__hit.collider.CompareTag("Player"))
                    b_selfKill = true;
            }
        }
        return __fruit;
    }

    /// <summary>
    /// The angle from the head's up to the touch point picks the turn. Example: heading up with a
    /// touch to the left gives about 90, so a left turn. Angles within 5 degrees of straight ahead
    /// or straight behind are ignored.
    /// </summary>
    public override void OnGesture(CGesture gesture)
    {
        base.OnGesture(gesture);

        if (!m_InZone || !m_enabled) return;

        Vector3 __new_dir = m_Camera.ScreenToWorldPoint(gesture.startPoint);

        Quaternion __rot = Quaternion.FromToRotation((Vector2)m_Head.up, ((Vector2)__new_dir - (Vector2)m_Head.position).normalized);
        float __ang = __rot.eulerAngles.z;

        if ((__ang > 5) && (__ang < 175))
            StartCoroutine(IRotate(true));
        else if ((__ang > 185) && (__ang < 355))
            StartCoroutine(IRotate(false));
    }
    /// <summary>
    /// Each turn sets a z rotation that makes the head's up match v_Dir, for example 90 for left.
    /// Input is blocked for 0.45 s and re-enabled only if the snake is still moving, so a death
    /// during the wait keeps input off.
    /// </summary>
    private IEnumerator IRotate(bool _left)
    {
        m_enabled = false;

        if (_left)
        {
            if (v_Dir == Vector2.up)
            {
                v_Dir = Vector2.left;
                m_Head.rotation = Quaternion.Euler(new Vector3(0, 0, 90));  // повернуть голову
            }
            else if (v_Dir == Vector2.left)
            {
                v_Dir = Vector2.down;
                m_Head.rotation = Quaternion.Euler(new Vector3(0, 0, 180));  // повернуть голову
            }
            else if (v_Dir == Vector2.down)
            {
                v_Dir = Vector2.right;
                m_Head.rotation = Quaternion.Euler(new Vector3(0, 0, 270));  // повернуть голову
            }
            else if (v_Dir == Vector2.right)
            {
                v_Dir = Vector2.up;
                m_Head.rotation = Quaternion.Euler(new Vector3(0, 0, 0));  // повернуть голову
            }
        }
        else
        {
            if (v_Dir == Vector2.up)
            {
                v_Dir = Vector2.right;
                m_Head.rotation = Quaternion.Euler(new Vector3(0, 0, 270));  // повернуть голову
            }
            else if (v_Dir == Vector2.right)
            {
                v_Dir = Vector2.down;
                m_Head.rotation = Quaternion.Euler(new Vector3(0, 0, 180));  // повернуть голову
            }
            else if (v_Dir == Vector2.down)
            {
                v_Dir = Vector2.left;
                m_Head.rotation = Quaternion.Euler(new Vector3(0, 0, 90));  // повернуть голову
            }
            else if (v_Dir == Vector2.left)
            {
                v_Dir = Vector2.up;
                m_Head.rotation = Quaternion.Euler(new Vector3(0, 0, 0));  // повернуть голову
            }           
        }

        yield return new WaitForSeconds(0.45f);

        m_enabled = b_move;
    }
}
