/*
 * Bush target. On spawn, its time-scale child is turned to one of four right angles with equal
 * odds. A touch starts that scaling. Complite shakes the bush and fades it to 0.6 alpha, while
 * DefaultAlpha fades it back to 1. Each fade first waits out the shake and then lerps over 0.25
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class g3_Bush : GameObj_Base {

	public TimeScale m_Time_Scale;

	public Obj_Shaker m_Shaker;
	public SpriteRenderer m_Render;
	private WaitForSeconds w_Delay;

	public override void Init () {
		base.Init ();
		// The delay matches the full shake. Example: 0.05 × 6 shakes = 0.3 seconds.
		w_Delay = new WaitForSeconds (m_Shaker.f_ShakeTime * m_Shaker.i_TargetShakeCounter);
	}

	public override void Spawn(){
		RandomAngle ();
		Obj.SetActive (true);
	}

	public override void Touched () {
		m_Time_Scale.StartScale ();
	}

	public override void Complite () {
		m_Shaker.Play ();
		StartCoroutine ("IAlpha", 0.6f);
	}

	public void DefaultAlpha () {
		StartCoroutine ("IAlpha", 1f);
	}

	private IEnumerator IAlpha(float _targetAlfa){
		yield return w_Delay;
		Color _color = m_Render.color;
		float _alfa0 = _color.a;
		// Example: at 60 fps, w grows by about 0.067 per frame, so the fade takes about 15 frames.
		for (float w = 0; w < 1f; w += Time.deltaTime/0.25f) {
			_color.a = Mathf.Lerp (_alfa0, _targetAlfa, w);
			m_Render.color = _color;
			yield return null;
		}
		// The loop stops before w reaches 1, so the exact target alpha is set here.
		_color.a = _targetAlfa;
		m_Render.color = _color;
	}

	private void RandomAngle(){
		float _random = Random.value;
		if (_random < 0.25f) {
			m_Time_Scale.transf.rotation = Quaternion.Euler (new Vector3 (0f, 0f, 0f));
		} else if (_random < 0.5f) {
			m_Time_Scale.transf.rotation = Quaternion.Euler (new Vector3 (0f, 0f, 90f));
		} else if (_random < 0.75f) {
			m_Time_Scale.transf.rotation = Quaternion.Euler (new Vector3 (0f, 0f, 180f));
		} else {
			m_Time_Scale.transf.rotation = Quaternion.Euler (new Vector3 (0f, 0f, 270f));
		}
	}
}
