/*
 * Obstacle base that records its lane index when spawned and shows itself.
 */
using UnityEngine;

public class g6_Obstacle : GameObj_Base
{
    public int i_Line = -1;

    public virtual void Spawn(int _line)
    {
        i_Line = _line;
        Obj.SetActive(true);
    }
}
