/*
 * Serializable level settings: bushes, bush points, monkey count and time pair.
 */
using UnityEngine;

[System.Serializable]
public class CGame5Level
{
    public g5_Bush[] _Bushes;
    public Transform[] _BushPoints;
    public int _Monkeys;
    public Vector2 _Time = new Vector2(60f, 30f);
}
