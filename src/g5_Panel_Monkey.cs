/*
 * Row of icons that start grey. Each touch turns the next icon white, starts its scale effect, and
 * calls Taken when the last one lights.
 */
using UnityEngine;

public class g5_Panel_Monkey : GameObj_Base
{
    public SpriteRenderer[] m_Icon_renders;
    public TimeScale[] m_Icon_Scale;
    /// <summary>
    /// Starts at -1 so the first touch lights index 0.
    /// </summary>
    private int i_complited = -1;

    public override void Init_AtStart()
    {
        i_complited = -1;
        for (int i = 0; i < m_Icon_renders.Length; i++)
        {
            m_Icon_renders[i].color = new Color(0.7529412f, 0.7529412f, 0.7529412f, 1f);
        }
    }

    public override void Touched()
    {
        i_complited++;
        m_Icon_renders[i_complited].color = Color.white;
        m_Icon_Scale[i_complited].StartScale();
        if(i_complited == m_Icon_renders.Length - 1)
        {
            Scene_Manager.insta.m_current_manager.Taken();
        }
    }
}
