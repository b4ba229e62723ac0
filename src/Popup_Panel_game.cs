using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif


public class Popup_Panel_game : GameObj_Base 
{
	public TimeScale		m_TimeScale;
	public ESound 			a_On_Sound 	= ESound.Panel_On_Screen;
	public ESound 			a_Off_Sound = ESound.Panel_Off_Screen;
	
	public bool b_PS_at_end;
	public ParticleSystem m_PS;
	public ButtonBase[] m_childsButtons;
	public GameObject m_Blocker;
	public Transform m_Point;
	
	public Game_Manager m_Manager;

    public override void Init()
    {
        base.Init();
		m_TimeScale.m_AutoDisable = false;

        if (m_Blocker != null)
            m_Blocker.SetActive(false);
    }

    public override void Init_AtStart()
	{
		transf.localScale = Vector3.zero;
		for (int i=0; i<m_childsButtons.Length; i++)
			m_childsButtons[i].b_activated = false;	
		if (m_Blocker != null)
			m_Blocker.SetActive(false);	
	}
	
	public void EnablePanel()
	{
		if (m_Blocker != null)
			m_Blocker.SetActive(true);
		for (int i=0; i<m_childsButtons.Length; i++)
			m_childsButtons[i].b_activated = false;		
		Obj.SetActive(true);
		if (gameObject.activeSelf) SoundManager.insta.PlaySound(a_On_Sound);
		m_TimeScale.m_AutoDisable = false;
		m_TimeScale.StartScale();
		
		StartCoroutine("IDelayedScale");
	}
	
	IEnumerator IDelayedScale()
	{
		yield return new WaitForSeconds(m_TimeScale.m_TimeScale + 0.05f);
		for (int i=0; i<m_childsButtons.Length; i++)
			m_childsButtons[i].b_activated = true;
		
		if (b_PS_at_end && m_PS != null)
			m_PS.Play();
	}
	
	public void DisablePanel()
	{
		// A panel closed before its buttons came on keeps them off.
		StopCoroutine("IDelayedScale");
		for (int i=0; i<m_childsButtons.Length; i++)
			m_childsButtons[i].b_activated = false;		
		m_TimeScale.m_AutoDisable = true;
		SoundManager.insta.PlaySound(a_Off_Sound);
		m_TimeScale.StartScale(false);
	}

	public void DisablePanelWithBlocker()
	{
		DisablePanel();
		if (m_Blocker != null)
			StartCoroutine(IDelayedBlocker());
	}
	
	IEnumerator IDelayedBlocker()
	{
		yield return new WaitForSeconds(m_TimeScale.m_TimeScale - 0.1f);
		m_Blocker.SetActive(false);
	}
}
