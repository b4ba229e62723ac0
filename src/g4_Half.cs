/*
 * Physics fruit half. Init saves its parent, local position and gravity scale. Spawn detaches it,
 * restores gravity, and gives it a fixed torque plus a random-strength impulse along its two
 * direction points. On leaving a trigger tagged Finish, it stops, returns under its parent,
 * notifies its g4_Fruit_Halfs owner and hides; Init_AtStart restores the saved pose.
 */
using UnityEngine;

public class g4_Half : GameObj_Base
{
    public g4_Fruit_Halfs m_Master_Fruit_Half;
    public Rigidbody2D m_Rig;
    public float f_Rot_torque = 90f;
    public Vector2 v_Force = new Vector2(1f, 1f);
    private float m_gravity_scale;
    public Transform[] m_Dir_Points;

    private Transform m_parent;
    private Vector3 v_start_pos;

    public override void Init()
    {
        base.Init();
        m_parent = transf.parent;
        v_start_pos = transf.localPosition;
        m_gravity_scale = m_Rig.gravityScale;
    }

    public override void Init_AtStart()
    {
        m_Rig.gravityScale = 0f;
        m_Rig.velocity = Vector2.zero;
        m_Rig.angularVelocity = 0f;
        transf.parent = m_parent;
        transf.localRotation = Quaternion.identity;
        transf.localPosition = v_start_pos;
    }

    public override void Spawn()
    {
        transf.SetParent(null);
        Obj.SetActive(true);
        m_Rig.gravityScale = m_gravity_scale;
        m_Rig.AddTorque(f_Rot_torque, ForceMode2D.Impulse);
        m_Rig.AddForce(Random.Range(v_Force.x, v_Force.y) * (m_Dir_Points[1].position - m_Dir_Points[0].position).normalized, ForceMode2D.Impulse);
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if(col.CompareTag("Finish"))
        {
            m_Rig.gravityScale = 0f;
            m_Rig.velocity = Vector2.zero;
            m_Rig.angularVelocity = 0f;
            // The local position stays where the half left the trigger until Init_AtStart resets
            // it.
            transf.SetParent(m_parent);
            m_Master_Fruit_Half.Complite();
            Obj.SetActive(false);
        }
    }
}
