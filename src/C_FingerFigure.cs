/*
 * Finger hint that travels along a path of points. It either wraps round endlessly or, with
 * m_BreakLoop, jumps back to the first point and briefly shows the raised finger before each new
 * pass. CalculatePoint picks the next segment and starts Mover, which moves the finger over
 * t_TimeMove seconds and then calls CalculatePoint again, so the motion lasts as long as the
 * object is active. The break gesture, or a held touch after f_TouchTime, leads to OnTapped, which
 * sends the message, hides the object and sets _used.
 */
using UnityEngine;
using System.Collections;

public class C_FingerFigure : TouchReceiver
{
    public float t_TimeMove = 0.5f;
    public float f_TouchTime;
    float f_startTouchTime;
    public CGesture.EType m_BreakType;

	public Transform[] m_points;
	public bool m_BreakLoop = true;
	int _pointNum;

	Vector3 point1;
	Vector3 point2;

	// system
	[SerializeField]
	public MonoBehaviour m_sender;

	[SerializeField]
	public string m_function;
	// system

    public GameObject _fingerOff;
    public GameObject _fingerOn;

    [HideInInspector]
    public bool _used;

	public void Start_Finger()
	{
		Initilization();

        _used = false;

        if (m_BreakLoop)
        {
            _fingerOff.SetActive(true);
        }
	}
	public void Start_Finger(Transform[] _points, MonoBehaviour _sender, string _func)
	{
		m_points = _points;

		m_sender = _sender;
		m_function = _func;

		_pointNum = 0;
		Vector3 _pos = m_points[_pointNum].position;
		transform.position = _pos;

		Start_Finger();

		gameObject.SetActive(true);

        if (SoundManager.insta != null)
        {
            SoundManager.insta.PlaySound(ESound.s_FingerHelp);
        }

		CalculatePoint();
	}
	void CalculatePoint()
	{
		point1 = m_points[_pointNum].position;

        _pointNum++;
		// Trace with three points and m_BreakLoop: segments 0→1 and 1→2, then the index reaches 3
		// and the path restarts at 0→1 after 0.25 s. Without m_BreakLoop the sequence runs 0→1,
		// 1→2, 2→0, 0→1. With m_BreakLoop at least two points are needed.
		if(_pointNum == m_points.Length)
		{
			if (!m_BreakLoop)
			{
				_pointNum = 0;
			}
			else
			{
				point1 = m_points[0].position;

				_pointNum = 1;

                _fingerOff.SetActive(true);
                _fingerOn.SetActive(false);
			}
		}


		point2 = m_points[_pointNum].position;

		if(_pointNum == 1 && m_BreakLoop)
		{
			StartCoroutine(Mover(0.25f));
		}
		else
		{
			StartCoroutine(Mover(0.05f));
		}
	}

	IEnumerator Mover (float _delay)
	{
		yield return new WaitForSeconds(_delay);

        _fingerOff.SetActive(false);
        _fingerOn.SetActive(true);

        for (var t = 0f; t < 1f; t += Time.deltaTime / t_TimeMove)
        {
			Vector3 tPos = Vector3.Lerp(point1, point2, t);
			// z is kept from the current position, so only x and y follow the path.
			tPos.z = transf.position.z;

			transf.position = tPos;

			yield return null;
        }
			
		CalculatePoint();
	}

    public override void OnGesture(CGesture gesture)
    {
        base.OnGesture(gesture);
        
		if (f_TouchTime == 0)
        {
            if (gesture.type == m_BreakType)
            {
                OnTapped();
            }
        }
        else
        {
            if (gesture.type == CGesture.EType.none)
            {	
                // Every in-progress gesture while f_TouchTime is non-zero schedules its own
                // delayed OnTapped.
                StartCoroutine(IDelayedOnTapped());
            }
        }
    }

    IEnumerator IDelayedOnTapped()
    {
        yield return new WaitForSeconds(f_TouchTime);
        OnTapped();
    }

	private void OnTapped()
	{
		if (m_sender != null && m_function != null)
		{
			m_sender.SendMessage(m_function, SendMessageOptions.DontRequireReceiver);
		}

        Obj.SetActive(false);
        _used = true;
	}
}
