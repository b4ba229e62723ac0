/*
 * Drives the start menu. On start it resets five animal buttons, blocks input and snaps each
 * swinging object to the left or right screen edge before playing it. Once control is given,
 * IUi_On shows the UI, spawns the animals one by one a tenth of a second apart, then unblocks
 * input. PlayGame stops that sequence, dismisses the animals in reverse order, hides the UI and
 * after 1.5 seconds switches to the section map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Start_Menu_Manager : Game_Manager
{
	public SinRotate[] m_SinRotateObj;
	public SinRotate[] m_SinRotate_Palm;
	public Monkey_Button m_Monkey;
	public Monkey_Button m_Elephant;
	public Monkey_Button m_Lion;
	public Monkey_Button m_Frog;
	public Monkey_Button m_Snake;
	
	float f_spawn_delay = 0.1f;
	
	
	public override void Init_AtStart()
	{
		base.Init_AtStart();
		
		m_Monkey.Init_AtStart();
		m_Elephant.Init_AtStart();
		m_Lion.Init_AtStart();
		m_Frog.Init_AtStart();
		m_Snake.Init_AtStart();
		
		
		Scene_Manager.insta.BlockControlCollider(true);
		
		float f_left = Scene_Manager.insta.m_AnchorLeft.position.x * 1.05f;
		float f_right = Scene_Manager.insta.m_AnchorRight.position.x * 1.05f;
		
		for (int i = 0; i < m_SinRotateObj.Length; i++)
		{
			Vector3 _pos = m_SinRotateObj[i].transf.position;
			// Objects right of x = 1 go to the right edge and the rest go to the left; with
			// anchors at -5 and 5 that puts them at 5.25 or -5.25.
			m_SinRotateObj[i].transf.position = new Vector3( (_pos.x > 1.0f?f_right:f_left) , _pos.y , _pos.z);
			m_SinRotateObj[i].Play();
		}

        for (int i = 0; i < m_SinRotate_Palm.Length; i++)
        {
            m_SinRotate_Palm[i].Play();
        }
	}

    public override void ActivateControl()
    {
        base.ActivateControl();
        StartCoroutine("IUi_On");
    }

    IEnumerator IUi_On()
    {
        UI_Manager.insta.UI_GetOn();

        // Waits for the x part of the play button's f_MoveTime plus a 0.1 second margin, so the
        // animals appear after the UI has moved in.
        yield return new WaitForSeconds(UI_Manager.insta.but_Play.f_MoveTime.x + 0.1f);

        m_Snake.Spawn();
        yield return new WaitForSeconds(f_spawn_delay);
        m_Frog.Spawn();
        yield return new WaitForSeconds(f_spawn_delay);
        m_Lion.Spawn();
        yield return new WaitForSeconds(f_spawn_delay);
        m_Elephant.Spawn();
        yield return new WaitForSeconds(f_spawn_delay);
        m_Monkey.Spawn();
        
        yield return new WaitForSeconds(0.25f);
        
        Scene_Manager.insta.BlockControlCollider(false);
    }
	
	public void PlayGame()
	{
		StartCoroutine(IPlayGame());
	}
	
	IEnumerator IPlayGame()
    {
		// Stops any spawn sequence still running, so it cannot spawn animals or unblock input
		// partway through the exit.
		StopCoroutine("IUi_On");
		
		m_Monkey.Touched();
		yield return new WaitForSeconds(f_spawn_delay);
		m_Elephant.Touched();
		yield return new WaitForSeconds(f_spawn_delay);
		m_Lion.Touched();
		yield return new WaitForSeconds(f_spawn_delay);
		m_Frog.Touched();
		yield return new WaitForSeconds(f_spawn_delay);
		m_Snake.Touched();

        UI_Manager.insta.UI_GetAway();


        yield return new WaitForSeconds(1.5f);

        Scene_Manager.insta.SwitchScene(this.gameObject, Scene_Manager.insta.m_Choose_Section);
	}
	
	public void ExitGame()
    {
        YManager.AppTryExit();
	}

    public void DradetecRate()
    {
        YManager.RateApp();
    }

    public void DradetecSite()
    {
        YManager.OpenSite();
    }

    public void NoAds()
    {
    }
}
