using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class MovePointToPoint : GameObj_Base 
{
	public Transform m_Point1;
	public Transform m_Point2;
	
	public float f_move_time  	= 1.0f;

	public bool	b_nearestZ;
	private float f_nearestZ;

	public bool b_use_X_curve;
	public AnimationCurve m_CurveX;
	public float f_curveX_koef 	= 0.1f;

	public bool b_use_Y_curve;
	public AnimationCurve m_CurveY;
	public float f_curveY_koef 	= 0.1f;

	public GameObj_Base	m_script_at_end;
    
	[HideInInspector]	
	public float t;
	public bool b_AutoDisable;
	public ESound a_EndSound;
	
    public void Play(Transform _point1, Transform _point2, bool _from1, float _time, bool _useX)
    {
        m_Point1 = _point1;
        m_Point2 = _point2;
        f_move_time = _time;
        Play(_from1, _useX);
    }

	public void Play(Transform _point1, Transform _point2, bool _from1, bool _useX)
	{
		m_Point1 = _point1;
		m_Point2 = _point2;
		Play(_from1, _useX);
	}

    public void Play(bool from1to2, bool _useX)
	{
		b_use_X_curve 		= _useX;
        transf.position 	= m_Point1.position;
		StopCoroutine("I_Move");
		if (Obj.activeInHierarchy) 	StartCoroutine("I_Move", from1to2);
	}
	
	public void PlayY(bool from1to2, bool _useY)
	{
		b_use_Y_curve 		= _useY;
        transf.position 	= m_Point1.position;
		StopCoroutine("I_Move");
		if (Obj.activeInHierarchy) 	StartCoroutine("I_Move", from1to2);
	}

	IEnumerator I_Move(bool from1to2) 
	{
		Vector3 pos1 = (from1to2) ? m_Point1.position : m_Point2.position;
		Vector3 pos2 = (from1to2) ? m_Point2.position : m_Point1.position;

		if (b_nearestZ)
		{
			f_nearestZ	= (m_Point1.position.z < m_Point2.position.z) 	? m_Point1.position.z : m_Point2.position.z;
            pos1.z = f_nearestZ;
            pos2.z = f_nearestZ;
		}

		t 				= 0.0f;
		while (t < 1)
		{
            transf.position = Vector3.Lerp(pos1, pos2, t);
			if (b_use_X_curve)
				transf.position 		+= new Vector3(m_CurveX.Evaluate(t) * f_curveX_koef, 0, 0);
			if (b_use_Y_curve)
				transf.position 		+= new Vector3(0,  m_CurveY.Evaluate(t) * f_curveY_koef, 0);
			yield return null;
			t 							+= Time.deltaTime / f_move_time;
		}
		transf.position = pos2;
		
		if (a_EndSound != ESound.s_None)
			SoundManager.insta.PlaySound(a_EndSound);
		if (m_script_at_end != null) 
			m_script_at_end.Complite();
		if (b_AutoDisable)
			Obj.SetActive(false);
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	public void Stop()
	{
		StopAllCoroutines();
	}
}
