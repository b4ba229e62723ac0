/*
 * Shows the end-of-game panel with the coin count and either a distance or a time result, and
 * keeps a per-game best score in PlayerPrefs. StartPanel fills the counters, places the on and off
 * points relative to the camera, checks the record and drops the panel in. When the panel reports
 * through CheckBlock, a true value plays the new-record pulse if one was set, and a false value
 * reports back to the game manager stored by StartPanel.
 */
using UnityEngine;

public class Final_Panel_Manger : Game_Manager
{
    public static Final_Panel_Manger insta;

    public FallDown_Panel_game m_FallDown_Panel;
           
    public GameObject m_Timer_sprite;
    public TextMesh txt_Timer_Counter;
    public Sprite[] m_Distance_Sprites;
    public SpriteRenderer m_Distance_Render;
    public GameObject m_Distance_sprite;
    public TextMesh txt_Distance_Counter;
    public TextMesh txt_Coins_Counter;

    public TimeScale m_NewRecordScale;

    /// <summary>
    /// Prefix of the PlayerPrefs key; the game number is appended, so game 5 uses "record_5".
    /// </summary>
    string str_record = "record_";
    bool b_new_record;
    Game_Manager m_Game_Manager;

    public Transform m_point_On;
    public Transform m_point_Off;
    public float f_Y_on = 0.1f;
    public float f_Y_off = 1.85f;

    #region#  Inited
    public override void Init()
    {
        base.Init();
        insta = this;
        gameObject.SetActive(true);
    }
    #endregion# Inited
        
    #region# Panel_Open
    public void StartPanel(Game_Manager _game_manager, int _coins, bool _distance, int _dist_counter, int _distance_sprite_number, bool _time, int _time_counter)
    {
        UI_Manager.insta.but_BackToMenu.GetAway();

        // Distance counting
        m_Distance_Render.sprite= m_Distance_Sprites[_distance_sprite_number];

        // Measure
        m_point_On.position = new Vector3(0,Camera.main.transform.position.y+ f_Y_on, m_point_On.position.z);
        m_point_Off.position = new Vector3(0, Camera.main.transform.position.y + f_Y_off, m_point_On.position.z);

        m_Game_Manager = _game_manager;

        m_NewRecordScale.Obj.SetActive(false);
        b_new_record = false;

        txt_Coins_Counter.text = _coins.ToString();

        m_Distance_sprite.SetActive(_distance);
        txt_Distance_Counter.gameObject.SetActive(_distance);
        txt_Distance_Counter.text = _dist_counter.ToString();

        m_Timer_sprite.SetActive(_time);
        txt_Timer_Counter.gameObject.SetActive(_time);
        txt_Timer_Counter.text = _time_counter.ToString();

        // The distance counter is the compared score when distance is shown, otherwise the time
        // counter.
        VerifyRecord(_game_manager.i_Game_Number, _distance?_dist_counter: _time_counter);

        m_FallDown_Panel.EnablePanel();
    }
    #endregion# Panel_Open

    #region# Panel Close/ Activate to play
    
    /// <summary>
    /// The inherited m_Playing picks the second argument sent back to the stored manager.
    /// </summary>
    public override void CheckBlock(bool value)
    {
        if (value)
        {
            if (b_new_record)
                m_NewRecordScale.StartScale();
        }
        else
        {
            if (!m_Playing)
            {
                m_Game_Manager.Complite("falldown_panel", false);
            }
            else
            {
                m_Game_Manager.Complite("falldown_panel", true);
            }
        }
    }
    #endregion# Panel Close/ Activate to play 

    #region# Records
    /// <summary>
    /// The first score saved for a game always counts as a new record; after that only a strictly
    /// higher score does, so a tie is not a record. The game number must be a valid index into
    /// Global.g_GamesRecord.
    /// </summary>
    void VerifyRecord(int _game_number, int _record)
    {
        string _str = str_record + _game_number.ToString();
        if (!PlayerPrefs.HasKey(_str))
        {
            PlayerPrefs.SetInt(_str, _record);
            Global.g_GamesRecord[_game_number] = _record;
            b_new_record = true;
        }
        else
        {
            Global.g_GamesRecord[_game_number] = PlayerPrefs.GetInt(_str);
            if (Global.g_GamesRecord[_game_number] < _record)
            {
                Global.g_GamesRecord[_game_number] = _record;
                PlayerPrefs.SetInt(_str, _record);
                b_new_record = true;
            }
        }
    }
    #endregion# Records

    #region# FinalPanel_FallDown Off
    public void PanelOff()
    {
        m_FallDown_Panel.Obj.SetActive(false);
        if (m_FallDown_Panel.m_Blocker != null)
            m_FallDown_Panel.m_Blocker.SetActive(false);
    }
    #endregion# FinalPanel_FallDown Off
}
