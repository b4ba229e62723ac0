/*
 * Spawns obstacles ahead of the scrolling road. Whenever the road's X reaches f_Target_X,
 * RespVetka takes a branch from the up or down pool, places it past the right anchor and parents
 * it to the road so it scrolls along. The target then moves further left by a random gap, and that
 * gap shrinks as a multiplier falls. Every so many branches a bird takes the branch's place, and
 * every few spawns a coin is added. Init_AtStart resets everything and places the first branch;
 * StartGeneration turns on the per-frame checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game_1_Obstacle_Manager : GameObj_Base {

	public g1_Gepard m_Gepard;

	public Transform m_Road_transf;
	public g1_Vetka[] m_Vetki_Up;
	public g1_Vetka[] m_Vetki_Down;

	/// <summary>
	/// Road X at which the next spawn happens. The road moves left, so this value keeps decreasing.
	/// </summary>
	private float f_Target_X;

	public Vector2 v_NewVetka_Offset_X = new Vector2(2f, 3f);
	public float f_RespVetkaMult = 1f;
	/// <summary>
	/// x is subtracted from the multiplier once per frame, not scaled by time, and y is the floor
	/// it stops at.
	/// </summary>
	public Vector2 v_RespVetkaMultDecrise = new Vector2(0.001f, 0.5f);
	private bool b_Top_Resp = true;
	private int i_FirstResp = 2;
	private float f_X_offset = -1f;

	public g1_Coin[] m_Coins;
	private int i_coin_counter;
	public Vector2 v_coin_counter_range = new Vector2(3f, 5f);
	private int i_coin_max = 4;

	public g1_Bird[] m_Birds;
	private List<g1_Bird> m_birds_temp = new List<g1_Bird>();
	private int i_vetka_count;
	private int i_vetka_max_count;
	public Vector2 v_birds_count_range = new Vector2(5f, 10f);

	public override void Init () {
		base.Init ();
	}

	public override void Init_AtStart () {
		// The first target is one unit left of the road's current X.
		f_Target_X = m_Road_transf.position.x + f_X_offset;

		for (int i = 0; i < m_Vetki_Up.Length; ++i) {
			m_Vetki_Up [i].Obj.SetActive (false);
			m_Vetki_Up[i].m_Rotator.Stop();
		}

		for (int i = 0; i < m_Vetki_Down.Length; ++i) {
			m_Vetki_Down[i].Obj.SetActive (false);
			m_Vetki_Down[i].m_Rotator.Stop();
		}

		for (int i = 0; i < m_Birds.Length; ++i) {
			m_Birds[i].Stop ();
			m_Birds[i].Obj.SetActive (false);
		}

		for (int i = 0; i < m_Coins.Length; ++i) {
			m_Coins[i].Obj.SetActive (false);
		}
		i_coin_counter = 0;
		i_coin_max = Mathf.RoundToInt (Random.Range (v_coin_counter_range.x, v_coin_counter_range.y));

		m_enabled = false;
		i_FirstResp = 2;
		// Each RespVetka call flips b_Top_Resp exactly once, so starting from false the branches
		// alternate up, down, up, and so on.
		b_Top_Resp = false;

		i_vetka_count = 0;
		i_vetka_max_count = Mathf.RoundToInt (Random.Range (v_birds_count_range.x, v_birds_count_range.y));
		f_RespVetkaMult = 1f;

		RespVetka ();
	}
		
	public void StartGeneration(){
		m_enabled = true;
	}

	private void LateUpdate () {
		if (!m_enabled) {
			return;
		}

		// Example: at 0.001 per frame, going from 1 to 0.5 takes 500 frames.
		if (f_RespVetkaMult > v_RespVetkaMultDecrise.y) {
			f_RespVetkaMult -= v_RespVetkaMultDecrise.x;
		}

		// At most one spawn per frame, even if the road has passed the target by more than one
		// gap.
		if (m_Road_transf.position.x <= f_Target_X) {
			RespVetka ();
		}
	}

	private void RespVetka () {
		if (i_FirstResp == 0) {
			b_Top_Resp = !b_Top_Resp;
		}

		if (i_FirstResp > 0) {
			i_FirstResp--;
			b_Top_Resp = !b_Top_Resp;
		}

		// Example: a random value of 2.5 and a multiplier of 0.8 give a gap of 2.0, so a target of
		// -1 moves to -3.
		float _random_new_X = Random.Range(v_NewVetka_Offset_X.x, v_NewVetka_Offset_X.y) * f_RespVetkaMult;
		f_Target_X -= _random_new_X;

		//random vetok
		i_vetka_count++;
		if (b_Top_Resp) {
			// Example: with a maximum of 7, spawns 1 through 7 are branches and the 8th calls
			// SpawnBird, which resets the count. If the pool has no inactive branch, that spawn
			// places nothing.
			if (i_vetka_count <= i_vetka_max_count) {
				for (int i = 0; i < m_Vetki_Up.Length; ++i) {
					if (!m_Vetki_Up [i].Obj.activeSelf) {
						m_Vetki_Up [i].transf.position = new Vector3 (Scene_Manager.insta.m_AnchorRight.position.x + 0.4f, m_Vetki_Up [i].transf.position.y, m_Vetki_Up [i].transf.position.z);
						// SetParent keeps the world position, so the branch appears at the anchor
						// and then moves with the road.
						m_Vetki_Up [i].transf.SetParent (m_Road_transf);
						m_Vetki_Up [i].Obj.SetActive (true);
						break;
					}
				}
			} else {
				SpawnBird(true);
			}
		} else {
			if (i_vetka_count <= i_vetka_max_count) {
				for (int i = 0; i < m_Vetki_Down.Length; ++i) {
					if (!m_Vetki_Down [i].Obj.activeSelf) {
						m_Vetki_Down [i].transf.position = new Vector3 (Scene_Manager.insta.m_AnchorRight.position.x + 0.4f, m_Vetki_Down [i].transf.position.y, m_Vetki_Down [i].transf.position.z);
						m_Vetki_Down [i].transf.SetParent (m_Road_transf);
						m_Vetki_Down [i].Obj.SetActive (true);
						break;
					}
				}
			} else {
				SpawnBird(false);
			}
		}

		//random caina
		i_coin_counter++;
		// A coin comes every i_coin_max spawns, and that count is re-rolled from the range (3 to 5
		// by default) after each coin.
		if (i_coin_counter >= i_coin_max) {
			i_coin_counter = 0;
			i_coin_max = Mathf.RoundToInt (Random.Range (v_coin_counter_range.x, v_coin_counter_range.y));

			for (int i = 0; i < m_Coins.Length; ++i) {
				if (!m_Coins[i].Obj.activeSelf) {
					// Picks one of the runner's two offsets, x or y, with equal odds, as the
					// coin's height.
					float _coin_Y = Random.value > 0.5f ? m_Gepard.m_Offset.x : m_Gepard.m_Offset.y;
					// Half the current gap is added, so the coin sits roughly midway between this
					// obstacle and the next one.
					m_Coins [i].transf.position = new Vector3 (Scene_Manager.insta.m_AnchorRight.position.x + 0.3f + _random_new_X/2f, _coin_Y, m_Coins [i].transf.position.z);
					m_Coins [i].Spawn ();
					m_Coins [i].transf.SetParent (m_Road_transf);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Resets the branch count and rolls a new maximum even when no bird is free. It then picks at
	/// random among the inactive birds.
	/// </summary>
	private void SpawnBird (bool _up){
		i_vetka_count = 0;
		i_vetka_max_count = Mathf.RoundToInt (Random.Range (v_birds_count_range.x, v_birds_count_range.y));
		m_birds_temp.Clear ();

		for (int i = 0; i < m_Birds.Length; ++i) {
			if (!m_Birds [i].Obj.activeSelf) {
				m_birds_temp.Add (m_Birds [i]);
			}
		}

		if (m_birds_temp.Count > 0) {
			// With rounding, the end indices come up less often. Example: with 3 birds, index 0
			// needs a value below 0.25, index 1 a value from 0.25 to 0.75, and index 2 anything
			// higher.
			int _bird_index = Mathf.RoundToInt (Random.value * (m_birds_temp.Count - 1));
			float _bird_height_mult = 4f;
			// Height is the Y of the first up or down branch times 4. Spawn receives that height
			// and the opposite side's height.
			m_birds_temp[_bird_index].transf.position = new Vector3 (Scene_Manager.insta.m_AnchorRight.position.x + 0.4f, _up ? m_Vetki_Up[0].transf.position.y * _bird_height_mult : m_Vetki_Down[0].transf.position.y * _bird_height_mult, m_birds_temp[_bird_index].transf.position.z);
			m_birds_temp[_bird_index].transf.SetParent (m_Road_transf);
			m_birds_temp[_bird_index].Spawn (new Vector2(_up ? m_Vetki_Up[0].transf.position.y * _bird_height_mult : m_Vetki_Down[0].transf.position.y * _bird_height_mult,
				!_up ? m_Vetki_Up[0].transf.position.y * _bird_height_mult : m_Vetki_Down[0].transf.position.y * _bird_height_mult));
		}
	}
}
