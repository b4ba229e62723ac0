/*
 * Drives an endless side-scrolling run for the rhino. The road and two background layers scroll
 * left each frame while a speed multiplier grows, and each layer is built from pooled segments
 * laid end to end by Next_Road, Next_Medium_Scroll and Next_Back_Scroll. Init_AtStart resets
 * positions and lays the first segments, ActivateControl starts obstacles and the rhino, and
 * Panel_Button_Pressed appends a segment to the layer named by its number. JobComplite stops the
 * run and shows the final panel with the distance covered; the panel's answer comes back through
 * Complite.
 */
using System.Collections;
using UnityEngine;

public class Game_6_Manager : Game_Manager
{
    public g6_Rhino m_Rhino;
    public g1_road_detector m_Road_Detector;

    public Game_6_ObstacleManager m_Obstacle_Manager;

    public Transform m_Road;
    public GameObject[] m_Road_Scrolls_Obj;
    /// <summary>
    /// World units per second the road moves at a multiplier of 1. The rhino's slow-down overwrites
    /// this value while stopping.
    /// </summary>
    public Vector3 m_Road_Speed = new Vector3(-1,0,0);
    [HideInInspector]
    public Vector3 m_Road_Speed_Def = new Vector3(-1, 0, 0);
    public float f_RoadSpeedMult = 1;
    /// <summary>
    /// x is the multiplier gain per second and y the cap. With (0.01, 2), the multiplier takes
    /// about 100 s to go from 1 to 2.
    /// </summary>
    public Vector2 v_SpeedMultAccel = new Vector2(0.01f, 2);
    /// <summary>
    /// Scales how much the rhino's run animation speeds up per unit of multiplier above 1.
    /// </summary>
    public float f_Gepard_AnimationAccel = 5;
    /// <summary>
    /// X at which the next road segment is placed; f_delta_road_X is added after each placement.
    /// </summary>
    float f_last_Road_X = -0.27f;
    float f_delta_road_X = 4.0477f;

    public Transform m_Medium_Scroll;
    public GameObject[] m_Medium_Scrolls_Obj;
    public Vector3 m_Medium_Scroll_Speed = new Vector3(-0.125f, 0, 0);
    float f_last_Medium_X = -0.27f;
    float f_delta_Medium_X = 4.56875f;

    public Transform m_Back_Scroll;
    public GameObject[] m_Back_Scrolls_Obj;
    public Vector3 m_Back_Scroll_Speed = new Vector3(-0.0625f, 0, 0);
    float f_last_Back_X = -0.27f;
    float f_delta_Back_X = 4.4887f;

    /// <summary>
    /// Smoothed frame time used for all scrolling.
    /// </summary>
    float f_last_deltaTime = 0;
    public Obj_Shaker m_Camera_Shaker;
    public g6_Obstacle_Rhino m_Red_Rhino;

    public override void Init()
    {
        base.Init();
        m_Road_Speed_Def = m_Road_Speed;
    }

    public override void Init_AtStart()
    {
        m_Road.position = Vector3.zero;
        base.Init_AtStart();
        m_Playing = false;
        // -1 means no obstacle line has been hinted yet.
        i_line = -1;

        // All three layers start laying segments from the left screen anchor, and the road
        // detector is moved to that x as well.
        float _left = Scene_Manager.insta.m_AnchorLeft.position.x;
        f_last_Road_X = _left;
        f_last_Medium_X = _left;
        f_last_Back_X = _left;
        m_Road_Detector.transform.position = new Vector3(_left, m_Road_Detector.transform.position.y, m_Road_Detector.transform.position.z);
        m_Road_Speed = m_Road_Speed_Def;
        f_RoadSpeedMult = 1;
        m_Medium_Scroll.position = Vector3.zero;
        m_Back_Scroll.position = Vector3.zero;
        // Returns every pooled segment so the Next_ calls below start from the first inactive one.
        for (int i = 0; i < m_Road_Scrolls_Obj.Length; i++)
        {
            m_Road_Scrolls_Obj[i].SetActive(false);
        }
        for (int i = 0; i < m_Medium_Scrolls_Obj.Length; i++)
        {
            m_Medium_Scrolls_Obj[i].SetActive(false);
        }
        for (int i = 0; i < m_Back_Scrolls_Obj.Length; i++)
        {
            m_Back_Scrolls_Obj[i].SetActive(false);
        }
        // Lays three road segments and two of each background layer end to end from the anchor.
        // With the anchor at -3, road segments go to -3, 1.0477 and 5.0954.
        Next_Road();
        Next_Road();
        Next_Road();
        Next_Medium_Scroll();
        Next_Medium_Scroll();
        Next_Back_Scroll();
        Next_Back_Scroll(); 
    }

