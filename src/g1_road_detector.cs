/*
 * Acts as a trigger at the edge of the play area that handles objects leaving it. Only exits on
 * the checked side count: left of the detector's x, or below its y, as chosen by e_VerifySide. A
 * road piece reports a number to the manager and is deactivated. Damagers and Targets are
 * deactivated and, when a pool parent is set, moved back under it.
 */
using UnityEngine;

public class g1_road_detector : MonoBehaviour 
{
	public Game_Manager m_master_manager;
	public Transform m_DamagersParent;
	public Transform m_TargetsParent;
	public ESide e_VerifySide;
	public enum ESide
	{
		left	= 0,
		down	= 1
	}


	private void OnTriggerExit2D(Collider2D col)
	{
		if(col.CompareTag("Road"))
		{
			if(
				(e_VerifySide == ESide.left && col.transform.position.x < transform.position.x) 
				||
				(e_VerifySide == ESide.down && col.transform.position.y < transform.position.y)
			){
				// The road's shared material name must be an integer string that fits Int16,
				// because Convert.ToInt16 throws otherwise.
				m_master_manager.Panel_Button_Pressed( System.Convert.ToInt16(col.sharedMaterial.name) );

				col.gameObject.SetActive(false);
			}
		}
		else if(col.CompareTag("Damager"))//если опасность потеряна
			{
			if(
				(e_VerifySide == ESide.left && col.transform.position.x < transform.position.x) 
				||
				(e_VerifySide == ESide.down && col.transform.position.y < transform.position.y)
				){
				col.gameObject.SetActive(false);
				if(m_DamagersParent != null){
					col.transform.SetParent( m_DamagersParent );
				}
			}
		}
		else if(col.CompareTag("Target"))
			{
			if(
				(e_VerifySide == ESide.left && col.transform.position.x < transform.position.x) 
				||
				(e_VerifySide == ESide.down && col.transform.position.y < transform.position.y)
				){
				col.gameObject.SetActive(false);
				if(m_TargetsParent != null){
					col.transform.SetParent( m_TargetsParent );
				}
			}
		}
	}
}
