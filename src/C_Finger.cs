/*
 * Tap hint: the finger pulses its scale along scaleCurve at one spot, or alternates between two
 * spots, until the required gesture arrives, and then sends the configured message once and may
 * hide itself. The positional Start_Finger overloads set the position and callback, then call the
 * parameterless one, which resets state and starts the self-restarting DelayedScale pulse.
 * Gestures arrive through OnGesture from the TouchReceiver base. m_touched is the flag that makes
 * completion happen only once and stops the pulse from restarting.
 */
using UnityEngine;
using System.Collections;

public class C_Finger : TouchReceiver
{
    public SpriteObjAnimation m_anim;

    public GameObject m_DisableOnStart;

	// system
	[SerializeField]
	public MonoBehaviour m_sender;

	[SerializeField]
	public string m_function;
	// system

	Transform m_First_Pos;
	Transform m_Second_Pos;
	bool b_First = false;
	float f_change_delay = 0;

    public float start_Time_Offset;

    public float m_Time = 1f;
    public bool m_loop = true;

    public float f_TouchTime;
    public CGesture.EType m_BreakType = CGesture.EType.tap;

    public AnimationCurve scaleCurve;

    public bool m_AutoDisable;

    bool m_touched;

    /// <summary>
    /// Number of finished pulses after which the object is hidden; 0 means no limit. Only the
    /// single-point overload assigns it.
    /// </summary>
    int i_DisableCountTarget;
    int i_DisableCount;

	public void Start_Finger()
	{
		Initilization();

        if (m_anim != null)
        {
            m_anim.Init_AtStart();
        }

        // The scale is reset before the pulse takes over and sets it from the curve.
        transf.localScale = Vector3.one;

        m_touched = false;

        if (SoundManager.insta != null)
        {
            SoundManager.insta.PlaySound(ESound.s_FingerHelp);
        }

        if (m_DisableOnStart != null)
        {
            m_DisableOnStart.SetActive(false);
        }

        StartCoroutine(DelayedScale(m_Time, start_Time_Offset));
	}
	public void Start_Finger(Transform _start_pos, MonoBehaviour _sender, string _func, float _disableCounter)
	{
        // z is forced to -3 whatever the target's z is.
        transf.position = new Vector3(_start_pos.position.x, _start_pos.position.y, -3f);
		m_sender = _sender;
		m_function = _func;

        // The float is rounded: the default _time.z of 0.25 gives 0, which means endless pulsing,
        // and 2.6 gives 3 pulses.
        i_DisableCountTarget = Mathf.RoundToInt(_disableCounter);
        i_DisableCount = 0;

		Start_Finger();
	}
    public void Start_Finger_Double(Transform _first_pos, Transform _second_pos, float _change_pos_delay, MonoBehaviour _sender, string _func)
    {
        b_First = true;

        m_First_Pos = _first_pos;
        m_Second_Pos = _second_pos;

        f_change_delay = _change_pos_delay;

        transf.position = new Vector3(_first_pos.position.x, _first_pos.position.y, -3f);
        m_sender = _sender;
        m_function = _func;
        Start_Finger();
        // The swap coroutine reschedules itself indefinitely; only StopAllCoroutines on the break
        // gesture or deactivating the object ends it.
        StartCoroutine("IDelayedChangePos");
    }

    public override void OnGesture(CGesture gesture)
    {
        base.OnGesture(gesture);

        // With f_TouchTime 0 only the break gesture counts, and only once. Otherwise any touch in
        // progress starts a delayed completion and the break gesture completes at once; either
        // completes only once.
        if (f_TouchTime == 0)
        {
            if (!m_touched)
            {
                if (gesture.type == m_BreakType)
                {
                    OnTapped();
                }
            }
        }
        else if (!m_touched)
        {
            if (gesture.type == CGesture.EType.none)
            {
                // Gestures in progress arrive every frame, so several delayed completions can be
                // queued; only the first one fires OnTapped.
                StartCoroutine("IDelayedOnTapped");
            }

            if(gesture.type == m_BreakType)
            {
                StopAllCoroutines();
                OnTapped();
            }
        }
    }

    /// <summary>
    /// Completes after f_TouchTime unless completion has already happened.
    /// </summary>
    IEnumerator IDelayedOnTapped()
    {
        yield return new WaitForSeconds(f_TouchTime);
        if (!m_touched) OnTapped();
    }

    IEnumerator IDelayedChangePos()
    {
        yield return new WaitForSeconds(f_change_delay);

        // b_First starts true while the finger sits at the first point, so the first swap moves it
        // to the second point.
        b_First = !b_First;

        if (b_First)
        {
            transf.position = new Vector3(m_First_Pos.position.x, m_First_Pos.position.y, -3f);
        }
        else
        {
            transf.position = new Vector3(m_Second_Pos.position.x, m_Second_Pos.position.y, -3f);
        }

        StartCoroutine("IDelayedChangePos");
    }

	private void OnTapped()
	{
        m_touched = true;

        // This stops a new coroutine instance, not the running pulse; the pulse stops repeating
        // only through the m_touched check.
        StopCoroutine(DelayedScale(m_Time, 0));

		if (m_sender != null && m_function != null)
		{
            m_sender.SendMessage(m_function, SendMessageOptions.DontRequireReceiver);
		}

        if (m_AutoDisable)
        {
            Obj.SetActive(false);
        }
	}

    /// <summary>
    /// Each frame lerps from the curve's value at 0 toward its value at t, by t. For example,
    /// curve(0)=1 and curve(0.5)=1.4 at t=0.5 give a scale of 1.2. _startT lets only the first
    /// pulse skip into the curve; restarts begin at 0.
    /// </summary>
    IEnumerator DelayedScale(float aTime, float _startT)
    {
        float koef;

        koef = scaleCurve.Evaluate(0);

        Vector3 scale_1 = new Vector3(koef, koef, koef);
        Vector3 scale_2 = scale_1;

        for (var t = _startT; t < 1.0f; t += Time.deltaTime / aTime)
        {
            koef = scaleCurve.Evaluate(t);

            scale_2 = new Vector3(koef, koef, koef);

            transf.localScale = Vector3.Lerp(scale_1, scale_2, t);
            yield return null;
        }

        // The pulse ends exactly on the curve's value at 1.
        koef = scaleCurve.Evaluate(1);

        transf.localScale = new Vector3(koef, koef, koef);

        // Without a target, the pulse repeats while the finger is untouched and m_loop is set.
        // With a target, every finished pulse counts and the object hides once the count is
        // reached, even if no gesture ever came.
        if (i_DisableCountTarget == 0)
        {
            if (!m_touched && m_loop)
            {
                StartCoroutine(DelayedScale(m_Time, 0));
            }
        }
        else
        {
            i_DisableCount++;
            if (i_DisableCount >= i_DisableCountTarget)
            {
                Obj.SetActive(false);
            }
            else if (!m_touched && m_loop)
            {
                StartCoroutine(DelayedScale(m_Time, 0));
            }
        }

    }
}
