/*
 * Base for lane obstacles: Spawn stores the lane index, which stays -1 until the first spawn.
 */
using UnityEngine;

public class g12_Obstacle : GameObj_Base
{
    public SpriteRenderer m_Render;
    public int i_Line = -1;
    public virtual void Spawn(int _line)
    {
        i_Line = _line;
    }    
}
