/*
 * Guard that patrols in short there-and-back moves. It picks a random direction (left, right or
 * down), sets the mover's second point one f_MoveDistance away and plays the mover. The mover's
 * completion callback waits f_WaitTime, then sends the guard back on the first completion and
 * picks a new direction on the second. The guard reports each walk start and stop to the manager
 * as +1 and -1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class g3_Guard : GameObj_Base {
	
	public MovePointToPoint m_Mover;
	public SpriteObjAnimation m_Animator;
	public Game_3_Managers m_Manager;

	private WaitForSeconds w_Wait;
	[HideInInspector]
	public g3_Guard m_AnotherGuard;

	public float f_MoveDistance = 0.25f;
	public float f_WaitTime = 1f;
	public float f_MoveTime = 3.5f;
	private int i_move_counter;

	private List<Vector2> m_AcceptedDir = new List<Vector2>();

	public override void Init () {
		base.Init ();
		w_Wait = new WaitForSeconds (f_WaitTime);
		// Varies each guard's move time by ±10%. Example: 3.5 seconds becomes anything from 3.15
		// to 3.85.
		m_Mover.f_move_time = f_MoveTime * Random.Range (0.9f, 1.1f);
	}

	public override void Spawn () {
		m_Animator.transf.localPosition = Vector3.zero;
		Obj.SetActive (true);
		m_Animator.StopAnimation ();
		m_enabled = true;
	}

	public override void Spawn (Vector2 _pos) {
		RandomDirection ();
		m_Manager.Check_Guards_Sounds (1);
    }

	private void RandomDirection () {
		m_AcceptedDir.Clear ();
		m_AcceptedDir.Add (new Vector2(-f_MoveDistance, 0f));
		m_AcceptedDir.Add (new Vector2(f_MoveDistance, 0f));
		m_AcceptedDir.Add (new Vector2(0f, -f_MoveDistance));

		// Keeps the two guards from closing in on each other. Right of X = 0, it drops the left
		// option when the other guard moves right; left of X = 0, it drops the right option in the
		// mirror case. The indices match the order the options were added.
		if (m_AnotherGuard != null) {
			Vector2 _an_dir = m_AnotherGuard.m_Mover.m_Point2.position - m_AnotherGuard.m_Mover.m_Point1.position;
			if (transf.position.x > 0f) {
				if (_an_dir == new Vector2(f_MoveDistance, 0f)) {
					m_AcceptedDir.RemoveAt (0);
				}
			}else if (transf.position.x < 0f) {
				if (_an_dir == new Vector2(-f_MoveDistance, 0f)) {
					m_AcceptedDir.RemoveAt (1);
				}
			}
		}

		int _rand_move = Mathf.RoundToInt (Random.value * (m_AcceptedDir.Count - 1));
		m_Mover.m_Point2.position = m_Mover.m_Point1.position + (Vector3)m_AcceptedDir [_rand_move];

		// Faces the sprite along the move: 270° for left, 90° for right and 0° for down.
		if (m_AcceptedDir [_rand_move] == new Vector2(-f_MoveDistance, 0f)) {
			m_Mover.transf.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, 270f));
		}else if (m_AcceptedDir [_rand_move] == new Vector2(f_MoveDistance, 0f)) {
			m_Mover.transf.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, 90f));
		}else if (m_AcceptedDir [_rand_move] == new Vector2(0f, -f_MoveDistance)) {
			m_Mover.transf.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, 0f));
		}

		// Resetting the counter makes the next two completions mean "return" and then "new
		// direction".
		i_move_counter = 0;
		m_Mover.Play (true, false);
		m_Animator.PlayAnimation ();
	}
		
	public override void Complite () {
		// After Stopped, any late completion from the mover is ignored.
		if (!m_enabled) {
			return;
		}
		i_move_counter++;
		StartCoroutine ("IWait", i_move_counter);
	}

	private IEnumerator IWait (int _value) {
		m_Animator.StopAnimation ();
		m_Manager.Check_Guards_Sounds (-1);
		yield return w_Wait;
		m_Manager.Check_Guards_Sounds (1);
		if (i_move_counter == 1) {
			// Turns the guard 180° to face back and plays the mover again with false as the first
			// argument.
			m_Mover.transf.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, m_Mover.transf.localRotation.eulerAngles.z + 180f));
			m_Mover.Play (false, false);
			m_Animator.PlayAnimation ();
		}else if (i_move_counter == 2) {
			RandomDirection ();
		}
	}

	public void Stopped () {
		m_enabled = false;
		// Stops by name because IWait was started by name.
		StopCoroutine ("IWait");
		m_Mover.Stop ();
		m_Animator.StopAnimation ();
	}
}
