/*
 * Animates a button's scale along animation curves and, after a press, forwards a message to a
 * configured receiver. Init caches the default scale, a 3D collider or else a 2D one, and an
 * optional TimeScale component, so it has to run before any animation. ButtonActivated plays the
 * activate curve without notifying anyone, while ButtonPressed plays a sound and the press curve
 * and then notifies. ScalingButton disables the collider for the whole animation plus
 * m_AfterScaleDelay, and it calls the receiver before or after the animation depending on
 * m_receiveAtEnd.
 */
using UnityEngine;
using System.Collections;

public class ButtonBase : GameObj_Base
{
    public bool b_activated = true;

    public float m_timeActivated = 0.75f;
    public float m_timePressed = 0.5f;

    /// <summary>
    /// Scale captured in Init; every curve value multiplies it, and each animation ends by
    /// restoring it.
    /// </summary>
    Vector3 v_defaultScale;

    // receive func
    [SerializeField]
    public MonoBehaviour m_receiver;

    [SerializeField]
    public string m_function;
    [SerializeField]
    public bool m_send_params;
    [SerializeField]
    public CButton_Prm m_params;

    public bool m_receiveAtEnd = true;   // false - в начале функция, true - в конце
    // receive func

    // colliders
    Collider m_col;
    Collider2D m_col2d;
    // colliders

    TimeScale m_TimeScale;

    public AudioClip a_Sound;
    public AudioClip a_Sound_2;

    public AnimationCurve m_curveActivate;
    public AnimationCurve m_curvePress;

    public float m_AfterScaleDelay = 0.2f;

    public bool m_blockControl = false;

    public override void Init()
    {
        base.Init();

        v_defaultScale = transf.localScale;

        m_col = GetComponent<Collider>();
        // A 2D collider is looked up only when there is no 3D one; ScalingButton uses m_col2d
        // whenever m_col is null, so the object needs one of the two.
        if (m_col == null)
        {
            m_col2d = GetComponent<Collider2D>();
        }

        m_TimeScale = GetComponent<TimeScale>();
    }

    #region Animations Func
    public virtual void ButtonEnable(bool value)
    {
        Obj.SetActive(value);
    }
    public virtual void ButtonActivated()
    {
        // The curve's value at time 0 is applied before the object is enabled, so it never shows
        // for a frame at its default scale; a curve starting at 0 makes it appear at zero size.
        float sc = m_curveActivate.Evaluate(0);
        transform.localScale = new Vector3(v_defaultScale.x * sc, v_defaultScale.y * sc, v_defaultScale.z * sc);
        ButtonEnable(true);
        StartCoroutine(ScalingButton(m_curveActivate, m_timeActivated, false));
    }
    public virtual void ButtonPressed()
    {
        // A deactivated button ignores presses completely: no sound, no animation and no message.
        if (!b_activated)
        {
            return;
        }

        if (Obj.activeSelf)
        {
            if (a_Sound != null)
            {
                if (a_Sound_2 == null)
                {
                    SoundManager.insta.PlaySound(a_Sound);
                }
                else
                {
                    // With both clips set, each is chosen with roughly equal odds.
                    SoundManager.insta.PlaySound(Random.value > 0.5f ? a_Sound : a_Sound_2);
                }
            }

            if (m_TimeScale != null)
            {
                m_TimeScale.Stop_Immediately();
            }

            StartCoroutine(ScalingButton(m_curvePress, m_timePressed, true));
        }
    }

    #endregion


    public IEnumerator ScalingButton(AnimationCurve _curve, float _time, bool _receiver)
    {
        if (m_blockControl)
        {
            Scene_Manager.insta.BlockControlCollider(true);
        }

        if (m_col != null)
        {
            m_col.enabled = false;
        }
        else
        {
            m_col2d.enabled = false;
        }

        if (!m_receiveAtEnd)
        {
            ReceiveFunc(_receiver);
        }

        float Scale = _curve.Evaluate(0);
        transf.localScale = new Vector3(v_defaultScale.x * Scale, v_defaultScale.y * Scale, v_defaultScale.z * Scale);

        float t = 0;

        // t grows by deltaTime divided by _time, so the curve is sampled from 0 to just under 1
        // over about _time seconds; for example, _time 0.5 at 60 fps gives about 30 steps of
        // 0.033. A _time of 0 makes t infinite after the first frame, which ends the loop.
        while (t < 1f)
        {
            float currentScale = _curve.Evaluate(t);

            transf.localScale = new Vector3(v_defaultScale.x * currentScale, v_defaultScale.y * currentScale, v_defaultScale.z * currentScale);
            yield return null;
            t += Time.deltaTime / _time;
        }

        yield return new WaitForSeconds(m_AfterScaleDelay);

        // The curve's value at 1 is never applied; the scale snaps back to the default.
        transf.localScale = v_defaultScale;

        if (m_col != null)
        {
            m_col.enabled = true;
        }
        else
        {
            m_col2d.enabled = true;
        }

        if (m_receiveAtEnd)
        {
            ReceiveFunc(_receiver);
        }
    }

    void ReceiveFunc(bool _receiver)
    {
        // receive func
        if (_receiver)
        {
            // SendMessage with DontRequireReceiver quietly does nothing if the receiver has no
            // method of that name; with m_send_params, m_params is passed as the single argument.
            if (m_receiver != null && m_function != null)
            {
                if (!m_send_params)
                {
                    m_receiver.SendMessage(m_function, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    m_receiver.SendMessage(m_function, m_params, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        // receive func
    }
}

/// <summary>
/// Values bundled into one argument for the receiver's method when m_send_params is set.
/// </summary>
[System.Serializable]
public class CButton_Prm
{
    public int _int;
    public float _float;
    public string _string;
    public Color _color;
}
