using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif


public class scr_Local_Rotation : GameObj_Base 
{
	public float 					f_Angle						= 1.0f;
	private Quaternion 				q_Rotation;

	public override void Init()
	{
		base.Init();
		
		q_Rotation = Quaternion.Euler(new Vector3(0, 0, f_Angle));
	}

	public void Rotation(bool value)
	{
		m_enabled = value;
	}

	void LateUpdate()
	{
		if (m_enabled)
			transf.localRotation	*= q_Rotation;
	}
}
