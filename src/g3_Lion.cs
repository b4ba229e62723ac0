/*
 * Lion controlled by the player, hopping from bush to bush. Note the inverted m_enabled: true
 * means idle and accepting taps, false means moving. A tap on a valid bush sets the destination,
 * Move aims the sprite and starts travel, and Update steps toward the target until it arrives.
 * Other objects report events through Complite: 1 ends the first hop, 2 adds a coin, and 3 catches
 * the lion while it moves.
 */
using UnityEngine;

public class g3_Lion : TouchReceiver {

	private Transform m_CameraTr;
	public Game_Manager m_game_manager;

	public float f_Move_Speed = 1f;

	private Vector3 m_SpawnPoint;
	public SpriteObjAnimation m_Animator;
	public SinColorBlinker m_Blinker;
	public Obj_Shaker m_Shaker;
	public LayerMask m_BushMask;

	private Collider2D m_Last_Collider;
	private float f_last_deltaTime;

	private Vector3 v_Target_position;
	private Vector3 v_Move_direction;
	private bool b_FirstTime;
	private float f_Camera_Y_offset;

	public int i_Coin_taken;
	private g3_Bush m_bush;
	//--- sounds
	public AudioClip a_LionTouch_sound, a_Bush_sound, a_Catch_sound;

	public override void Init () {
		base.Init ();
		// The respawn point is taken once from m_Offset in Init.
		m_SpawnPoint = m_Offset;
		m_CameraTr = Camera.main.transform;
	}

	public override void Init_AtStart () {
		m_enabled = true;
		b_FirstTime = true;
		transf.position = m_SpawnPoint;
		Obj.SetActive (true);
		m_Last_Collider = null;
		f_last_deltaTime = Time.deltaTime;
		i_Coin_taken = 0;
		m_bush = null;
		m_Animator.StopAnimation ();
	}
		
	#region InputController
	public override void OnGesture (CGesture gesture) {
		base.OnGesture (gesture);
        
        if (!m_InZone || !m_enabled) {
			return;
		}

		if (gesture.type == CGesture.EType.tap) {
			Vector3 _target_world = Camera.main.ScreenToWorldPoint (gesture.startPoint);
			// A zero direction makes this a point test that finds a bush collider under the tap.
			RaycastHit2D hit = Physics2D.Raycast (_target_world, Vector2.zero, 3.1f, m_BushMask);
			// Tapping the same collider again is ignored.
			if (hit && hit.collider != m_Last_Collider) {
				if (hit.collider.CompareTag ("Target")) {
					float _above_camera = hit.collider.transform.position.y - Camera.main.transform.position.y;
					// Example: with the camera at Y 2, a bush at 1.6 (-0.4) is accepted, while one
					// at 1.4 (-0.6) is rejected.
					if (_above_camera >= - 0.5f) {
						m_Last_Collider = hit.collider;
						g3_Bush _bush = hit.collider.transform.GetComponent<g3_Bush> ();
						if (_bush != null) {
							// Restores the previous bush's alpha before switching to the new one.
							if (m_bush != null) {
								m_bush.DefaultAlpha ();
							}
							m_bush = _bush;
							m_bush.Touched ();
							Move (m_bush.transf.position);
							SoundManager.insta.PlaySound (a_LionTouch_sound);
						}
					}
				}
			}
		}
	}
    #endregion

	private void Move (Vector3 _targetPos) {
		m_Animator.StopAnimation ();
		v_Target_position = _targetPos;
		v_Move_direction = new Vector3 (_targetPos.x - transf.position.x, _targetPos.y - transf.position.y, 0f).normalized;
		// Clears a tiny vertical component so near-horizontal moves stay level. Example: (0.999,
		// 0.04) becomes (0.999, 0).
		if (Mathf.Abs (v_Move_direction.y) < 0.05f) {
			v_Move_direction.y = 0f;
		}
		m_Animator.PlayAnimation ();
		Vector3 _from_target = transf.position - _targetPos;
		// Example: a target straight above gives an angle of 180 and a rotation of 0. A target to
		// the right gives 90 + 180 = 270, so the rotation is -90.
		float angleZ = Vector2.Angle (Mathf.Sign(_from_target.x) * Vector2.up, new Vector2(_from_target.x, _from_target.y)) + (Mathf.Sign(_from_target.x) == -1 ? 180 : 0);
		m_Animator.transf.rotation = Quaternion.Euler(new Vector3(0f, 0f, -angleZ + 180f));
		m_enabled = false;
	}

	private void Update () {
		// Runs only while moving, when m_enabled is false.
		if (m_enabled) {
			return;
		}

		f_last_deltaTime = (f_last_deltaTime + Time.deltaTime) / 2f;

		Vector3 _step = f_Move_Speed * v_Move_direction * f_last_deltaTime;
		transf.position += _step;

		// After the first hop, upward steps also move the camera whenever the lion is less than
		// 0.25 below it.
		if (!b_FirstTime && _step.y > 0f) {
			if (m_CameraTr.position.y - transf.position.y < 0.25f) {
				m_CameraTr.position += new Vector3 (0f, _step.y, 0f);
			}
		}

		// Arrival is a distance of 0.05 or less. It re-enables taps, completes the bush and starts
		// the game.
		if ( ( new Vector2(v_Target_position.x - transf.position.x, v_Target_position.y - transf.position.y)).magnitude <= 0.05f ) {
			m_enabled = true;
			m_Animator.StopAnimation ();

			if (m_bush != null) {
				m_bush.Complite ();
				SoundManager.insta.PlaySound (a_Bush_sound);
				m_game_manager.StartGame ();
			}
			if(b_FirstTime){
				m_game_manager.StartGame (); //on game first start
			}
		}
	}

	public override void Complite (int _value) {
		if (_value == 1) {
			b_FirstTime = false;
		}
		if (_value == 2) {
			i_Coin_taken++;
		}

		/*<variables>
			1 - first bush
			2 - coin
			3 - trigger
		</variables>*/
		if (_value == 3) {
			// A trigger only catches the lion while it is moving.
			if (!m_enabled) {
				Catched ();
			}
		}

	}

	/// <summary>
	/// Setting m_enabled to true stops movement in Update, and removing the controller stops all
	/// further taps.
	/// </summary>
	private void Catched () {
		m_enabled = true;
		InputClass.insta.RemoveController (this);
		SoundManager.insta.PlaySound (ESound.s_Collision);
		m_Shaker.Play ();
		SoundManager.insta.PlaySound (a_Catch_sound);
		BlinkLion ();
		m_game_manager.JobComplite ();
	}

	/// <summary>
	/// Hands the first active frame of animation 0 to the blinker. If no frame is active, nothing
	/// blinks.
	/// </summary>
	private void BlinkLion () {
		m_Animator.StopAnimation ();
		for (int i = 0; i < m_Animator.m_animations [0].m_Frames.Length; ++i) {
			if (m_Animator.m_animations [0].m_Frames [i].activeSelf) {
				m_Blinker.m_render = m_Animator.m_animations [0].m_Frames [i].GetComponent<SpriteRenderer> ();
				m_Blinker.Play ();
				break;
			}
		}
	}
}
