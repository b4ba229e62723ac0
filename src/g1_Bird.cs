/*
 * Controls a bird that bobs vertically between two heights, running I_Move again and again in
 * alternating directions. Spawn's vector carries the two heights, not a position. Spawn also
 * starts the flying sound on loop 2. Touched stops the bobbing, starts the blinker and flies the
 * bird off along two offset curves, and loop 2 stops when that flight ends.
 */
using UnityEngine;
using System.Collections;

public class g1_Bird : GameObj_Base 
{
	public Transform m_Body;
	public SinColorBlinkers m_Blinker;
	public float f_Move_Time = 2f;
	private Vector2 v_Y_range;
	public AnimationCurve curve_Y;
	public AnimationCurve _away_curve_X;
	public AnimationCurve _away_curve_Y;
	private bool b_Dir = true;
	public AudioClip a_Fly_sound;


	public override void Spawn(Vector2 _pos)
	{
		m_Blinker.Stop();

		v_Y_range = _pos;

		Vector3 _scale = m_Body.localScale;
		// Randomly mirrors the body horizontally so birds face either way.
		_scale.x *= Random.value > 0.5f ? 1 : -1;
		m_Body.localScale = _scale;

		Obj.SetActive(true);
		b_Dir = true;

		StartCoroutine("I_Move", b_Dir);

		SoundManager.insta.PlaySoundLoop_2(a_Fly_sound);
	}


	private IEnumerator I_Move(bool from1to2)
	{
		var point1 = new Vector3(transf.localPosition.x, from1to2 ? v_Y_range.x : v_Y_range.y, transf.localPosition.z);
		var point2 = new Vector3(transf.localPosition.x, !from1to2 ? v_Y_range.x : v_Y_range.y, transf.localPosition.z);

		float _y_offset = point2.y - point1.y;

		// Because t grows by deltaTime / f_Move_Time, one sweep takes f_Move_Time seconds.
		// Example: from y 1 to y 2 with the curve at 0.5, the bird is at y 1.5. It snaps to point2
		// afterwards so frame steps leave no drift.
		for(float t=0f; t<1f; t+=Time.deltaTime / f_Move_Time){
			transf.localPosition = point1 + new Vector3(0f, _y_offset*curve_Y.Evaluate(t), 0f);
			yield return null;
		}
		transf.localPosition = point2;

		b_Dir = !b_Dir;
		// The next sweep in the opposite direction starts only while the bird is active in the
		// hierarchy.
		if(Obj.activeInHierarchy){
			StartCoroutine("I_Move", b_Dir);
		}
	}


	public void Stop()
	{
		StopAllCoroutines();
	}


	public override void Touched()
	{
		StopAllCoroutines();

		m_Blinker.Play();

		Vector3 _scale = m_Body.localScale;
		// Forces a positive x scale so the bird always faces the same way when fleeing.
		_scale.x = Mathf.Abs(_scale.x);
		m_Body.localScale = _scale;

		StartCoroutine("I_FlyAway");
	}


	private IEnumerator I_FlyAway()
	{
		var point1 = transf.localPosition;

		// The away curves give offsets added to the touch position, not absolute coordinates.
		for(float t=0f; t<1f; t+=Time.deltaTime / f_Move_Time)
		{
			transf.localPosition = point1 + new Vector3(
				_away_curve_X.Evaluate(t), _away_curve_Y.Evaluate(t), 0f
				);
			yield return null;
		}

		SoundManager.insta.StopSoundLoop_2();
	}
}
