using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif


public class FallDown_Panel_game : GameObj_Base 
{
	public MovePointToPoint	m_Mover;
	public ESound 			a_On_Sound 	= ESound.Panel_On_Screen;
	public ESound 			a_Off_Sound = ESound.Panel_Off_Screen;
	
	public bool b_PS_at_end;
	public ParticleSystem m_PS;
	public ButtonBase[] m_childsButtons;
	public GameObject m_Blocker;
	public Game_Manager m_Game_Manager;

    public override void Init()
    {
        base.Init();
        if (m_Blocker != null)
            m_Blocker.SetActive(false);
    }

    public override void Init_AtStart()
	{
		transf.position = m_Mover.m_Point1.position;
		for (int i=0; i<m_childsButtons.Length; i++)
			m_childsButtons[i].b_activated = false;	
		if (m_Blocker != null)
			m_Blocker.SetActive(false);	
		Obj.SetActive(false);
	}
	
	public void EnablePanel(Game_Manager _manager)
	{
		m_Game_Manager = _manager;
		EnablePanel();
	}

	public void EnablePanel()
	{
		if (m_Blocker != null)
			m_Blocker.SetActive(true);
		for (int i=0; i<m_childsButtons.Length; i++)
			m_childsButtons[i].b_activated = false;		
		Obj.SetActive(true);
		if (gameObject.activeSelf) SoundManager.insta.PlaySound(a_On_Sound);
		m_Mover.b_AutoDisable = false;
		m_enabled = true;
		m_Mover.Play(true, false);
		Scene_Manager.insta.BlockControlCollider(false);
		
		if (Obj.activeInHierarchy)
			StartCoroutine("IDelayedScale");

	}
	
	IEnumerator IDelayedScale()
	{
		yield return new WaitForSeconds(m_Mover.f_move_time + 0.05f);
		for (int i=0; i<m_childsButtons.Length; i++)
			m_childsButtons[i].b_activated = true;		
		
		if (b_PS_at_end && m_PS != null)
			m_PS.Play();
	}
	
	public void DisablePanel(CButton_Prm _m_params)
	{
		m_Game_Manager.m_Playing = _m_params._int != 0;
		for (int i=0; i<m_childsButtons.Length; i++)
			m_childsButtons[i].b_activated = false;		
		m_Mover.b_AutoDisable = true;
		SoundManager.insta.PlaySound(a_Off_Sound);
		m_enabled = false;
		m_Mover.PlayY(false, true);
	    if (m_Blocker != null)
	        StartCoroutine("IDelayedBlocker");
    }

    IEnumerator IDelayedBlocker()
    {
        yield return new WaitForSeconds(m_Mover.f_move_time - 0.1f);
        m_Blocker.SetActive(false);
    }

    public override void Complite ()
	{
		if (m_Game_Manager != null)
			m_Game_Manager.CheckBlock(m_enabled);
	}
}
