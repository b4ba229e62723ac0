/*
 * Flies a bird from its mover's first point and drops its fruit once it comes within 0.05 of a
 * random X in v_Target_Range. Complite hides it and stops the shared second sound loop only when
 * no listed other bird is active.
 */
using UnityEngine;

public class g4_Bird : GameObj_Base
{
    public MovePointToPoint m_mover;
    public Transform m_Body;
    public Transform m_Fruit_point;
    public Vector2 v_Target_Range;
    private float f_target_x;
    public g4_Fruit m_Fruit;
    public g4_Bird[] m_another_birds;

    public AudioClip a_Fly_Sound;

    public override void Spawn()
    {
        // A new drop X is picked for every flight.
        f_target_x = Random.Range(v_Target_Range.x, v_Target_Range.y);
        transf.position = m_mover.m_Point1.position;

        Obj.SetActive(true);
        m_enabled = true;
        m_mover.Play(true, false);
        SoundManager.insta.PlaySoundLoop_2(a_Fly_Sound);
    }

    private void LateUpdate()
    {
        if (m_enabled)
        {
            // For example, with a target of 0.4, a bird at 0.37 (0.03 away) drops. DropFruit
            // clears m_enabled, so this fires once per flight.
            if (Mathf.Abs(transf.position.x - f_target_x) <= 0.05f)
            {
                DropFruit();
            }
        }
    }

    private void DropFruit()
    {
        m_enabled = false;
        m_Fruit.Drop();
        // Dont stop bird, Fruit will do it
    }

    public override void Complite()
    {
        bool _other_bird_enabled = false;
        // The fly sound on loop 2 is shared, so it keeps playing while any bird in m_another_birds
        // is still active.
        for (int i = 0; i < m_another_birds.Length; i++)
        {
            if (m_another_birds[i].Obj.activeSelf)
            {
                _other_bird_enabled = true;
                break;
            }
        }
        if (!_other_bird_enabled)
        {
            SoundManager.insta.StopSoundLoop_2();
        }
        Obj.SetActive(false);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(new Vector3(v_Target_Range.x, 0.9f, 5), new Vector3(v_Target_Range.x, -0.9f, 5));
        Gizmos.DrawLine(new Vector3(v_Target_Range.y, 0.9f, 5), new Vector3(v_Target_Range.y, -0.9f, 5));
    }
}
