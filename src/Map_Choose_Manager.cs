/*
 * Runs the section map. On start it fades in the fountain audio, sets up or reshows visitors,
 * resets the four section blinkers to white and starts a loop that blinks one of them at random
 * every five seconds, with a help finger pointing at it. The first ActivateControl starts the bus
 * and clears b_FirstStart, so later starts only reshow the visitors. Picking a section stores its
 * number globally and opens the animal scene, while back returns to the main menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Map_Choose_Manager : Game_Manager
{
	public SinColorBlinker m_Predator_Section;
    public SinColorBlinker m_Herbevores_Section;
    public SinColorBlinker m_Waterfowl_Section;
    public SinColorBlinker m_Reptiloids_Section;

    public AudioSource m_Fontan_Audio;

    bool b_FirstStart = true;

    List<SinColorBlinker> m_Blinkers = new List<SinColorBlinker>();
	
	WaitForSeconds w_Blink_Time = new WaitForSeconds(5.0f);
	
	public override void Init_AtStart()
	{

        StartCoroutine("IFontanSoundsFade");
        SoundManager.insta.m_AudioSources.Add(m_Fontan_Audio);

        if (b_FirstStart)
        {
            Visitors_Manager.insta.Init_AtStart();
        }
        else
        {
            Visitors_Manager.insta.VisitorsBodyHide(false);
        }

        base.Init_AtStart();

		// The list is cleared first so that repeated starts do not add the four sections again.
		m_Blinkers.Clear();

        m_Predator_Section.m_render.color = Color.white;
        m_Herbevores_Section.m_render.color = Color.white;
        m_Waterfowl_Section.m_render.color = Color.white;
        m_Reptiloids_Section.m_render.color = Color.white;

        m_Blinkers.Add(m_Predator_Section);
        m_Blinkers.Add(m_Herbevores_Section);
        m_Blinkers.Add(m_Waterfowl_Section);
        m_Blinkers.Add(m_Reptiloids_Section);
		
		StartCoroutine(IBlink());
	}

    public IEnumerator IFontanSoundsFade()
    {
        float f = 0;

        while (f < 1)
        {
            m_Fontan_Audio.volume = Mathf.Lerp(0, 1, f);

            yield return null;

            // Dividing by 0.25 makes the fade last about a quarter of a second; at 60 fps each
            // frame adds about 0.067.
            f += Time.deltaTime / 0.25f;
        }

        m_Fontan_Audio.volume = 1;
    }

    public override void ActivateControl()
	{
		UI_Manager.insta.but_BackToMenu.GetOn();
        UI_Manager.insta.m_coin_Shop.GetOn();
        UI_Manager.insta.m_Bus_Progressor.GetOn();


        if (b_FirstStart)
        {
            Visitors_Manager.insta.StartBus();
            b_FirstStart = false;
        }
    }
	
	IEnumerator IBlink()
	{
		yield return w_Blink_Time;
		
		int _rnd = Random.Range(0, m_Blinkers.Count);
		
		m_Blinkers[_rnd].Play();

        // Points the first help finger at the chosen section before starting it.
        m_Help_Fingers[0]._points[0] = m_Blinkers[_rnd].transf;
        Fingers_Manager.insta.StartFinger(m_Help_Fingers[0]);

		// Restarts itself by name, so each round waits five seconds and later rounds can be
		// stopped by the name-based StopCoroutine in OnDisable.
		StartCoroutine("IBlink");
	}
	
	public void Play_Animals(CButton_Prm _prm)
	{
        UI_Manager.insta.but_BackToMenu.GetAway();

        // The integer in the button's parameter identifies the section for the next scene.
        Global.g_AnimalsChoosed = _prm._int;
		Scene_Manager.insta.SwitchScene(gameObject, Scene_Manager.insta.m_Choose_Animal);
	}
	
	public override void BackButton()
	{
        UI_Manager.insta.but_BackToMenu.GetAway();
        UI_Manager.insta.m_coin_Shop.GetAway();
        UI_Manager.insta.m_Bus_Progressor.GetAway();

        Scene_Manager.insta.SwitchScene(gameObject, Scene_Manager.insta.m_MainMenu);
	}

    void OnDisable()
    {
        StopCoroutine("IBlink");

        if(Visitors_Manager.insta != null)
        Visitors_Manager.insta.VisitorsBodyHide(true);
    }
}
