/*
 * Runs the bee round around the bear player. After ActivateControl, a repeating timer in
 * LateUpdate spawns pooled bees, alternating between the left and right spawn points. Each spawn
 * shortens the interval until it reaches a floor, and every few spawns a big bee replaces a small
 * one. Bees raise and lower a shared buzz count through Check_Bees_Sounds, and that count drives
 * two looping sound channels. EndTouch stops spawning, sends every bee away, and after a dust
 * effect and a delay opens the final panel with the coins taken.
 */
using UnityEngine;
using System.Collections;

public class Game_2_Manager : Game_Manager 
{
	public g2_Bear_player m_Player;
	public SinRotate[] m_Trees;
	public g2_Bee[] m_BeeSmall;
	public g2_Bee[] m_BeeBig;
	private int i_Bee_Counter;
	private float f_SpawnTime;
	private CTimer t_Spawn = new CTimer();

	public Vector3 v_Bee_Speed = new Vector3(0.25f, 0.5f, 0.01f);
	public Vector3 v_SpawnTime = new Vector3(2f, 4f, 0.05f);

	private int i_BeeBig_Counter;
	public Vector3 v_Big_Time = new Vector3(6f, 4f, 0.05f);
	public Transform[] m_Spawn_Points_Left;
	public Transform[] m_Spawn_Points_Right;
	private int i_Side_counter;
	public float m_Spawn_Offset = 0.2f;
	private bool b_First;
	public AudioClip a_Bee_Fly_sound;
	private int i_Bee_Sounds = 0;


	/// <summary>
	/// Moves each spawn point's x just past the screen anchors (left anchor minus offset, right
	/// anchor plus offset) and keeps its y and z, so bees enter from off-screen. Example: a left
	/// anchor at x -3 with offset 0.2 gives -3.2.
	/// </summary>
	public override void Init()
	{
		base.Init();

		for(int i=0; i<m_Spawn_Points_Left.Length; i++)
		{
			m_Spawn_Points_Left[i].position = new Vector3(
				Scene_Manager.insta.m_AnchorLeft.position.x - m_Spawn_Offset,
				m_Spawn_Points_Left[i].position.y,
				m_Spawn_Points_Left[i].position.z
				);
		}

		for(int i=0; i<m_Spawn_Points_Right.Length; i++)
		{
			m_Spawn_Points_Right[i].position = new Vector3(
				Scene_Manager.insta.m_AnchorRight.position.x + m_Spawn_Offset,
				m_Spawn_Points_Right[i].position.y,
				m_Spawn_Points_Right[i].position.z
				);
		}
	}
	
	
	/// <summary>
	/// Resets the pools and counters for a new round. Check_Bees_Sounds(0) with a zero count stops
	/// both buzz loops.
	/// </summary>
	public override void Init_AtStart()
	{
		base.Init_AtStart();

		for(int i=0; i<m_Trees.Length; i++)
		{
			m_Trees[i].m_enabled = true;
		}

		for(int i=0; i<m_BeeSmall.Length; i++)
		{
			m_BeeSmall[i].Obj.SetActive(false);
		}

		for(int i=0; i<m_BeeBig.Length; i++)
		{
			m_BeeBig[i].Obj.SetActive(false);
		}

		b_First = true;
		i_Bee_Counter = 0;
		i_Bee_Sounds = 0;
		Check_Bees_Sounds(0);

		// Random.value lies in 0..1 and rounds to 0 or 1, so the first bee's side is random.
		i_Side_counter = Mathf.RoundToInt(Random.value);

		// The first big bee comes at spawn number v_Big_Time.x, which is 6 by default.
		i_BeeBig_Counter = (int)v_Big_Time.x;
	}


	public override void ActivateControl()
	{
		m_Player.Initilization();

		// Later intervals start at v_SpawnTime.y (4 s by default), but the first bee comes after
		// only 1 s.
		f_SpawnTime = v_SpawnTime.y;
		t_Spawn.Start(1f);
	}