    void Next_Road()
    {
        // Takes the first inactive pooled segment; when the pool is exhausted the call does
        // nothing and f_last_Road_X stays put. Positions are local to the scrolling parent, so
        // f_last_Road_X keeps growing while the parent moves left.
        for (int i = 0; i < m_Road_Scrolls_Obj.Length; i++)
        {
            if (!m_Road_Scrolls_Obj[i].activeSelf)
            {
                m_Road_Scrolls_Obj[i].transform.localPosition = new Vector3(f_last_Road_X, m_Road_Scrolls_Obj[i].transform.localPosition.y, m_Road_Scrolls_Obj[i].transform.localPosition.z);
                m_Road_Scrolls_Obj[i].SetActive(true);
                f_last_Road_X += f_delta_road_X;
                break;
            }
        }
    }

    void Next_Medium_Scroll()
    {
        // Same pooling rule as Next_Road, for the medium layer.
        for (int i = 0; i < m_Medium_Scrolls_Obj.Length; i++)
        {
            if (!m_Medium_Scrolls_Obj[i].activeSelf)
            {
                m_Medium_Scrolls_Obj[i].transform.localPosition = new Vector3(f_last_Medium_X, m_Medium_Scrolls_Obj[i].transform.localPosition.y, m_Medium_Scrolls_Obj[i].transform.localPosition.z);
                m_Medium_Scrolls_Obj[i].SetActive(true);
                f_last_Medium_X += f_delta_Medium_X;
                break;
            }
        }
    }

    void Next_Back_Scroll()
    {
        // Same pooling rule as Next_Road, for the back layer.
        for (int i = 0; i < m_Back_Scrolls_Obj.Length; i++)
        {
            if (!m_Back_Scrolls_Obj[i].activeSelf)
            {
                m_Back_Scrolls_Obj[i].transform.localPosition = new Vector3(f_last_Back_X, m_Back_Scrolls_Obj[i].transform.localPosition.y, m_Back_Scrolls_Obj[i].transform.localPosition.z);
                m_Back_Scrolls_Obj[i].SetActive(true);
                f_last_Back_X += f_delta_Back_X;
                break;
            }
        }
    }

    public override void ActivateControl()
    {
        // Seeds the smoothed frame time so the first LateUpdate average starts from a real value.
        f_last_deltaTime = Find.dt;
        m_Playing = true;
        
        m_Obstacle_Manager.StartRespObstacle();

        m_Rhino.Initilization();
    }

    /// <summary>
    /// Line of the obstacle the help finger last pointed around.
    /// </summary>
    int i_line = -1;

    public void Help1_Touch()
    {
        if (m_Playing)
        {
            // Takes the first active obstacle whose line differs from i_line. If every active one
            // shares it, i_line keeps its old value.
            for (int i = 0; i < m_Obstacle_Manager.m_Obstacles.Length; i++)
            {
                if (m_Obstacle_Manager.m_Obstacles[i].Obj.activeSelf)
                {
                    if (m_Obstacle_Manager.m_Obstacles[i].i_Line != i_line)
                    {
                        i_line = m_Obstacle_Manager.m_Obstacles[i].i_Line;
                        break;
                    }
                }
            }

            Vector3 _old = m_Help_Fingers[0]._points[0].position;


            // Chooses a response line away from the obstacle's line, given the rhino's current
            // line. For example, an obstacle on 2 with the rhino on 1 points at m_RespLines[0];
            // cases that need no move leave the finger where it was.
            if (i_line == 0)
            {
                if (m_Rhino.i_currentLine == 0 || m_Rhino.i_currentLine == 2)
                {
                    m_Help_Fingers[0]._points[0].position = m_Obstacle_Manager.m_RespLines[1].position + new Vector3(-0.5f, -0.05f, -2);
                }
                else if (m_Rhino.i_currentLine == 1)
                {
                    m_Help_Fingers[0]._points[0].position = m_Obstacle_Manager.m_RespLines[2].position + new Vector3(-0.5f, -0.05f, -2);
                }
            } else if (i_line == 1)
            {
                if (m_Rhino.i_currentLine == 1)
                {
                    m_Help_Fingers[0]._points[0].position = m_Obstacle_Manager.m_RespLines[2].position + new Vector3(-0.5f, -0.15f, -2);
                }
            } else if (i_line == 2)
            {
                if (m_Rhino.i_currentLine == 1 || m_Rhino.i_currentLine == 2)
                {
                    m_Help_Fingers[0]._points[0].position = m_Obstacle_Manager.m_RespLines[0].position + new Vector3(-0.5f, -0.15f, -2);
                }
                else if (m_Rhino.i_currentLine == 0)
                {
                    m_Help_Fingers[0]._points[0].position = m_Obstacle_Manager.m_RespLines[1].position + new Vector3(-0.5f, -0.15f, -2);
                }
            }


            // The finger is restarted only when its target actually moved.
            if (_old != m_Help_Fingers[0]._points[0].position)
            {
                Fingers_Manager.insta.StartFinger(m_Help_Fingers[0]);
            }
        }
    }

