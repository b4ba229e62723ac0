/*
 * Counts a duration down through repeated Update(dt) calls, keeping remaining time in curTime and
 * progress from 0 to 1 in w; Update returns true once, on the call that takes curTime below zero,
 * and then the timer stays inactive until Start or StartContinue runs again.
 */
using UnityEngine;

[System.Serializable]
public class CTimer
{
    public bool active;
    public float time;
    protected float curTime;
    public float w;

    public CTimer(float set_time, bool need_start)
    {
        if (need_start) { Start(set_time); }
        else { time = set_time; Stop(); }
    }
    public CTimer(float set_time)
    {
        Start(set_time);
    }

    public CTimer()
    {
        time = 0;
        Stop();
    }

    public float GetCurTime { get { return curTime; } }

    public virtual void SetTime(float set_time)
    {
        time = set_time;
        curTime = set_time;
        w = 0.0f;
    }

    public virtual void StartContinue(float set_time, float _w)
    {
        time = set_time;
        // Resumes partway through: set_time 4 with _w 0.25 leaves curTime at 3, so w already reads
        // 0.25 and one second counts as done.
        curTime = set_time * (1f - _w);
        w = _w;
        active = true;
    }

    public virtual void Start(float set_time)
    {
        active = true;
        time = set_time;
        curTime = set_time;
        w = 0.0f;
    }

    public virtual void Start()
    {
        // A negative stored duration leaves the timer inactive and curTime unchanged.
        active = time >= 0;
        if (active)
        {
            curTime = time;
            w = 0.0f;
        }
    }

    public virtual void Stop()
    {
        active = false;
        curTime = -1.0f;
    }

    public virtual bool Update(float dt)
    {
        if (active)
        {
            curTime -= dt;
            w = 1.0f - curTime / time;
            //Отработал
            if (curTime < 0)
            {
                w = 1.0f;
                active = false;
                return true;
            }
        }
        return false;
    }
}
