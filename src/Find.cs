/*
 * Publishes per-frame delta times in static fields, scaled by a pause multiplier. SuspendGame and
 * ResumeGame start the shared timer, and Update then ramps the multiplier down to 0 or up to 1
 * over that time.
 */
using UnityEngine;

public class Find : MonoBehaviour 
{
	public static bool isGameSuspended = false;
	public static float timeMultiplierPause = 1f;
	[HideInInspector]
	public static Vector3 hiddenPoint = new Vector3(8888, 8888, 0);
	
	//delta time statics
	public static float dts;
	public static float dt;
	public static float dtf;
	
	//delta time own it
	private float m_LastRealTime;
	
	//timers
	CTimer	tSuspendGame;
	
	public void Awake()
	{
		tSuspendGame = new CTimer();
	}
	
	public void Init()
	{
		tSuspendGame	= new CTimer();
		// Resets the real-time reference; otherwise the first dts spans everything since startup.
		m_LastRealTime	= Time.realtimeSinceStartup;
	}
	
	void Update()
	{
		// dts uses real time, so the pause ramp keeps running when Time.timeScale is zero.
		dts					= Time.realtimeSinceStartup - m_LastRealTime;
		m_LastRealTime		= Time.realtimeSinceStartup;
		if (isGameSuspended) // Pause game
		{
			if (tSuspendGame.active)
			{
				// While suspending, the multiplier falls as w rises: w 0.25 gives 0.75.
				if (tSuspendGame.Update(dts))
				{
					timeMultiplierPause = 0.0f;
				}
				else
					timeMultiplierPause = 1.0f - tSuspendGame.w;
			}
		}
		else // Resume game
		{
			if (tSuspendGame.active)
			{
				if (tSuspendGame.Update(dts))
				{
					timeMultiplierPause = 1.0f;
				}
				else
					timeMultiplierPause = tSuspendGame.w;
			}
		}
		dt = Time.deltaTime * timeMultiplierPause;
	}
	
	void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed step.
		dtf	= Time.deltaTime	* timeMultiplierPause;
	}
	
	public void SuspendGame(float override_time)
	{
		isGameSuspended = true;
		if (tSuspendGame != null)
			tSuspendGame.Start(override_time);
	}
	
	public void ResumeGame(float override_time)
	{
		isGameSuspended = false;
		if (tSuspendGame != null)
			tSuspendGame.Start(override_time);
	}
}
