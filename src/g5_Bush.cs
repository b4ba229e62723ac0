/*
 * Bush that shakes when touched. While a monkey is in it, SetMask shows the masks and marks the
 * bush disabled.
 */
using UnityEngine;

public class g5_Bush : GameObj_Base
{
    public Obj_Shaker m_Shaker;
    public Transform m_Spawn_Point;
    public Transform[] m_Resp_Points;
    public GameObject[] m_Masks;

    public void SetMask(bool _value)
    {
        m_enabled = !_value;
        for (int i = 0; i < m_Masks.Length; i++)
        {
            m_Masks[i].SetActive(_value);
        }
    }

    public override void Touched()
    {
        m_Shaker.Play();
    }
}
