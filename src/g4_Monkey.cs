/*
 * Monkey thrower. Spawn plays the throw animation, and f_Time_Throw seconds later this asks the
 * fruit manager to launch a fruit. The fruit leaves the throw point along the direction computed
 * once at Init.
 */
using UnityEngine;

public class g4_Monkey : GameObj_Base
{
    public Game_4_Fruits_Manager m_friut_manager;
    public Animator m_Animator;
    public Transform m_Throw_Point;
    public Transform m_Throw_Point_dir;
    private Vector2 v_Throw_Dir;
    private CTimer t_Throw;
    public float f_Time_Throw = 0.4f;

    public override void Init()
    {
        base.Init();
        v_Throw_Dir = (m_Throw_Point_dir.position - m_Throw_Point.position).normalized;
        t_Throw = new CTimer(f_Time_Throw, false);
    }

    public override void Init_AtStart()
    {
        m_Animator.SetTrigger("idle");
    }

    public override void Spawn()
    {
        m_Animator.SetTrigger("throw");
        t_Throw.Start(f_Time_Throw);
    }

    void LateUpdate()
    {
        if (t_Throw.active && t_Throw.Update(Find.dt))
        {
            m_friut_manager.SpawnFruit(m_Throw_Point.position, v_Throw_Dir);
        }
    }
}
