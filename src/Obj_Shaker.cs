/*
 * Shakes the object out to a random-signed offset and back, repeating i_TargetShakeCounter times,
 * in world or local space. Play records the rest position and starts a chain of coroutines; each
 * pass starts the next until the count is reached. Init must run first because it sets the time
 * for each leg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Obj_Shaker : GameObj_Base
{
	public bool b_Local;

	
	public float f_ShakeTime 		= 0.25f;
	public int i_TargetShakeCounter = 1;
	private Vector3	m_Resp_pos;

	private float	time_shake;
	private int 	i_current_counter;
	private bool 	b_work;

	public override void Init()
	{
		base.Init();
		
		// Each leg takes half of f_ShakeTime; 0.25 gives 0.125 s out and 0.125 s back.
		time_shake 		= f_ShakeTime / 2;
	}

	public void Play()
	{
		// The rest position is captured only while idle, so replaying mid-shake does not record a
		// displaced position.
		if (!b_work)
		{
			if (b_Local)
				m_Resp_pos 	= transf.localPosition;
			else
				m_Resp_pos 	= transf.position;
			b_work = true;
		}
		i_current_counter 	= 0;
		if (Obj.activeInHierarchy)
		{
			// A shake still running is replaced, so only one chain moves the object.
			StopAllCoroutines();
			if (b_Local)
				StartCoroutine("IShakeLocal");
			else
				StartCoroutine("IShake");
		}
	}
	
	public void Stop()
	{
		StopAllCoroutines();
	}
	
	IEnumerator IShake()
	{
		// Each axis takes a random sign: m_Offset (1, 2) yields one of (±1, ±2); the offset's z is
		// ignored.
		Vector3 _targetPos		= new Vector3(m_Offset.x * Mathf.Sign(UnityEngine.Random.value - 0.5f), 
											  m_Offset.y * Mathf.Sign(UnityEngine.Random.value - 0.5f), 0) + m_Resp_pos;
		
		float t = 0.0f;
		while (t < 1)
		{
			transf.position = Vector3.Lerp(m_Resp_pos, _targetPos, t);
			yield return null;
			t += Time.deltaTime / time_shake;
		}
		transf.position	= _targetPos;

		t = 0.0f;
		while (t < 1)
		{
			transf.position = Vector3.Lerp(_targetPos, m_Resp_pos, t);
			yield return null;
			t += Time.deltaTime / time_shake;
		}
		// Each pass ends exactly on the rest position before the next one starts.
		transf.position	= m_Resp_pos;
		
		i_current_counter++;
		// With a target of 0 or 1, the counter reaches 1 and the chain stops after one shake.
		if (i_current_counter < i_TargetShakeCounter && Obj.activeInHierarchy)	
			StartCoroutine("IShake");
		else
			b_work 	= false;
	}
	
	IEnumerator IShakeLocal()
	{
		Vector3 _targetPos		= new Vector3(m_Offset.x * Mathf.Sign(UnityEngine.Random.value - 0.5f), 
											  m_Offset.y * Mathf.Sign(UnityEngine.Random.value - 0.5f), 0) + m_Resp_pos;
		
		float t = 0.0f;
		while (t < 1)
		{
			transf.localPosition = Vector3.Lerp(m_Resp_pos, _targetPos, t);
			yield return null;
			t += Time.deltaTime / time_shake;
		}
		transf.localPosition = _targetPos;

		t = 0.0f;
		while (t < 1)
		{
			transf.localPosition = Vector3.Lerp(_targetPos, m_Resp_pos, t);
			yield return null;
			t += Time.deltaTime / time_shake;
		}
		transf.localPosition = m_Resp_pos;
		
		i_current_counter++;
		if (i_current_counter < i_TargetShakeCounter && Obj.activeInHierarchy)	
			StartCoroutine("IShakeLocal");
		else
			b_work 	= false;
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
}
