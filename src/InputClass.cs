/*
 * Collects touch and mouse input, turns each event into a CGesture and hands it to every
 * registered TouchReceiver. TouchCheck runs in both Update and LateUpdate, so each active touch is
 * delivered twice per frame; MouseCheck runs only when something calls it. One CGesture instance
 * is reused and overwritten for every event. SendGesture classifies each event and turns a tap
 * into doubleTap when it comes within doubleTouchTime of the previous tap. Init must be called to
 * set the static instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputClass : MonoBehaviour
{
    public static InputClass insta;

    private float m_TouchTime;
    private float m_MouseTime;

    public List<TouchReceiver> m_TouchReceivers = new List<TouchReceiver>();

    public int i_MaxTouches = 1;

    public float m_double_time
    {
        get { return doubleTouchTime; }
    }
    float doubleTouchTime = 0.25f;

    CGesture _gesture = new CGesture();

    public void Init()
    {
        insta = this;

        // Touches also show up as mouse button 0, so if MouseCheck is called too, a touch reaches
        // receivers through both paths.
        Input.simulateMouseWithTouches = true;
    }

    void Update()
    {
        TouchCheck();
    }

    private void LateUpdate()
    {
        TouchCheck();
    }

    public bool MouseCheck()
    {
        bool _check = false;

        if (Input.GetMouseButtonDown(0))
        {
            _gesture.startPoint = Input.mousePosition;
            _gesture.deltaPos = Vector2.zero;

            _gesture.phase = TouchPhase.Began;
            _gesture.timeTap = Time.time;
            m_MouseTime = Time.time;

            SendGesture(_gesture.startPoint, _gesture.startPoint, _gesture.timeTap, 1, _gesture.phase, _gesture.deltaPos);

            _check = true;
        }
        else if (Input.GetMouseButton(0))
        {
            // The press frame set endPoint to the press point, so the first drag delta is measured
            // from there.
            _gesture.deltaPos = (Vector2)Input.mousePosition - _gesture.endPoint;
            _gesture.endPoint = (Vector2)Input.mousePosition;

            _gesture.phase = TouchPhase.Moved;

            SendGesture(_gesture.startPoint, _gesture.endPoint, Time.time - m_MouseTime, 1, _gesture.phase, _gesture.deltaPos);

            _check = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            _gesture.deltaPos = (Vector2)Input.mousePosition - _gesture.endPoint; 
            _gesture.endPoint = (Vector2)Input.mousePosition;

            _gesture.SetType();
            
            _gesture.phase = TouchPhase.Ended;
            _gesture.timeTap = Time.time - m_MouseTime;

            SendGesture(_gesture.startPoint, _gesture.endPoint, _gesture.timeTap, 1, _gesture.phase, _gesture.deltaPos);

            _check = true;
        }
        

        return _check;
    }

    private void SendTouchToControllers(CGesture _gesture)
    {
        for (int i = 0; i < m_TouchReceivers.Count; i++)
        {
            if (m_TouchReceivers[i] != null)
            {
                m_TouchReceivers[i].OnGesture(_gesture);
            }
        }
    }
    /// <summary>
    /// Duplicates are ignored, so a receiver gets each gesture once per send.
    /// </summary>
    public void AddController(TouchReceiver _touch)
    {
        bool _check = false;
        for (int i = 0; i < m_TouchReceivers.Count; i++)
        {
            if (m_TouchReceivers[i] == _touch)
            {
                _check = true;
                break;
            }
        }

        if (!_check)
        {
            m_TouchReceivers.Add(_touch);
        }
    }
    /// <summary>
    /// Removes only the first match, which is enough because AddController keeps entries unique.
    /// </summary>
    public void RemoveController(TouchReceiver _touch)
    {
        for (int i = 0; i < m_TouchReceivers.Count; i++)
        {
            if (m_TouchReceivers[i] == _touch)
            {
                m_TouchReceivers.RemoveAt(i);
                break;
            }
        }
    }

    private void TouchCheck()
    {
        if (Input.touches != null && Input.touches.Length > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                // rawPosition is where the touch began, so an ended touch that travelled more than
                // 25 pixels counts as a swipe; Touch.deltaTime is the time since the touch last
                // changed.
                SendGesture(Input.touches[i].rawPosition, Input.touches[i].position, Input.touches[i].deltaTime, Input.touches[i].tapCount, Input.touches[i].phase, Input.touches[i].deltaPosition);
            }
        }
    }
    private void SendGesture(Vector2 arg1, Vector2 arg2, float timer, int tapCount, TouchPhase phase, Vector2 _deltaPos)
    {
        _gesture.startPoint = arg1;
        _gesture.endPoint = arg2;
        _gesture.deltaPos = _deltaPos;
        _gesture.timeTap = timer;
        _gesture.tapCount = tapCount;
        _gesture.phase = phase;

        if (_gesture.SetType())
        {
            // Trace: a tap at 1.00 s stores 1.00, and a tap at 1.20 s is 0.20 later, so it becomes
            // doubleTap and resets the stamp to 0. A third tap at 1.35 s is then a plain tap.
            if (Time.time - m_TouchTime <= doubleTouchTime)
            {
                _gesture.type = CGesture.EType.doubleTap;
                m_TouchTime = 0;
            }
            else
            {
                m_TouchTime = Time.time;
            }
        }


        SendTouchToControllers(_gesture);
    }
}