	/// <summary>
	/// Two seconds after the first spawn, the help finger is placed near the first active small
	/// bee: 0.2 toward screen centre (the opposite sign of its x), 0.2 lower and 1 unit nearer in
	/// z. If no small bee is active, the finger keeps its previous point.
	/// </summary>
	private IEnumerator IHelp()
	{
		yield return new WaitForSeconds(2f);

		for(int i=0; i<m_BeeSmall.Length; i++)
		{
			if(m_BeeSmall[i].Obj.activeSelf){
				m_Help_Fingers[0]._points[0].position = new Vector3(
					m_BeeSmall[i].transf.position.x - Mathf.Sign(m_BeeSmall[i].transf.position.x) * 0.2f,
					m_BeeSmall[i].transf.position.y - 0.2f,
					m_BeeSmall[i].transf.position.z - 1
				);
				break;
			}
		}

		Fingers_Manager.insta.StartFinger(m_Help_Fingers[0]);	
	}


	private void LateUpdate()
	{
		if( t_Spawn.active && t_Spawn.Update(Find.dt) )
		{
			if(b_First)
			{
				StartCoroutine("IHelp");
				b_First = false;
			}

			SpawnBee();

			// The interval drops by v_SpawnTime.z for each spawn while it is above v_SpawnTime.x.
			// With the defaults it goes 4, 3.95, and so on, reaching about 2 after roughly 40
			// spawns.
			if(f_SpawnTime > v_SpawnTime.x){
				f_SpawnTime -= v_SpawnTime.z;
			}
			t_Spawn.Start(f_SpawnTime);
		}
	}


	private void SpawnBee()
	{
		// Each spawn advances the counter even when no pooled bee is free, so a skipped spawn
		// still counts toward speed and the big-bee schedule.
		i_Bee_Counter++;

		if(i_Bee_Counter == i_BeeBig_Counter)
		{
			// Schedules the next big bee a rounded random number of spawns later, drawn between
			// v_Big_Time.y and v_Big_Time.x.
			i_BeeBig_Counter += Mathf.RoundToInt(Random.Range(v_Big_Time.y, v_Big_Time.x));

			for(int i=0; i<m_BeeBig.Length; i++)
			{
				if(!m_BeeBig[i].Obj.activeSelf)
				{
					// Speed grows linearly with the spawn count and is capped at v_Bee_Speed.y.
					// Example: the 10th bee gets 0.25 + 0.01*10 = 0.35, and the cap of 0.5 is
					// reached at the 25th bee.
					m_BeeBig[i].f_Move_Speed = v_Bee_Speed.x + v_Bee_Speed.z * i_Bee_Counter;
					if(m_BeeBig[i].f_Move_Speed > v_Bee_Speed.y){
						m_BeeBig[i].f_Move_Speed = v_Bee_Speed.y;
					}

					m_BeeBig[i].Spawn( Get_Bee_Position() );
					break;
				}
			}
		}
		else
		{
			for(int i=0; i<m_BeeSmall.Length; i++)
			{
				if(!m_BeeSmall[i].Obj.activeSelf)
				{
					m_BeeSmall[i].f_Move_Speed = v_Bee_Speed.x + v_Bee_Speed.z * i_Bee_Counter;
					if(m_BeeSmall[i].f_Move_Speed > v_Bee_Speed.y){
						m_BeeSmall[i].f_Move_Speed = v_Bee_Speed.y;
					}

					m_BeeSmall[i].Spawn( Get_Bee_Position() );
					break;
				}
			}
		}
	}


	/// <summary>
	/// Even counter values pick the left side and odd values the right, so sides alternate. The
	/// index is round(random * (length - 1)), which gives the end points half the chance of the
	/// inner ones: with 3 points, the chances are 0.25, 0.5 and 0.25.
	/// </summary>
	private Vector2 Get_Bee_Position()
	{
		Vector2 pos = m_Spawn_Points_Left[0].position;
		if(i_Side_counter % 2 == 0)
		{
			pos = m_Spawn_Points_Left[ Mathf.RoundToInt(Random.value * (m_Spawn_Points_Left.Length - 1)) ].position;
		}
		else
		{
			pos = m_Spawn_Points_Right[ Mathf.RoundToInt(Random.value * (m_Spawn_Points_Right.Length - 1)) ].position;			
		}
		i_Side_counter++;

		return pos;
	}


