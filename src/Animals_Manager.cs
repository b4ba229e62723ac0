/*
 * Keeps each animal's purchase flag and its three need levels in PlayerPrefs, one string per
 * animal under a key built from the animal's index, and pushes them into the paired selector and
 * map object at that index. LoadAnimalsProgress rebuilds the scene from storage and seeds missing
 * entries. SaveAnimalsProgress writes the selectors' live values back, along with the bus state
 * and timer, and it also runs whenever the application pauses. PurchaseAnimal stores a new animal
 * at full needs straight away. LateUpdate ticks only the purchased selectors each frame.
 */
using UnityEngine;

public class Animals_Manager : GameObj_Base {

	public static Animals_Manager insta;

	public scr_Animal_Selector[] m_Animals_Selectors;
	public GameObject[] m_Animals_On_Map;

	/// <summary>
	/// Count of animals currently on the map; LoadAnimalsProgress resets it to 0 and recounts, and
	/// PurchaseAnimal raises it by one.
	/// </summary>
	public int g_AnimalsComplited = 1;

	private string str_Animal = "animal_";

	public override void Init ()
	{
		base.Init ();

		insta = this;

		for (int i = 0; i < m_Animals_Selectors.Length; i++) {

			// Every selector starts unpurchased until LoadAnimalsProgress or PurchaseAnimal
			// initializes it.
			m_Animals_Selectors [i].b_Purchased = false;
		}
	}

	public void LoadAnimalsProgress() {

		print ("ANIMAL_LOAD");

		string _load = string.Empty;

		bool _onMap = false;

		float _food = 99.0f;
		float _clean = 99.0f;
		float _remont = 99.0f;

		int _first_animal = -1;

		g_AnimalsComplited = 0;

		// The one-time first-animal flag is cleared here, so the random pick happens at most once
		// per Global session state.
		if (Global.g_First_Animal) {

			Global.g_First_Animal = false;

			// Gives an index from 0 to Length-1; for example, with 5 animals, Random.value 0.6
			// gives round(2.4) = 2. When the flag is off it stays -1, which matches no index.
			_first_animal = Mathf.RoundToInt (Random.value * (m_Animals_On_Map.Length - 1));
		}

		for (int i = 0; i < m_Animals_Selectors.Length; i++) {

			string _key = str_Animal + i.ToString ();

			// A missing key is seeded: the randomly picked first animal is placed on the map,
			// every other one is not, and both start with full needs.
			if (!PlayerPrefs.HasKey (_key)) {

				if (i == _first_animal) {

					PlayerPrefs.SetString (_key, "y999999");

					_onMap = true;

				} else {

					PlayerPrefs.SetString (_key, "n999999");

					_onMap = false;
				}

				_food = 99.0f;
				_clean = 99.0f;
				_remont = 99.0f;


			} else {

				// The stored string is expected to hold at least 7 characters: an on-map flag
				// followed by three two-digit levels.
				_load = PlayerPrefs.GetString (_key);

				_onMap = _load[0] == 'y';

				// For example, "y075099" gives food 0*10+7 = 7, clean 50 and repair 99. Any
				// non-digit character reads as 0.
				_food = Mathf.Clamp ((float)(CharToInt (_load [1]) * 10 + CharToInt (_load [2])), 0.0f, 99.0f);

				_clean = Mathf.Clamp ((float)(CharToInt (_load [3]) * 10 + CharToInt (_load [4])), 0.0f, 99.0f);

				_remont = Mathf.Clamp ((float)(CharToInt (_load [5]) * 10 + CharToInt (_load [6])), 0.0f, 99.0f);
			}

			g_AnimalsComplited += (_onMap) ? 1 : 0;

			m_Animals_On_Map [i].SetActive (_onMap);

			m_Animals_Selectors [i].Initialization (_onMap, _food, _clean, _remont);
		}

		Global.g_Bus_state = PlayerPrefs.GetInt (Global.str_Bus_state);
		Global.g_Bus_time = PlayerPrefs.GetFloat (Global.str_Bus_time);
	}

