/*
 * Runs the dolphin game. The road and three background layers scroll left in LateUpdate, with a
 * speed multiplier that grows toward a cap. Pooled layer pieces and mine pairs are spawned ahead
 * as old ones leave. Init_AtStart resets positions and speeds, lines up the spawn points and road
 * detector at the left anchor, and spawns the first pieces; StartGame then starts the dolphin and
 * the scrolling. The road detector calls Panel_Button_Pressed to trigger each respawn, and a
 * collision ends play through JobComplite and the final panel.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Game_9, дельфин
/// </summary>
public class Game_9_Manager : Game_Manager
{
    // Name // этот скрипт
    // Function // Управляет механикой манагера игры дельфина

    // основное
    public g9_dolphin m_Dolphin;
    public g9_road_detector m_Road_Detector;     // детектор дороги для ненужных объектов
    public Game_9_Obstacle_Manager m_Obstacle_Manager;

    // виды игры
    // дорога
    public Transform m_Road;
    public Vector3 m_Road_Speed = new Vector3(-1, 0, 0); // скорость дороги
    /// <summary>
    /// Copied from m_Road_Speed in Init, so Init_AtStart can restore it after the dolphin's
    /// collision coroutine overwrites m_Road_Speed.
    /// </summary>
    [HideInInspector] public Vector3 m_Road_Speed_Def = new Vector3(-1, 0, 0); // эталонная скорость для умножения скорости
    public float f_RoadSpeedMult = 1f; // множитель
    /// <summary>
    /// x is added to f_RoadSpeedMult per smoothed time step and y is the cap; going from 1 to 2 at
    /// 0.01 takes 100 time units.
    /// </summary>
    public Vector2 v_SpeedMultAccel = new Vector2(0.01f, 2f); // множитель
    public float f_Dolphin_AnimationAccel = 5f; // анимация скорости в динамике

    // первый скин
    public Transform m_Front_Scroll_1;
    public GameObject[] m_Front_Scrolls_1_Obj;
    public Vector3 m_Front_Scroll_1_Speed = new Vector3(-0.5f, 0, 0); // скорость дороги
    /// <summary>
    /// Next x for a front piece; each spawn moves it on by f_delta_Front_X, the spacing between
    /// pieces.
    /// </summary>
    private float f_last_Front1_X = -0.27f;
    private float f_delta_Front_X = 6.665f;

    // второй скин
    public Transform m_Medium_Scroll;
    public GameObject[] m_Medium_Scrolls_Obj;
    public Vector3 m_Medium_Scroll_Speed = new Vector3(-0.125f, 0, 0); // скорость дороги
    private float f_last_Medium_X = -0.27f;
    private float f_delta_Medium_X = 5.661f;

    // третий скин
    public Transform m_Back_Scroll;
    public GameObject[] m_Back_Scrolls_Obj;
    public Vector3 m_Back_Scroll_Speed = new Vector3(-0.0625f, 0, 0); // скорость дороги
    private float f_last_Back_X = -0.27f;
    private float f_delta_Back_X = 5.555f;
    /// <summary>
    /// Running average of frame steps; all scrolling uses it.
    /// </summary>
    float f_last_deltaTime;

    // тряска камеры
    public Obj_Shaker m_Camera_Shaker;

    // мины
    private int i_mine_counter;

    public override void Init()
    {
        base.Init();
        m_Road_Speed_Def = m_Road_Speed;
    }
    public override void Init_AtStart()
    {
        // The road returns to the origin first, because its absolute x is the distance shown on
        // the final panel.
        m_Road.position = Vector3.zero;
        base.Init_AtStart();
        m_Playing = false;

        // Cleared so that a new mine pair again waits for two mine calls.
        i_mine_counter = 0;

        // правильно поставить детектор дрэги
        float _X = Scene_Manager.insta.m_AnchorLeft.position.x;
        // All layers start spawning from the anchor x. With an anchor at -3, the two front pieces
        // land at -3 and 3.665, and the next front spawn point is 10.33.
        f_last_Front1_X = _X;
        f_last_Medium_X = _X;
        f_last_Back_X = _X;
        m_Road_Detector.transform.position = new Vector3(_X, m_Road_Detector.transform.position.y, m_Road_Detector.transform.position.z);

        // дорога исходное состояние
        m_Road_Speed = m_Road_Speed_Def;
        f_RoadSpeedMult = 1f;

        m_Front_Scroll_1.position = new Vector3(0f, 0f, m_Front_Scroll_1.position.z);
        m_Medium_Scroll.position = new Vector3(0f, 0f, m_Medium_Scroll.position.z);
        m_Back_Scroll.position = new Vector3(0f, 0f, m_Back_Scroll.position.z);

        // выключение всего
        for (int nn = 0; nn < m_Front_Scrolls_1_Obj.Length; nn++) m_Front_Scrolls_1_Obj[nn].SetActive(false);
        for (int nn = 0; nn < m_Medium_Scrolls_Obj.Length; nn++) m_Medium_Scrolls_Obj[nn].SetActive(false);
        for (int nn = 0; nn < m_Back_Scrolls_Obj.Length; nn++) m_Back_Scrolls_Obj[nn].SetActive(false);

        // первые объекты мины
        Next_Mine();
        Next_Mine();
        Next_Mine();
        Next_Mine();

        // первые объекты дороги
        Next_Front_Scroll_1();
        Next_Front_Scroll_1();

        Next_Medium_Scroll();
        Next_Medium_Scroll();

        Next_Back_Scroll();
        Next_Back_Scroll();

        m_Dolphin.transf.position = new Vector3(-0.5f, 0f, -2f);
    }

    // спавнит новую мину
    private void Next_Mine()
    {
        m_Obstacle_Manager.SpawnMine();
    }

    // спавнит новый дорожный скролл 1
    private void Next_Front_Scroll_1()
    {
        for (int nn = 0; nn < m_Front_Scrolls_1_Obj.Length; nn++)
            if (!m_Front_Scrolls_1_Obj[nn].activeSelf)
            {
                // позиция
                m_Front_Scrolls_1_Obj[nn].transform.localPosition = new Vector3(f_last_Front1_X, 
                    m_Front_Scrolls_1_Obj[nn].transform.localPosition.y, 
                    m_Front_Scrolls_1_Obj[nn].transform.localPosition.z);
                // включение
                m_Front_Scrolls_1_Obj[nn].SetActive(true);
                // меняем позицию спавна
                f_last_Front1_X += f_delta_Front_X;
                break;
            }
    }


    // спавнит новый дорожный скролл 2
    private void Next_Medium_Scroll()
    {
        for (int nn = 0; nn < m_Medium_Scrolls_Obj.Length; nn++)
            if (!m_Medium_Scrolls_Obj[nn].activeSelf)
            {
                // позиция
                m_Medium_Scrolls_Obj[nn].transform.localPosition = new Vector3(f_last_Medium_X,
                    m_Medium_Scrolls_Obj[nn].transform.localPosition.y,
                    m_Medium_Scrolls_Obj[nn].transform.localPosition.z);
                // включение
                m_Medium_Scrolls_Obj[nn].SetActive(true);
                // меняем позицию спавна
                f_last_Medium_X += f_delta_Medium_X;
                break;
            }
    }

    private void Next_Back_Scroll()
    {
        for (int nn = 0; nn < m_Back_Scrolls_Obj.Length; nn++)
            if (!m_Back_Scrolls_Obj[nn].activeSelf)
            {
                // позиция
                m_Back_Scrolls_Obj[nn].transform.localPosition = new Vector3(f_last_Back_X,
                    m_Back_Scrolls_Obj[nn].transform.localPosition.y,
                    m_Back_Scrolls_Obj[nn].transform.localPosition.z);
                // включение
                m_Back_Scrolls_Obj[nn].SetActive(true);
                // меняем позицию спавна
                f_last_Back_X += f_delta_Back_X;
                break;
            }
    }

    /// <summary>
    /// стартует помощь в игре
    /// </summary>
    public override void ActivateControl()
    {
        StartCoroutine("IStartHelp");
    }
    IEnumerator IStartHelp()
    {
        yield return new WaitForSeconds(0.25f);

        // помощь
        Fingers_Manager.insta.StartFinger(m_Help_Fingers[0]);
    }
    // старт игры
    public override void StartGame()
    {
        m_Dolphin.Initilization();
        m_Playing = true;
    }

    /// <summary>
    /// Обработка дороги
    /// </summary>
    void LateUpdate()
    {
        // Nothing scrolls unless m_Playing is set. Each layer moves by its own speed times the
        // ratio of current to default road speed, so with the defaults the front, middle and back
        // layers travel 1/2, 1/8 and 1/16 of the road's distance. Any change to m_Road_Speed
        // scales the layers by that same ratio.
        if (m_Playing)
        {
            // Averages the previous value with Find.dt, which smooths jumps between frames.
            f_last_deltaTime = (f_last_deltaTime + Find.dt) / 2f;

            // множитель ускорения
            if (f_RoadSpeedMult < v_SpeedMultAccel.y)
            {
                // Grows only while below v_SpeedMultAccel.y, so the last step can pass the cap
                // slightly.
                f_RoadSpeedMult += v_SpeedMultAccel.x * f_last_deltaTime;
            }

            // основная дорога
            m_Road.position += m_Road_Speed * f_RoadSpeedMult * f_last_deltaTime;

            // анимация дельфина
            float _time_factor = (m_Road_Speed.x / m_Road_Speed_Def.x) * f_RoadSpeedMult* f_last_deltaTime; // относ. скорость игры

            // первый скин
            m_Front_Scroll_1.position += m_Front_Scroll_1_Speed * _time_factor;

            // второй скин
            m_Medium_Scroll.position += m_Medium_Scroll_Speed * _time_factor;

            // третий скин
            m_Back_Scroll.position += m_Back_Scroll_Speed * _time_factor;
        }

    }

    /// <summary>
    /// Обработка кнопок дороги
    /// </summary>
    public override void Panel_Button_Pressed(int _num)
    {
        // The road detector sends these numbers, parsed from the name of the leaving collider's
        // material: 1 for a mine, 3 to 5 for the three layers.
        if(_num == 1)
        {
            i_mine_counter++;
            // Every second mine call spawns one new pair.
            if (i_mine_counter >= 2)
            {
                Next_Mine();
                i_mine_counter = 0;
            }
        }
        if (_num == 3) Next_Front_Scroll_1();
        else if(_num == 4) Next_Medium_Scroll();
        else if (_num == 5) Next_Back_Scroll();
    }

    /// <summary>
    /// Стоп игры
    /// </summary>
    public override void JobComplite()
    {
        // Scrolling and dolphin input stop at once; the panel opens only after the delay.
        m_Playing = false;
        InputClass.insta.RemoveController(m_Dolphin);
        UI_Manager.insta.but_BackToMenu.GetAway();
        StartCoroutine("IDelayedFinish");
    }
    IEnumerator IDelayedFinish()
    {
        // Blocks the control collider and waits 1.5 s. It then hides the touch finger if shown and
        // passes the coins taken and the road's absolute x, as a whole number, to the final panel.
        Scene_Manager.insta.BlockControlCollider(true);
        yield return new WaitForSeconds(1.5f);
        if (Fingers_Manager.insta.m_Finger_Touch.Obj.activeSelf) Fingers_Manager.insta.m_Finger_Touch.Obj.SetActive(false);
        Final_Panel_Manger.insta.StartPanel(this, m_Dolphin.i_Coin_taken, true,
           (int)Mathf.Abs(m_Road.position.x), 0, false, 0);

    }

    /// <summary>
    /// Обратная связь с менеджером панели
    /// </summary>
    public override void Complite(string _string, bool _value)
    {
        // Only the falldown_panel answer is handled: false finishes the game, and true switches
        // scene with this game object as both arguments.
        if (_string == "falldown_panel")
        {
            if (!_value) { FinishGame(); }
            else Scene_Manager.insta.SwitchScene(gameObject, gameObject);
        }
    }

    /// <summary>
    /// Игра заканчивается и перейдет в меню
    /// </summary>
    public override void FinishGame()
    {
        base.FinishGame();
        StartCoroutine(IFinishGame());
    }
    IEnumerator IFinishGame()
    {
        // Waits time_finish before leaving through BackButton.
        yield return new WaitForSeconds(time_finish);
        BackButton();
    }

    /// <summary>
    /// Кнопка назад
    /// </summary>
    public override void BackButton()
    {
        // Stops play and input and halts the dolphin's body before the base handling.
        m_Playing = false;
        InputClass.insta.RemoveController(m_Dolphin);
        m_Dolphin.Stopped();
        base.BackButton();
    }
}
