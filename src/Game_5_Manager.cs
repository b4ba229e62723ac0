/*
 * Runs a timed level loop in which monkeys pop up from bushes: Init_AtStart resets the scene and
 * loads the first level through LevelNext, ActivateControl starts play and the spawn timer, and
 * LateUpdate spawns monkeys and counts the level clock down. Event1_On_Screen and
 * Event2_Off_Screen keep i_monkey_On_screen in step with visible monkeys and restart the spawn
 * timer when more are owed. Taken runs the IComplite transition to the next level. An expired
 * clock calls GameOver, which ends in the final panel, and the panel's answer arrives in Complite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Game_5_Manager : Game_Manager
{
    public g5_Player m_Player;

    public UI_Button_Move m_UI_Panel_Monkey;
    public g5_Panel_Monkey m_Panel_Monkey;
    public SinRotate[] m_Palms;

    public g5_Bush[] m_Bushes;
    g5_Bush m_last_bush = null;
    /// <summary>
    /// Seconds cut from each level's start time for every full pass through m_Levels; see
    /// LevelNext.
    /// </summary>
    public float f_Time_Level_Circle = 5;
    public CGame5Level[] m_Levels;
    /// <summary>
    /// Starts at -1 so the first LevelNext call lands on index 0.
    /// </summary>
    int i_current_level = -1;
    public g5_Monkey[] m_Monkeys;
    /// <summary>
    /// Min and max seconds between monkey spawns, drawn with Random.Range.
    /// </summary>
    public Vector2 v_Time_Monkey_Resp = new Vector2(3, 4);
    CTimer t_MonkeyResp = new CTimer();
    /// <summary>
    /// Counts how many times the level list has wrapped around; later passes get shorter clocks.
    /// </summary>
    int i_level_full_circle = 0;
    private float f_current_time;
    int i_current_monkeys;
    /// <summary>
    /// Raised by Event1_On_Screen and lowered by Event2_Off_Screen; a new monkey is spawned only
    /// while the remaining quota exceeds it.
    /// </summary>
    int i_monkey_On_screen;

    public TextMesh m_Text_Timer;
    int i_timer_counter;
    /// <summary>
    /// The timer text is rewritten once every this many LateUpdate frames.
    /// </summary>
    int i_timer_counter_max = 10;

    /// <summary>
    /// Total monkeys caught across all levels, reported to the final panel.
    /// </summary>
    int i_MonkeyCountAll;

    /// <summary>
    /// Scratch list reused by GetFreeBush and cleared on each call.
    /// </summary>
    List<g5_Bush> m_bushes_temp = new List<g5_Bush>();

    public override void Init()
    {
        base.Init();
        t_MonkeyResp = new CTimer();
    }

    public override void Init_AtStart()
    {
        base.Init_AtStart();
        for (int i = 0; i < m_Bushes.Length; i++)
        {
            m_Bushes[i].SetMask(false);
            m_Bushes[i].Obj.SetActive(false);
        }
        for (int i = 0; i < m_Monkeys.Length; i++)
        {
            m_Monkeys[i].Obj.SetActive(false);
        }
        for (int i = 0; i < m_Palms.Length; i++)
        {
            m_Palms[i].Play();
        }
        i_current_level = -1;
        i_level_full_circle = 0;
        i_monkey_On_screen = 0;
        m_last_bush = null;
        // Arms the one-time help finger shown on the first spawn.
        b_First = true;

        i_timer_counter = 0;
        i_MonkeyCountAll = 0;
        LevelNext();
    }

    public override void ActivateControl()
    {
        m_Playing = true;
        // The first spawn delay starts only here, so LateUpdate spawns nothing before control is
        // handed over.
        t_MonkeyResp.Start(UnityEngine.Random.Range(v_Time_Monkey_Resp.x, v_Time_Monkey_Resp.y));
        m_Player.Initilization();
        m_UI_Panel_Monkey.GetOn();
    }

    void LevelNext()
    {
        // Advances to the next level, wrapping to 0 and counting a full circle after the last one.
        i_current_level++;
        if (i_current_level >= m_Levels.Length)
        {
            i_current_level = 0;
            i_level_full_circle++;
        }
        // Hides every bush, then shows only the current level's bushes at the matching
        // _BushPoints, so _BushPoints needs at least as many entries as _Bushes.
        for (int i = 0; i < m_Bushes.Length; i++)
        {
            m_Bushes[i].Obj.SetActive(false);
        }
        for (int i = 0; i < m_Levels[i_current_level]._Bushes.Length; i++)
        {
            m_Levels[i_current_level]._Bushes[i].SetMask(false);
            m_Levels[i_current_level]._Bushes[i].transf.position = m_Levels[i_current_level]._BushPoints[i].position;
            m_Levels[i_current_level]._Bushes[i].Obj.SetActive(true);
        }
        i_current_monkeys = m_Levels[i_current_level]._Monkeys;

        // Level time shrinks by f_Time_Level_Circle per completed circle but never drops below
        // _Time.y. With _Time (60, 30) and 5 s per circle, circle 2 gives 50 s, and circle 7 gives
        // 25 s, which is clamped to 30.
        f_current_time = m_Levels[i_current_level]._Time.x - i_level_full_circle * f_Time_Level_Circle;
        if (f_current_time < m_Levels[i_current_level]._Time.y)
            f_current_time = m_Levels[i_current_level]._Time.y;
        // Shows the start time as minutes and seconds, each padded to two digits; for example, 50
        // s shows 00:50.
        m_Text_Timer.text = string.Format("{00:00}", (int)(f_current_time / 60)) + ":" + string.Format("{00:00}", (f_current_time % 60));
    }

    void LateUpdate()
    {
        if (m_Playing)
        {
            float dt = Find.dt;
            if (t_MonkeyResp.active)
            {
                // Monkeys still owed this level: the level quota less m_JobCounter.
                int monkeys_alive = i_current_monkeys - m_JobCounter;
                // Update runs first, so the timer advances every frame even when the other checks
                // fail. A spawn needs the timer to fire and more monkeys owed than are on screen.
                if (t_MonkeyResp.Update(dt) && monkeys_alive > 0 && monkeys_alive > i_monkey_On_screen)
                {
                    // Uses the first inactive monkey in the pool; if all are active, nothing
                    // spawns on this tick.
                    for (int i = 0; i < m_Monkeys.Length; i++)
                    {
                        if (!m_Monkeys[i].Obj.activeSelf)
                        {
                            m_Monkeys[i].Spawn(GetFreeBush());
                            if (b_First)
                            {
                                b_First = false;
                                // The first spawn places the help finger just below and in front
                                // of that monkey's m_Resp_Point and shows it after 0.5 s.
                                m_Help_Fingers[0]._points[0].position = m_Monkeys[i].m_Resp_Point.position + new Vector3(0, -0.2f, -1.5f);
                                // Started by name, so renaming IDelayedHelp breaks this call
                                // without a compile error.
                                StartCoroutine("IDelayedHelp");
                            }
                            break;
                        }
                    }
                }
            }

            // Counts the level clock down; reaching zero ends the game even if monkeys remain.
            f_current_time -= dt;
            if (f_current_time > 0)
            {
                i_timer_counter++;
                if (i_timer_counter >= i_timer_counter_max)
                {
                    i_timer_counter = 0;
                    // For example, 75.4 s left shows 01:15.
                    m_Text_Timer.text = string.Format("{00:00}", (int)(f_current_time / 60)) + ":" + string.Format("{00:00}", (int)(f_current_time % 60));
                }
            } else
            {
                GameOver();
            }
        }
    }

    /// <summary>
    /// Picks a random active, enabled bush of the current level that differs from the previous
    /// pick when there is another.
    /// </summary>
    g5_Bush GetFreeBush()
    {
        m_bushes_temp.Clear(); 
        for (int i = 0; i < m_Levels[i_current_level]._Bushes.Length; i++)
        {
            if(m_Levels[i_current_level]._Bushes[i].Obj.activeSelf && m_Levels[i_current_level]._Bushes[i].m_enabled)
            {
                m_bushes_temp.Add(m_Levels[i_current_level]._Bushes[i]);
            }
        }
        int _ID;
        do
        {           
            // Scales Random.value to the range 0 to Count-1 and rounds to an index. With a single
            // candidate the loop exits at once and returns it, even if it repeats.
            _ID = Mathf.RoundToInt(UnityEngine.Random.value * (m_bushes_temp.Count - 1));
        }
        while (m_bushes_temp.Count > 1 && m_bushes_temp[_ID]==m_last_bush) ;

        m_last_bush = m_bushes_temp[_ID];
        return m_last_bush;
    }

    /// <summary>
    /// Set in Init_AtStart and cleared once the first spawn has shown the help finger.
    /// </summary>
    bool b_First;


    IEnumerator IDelayedHelp()
    {
        yield return new WaitForSeconds(0.5f);
        Fingers_Manager.insta.StartFinger(m_Help_Fingers[0]);
    }

    public override void Event1_On_Screen()
    {
        i_monkey_On_screen++;
    }

    public override void Event2_Off_Screen()
    {
        i_monkey_On_screen--;

        // The spawn delay restarts only when the timer is idle and the level still owes more
        // monkeys than are visible, so a monkey leaving the screen lets another come.
        int monkeys_alive = i_current_monkeys - m_JobCounter;
        if (!t_MonkeyResp.active && monkeys_alive>0 && monkeys_alive > i_monkey_On_screen)
        {
            t_MonkeyResp.Start(UnityEngine.Random.Range(v_Time_Monkey_Resp.x, v_Time_Monkey_Resp.y));
        }
    }

    public override void JobComplite()
    {
        base.JobComplite();
        // Counts the caught monkey for the final score, then notifies the monkey panel.
        i_MonkeyCountAll++; 
        m_Panel_Monkey.Touched();
    }

    public override void Taken()
    {
        // Blocks input before the level transition starts.
        Scene_Manager.insta.BlockControlCollider(true);
        StartCoroutine("IComplite");
    }

    IEnumerator IComplite()
    {
        // Stops play and zeroes m_JobCounter so that the next level's owed-monkey count starts
        // from its full quota.
        m_Playing = false;
        m_JobCounter = 0;
        yield return new WaitForSeconds(1.5f);
        m_UI_Panel_Monkey.GetAway();
        yield return new WaitForSeconds(1f);
        Scene_Manager.insta.m_fader.ClearCB();
        // Fades out over time_start and swaps the level while the screen is covered. It then fades
        // back in before input and the spawn timer resume.
        Scene_Manager.insta.m_fader.StartFade(1, time_start);
        yield return new WaitForSeconds(time_start);

        LevelNext();
        Scene_Manager.insta.m_FinalSalut.Off_Objects();
        m_Panel_Monkey.Init_AtStart();

        Scene_Manager.insta.m_fader.StartFade(0, time_start);
        yield return new WaitForSeconds(time_start);
        m_UI_Panel_Monkey.GetOn();
        Scene_Manager.insta.BlockControlCollider(false);
        m_Playing = true;
        t_MonkeyResp.Start(UnityEngine.Random.Range(v_Time_Monkey_Resp.x, v_Time_Monkey_Resp.y));
    }

    public void GameOver()
    {
        // Stops play and spawning, detaches the player from input and hides any visible monkey
        // before the delayed finish.
        m_Playing = false;
        t_MonkeyResp.Stop();
        InputClass.insta.RemoveController(m_Player);
        for (int i = 0; i < m_Monkeys.Length; i++)
        {
            if (m_Monkeys[i].Obj.activeSelf)
            {
                m_Monkeys[i].DisableMe();
            }
        }
        StartCoroutine("IDelayedFinish");
    }

    IEnumerator IDelayedFinish()
    {
        Scene_Manager.insta.BlockControlCollider(true);
        yield return new WaitForSeconds(1.5f);
        if (Fingers_Manager.insta.m_Finger_Touch.Obj.activeSelf)
            Fingers_Manager.insta.m_Finger_Touch.Obj.SetActive(false);
        // Passes the coins the player took and the total monkeys caught across levels to the final
        // panel.
        Final_Panel_Manger.insta.StartPanel(this, m_Player.i_Coin_taken, true, i_MonkeyCountAll, 3, false, 0);
    }

    public override void Complite(string _string, bool _value)
    {
        // Only the final panel's answer is handled: false ends the game, and true switches the
        // scene from this object to itself.
        if(_string == "falldown_panel")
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
        // Waits time_finish before leaving through BackButton.
        yield return new WaitForSeconds(time_finish);
        BackButton();
    }

    public override void BackButton()
    {
        // Stops play and removes the player's input controller before the base class handles
        // leaving.
        m_Playing = false;
        InputClass.insta.RemoveController(m_Player);
        base.BackButton();
    }
}
