/*
 * Shows a bus at a given position and enables its shaker while it moves. StopMove only disables
 * the shaker, while Disable also hides the bus. Init and Init_AtStart both leave the bus unshaken.
 */
using UnityEngine;

public class map_Bus : GameObj_Base
{
	public GameObject m_Body;
	
	public Local_move m_Shaker;
	
	public override void Init()
	{
		base.Init();
		
		m_Shaker.enabled = false;
	}
    public override void Init_AtStart()
    {
        m_Shaker.enabled = false;
    }
    public void StartMove(Vector3 _pos)
	{
        transf.position = _pos;
        Obj.SetActive(true);
		m_Shaker.enabled = true;
		
	    m_Shaker.Spawn(Vector2.zero);
    }
	
	public void StopMove()
	{
		m_Shaker.enabled = false;
	}
	
	public void Disable()
	{
		m_Shaker.enabled = false;
		
		Obj.SetActive(false);
	}
}
