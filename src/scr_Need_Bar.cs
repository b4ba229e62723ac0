/*
 * Shows one need of an animal (food, cleaning or repair) as a level from 0 to 99 that drains over
 * time. The bar's color and vertical offset follow the level. UpdateMe reports whether the level
 * is still at or above the accepted minimum, and it flags the owning animal for a recheck whenever
 * that result changes. Buying refills the level through Coin_Manager's payment callback, Complite.
 */
using UnityEngine;


public class scr_Need_Bar : GameObj_Base {

	public scr_Animal_Selector m_Animal_Script;
	public TimeScale m_TimeScale;
	public ButtonBase m_Button;
	public ENeeds_Type m_Type;
	public TextMesh m_Text_Price;
	public SpriteRenderer m_backRender;
	public Transform m_backTransf;
	public Color c_Color_Full;
	public Color c_Color_Empty;

	public float f_Value = 99.0f;
	public float f_MinAcceptedValue = 33.0f;
	public float f_Speed = 1.0f;
	public int i_Cost = 1;
	public Vector2 v_back_Y_range = new Vector2 (-0.005f, -0.165f);

	private bool b_last_result = true;


	public override void Init ()
	{
		base.Init ();

		// The cost comes from Global according to the need type, and Initialization shows it on
		// the price text.
		if (m_Type == ENeeds_Type._food) {
			i_Cost = Global.g_Food_Cost;}
		if (m_Type == ENeeds_Type._cleaning) {
			i_Cost = Global.g_Cleaning_Cost;}
		if (m_Type == ENeeds_Type._remont) {
			i_Cost = Global.g_Remont_Cost;}
	}

	public void Initialization(float _value, bool _activated) {

		m_Button.b_activated = _activated;

		f_Value = _value;

		// The level is mapped to 0..1. For example, 49.5 gives 0.5: a color halfway between empty
		// and full, and a y position of -0.085, halfway between -0.165 and -0.005.
		float _lerp = _value / 99.0f;

		m_backRender.color = Color.Lerp (c_Color_Empty, c_Color_Full, _lerp);

		m_backTransf.localPosition = new Vector3 (m_backTransf.localPosition.x, Mathf.Lerp (v_back_Y_range.y, v_back_Y_range.x, _lerp), m_backTransf.localPosition.z);

		m_Text_Price.text = i_Cost.ToString ();

		Obj.SetActive (_activated);

		if (Obj.activeInHierarchy) {
			m_Button.ButtonActivated ();
		}
	}

	public bool UpdateMe(float dt){

		bool _result = true;

		// The level is not clamped, so it can drop below zero. Unity's Lerp clamps its factor, so
		// the bar stops at the empty look.
		f_Value -= f_Speed * dt;

		float _lerp = f_Value / 99.0f;

		m_backRender.color = Color.Lerp (c_Color_Empty, c_Color_Full, _lerp);

		m_backTransf.localPosition = new Vector3 (m_backTransf.localPosition.x, Mathf.Lerp (v_back_Y_range.y, v_back_Y_range.x, _lerp), m_backTransf.localPosition.z);

		// With the default minimum of 33, a level of 32.9 returns false.
		if (f_Value < f_MinAcceptedValue) {
			_result = false;}

		// The animal is flagged only when the result flips, not on every frame.
		if (b_last_result != _result) {
			m_Animal_Script.b_Need_Check = true;
		}
		
		b_last_result = _result; 

		return _result;
	}

	public void Buy() {

		if (Global.g_Player_Money >= i_Cost) {

			// The coin animation carries the negative cost. f_Value refills only later, when
			// Complite receives a nonzero amount.
			Coin_Manager.insta.StartCoins (true, false, transf, 3, -i_Cost, 0.25f, this, null, ESound.s_None);

			m_Animal_Script.b_Need_Check = true;

			Scene_Manager.insta.Animal_Dust_Placed (m_Animal_Script.transf.position, m_Type, 2.5f);

		} else {
			// With too little money, input is simply unblocked and nothing is charged or refilled.
			Scene_Manager.insta.BlockControlCollider(false);
		}
	}

	public override void Complite(int _money)
	{
		m_TimeScale.StartScale ();

		SoundManager.insta.PlaySound (ESound.s_Coin_Pay);

		if (_money != 0) {
			f_Value = 99.0f;
		}
	}

	public void PlayGame() {
		
	}
}
