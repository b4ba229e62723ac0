/*
 * Drives the bear in the bee mini-game. Taps or swipes are raycast against the bee layer. A hit on
 * a bee counts it, and after every 5 or 6 bees a coin spawns at that bee's position. A hit on the
 * bear plays a roar with a cooldown. Touched handles the bear being hit: each hit disables input
 * during a time-scale effect, and the third hit by default ends the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class g2_Bear_player : TouchReceiver {

	public Camera m_Camera;
	public Animator m_Animator;
	public TimeScale m_Time_Scale;
	public SinColorBlinkers m_Blinker;
	public LayerMask m_BeeMask;

	private g2_Bee m_bee;
	public g2_Coin[] m_Coins;

	/// <summary>
	/// Bees caught since the last coin, checked against a target rolled from v_BeeCountRange.
	/// </summary>
	private int i_Bee_count;
	private int i_Bee_count_need;

	public Vector2 v_BeeCountRange = new Vector2 (5.0f, 6.0f);

	private int i_Tap_Counter;

	public int i_Hits_needed = 3;

	public float f_FallDown_Time = 0.5f;

	public AnimationCurve m_FallDown_Curve;
	public float f_curveY_koef = 1.0f;
	public float f_curveY_koef_2 = 2.0f;

	public int i_Coin_taken;

	public AudioClip a_Bear_Eat_Honey;
	public AudioClip a_Bear_Damaged; 	
	private bool b_roar_enable;
	public AudioClip a_Bear_Roar;

	public override void Init_AtStart ()
	{
		Obj.SetActive (true);

		for (int i = 0; i < m_Coins.Length; i++) {
			m_Coins [i].Obj.SetActive (false);
		}

		m_Animator.SetTrigger ("eat");

		m_Blinker.Stop ();
	}

	public override void Initilization ()
	{
		base.Initilization ();

		m_enabled = true;
		i_Tap_Counter = 0;

		i_Bee_count = 0;
		// Random.Range over the float range, rounded, so with the default range of 5 to 6 the
		// target is 5 or 6.
		i_Bee_count_need = Mathf.RoundToInt (Random.Range (v_BeeCountRange.x, v_BeeCountRange.y));

		i_Coin_taken = 0;

		b_roar_enable = true;

		SoundManager.insta.PlaySoundLoop (a_Bear_Eat_Honey);
	}

	public override void OnGesture (CGesture gesture)
	{
		base.OnGesture (gesture);

		if (!m_InZone || !m_enabled)
			return;

		if (gesture.type == CGesture.EType.tap || gesture.type == CGesture.EType.swipe) {

			Vector3 pos = m_Camera.ScreenToWorldPoint (gesture.startPoint);

			// A zero direction makes this a point test at the touch position, limited to colliders
			// on the bee mask.
			RaycastHit2D rayHit = Physics2D.Raycast (pos, Vector2.zero, 3.1f, m_BeeMask);

			if (rayHit) {
				
				if (rayHit.collider.CompareTag ("Target")) {

					m_bee = rayHit.collider.transform.GetComponent<g2_Bee> ();

					if (m_bee != null) {
						
						m_bee.Touched ();

						i_Bee_count++;

						if (i_Bee_count >= i_Bee_count_need) {

							// Reuses the first hidden coin, placed 1 unit nearer on z than the
							// bee. If every coin is busy, none spawns, but i_Coin_taken still
							// rises.
							for (int i = 0; i < m_Coins.Length; i++) {
								if (!m_Coins [i].Obj.activeSelf) {

									m_Coins [i].transf.position = m_bee.transf.position + new Vector3 (0, 0, -1.0f);

									m_Coins [i].Spawn ();

									break;
								}
							}

							i_Coin_taken++;

							i_Bee_count = 0;
							i_Bee_count_need = Mathf.RoundToInt (Random.Range (v_BeeCountRange.x, v_BeeCountRange.y));
						}
					}
				}

				if (rayHit.collider.CompareTag ("Player") && b_roar_enable) {

					// b_roar_enable stays false for 0.75 s inside IRoar, so repeated taps on the
					// bear cannot stack roars.
					StartCoroutine ("IRoar");
				}
			}
		}
	}

	private IEnumerator IRoar () {

		b_roar_enable = false;

		SoundManager.insta.PlaySound (a_Bear_Roar);

		yield return new WaitForSeconds (0.75f);

		b_roar_enable = true;
	}

	public override void Touched()
	{
		if (m_enabled) {

			// Input is disabled here, which also blocks further Touched calls until ITouched
			// re-enables it or the game ends.
			m_enabled = false;

			StartCoroutine ("ITouched");
		}
	}

	private IEnumerator ITouched() {

		i_Tap_Counter++;

		m_Time_Scale.StartScale ();

		m_Blinker.Play ();

		SoundManager.insta.PlaySound (a_Bear_Damaged);

		if (i_Tap_Counter < i_Hits_needed) {

			m_Animator.SetTrigger ("hit");

		} else {

			m_Animator.SetTrigger ("kill");
		}

		// Waits for the duration of the time-scale effect before deciding whether to end or
		// resume.
		yield return new WaitForSeconds (m_Time_Scale.m_TimeScale);


		if (i_Tap_Counter >= i_Hits_needed) {

			SoundManager.insta.StopSoundLoop ();

			// Once the hit limit is reached, the eating loop stops, the current manager is told
			// the touch game has ended, and this receiver stops getting input.
			Scene_Manager.insta.m_current_manager.EndTouch ();

			InputClass.insta.RemoveController (this);

		} else {

			m_Animator.SetTrigger ("eat");

			// The extra 0.25 s after the eat trigger keeps taps ignored while the animation
			// returns to eating.
			yield return new WaitForSeconds (0.25f);

			m_enabled = true;
		}
	}
}
