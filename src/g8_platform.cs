/*
 * Exposes the platform's BoxCollider2D, whose width Game_8_Manager uses for spacing.
 */
using UnityEngine;
using UnityEngine.Events;

public class g8_platform : GameObj_Base
{
	public BoxCollider2D m_Collider;

	public override void Init()
	{
		base.Init();
	}
}
