/*
 * Flies an object from a start point toward a target transform, optionally with a decaying
 * sideways kick, then notifies other objects on arrival. A caller runs IPlay as a coroutine: after
 * its delay it places the object, computes the kick and sets m_enabled. LateUpdate then steers
 * each frame until the object is within 0.05 of the target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovePosToPoint : GameObj_Base 
{
	public bool b_Busy;
	
	public SpriteRenderer	m_SpriteRender;
	public TimeScale		m_TimeScale;
	public GameObject		m_PS_obj;

	int						i_Coins_Count;
	public Vector3			m_Start_Pos;
	
	public Transform		m_TargretPoint;
	private Vector3			v_Move_Direction;
	public float			f_Move_force		= 1f;
	
	public bool				b_RandomKick;
	private Vector3			v_Random_Direction;
	public float 			f_random_force		= 1f;
	public Vector2 			v_random_angle_range= new Vector2(90f, 180f);
	public Vector2 			v_random_angle_range2= new Vector2(90f, 180f);
	public float 			f_random_dump		= 0.9f;
	
	public bool 			b_AutoDisable;
	public GameObj_Base		m_TouchGameObj_at_end;
	public GameObj_Base		m_GameObj_Complite;

	public override void Init_AtStart ()
	{
		b_Busy 		= false;
	}
	
	public IEnumerator IPlay(bool _visible, Vector3 _startPos, Transform _target, int _Coins, float _delay, ESound _soundStart)
	{
		// Set before the delay, so callers see the object as taken while it waits; it is cleared
		// only on arrival with b_AutoDisable.
		b_Busy 				= true;
		yield return new WaitForSeconds(_delay);
		if (_soundStart != ESound.s_None)
			SoundManager.insta.PlaySound(_soundStart);
		i_Coins_Count		= _Coins;
		m_Start_Pos			= _startPos;
		m_TargretPoint		= _target;		
		transf.position 	= m_Start_Pos;
		
		if (b_RandomKick)
		{
			// Converting to Vector2 drops z, so the kick is built in the XY plane.
			Vector2 	_direction 		= (_target.position - _startPos).normalized;
			v_Move_Direction	= _direction * f_Move_force;
			
            float radians;	// угол поорота
			
			// A start below y 0.9 takes its angle from the first range, otherwise from the second;
			// both ranges are in degrees.
			if (_startPos.y < 0.9f)
	            radians     = UnityEngine.Random.Range(v_random_angle_range.x, v_random_angle_range.y) * Mathf.Deg2Rad;
			else
				radians     = UnityEngine.Random.Range(v_random_angle_range2.x, v_random_angle_range2.y) * Mathf.Deg2Rad;
			
            float cosRotateAngle = Mathf.Cos(radians);
            float sinRotateAngle = Mathf.Sin(radians);
            // Rotates the direction by the chosen angle: 90° turns (1,0) into (0,1).
            float Xnew = _direction.x * cosRotateAngle - _direction.y * sinRotateAngle;
            float Ynew = _direction.x * sinRotateAngle + _direction.y * cosRotateAngle;
		    v_Random_Direction	= new Vector3(Xnew, Ynew, 0) * f_random_force;
		}

		if (m_TimeScale != null)	m_TimeScale.StartScale();
		m_SpriteRender.enabled 		= _visible;
		m_PS_obj.SetActive(_visible);
		
		Obj.SetActive(true);
		m_enabled 					= true;
	}

	void LateUpdate()
	{
		if (m_enabled)
		{
			// The target keeps the start z, so depth never affects steering or the arrival check.
			Vector3 _newPosition 	= new Vector3(m_TargretPoint.position.x, m_TargretPoint.position.y, m_Start_Pos.z);
			v_Move_Direction		= (_newPosition - transf.position).normalized * f_Move_force;
			// Find.dt carries the pause multiplier, so a suspended game slows the flight too.
			transf.position 		+= (v_Random_Direction + v_Move_Direction) * Find.dt;
			// Damping is per frame, not per second: 0.9 leaves about 0.35 of the kick after 10
			// frames.
			v_Random_Direction 		*= f_random_dump; // damping

			if ((_newPosition - transf.position).magnitude < 0.05f)
			{
				m_enabled				= false;
				if (m_TouchGameObj_at_end != null)
					m_TouchGameObj_at_end.Touched();
				if (m_GameObj_Complite != null)
					m_GameObj_Complite.Complite(i_Coins_Count);
				if (b_AutoDisable)
				{
					b_Busy 				= false;
					Obj.SetActive(false);
				}
			}
		}
	}
}
