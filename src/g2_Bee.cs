/*
 * Controls a game 2 bee through a state machine in Update. In flyToBear it flies straight at the
 * bear, after stinging it rises in flyUp, after enough taps it accelerates down in falldown, and
 * in getAway it returns to its spawn point. Every entry to and exit from buzzing is reported to
 * Check_Bees_Sounds so the manager's count stays balanced. Touched disables the collider while
 * ITouched plays a spin and bob. Only after i_Hits_needed taps does the bee fall, and reaching the
 * bottom counts as a completed job.
 */
using UnityEngine;
using System.Collections;

public class g2_Bee : GameObj_Base 
{
	public enum EState
	{
		none		= 0,
		flyToBear	= 1,
		falldown	= 2,
		flyUp		= 3,
		getAway		= 4
	}


	public g2_Bear_player m_TargetBear;
	public Game_2_Manager m_Manager;
	public float f_Min_Dist_to_Target = 0.3f;
	private Vector3 m_SpawnPoint;
	public Transform m_Body;
	public SpriteObjAnimation m_Animator;
	public Local_move m_Shaker;
	public TimeScale m_Time_Scale;
	public Collider2D m_Collider;
	private int i_Tap_Counter;
	public int i_Hits_needed = 1;
	public AnimationCurve m_FallDown_Curve;
	public float f_FallDown_Time = 0.5f;
	public float f_curveY_koef = 1f;
	private float f_fall_mult_speed_def;
	public float f_fall_mult_speed = 2;
	public float f_fall_mult_acceleration = 1.01f;
	private float f_fall_Y = 1.4f;
	public float f_Move_Speed = 0.25f;
	private Vector3 v_Move_direction;
	public EState m_state = EState.none;
	public AudioClip a_Touch_sound;
	public AudioClip a_Drop_sound;


	public override void Init()
	{
		base.Init();
		// Saves the fall multiplier because falldown multiplies it every frame, and each fall must
		// restart from this value.
		f_fall_mult_speed_def = f_fall_mult_speed;
	}


	public override void Init_AtStart()
	{
		m_Animator.StopAnimation();
	}


	public override void Spawn(Vector2 _pos)
	{
		m_state = EState.flyToBear;
		i_Tap_Counter = 0;

		m_Collider.enabled = true;
		m_Shaker.enabled = true;

		transf.position = new Vector3(_pos.x, _pos.y, transf.position.z);
		m_SpawnPoint = transf.position;

		m_Body.rotation = Quaternion.identity;
		m_Body.localScale = new Vector3(Mathf.Sign(_pos.x), 1, 1);

		Obj.SetActive(true);
		m_Animator.PlayAnimation();

		// The direction is fixed at spawn, so the bee does not follow a moving bear.
		v_Move_direction = (m_TargetBear.transf.position - transf.position).normalized;

		m_Manager.Check_Bees_Sounds(1);
	}


	public override void Touched()
	{
		m_Collider.enabled = false;
		m_Time_Scale.StartScale();
		// A tap removes the bee from the buzz count, and ITouched adds it back if the bee
		// survives.
		m_Manager.Check_Bees_Sounds(-1);

		SoundManager.insta.PlaySound(a_Touch_sound);
		StartCoroutine("ITouched");
	}


