using UnityEngine;
using System.Collections;

/// <summary>
/// Side-panel button that slides between an off-screen and on-screen x, wobbles when pressed while
/// inactive, and reports presses to its panel only when active.
/// </summary>
public class UI_Panel_Button : GameObj_Base {
	
	TimeScale m_TimeScale;

	public float v_X_offset = -.5f;
	public float f_time_Move = 1f;
	public AnimationCurve m_X_curve;
	UI_Panel_for_Items m_Panel_Master;
	Vector3 m_Start_Pos;
	Vector3 m_Screen_Pos;
	public Transform m_Back_tr;

	public bool b_Actived;

	public float f_Fail_Angle = 15f;
	public float f_Fail_time = 1f;
	public AnimationCurve m_Fail_curve;
	
	[SerializeField]
	public int i_button_number = 0;

	public override void	Init() {
		base.Init();			

		m_TimeScale = GetComponent<TimeScale>();

		// The off-screen start is v_X_offset left of the local x, at the same local y and z.
		m_Start_Pos = new Vector3(transf.localPosition.x + v_X_offset, transf.localPosition.y, transf.localPosition.z);
		m_Screen_Pos = new Vector3(transf.localPosition.x, transf.localPosition.y, transf.localPosition.z);

		Button_Actived(false);
	}

	public void	Init(UI_Panel_for_Items _panel) {
		m_Panel_Master = _panel;
	}

	public override void	Init_AtStart() {
		base.Init_AtStart();
		
		transf.localPosition = m_Start_Pos;
	}

	public void	Button_Actived(bool value) {
		b_Actived = value;
		// The back plate sits at z .1 when active and -.1 when inactive.
		m_Back_tr.localPosition = new Vector3(0f, 0f, value ? .1f : -.1f);
	}

	public void	ButtonPressed() {
		// m_enabled is cleared for the whole press animation, so repeated taps are ignored until
		// it ends; after an active press, until the button is back on screen.
		if (!m_enabled)
			return;
		m_enabled =  false;

		if (b_Actived)
			StartCoroutine(IPressed_Scale());
		else
			StartCoroutine(IPressed_Fail());
	}

	public void	ButtonMoveOn(bool value, float _delay) {
		if (value) 
			StartCoroutine(IButtonMove(m_Start_Pos, m_Screen_Pos, f_time_Move, _delay));
		else
			StartCoroutine(IButtonMove(m_Screen_Pos, m_Start_Pos, f_time_Move, _delay));
	}

	IEnumerator	IButtonMove(Vector3 _pos1, Vector3 _pos2, float _time, float _preDelay) {
		if (_preDelay > 0f)
			yield return new WaitForSeconds(_preDelay);

		Vector3 _delta = _pos2 - _pos1;

		float _timer = 0f;

		while (_timer < 1f) {
			transf.localPosition = _pos1 + _delta * m_X_curve.Evaluate(_timer);
			yield return null;

			_timer += Time.deltaTime / _time;
		}

		transf.localPosition = _pos2;
		// A button is pressable only once it rests on screen; sliding back to the start leaves it
		// disabled.
		m_enabled = transf.localPosition != m_Start_Pos;
	}

	IEnumerator	IPressed_Scale() {
		m_Panel_Master.BlockButtons(true);
		m_TimeScale.StartScale();
		// Waits m_TimeScale.m_TimeScale seconds before notifying the panel, so the scale effect
		// plays first.
		yield return new WaitForSeconds(m_TimeScale.m_TimeScale);
		m_Panel_Master.ButtonPressed(i_button_number);
		// The panel now slides every button off; IButtonMove enables this one again once it is
		// back on screen.
		m_enabled = false;
	}

	IEnumerator	IPressed_Fail() {
		float _timer = 0f;
		
		while (_timer < 1f) {
			// Rotation is set only inside the loop, so the wobble ends on the curve's value just
			// below 1. The curve should end at 0 or the button stays tilted.
			transf.localRotation = Quaternion.Euler(new Vector3(0f, 0f, f_Fail_Angle * m_Fail_curve.Evaluate(_timer)));
			yield return null;

			_timer += Time.deltaTime / f_Fail_time;
		}

		m_enabled = true;
	}
}
