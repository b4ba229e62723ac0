/*
 * Trigger that asks the props generator for a new bush ("Respawn") or guard ("Finish") when a
 * collider with that tag enters above the detector's Y.
 */
using UnityEngine;

public class g3_bush_detector : MonoBehaviour {

	public Game_3_Props_Generator m_master_manager;
	public Transform m_BushsParent;

	void OnTriggerEnter2D (Collider2D col) {
		if (col.CompareTag("Respawn")) {
			if (col.transform.position.y > transform.position.y)
				m_master_manager.NewProps (EProps.bush, col);

		}else if (col.CompareTag("Finish")){
			if (col.transform.position.y > transform.position.y) {
				m_master_manager.NewProps (EProps.guard, col);
			}
		}
	}
}
