using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class SinColor : GameObj_Base 
{
	public bool 					b_Autoplay;
	private SpriteRenderer			m_render;
	private Color 					m_Color;
	public Vector3 					m_AlfaRange 				= new Vector3(0.25f, 0.25f, 0.5f);
	public float					f_disableAfter;
	public float					f_disableSpriteAfter;
	public float					f_fadeDisableTime			= 0.1f;

	public override void Init()
	{
		base.Init();
		m_render					= GetComponent<SpriteRenderer>();
		m_Color 					= m_render.color;
	}
	
	public override void Init_AtStart ()
	{
		m_enabled 					= b_Autoplay;
	}

	public void Play()
	{
		m_render.color 				= m_Color;
		m_render.enabled 			= true;
		
		m_enabled 					= true;
		Obj.SetActive(true);
		if (f_disableAfter > 0)
			StartCoroutine(IDelayedDisable());
		if (f_disableSpriteAfter > 0)
			StartCoroutine(IDelayedDisableSprite());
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
		
		m_render.color	 			= new Color(m_Color.r, m_Color.g, m_Color.b, 
												m_AlfaRange.x + Mathf.PingPong(Time.time * m_AlfaRange.z, m_AlfaRange.y));
	}
	
	IEnumerator IDelayedDisable()
	{
		yield return new WaitForSeconds(f_disableAfter);
		Obj.SetActive(false);
	}
	
	IEnumerator IDelayedDisableSprite()
	{
		yield return new WaitForSeconds(f_disableSpriteAfter);
		m_render.enabled 			= false;
	}

	public void FadeDisable()
	{
		m_enabled 					= false;
		if (Obj.activeSelf)
			StartCoroutine("IFadeDisable");
	}
	
	IEnumerator IFadeDisable()
	{
		Color _color1				= m_render.color;
		Color _color2				= _color1;
		_color2.a					= 0.0f;
		
		float t = 0.0f;
		while (t < 1)
		{
			m_render.color 				= Color.Lerp(_color1, _color2, t);
			yield return null;
			t += Time.deltaTime / f_fadeDisableTime;
		}
		
		Obj.SetActive(false);
	}
}
