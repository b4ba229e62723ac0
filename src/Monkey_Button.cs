/*
 * Moves an animal button between a button parent and a non-button parent. Spawn shows it at the
 * button slot and scales it in, and Touched scales it out. Complite reparents it and hides the
 * animal only if it has not been spawned again since.
 */
using UnityEngine;

public class Monkey_Button : GameObj_Base
{
	public GameObject m_Monkey;
	
	public Transform m_Button_parent;
	public Transform m_NonButton_parent;
	
	bool b_On;
	
	public TimeScale m_Scaler;
	
	public override void Init()
	{
		base.Init();
		
		m_Monkey.SetActive(false);
		b_On = false;
		
		transf.SetParent(m_NonButton_parent);
	}
	
	public override void Init_AtStart()
	{
		base.Init_AtStart();
		
		m_Monkey.SetActive(false);
		b_On = false;
		
		transf.SetParent(m_NonButton_parent);
	}
	
	public override void Spawn()
	{
		transf.SetParent(m_Button_parent);
		transf.localPosition = Vector3.zero;
		m_Monkey.SetActive(true);
		m_Scaler.StartScale(true);
		b_On = true;
	}
	
	public override void Touched()
	{
		transf.SetParent(m_Button_parent);
		
		m_Scaler.StartScale(false);

        b_On = false;
	}
	
	public override void Complite()
	{
		transf.SetParent(m_NonButton_parent);
		
		if(!b_On)
		{
			m_Monkey.SetActive(false);
		}
	}
}
