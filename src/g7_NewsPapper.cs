/*
 * Obstacle whose sprite fades out once touched. Colour is reset to opaque on round start and on
 * each spawn. IFade runs for m_Scaler.m_TimeScale seconds after its delay, then calls Complite,
 * which g7_Leaf_Dotted overrides to sink a frog still aboard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class g7_NewsPapper : g7_Obstacle
{
    public SpriteRenderer m_Render;
    

    public override void Init_AtStart()
    {
        base.Init_AtStart();
        m_Render.color = Color.white;
    }

    public override void Spawn(Vector2 _pos, Transform _parent)
    {
        base.Spawn(_pos, _parent);
        m_Render.color = Color.white;
    }

    public override void Touched(g7_Frog _frog)
    {
        base.Touched(_frog);
       
        // Shifted by m_Offset.y in z when touched.
        transf.localPosition += new Vector3(0, 0, m_Offset.y);
        StartCoroutine("IFade", 0);
    }

    IEnumerator IFade(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        Color _color = Color.white;

        for (float t = 0f; t < 1f; t += Time.deltaTime / m_Scaler.m_TimeScale)
        {
            _color.a = Mathf.Lerp(1f, 0f, t);
            m_Render.color = _color;
            yield return 0;
        }

        // The loop ends before alpha reaches exactly 0, so it is set to 0 here.
        _color.a = 0f;
        m_Render.color = _color;
        Complite();
    }
}
