/*
 * Blinks a set of sprites between two colors along a sine wave while m_enabled is set. Play resets
 * the phase, restores the rest color and arms the optional timers: disable the object, hide the
 * sprites, or stop after a count of full blinks. Stopping restores the color taken from the first
 * renderer at Init. The component also runs in the editor, but only after Play has set m_enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class SinColorBlinkers : GameObj_Base
{
    public bool b_Collect = false;
    public SpriteRenderer[] m_render;
    public float f_ColorSpeed = 100f;
    Color m_Color;
    public Color m_Color1;
    public Color m_Color2;
    float yAngle = 0f;
    public float f_disableAfter = 0f;
    public float f_disableSpriteAfter = 0f;
    public int i_disableBlinkCounter = 0;
    public bool b_disableBlink_Obj = false;
    float f_needAngle = -11111f;
    public GameObject m_Enable_Obj_At_End;

    // Use this for initialization
    override public void Init()
    {
        base.Init();

        // The first renderer's color becomes the rest color that Play, Stop and StopBlinking write
        // back to every renderer.
        m_Color = m_render[0].color;
        yAngle = -90f;
    }

    override public void Init_AtStart()
    {
        m_enabled = false;
    }

    public void Play() 
    {
        // At -90 degrees the sine is -1, so each blink starts exactly at m_Color1.
        this.yAngle = -90f;      
        for (int i = 0; i < m_render.Length; i++)
        {
            m_render[i].color = m_Color;
            m_render[i].enabled = true;
        }
        if (f_disableAfter > 0) StartCoroutine(IDelayedDisable());
        if (f_disableSpriteAfter > 0) StartCoroutine(IDelayedDisableSprite());
        // The target angle is a whole number of cycles ahead, e.g. 2 blinks gives -90 + 720 = 630,
        // which takes 7.2 s at 100 degrees per second.
        if (i_disableBlinkCounter > 0) f_needAngle = yAngle + i_disableBlinkCounter * 360;
        m_enabled = true;
    }

    public void Stop()
    {
        StopAllCoroutines();
        for (int i = 0; i < m_render.Length; i++)
        {
            m_render[i].color = m_Color;            
        }
        m_enabled = false;
    }

    void LateUpdate()
    {
        if (!m_enabled) return;

        var dt = Time.deltaTime;

        yAngle += dt * f_ColorSpeed;

        for (int i = 0; i < m_render.Length; i++)
        {
            // The sine maps from -1..1 to 0..1, so the color sweeps fully from m_Color1 to
            // m_Color2 and back each 360 degrees.
            m_render[i].color = Color.Lerp(m_Color1, m_Color2, Mathf.Sin(Mathf.Deg2Rad * yAngle) * 0.5f + 0.5f);           
        }
        if (i_disableBlinkCounter > 0) 
        {
            if(f_needAngle <= yAngle)
            {
                StopBlinking();
            }
        }
    }

    IEnumerator IDelayedDisable() 
    {
        yield return new WaitForSeconds(f_disableAfter);
        gameObject.SetActive(false);
    }

    IEnumerator IDelayedDisableSprite()
    {
        yield return new WaitForSeconds(f_disableSpriteAfter);
        for (int i = 0; i < m_render.Length; i++) m_render[i].enabled = false;
    }

    /// <summary>
    /// Ends blinking for good: timers cancelled, rest color restored, an optional follow-up object
    /// shown and, if set, this object hidden.
    /// </summary>
    void StopBlinking() 
    {
        StopAllCoroutines();
        m_enabled = false;
        for (int i = 0; i < m_render.Length; i++)
        {
            m_render[i].color = m_Color;
        }
        if (m_Enable_Obj_At_End != null) m_Enable_Obj_At_End.SetActive(true);
        if (b_disableBlink_Obj) gameObject.SetActive(false);
    }
}
