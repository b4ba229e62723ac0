/*
 * Shows bus progress as a sprite whose width scales with the progress fraction, and as an icon
 * moved that same fraction of the point-to-point distance from m_Point1.
 */
using UnityEngine;

public class map_Bus_Progress_Bar : GameObj_Base
{
	public Transform m_Point1;
	public Transform m_Point2;
	
	float f_distance;
	
	public Transform bar_Bus_Icon;
	public SpriteRenderer m_Progressor_Sprite;
	private Vector2 m_Progress_Sprite_Size;
	
	public override void Init()
	{
		base.Init();
		
		f_distance = (m_Point1.position - m_Point2.position).magnitude;
		m_Progress_Sprite_Size = m_Progressor_Sprite.size;
	}
	
	public override void Init_AtStart()
	{
        bar_Bus_Icon.position = m_Point2.position;
		// Resets the sprite to full width; the base size is stored once in Init.
		m_Progressor_Sprite.size = new Vector2(m_Progress_Sprite_Size.x * 1.0f , m_Progress_Sprite_Size.y);
        m_enabled = true;

    }
	
	public void UpdateBar(float _progress)
	{
        if (m_enabled)
        {
            // At progress 0.5, with a base width of 4 and a point distance of 6, the width becomes
            // 2 and the icon sits 3 units right of m_Point1.
            m_Progressor_Sprite.size = new Vector2(m_Progress_Sprite_Size.x * _progress, m_Progress_Sprite_Size.y);
            bar_Bus_Icon.localPosition = new Vector3(m_Point1.localPosition.x + f_distance * _progress, bar_Bus_Icon.localPosition.y, bar_Bus_Icon.localPosition.z);
        }
	}
}
