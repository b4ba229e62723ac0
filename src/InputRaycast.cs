/*
 * Turns tap gestures inside the receiver's screen zone into button presses by casting a 3D ray
 * from the camera against a button layer.
 */
using UnityEngine;

#region# 
public class InputRaycast : TouchReceiver
{
    #region Vars
    Camera m_Camera;
    public LayerMask m_ButtonLayer;
    #endregion
    #region Inited
    public override void Init()
    {
        base.Init();
        m_Camera = Camera.main;
        // Registers itself with the input class right away instead of waiting for Initilization.
        InputClass.insta.AddController(this);

    }
    #endregion
    #region Gestures
    public override void OnGesture(CGesture gesture)
    {
        base.OnGesture(gesture);
        // The zone is checked against the gesture's end point, but the ray uses its start point.
        if (!m_InZone) return;
        if (gesture.type == CGesture.EType.tap)
        {
            Ray ray = m_Camera.ScreenPointToRay(gesture.startPoint);
            RaycastHit hit;
            // 3D physics with a 100-unit ray, so only colliders on m_ButtonLayer respond.
            if (Physics.Raycast(ray, out hit, 100, (int)m_ButtonLayer))
            {
                if (hit.collider != null)
                {
                    // A ButtonBase takes precedence; UI_Panel_Button is tried only when none is on
                    // the hit object.
                    ButtonBase _but = hit.collider.gameObject.GetComponent<ButtonBase>();
                    if (_but != null)
                    {
                        _but.ButtonPressed();
                    }
                    else
                    {
                        UI_Panel_Button _panelBut = hit.collider.gameObject.GetComponent<UI_Panel_Button>();
                        if (_panelBut != null) _panelBut.ButtonPressed();
                    }
                }
            }
        }
    }
    #endregion
}
#endregion
