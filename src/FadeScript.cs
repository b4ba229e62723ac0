/*
 * Fades a sprite's alpha in a coroutine, switching its renderer and collider off whenever alpha
 * ends at or below 0.05 and back on when a fade starts. Init must run before StartFade because it
 * fetches the renderer and stores the colour that later fades read. When a fade ends, RunCB sends
 * the stored method name to the registered receiver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeScript : MonoBehaviour {
	
	[HideInInspector]	
	public SpriteRenderer m_render;

	public AnimationCurve m_curve;

	public Transform m_collider_transf;
	public BoxCollider m_collider;
	
	private Color m_Color;
	
	[HideInInspector]	
	public float t;
	public bool m_active;
	
	private MonoBehaviour 	m_Receiver;
	private string			m_Func;
	
	public void AddCBFunc(MonoBehaviour _receiver, string _func)
	{
		m_Receiver	= _receiver;
		m_Func 		= _func;
	}
	
	public void RunCB()
	{
		if (m_Receiver != null)
			m_Receiver.SendMessage(m_Func, SendMessageOptions.RequireReceiver);
		if (m_Color.a <= 0.05f)
		{
			m_render.enabled 	= false;
			m_collider.enabled 	= false;
		}
	}
	
	public void ClearCB()
	{
		m_Receiver = null;
	}
	
	public void Init(float _alpha)
	{
		m_render			= transform.GetComponent<SpriteRenderer>();
		m_Color 			= m_render.color;
		m_Color.a 			= _alpha;
		m_render.color 		= m_Color;
		if (m_Color.a <= 0.05f)
		{
			m_render.enabled 	= false;
			m_collider.enabled 	= false;
	}
	}

	public void StartFade(float _targetAlpha, float _time, AnimationCurve _curve)
	{
		m_render.enabled 	= true;
		m_collider.enabled 	= true;
		StartCoroutine(Fade(_targetAlpha, _time, _curve));
	}
	
	public void StartFade(float _targetAlpha, float _time)
	{
		m_render.enabled 	= true;
		m_collider.enabled 	= true;
		StartCoroutine(Fade(_targetAlpha, _time, m_curve));
	}

	IEnumerator Fade(float aValue, float aTime, AnimationCurve _curve) 
	{
		m_active 	= true;
		// The fade starts from the last stored alpha, not from whatever the renderer currently
		// shows.
		float alpha = m_Color.a;
		t = 0.0f;
		while (t < 1)
		{
			// The curve is evaluated on the interpolated alpha, not on t: fading 1 to 0 at t 0.5
			// shows curve(0.5).
			m_Color.a 		= _curve.Evaluate(Mathf.Lerp(alpha, aValue, t));
			m_render.color 	= m_Color;
			yield return null;
			// t grows by deltaTime/aTime, so with aTime 0.5 the loop ends after about half a
			// second of frames.
			t += Time.deltaTime / aTime;
		}
		// The end value is set directly, bypassing the curve, so the target alpha is always
		// reached exactly.
		m_Color.a = aValue;
		m_render.color 	= m_Color;
		if (m_Color.a <= 0.05f)
		{
			m_render.enabled 	= false;
			m_collider.enabled 	= false;
		}
		RunCB();
		m_active 	= false;
	}

}
