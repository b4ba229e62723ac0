/*
 * Runs a scrolling level in which a road layer slides along negative X and a water layer along
 * negative Y, each built from a pool of segment objects that are re-placed one slot further along
 * local Y whenever Panel_Button_Pressed asks for the next one. Init_AtStart resets both layers,
 * lays two segments of each, spawns the first generator lines and puts the frog on the nearest
 * solid leaf. ActivateControl shows a help finger whose function is named StartGame, and StartGame
 * sets m_Playing, which makes LateUpdate move both layers at a speed that ramps up over time.
 * JobComplite stops generation and, after short delays, opens the final panel; Complite and
 * FinishGame lead back out through BackButton.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class Game_7_Manager : Game_Manager
{
	public g7_Frog m_Frog;
	public Game_7_Generator m_Generator;

	public g1_road_detector m_Road_Detector;

	public Transform m_Road;
	/// <summary>
	/// Per-second velocity of the road layer; LateUpdate scales it by the smoothed frame time and
	/// f_Speed_Mult.
	/// </summary>
	public Vector3 m_Road_Speed = new Vector3(-1f, 0f, 0f);
	public GameObject[] m_Road_Scrolls_Obj;
	private float f_last_Road_Y;
	/// <summary>
	/// Gap along local Y between consecutive road segments; f_last_Road_Y is the slot the next
	/// freed segment will take.
	/// </summary>
	private float f_delta_road_Y = 2.7777f;

	public Transform m_Water;
	public Vector3 m_Water_Speed = new Vector3(0f, -0.75f, 0f);
	public GameObject[] m_Water_Scrolls_Obj;
	private float f_last_Water_Y;
	private float f_delta_water_Y = 2.7777f;
	private float f_Speed_Mult;
	/// <summary>
	/// x is the starting speed multiplier, y the cap it ramps toward, z the amount added per second
	/// of play.
	/// </summary>
	public Vector3 v_Speed_Mult = new Vector3(1f, 2f, 0.01f);

	public Transform m_help_point_leaf_1;
	public Transform m_help_point_leaf_2;
	public Transform m_help_point_leaf_3;
	public Transform m_help_point_leaf_4;

	private float f_last_deltaTime;
	public override void Init_AtStart()
	{
		// Both layers go back to the origin so the segment slots that restart at local Y 0 line up
		// with a fresh layer.
		m_Road.position = Vector3.zero;
		m_Water.position = Vector3.zero;
		base.Init_AtStart();

		f_last_Road_Y = 0f;
		f_last_Water_Y = 0f;

		f_Speed_Mult = v_Speed_Mult.x;

		//фиксация детектора дна для аплюллон
		m_Road_Detector.transform.position = new Vector3(0f, -1f, m_Road_Detector.transform.position.z);
		m_Road_Detector.gameObject.SetActive(true);

		// Deactivating every segment marks all of them free, so Next_Road can pick from the whole
		// pool.
		for (int i = 0; i < m_Road_Scrolls_Obj.Length; i++) 
		{
			m_Road_Scrolls_Obj[i].SetActive(false);
		}

		for (int i = 0; i < m_Water_Scrolls_Obj.Length; i++) 
		{
			m_Water_Scrolls_Obj[i].SetActive(false);
		}

		// Two calls place segments at local Y 0 and 2.7777, leaving 5.5554 as the next slot for
		// each layer.
		Next_Road();
		Next_Road();

		Next_Water();
		Next_Water();

		m_Generator.Spawn_Line(new Vector3(0f, 1f, 0f));
		// The frog is placed after the first line exists, so RespFrog has leaf_solid obstacles to
		// choose from.
		RespFrog();
		m_Generator.Spawn_Line(new Vector3(1f, 0f, 1f));
		m_Generator.Spawn_Line(new Vector3(0f, 1f, 0f));
		m_Generator.Spawn_Line(Vector3.zero);
		m_Generator.Spawn_Line(Vector3.zero);
	}

	/// <summary>
	/// Scans every obstacle group tagged leaf_solid and spawns the frog on the one whose world
	/// position lies closest to the origin; 888 is the starting threshold, so anything farther away
	/// is never chosen.
	/// </summary>
	private void RespFrog()
	{
		float _length = 888f;
		g7_Obstacle _obstacle = null;

		for (int i = 0; i < m_Generator.m_Obstacles.Length; i++) 
		{
			if (m_Generator.m_Obstacles [i]._name == EG7Obstacle.leaf_solid) 
			{
				for (int j = 0; j < m_Generator.m_Obstacles [i]._obstacles.Length; j++) 
				{
					float _distance = m_Generator.m_Obstacles [i]._obstacles [j].transf.position.magnitude;

					if (_distance < _length) 
					{
						_length = _distance;
						_obstacle = m_Generator.m_Obstacles [i]._obstacles [j];
					}
				}
			}
		}
		m_Frog.Spawn(_obstacle.transf.position);
	}

	/// <summary>
	/// Takes the first inactive road segment, moves it to local Y f_last_Road_Y and advances that
	/// slot by f_delta_road_Y; when every segment is already active, nothing moves and the slot
	/// stays put.
	/// </summary>
	private void Next_Road()
	{
		for (int i = 0; i < m_Road_Scrolls_Obj.Length; i++) 
		{
			if (!m_Road_Scrolls_Obj [i].activeSelf) 
			{
				m_Road_Scrolls_Obj [i].transform.localPosition = new Vector3 (0f, f_last_Road_Y, m_Road_Scrolls_Obj [i].transform.localPosition.z);
				m_Road_Scrolls_Obj [i].SetActive (true);
				f_last_Road_Y += f_delta_road_Y;
				break;
			}
		}
	}

	/// <summary>
	/// Same pooling as Next_Road, applied to the water segments and their own slot counter.
	/// </summary>
	private void Next_Water()
	{
		for (int i = 0; i < m_Water_Scrolls_Obj.Length; i++) 
		{
			if (!m_Water_Scrolls_Obj [i].activeSelf) 
			{
				m_Water_Scrolls_Obj [i].transform.localPosition = new Vector3 (0f, f_last_Water_Y, m_Water_Scrolls_Obj [i].transform.localPosition.z);
				m_Water_Scrolls_Obj [i].SetActive (true);
				f_last_Water_Y += f_delta_water_Y;
				break;
			}
		}
	}

	public override void ActivateControl()
	{
		// The finger shown here carries "StartGame" as its function, and StartGame is the method
		// that begins play.
		StartCoroutine ("IHelp1");
		m_Frog.Initilization ();
	}

	IEnumerator IHelp1()
	{
		yield return new WaitForSeconds (0.5f);
		// X is picked at random from the generator offset's x or z value; Y sits 0.15 below the
		// first leaf help point and Z sits 2 in front of the second.
		m_Help_Fingers [0]._points [0].position = new Vector3 (UnityEngine.Random.value < 0.5f ?  m_Generator.m_Offset.x : m_Generator.m_Offset.z, m_help_point_leaf_1.position.y - 0.15f, m_help_point_leaf_2.position.z - 2f);
		m_Help_Fingers [0]._function = "StartGame";
		Fingers_Manager.insta.StartFinger (m_Help_Fingers [0]);
	}

	IEnumerator IHelp2()
	{
		yield return new WaitForSeconds (0.5f);
		// Second hint after play has begun: centred on X and with no function attached, so it only
		// points.
		m_Help_Fingers [0]._points [0].position = new Vector3 (0f, m_help_point_leaf_1.position.y - 0.15f, m_help_point_leaf_2.position.z - 2f);
		m_Help_Fingers [0]._function = string.Empty;
		Fingers_Manager.insta.StartFinger (m_Help_Fingers [0]);
	}

	public override void StartGame ()
	{
		// Seeds the smoothed frame time with the current value so the first LateUpdate average
		// does not start from a stale one.
		f_last_deltaTime = Find.dt;
		m_Playing = true;
		m_Generator.SetRoadForGeneration (true);
		StartCoroutine ("IHelp2");
	}

	void LateUpdate ()
	{
		if (m_Playing) 
		{
			// Averages the previous smoothed value with this frame's time, so a spike is halved:
			// 0.016 followed by 0.05 gives 0.033.
			f_last_deltaTime = (f_last_deltaTime + Find.dt) / 2f;
			//Road
			m_Road.position += m_Road_Speed * f_last_deltaTime * f_Speed_Mult;
			//Water
			m_Water.position += m_Water_Speed * f_last_deltaTime * f_Speed_Mult;

			// With the defaults (1, 2, 0.01) the multiplier climbs from 1 to 2 over about 100
			// seconds; the last step can overshoot the cap by one increment.
			if (f_Speed_Mult < v_Speed_Mult.y) 
			{
				f_Speed_Mult += Find.dt * v_Speed_Mult.z;
			}
		}
	}

	/// <summary>
	/// 1 recycles a road segment and 2 a water segment; any other number is ignored.
	/// </summary>
	public override void Panel_Button_Pressed(int _num)
	{
		if (_num == 1) 
		{
			Next_Road ();
		} 
		else if (_num == 2) 
		{
			Next_Water ();
		}
	}

	public override void JobComplite()
	{
		// Generation stops at once, but the layers keep scrolling until IDelayedFinish clears
		// m_Playing 0.1 s later.
		m_Generator.SetRoadForGeneration (false);
		StartCoroutine("IDelayedFinish");
	}

	/// <summary>
	/// Timeline: controls are blocked immediately, scrolling stops at 0.1 s, the frog is hidden in
	/// dust at 0.25 s, and at 1.75 s any touch finger is hidden and the final panel opens.
	/// </summary>
	IEnumerator IDelayedFinish()
	{
		Scene_Manager.insta.BlockControlCollider (true);
		yield return new WaitForSeconds (0.1f);
		m_Playing = false;
		yield return new WaitForSeconds (0.15f);
		Scene_Manager.insta.Animal_Dust_Hide (m_Frog.transf.position, new Vector3 (0f, 0f, -0.2f), m_Frog.Obj, new Vector3 (0.5f, 0.55f, 0.1f));
		yield return new WaitForSeconds (1.5f);
		if (Fingers_Manager.insta.m_Finger_Touch.Obj.activeSelf) 
		{
			Fingers_Manager.insta.m_Finger_Touch.Obj.SetActive (false);
		}
		// Distance is the frog's local Y taken absolute and truncated by the int cast, so 12.7
		// becomes 12.
		Final_Panel_Manger.insta.StartPanel (this, m_Frog.i_Coin_taken, true, (int)Mathf.Abs (m_Frog.transf.localPosition.y), 0, false, 0);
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
		// BackButton runs only after waiting time_finish seconds.
		StartCoroutine (IFinishGame ());
	}

	IEnumerator IFinishGame()
	{
		yield return new WaitForSeconds (time_finish);
		BackButton();
	}

	public override void BackButton()
	{
		// Play stops and the frog leaves input handling before the back-to-menu button is
		// dismissed and the base handles the rest.
		m_Playing = false;
		InputClass.insta.RemoveController(m_Frog);
		UI_Manager.insta.but_BackToMenu.GetAway ();
		base.BackButton();
	}
}
