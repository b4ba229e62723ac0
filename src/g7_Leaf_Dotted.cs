/*
 * A dotted leaf: landing on it carries the frog on the shaker, shakes it, fades it after the full
 * shake, and sinks the frog if it is still on the leaf.
 */
using UnityEngine;

public class g7_Leaf_Dotted : g7_NewsPapper
{
    public Obj_Shaker m_Shaker;

    public override void Touched(g7_Frog _frog)
    {
        m_Frog = _frog;
        if (m_Frog != null)
        {
            m_Frog.transf.SetParent(m_Shaker.transf);
        }
        
        m_Scaler.StartScale();
        m_Shaker.Play();
        // The fade waits for the whole shake, the counter times the shake time.
        StartCoroutine("IFade", m_Shaker.i_TargetShakeCounter * m_Shaker.f_ShakeTime);
    }

    public override void Complite()
    {
        if (m_Frog != null)
        {
            m_Frog.Sink();            
        }
    }
}
