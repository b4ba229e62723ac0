/*
 * Controls one animal card: it shows the animal as bought or locked, tracks three need bars, and
 * lets the player start its game only while every need is met. The UpdateMe result of each need
 * bar is kept as an accept flag. CheckAccepts blinks and shakes the bar of each unmet need, sets
 * the animator to good or sad, and clears b_Need_Check. Buying goes through m_ChooseAnimalManager;
 * BuyAnimal starts coins for the negated price, and Complite with nonzero money plays effects,
 * records the purchase, unlocks the card and closes the popup.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class scr_Animal_Selector : GameObj_Base
{
    public EAnimal_Type m_Type;
	public int i_AnimalCost = 1500;
    public int i_Game_Number;

    public bool b_Purchased;

    public Animator m_Animator;

    public TextMesh m_Animal_Text_Price; 

    public bool b_CollectSprites;
    
    public Transform m_Animal_Body;

    public TimeScale m_Animal_Scale;

    public SpriteRenderer[] m_AnimalSprites;
    public Color col_Purchased;
    public Color col_Locked;

    public GameObject m_Price_panel;
    public TextMesh m_Price_Text;
    public GameObject m_Locker;

    public ButtonBase m_Button_Play;
    public ButtonBase m_Button_Buy;
	
	public scr_Need_Bar m_Need_Food;
	public scr_Need_Bar m_Need_Clear;
	public scr_Need_Bar m_Need_Remont;
	
	private bool b_accept_food;
	private bool b_accept_clear;
	private bool b_accept_remont;
	
	public bool b_Need_Check = false;
	
	public SinColorBlinkers m_Food_Blinker;
	public SinColorBlinkers m_Clear_Blinker;
	public SinColorBlinkers m_Remont_Blinker;
	
	public Obj_Shaker m_Food_Shaker;
	public Obj_Shaker m_Clear_Shaker;
	public Obj_Shaker m_Remont_Shaker;
    
    public Choose_Animal_Manager m_ChooseAnimalManager;
    

    public override void Init()
    {
        base.Init();

        m_Animal_Text_Price.text = i_AnimalCost.ToString();
        
        // Needs count as met until the bars are first updated.
        b_accept_food = true;
        b_accept_clear = true;
        b_accept_remont = true;
    }
	
	public void Check_Emotion()
	{
        // Reads its time step from Find.dt instead of a parameter, and forces a check even when no
        // flag changed.
        float dt = Find.dt;

		b_accept_food = m_Need_Food.UpdateMe(dt);
		b_accept_clear = m_Need_Clear.UpdateMe(dt);
		b_accept_remont = m_Need_Remont.UpdateMe(dt);
		
		b_Need_Check = true;
		
		CheckAccepts();
	}

    public void Initialization(bool _purchased, float _food, float _clear, float _remont)
    {
        b_Purchased = _purchased;

        if(b_Purchased)
        {
            m_Price_panel.SetActive(false);
            m_Locker.SetActive(false);

            m_Button_Play.b_activated = true;
            m_Button_Buy.b_activated = false;

            for (int i = 0; i < m_AnimalSprites.Length; i++)
            {
                m_AnimalSprites[i].color = col_Purchased;
            }

            // Bought cards restore the saved need values; locked cards hide the bars instead, so
            // their accept flags keep their last values.
            m_Need_Food.Initialization(_food , true);
            m_Need_Clear.Initialization(_clear , true);
            m_Need_Remont.Initialization(_remont , true);
        }else{

            m_Price_panel.SetActive(true);
            m_Locker.SetActive(true);

            m_Button_Play.b_activated = false;
            m_Button_Buy.b_activated = true;

            for (int i = 0; i < m_AnimalSprites.Length; i++)
            {
                m_AnimalSprites[i].color = col_Locked;
            }

            m_Need_Food.Obj.SetActive(false);
            m_Need_Clear.Obj.SetActive(false);
            m_Need_Remont.Obj.SetActive(false);
        }


        // Runs a check now so the animator and the warnings match the new state.
        CheckAccepts();
    }
	
	public void PlayGame()
	{
		if(CheckAccepts())
		{
			// With all needs met, the game number goes to the current scene manager.
			Scene_Manager.insta.m_current_manager.Panel_Button_Pressed(i_Game_Number);
			
		}else{
            // With needs unmet, input is unblocked again after one second; CheckAccepts has
            // already shown the warnings.
            StartCoroutine("IDelayedUnblock");
		}
	}

	public bool CheckAccepts()
	{
		bool _result = true;
		
		// Every unmet need is flagged, not only the first, so several warnings can play at once.
		if(!b_accept_food)
		{
			_result = false;
			
			m_Food_Blinker.Play();
			m_Food_Shaker.Play();
		}
		if(!b_accept_clear)
		{
			_result = false;		
			
			m_Clear_Blinker.Play();
			m_Clear_Shaker.Play();	
		}
		if(!b_accept_remont)
		{
			_result = false;	
			
			m_Remont_Blinker.Play();	
			m_Remont_Shaker.Play();	
		}
		
		if(m_Animator != null && Obj.activeInHierarchy)
		{
			if(_result)
			{
				m_Animator.SetTrigger("good");
			}else{
				m_Animator.SetTrigger("sad");				
			}
		}
		
		b_Need_Check = false;

        return _result;
	}

    IEnumerator IDelayedUnblock()
    {
        yield return new WaitForSeconds(1.0f);

        Scene_Manager.insta.BlockControlCollider(false);
    }

	public void UpdateMe(float dt)
	{
        b_accept_food = m_Need_Food.UpdateMe(dt);
        b_accept_clear = m_Need_Clear.UpdateMe(dt);
        b_accept_remont = m_Need_Remont.UpdateMe(dt);
		
		// Checks only when Check_Emotion has asked for it; CheckAccepts then clears the request.
		if(b_Need_Check) CheckAccepts();
	}

	public void BuyButton()
	{	
		// With too little money this only unblocks input; otherwise m_ChooseAnimalManager handles
		// the purchase.
		if(Global.g_Player_Money >= i_AnimalCost)
		{
            m_ChooseAnimalManager.BuyAnimal(this, i_AnimalCost);

            
        }else{
            Scene_Manager.insta.BlockControlCollider(false);
        }
	}

    public void BuyAnimal()
    {
        if (Global.g_Player_Money >= i_AnimalCost)
        {
            // Money is checked again before the coins start; the amount passed is the negated
            // cost, -1500 at the default price.
            Coin_Manager.insta.StartCoins(true,
                false, m_ChooseAnimalManager.m_Buy_Button.transf,
                3,
                -i_AnimalCost,
                0.25f,
                this,
                m_ChooseAnimalManager.m_Buy_Button_Scale, ESound.s_None);

            
        }
    }

	public override void Complite(int _money)
	{
		SoundManager.insta.PlaySound(ESound.s_Coin_Buy);
		
		// With zero money only the coin sound plays.
		if(_money != 0)
		{
			Scene_Manager.insta.m_FinalSalut.Initilization();
			Scene_Manager.insta.m_FinalSalut.SpawnEffect(0.15f , 6 , 3);
			
			Animals_Manager.insta.PurchaseAnimal(this);
			// A newly bought animal starts with all three needs at 99.
			Initialization(true,99,99,99);

            m_ChooseAnimalManager.m_Popup_Window.DisablePanel();

            StartCoroutine(IDelayedScaleBody());
        }
    }

    IEnumerator IDelayedScaleBody()
    {
        // Keeps the popup blocker up for the popup's scale time plus 3.5 seconds before releasing
        // it.
        yield return new WaitForSeconds(m_ChooseAnimalManager.m_Popup_Window.m_TimeScale.m_TimeScale + 3.5f);

        m_ChooseAnimalManager.m_Popup_Window.m_Blocker.SetActive(false);
    }
}
