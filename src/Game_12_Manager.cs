/*
 * Runs one round of a three-lane road game. ActivateControl plays a 3-2-1 countdown, then sets
 * m_Playing and starts road scrolling and the crocodile. JobComplite stops the road, hides both
 * crocodiles in dust and opens the final panel with coins taken and roads passed. The falldown
 * panel answer either finishes the game or switches the scene.
 */
using System.Collections;
using UnityEngine;

public class Game_12_Manager : Game_Manager
{
    public g12_Crocodile m_Croco;
    public Game_12_Obstacle_Manager m_Obstacle_manager;
    public TimeScale m_Text_Scale;
    public TextMesh m_Text_text;

    public AudioClip a_321_sound;

    public override void Init_AtStart()
    {
        base.Init_AtStart();
        
        m_Text_Scale.gameObject.SetActive(false);
    }

    public override void ActivateControl()
    {
        StartCoroutine("IStartText");
    }

    /// <summary>
    /// Each digit stays up for m_TimeScale seconds while StartScale replays its effect. Play begins
    /// only after the third digit, and the help finger follows 0.25 s later.
    /// </summary>
    IEnumerator IStartText()
    {
        SoundManager.insta.PlaySound(a_321_sound);
        m_Text_text.text = "3";
        m_Text_Scale.Obj.SetActive(true);
        m_Text_Scale.StartScale();
        yield return new WaitForSeconds(m_Text_Scale.m_TimeScale);
        m_Text_text.text = "2";
        m_Text_Scale.StartScale();
        yield return new WaitForSeconds(m_Text_Scale.m_TimeScale);
        m_Text_text.text = "1";
        m_Text_Scale.StartScale();
        yield return new WaitForSeconds(m_Text_Scale.m_TimeScale);
        m_Text_Scale.Obj.SetActive(false);
        m_Playing = true;
        m_Obstacle_manager.SetRoadMove(true);

        m_Croco.Initilization();
        yield return new WaitForSeconds(0.25f);
        Fingers_Manager.insta.StartFinger(m_Help_Fingers[0]);
    }

    public override void JobComplite()
    {
        m_Obstacle_manager.SetRoadMove(false);
        StartCoroutine("IDelayedFinish");
    }

    /// <summary>
    /// Input is blocked at once. m_Playing goes false after 0.1 s, the dust effects run at 0.25 s,
    /// and the panel opens 1.5 s later.
    /// </summary>
    IEnumerator IDelayedFinish()
    {
        Scene_Manager.insta.BlockControlCollider(true);
        yield return new WaitForSeconds(0.1f);
        m_Playing = false;
        yield return new WaitForSeconds(0.15f);
        Scene_Manager.insta.Animal_Dust_Hide(m_Croco.transf.position, new Vector3(0f, 0f, -0.2f), m_Croco.Obj, new Vector3(0.75f, 0.7f, 0.1f));
        // The red crocodile gets dust only while shown, and its effect is sized by its own x
        // scale.
        if (m_Obstacle_manager.m_Croco_Red.Obj.activeSelf)
        {
            Scene_Manager.insta.Animal_Dust_Hide(m_Obstacle_manager.m_Croco_Red.transf.position, new Vector3(0f, 0f, -0.2f), m_Obstacle_manager.m_Croco_Red.Obj, 
            new Vector3(0.75f * m_Obstacle_manager.m_Croco_Red.transf.localScale.x, 0.7f * m_Obstacle_manager.m_Croco_Red.transf.localScale.x, 0.1f));
        }
        yield return new WaitForSeconds(1.5f);
        if (Fingers_Manager.insta.m_Finger_Touch.Obj.activeSelf)
        {
            Fingers_Manager.insta.m_Finger_Touch.Obj.SetActive(false);
        }
        // i_Road_Count includes the roads laid at start, so 20 roads pass 14.
        Final_Panel_Manger.insta.StartPanel(this, m_Croco.i_Coin_taken, true, m_Obstacle_manager.i_Road_Count - 6, 0, false, 0);
    }

    /// <summary>
    /// Only "falldown_panel" is handled: false finishes the game, and true calls SwitchScene with
    /// this object as both arguments.
    /// </summary>
    public override void Complite(string _string, bool _value)
    {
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

    /// <summary>
    /// Clears m_Playing and unregisters the crocodile from input before the base handling.
    /// </summary>
    public override void BackButton()
    {
        m_Playing = false;
        InputClass.insta.RemoveController(m_Croco);
        UI_Manager.insta.but_BackToMenu.GetAway();
        base.BackButton();
    }
}
