using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class SinColorBlinker : GameObj_Base 
{
	public float 					f_ColorSpeed				= 100;
	public SpriteRenderer			m_render;
	private Color 					m_Color;
	public Color 					m_Color1;
	public Color 					m_Color2;
	private float 					yAngle;
	public float 					f_disableAfter;
	public float 					f_disableSpriteAfter;
	private float 					f_needAngle					= -11111;
	public int 						i_disableBlinkCounter;
	public bool 					b_disableBlink_Obj;
	public GameObject				m_Enable_Obj_At_End;

	public override void Init()
	{
		base.Init();
		m_Color 					= m_render.color;
		yAngle						= -90.0f;
	}
	
	public override void Init_AtStart ()
	{
		m_enabled 					= false;
	}
	
	public void Play()
	{
		yAngle						= -90.0f;
		m_render.color 				= m_Color;
		m_render.enabled 			= true;
		
		if (f_disableAfter > 0)
			StartCoroutine(IDelayedDisable());
		if (f_disableSpriteAfter > 0)
			StartCoroutine(IDelayedDisableSprite());
		if (i_disableBlinkCounter > 0)
			f_needAngle				= yAngle + i_disableBlinkCounter * 360;
		m_enabled 					= true;
	}
	
	public void Stop()
	{
		StopAllCoroutines();
		m_render.color 				= m_Color;
		m_enabled 					= false;
	}
	
	void LateUpdate()
	{
		if (!m_enabled) return;
		
		float dt = Time.deltaTime;
		yAngle	+= dt * f_ColorSpeed;
		m_render.color 				= Color.Lerp(m_Color1, m_Color2, 0.5f + 0.5f * Mathf.Sin(Mathf.Deg2Rad * yAngle));
		if (i_disableBlinkCounter > 0 && f_needAngle <= yAngle)
			StopBlinking();
	}
	
	IEnumerator IDelayedDisable()
	{
		yield return new WaitForSeconds(f_disableAfter);
		gameObject.SetActive(false);
	}
	
	IEnumerator IDelayedDisableSprite()
	{
		yield return new WaitForSeconds(f_disableSpriteAfter);
		m_render.enabled 			= false;
	}
	
	void StopBlinking()
	{
		Stop();
		if (m_Enable_Obj_At_End != null)
			m_Enable_Obj_At_End.SetActive(true);
		if (b_disableBlink_Obj)
			gameObject.SetActive(false);
	}
}
