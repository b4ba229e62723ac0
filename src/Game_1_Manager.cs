/*
 * Drives a side-scrolling runner scene. Each LateUpdate moves a road transform and four background
 * layers to the left, with each layer at a fixed fraction of the road's speed, and slowly raises a
 * shared speed multiplier. Every layer draws its segments from a pool of GameObjects: a Next_*
 * method activates the first inactive one at a running X and then moves that X forward by the
 * segment width. Init must run before Init_AtStart, because Init stores the default road speed
 * that Init_AtStart restores. ActivateControl starts play. JobComplite ends the run with a final
 * panel that shows coins and distance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Game_1_Manager : Game_Manager {

	public g1_Gepard m_Gepard;
	public g1_road_detector m_Road_Detector;
	public Game_1_Obstacle_Manager m_Obstacle_Manager;

	/// <summary>
	/// Road velocity per second before the multiplier is applied. LateUpdate moves the road by
	/// m_Road_Speed * f_RoadSpeedMult * smoothed delta time.
	/// </summary>
	public Vector3 m_Road_Speed = new Vector3(-1f, 0f, 0f);
	[HideInInspector]
	public Vector3 m_Road_Speed_Def = new Vector3(-1f, 0f, 0f);
	public float f_RoadSpeedMult = 1f;
	/// <summary>
	/// x is the multiplier's growth per second and y is its cap. Example: going from 1 to 2 at 0.01
	/// per second takes about 100 seconds.
	/// </summary>
	public Vector2 v_SpeedMultAccel = new Vector2(0.01f, 2f);
	public float f_Gepard_AnimationAccel = 5f;

	public Transform m_Road;
	public GameObject[] m_Road_Scrolls_Obj;
	/// <summary>
	/// X where the next road segment will be placed. The f_delta_* values are the spacing between
	/// segments of each layer.
	/// </summary>
	private float f_last_Road_X = -0.27f;
	private float f_delta_road_X = 1.3888f;

	public Transform m_Front_Scroll_1;
	public GameObject[] m_Front_Scrolls_1_Obj;
	public Vector3 m_Front_Scroll_1_Speed = new Vector3(-0.5f, 0f, 0f);
	private float f_last_Front1_X = -0.27f;
	/// <summary>
	/// Both front layers use this spacing.
	/// </summary>
	private float f_delta_Front_X = 4.74875f;

	public Transform m_Front_Scroll_2;
	public GameObject[] m_Front_Scrolls_2_Obj;
	public Vector3 m_Front_Scroll_2_Speed = new Vector3(-0.25f, 0f, 0f);
	private float f_last_Front2_X = -0.27f;

	public Transform m_Medium_Scroll;
	public GameObject[] m_Medium_Scrolls_Obj;
	public Vector3 m_Medium_Scroll_Speed = new Vector3(-0.125f, 0f, 0f);
	private float f_last_Medium_X = -0.27f;
	private float f_delta_Medium_X = 5.56875f;

	public Transform m_Back_Scroll;
	public GameObject[] m_Back_Scrolls_Obj;
	public Vector3 m_Back_Scroll_Speed = new Vector3(-0.0625f, 0f, 0f);
	private float f_last_Back_X = -0.27f;
	private float f_delta_Back_X = 5.4887f;

	/// <summary>
	/// Smoothed frame time: each frame it becomes the average of its previous value and the current
	/// frame time.
	/// </summary>
	private float f_last_deltaTime;

	public Obj_Shaker m_Camera_Shaker;

	public GameObject[] m_PS;

	public override void Init () {
		base.Init();
		m_Road_Speed_Def = m_Road_Speed;
	}

	public override void Init_AtStart(){
		m_Road.position = Vector3.zero;
		base.Init_AtStart();
		m_Playing = false;
		// All five layer cursors start at the left anchor's X, so the first segment of every layer
		// lines up with the left edge.
		float _start_X = Scene_Manager.insta.m_AnchorLeft.position.x;

		f_last_Road_X = _start_X;
		f_last_Front1_X = _start_X;
		f_last_Front2_X = _start_X;
		f_last_Medium_X = _start_X;
		f_last_Back_X = _start_X;

		m_Road_Detector.transform.position = new Vector3(_start_X, m_Road_Detector.transform.position.y, m_Road_Detector.transform.position.z);

		m_Road_Speed = m_Road_Speed_Def;
		f_RoadSpeedMult = 1f;

		m_Front_Scroll_1.position = Vector3.zero;
		m_Front_Scroll_2.position = Vector3.zero;
		m_Medium_Scroll.position = Vector3.zero;
		m_Back_Scroll.position = Vector3.zero;

		for (int l = 0; l < m_PS.Length; l++) {
			m_PS[l].SetActive(false);
		}

		// Next_* only picks inactive objects, so segments left active from an earlier run must be
		// switched off first or they would never be reused.
		for (int i = 0; i < m_Road_Scrolls_Obj.Length; ++i) {
			m_Road_Scrolls_Obj[i].SetActive(false);
		}
		for (int i = 0; i < m_Front_Scrolls_1_Obj.Length; ++i) {
			m_Front_Scrolls_1_Obj[i].SetActive(false);
		}
		for (int i = 0; i < m_Front_Scrolls_2_Obj.Length; ++i) {
			m_Front_Scrolls_2_Obj[i].SetActive(false);
		}
		for (int i = 0; i < m_Medium_Scrolls_Obj.Length; ++i) {
			m_Medium_Scrolls_Obj[i].SetActive(false);
		}
		for (int i = 0; i < m_Back_Scrolls_Obj.Length; ++i) {
			m_Back_Scrolls_Obj[i].SetActive(false);
		}

		// Lays out five road segments and two of each background layer. Example: with a start X of
		// -3, the road segments land at -3, -1.6112, -0.2224, 1.1664 and 2.5552, and f_last_Road_X
		// ends at 3.944.
		Next_Road();
		Next_Road();
		Next_Road();
		Next_Road();
		Next_Road();

		Next_Front_Scroll_1();
		Next_Front_Scroll_1();

		Next_Front_Scroll_2();
		Next_Front_Scroll_2();

		Next_Medium_Scroll();
		Next_Medium_Scroll();

		Next_Back_Scroll();
		Next_Back_Scroll();
	}

	/// <summary>
	/// Scans the pool in order and places only the first inactive segment. If every segment is
	/// active, nothing is placed and the X cursor does not move.
	/// </summary>
	private void Next_Road () {
		for (int i = 0; i < m_Road_Scrolls_Obj.Length; ++i) {
			if (!m_Road_Scrolls_Obj[i].activeSelf) {
				m_Road_Scrolls_Obj[i].transform.localPosition = new Vector3(f_last_Road_X, m_Road_Scrolls_Obj[i].transform.localPosition.y, m_Road_Scrolls_Obj[i].transform.localPosition.z);
				m_Road_Scrolls_Obj[i].SetActive(true);
				f_last_Road_X += f_delta_road_X;
				break;
			}
		}
	}

	private void Next_Front_Scroll_1 () {
		for (int i = 0; i < m_Front_Scrolls_1_Obj.Length; ++i) {
			if (!m_Front_Scrolls_1_Obj[i].activeSelf) {
				m_Front_Scrolls_1_Obj[i].transform.localPosition = new Vector3(f_last_Front1_X, m_Front_Scrolls_1_Obj[i].transform.localPosition.y, m_Front_Scrolls_1_Obj[i].transform.localPosition.z);
				m_Front_Scrolls_1_Obj[i].SetActive(true);
				f_last_Front1_X += f_delta_Front_X;
				break;
			}
		}
	}
	private void Next_Front_Scroll_2 () {
		for (int i = 0; i < m_Front_Scrolls_2_Obj.Length; ++i) {
			if (!m_Front_Scrolls_2_Obj[i].activeSelf) {
				m_Front_Scrolls_2_Obj[i].transform.localPosition = new Vector3(f_last_Front2_X, m_Front_Scrolls_2_Obj[i].transform.localPosition.y, m_Front_Scrolls_2_Obj[i].transform.localPosition.z);
				m_Front_Scrolls_2_Obj[i].SetActive(true);
				f_last_Front2_X += f_delta_Front_X;
				break;
			}
		}
	}

	private void Next_Medium_Scroll () {
		for (int i = 0; i < m_Medium_Scrolls_Obj.Length; ++i) {
			if (!m_Medium_Scrolls_Obj[i].activeSelf) {
				m_Medium_Scrolls_Obj[i].transform.localPosition = new Vector3(f_last_Medium_X, m_Medium_Scrolls_Obj[i].transform.localPosition.y, m_Medium_Scrolls_Obj[i].transform.localPosition.z);
				m_Medium_Scrolls_Obj[i].SetActive(true);
				f_last_Medium_X += f_delta_Medium_X;
				break;
			}
		}
	}

	private void Next_Back_Scroll () {
		for (int i = 0; i < m_Back_Scrolls_Obj.Length; ++i) {
			if (!m_Back_Scrolls_Obj[i].activeSelf) {
				m_Back_Scrolls_Obj[i].transform.localPosition = new Vector3(f_last_Back_X, m_Back_Scrolls_Obj[i].transform.localPosition.y, m_Back_Scrolls_Obj[i].transform.localPosition.z);
				m_Back_Scrolls_Obj[i].SetActive(true);
				f_last_Back_X += f_delta_Back_X;
				break;
			}
		}
	}

	/// <summary>
	/// Seeds the smoothed frame time with the current frame time, so the first average is not
	/// pulled toward an old value.
	/// </summary>
	public override void ActivateControl(){
		f_last_deltaTime = Find.dt;
		m_Playing = true;
		m_Obstacle_Manager.StartGeneration();
		m_Gepard.Initilization();
		// Shows the first help finger after 0.5 seconds, but only if play is still running at that
		// point.
		StartCoroutine("IHelp");
	}

	private IEnumerator IHelp(){
		yield return new WaitForSeconds(0.5f);
		if (m_Playing) {
			Fingers_Manager.insta.StartFinger(m_Help_Fingers [0]);
		}
	}

	/// <summary>
	/// Shows the second help finger 1.75 seconds after the call, again only while playing.
	/// </summary>
	public void Help1_Touch(){
		StartCoroutine("IHelp1Touch");
	}
	private IEnumerator IHelp1Touch(){
		yield return new WaitForSeconds(1.75f);
		if (m_Playing) {
			Fingers_Manager.insta.StartFinger(m_Help_Fingers [1]);
		}
	}

	private void LateUpdate () {
		if (m_Playing) {
			// Example: a previous value of 0.016 and a current frame of 0.033 give 0.0245.
			f_last_deltaTime = (f_last_deltaTime + Find.dt)/2f;

			// The multiplier only grows while it is below the cap, so its last step can go
			// slightly past the cap.
			if (f_RoadSpeedMult < v_SpeedMultAccel.y) {
				f_RoadSpeedMult += v_SpeedMultAccel.x * f_last_deltaTime;
			}

			m_Road.position += m_Road_Speed * f_RoadSpeedMult * f_last_deltaTime;

			// Ratio of the current road speed to the default, times the multiplier and the frame
			// time. This keeps every layer's speed in proportion to the road. Example: at default
			// speed, a multiplier of 1.5 and dt 0.02 give 0.03, so front layer 1 moves -0.015 that
			// frame.
			float _offset_Mult = m_Road_Speed.x / m_Road_Speed_Def.x * f_RoadSpeedMult * f_last_deltaTime;

			m_Front_Scroll_1.position += m_Front_Scroll_1_Speed * _offset_Mult;
			m_Front_Scroll_2.position += m_Front_Scroll_2_Speed * _offset_Mult;
			m_Medium_Scroll.position += m_Medium_Scroll_Speed * _offset_Mult;
			m_Back_Scroll.position += m_Back_Scroll_Speed * _offset_Mult;

			// Speeds up the runner's animation as the multiplier grows. Example: a multiplier of 2
			// with an acceleration of 5 gives an FPS offset of +5.
			m_Gepard.m_Animator.m_animations[0].ChangeFpsOffset( (f_RoadSpeedMult - 1f) * f_Gepard_AnimationAccel );
		}
	}

	/// <summary>
	/// Codes 1 to 5 add a segment to road, front 1, front 2, medium and back, in that order. Any
	/// other code is ignored.
	/// </summary>
	public override void Panel_Button_Pressed(int _num){
		if (_num == 1) {
			Next_Road();
		} else if (_num == 2) {
			Next_Front_Scroll_1();
		} else if (_num == 3) {
			Next_Front_Scroll_2();
		} else if (_num == 4) {
			Next_Medium_Scroll ();
		} else if (_num == 5) {
			Next_Back_Scroll();
		}
	}

	public override void JobComplite(){
		StartCoroutine("IDelayedFinish");
	}

	/// <summary>
	/// Blocks control and waits 0.25 seconds. It then hides the animal in dust, waits 1.5 seconds
	/// more, hides the touch finger if it is showing, and opens the final panel.
	/// </summary>
	private IEnumerator IDelayedFinish(){
		Scene_Manager.insta.BlockControlCollider(true);
		yield return new WaitForSeconds(0.25f);
		Scene_Manager.insta.Animal_Dust_Hide(m_Gepard.transf.position, new Vector3(0.05f, 0f, -0.2f), m_Gepard.Obj, new Vector3(1.15f, 0.6f, 0.1f));
		yield return new WaitForSeconds(1.5f);

		if (Fingers_Manager.insta.m_Finger_Touch.Obj.activeSelf) {
			Fingers_Manager.insta.m_Finger_Touch.Obj.SetActive(false);
		}

		// Distance is the absolute road X truncated to an integer. Example: a road X of -57.8
		// reports 57.
		Final_Panel_Manger.insta.StartPanel (this, m_Gepard.i_Coin_taken, true, (int)Mathf.Abs (m_Road.position.x), 0, false, 0);
	}

	/// <summary>
	/// Only "falldown_panel" is handled. false finishes the game, and true switches scene with this
	/// object passed as both arguments.
	/// </summary>
	public override void Complite(string _string, bool _value){
		if (_string == "falldown_panel") {
			if (!_value) {
				FinishGame ();
			} else {
				Scene_Manager.insta.SwitchScene (gameObject, gameObject);
			}
		}
	}

	public override void FinishGame () {
		base.FinishGame ();
		StartCoroutine (IFinishGame());
	}
	/// <summary>
	/// Waits time_finish seconds and then leaves through BackButton.
	/// </summary>
	private IEnumerator IFinishGame(){
		yield return new WaitForSeconds (time_finish);
		BackButton ();
	}

	/// <summary>
	/// Clears m_Playing before calling the base, so LateUpdate stops scrolling right away.
	/// </summary>
	public override void BackButton () {
		m_Playing = false;
		m_Gepard.m_Animator.StopAnimation ();
		base.BackButton ();
	}
}