    public override void Event1_On_Screen()
    {
        Help1_Touch();
    }

    private void LateUpdate()
    {
        if (m_Playing)
        {
            // Averages the previous smoothed frame time with the new one to damp frame spikes; for
            // example, 0.02 and 0.04 give 0.03.
            f_last_deltaTime = (f_last_deltaTime + Find.dt) / 2;
            // Grows the multiplier by v_SpeedMultAccel.x per second until it reaches y; the last
            // step can pass the cap slightly.
            if (f_RoadSpeedMult < v_SpeedMultAccel.y)
            {
                f_RoadSpeedMult += v_SpeedMultAccel.x * f_last_deltaTime;
            }

            // At speed (-1,0,0), multiplier 1.5 and 0.02 s, the road moves 0.03 left this frame.
            m_Road.position += m_Road_Speed * f_RoadSpeedMult * f_last_deltaTime;
            float _back_speed = m_Road_Speed.x / m_Road_Speed_Def.x * f_RoadSpeedMult * f_last_deltaTime;//Медленный фон ускоряется в соответствии с ускорением игровой дороги
            // The ratio is 1 at default speed and falls to 0 as the rhino's slow-down lerps
            // m_Road_Speed to zero. It turns negative when the kick reverses the road.
            m_Medium_Scroll.position += m_Medium_Scroll_Speed * _back_speed;
            m_Back_Scroll.position += m_Back_Scroll_Speed * _back_speed;

            // At multiplier 1.5 and f_Gepard_AnimationAccel 5, the offset passed is 2.5.
            m_Rhino.m_Animator.m_animations[0].ChangeFpsOffset((f_RoadSpeedMult - 1) * f_Gepard_AnimationAccel);
        }
    }

    public override void Panel_Button_Pressed(int _num)
    {
        // Numbers 1, 4 and 5 append a segment to the road, medium and back layers; other numbers
        // are ignored.
        if (_num == 1)
        {
            Next_Road();
        }
        else if (_num == 4)
        {
            Next_Medium_Scroll();
        }
        else if (_num == 5)
        {
            Next_Back_Scroll();
        }
    }

    public override void JobComplite()
    {
        // Does not call base.JobComplite. Clearing m_Playing freezes scrolling at the distance
        // reached.
        m_Playing = false;
        UI_Manager.insta.but_BackToMenu.GetAway();
        StartCoroutine("IDelayedFinish");
    }

    IEnumerator IDelayedFinish()
    {
        Scene_Manager.insta.BlockControlCollider(true);
        yield return new WaitForSeconds(0.25f);
        // Hides the rhino in a dust effect, and the red rhino too if it is still visible, before
        // the final panel appears.
        Scene_Manager.insta.Animal_Dust_Hide(m_Rhino.transf.position, new Vector3(0.05f, 0.1f, -0.2f), m_Rhino.Obj, new Vector3(0.9f, 0.6f, 0.1f));

        if (m_Red_Rhino.Obj.activeSelf)
        {
            m_Red_Rhino.Stop();
            Scene_Manager.insta.Animal_Dust_Hide(m_Red_Rhino.transf.position, new Vector3(0.05f, 0.1f, -0.2f), m_Red_Rhino.Obj, new Vector3(0.9f, 0.6f, 0.1f));
        }


        yield return new WaitForSeconds(1.5f);
        if (Fingers_Manager.insta.m_Finger_Touch.Obj.activeSelf)
            Fingers_Manager.insta.m_Finger_Touch.Obj.SetActive(false);
        // Distance is the road's absolute x truncated to an int; for example, -123.7 reports 123.
        Final_Panel_Manger.insta.StartPanel(this, m_Rhino.i_Coin_taken, true, (int)Mathf.Abs((m_Road.position.x)), 0, false, 0);
    }

    public override void Complite(string _string, bool _value)
    {
        // False ends the game, and true switches the scene from this object to itself.
        if (_string == "falldown_panel")
        {
            if (!_value)
            {
                FinishGame();
            }
            else
            {
                Scene_Manager.insta.SwitchScene(gameObject, gameObject);
            }
        }
    }

    public override void FinishGame()
    {
        base.FinishGame();
        StartCoroutine(IFinishGame());
    }

    IEnumerator IFinishGame()
    {
        yield return new WaitForSeconds(time_finish);
        BackButton();
    }

    public override void BackButton()
    {
        m_Playing = false;
        // Detaches the rhino from input and freezes its animation on the last frame before the
        // base class handles leaving.
        InputClass.insta.RemoveController(m_Rhino);
        m_Rhino.m_Animator.StopAnimationLastFrame();
        base.BackButton();
    }
}
