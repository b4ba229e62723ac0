/*
 * Runs one round of a scrolling road level: at start it resets the road, pins the UI and the road
 * and bush detectors under the main camera, lays the first road segments and seeds bushes. Road
 * segments come from a fixed pool through Next_Road, and each one is stacked f_delta_road_Y above
 * the previous one. A running guard count decides whether zero, one or two step-sound loops play.
 * When the job completes, the detectors and active guards are stopped and the loops silenced.
 * After a delay the final panel opens with the lion's coins and height, and FinishGame and
 * BackButton then release control.
 */
using System.Collections;
using UnityEngine;

public class Game_3_Managers : Game_Manager
{
    public g3_Lion m_Lion;
    public Game_3_Props_Generator m_Generator;
    public g1_road_detector m_Road_Detector;
    public g3_bush_detector m_Bush_Detector;

    public Vector3 m_Road_Speed = new Vector3(-1, 0, 0);
    public Transform m_Road;
    public GameObject[] m_Road_Scrolls_Obj;
    /// <summary>
    /// Local Y for the next activated segment. It grows by f_delta_road_Y for each segment, so with
    /// the default 2 the first two segments sit at 0 and 2.
    /// </summary>
    private float f_last_Road_Y = 0;
    private float f_delta_road_Y = 2;
    public Transform m_help_point_bush_1;
    public Transform m_help_point_bush_2;
    public Transform[] m_help_point_guards;
    public GameObject m_Bush_Top_Blocker;

    /// <summary>
    /// Running total kept by Check_Guards_Sounds: 0 or below means silence, 1 means one loop, and
    /// above 1 means both loops.
    /// </summary>
    private int i_Guards_Sounds;
    public AudioClip a_Guard_Steps_Sound;

    public override void Init_AtStart()
    {
        // The UI becomes a child of the main camera so it moves along with it.
        UI_Manager.insta.transf.SetParent(Camera.main.transform);
        m_Road.position = Vector3.zero;
        base.Init_AtStart();
        m_Bush_Top_Blocker.SetActive(true);
        f_last_Road_Y = 0;

        // World position is set before parenting, so each detector keeps its y offset of -1 (bush
        // detector +1) from the camera from then on.
        m_Road_Detector.transform.position = new Vector3(0, -1, m_Road_Detector.transform.position.z);
        m_Road_Detector.transform.SetParent(Camera.main.transform);
        m_Road_Detector.gameObject.SetActive(true);

        m_Bush_Detector.transform.position = new Vector3(0, 1, m_Bush_Detector.transform.position.z);
        m_Bush_Detector.transform.SetParent(Camera.main.transform);
        m_Bush_Detector.gameObject.SetActive(true);

        // Every segment is switched off first, so Next_Road, which takes the first inactive one,
        // refills the pool from index 0 starting at y 0.
        for (int i = 0; i < m_Road_Scrolls_Obj.Length; i++)
        {
            m_Road_Scrolls_Obj[i].SetActive(false);
        }
        // Two calls place segments at 0 and 2 with the default delta and leave f_last_Road_Y at 4.
        Next_Road();
        Next_Road();

        m_Generator.SpawnBush(m_help_point_bush_1.position);
        m_Generator.SpawnBushes(m_help_point_bush_2.position);

        // With the counter at 0, passing 0 reaches the branch that stops both loops.
        i_Guards_Sounds = 0;
        Check_Guards_Sounds(0);
    }

    /// <summary>
    /// Takes the first inactive segment in pool order. If every segment is active, nothing is
    /// placed and f_last_Road_Y does not advance.
    /// </summary>
    private void Next_Road()
    {
        for (int i = 0; i < m_Road_Scrolls_Obj.Length; i++)
        {
            if (m_Road_Scrolls_Obj[i].activeSelf == false)
            {
                m_Road_Scrolls_Obj[i].transform.localPosition = new Vector3(0, f_last_Road_Y, m_Road_Scrolls_Obj[i].transform.localPosition.z);
                m_Road_Scrolls_Obj[i].SetActive(true);
                f_last_Road_Y += f_delta_road_Y;
                break;
            }
        }
    }

    public override void ActivateControl()
    {
        StartCoroutine("IHelp1");
        m_Lion.Initilization();
    }

    IEnumerator IHelp1()
    {
        yield return new WaitForSeconds(0.5f);
        Fingers_Manager.insta.StartFinger(m_Help_Fingers[0]);
    }

    public override void StartGame()
    {
        // Only removes the bush top blocker that Init_AtStart switched on.
        m_Bush_Top_Blocker.SetActive(false);
    }

    public override void Panel_Button_Pressed(int _num)
    {
        // Only button number 1 is handled, and it adds one road segment.
        if (_num == 1)
        {
            Next_Road();
        }
    }

