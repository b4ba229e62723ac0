/*
 * Sets up one chained mine: Spawn places it at a world position, parents it to the road, and sizes
 * the chain and collider to the given length, with the mine at the end.
 */
using UnityEngine;

/// <summary>
/// Game_9, мины
/// </summary>
public class g9_Mine : GameObj_Base
{
    // Name // этот скрипт
    // Function // Описывает прстой объект мины.

    // параметры
    public SpriteRenderer m_Chain_render;
    public BoxCollider2D m_Collider;
    public Transform m_mine;
    // перемнные
    float f_mine_Y_offset = 0.05f;

    public void Spawn(Transform _road, Vector3 _pos, float _len)
    {
        transf.position = _pos;
        transf.SetParent(_road);
        m_Chain_render.size = new Vector2(m_Chain_render.size.x, _len);
        m_Collider.size = new Vector2(m_Collider.size.x, _len);
        // A half-length offset makes the collider span 0 to _len on local y; for 0.8 it is centred
        // at 0.4 and the mine sits at 0.75.
        m_Collider.offset = new Vector2(0f, _len/2);
        m_mine.localPosition = new Vector3(0, _len-f_mine_Y_offset, 0);
        Obj.SetActive(true);
    }
}
