/*
 * On each enable, restarts a countdown that reparents the object to m_parent when set, then
 * deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Obj_Disabler_by_Time : MonoBehaviour 
{
	public float f_Time_Off	    = 3.1f;
	public Transform m_parent;

	void OnEnable()
	{
		StopAllCoroutines();
		StartCoroutine(IDelayedOff());
	}
	
	IEnumerator IDelayedOff()
	{
		yield return new WaitForSeconds(f_Time_Off);
		if (m_parent != null)
			transform.SetParent(m_parent);
		gameObject.SetActive(false);
	}
}
