/*
 * Moves a cloud by f_move_speed per second in LateUpdate and jumps it back to the left bound once
 * it reaches the right bound.
 */
using UnityEngine;

public class Cloud_Mover : GameObj_Base
{
	public Vector3 f_move_speed = Vector3.right;
	float f_X_left;
	float f_X_right;
	
	public override void Init()
	{
		base.Init();

        m_enabled = true;

        // Anchors at -5 and 5 give bounds -6 and 6.
        f_X_left = Scene_Manager.insta.m_AnchorLeft.position.x * 1.2f;
        f_X_right = Scene_Manager.insta.m_AnchorRight.position.x * 1.2f;
	}
	
	//after all updates
	void LateUpdate ()
	{
        if (m_enabled)
        {
            transf.position += f_move_speed * Time.deltaTime;

            if (transf.position.x >= f_X_right)
            {
                transf.position = new Vector3(f_X_left , transf.position.y , transf.position.z);
            }
        }
	}
}