	public void SaveAnimalsProgress() {

		print ("ANIMAL_Save");

		for (int i = 0; i < m_Animals_Selectors.Length; i++) {

			string _key = str_Animal + i.ToString ();

			string _save = string.Empty;

			// Writes the same layout that the load reads: 'y' or 'n', then food, cleaning and
			// repair, each clamped to 0..99, rounded and zero-padded to two digits.
			_save += m_Animals_Selectors[i].b_Purchased ? "y" : "n";

			int _num = Mathf.RoundToInt (Mathf.Clamp (m_Animals_Selectors [i].m_Need_Food.f_Value, 0, 99));
			string _num_result = System.Convert.ToString (_num);

			// The padding keeps each level exactly two characters wide, so 7 is stored as "07" and
			// the load's fixed character positions stay valid.
			if (_num < 10) {
				_num_result = "0" + _num_result;
			}


			_num = Mathf.RoundToInt (Mathf.Clamp (m_Animals_Selectors [i].m_Need_Clear.f_Value, 0, 99));
			string _num_result_2 = System.Convert.ToString (_num);

			if (_num < 10) {
				_num_result_2 = "0" + _num_result_2;
			}


			_num = Mathf.RoundToInt (Mathf.Clamp (m_Animals_Selectors [i].m_Need_Remont.f_Value, 0, 99));
			string _num_result_3 = System.Convert.ToString (_num);

			if (_num < 10) {
				_num_result_3 = "0" + _num_result_3;
			}

			_save += _num_result;
			_save += _num_result_2;
			_save += _num_result_3;

			PlayerPrefs.SetString (_key, _save);
		}

		// Only first_run and run_to_zoo keep distinct codes (0 and 1); the four later trip states
		// all store 4. Any state not listed leaves the stored value unchanged.
		if (Visitors_Manager.insta.e_bus_state == Visitors_Manager.EBus.first_run) {
			PlayerPrefs.SetInt (Global.str_Bus_state, 0);
		} else if (Visitors_Manager.insta.e_bus_state == Visitors_Manager.EBus.run_to_zoo) {
			PlayerPrefs.SetInt (Global.str_Bus_state, 1);
		} else if (Visitors_Manager.insta.e_bus_state == Visitors_Manager.EBus.move1) {
			PlayerPrefs.SetInt (Global.str_Bus_state, 4);
		} else if (Visitors_Manager.insta.e_bus_state == Visitors_Manager.EBus.unloads) {
			PlayerPrefs.SetInt (Global.str_Bus_state, 4);
		} else if (Visitors_Manager.insta.e_bus_state == Visitors_Manager.EBus.move2) {
			PlayerPrefs.SetInt (Global.str_Bus_state, 4);
		} else if (Visitors_Manager.insta.e_bus_state == Visitors_Manager.EBus.return_from_zoo) {
			PlayerPrefs.SetInt (Global.str_Bus_state, 4);
		}

		PlayerPrefs.SetFloat (Global.str_Bus_time, Visitors_Manager.insta.t_Bus.w);
	}

	public void PurchaseAnimal(scr_Animal_Selector _anim) {

		// The loop does not break, so every entry equal to the given selector is marked as
		// purchased.
		for (int i = 0; i < m_Animals_Selectors.Length; i++) {
			
			if (m_Animals_Selectors[i] == _anim) {

				string _key = str_Animal + i.ToString ();

				// The new animal is saved at once, on the map with full needs, instead of waiting
				// for the next save.
				PlayerPrefs.SetString (_key, "y999999");

				g_AnimalsComplited++;
			
				m_Animals_On_Map [i].SetActive (true);

				m_Animals_Selectors [i].Initialization (true, 99.0f, 99.0f, 99.0f);

			}
		}
	}

	private void OnApplicationPause(bool _pause) {

		// Saving on pause keeps progress when the app is suspended, since no other save call
		// appears in this class.
		if (_pause) {
			SaveAnimalsProgress ();
		}
	}

	private void LateUpdate() {

		float _dt = Find.dt;

		for (int i = 0; i < m_Animals_Selectors.Length; i++) {

			if (m_Animals_Selectors [i].b_Purchased) {

				m_Animals_Selectors [i].UpdateMe (_dt);
			}
		}
	}

	private int CharToInt(char _value) {

		int _result = 0;

		if (_value == '0') {
			_result = 0;
		}
		if (_value == '1') {
			_result = 1;
		}
		if (_value == '2') {
			_result = 2;
		}
		if (_value == '3') {
			_result = 3;
		}
		if (_value == '4') {
			_result = 4;
		}
		if (_value == '5') {
			_result = 5;
		}
		if (_value == '6') {
			_result = 6;
		}
		if (_value == '7') {
			_result = 7;
		}
		if (_value == '8') {
			_result = 8;
		}
		if (_value == '9') {
			_result = 9;
		}


		return _result;
	}
}
