/*
 * Drives a group of sliding UI buttons: Init registers the object as the static insta and
 * activates it, Init_AtStart then prepares each button, and the other methods move buttons on or
 * off screen. insta is set only in Init, so UI_Manager.insta stays null until Init has run.
 */
using UnityEngine;

public class UI_Manager : GameObj_Base
{
    public static UI_Manager insta;

    public UI_Button_Move but_Exit;
    public UI_Button_Move but_Score;
    public UI_Button_Move but_Site;
    public UI_Button_Move but_Play;
    public UI_Button_Move but_BackToMenu;


    public UI_Button_Move m_coin_Shop;
    public UI_Button_Move m_Bus_Progressor;
    //     <<<<<<<<<<<<<<_CUSTOM>>>>>>>>>>>>>>     
    public override void Init()
    {
        base.Init();

        insta = this;

        this.gameObject.SetActive(true);


    }

    //Init after all init manager
    public override void Init_AtStart()
    {
        but_Exit.Init_AtStart();
        but_Score.Init_AtStart();
        but_Site.Init_AtStart();
        but_Play.Init_AtStart();
        but_BackToMenu.Init_AtStart();

        m_coin_Shop.Init_AtStart();
        m_Bus_Progressor.Init_AtStart();

    }
    //     ======================================
    //=====| BASIC RULE for OBJECTS BEHAVIOUR |====
//=========================================================================
//-------------------------------------------------------------------------
    public void UI_GetOn()
    {
        // Only four buttons come on here; the back-to-menu button is shown separately through
        // UI_BackToMenu, and the coin shop and progress buttons are not moved by this class.
        but_Exit.GetOn();
        but_Site.GetOn();
        but_Score.GetOn();
        but_Play.GetOn();
    }

    public void UI_GetAway()
    {
        // The sound plays once per call, before all five buttons, back-to-menu included, are sent
        // away.
        SoundManager.insta.PlaySound(ESound.s_SideButton_Off);
        but_Exit.GetAway();
        but_Site.GetAway();
        but_Score.GetAway();
        but_Play.GetAway();
        but_BackToMenu.GetAway();
    }

    public void UI_BackToMenu(bool value)
    {
        if (value)
        {
            but_BackToMenu.GetOn();
        }
        else
        {
            but_BackToMenu.GetAway();
        }
    }
//     ======================================
//     <<<<<<<<<<<<<<_CUSTOM>>>>>>>>>>>>>> 
//=========================================================================
}
