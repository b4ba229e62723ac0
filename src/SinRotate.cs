/*
 * Sways an object's local z rotation around its Init rotation on a sine wave. It runs only while
 * both m_enabled and the component are on.
 */
using UnityEngine;

public class SinRotate : GameObj_Base
{
    // amplitudes
    public float zAmpl = 1f;
    // angular frequencies
    public float zSpeed = 1f;
    public bool b_Autostart = false;
    Vector3 startRot;
    float zAngle = 0f;

    // Use this for initialization
    override public void Init()
    {
        base.Init();
        startRot = transf.localRotation.eulerAngles;
        // A non-zero m_Offset gives a random whole-number starting phase between its x and y, so
        // several copies sway out of step.
        zAngle = m_Offset == Vector3.zero ? 0f : Mathf.Round(Random.Range(m_Offset.x, m_Offset.y));
    }

    override public void Init_AtStart()
    {
        m_enabled = b_Autostart;
    }

    public void Play()
    {
        SetEnable(true);
    }

    public void Stop()
    {
        SetEnable(false);
    }

    void SetEnable(bool value) 
    {
        m_enabled = value;
        // Also toggles the component so LateUpdate is not called while stopped.
        enabled = value;
    }

    void LateUpdate()
    {
        if (!m_enabled) return;

        float lerpStep = Time.deltaTime;

        zAngle += lerpStep * zSpeed;
        float newAngle = startRot.z + Mathf.Sin(zAngle) * zAmpl;
        // Blending with a factor of deltaTime eases toward the sine target instead of snapping,
        // which damps and delays the swing.
        transf.localRotation = Quaternion.Lerp(transf.localRotation, Quaternion.Euler(new Vector3(0f, 0f, newAngle)), lerpStep);
    }
}
