/*
 * Runs a round of the turtle river game. It lays out pooled road and water segments, seeds the
 * obstacle generator and, while m_Playing is set, scrolls the road and water transforms each
 * LateUpdate at a slowly rising speed. Tutorial fingers drive the start: the first finger's
 * callback name is StartGame, which begins play and generation, and a second and third finger
 * follow. When JobComplite is called, generation stops and a delayed sequence hides the turtle and
 * opens the final panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Game_10_Manager : Game_Manager
{
    [Header("Scripts")]
    public g10_Turtle m_Turtle;
    public Game_10_Fish_Manager m_Generator;
    public g1_road_detector m_Road_Detector;

    [Header("Road Scrolls")]
    public Transform m_Road;
    public GameObject[] m_Road_Scrolls_Obj;
    float f_last_Road_Y;
    public Vector3 m_Road_Speed = new Vector3(-1, 0, 0);
    float f_delta_road_Y = 2;

    [Header("Water Scrolls")]
    public Transform m_Water;
    public GameObject[] m_Water_Scrolls_Obj;
    float f_last_Water_Y;
    public Vector3 m_Water_Speed = new Vector3(0, -0.75f, 0);
    float f_delta_water_Y = 1.85f;

    float f_Speed_Mult;
    public Vector3 v_Speed_Mult = new Vector3(1, 2, 0.01f);

    public Transform m_help_point_leaf_1;
    public Transform m_help_point_leaf_2;

    public override void Init_AtStart()
    {
        UI_Manager.insta.transf.SetParent(Camera.main.transform);

        m_Road.position = Vector3.zero;
        m_Water.position = Vector3.zero;
        base.Init_AtStart();
        f_last_Road_Y = 0;
        f_last_Water_Y = -0.1f;

        f_Speed_Mult = v_Speed_Mult.x;

        m_Road_Detector.transform.position = new Vector3(0, -1f, m_Road_Detector.transform.position.z);
        m_Road_Detector.gameObject.SetActive(true);

        for (int i = 0; i < m_Road_Scrolls_Obj.Length; i++)
            m_Road_Scrolls_Obj[i].SetActive(false);

        for (int i = 0; i < m_Water_Scrolls_Obj.Length; i++)
            m_Water_Scrolls_Obj[i].SetActive(false);

        // Two road segments and three water segments are laid out before play, each call taking
        // the next free pooled segment.
        Next_Road(); Next_Road();
        Next_Water(); Next_Water(); Next_Water();

        // The first three rows use fixed lane patterns (middle, both sides, middle); the last two
        // are random.
        m_Generator.Spawn_Line(new Vector3(0, 1, 0));
        m_Generator.Spawn_Line(new Vector3(1, 0, 1));
        m_Generator.Spawn_Line(new Vector3(0, 1, 0));
        m_Generator.Spawn_Line(Vector3.zero);
        m_Generator.Spawn_Line(Vector3.zero);
    }

    void Next_Road()
    {
        // Places the first inactive segment at the running height and raises that height by 2; if
        // no segment is free, nothing happens.
        for (int i = 0; i < m_Road_Scrolls_Obj.Length; i++)
            if (!m_Road_Scrolls_Obj[i].activeSelf)
            {
                m_Road_Scrolls_Obj[i].transform.localPosition = new Vector3(0, f_last_Road_Y, m_Road_Scrolls_Obj[i].transform.localPosition.z);
                m_Road_Scrolls_Obj[i].SetActive(true);
                f_last_Road_Y += f_delta_road_Y;
                break;
            }
    }

    void Next_Water()
    {
        for (int i = 0; i < m_Water_Scrolls_Obj.Length; i++)
            if (!m_Water_Scrolls_Obj[i].activeSelf)
            {
                m_Water_Scrolls_Obj[i].transform.localPosition = new Vector3(0, f_last_Water_Y, m_Water_Scrolls_Obj[i].transform.localPosition.z);
                m_Water_Scrolls_Obj[i].SetActive(true);
                f_last_Water_Y += f_delta_water_Y;
                break;
            }
    }

    public override void ActivateControl()
    {
        StartCoroutine("IHelp1");
        m_Turtle.Initilization();
    }

    IEnumerator IHelp1 ()
    {
        yield return new WaitForSeconds(0.5f);

        // The callback name chains the steps: StartGame here, Help2End in the second step, and
        // empty in the third step.
        m_Help_Fingers[0]._points[0].position = m_help_point_leaf_1.position;
        m_Help_Fingers[0]._function = "StartGame";
        Fingers_Manager.insta.StartFinger(m_Help_Fingers[0]);
    }

    IEnumerator IHelp2()
    {
        yield return new WaitForSeconds(1);

        m_Help_Fingers[0]._points[0].position = m_help_point_leaf_1.position + new Vector3 (0, 0.1f, 0);
        m_Help_Fingers[0]._function = "Help2End";
        Fingers_Manager.insta.StartFinger(m_Help_Fingers[0]);
    }

    public void Help2End()
    {
        // Unity cannot start a coroutine on an inactive object, so this step is skipped if the
        // game has been closed in the meantime.
        if (this.gameObject.activeSelf) StartCoroutine("IHelp3");
    }

    IEnumerator IHelp3 ()
    {
        yield return new WaitForSeconds(2);

        m_Help_Fingers[0]._points[0].position = m_help_point_leaf_2.position;
        m_Help_Fingers[0]._function = string.Empty;
        Fingers_Manager.insta.StartFinger(m_Help_Fingers[0]);
    }

    public override void StartGame()
    {
        // Seeds the smoothed delta so the first averaged frame does not start from an old value.
        f_last_deltaTime = Find.dt;

        m_Playing = true;
        m_Generator.SetRoadForGeneration(true);

        if (this.gameObject.activeSelf) StartCoroutine("IHelp2");
    }

    float f_last_deltaTime;

    void LateUpdate()
    {
        if (m_Playing)
        {
            float _dt = Find.dt;
            // Each frame averages the new delta with the smoothed one, which halves spikes; for
            // example, 0.016 followed by a 0.05 frame gives 0.033.
            f_last_deltaTime = (f_last_deltaTime + _dt) / 2;

            m_Road.position += m_Road_Speed * f_last_deltaTime * f_Speed_Mult;
            m_Water.position += m_Water_Speed * f_last_deltaTime * f_Speed_Mult;

            // With the defaults the multiplier grows by 0.01 per second, so rising from 1 to the
            // cap of 2 takes about 100 seconds, and the last step can overshoot slightly.
            if (f_Speed_Mult < v_Speed_Mult.y) f_Speed_Mult += _dt * v_Speed_Mult.z;
        }

    }

    public override void Panel_Button_Pressed(int _num)
    {
        // Button 1 lays out the next road segment and button 2 the next water segment.
        if (_num == 1) Next_Road();
        else if (_num == 2) Next_Water();
    }

    public override void JobComplite()
    {
        m_Generator.SetRoadForGeneration(false);
        StartCoroutine("IDelayedFinish");
    }

    IEnumerator IDelayedFinish ()
    {
        // Blocks input, stops scrolling after 0.1 s and hides the turtle in dust after a further
        // 0.15 s. After another 1.5 s it opens the final panel with the coin count and the road's
        // distance as an integer.
        Scene_Manager.insta.BlockControlCollider(true);

        yield return new WaitForSeconds(0.1f);

        m_Playing = false;

        yield return new WaitForSeconds(0.15f);

        Scene_Manager.insta.Animal_Dust_Hide(m_Turtle.transf.position, new Vector3(0, -0.1f, -0.2f), m_Turtle.Obj, new Vector3(0.5f, 0.7f, 0.1f));

        yield return new WaitForSeconds(1.5f);

        if (Fingers_Manager.insta.m_Finger_Touch.Obj.activeSelf) Fingers_Manager.insta.m_Finger_Touch.Obj.SetActive(false);

        Final_Panel_Manger.insta.StartPanel(this, m_Turtle.i_Coin_taken, true, (int)Mathf.Abs(m_Road.localPosition.y), 0, false, 0);
    }

    public override void Complite(string _string, bool _value)
    {
        // A false answer on the fall-down panel ends the game; a true answer switches the scene to
        // this same object.
        if (_string == "falldown_panel")
        {
            if (!_value) FinishGame();
            else Scene_Manager.insta.SwitchScene(this.gameObject, this.gameObject);
        }
    }

    public override void FinishGame()
    {
        base.FinishGame();

        StartCoroutine(IFinishGame());
    }

    IEnumerator IFinishGame ()
    {
        yield return new WaitForSeconds(time_finish);
        BackButton();
    }

    public override void BackButton()
    {
        m_Playing = false;
        InputClass.insta.RemoveController(m_Turtle);
        UI_Manager.insta.but_BackToMenu.GetAway();
        base.BackButton();
    }

}
