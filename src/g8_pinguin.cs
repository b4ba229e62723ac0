/*
 * Controls the penguin with touch: a tap or swipe gives an upward impulse. A second jump is
 * allowed only before a short timer that starts with the first jump expires, and a landing on top
 * of a platform resets both. A collision classed as a frontal hit, a hit against a Damager too
 * low, or a fall below -1.15 starts ISlowDown. ISlowDown stops play, calls the current manager's
 * JobComplite and drives Game_8_Manager's road speed from a kick curve. Coins are collected
 * through trigger contacts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class g8_pinguin : TouchReceiver
{
	public Game_8_Manager m_master_manager;
	public AnimationCurve m_X_kick_curve;
	public Transform m_Body;

	/// <summary>
	/// Body tilt angles around Z, in degrees, for standing, the first jump and the second jump.
	/// </summary>
	public Vector3 v_Angles = new Vector3 (-8f, 8f, 25f);
	public float f_Angle_speed = 3f; 

	private Quaternion q_Angle_Ground;
	private Quaternion q_Angle_Jump;
	private Quaternion q_Angle_DoubleJump;

	public Rigidbody2D m_Rig;
	public float f_JumpForce = 0.5f;
	public float f_Jump_Y_Limit = 2.5f;
	private int i_jump_counter;

	public float f_DoubleJumpDelay = 0.1f;
	/// <summary>
	/// Starts with the first jump; once it runs out, input stays disabled until the next landing.
	/// </summary>
	private CTimer t_DoubleDelay = new CTimer ();

	private bool b_Playing;

	public int i_Coin_taken;

	public LayerMask m_PlatformMask;

	public AudioClip a_Jump;
	public AudioClip a_Fail_1;
	public AudioClip a_Fail_2;
	public AudioClip a_Landing;

	public override void Init_AtStart()
	{
		Obj.SetActive (true);
		t_DoubleDelay.Stop ();
		q_Angle_Ground = Quaternion.Euler (new Vector3 (0f, 0f, v_Angles.x));
		q_Angle_Jump = Quaternion.Euler (new Vector3 (0f, 0f, v_Angles.y));
		q_Angle_DoubleJump = Quaternion.Euler (new Vector3 (0f, 0f, v_Angles.z));
		// X stays frozen during play so the penguin keeps its place while the road scrolls past;
		// ISlowDown lifts this freeze.
		m_Rig.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
		m_Rig.velocity = Vector2.zero;
		m_Rig.angularVelocity = 0f;
		transf.rotation = Quaternion.Euler (Vector3.zero);
		m_Body.rotation = Quaternion.Euler (Vector3.zero);
		i_Coin_taken = 0;
	}

	public override void Initilization() //once in a game
	{
		base.Initilization();
		m_enabled = true;
		i_jump_counter = 0;
		b_Playing = true;
	}

	public override void OnGesture(CGesture gesture)
	{
		base.OnGesture(gesture);

		// A counter above 1 means both jumps are used, so at most two jumps happen between
		// landings.
		if (!m_InZone || !m_enabled || i_jump_counter > 1 ||!b_Playing) 
		{
			return;
		}

		if (gesture.type == CGesture.EType.tap || gesture.type == CGesture.EType.swipe) 
		{
			SoundManager.insta.PlaySound(a_Jump);
			if (i_jump_counter == 0)
			{
				// Only the first jump zeroes velocity, so it always starts from rest; the second
				// jump adds on top of whatever motion remains.
				m_Rig.velocity = Vector2.zero;
			}
			m_Rig.AddForce (Vector2.up * f_JumpForce, ForceMode2D.Impulse);
			i_jump_counter++;
			// Caps upward speed: if it reaches 3.1 against a limit of 2.5, velocity is set to (0,
			// 2.5).
			if (m_Rig.velocity.y > f_Jump_Y_Limit) 
			{
				m_Rig.velocity = new Vector2 (0f, f_Jump_Y_Limit);
			}

			if (i_jump_counter == 1)
			{
				t_DoubleDelay.Start (f_DoubleJumpDelay);
			}
		}
	}

	void LateUpdate () 
	{
		if (!b_Playing) 
		{
			return;
		}

		// When the timer reports expiry, further taps are ignored until a landing sets m_enabled
		// again.
		if (t_DoubleDelay.active && t_DoubleDelay.Update (Find.dt)) 
		{
			m_enabled = false;
		}

		if (i_jump_counter == 0)
		{
			// Each frame closes a fraction of the remaining angle: speed 3 at 0.016 s per frame
			// covers 4.8% of it.
			m_Body.localRotation = Quaternion.Lerp (m_Body.localRotation, q_Angle_Ground, Time.deltaTime * f_Angle_speed);
		} 
		else if (i_jump_counter == 1) 
		{
			m_Body.localRotation = Quaternion.Lerp (m_Body.localRotation, q_Angle_Jump, Time.deltaTime * f_Angle_speed);
		} 
		else if (i_jump_counter == 2) 
		{
			m_Body.localRotation = Quaternion.Lerp (m_Body.localRotation, q_Angle_DoubleJump, Time.deltaTime * f_Angle_speed);
		}

		// ISlowDown clears b_Playing, so the early return above keeps this from firing on later
		// frames.
		if (transf.position.y <= -1.15f && Obj.activeSelf) 
		{
			SoundManager.insta.PlaySound(a_Fail_2);
			StartCoroutine ("ISlowDown");
		}
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if (!b_Playing) 
		{
			return;
		}

		if (col.collider.CompareTag ("Road"))
		{
			// CheckRoad returns false when a platform lies just ahead, which marks the contact as
			// a frontal hit rather than a landing.
			if (CheckRoad()) 
			{
				float _Delta_Y = (transf.position - col.transform.position).y;

				// Only a contact made more than 0.16 above the platform's pivot counts as a
				// landing.
				if (_Delta_Y > 0.16f) 
				{
					SoundManager.insta.PlaySound(a_Landing);
					i_jump_counter = 0;
					t_DoubleDelay.Stop ();
					m_enabled = true;
				}
			} 
			else if (Obj.activeSelf) 
			{
				SoundManager.insta.PlaySound(ESound.s_Collision);
				SoundManager.insta.PlaySound(a_Fail_2);
				StartCoroutine ("ISlowDown");
			}
		} 
		else if (col.collider.CompareTag ("Damager")) 
		{
			float _Delta_Y = (transf.position - col.transform.position).y;
			if (Obj.activeSelf) 
			{
				// A Damager met less than 0.34 above its pivot ends the run; from higher up it
				// counts as a landing.
				if (_Delta_Y < 0.34f) 
				{
					SoundManager.insta.PlaySound(a_Fail_1);
					StartCoroutine ("ISlowDown");
				} 
				else 
				{
					SoundManager.insta.PlaySound(a_Landing);
					i_jump_counter = 0;
					t_DoubleDelay.Stop ();
					m_enabled = true;
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (!b_Playing) 
		{
			return;
		}

		if (col.CompareTag ("Target")) 
		{
			// Only enabled coins count, so a coin is counted once even if the trigger fires again.
			g1_Coin _coin = col.transform.GetComponent <g1_Coin> ();
			if (_coin != null && _coin.m_enabled) 
			{
				_coin.Touched ();
				i_Coin_taken++;
			}
		}
	}

	/// <summary>
	/// Casts 0.3 units to the right on the platform mask and returns false if any Road-tagged hit
	/// carries a g8_platform; with no hits it returns true.
	/// </summary>
	bool CheckRoad()
	{
		bool _value = true;

		RaycastHit2D[] _hits = Physics2D.RaycastAll (transf.position, new Vector3(1f, 0f, 0f), 0.3f, m_PlatformMask);

		if (_hits != null && _hits.Length > 0)
		{
			for (int i = 0; i < _hits.Length; i++) 
			{
				if (_hits [i].collider.CompareTag ("Road")) 
				{
					g8_platform _platform = _hits [i].collider.transform.GetComponent<g8_platform> ();
					if (_platform != null) 
					{
						_value = false;
					}
				} 
			}
		}
		return _value;
	}

	IEnumerator ISlowDown()
	{
		b_Playing = false;
		Scene_Manager.insta.m_current_manager.JobComplite ();
		m_enabled = false;
		m_Rig.constraints = RigidbodyConstraints2D.FreezeRotation;
		// Releasing the X freeze lets this leftward impulse, half the jump force, push the penguin
		// back.
		m_Rig.AddForce (Vector2.left * f_JumpForce * 0.5f, ForceMode2D.Impulse);

		// t goes from 0 to 1 over about 0.75 s; on each frame the manager's road speed becomes the
		// negated kick curve value at t.
		for (float t = 0f; t < 1f; t += Time.deltaTime / 0.75f) 
		{
			Vector3 _kick_offset = new Vector3 (m_X_kick_curve.Evaluate (t), 0f, 0f);
			m_master_manager.m_Road_Speed = - _kick_offset;
			yield return null;
		}
	}

	void OnDisable () {
		// A disabled penguin stops all play logic until Initilization runs again.
		b_Playing = false;
	}

}
