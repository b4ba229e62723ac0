/*
 * Handles a game 1 coin that records its original parent at Init and, when b_Parent is set,
 * returns to that parent on reset and on Spawn. Touched clears m_enabled, which the cheetah checks
 * so a coin pays only once. It then hides the animation and hands the i_Coin_Value payout to
 * Coin_Manager.
 */
using UnityEngine;

public class g1_Coin : GameObj_Base 
{
	public SpriteObjAnimation m_Animator;
	private Transform m_Parent;
	public bool b_Parent = true;
	public int i_Coin_Value = 1;


	public override void Init()
	{
		base.Init();

		m_Parent = transf.parent;
	}


	public override void Init_AtStart()
	{
		if(b_Parent){
			transf.SetParent(m_Parent);
		}
	}


	public override void Spawn()
	{
		if(b_Parent){
			transf.SetParent(m_Parent);
		}

		m_Animator.Obj.SetActive(true);
		Obj.SetActive(true);
		m_Animator.PlayAnimation();
		m_enabled = true;
	}


	public override void Touched()
	{
		m_enabled = false;
		m_Animator.StopAnimation();
		m_Animator.Obj.SetActive(false);
		
		Coin_Manager.insta.StartCoins(true, true, transf, 1, i_Coin_Value, 0.2f, null, null, ESound.s_Coin_Game);
	}
}