	private IEnumerator ITouched()
	{
		i_Tap_Counter++;

		Quaternion rot1 = m_Body.rotation;
		float angle = 360f;
		// The final hit spins 540 degrees (one and a half turns); other hits spin a full 360
		// degrees and restore the original rotation.
		if(i_Tap_Counter >= i_Hits_needed){
			angle = 540f;
		}

		Vector3 tPos = transf.position;
		// Over f_FallDown_Time seconds, the curve value times f_curveY_koef offsets y, then the
		// bee snaps back to tPos.
		for(float t=0F; t<1F; t+=Time.deltaTime / f_FallDown_Time){
			transf.position = tPos + new Vector3(0f, m_FallDown_Curve.Evaluate(t)*f_curveY_koef, 0f);

			m_Body.rotation = rot1 * Quaternion.Euler( new Vector3(0f, 0f, angle*t) );
			yield return null;
		}
		transf.position = tPos;

		if(angle == 360f){
			m_Body.rotation = rot1;
		}

		if(i_Tap_Counter >= i_Hits_needed){
			m_Shaker.enabled = false;
			f_fall_mult_speed = f_fall_mult_speed_def;
			v_Move_direction = Vector2.down;
			m_state = EState.falldown;

			SoundManager.insta.PlaySound(a_Drop_sound);
		}else{
			m_Collider.enabled = true;
			m_Manager.Check_Bees_Sounds(1);
		}
	}


	private void Update()
	{
		if(m_state == EState.flyToBear)
		{
			var _delta = f_Move_Speed * v_Move_direction * Find.dt;
			transf.position += _delta;

			// The sting happens only within f_Min_Dist_to_Target and while the bear is enabled;
			// otherwise the bee keeps flying along its line.
			if( ((m_TargetBear.transf.position - transf.position).magnitude <= f_Min_Dist_to_Target) && m_TargetBear.m_enabled)
			{
				m_TargetBear.Touched();

				// The exit point keeps the bee's x with a random 0.8 to 1.2 factor, at height
				// f_fall_Y (1.4).
				var _targetPos = new Vector3(transf.position.x * Random.Range(0.8f, 1.2f), f_fall_Y, transf.position.z);

				v_Move_direction = (_targetPos - transf.position).normalized;
				m_state = EState.flyUp;
			}
		}
		else if(m_state == EState.falldown)
		{
			// The multiplier grows per frame, not per second. Example: after 100 frames, 2 *
			// 1.01^100 is about 5.4.
			f_fall_mult_speed *= f_fall_mult_acceleration;

			var _delta = f_Move_Speed * f_fall_mult_speed * v_Move_direction * Find.dt;
			transf.position += _delta;

			// The bee leaves at -f_fall_Y without a sound decrement, since Touched already removed
			// it from the count.
			if(transf.position.y <= -f_fall_Y){
				m_state = EState.none;
				m_Animator.StopAnimation();

				Scene_Manager.insta.m_current_manager.JobComplite();
				Obj.SetActive(false);
			}
		}
		else if(m_state == EState.flyUp)
		{
			var _delta = f_Move_Speed * v_Move_direction * Find.dt;
			transf.position += _delta;

			if(transf.position.y >= f_fall_Y){
				m_state = EState.none;
				m_Animator.StopAnimation();

				// A bee leaving after a sting decrements the count it added at Spawn.
				m_Manager.Check_Bees_Sounds(-1);
				Obj.SetActive(false);
			}
		}
		else if(m_state == EState.getAway)
		{
			var _delta = f_Move_Speed * v_Move_direction * Find.dt;
			transf.position += _delta;

			// The return ends once the bee is within 0.05 of its spawn point.
			if((m_SpawnPoint - transf.position).magnitude <= 0.05f){
				m_state = EState.none;
				m_Animator.StopAnimation();

				m_Manager.Check_Bees_Sounds(-1);
				Obj.SetActive(false);
			}
		}
	}


	/// <summary>
	/// Also called on inactive and already falling bees, and the bee's Update runs only if the
	/// object is active. A falling bee left the buzz count in Touched, so it is counted again as
	/// it flies off.
	/// </summary>
	public void GetAway()
	{
		if(m_state == EState.falldown){
			m_Manager.Check_Bees_Sounds(1);
		}
		m_state = EState.getAway;
		v_Move_direction = (m_SpawnPoint - transf.position).normalized;
		// Faces the bee toward its own spawn side's screen edge for the return.
		m_Body.localScale = new Vector3(-Mathf.Sign(m_SpawnPoint.x), 1, 1);
	}
}
