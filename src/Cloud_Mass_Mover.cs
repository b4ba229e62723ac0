/*
 * Scrolls a set of cloud transforms at a constant velocity and wraps each one to the far side once
 * it passes a bound. The bounds sit at 1.2 times the scene anchors' x positions. For example,
 * anchors at -5 and 5 give bounds at -6 and 6, so a cloud moving right that reaches 6 jumps back
 * to -6.
 */
using UnityEngine;

public class Cloud_Mass_Mover : GameObj_Base {

	public Transform[] m_Clouds;

	private bool b_FromLeft_To_Right;
	public Vector3 f_move_speed = Vector3.right;
	private float f_X_left;
	private float f_X_right;

	public override void Init ()
	{
		base.Init ();

		m_enabled = true;

		f_X_left = Scene_Manager.insta.m_AnchorLeft.position.x * 1.2f;
		f_X_right = Scene_Manager.insta.m_AnchorRight.position.x * 1.2f;

		// The direction is fixed at Init from the sign of the x speed. A speed of zero or less
		// counts as right-to-left, so wrapping is checked at the left bound.
		b_FromLeft_To_Right = f_move_speed.x > 0;
	}

	private void LateUpdate ()
	{
		if (m_enabled) {

			for (int i = 0; i < m_Clouds.Length; i++) {

				m_Clouds [i].position += f_move_speed * Time.deltaTime;

				if (b_FromLeft_To_Right) {

					if (m_Clouds [i].position.x >= f_X_right) {

						m_Clouds [i].position = new Vector3 (f_X_left, m_Clouds [i].position.y, m_Clouds [i].position.z);
					}
				} 

				if (!b_FromLeft_To_Right) {
                  
                    if (m_Clouds [i].position.x <= f_X_left)
					{
						m_Clouds [i].position = new Vector3 (f_X_right, m_Clouds [i].position.y, m_Clouds [i].position.z);
					}
				}
                
			}
		}
	}
}
