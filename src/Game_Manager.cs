/*
 * Base for a mini-game: it resets shared UI, sound and scene state, and steps items on and off the
 * screen. Init_AtStart registers the manager as the scene's current one and resets every listed
 * game object and item, so it must run before any item activation. BackButton stops sound loops,
 * blocks control and switches back to the choose-animal scene after time_back seconds. The
 * remaining virtual hooks are left empty for game-specific subclasses to fill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Game_Manager : MonoBehaviour
{

    #region# Calling Help Measures and Scripts
    public int i_Game_Number;
    public CFingerPrms[] m_Help_Fingers;
    #endregion# Calling Help Measures and Scripts
   
    #region# UI
    public bool b_BackButtonAtStart = true;
    public bool b_CoinShopAtStart = true;
    #endregion# UI

    #region# Measures
    public float time_back = 0.75f;
    public float time_start = 1f;
    public float time_finish = 2f;
    #endregion# Measures

    #region# Items / Routine go back from scene
    public G_Following_Item[] m_Items;
    protected int i_current_item;
    #endregion# Items

    #region# Just To Activate/Deactivate 
    public GameObj_Base[] m_all_GameObj;
    [HideInInspector]
    public bool m_Playing;
    [HideInInspector]
    public int m_JobCounter;
    #endregion# Just To Activate/Deactivate

    #region# Back to Choose Animal Pillow
    protected bool m_back_button_pressed;
    #endregion# Back to Choose Animal Pillow

    #region# Inited Once
    protected bool m_inited;
    public virtual void Init()
    {
        m_inited = true;
    }
    #endregion# Inited

    #region# Events
    public virtual void Init_AtStart()
    {
        // Coroutines from a previous run are stopped so a pending back-switch cannot fire into a
        // new game.
        StopAllCoroutines();
        Scene_Manager.insta.m_current_manager = this;
        Scene_Manager.insta.BackGameButton(this);
        if (b_BackButtonAtStart)
        {
            UI_Manager.insta.but_BackToMenu.GetOn();
        }
        if (b_CoinShopAtStart)
        {
            UI_Manager.insta.m_coin_Shop.GetOn();
        }
        m_Playing = false;
        m_JobCounter = 0;
        // -1 makes the first NextItemActivation move item 0 on screen.
        i_current_item = -1;
        m_back_button_pressed = false;

        for (int i = 0; i < m_all_GameObj.Length; i++)
        {
            m_all_GameObj[i].Init_AtStart();
        }
        for (int i = 0; i < m_Items.Length; i++)
        {
            // Items start hidden; each one is activated when it is moved on screen.
            m_Items[i].Obj.SetActive(false);
        }
    }

    public virtual void ActivateControl()
    {
            
    }

    public virtual void StartGame()
    {

    }

    public virtual void BackButton()
    {
        m_back_button_pressed = true;
        if (b_CoinShopAtStart)
        {
            UI_Manager.insta.m_coin_Shop.GetAway();
        }
        SoundManager.insta.StopSoundLoop();
        SoundManager.insta.StopSoundLoop_2();
        SoundManager.insta.StopSoundLoop_3();
        // Control is blocked during the delay so no input reaches the game being left.
        Scene_Manager.insta.BlockControlCollider(true);
        StartCoroutine(BackToChooseGameDelayed());
    }

    IEnumerator BackToChooseGameDelayed()
    {
        UI_Manager.insta.but_BackToMenu.GetAway();

        // With the default 0.75, the scene switches 0.75 s after the button press.
        yield return new WaitForSeconds(time_back);
        Scene_Manager.insta.SwitchScene(this.gameObject, Scene_Manager.insta.m_Choose_Animal);
    }

    public virtual void FinishGame()
    {
        Scene_Manager.insta.BlockControlCollider(true);
        m_Playing = false;
        Scene_Manager.insta.m_Stars_PS_Fullscreen.SetActive(true);
        SoundManager.insta.PlaySound(ESound.s_Magic_1);
    }

    public virtual void StartTouch()
    {

    }

    public virtual void EndTouch()
    {

    }
    /// <summary>
    /// Call from each item after moving on screen
    /// </summary>
    public virtual void Event1_On_Screen()
    {
                
    }
    /// <summary>
    /// Call after last item moving from screen
    /// </summary>
    public virtual void Event2_Off_Screen()
    {

    }

    public virtual void JobComplite()
    {
        m_JobCounter++;
    }

    public virtual void Taken()
    {

    }

    public virtual void SetColor(Color _color)
    {

    }
    #endregion# Events

    public virtual void Panel_Button_Pressed(int _num)
    {
  
    }

    public virtual void CheckBlock(bool value)
    {

    }

    public virtual void Complite(string _string, bool _value)
    {

    }

    #region# Move items to screen/ Next Item activaion
    /// <summary>
    /// Routine end activation
    /// </summary>
    public virtual void NextItemActivation()
    {
        i_current_item++;
        // Moves on by one each call, so it must not be called once the last item is current.
        m_Items[i_current_item].Item_Move_On_Screen();
    }

    /// <summary>
    /// Routine end activation
    /// </summary>
    public virtual void CurrentItemDezactivation()
    {
        // Needs an item index set by ItemActivation or NextItemActivation; at the initial -1 it
        // indexes out of range.
        m_Items[i_current_item].Item_Move_Off_Screen();
    }
    /// <summary>
    /// FIRST STEP ACTIVATION
    /// </summary>
    public virtual void ItemActivation(int _num)
    {
        i_current_item = _num;
        m_Items[_num].Item_Move_On_Screen();
    }
    #endregion# Activate To Screen/ Next Item Activaion
}
