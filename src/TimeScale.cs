/*
 * Animates the object's scale over m_TimeScale seconds by sampling an AnimationCurve and
 * multiplying the chosen axes of a base scale. Runs can use either of two curves, loop endlessly
 * or a set number of times, hide the object when the curve ends at zero, and notify other objects
 * when they finish. Stop only marks a running animation to end after its current pass. Init must
 * run first, because the base scale comes from it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeScale : GameObj_Base {

    float currentScale = 0f;
    public float m_TimeScale = 0.25f;
    public AnimationCurve m_curve;
    public AnimationCurve m_curve2;
    public bool m_AutoDisable = false;
    public bool m_Loop = false;
    public int i_LoopCount_Disable = 0;
    int i_Loop_count = 0;
    public bool m_From_One = false;
    /// <summary>
    /// b_worked marks an active run; b_need_stop is only set during one and is read when the pass
    /// ends.
    /// </summary>
    bool b_worked = false;
    bool b_need_stop = false;
    public bool b_X_axis = true;
    public bool b_Y_axis = true;
    public bool b_Z_axis = true;
    Vector3 v_Current_Scale;
    Vector3 v_inited_Scale;
    /// <summary>
    /// When set, end callbacks fire only after the second curve, not the main one.
    /// </summary>
    public bool b_use_only_at_Close = true;
    bool b_main_curve = false;

    public GameObj_Base m_GameObj_at_start;
    public GameObj_Base m_GameObj_at_end;
    public Game_Manager m_GameManager_at_end;
    bool b_send = false;
    public ESound a_StartSound;
    // Use this for initialization
	override public void Init () {
        base.Init();
        v_inited_Scale = transf.localScale;
        b_worked = false;
        b_need_stop = false;
        b_main_curve = true;       
	}

    public void Play()
    {
        i_Loop_count = 0;
        StartScale();
    }

    public void Stop() 
    {
        if (b_worked)
            b_need_stop = true;
    }

    public void Stop_Immediately() 
    {
        StopAllCoroutines();    
    }

    public void StartScale()
    {
        // A new run replaces one still in progress, so two runs never scale the object at once.
        StopAllCoroutines();
        b_main_curve = true;
        b_worked = true;
        b_send = false;
        // The base is either unit scale or the scale read at Init, never the current scale, so a
        // run always starts from a known size.
        v_Current_Scale = m_From_One ? Vector3.one : v_inited_Scale;
        currentScale = m_curve.Evaluate(0);
        // The first curve value is applied at once so the object does not show one frame at its
        // old size.
        base.transform.localScale = new Vector3
            ((b_X_axis ? currentScale : 1f) * v_Current_Scale.x, 
            (b_Y_axis ? currentScale : 1f) * v_Current_Scale.y,
            (b_Z_axis ? currentScale : 1f) * v_Current_Scale.z);
        base.gameObject.SetActive(true);
        if (base.gameObject.activeSelf) StartCoroutine(ScalingTransf(m_curve));
    }

    /// <summary>
    /// Unlike the overload above, this leaves b_send as it is.
    /// </summary>
    public void StartScale(bool _mainCurve)
    {
        StopAllCoroutines();
        b_main_curve = _mainCurve;
        b_worked = true;
        v_Current_Scale = m_From_One ? Vector3.one : v_inited_Scale;
        currentScale = _mainCurve ? m_curve.Evaluate(0) : m_curve2.Evaluate(0);
        base.transform.localScale = new Vector3
            ((b_X_axis ? currentScale : 1f) * v_Current_Scale.x,
            (b_Y_axis ? currentScale : 1f) * v_Current_Scale.y,
            (b_Z_axis ? currentScale : 1f) * v_Current_Scale.z);
        base.gameObject.SetActive(true);
        if (base.gameObject.activeSelf) StartCoroutine(ScalingTransf(_mainCurve ? m_curve : m_curve2));
    }

    IEnumerator ScalingTransf(AnimationCurve _curve)
    {
        if (a_StartSound != ESound.s_None) SoundManager.insta.PlaySound(a_StartSound);
        transf.localScale = v_Current_Scale;
        for (float t = 0; t < 1; )
        {

            currentScale = _curve.Evaluate(t);
            transf.localScale = new Vector3
            ((b_X_axis ? currentScale : 1f) * v_Current_Scale.x,
            (b_Y_axis ? currentScale : 1f) * v_Current_Scale.y,
            (b_Z_axis ? currentScale : 1f) * v_Current_Scale.z);            
            yield return null;
            // With the default 0.25 s, t reaches 1 after about 15 frames at 60 fps.
            t += Time.deltaTime / m_TimeScale;
        }
        currentScale = _curve.Evaluate(1);
        transf.localScale = new Vector3
          ((b_X_axis ? currentScale : 1f) * v_Current_Scale.x,
          (b_Y_axis ? currentScale : 1f) * v_Current_Scale.y,
          (b_Z_axis ? currentScale : 1f) * v_Current_Scale.z);

        // Exact equality, so the curve must end on exactly 0 for the object to hide.
        if (m_AutoDisable && currentScale == 0)
        {
            // This condition reduces to: the second curve was used, or the option is off.
            if ((b_use_only_at_Close && !b_main_curve) || !b_use_only_at_Close)
            {
                if (m_GameObj_at_end != null) m_GameObj_at_end.Complite();
                if (m_GameManager_at_end != null) m_GameManager_at_end.Complite(Global.str_TimeScale, true);
                b_send = true;
            }
           gameObject.SetActive(false);
        }

        // A pass ending at full size reports to the start object.
        if (currentScale == 1 && m_GameObj_at_start != null) m_GameObj_at_start.Complite();

        // A Stop asked for during this run ends the loop here.
        if (m_Loop && !b_need_stop)
        {
            // A count of 0 loops forever; with 3, Play resets the count and the passes end with
            // counts 1 and 2 (restart) then 3 (hide), three passes in all.
            if (i_LoopCount_Disable == 0)
            {
                StartScale(b_main_curve);
            }
            else
            {
                i_Loop_count++;
                if (i_Loop_count < i_LoopCount_Disable)
                {
                    StartScale(b_main_curve);
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
        }

        // A single-shot run that did not hide reports with false, unless the auto-disable path
        // already reported.
        if (!m_AutoDisable && !m_Loop)
        {
            if ((b_use_only_at_Close && !b_main_curve) || !b_use_only_at_Close)
            {
                if (!b_send)
                {
                    if (m_GameObj_at_end != null) m_GameObj_at_end.Complite();
                    if (m_GameManager_at_end != null) m_GameManager_at_end.Complite(Global.str_TimeScale, false);
                }
            }
        }

        if (b_need_stop) { b_need_stop = false; b_worked = false; }
    }

    /// <summary>
    /// A touch restarts the loop count and the main curve.
    /// </summary>
    override public void Touched() {
        Play();
    }
}
