/*
 * Adjusts an object's x position to the screen's aspect in play mode only. Either it pulls x
 * toward the center on screens narrower than the reference aspect, or it snaps x to the left edge,
 * center or right edge of the screen chosen by m_Anchor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class xCorrection : MonoBehaviour 
{
    public TextAnchor m_Anchor;
    public bool useAspectScale = true;

    public void Init()
    {
        // The component runs in the editor, so this keeps edits from moving the object.
        if (!Application.isPlaying) return;
        if (useAspectScale)
            XposCorrection();
        else
            XposCorrection2();
    }

    public virtual void XposCorrection()
    {
        float originalAspect = 1.77875f;
        float aspect = (float)Screen.width / Screen.height;
        // k above 1 means a narrower screen: at 4:3, aspect 1.333 gives k about 1.334, so x 6
        // becomes about 4.5; wider screens are left as they are.
        float k = originalAspect / aspect;
        Vector3 posTr = transform.position;
        if (k > 1f)
        {
            posTr.x /= k;
            transform.position = posTr;
        }
    }

    public void XposCorrection2()
    {
        // Only the upper and middle anchors move the object; any other anchor leaves it in place.
        // Only the world x of the screen point is used.
        if (m_Anchor == TextAnchor.UpperLeft) transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x, transform.position.y, transform.position.z);
        else if (m_Anchor == TextAnchor.UpperCenter) transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, 0, 0)).x, transform.position.y, transform.position.z);
        else if (m_Anchor == TextAnchor.UpperRight) transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, transform.position.y, transform.position.z);

        else if (m_Anchor == TextAnchor.MiddleLeft) transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height/2, 0)).x, transform.position.y, transform.position.z);
        else if (m_Anchor == TextAnchor.MiddleCenter) transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0)).x, transform.position.y, transform.position.z);
        else if (m_Anchor == TextAnchor.MiddleRight) transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height / 2, 0)).x, transform.position.y, transform.position.z);
    }
}
