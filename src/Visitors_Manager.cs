/*
 * Runs the visitor bus as a timed state machine and spawns the visitors it brings. StartBus
 * restores a saved bus state from Global into t_Bus. After that, LateUpdate moves e_bus_state on
 * each time the timer ends, drives the bus between three points tied to the screen anchors, and
 * fills the progress bar. Reaching the unload point starts ISpawnVisitors, which activates free
 * visitors on node routes, pays coins and restarts the timer. i_moved_Visitors counts walking
 * visitors and decides how many step-sound loops play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Visitors_Manager : Game_Manager {

	public static	Visitors_Manager insta;

	public Visitors_Nodes	m_Node_Manager;
	[Space]
	public float f_Bus_First_Arrival_Delay = .5f; 
	public float f_Bus_Arrival_Delay = 90f; 
	public float f_Bus_Move	= 1.5f;
	public float f_Bus_Return	= 90f; 

	public CTimer	t_Bus = new CTimer();
	[Space]
	public Transform m_Bus_Icon_Transf;
	public map_Bus m_Bus;
	public AudioClip a_Bus_MoveOn;
	public AudioClip a_Bus_MoveOff;
	public enum EBus { first_run, run_to_zoo, move1, unloads, move2, return_from_zoo }
	public EBus	e_bus_state = EBus.first_run;
	public Transform m_Bus_Point_start;
	public Transform m_Bus_Point_unloads;
	public Transform m_Bus_Point_end;
	public map_Bus_Progress_Bar	m_Bus_Progress_Bar;
	[Space]
	public map_Visitor[] m_Visitors;
	public AudioClip a_Visitors_Step;

	float f_time_to_go_exit = .5f;

	bool b_call_to_visitors_go_exit;
	List<map_Visitor>	m_free_visitors = new List<map_Visitor>();
	List<map_Visitor>	m_active_visitors = new List<map_Visitor>();
	List<int>	m_near_visitor_numbers = new List<int>();
	public float f_visitor_delay = .25f;
	public Vector2 f_Move_Speed = new Vector2(.075f, .025f);
	int i_moved_Visitors;

	public override void	Init() {
		base.Init();

		m_Bus_Progress_Bar.Init_AtStart();

		insta = this;

		gameObject.SetActive(true);

		// The bus enters 0.25 beyond the right anchor and leaves 0.25 beyond the left one, so its
		// path grows with screen width.
		m_Bus_Point_start.position = new Vector3(Scene_Manager.insta.m_AnchorRight.position.x + .25f, m_Bus_Point_start.position.y, m_Bus_Point_start.position.z);
		m_Bus_Point_end.position = new Vector3(Scene_Manager.insta.m_AnchorLeft.position.x - .25f, m_Bus_Point_end.position.y, m_Bus_Point_end.position.z);

		float _base = 1.77875f;
		float _curr = (float)Screen.width / (float)Screen.height;
		// Divides by _base / _curr, which multiplies the move time by _curr / _base. On a
		// 2160x1080 screen (ratio 2.0), the default 1.5 s becomes about 1.69 s, so the longer
		// anchored path gets more time.
		f_Bus_Move /= _base / _curr;

		for (int a = 0; a < m_Visitors.Length; a++) 
			m_Visitors[a].Obj.SetActive(false);

		i_moved_Visitors = 0;
	}

	public override void	Init_AtStart() {
		base.Init_AtStart();
		
		// The timer stays stopped until StartBus runs. A Global.g_Bus_state other than 0, 1 or 4
		// leaves it that way.
		t_Bus.Stop();
		m_Bus.Obj.SetActive(false);
	}

	public void	StartBus() {
		if (Global.g_Bus_state == 0) {
			// A fresh start shows a full bar and arrives after the short first delay instead of
			// f_Bus_Arrival_Delay.
			m_Bus_Progress_Bar.UpdateBar(1f);
			e_bus_state = EBus.first_run;
			t_Bus.Start(f_Bus_First_Arrival_Delay);

			if (Scene_Manager.insta.m_current_manager == Scene_Manager.insta.m_ChooseSelect_manager)
				SoundManager.insta.PlaySound(a_Bus_MoveOn);
		}
		else if	(Global.g_Bus_state == 1)	{	// готов собраться и выехать в зоо
			t_Bus.StartContinue(f_Bus_Arrival_Delay, Global.g_Bus_time);
			m_Bus_Progress_Bar.UpdateBar(t_Bus.w);
			e_bus_state = EBus.run_to_zoo;
		}
		else if	(Global.g_Bus_state == 4)	{	// возвращается из зоопарка
			t_Bus.StartContinue(f_Bus_Return, Global.g_Bus_time);
			// The bar runs down from 1 while the bus is away and fills up again in run_to_zoo.
			m_Bus_Progress_Bar.UpdateBar(1f - t_Bus.w);
			e_bus_state = EBus.return_from_zoo;
		}
	}

	void	LateUpdate() {
		float _dt = Find.dt;

		if (t_Bus.active) {
			if (t_Bus.Update(_dt)) {
				// The cycle is first_run or run_to_zoo, then move1 (drive in to the unload point),
				// unloads, move2 (drive out to the end point), return_from_zoo and back to
				// run_to_zoo. Every case except move1 restarts t_Bus itself.
				switch	(e_bus_state) {
					case EBus.first_run:	
						e_bus_state = EBus.move1;

						m_Bus.StartMove(m_Bus_Point_start.position);
						t_Bus.Start(f_Bus_Move);
						break;
					case EBus.run_to_zoo:	
						e_bus_state = EBus.move1;

						m_Bus.StartMove(m_Bus_Point_start.position);
						t_Bus.Start(f_Bus_Move);

						if (Scene_Manager.insta.m_current_manager == Scene_Manager.insta.m_ChooseSelect_manager && Scene_Manager.insta.m_fader.m_active)
							SoundManager.insta.PlaySound(a_Bus_MoveOn);
						break;
					case EBus.move1:	
						e_bus_state = EBus.unloads;

						m_Bus.StopMove();
						// No timer restart here. ISpawnVisitors restarts t_Bus after paying coins,
						// or after 1 s when no visitor is free.
						StartCoroutine(ISpawnVisitors());
						break;
					case EBus.unloads:	
						e_bus_state = EBus.move2;

						m_Bus.StartMove(m_Bus_Point_unloads.position);
						t_Bus.Start(f_Bus_Move);

						if (Scene_Manager.insta.m_current_manager == Scene_Manager.insta.m_ChooseSelect_manager && Scene_Manager.insta.m_fader.m_active)
							SoundManager.insta.PlaySound(a_Bus_MoveOff);
						break;
					case EBus.move2:	
						e_bus_state = EBus.return_from_zoo;
						m_Bus.Disable();
						t_Bus.Start(f_Bus_Return);
						break;
					case EBus.return_from_zoo:	
						e_bus_state = EBus.run_to_zoo;
						// Re-arms the one-time exit call for the next wait.
						b_call_to_visitors_go_exit = false;
						t_Bus.Start(f_Bus_Arrival_Delay);
						break;
				}
			}
			else {
				switch	(e_bus_state) {
					case EBus.move1:	
						// t_Bus.w is used as the 0..1 fraction of the current leg.
						m_Bus.transf.position = Vector3.Lerp(m_Bus_Point_start.position, m_Bus_Point_unloads.position, t_Bus.w);
						break;
					case EBus.move2:
						m_Bus.transf.position = Vector3.Lerp(m_Bus_Point_unloads.position, m_Bus_Point_end.position, t_Bus.w);
						break;
					case EBus.run_to_zoo:
						m_Bus_Progress_Bar.UpdateBar(t_Bus.w);

						// With f_time_to_go_exit at 0.5, every active visitor is flagged to head
						// for the exit once the wait is half over. The flag makes sure this
						// happens only once per wait.
						if (!b_call_to_visitors_go_exit && t_Bus.w >= f_time_to_go_exit) {
							b_call_to_visitors_go_exit = true;
							CurrentVisitors_Go_Exit();
						}
						break;
					case EBus.return_from_zoo:	
						m_Bus_Progress_Bar.UpdateBar(1f - t_Bus.w);
						break;			
				}
			}
		}

		// Visitors keep walking every frame whether or not the bus timer is running.
		for (int a = 0; a < m_Visitors.Length; a++) 
			if (m_Visitors[a].Obj.activeSelf)
				m_Visitors[a].UpdatePos(_dt);
	}

	IEnumerator	ISpawnVisitors() {
		m_free_visitors.Clear();
		m_active_visitors.Clear();

		for (int a = 0; a < m_Visitors.Length; a++) {
			if (!m_Visitors[a].Obj.activeSelf)
				m_free_visitors.Add(m_Visitors[a]);
			else
				m_active_visitors.Add(m_Visitors[a]);
		}
		if (m_free_visitors.Count > 0) {
			int _rndNode = 0;
			// The number of new visitors is capped by both the free visitors and
			// Animals_Manager.insta.g_AnimalsComplited. With a count of 0, nothing spawns, but the
			// payment below still runs with g_Visitor_Pay * 0.
			int _pers_count = Mathf.Min(m_free_visitors.Count, Animals_Manager.insta.g_AnimalsComplited);
			int _i_offset = 0;

			for (int a = 0; a < _pers_count; a++) {
				int _rndPers = Mathf.RoundToInt(Random.value * (m_free_visitors.Count - 1));
				bool _visible = Scene_Manager.insta.m_Choose_Section.activeSelf && !Scene_Manager.insta.m_fader.m_active || Scene_Manager.insta.m_Choose_Section.activeSelf && Scene_Manager.insta.m_fader.m_active && Scene_Manager.insta.m_new_Scene == Scene_Manager.insta.m_Choose_Section;
					
				// Later spawns are slower. With the default (0.075, 0.025), the first three get
				// 0.075, 0.05 and 0.025.
				m_free_visitors[_rndPers].f_Move_Speed = f_Move_Speed.x - (f_Move_Speed.y * a);

				Vector3 _newOffset;
				bool _check;

				// Tries z offsets 0, -0.15, -0.3 and so on, and takes the first one no active
				// visitor uses. _i_offset is not reset between spawns, so new visitors also get
				// distinct offsets. For example, with active offsets 0 and -0.3, the spawns get
				// -0.15 and then -0.45.
				do {
					_newOffset = new Vector3(0f, 0f, -.15f * _i_offset);
					_check = true;

					for (int b = 0; b < m_active_visitors.Count; b++) {
						if (m_active_visitors[b].m_Offset == _newOffset) {
							_check = false;
							break;
						}	
					}

					_i_offset++;
				} while (!_check);
				
				m_free_visitors[_rndPers].m_Offset = _newOffset;

				// Counts the new visitor as moving before it starts its route.
				VisitorStop(false);
				m_free_visitors[_rndPers].Spawn(m_Node_Manager.m_Nodes[_rndNode]._first_points, m_Node_Manager.m_Nodes[_rndNode]._points, _visible);
				m_free_visitors.RemoveAt(_rndPers);

				// Routes are handed out in turn, so spawn a uses node a modulo the node count.
				_rndNode++;
				if (_rndNode >= m_Node_Manager.m_Nodes.Length)
					_rndNode = 0;
				
				yield return new WaitForSeconds(f_visitor_delay);
			}

			bool _fader = Scene_Manager.insta.m_fader.m_active;
			float _t = Scene_Manager.insta.m_fader.t;
			float _coin_delay = .2f;
			float _delay = 1f;
			int _coins = 0;

			// Pays in full view from the bus when the bus scene is current and no fade has passed
			// 0.25. Otherwise it pays toward the bus icon if that is visible, or silently with a
			// single coin. The amount is always g_Visitor_Pay * _pers_count.
			if (Scene_Manager.insta.m_current_manager == Scene_Manager.insta.m_ChooseSelect_manager && (!_fader || (_fader && _t <= .25f))) {
				_coins = _pers_count;
				Coin_Manager.insta.StartCoins(true, true, m_Bus.transf, _coins, Global.g_Visitor_Pay * _pers_count, _coin_delay, null, null, ESound.s_Coin_Pay);
			}
			else if	(m_Bus_Icon_Transf.gameObject.activeInHierarchy && UI_Manager.insta.m_Bus_Progressor.OnScreen() && (!_fader || (_fader && _t <= .25f))) {
				// _pers_count / 2 is integer division before rounding, so 5 visitors give 2 coins.
				// The result is clamped to at least 1 and at most 6 or 3.
				if (Scene_Manager.insta.m_current_manager == Scene_Manager.insta.m_ChooseAnimal_manager || Scene_Manager.insta.m_current_manager == Scene_Manager.insta.m_ChooseSelect_manager)
					_coins = Mathf.Min(6, Mathf.Max(1, Mathf.RoundToInt(_pers_count / 2)));
				else
					_coins = Mathf.Min(3, Mathf.Max(1, Mathf.RoundToInt(_pers_count / 2)));
				Coin_Manager.insta.StartCoins(true, true, m_Bus_Icon_Transf, _coins, Global.g_Visitor_Pay * _pers_count, _coin_delay, null, null, ESound.s_Coin_Pay);
			}
			else {
				_coins = 1;
				Coin_Manager.insta.StartCoins(false, true, m_Bus_Icon_Transf, _coins, Global.g_Visitor_Pay * _pers_count, _coin_delay, null, null, ESound.s_None);
			}
			// The unload pause is 1 s plus 0.2 s per coin, so 5 coins give 2 s. When this timer
			// ends, the bus moves on to move2.
			_delay += _coins * _coin_delay;			

			t_Bus.Start(_delay);
		}
		else
			t_Bus.Start(1f);
	}

	public void	VisitorsBodyHide(bool value) {
		// Recounts moving visitors from their idle state instead of trusting the running total
		// kept by VisitorStop.
		i_moved_Visitors = 0;

		for (int a = 0; a < m_Visitors.Length; a++) 
			if (m_Visitors[a].Obj.activeSelf) {
				m_Visitors[a].m_Body_Obj.SetActive(!value);
				m_Visitors[a].ChangeDirection();

				if (m_Visitors[a].e_idle_state != map_Visitor.EIdle.stay)
					i_moved_Visitors++;
			}

		m_Bus.m_Body.SetActive(!value);

		Check_Visitors_Steps(value);
	}

	/// <summary>
	/// Plays one step loop per moving visitor, up to three channels. Hiding everything, or having
	/// no walkers, stops all three. With two or more walkers, only channels that are not already
	/// playing are started.
	/// </summary>
	void	Check_Visitors_Steps(bool value) {
		if (value) {
			SoundManager.insta.StopSoundLoop();
			SoundManager.insta.StopSoundLoop_2();
			SoundManager.insta.StopSoundLoop_3();
		}
		else if	(i_moved_Visitors == 0) {
			SoundManager.insta.StopSoundLoop();
			SoundManager.insta.StopSoundLoop_2();
			SoundManager.insta.StopSoundLoop_3();
		}
		else if	(i_moved_Visitors == 1) {
			SoundManager.insta.PlaySoundLoop(a_Visitors_Step);
			SoundManager.insta.StopSoundLoop_2();
			SoundManager.insta.StopSoundLoop_3();
		}
		else if	(i_moved_Visitors == 2) {
			if (!SoundManager.insta.m_Sound_Loop.isPlaying)
				SoundManager.insta.PlaySoundLoop(a_Visitors_Step);
			if (!SoundManager.insta.m_Sound_Loop_2.isPlaying)
				SoundManager.insta.PlaySoundLoop_2(a_Visitors_Step);
			SoundManager.insta.StopSoundLoop_3();
		}
		else {
			if (!SoundManager.insta.m_Sound_Loop.isPlaying)
				SoundManager.insta.PlaySoundLoop(a_Visitors_Step);
			
			if (!SoundManager.insta.m_Sound_Loop_2.isPlaying)
				SoundManager.insta.PlaySoundLoop_2(a_Visitors_Step);
			
			if (!SoundManager.insta.m_Sound_Loop_3.isPlaying)
				SoundManager.insta.PlaySoundLoop_3(a_Visitors_Step);
		}
	}

	public void	VisitorStop(bool value) {
		// true means a visitor has stopped, so the count goes down; false means one has started
		// walking. Sounds are refreshed here only under the condition below.
		i_moved_Visitors += value ? -1 : 1;

		if (Scene_Manager.insta.m_current_manager == Scene_Manager.insta.m_ChooseSelect_manager && Scene_Manager.insta.m_fader.m_active) 
			Check_Visitors_Steps(false);
	}

	void	CurrentVisitors_Go_Exit() {
		for (int b = 0; b < m_Visitors.Length; b++) 
			if (m_Visitors[b].Obj.activeSelf) 
				m_Visitors[b].b_GoTo_Exit = true;
	}

	/// <summary>
	/// Matches a visitor when its last point or its current target point is any of _points. The
	/// returned list is one shared field that is cleared on each call, so callers must read it
	/// before the next call. The list holds i_visitor_number values, not array indices.
	/// </summary>
	public List<int>	GetVisitorsNearPoints(Transform[] _points) {	// ищем по точкам, и возвращаем индексы найденых посетителей
		m_near_visitor_numbers.Clear();

		for (int a = 0; a < m_Visitors.Length; a++) {
			if (m_Visitors[a].Obj.activeSelf) {
				bool _find = false;

				for (int c = 0; c < _points.Length; c++) {
					if (m_Visitors[a].m_Last_Point == _points[c] || m_Visitors[a].m_Move_Points[m_Visitors[a].i_movepoint_counter] == _points[c]) {
						_find = true;
						break;
					}
				}

				if (_find)
					m_near_visitor_numbers.Add(m_Visitors[a].i_visitor_number);
			}
		}
		return m_near_visitor_numbers;
	}
}
