/*
 * Runs a side-scrolling level in which a penguin jumps between platforms carried on a road
 * transform that slides left and speeds up over time, with two parallax layers behind it.
 * Init_AtStart resets every layer to the left screen anchor and lays five platforms plus two
 * segments of each background layer. ActivateControl plays a 3-2-1 countdown, then sets m_Playing
 * so that LateUpdate scrolls everything. Panel_Button_Pressed asks for the next platform or
 * background segment. The penguin ends play by calling JobComplite, which stops scrolling and
 * opens the final panel after a delay. m_Road_Speed is shared with the penguin, which overwrites
 * it, so Init_AtStart restores it from the default captured in Init.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Marked Serializable so Unity stores its fields when a component holds it.
/// </summary>
[Serializable]
public class C8Platfom
{
	public Vector2 _range;
	public int _min_block_count;
	public AnimationCurve _add_blocks;
	public Vector2 _Tree_Chance;
	public Vector2 _Obstacle_Chance;
}

public class Game_8_Manager : Game_Manager
{
	public g8_pinguin m_Pinguin;

	public g1_road_detector m_Road_Detector;
	public Game_8_Platform_Manager m_Platform_Manager;

	public Transform m_Road;
	public Vector3 m_Road_Speed = new Vector3(-1f, 0f, 0f);
	[HideInInspector]
	public Vector3 m_Road_Speed_Def = new Vector3 (-1f, 0f, 0f);
	public float f_RoadSpeedMult = 1f;
	/// <summary>
	/// x is the amount added per second to f_RoadSpeedMult, y the cap it stops growing at.
	/// </summary>
	public Vector2 v_SpeedMultAccel = new Vector2 (0.01f, 2f);

	private g8_platform m_last_platform; 
	private g8_platform m_new_platform;
	private float f_last_Road_X = -0.27f;

	/// <summary>
	/// x is the low platform height and y the high one; each platform gets exactly one of them.
	/// </summary>
	public Vector2 v_Y_range = new Vector2(-0.48f, 0.2f);
	/// <summary>
	/// Extra gap between platform edges when a platform keeps the previous height;
	/// v_X_range_Another_Y is the gap used when the height changes.
	/// </summary>
	public Vector2 v_X_range_Same_Y = new Vector2(0.3f, 0.5f);
	public Vector2 v_X_range_Another_Y = new Vector2(0.0f, 0.25f);

	public Transform m_Medium_Scroll;
	public Vector3 m_Medium_Scroll_Speed = new Vector3(-0.125f, 0f, 0f);

	public GameObject[] m_Medium_Scrolls_Obj;
	private float f_last_Medium_X = -0.27f;
	private float f_delta_Medium_X = 5.662f;


	public Transform m_Back_Scroll;
	public Vector3 m_Back_Scroll_Speed = new Vector3(-0.0625f, 0f, 0f);

	public GameObject[] m_Back_Scrolls_Obj;
	private float f_last_Back_X = -0.27f;
	private float f_delta_Back_X = 4.4887f;

	private float f_last_deltaTime;
	public Obj_Shaker m_Camera_Shaker;

	/// <summary>
	/// Counts the first three platforms, which follow a fixed layout before heights become random.
	/// </summary>
	private int i_First;

	public TimeScale m_Text_Scale;
	public TextMesh m_Text_text;

	public Cloud_Mass_Mover m_Clouds;

	public AudioClip a_321_sound;

	public override void Init()
	{
		base.Init();
		m_Road_Speed_Def = m_Road_Speed;
	}

	public override void Init_AtStart()
	{
		m_Road.position = Vector3.zero;
		base.Init_AtStart();
		m_Playing = false;
		m_last_platform = null;
		m_new_platform = null;
		i_First = 0;

		// Everything starts from the left screen anchor: the first platform sits one unit to its
		// right and the parallax layers begin exactly at it.
		float _edge = Scene_Manager.insta.m_AnchorLeft.position.x;
		f_last_Road_X = _edge + 1f;
		f_last_Medium_X = _edge;
		f_last_Back_X = _edge;

		m_Road_Detector.transform.position = new Vector3(_edge, m_Road_Detector.transform.position.y, m_Road_Detector.transform.position.z);

		m_Road_Speed = m_Road_Speed_Def;
		f_RoadSpeedMult = 1f;
		m_Medium_Scroll.position = Vector3.zero;
		m_Back_Scroll.position = Vector3.zero;

		// Slow cloud drift while idle; the countdown raises it to -0.15 once play begins.
		m_Clouds.f_move_speed.x = -0.05f;

		for (int i = 0; i < m_Medium_Scrolls_Obj.Length; i++) 
		{
			m_Medium_Scrolls_Obj[i].SetActive(false);
		}

		for (int i = 0; i < m_Back_Scrolls_Obj.Length; i++) 
		{
			m_Back_Scrolls_Obj[i].SetActive(false);
		}

		// Five platforms are laid first; the first three follow the fixed low, low, high pattern
		// of i_First.
		Next_Road();
		Next_Road();
		Next_Road();
		Next_Road();
		Next_Road();
		Next_Medium_Scroll ();
		Next_Medium_Scroll ();
		Next_Back_Scroll ();
		Next_Back_Scroll ();

		m_Text_Scale.Obj.SetActive (false);
	}

	private void Next_Road()
	{
		// f_last_Road_X is the centre of the previous platform, measured along the road.
		m_new_platform = m_Platform_Manager.CreatePlatform (f_last_Road_X);

		if (i_First < 3) 
		{
			i_First++;
			if (i_First == 1) 
			{
				// The first platform is low and placed directly at the start X, and the penguin is
				// set on it using its offset.
				float _y = v_Y_range.x;
				m_new_platform.transf.position = new Vector3 (f_last_Road_X, _y, m_new_platform.transf.position.z);
				m_Pinguin.transf.position = m_new_platform.transf.position + m_Pinguin.m_Offset;
			} 
			else if (i_First == 2) 
			{
				float _y = v_Y_range.x;
				// Half the new width plus half the last width makes the two platforms touch edge
				// to edge; the random extra becomes the gap. Widths 1.0 and 0.8 with a 0.4 draw
				// move the centre by 1.3.
				float _add_x = m_new_platform.m_Collider.size.x / 2f + m_last_platform.m_Collider.size.x / 2f;
				f_last_Road_X += _add_x + UnityEngine.Random.Range(v_X_range_Same_Y.x, v_X_range_Same_Y.y);
				// Adding the road's current local X offsets the position by how far the road has
				// already scrolled.
				m_new_platform.transf.position = new Vector3 (f_last_Road_X + m_Road.localPosition.x, _y, m_new_platform.transf.position.z);
			} 
			else if (i_First == 3) 
			{
				float _y = v_Y_range.y;
				float _add_x = m_new_platform.m_Collider.size.x / 2f + m_last_platform.m_Collider.size.x / 2f;
				f_last_Road_X += _add_x + UnityEngine.Random.Range(v_X_range_Another_Y.x, v_X_range_Another_Y.y);
				m_new_platform.transf.position = new Vector3 (f_last_Road_X + m_Road.localPosition.x, _y, m_new_platform.transf.position.z);
			}
		} 
		else 
		{
			// A coin flip picks the low or high height. Matching the last platform's height uses
			// the wider same-height gap, while a change of height uses the narrower gap.
			float _y = UnityEngine.Random.value < 0.5f ? v_Y_range.x : v_Y_range.y;
			float _add_x = m_new_platform.m_Collider.size.x / 2f + m_last_platform.m_Collider.size.x / 2f;
			f_last_Road_X += _y == m_last_platform.transf.position.y ? _add_x + UnityEngine.Random.Range(v_X_range_Same_Y.x, v_X_range_Same_Y.y) : _add_x + UnityEngine.Random.Range(v_X_range_Another_Y.x, v_X_range_Another_Y.y);
			m_new_platform.transf.position = new Vector3 (f_last_Road_X + m_Road.localPosition.x, _y, m_new_platform.transf.position.z);
		}
		// Parenting to the road makes the platform scroll with it from now on.
		m_new_platform.transf.SetParent (m_Road);

		m_new_platform.Obj.SetActive(true);
		// Kept as the reference whose width and height the next call measures against.
		m_last_platform = m_new_platform;
	}

	/// <summary>
	/// Takes the first inactive medium segment, moves it to local X f_last_Medium_X and advances
	/// that slot by 5.662; with no free segment nothing changes.
	/// </summary>
	private void Next_Medium_Scroll()
	{
		for (int i = 0; i < m_Medium_Scrolls_Obj.Length; i++) 
		{
			if (!m_Medium_Scrolls_Obj [i].activeSelf) 
			{
				m_Medium_Scrolls_Obj [i].transform.localPosition = new Vector3 (f_last_Medium_X, m_Medium_Scrolls_Obj [i].transform.localPosition.y, m_Medium_Scrolls_Obj [i].transform.localPosition.z);
				m_Medium_Scrolls_Obj [i].SetActive (true);
				f_last_Medium_X += f_delta_Medium_X;
				break;
			}
		}
	}

	/// <summary>
	/// Same pooling for the far layer with a 4.4887 step.
	/// </summary>
	private void Next_Back_Scroll()
	{
		for (int i = 0; i < m_Back_Scrolls_Obj.Length; i++) 
		{
			if (!m_Back_Scrolls_Obj [i].activeSelf) 
			{
				m_Back_Scrolls_Obj [i].transform.localPosition = new Vector3 (f_last_Back_X, m_Back_Scrolls_Obj [i].transform.localPosition.y, m_Back_Scrolls_Obj [i].transform.localPosition.z);
				m_Back_Scrolls_Obj [i].SetActive (true);
				f_last_Back_X += f_delta_Back_X;
				break;
			}
		}
	}

	public override void ActivateControl()
	{
		StartCoroutine ("IStartText");
	}

	IEnumerator IStartText()
	{
		SoundManager.insta.PlaySound (a_321_sound);
		m_Text_text.text = "3";
		m_Text_Scale.Obj.SetActive (true);
		m_Text_Scale.StartScale ();
		// Each number stays up for one scale animation, so the countdown lasts three times
		// m_TimeScale.
		yield return new WaitForSeconds (m_Text_Scale.m_TimeScale);
		m_Text_text.text = "2";
		m_Text_Scale.StartScale ();
		yield return new WaitForSeconds (m_Text_Scale.m_TimeScale);
		m_Text_text.text = "1";
		m_Text_Scale.StartScale ();
		yield return new WaitForSeconds (m_Text_Scale.m_TimeScale);
		m_Text_Scale.Obj.SetActive (false);
		// Seeds the smoothed frame time so the first LateUpdate average starts from a current
		// value.
		f_last_deltaTime = Find.dt;
		m_Playing = true;
		m_Clouds.f_move_speed.x = -0.15f;
		m_Pinguin.Initilization ();
		yield return new WaitForSeconds (0.25f);
		// Two hint fingers follow, 0.25 s and 2.25 s after play starts.
		Fingers_Manager.insta.StartFinger (m_Help_Fingers [0]);
		yield return new WaitForSeconds (2f);
		Fingers_Manager.insta.StartFinger (m_Help_Fingers [1]);
	}

	void LateUpdate ()
	{
		if (m_Playing) 
		{
			// Running average of the previous smoothed time and this frame's, halving any single
			// spike.
			f_last_deltaTime = (f_last_deltaTime + Find.dt) / 2f;

			if (f_RoadSpeedMult < v_SpeedMultAccel.y) 
			{
				// With the defaults (0.01, 2) the multiplier grows from 1 to 2 over about 100
				// seconds of play.
				f_RoadSpeedMult += v_SpeedMultAccel.x * f_last_deltaTime;
			}

			m_Road.position += m_Road_Speed * f_RoadSpeedMult * f_last_deltaTime;
			// Ratio of the current road speed to its default, times the same multiplier and time,
			// so the parallax layers move in proportion to the road: a road speed of -0.3 against
			// a default of -1 moves them at 0.3 of their usual step.
			float _time_factor = m_Road_Speed.x / m_Road_Speed_Def.x * f_RoadSpeedMult * f_last_deltaTime;
			//Medium
			m_Medium_Scroll.position += m_Medium_Scroll_Speed * _time_factor;
			//Back
			m_Back_Scroll.position += m_Back_Scroll_Speed * _time_factor;
		}
	}

	/// <summary>
	/// 1 adds a platform, 4 a medium segment and 5 a far segment; any other number is ignored.
	/// </summary>
	public override void Panel_Button_Pressed(int _num)
	{
		if (_num == 1) 
		{
			Next_Road ();
		} 
		else if (_num == 4) 
		{
			Next_Medium_Scroll ();
		} 
		else if (_num == 5) 
		{
			Next_Back_Scroll ();
		}
	}

	public override void JobComplite()
	{
		// Scrolling stops at once, and the clouds drop back to their idle drift.
		m_Playing = false;
		m_Clouds.f_move_speed.x = -0.05f;
		InputClass.insta.RemoveController (m_Pinguin);
		UI_Manager.insta.but_BackToMenu.GetAway ();
		StartCoroutine("IDelayedFinish");
	}

	IEnumerator IDelayedFinish()
	{
		Scene_Manager.insta.BlockControlCollider (true);

		// The dust effect plays only while the penguin is still above -0.4; a penguin that has
		// fallen lower gets no effect.
		if (m_Pinguin.transf.position.y > -0.4f) 
		{
			yield return new WaitForSeconds (0.5f);
			Scene_Manager.insta.Animal_Dust_Hide (m_Pinguin.transf.position, new Vector3 (-0.05f, 0f, -0.2f), m_Pinguin.Obj, new Vector3 (0.75f, 0.5f, 0.1f));
		}

		yield return new WaitForSeconds (1.25f);
		if (Fingers_Manager.insta.m_Finger_Touch.Obj.activeSelf) 
		{
			Fingers_Manager.insta.m_Finger_Touch.Obj.SetActive (false);
		}
		// Distance is how far the road has moved from the origin, taken absolute and truncated to
		// an int.
		Final_Panel_Manger.insta.StartPanel (this, m_Pinguin.i_Coin_taken, true, (int)Mathf.Abs(m_Road.position.x), 0, false, 0);
	}

	/// <summary>
	/// Reacts only to "falldown_panel": false finishes the game, true reloads this manager's scene
	/// object in place.
	/// </summary>
	public override void Complite(string _string, bool _value)
	{
		if (_string == "falldown_panel") 
		{
			if (!_value) 
			{
				FinishGame();
			} 
			else 
			{
				Scene_Manager.insta.SwitchScene(gameObject, gameObject);
			}
		}
	}

	public override void FinishGame()
	{
		base.FinishGame();
		StartCoroutine (IFinishGame ());
	}

	IEnumerator IFinishGame()
	{
		// Waits time_finish seconds before leaving through BackButton.
		yield return new WaitForSeconds (time_finish);
		BackButton();
	}

	public override void BackButton()
	{
		m_Playing = false;
		InputClass.insta.RemoveController(m_Pinguin);
		base.BackButton();
	}

}
