/*
 * Controls a swaying branch obstacle driven by SinRotate. When hit, its sway amplitude and speed
 * jump to their rest values times m_RotateAccel.x and m_RotateAccel.y, then ease back over
 * m_RotateAccel.z seconds along m_Sin_Curve. Particle objects are moved to their points and
 * activated.
 */
using UnityEngine;
using System.Collections;

public class g1_Vetka : GameObj_Base 
{
	public SinRotate m_Rotator;
	public Transform[] m_PS_points;
	public GameObject[] m_PS;
	public Vector3 m_RotateAccel = new Vector3(20f, 10f, 2.5f);
	private float _endAmpl;
	private float _startAmpl;

	private float _endSpeed;
	private float _startSpeed;
	public AnimationCurve m_Sin_Curve;


	public override void Init()
	{
		base.Init();

		_endAmpl = m_Rotator.zAmpl;
		// Example: a rest amplitude of 5 with x = 20 gives a hit amplitude of 100.
		_startAmpl = _endAmpl * m_RotateAccel.x;

		_endSpeed = m_Rotator.zSpeed;
		_startSpeed = _endSpeed * m_RotateAccel.y;
	}


	public override void Init_AtStart()
	{
		m_Rotator.Play();
	}


	public override void Touched()
	{
		StartCoroutine("IHitted");

		// m_PS_points needs at least as many entries as m_PS, since both share the index.
		for(int i=0; i<m_PS.Length; i++){
			m_PS[i].transform.position = m_PS_points[i].position;
			m_PS[i].SetActive(true);
		}
	}


	private IEnumerator IHitted()
	{
		m_Rotator.zAmpl = _startAmpl;
		m_Rotator.zSpeed = _startSpeed;

		for(float t=0f; t<1f; t+=Time.deltaTime / m_RotateAccel.z)
		{
			// A curve value of 0 keeps the full hit sway and 1 gives the rest sway.
			var _blend = m_Sin_Curve.Evaluate(t);
			m_Rotator.zAmpl = Mathf.Lerp(_startAmpl, _endAmpl, _blend);
			m_Rotator.zSpeed = Mathf.Lerp(_startSpeed, _endSpeed, _blend);
			yield return null;
		}

		m_Rotator.zAmpl = _endAmpl;
		m_Rotator.zSpeed = _endSpeed;
	}
}
