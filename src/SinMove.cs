/*
 * Bobs an object up and down on a sine wave around the position it had at Init. Play restarts the
 * phase and keeps the current depth.
 */
using UnityEngine;

public class SinMove : GameObj_Base
{
    // amplitudes
    public float yAmpl = 1f;
    // angular frequencies
    public float ySpeed = 1f;
    Vector3 startPos;
    float yAngle = 0f;
    float zPos = 0f;
    public bool m_enable = true;

    // Use this for initialization
    override public void Init()
    {
        base.Init();
        startPos = transf.position;
        yAngle = 0f;
        zPos = transf.position.z;
    }

    public void Play()
    {
        yAngle = 0f;
        zPos = transf.position.z;
        SetEnable(true);
    }

    public void Stop()
    {
        SetEnable(false);
    }

    void SetEnable(bool value)
    {
        m_enable = value;
    }

    void LateUpdate()
    {
        if (!m_enable) return;

        float dt = Time.deltaTime;

        yAngle += dt * ySpeed;

        // x and y come from the Init position, so moving the object later has no effect; ySpeed is
        // in radians per second.
        transf.position = new Vector3 (startPos.x, startPos.y + Mathf.Sin(yAngle) * yAmpl, zPos);
    }
}
