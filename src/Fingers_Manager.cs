/*
 * Singleton that owns the three hint fingers and starts the matching one from a CFingerPrms. Init
 * registers the static instance and activates the object, and Init_AtStart hides all three
 * fingers. StartFinger reads the points and timing differently for each finger kind.
 */
using UnityEngine;

/// <summary>
/// Finger Manager.
/// </summary>
public class Fingers_Manager : GameObj_Base
{
    public static Fingers_Manager insta;

	public C_Finger m_Finger_Touch;
    public C_FingerSlide m_Finger_Slide;
	public C_FingerFigure m_Finger_Figure;

    /// <summary>
    /// Init Finger Manager
    /// </summary>
    public override void Init()
    {
        base.Init();

        insta = this;

        gameObject.SetActive(true);
    }
    /// <summary>
    /// При начале сцены
    /// </summary>
    public override void Init_AtStart()
    {
        HideFingers();
    }

	/// <summary>
	/// View any finger
	/// </summary>
	public void StartFinger(CFingerPrms _prm)
	{
		// Touch with one point passes _time.z as the rounded pulse limit, and with two points
		// passes _time.x as the swap delay; any other number of points starts nothing. Slide uses
		// the first two points and the whole _time vector, and Figure uses every point.
		if(_prm._finger == EFinger.Touch)
		{
			if(_prm._points.Length == 1)
			{
                m_Finger_Touch.Start_Finger(_prm._points[0], _prm._senderScript, _prm._function, _prm._time.z);
			}
			else if(_prm._points.Length == 2)
			{
                m_Finger_Touch.Start_Finger_Double(_prm._points[0], _prm._points[1], _prm._time.x, _prm._senderScript, _prm._function);
			}
		}
        else if (_prm._finger == EFinger.Slide)
        {
            m_Finger_Slide.Start_Finger(_prm._points[0], _prm._points[1], _prm._time, _prm._senderScript, _prm._function);
        }
		else if (_prm._finger == EFinger.Figure)
		{
			m_Finger_Figure.Start_Finger(_prm._points, _prm._senderScript, _prm._function);
		}
	}

    /// <summary>
    /// Hide all fingers
    /// </summary>
    public void HideFingers()
    {
        // All three finger references must be assigned; each whole object is deactivated.
        m_Finger_Touch.Obj.SetActive(false);
        m_Finger_Slide.Obj.SetActive(false);
        m_Finger_Figure.Obj.SetActive(false);
    }
}