    public void Check_Guards_Sounds(int value)
    {
        // value is added to the counter, so callers pass a change rather than a total.
        i_Guards_Sounds += value;
        if (i_Guards_Sounds <= 0)
        {
            SoundManager.insta.StopSoundLoop();
            SoundManager.insta.StopSoundLoop_2();
        }
        else if (i_Guards_Sounds == 1)
        {
            bool loop_0 = SoundManager.insta.m_Sound_Loop.isPlaying;
            bool loop_1 = SoundManager.insta.m_Sound_Loop_2.isPlaying;
            // With a count of 1: if nothing plays, the first loop starts. If both play (coming
            // down from 2), the second stops. If exactly one plays, it is left alone.
            if (!loop_0 && !loop_1)
            {
                SoundManager.insta.PlaySoundLoop(a_Guard_Steps_Sound);
            }
            else if (loop_0 && loop_1)
            {
                SoundManager.insta.StopSoundLoop_2();
            }
            else
            {
                //do nothing
            }
        }
        else if (i_Guards_Sounds > 1)
        {
            // Each loop starts only if it is not already playing, so repeated calls above 1 do not
            // restart the clip.
            if (!SoundManager.insta.m_Sound_Loop.isPlaying)
            {
                SoundManager.insta.PlaySoundLoop(a_Guard_Steps_Sound);
            }
            if (!SoundManager.insta.m_Sound_Loop_2.isPlaying)
            {
                SoundManager.insta.PlaySoundLoop_2(a_Guard_Steps_Sound);
            }
        }
    }

    public override void JobComplite()
    {
        m_Road_Detector.gameObject.SetActive(false);
        m_Bush_Detector.gameObject.SetActive(false);
        // Only guards that are currently active get Stopped; idle pool entries are skipped.
        for (int i = 0; i < m_Generator.m_Guards.Length; i++)
        {
            if (m_Generator.m_Guards[i].Obj.activeSelf)
            {
                m_Generator.m_Guards[i].Stopped();
            }
        }
        // The count is reset and then applied, which stops both step loops whatever guards were
        // counted.
        i_Guards_Sounds = 0;
        Check_Guards_Sounds(0);
        StartCoroutine("IDelayedFinish");
    }

    IEnumerator IDelayedFinish()
    {
        // Control is blocked first. After 0.25 s the lion is hidden in dust, and 1.5 s later the
        // panel opens.
        Scene_Manager.insta.BlockControlCollider(true);
        yield return new WaitForSeconds(0.25f);
        Scene_Manager.insta.Animal_Dust_Hide(m_Lion.transf.position,
            new Vector3(0.0f, 0, -0.2f),
            m_Lion.Obj,
            new Vector3(0.6f, 0.6f, 0.1f));
        yield return new WaitForSeconds(1.5f);
        if (Fingers_Manager.insta.m_Finger_Touch.Obj.activeSelf) Fingers_Manager.insta.m_Finger_Touch.Obj.SetActive(false);
        // The height passed is the absolute Y truncated by the int cast, so a lion at y 12.7
        // reports 12.
        Final_Panel_Manger.insta.StartPanel(this, m_Lion.i_Coin_taken, true, (int)Mathf.Abs(m_Lion.transf.position.y), 0, false, 0);
    }

    public override void Complite(string _string, bool _value)
    {
        // Only "falldown_panel" is handled. false finishes the game; true passes this game object
        // as both arguments to SwitchScene.
        if (_string == "falldown_panel")
        {
            if (_value == false) FinishGame();
            else
            {
                Scene_Manager.insta.SwitchScene(this.gameObject, this.gameObject);
            }
        }
    }

    public override void FinishGame()
    {
        // The fullscreen stars effect is moved to the camera's x and y, keeping its own z, before
        // the base finish runs.
        Scene_Manager.insta.m_Stars_PS_Fullscreen.transform.position = new Vector3(
            Camera.main.transform.position.x,
            Camera.main.transform.position.y,
            Scene_Manager.insta.m_Stars_PS_Fullscreen.transform.position.z);
        base.FinishGame();
        StartCoroutine(IFinishGame());
    }

    IEnumerator IFinishGame()
    {
        // time_finish comes from the base manager; BackButton runs once it elapses.
        yield return new WaitForSeconds(time_finish);
        BackButton();
    }

    public override void BackButton()
    {
        // Both detectors are turned off and the lion is removed from input before the base back
        // handling.
        m_Road_Detector.gameObject.SetActive(false);
        m_Bush_Detector.gameObject.SetActive(false);
        InputClass.insta.RemoveController(m_Lion);
        UI_Manager.insta.but_BackToMenu.GetAway();
        base.BackButton();
    }
}
