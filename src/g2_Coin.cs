/*
 * Shows a game 2 coin briefly. Spawn returns it to its original parent, activates it, asks
 * Coin_Manager to pay i_Coin_Value from its position, and hides it after 2 s through
 * IdelayedDisable.
 */
using UnityEngine;
using System.Collections;

public class g2_Coin : GameObj_Base 
{
	private Transform m_Parent;
	public int i_Coin_Value = 1;


	public override void Init()
	{
		base.Init();

		m_Parent = transf.parent;
	}


	public override void Init_AtStart()
	{
		transf.SetParent(m_Parent);
	}


	public override void Spawn()
	{
		transf.SetParent(m_Parent);

		Obj.SetActive(true);
		Coin_Manager.insta.StartCoins(true, true, transf, 1, i_Coin_Value, 0.2f, null, null, ESound.s_Coin_Game);
		
		StartCoroutine("IdelayedDisable");
	}


	private IEnumerator IdelayedDisable()
	{
		yield return new WaitForSeconds(2f);
		
		Obj.SetActive(false);
	}
}
