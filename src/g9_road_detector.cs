using System;
using UnityEngine;

/// <summary>
/// Game_9, детектор дороги
/// </summary>
public class g9_road_detector : MonoBehaviour
{
    // Name // этот скрипт
    // Function // Отключает ушедшие за край объекты дороги и сообщает менеджеру.

    public enum ESide { left, down } // стороны детектирования
    public Game_Manager m_master_manager;
    public ESide e_VerifySide; // проверяемая сторона
    public Transform m_DamagersParent;
    public Transform m_TargetsParent;

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Road"))
        {
            // либо слева, либо снизу
            if ((e_VerifySide == ESide.left && col.transform.position.x < transform.position.x) ||
                (e_VerifySide == ESide.down && col.transform.position.y < transform.position.y))
            {
                // The collider's material name must parse as an integer; it is the code the
                // manager reacts to, such as 1 for a mine and 3 to 5 for the scroll layers.
                m_master_manager.Panel_Button_Pressed(Convert.ToInt16(col.sharedMaterial.name));
                col.gameObject.SetActive(false);
            }
        } else if (col.CompareTag("Damager") && col.gameObject.name == "Mine")
        {
            // либо слева, либо снизу
            if ((e_VerifySide == ESide.left && col.transform.position.x < transform.position.x) ||
                (e_VerifySide == ESide.down && col.transform.position.y < transform.position.y))
            {
                m_master_manager.Panel_Button_Pressed(Convert.ToInt16(col.sharedMaterial.name));
                // The mine collider sits on a child, so the parent holding the whole mine is
                // turned off.
                col.transform.parent.gameObject.SetActive(false);
                if (m_DamagersParent != null) col.transform.parent.SetParent(m_DamagersParent);
            }
        } else if (col.CompareTag("Target"))
        {
            // A coin that went past, taken or not, goes back to its pool for the next gap.
            if ((e_VerifySide == ESide.left && col.transform.position.x < transform.position.x) ||
                (e_VerifySide == ESide.down && col.transform.position.y < transform.position.y))
            {
                col.gameObject.SetActive(false);
                if (m_TargetsParent != null) col.transform.SetParent(m_TargetsParent);
            }
        }
    }
}