	/// <summary>
	/// Takes a delta (+1 or -1 from bees) to the count of buzzing bees. At 0 or below, both loops
	/// stop. At exactly 1, loop 2 starts if neither loop plays, and loop 3 stops if both play.
	/// Above 1, both loops are kept playing.
	/// </summary>
	public void Check_Bees_Sounds(int value)
	{
		i_Bee_Sounds += value;

		if(i_Bee_Sounds <= 0){
			SoundManager.insta.StopSoundLoop_2();
			SoundManager.insta.StopSoundLoop_3();
		}else if(i_Bee_Sounds == 1){
			bool sound2 = SoundManager.insta.m_Sound_Loop_2.isPlaying;
			bool sound3 = SoundManager.insta.m_Sound_Loop_3.isPlaying;

			if(!sound2 && !sound3){
				SoundManager.insta.PlaySoundLoop_2(a_Bee_Fly_sound);
			}else if(sound2 && sound3){
				SoundManager.insta.StopSoundLoop_3();
			}
		}else if(i_Bee_Sounds > 1){
			if(!SoundManager.insta.m_Sound_Loop_2.isPlaying){
				SoundManager.insta.PlaySoundLoop_2(a_Bee_Fly_sound);
			}
			if(!SoundManager.insta.m_Sound_Loop_3.isPlaying){
				SoundManager.insta.PlaySoundLoop_3(a_Bee_Fly_sound);
			}
		}
	}


	/// <summary>
	/// Stops the spawn timer first so no new bee appears, then sends every bee away, including
	/// inactive ones.
	/// </summary>
	public override void EndTouch()
	{
		t_Spawn.Stop();

		for(int i=0; i<m_BeeSmall.Length; i++)
		{
			m_BeeSmall[i].GetAway();
		}

		for(int i=0; i<m_BeeBig.Length; i++)
		{
			m_BeeBig[i].GetAway();
		}

		UI_Manager.insta.but_BackToMenu.GetAway();
		StartCoroutine("IDelayedFinish");
	}


	/// <summary>
	/// Blocks the control collider during the ending. After 0.25 s the player vanishes in dust, and
	/// 1.5 s later any touch finger is hidden and the final panel opens with the coins taken and
	/// m_JobCounter.
	/// </summary>
	private IEnumerator IDelayedFinish()
	{
		Scene_Manager.insta.BlockControlCollider(true);
		yield return new WaitForSeconds(0.25f);

		Scene_Manager.insta.Animal_Dust_Hide(m_Player.transf.position, new Vector3(0f, 0.25f, -0.2f), m_Player.Obj, new Vector3(0.7f, 0.9f, 0.2f));

		yield return new WaitForSeconds(1.5f);

		if(Fingers_Manager.insta.m_Finger_Touch.Obj.activeSelf){
			Fingers_Manager.insta.m_Finger_Touch.Obj.SetActive(false);
		}
		Final_Panel_Manger.insta.StartPanel(this, m_Player.i_Coin_taken, true, m_JobCounter, 1, false, 0);
	}


	/// <summary>
	/// Only "falldown_panel" is handled: false exits through FinishGame, and true restarts by
	/// switching the scene from this object to itself.
	/// </summary>
	public override void Complite(string _string, bool _value)
	{
		if(_string == "falldown_panel"){
			if(!_value){//exit
				FinishGame();
			}else{//restart
				Scene_Manager.insta.SwitchScene(gameObject, gameObject);
			}
		}
	}


	public override void FinishGame()
	{
		base.FinishGame();
		StartCoroutine(IFinishGame());
	}


    /// <summary>
    /// Waits time_finish seconds before leaving through BackButton.
    /// </summary>
    private IEnumerator IFinishGame()
	{
		yield return new WaitForSeconds(time_finish);

		BackButton();
	}
	
	
	/// <summary>
	/// Removes the player from input before the base back handling runs.
	/// </summary>
	public override void BackButton()
	{
		InputClass.insta.RemoveController(m_Player);
		UI_Manager.insta.but_BackToMenu.GetAway();
		base.BackButton();
	}
}
