/*
 * Holds a value that moves linearly from a to b over the timer's duration, driven by Update with a
 * delta time; the counting itself comes from CTimer.
 */
using UnityEngine;

public class CLerpTimer : CTimer 
{
	public float a;
	public float b;
	public float val;

	public CLerpTimer (float set_a, float set_b, float set_time, bool need_start)
		: base(set_time, need_start)
	{
		a = set_a;
		b = set_b;
		if (need_start) val = a;
	}

	public CLerpTimer (float set_a, float set_b, float set_time)
		: base(set_time)
	{
		a = set_a;
		b = set_b;
		val = a;
	}

	public override void Start (float set_time)
	{
		base.Start (set_time);
		val = a;
	}

	public override void Start ()
	{
		base.Start ();
		val = a;
	}

	public override void Stop ()
	{
		base.Stop ();
	}

	public override bool Update (float dt)
	{
		if (this.active) {
			curTime -= dt;
			// w is the elapsed fraction: with time 2 and curTime 1.5, w is 0.25, so a=0, b=10
			// gives val 2.5.
			w = 1f - (curTime / time);
			val = Mathf.Lerp (a, b, w);

			// Update returns true only on the call where the countdown passes zero, and after
			// snapping val to b.
			if (curTime < 0)
			{
				val = b;
				w = 1;
				active = false;
				return true;
			}
		}
		return false;
	}
}
