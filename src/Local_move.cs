using System;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif


public class Local_move : GameObj_Base
{
	public bool		b_Autostart;
	public bool		b_OnlyStartPosition 	= true;
	
	public Vector3 	_Ampl		= Vector3.zero;
	public float	_Speed		= 1;
	
	private Vector3 _start_pos;
	private bool	m_activated;
	private float 	_angle;

	public override void Init()
	{
		if (!Application.isPlaying)
			return;
		if (!m_inited)
		{
			base.Init();
			_start_pos = transf.localPosition;
			m_inited = true;
		}
	}
	
	public override void Init_AtStart ()
	{
		if (b_OnlyStartPosition)
			transf.localPosition = _start_pos;

		if (b_Autostart)
		{
			_angle = m_Offset.x;
			Spawn(transform.localPosition);
		}
	}

	public override void Spawn (Vector2 _pos)
	{
		m_activated = true;
		if (!b_OnlyStartPosition)
			_start_pos = _pos; 
	}
	
	public override void Spawn ()
	{
		_start_pos = transf.localPosition;
		m_activated = true;
	}
	
	public void Stop()
	{
		m_activated = false;
	}
	
	void LateUpdate()
	{
		if (!m_activated)
			return;

		float dt = Time.deltaTime;
		
		_angle += dt * _Speed;
		float sinA = Mathf.Sin(_angle);

		transf.localPosition = new Vector3(_start_pos.x + sinA 	* _Ampl.x,
										   _start_pos.y + sinA 	* _Ampl.y,
								 		   transf.localPosition.z);
	}
	
	public void RandomAnglePosition(float _ang)
	{
		_angle = UnityEngine.Random.value * _ang;
		float sinA = Mathf.Sin(_angle);
		
		transf.localPosition = new Vector3(_start_pos.x + sinA 	* _Ampl.x,
		                                   _start_pos.y + sinA 	* _Ampl.y,
					 					   transf.localPosition.z);
	}
}
