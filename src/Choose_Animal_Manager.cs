/*
 * Runs one animal-section screen, where Global.g_AnimalsChoosed picks the group: 1 reptiloids, 2
 * waterfowl, 3 herbivores, 4 predators. On start it shows only that group's selectors, then spawns
 * visitors whose numbers Visitors_Manager reports near that group's node points. Spawns are
 * staggered one second apart, and each visitor walks one of two random routes. A count of moving
 * visitors drives up to three looping footstep sounds. A self-restarting coroutine points a help
 * finger at a random animal or buy button every five seconds. The screen also opens the purchase
 * popup and switches to the twelve mini-game scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Choose_Animal_Manager : Game_Manager {

	public map_Visitor[] m_Visitors;

	/// <summary>
	/// Visitor numbers still waiting to be spawned; each match is removed, so each listed number
	/// spawns at most once.
	/// </summary>
	private List<int> i_visitors_numbers;

	public Transform m_FirstPoint_1;
	public Transform[] m_MovePoints_1;
	public Transform m_FirstPoint_2;
	public Transform[] m_MovePoints_2;

	public scr_Animal_Selector[] m_Predator;
	public scr_Animal_Selector[] m_Herbevores;
	public scr_Animal_Selector[] m_Waterfowl;
	public scr_Animal_Selector[] m_Reptiloids;

	public Transform[] m_Node_Point_Predators;
	public Transform[] m_Node_Point_Herbevores;
	public Transform[] m_Node_Point_Waterfowl;
	public Transform[] m_Node_Point_Reptiloids;

	public GameObject[] m_Popup_Animals;
	public Popup_Panel_game m_Popup_Window;
	public ButtonBase m_Buy_Button;
	public TimeScale m_Buy_Button_Scale;
	public TextMesh m_Price_Text_Mesh;

	public AudioClip a_Visitors_Step;
	/// <summary>
	/// Number of visitors currently walking. IDelayedSpawn and VisitorStop change it, and
	/// Check_Visitors_Steps reads it to decide how many step loops to play.
	/// </summary>
	private int i_moved_Visitors = 0;

	/// <summary>
	/// Reused buffer of candidate targets for the help finger, refilled by GetHelpPoints.
	/// </summary>
	private List<Transform> m_Help_Transf_points = new List<Transform>();

	public override void Init_AtStart ()
	{

		base.Init_AtStart ();


		// Disable Visitors
		for (int i = 0; i < m_Visitors.Length; i++) {

			m_Visitors [i].Obj.SetActive (false);
		}


		// Disable Popups
		for (int i = 0; i < m_Popup_Animals.Length; i++) {

			m_Popup_Animals [i].SetActive (false);
		}

		m_Popup_Window.Obj.SetActive (false);


		for (int i = 0; i < m_Predator.Length; i++) {

			// Each group is shown only when it matches the chosen section, and only visible
			// selectors refresh their emotion.
			m_Predator [i].Obj.SetActive (Global.g_AnimalsChoosed == 4);

			if (m_Predator [i].Obj.activeSelf) {
				m_Predator [i].Check_Emotion ();
			}
		}

		for (int i = 0; i < m_Herbevores.Length; i++) {

			m_Herbevores [i].Obj.SetActive (Global.g_AnimalsChoosed == 3);

			if (m_Herbevores [i].Obj.activeSelf) {
				m_Herbevores [i].Check_Emotion ();
			}
		}

		for (int i = 0; i < m_Waterfowl.Length; i++) {

			m_Waterfowl [i].Obj.SetActive (Global.g_AnimalsChoosed == 2);

			if (m_Waterfowl [i].Obj.activeSelf) {
				m_Waterfowl [i].Check_Emotion ();
			}
		}

		for (int i = 0; i < m_Reptiloids.Length; i++) {

			m_Reptiloids [i].Obj.SetActive (Global.g_AnimalsChoosed == 1);

			if (m_Reptiloids [i].Obj.activeSelf) {
				m_Reptiloids [i].Check_Emotion ();
			}
		}

		// Set Visitors
		SetVisitors();

		// Start Help
		if (gameObject.activeInHierarchy) {
			// Started by name, and it restarts itself while the object stays active; OnDisable's
			// StopAllCoroutines ends the loop.
			StartCoroutine ("IDelayedHelp");
		}
	}

	private void SetVisitors() {

		// The walking count starts from zero because OnDisable hides every visitor when the screen
		// closes.
		i_moved_Visitors = 0;

		if (Global.g_AnimalsChoosed == 4) {

			// If g_AnimalsChoosed is outside 1..4, none of these branches runs, and the list from
			// the previous call is reused.
			i_visitors_numbers = Visitors_Manager.insta.GetVisitorsNearPoints (m_Node_Point_Predators);

		} else if (Global.g_AnimalsChoosed == 3) {

			i_visitors_numbers = Visitors_Manager.insta.GetVisitorsNearPoints (m_Node_Point_Herbevores);

		} else if (Global.g_AnimalsChoosed == 2) {

			i_visitors_numbers = Visitors_Manager.insta.GetVisitorsNearPoints (m_Node_Point_Waterfowl);

		} else if (Global.g_AnimalsChoosed == 1) {

			i_visitors_numbers = Visitors_Manager.insta.GetVisitorsNearPoints (m_Node_Point_Reptiloids);
		}

		// Set Visitor

		if (i_visitors_numbers != null && i_visitors_numbers.Count > 0) {

			float _time = 0.0f;

			for (int i = 0; i < m_Visitors.Length; i++) {

				// Only hidden visitors are eligible. The inner loop runs backwards so that
				// RemoveAt does not shift the entries still to be checked.
				if (!m_Visitors [i].Obj.activeSelf && i_visitors_numbers.Count > 0) {

					for (int n = i_visitors_numbers.Count - 1; n >= 0; n--) {

						if (m_Visitors [i].i_visitor_number == i_visitors_numbers [n]) {
							
							// Delays grow by one second per match, so the first visitor spawns at
							// 0 s, the second at 1 s, and so on.
							StartCoroutine (IDelayedSpawn (i, _time));

							_time++;

							i_visitors_numbers.RemoveAt (n);

							// m_Playing gates the position updates in LateUpdate, so visitors move
							// only after at least one spawn has been scheduled.
							m_Playing = true;

							break;
						}
					}
				}
			}
		}
	}

	private IEnumerator IDelayedHelp() {
		
		yield return new WaitForSeconds (5.0f);

		// No hint is shown while the purchase popup is open, but the five-second cycle still
		// continues.
		if (!m_Popup_Window.Obj.activeSelf) {
			
			GetHelpPoints ();

			if (m_Help_Transf_points.Count > 0) {

				// Picks an index from 0 to Count-1. With 3 points, for example, Random.value 0.8
				// gives round(1.6) = 2.
				int _hand = Mathf.RoundToInt (Random.value * (m_Help_Transf_points.Count - 1));

				// The finger retargets the first point of the first help entry before starting, so
				// the entries from Game_Manager must already exist.
				m_Help_Fingers [0]._points [0] = m_Help_Transf_points [_hand];

				Fingers_Manager.insta.StartFinger (m_Help_Fingers [0]);
			}
		}

		if (gameObject.activeInHierarchy) {
			StartCoroutine ("IDelayedHelp");
		}
	}

	private void GetHelpPoints() {

		m_Help_Transf_points.Clear ();

		// For each animal in the chosen group, a purchased one offers its body as the hint target
		// and an unpurchased one offers its buy button.
		if (Global.g_AnimalsChoosed == 1) {
			
			for (int i = 0; i < m_Reptiloids.Length; i++) {

				if (m_Reptiloids [i].b_Purchased) {

					m_Help_Transf_points.Add (m_Reptiloids [i].m_Animal_Body);

				} else {

					m_Help_Transf_points.Add (m_Reptiloids [i].m_Button_Buy.transf);
				}
			}

		} else if (Global.g_AnimalsChoosed == 2) {
			
			for (int i = 0; i < m_Waterfowl.Length; i++) {

				if (m_Waterfowl [i].b_Purchased) {

					m_Help_Transf_points.Add (m_Waterfowl [i].m_Animal_Body);

				} else {

					m_Help_Transf_points.Add (m_Waterfowl [i].m_Button_Buy.transf);
				}
			}

		} else if (Global.g_AnimalsChoosed == 3) {
			
			for (int i = 0; i < m_Herbevores.Length; i++) {

				if (m_Herbevores [i].b_Purchased) {

					m_Help_Transf_points.Add (m_Herbevores [i].m_Animal_Body);

				} else {

					m_Help_Transf_points.Add (m_Herbevores [i].m_Button_Buy.transf);
				}
			}

		} else if (Global.g_AnimalsChoosed == 4) {

			for (int i = 0; i < m_Predator.Length; i++) {

				if (m_Predator [i].b_Purchased) {

					m_Help_Transf_points.Add (m_Predator [i].m_Animal_Body);

				} else {

					m_Help_Transf_points.Add (m_Predator [i].m_Button_Buy.transf);
				}
			}
		}

	}

	private IEnumerator IDelayedSpawn(int _num, float _delay) {
	
		yield return new WaitForSeconds (_delay);

		// A coin flip chooses between the two entry points and their matching move routes, and a
		// second flip decides whether this visitor heads for the exit.
		bool _side = Random.value > 0.5f;

		m_Visitors [_num].Spawn (_side ? m_FirstPoint_1 : m_FirstPoint_2, _side ? m_MovePoints_1 : m_MovePoints_2, true);

		m_Visitors [_num].b_GoTo_Exit = Random.value > 0.5f;

		// The new walker is counted before the footstep loops are refreshed, so the sound matches
		// the new count.
		i_moved_Visitors++;

		Check_Visitors_Steps (false);
	}

	private void LateUpdate ()
	{
		if (m_Playing) {

			float _dt = Find.dt;

			for (int i = 0; i < m_Visitors.Length; i++) {

				if (m_Visitors [i].Obj.activeSelf) {

					m_Visitors [i].UpdatePos (_dt);
				}
			}
		}
	}

	public override void ActivateControl ()
	{
		Scene_Manager.insta.BlockControlCollider (false);
	}

	public override void BackButton ()
	{
		UI_Manager.insta.but_BackToMenu.GetAway ();

		// IStopSteps waits until 0.1 s before time_back and then silences all footstep loops,
		// roughly as the scene transition finishes.
		StartCoroutine ("IStopSteps");
		Scene_Manager.insta.SwitchScene (gameObject, Scene_Manager.insta.m_Choose_Section);
	}

	private IEnumerator IStopSteps () {


		yield return new WaitForSeconds (time_back - 0.1f);

		Check_Visitors_Steps (true);
	}

	private void OnDisable ()
	{
		StopAllCoroutines ();

		for (int i = 0; i < m_Visitors.Length; i++) {

			// Visitors are hidden so that the next SetVisitors call sees them as free to spawn
			// again.
			if (m_Visitors [i].gameObject.activeSelf) {			
				m_Visitors [i].gameObject.SetActive (false);
			}
		}

		if (Global.g_AnimalsChoosed == 4) {

			for (int i = 0; i < m_Predator.Length; i++) {

				m_Predator [i].Obj.SetActive (false);
			}

		}

		if (Global.g_AnimalsChoosed == 3) {

			for (int i = 0; i < m_Herbevores.Length; i++) {

				m_Herbevores [i].Obj.SetActive (false);
			}

		}

		if (Global.g_AnimalsChoosed == 2) {

			for (int i = 0; i < m_Waterfowl.Length; i++) {

				m_Waterfowl [i].Obj.SetActive (false);
			}

		}

		if (Global.g_AnimalsChoosed == 1) {

			for (int i = 0; i < m_Reptiloids.Length; i++) {

				m_Reptiloids [i].Obj.SetActive (false);
			}

		}
	}

	public override void Panel_Button_Pressed (int _num)
	{
		StartCoroutine (IPlayGame (_num));
	}

	private IEnumerator IPlayGame(int _num) {
		// The UI is sent away first, and the scene switches one second later.
		UI_Manager.insta.UI_GetAway ();

		yield return new WaitForSeconds (1.0f);

		// Game numbers 1 to 12 each map to one game scene. Any other number switches nothing but
		// still stops the footsteps.
		if (_num == 1) 	    
			Scene_Manager.insta.SwitchScene (this.gameObject, Scene_Manager.insta.m_Game_1_Bear);

		if (_num == 2)       
			Scene_Manager.insta.SwitchScene (this.gameObject, Scene_Manager.insta.m_Game_2_Gepard);

		if (_num == 3)       
			Scene_Manager.insta.SwitchScene (this.gameObject, Scene_Manager.insta.m_Game_3_Lion);

		if (_num == 4)      
			Scene_Manager.insta.SwitchScene (this.gameObject, Scene_Manager.insta.m_Game_4_Elephant);

		if (_num == 5)       
			Scene_Manager.insta.SwitchScene (this.gameObject, Scene_Manager.insta.m_Game_5_Monkeys);

		if (_num == 6)       
			Scene_Manager.insta.SwitchScene (this.gameObject, Scene_Manager.insta.m_Game_6_Rhino);

		if (_num == 7)      
			Scene_Manager.insta.SwitchScene (this.gameObject, Scene_Manager.insta.m_Game_7_Frog);

		if (_num == 8) 	   
			Scene_Manager.insta.SwitchScene (this.gameObject, Scene_Manager.insta.m_Game_8_Pinguin);

		if (_num == 9)       
			Scene_Manager.insta.SwitchScene (this.gameObject, Scene_Manager.insta.m_Game_9_Dolphin);

		if (_num == 10)       
			Scene_Manager.insta.SwitchScene (this.gameObject, Scene_Manager.insta.m_Game_10_Turtle);

		if (_num == 11)       
			Scene_Manager.insta.SwitchScene (this.gameObject, Scene_Manager.insta.m_Game_11_Snake);

		if (_num == 12)       
			Scene_Manager.insta.SwitchScene (this.gameObject, Scene_Manager.insta.m_Game_12_Croco);

		StartCoroutine ("IStopSteps");
	}

	public void BuyAnimal (scr_Animal_Selector _animalScript, int _cost) {
		

		UI_Manager.insta.but_BackToMenu.GetAway ();

		for (int i = 0; i < m_Popup_Animals.Length; i++) {
		
			// i_Game_Number is 1-based, so game 1 uses popup 0. It must lie between 1 and
			// m_Popup_Animals.Length.
			m_Popup_Animals [i].SetActive (_animalScript.i_Game_Number - 1 == i);
		}

		m_Popup_Animals [_animalScript.i_Game_Number - 1].SetActive (true);

		// The buy button is pointed at the selected animal, so the purchase goes to that selector.
		m_Buy_Button.m_receiver = _animalScript;
		m_Price_Text_Mesh.text = _cost.ToString ();

		m_Popup_Window.EnablePanel ();

		Scene_Manager.insta.BlockControlCollider (false);
	}

	public override void Complite (string _string, bool _value)
	{
		// Reacts only to a completed TimeScale event whose value is true, bringing back the menu
		// button and unblocking input.
		if (_string == Global.str_TimeScale && _value) {
		
			UI_Manager.insta.but_BackToMenu.GetOn ();

			Scene_Manager.insta.BlockControlCollider (false);
		}
	}

	/// <summary>
	/// Passing true stops all three footstep loops. Otherwise the walking count picks the loops: 0
	/// plays none, 1 plays one, 2 plays two, and 3 or more play three.
	/// </summary>
	private void Check_Visitors_Steps(bool value) {

		// Play sfx

		if (value) {

			SoundManager.insta.StopSoundLoop ();
			SoundManager.insta.StopSoundLoop_2 ();
			SoundManager.insta.StopSoundLoop_3 ();


		} else {

			if (i_moved_Visitors == 0) {

				SoundManager.insta.StopSoundLoop ();
				SoundManager.insta.StopSoundLoop_2 ();
				SoundManager.insta.StopSoundLoop_3 ();

			} else if (i_moved_Visitors == 1) {

				// With one walker the first loop is started again, even if it is already playing.
				SoundManager.insta.PlaySoundLoop (a_Visitors_Step);
				SoundManager.insta.StopSoundLoop_2 ();
				SoundManager.insta.StopSoundLoop_3 ();

			} else if (i_moved_Visitors == 2) {

				// From two walkers up, a loop that is already playing is left alone, so its sound
				// does not restart.
				if (!SoundManager.insta.m_Sound_Loop.isPlaying) {
					SoundManager.insta.PlaySoundLoop (a_Visitors_Step);
				}

				if (!SoundManager.insta.m_Sound_Loop_2.isPlaying) {
					SoundManager.insta.PlaySoundLoop_2 (a_Visitors_Step);
				}

				SoundManager.insta.StopSoundLoop_3 ();


			} else {
				if (!SoundManager.insta.m_Sound_Loop.isPlaying) {
					SoundManager.insta.PlaySoundLoop (a_Visitors_Step);
				}

				if (!SoundManager.insta.m_Sound_Loop_2.isPlaying) {
					SoundManager.insta.PlaySoundLoop_2 (a_Visitors_Step);
				}

				if (!SoundManager.insta.m_Sound_Loop_3.isPlaying) {
					SoundManager.insta.PlaySoundLoop_3 (a_Visitors_Step);
				}
			}
		}//value
	}//Check_Visitors_Steps

	public void VisitorStop(bool value){

		// Passing true means a visitor stopped, which lowers the walking count; passing false
		// means one started walking again.
		i_moved_Visitors += (value) ? -1 : 1;

		Check_Visitors_Steps (false);
	}

}
