/*
 * Base for input receivers: it turns a zone given as screen fractions into pixels and marks on
 * each gesture whether the gesture ended inside it. Initilization activates the object and
 * registers it with the input class, and disabling the object unregisters it. Subclasses call the
 * base OnGesture first so m_InZone is current.
 */
using UnityEngine;

public class TouchReceiver : GameObj_Base
{ 
    #region# Base
    public Rect activeZone;
    protected Rect m_Resolution; // mouse/touch coordinates
    protected bool m_InZone;
    #endregion# Base

    #region#  Inited/ Included/ Removed from control 
    public override void Init()
    {
        base.Init();
        // With a 1920x1080 screen, a zone of (0, 0, 0.5, 1) becomes (0, 0, 960, 1080) in pixels.
        m_Resolution = new Rect(
                        Screen.width * activeZone.x,
                        Screen.height * activeZone.y,
                        Screen.width * activeZone.width,
                        Screen.height * activeZone.height);
    }

    public virtual void Initilization()
    {
        Obj.SetActive(true);
        InputClass.insta.AddController(this);
    }

    void OnDisable()
    {
        // The input class may already be destroyed, for example when the scene unloads, so it is
        // checked before use.
        if (InputClass.insta) InputClass.insta.RemoveController(this);
    }
    #endregion# Inited/ Included/ Removed from control

    #region# Touch Control Gestures
    public virtual void OnGesture(CGesture gesture)
    {
        // Only the end point is tested, so a gesture that starts outside but ends inside counts as
        // in the zone.
        m_InZone = m_Resolution.Contains(gesture.endPoint);
    }
    #endregion# Touch Control Gestures
}
