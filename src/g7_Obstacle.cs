/*
 * CG7Obstacle describes one spawnable type for the generator: a height range, a weight curve, the
 * per-row interval written into _temp_range, and a pool. CG7Obst_Counters maps height to a
 * lane-count curve. g7_Obstacle spawns by parenting and setting a local position, and Touched
 * records the frog and starts the time scaler.
 */
using UnityEngine;

[System.Serializable]
public class CG7Obstacle
{
    public EG7Obstacle _name;
    public Vector2 _range = new Vector2(0, 100);
    public AnimationCurve _curve;
    public Vector2 _temp_range;
    public g7_Obstacle[] _obstacles;
}

[System.Serializable]
public class CG7Obst_Counters
{
    public Vector2 _range = new Vector2(0, 100);
    public AnimationCurve _curve;
}

public class g7_Obstacle : GameObj_Base
{
    public EG7Obstacle m_name;
    public TimeScale m_Scaler;

    public g7_Frog m_Frog;

    public override void Init_AtStart()
    {
        m_Frog = null;
    }

    public virtual void Spawn(Vector2 _pos, Transform _parent)
    {
        transf.SetParent(_parent);
        transf.localPosition = new Vector3(_pos.x, _pos.y, m_Offset.z);
        Obj.SetActive(true);
    }

    public virtual void Touched(g7_Frog _frog)
    {
        m_Frog = _frog;
        m_Scaler.StartScale();
    }
}
