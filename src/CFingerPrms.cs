/*
 * Serializable settings for one finger hint: its kind, points, callback and three timing values.
 */
using UnityEngine;

[System.Serializable]
public class CFingerPrms
{
	public EFinger _finger;

	public Transform[] _points;

	public MonoBehaviour _senderScript;
	public string _function;

    public Vector3 _time = new Vector3(0.15f, 0.6f, 0.25f);
}
