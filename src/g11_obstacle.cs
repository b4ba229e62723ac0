/*
 * Handles a food, obstacle or bush item: Touched runs an optional time-scale effect and shake, and
 * the alpha methods fade the sprite after waiting for the shake.
 */
using UnityEngine;
using System.Collections;

public class g11_obstacle : GameObj_Base
{
    public E11Obstacle e_Type;
    public TimeScale m_TimeScale;
    public Obj_Shaker m_Shaker;

    private WaitForSeconds w_Delay;
    public bool b_TouchScale = true;

    public SpriteRenderer m_Render;

    public override void Init()
    {
        base.Init();

        if(m_Shaker!=null)
        {
            // The fade waits for shake time × shake count.
            w_Delay = new WaitForSeconds(m_Shaker.f_ShakeTime* m_Shaker.i_TargetShakeCounter);
        }
    }

    public override void Touched()
    {
        if (b_TouchScale && m_TimeScale != null)
            m_TimeScale.StartScale();

        if (m_Shaker != null)
        {
            m_Shaker.Play();
        }
    }

    /// <summary>
    /// Runs the scale effect only for items that skipped it on touch.
    /// </summary>
    public void ScaledDestroy()
    {
        if (!b_TouchScale && m_TimeScale != null)
            m_TimeScale.StartScale();
    }

    public override void Complite()
    {
        StartCoroutine("IAlpha", 0.6f);
    }
    public void DefaultAlpha()
    {
        StartCoroutine("IAlpha", 1f);
    }
    /// <summary>
    /// Without a shaker the delay is null, so the fade starts after one frame. The alpha lerps from
    /// its current value over about 0.25 s, and the final assignment lands exactly on the target.
    /// </summary>
    private IEnumerator IAlpha(float _targetAlfa)
    {
        yield return w_Delay;

        Color _color = m_Render.color;
        float _alfa0 = _color.a;

        for (float t = 0; t < 1.0f; t += Time.deltaTime / 0.25f)
        {
            float _alfa = Mathf.Lerp(_alfa0, _targetAlfa, t);
            _color.a = _alfa;
            m_Render.color = _color;
            yield return null;
        }

        _color.a = _targetAlfa;
        m_Render.color = _color;
    }
}
