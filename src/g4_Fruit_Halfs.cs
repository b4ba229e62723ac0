/*
 * Shows the halves of a cut fruit and counts one Complite per half. After the last half reports,
 * it waits two end-of-frame steps and then hides itself.
 */
using System.Collections;
using UnityEngine;

public class g4_Fruit_Halfs : GameObj_Base
{
    public EFruit m_fruit_name;
    public g4_Half[] m_Halfs;
    private int i_counter;

    public override void Spawn()
    {
        i_counter = 0;
        // Halves are reset before the parent is activated and spawned only after it is.
        for (int i = 0; i < m_Halfs.Length; i++)
        {
            m_Halfs[i].Init_AtStart();
        }
        Obj.SetActive(true);
        for (int i = 0; i < m_Halfs.Length; i++)
        {
            m_Halfs[i].Spawn();
        }
    }

    public override void Complite()
    {
        i_counter++;
        if (i_counter >= m_Halfs.Length)
        {
            StartCoroutine("IDelayedOff");
        }
    }

    IEnumerator IDelayedOff()
    {// Waiting for other objects to complite
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Obj.SetActive(false);
    }
}
