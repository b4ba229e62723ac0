/*
 * Plays a_sound whenever the object is enabled, if SoundManager exists.
 */
using UnityEngine;

public class Play_Sound_On_Enable : MonoBehaviour 
{
	public ESound a_sound;

	void OnEnable()
	{
		if (SoundManager.insta != null)
			SoundManager.insta.PlaySound(a_sound);
	}
}
