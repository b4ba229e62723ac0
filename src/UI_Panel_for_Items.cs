/*
 * Keeps a column of UI_Panel_Button objects and moves them on and off screen together. Init links
 * each button back to this panel and puts the panel's parked position past a screen anchor. The
 * ButtonsMoveOnScreen overloads block input, pick which buttons are active, and slide the buttons
 * in one after another. When an active button finishes its press animation, ButtonPressed slides
 * every button off and passes the button's number to the scene's current manager.
 */
using UnityEngine;
using System.Collections;

public class UI_Panel_for_Items : GameObj_Base {
	
	public UI_Panel_Button[] m_Buttons;
	public bool b_Side_right = true;
	public Vector2 v_X_offset = new Vector2(-.35f, .35f);
	public float f_time_offset_Button = .25f;

	Vector3 m_Start_Pos;

	public override void	Init() {
		base.Init();

		// Buttons need this back-reference before any press, because IPressed_Scale calls
		// BlockButtons and ButtonPressed on it.
		for (int a = 0; a < m_Buttons.Length; a++) 
			m_Buttons[a].Init(this);

		float _x = 0f;

		if (b_Side_right)
			_x = Scene_Manager.insta.m_AnchorRight.position.x;
		else
			_x = Scene_Manager.insta.m_AnchorLeft.position.x;
		
		// The panel parks v_X_offset.x beyond the right or left screen anchor, at its own y and z.
		m_Start_Pos = new Vector3(_x + v_X_offset.x, transf.position.y, transf.position.z);
	}

	public override void	Init_AtStart() {
		base.Init_AtStart();

		BlockButtons(true);
		transf.position = m_Start_Pos;

		for (int a = 0; a < m_Buttons.Length; a++) 
			m_Buttons[a].Init_AtStart();
	}

	/// <summary>
	/// Exactly one button ends up active when _num is a valid index. A value out of range, such as
	/// -1, leaves every button inactive.
	/// </summary>
	public void	Activate_Button(int _num) {
		for (int a = 0; a < m_Buttons.Length; a++) {
			if (a == _num)
				m_Buttons[a].Button_Actived(true);
			else 
			m_Buttons[a].Button_Actived(false);
		}
	}

	/// <summary>
	/// A button is active when its index appears anywhere in _nums, so duplicate entries change
	/// nothing. An empty array deactivates every button.
	/// </summary>
	public void	Activate_Buttons(int[] _nums) {
		for (int a = 0; a < m_Buttons.Length; a++) {
			m_Buttons[a].Button_Actived(false);

			for (int b = 0; b < _nums.Length; b++) {
				if (a == _nums[b]) 
					m_Buttons[a].Button_Actived(true);
			}
		}
	}

	public void	BlockButtons(bool value) {
		for (int a = 0; a < m_Buttons.Length; a++)
			m_Buttons[a].m_enabled = !value;
	}

	public void	ButtonsMoveOnScreen(bool value, int _activated_num, float _delay) {
		BlockButtons(true);
		Activate_Button(_activated_num);
		StartCoroutine(IButtonsMove(value, _delay));
	}
	public void	ButtonsMoveOnScreen(bool value, int[] _activated_num, float _delay) {
		BlockButtons(true);
		Activate_Buttons(_activated_num);
		StartCoroutine(IButtonsMove(value, _delay));
	}

	IEnumerator	IButtonsMove(bool value, float _delay) {
		yield return new WaitForSeconds(_delay);

		// Button a starts after f_time_offset_Button * a. With 4 buttons and 0.25 s the delays are
		// 0, 0.25, 0.5 and 0.75 s, and the wait below is 1.0 s. That wait does not include each
		// button's own f_time_Move.
		for (int a = 0; a < m_Buttons.Length; a++)
			m_Buttons[a].ButtonMoveOn(value, f_time_offset_Button * a);

		yield return new WaitForSeconds(f_time_offset_Button * m_Buttons.Length);

		if (value)
			BlockButtons(false);
	}

	public void	ButtonPressed(int _num) {
		for (int a = 0; a < m_Buttons.Length; a++)
			m_Buttons[a].ButtonMoveOn(false, f_time_offset_Button * a);
		
		// The manager is told right away and does not wait for the buttons to finish sliding off.
		Scene_Manager.insta.m_current_manager.Panel_Button_Pressed(_num);
	}
}
