using UnityEngine;

/// <summary>
/// Game_10, рыба
/// </summary>
public class g10_Fish : GameObj_Base
{
    // Name // этот скрипт
    // Function // Описывет поведение рыбки.

    public Animator m_Animator;

    /// <summary>
    /// Спавнит рыбу
    /// </summary>
    public void Spawn(Vector2 _pos, Transform _parent)
    {
        transf.SetParent(_parent);
        // Z comes from m_Offset so fish keep their depth order under any parent.
        transf.localPosition = new Vector3(_pos.x, _pos.y, m_Offset.z);
        Obj.SetActive(true);
        m_Animator.speed = 1;
    }

    public override void Touched()
    {
        // A touched fish freezes its animation frame; Spawn sets the speed back to 1.
        m_Animator.speed = 0;
    }
}
