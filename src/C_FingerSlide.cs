/*
 * Swipe hint: the finger waits, slides from startPos by m_Offset, rests, and repeats until the
 * required gesture arrives, and then it sends the configured message once and may hide itself.
 * m_Time packs three durations: x is the wait with the finger raised, y is the travel time and z
 * is the rest at the end. m_Offset is inherited, because it is not declared in this class.
 * m_swiped makes completion happen only once and stops the loop from restarting.
 */
using UnityEngine;
using System.Collections;

public class C_FingerSlide : TouchReceiver
{
	Vector3 startPos;

	private bool m_swiped;

	public float f_TouchTime;
    public CGesture.EType m_BreakType = CGesture.EType.swipe;

	public MonoBehaviour m_sender;
	public string m_function;

    public bool m_StartFromCurrentPo = true;

    public bool m_AutoDisable;

    public GameObject _fingerOff;
    public GameObject _fingerOn;

    public Vector3 m_Time = new Vector3(0.15f, 1.0f, 0.25f);

	/// <summary>
	/// Init finger
	/// </summary>
	public void Start_Finger()
	{
		Initilization();

		if (m_StartFromCurrentPo)
		{
			transform.position = startPos;
		}

        m_swiped = false;

        if (SoundManager.insta != null)
        {
            SoundManager.insta.PlaySound(ESound.s_FingerHelp);
        }

		StartCoroutine("DelayedSwipe");
	}
	public void Start_Finger(Transform _start_pos, Transform _end_pos, Vector3 _time, MonoBehaviour _sender, string _func)
	{
		startPos = new Vector3(_start_pos.position.x, _start_pos.position.y, -3f);
		// Both ends are placed at z -3, so the offset has no z part; a start at (1,2) and an end
		// at (4,2) give an offset of (3,0,0).
		m_Offset = new Vector3(_end_pos.position.x, _end_pos.position.y, -3f) - startPos;

		m_Time = _time;

		m_sender = _sender;
		m_function = _func;

		Start_Finger();
	}

    public override void OnGesture(CGesture gesture)
    {
        base.OnGesture(gesture);

        if (f_TouchTime == 0)
        {
            if (!m_swiped)
            {
                if (gesture.type == m_BreakType)
                {
                    OnSwiped();
                }
            }
        }
        else if (!m_swiped)
        {
            if (gesture.type == CGesture.EType.none)
            {
                StartCoroutine(IDelayedOnTapped());
            }

            if (gesture.type == m_BreakType)
            {
                // Also cancels pending delayed completions along with the swipe loop.
                StopAllCoroutines();
                OnSwiped();
            }
        }
    }

    IEnumerator IDelayedOnTapped()
    {
        yield return new WaitForSeconds(f_TouchTime);
        if (!m_swiped) OnSwiped();
    }

    void OnSwiped()
	{
        m_swiped = true;

        // Stopping by name works because DelayedSwipe is always started by name, including its
        // self-restart.
        StopCoroutine("DelayedSwipe");

		if (m_sender != null && m_function != null)
		{
			m_sender.SendMessage(m_function, SendMessageOptions.DontRequireReceiver);
		}

        if (m_AutoDisable)
        {
            Obj.SetActive(false);
        }
	}
    IEnumerator DelayedSwipe()
    {
        // The finger is placed at startPos at the start of every pass, whatever
        // m_StartFromCurrentPo is.
        transform.position = startPos;
        Vector3 tPos = startPos + m_Offset;

        _fingerOff.SetActive(true);
        _fingerOn.SetActive(false);

        yield return new WaitForSeconds(m_Time.x);

        _fingerOff.SetActive(false);
        _fingerOn.SetActive(true);

        // With y = 1.0 at 60 fps this takes about 60 frames; the position then snaps to the exact
        // end.
        for (var t = 0f; t < 1f; t += Time.deltaTime / (m_Time.y))
        {
            transform.position = Vector3.Lerp(startPos, tPos, t);

            yield return null;
        }

        transform.position = tPos;

        _fingerOff.SetActive(true);
        _fingerOn.SetActive(false);

        yield return new WaitForSeconds(m_Time.z);

        if (!m_swiped)
        {
            StartCoroutine("DelayedSwipe");
        }
    }
}
