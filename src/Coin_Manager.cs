/*
 * Keeps the player's coin total in PlayerPrefs and on a text label, and animates pooled coins
 * flying between a given point and the shop point. Init loads or seeds the total and publishes the
 * instance through insta, and Init_AtStart hides the whole pool. StartCoins hands free coins their
 * route, delay and completion targets, and Complite adds an amount to the total, saves it and
 * refreshes the label.
 */
using UnityEngine;

public class Coin_Manager : GameObj_Base
{
    public static Coin_Manager insta;

    public MovePosToPoint[] m_Coins;
    public Transform m_Shop_Point;

    public TimeScale m_Coin_Scale;
    public ParticleSystem m_Coin_PS;

    public TextMesh m_TextCoins;
    public TimeScale m_Text_Scale;

    #region Initilization and Starting
    public override void Init()
    {
        base.Init();
        insta = this;
        // On the first run there is no saved key, so the total is seeded with 100 and written at
        // once.
        if (!PlayerPrefs.HasKey(Global.str_Moneys)) // without moneys - just starting
        {
            Global.g_Player_Money = 100;
            PlayerPrefs.SetInt(Global.str_Moneys, Global.g_Player_Money);
        }
        else
        {
            Global.g_Player_Money = PlayerPrefs.GetInt(Global.str_Moneys);
        }
        m_TextCoins.text = Global.g_Player_Money.ToString();
    }

    public override void Init_AtStart()
    {
        for (int i = 0; i < m_Coins.Length; i++)
        {
            m_Coins[i].Obj.SetActive(false);
        }
    }
    #endregion# Initilization and Starting

    #region Coin Control to and from Shop
    public void StartCoins(bool _visible, bool _to_shop, Transform _point, int _numbers, int _Money, float _coin_delay, GameObj_Base _go, GameObj_Base _touch, ESound _soundStart)
    {
        // The route is flipped by _to_shop: coins either fly from _point into the shop or from the
        // shop out to _point.
        Transform _point1 = _to_shop ? _point : m_Shop_Point;
        Transform _point2 = _to_shop ? m_Shop_Point : _point;
        float _current_time_delay = 0;
        for (int i = 0; i < m_Coins.Length; i++)
        {
            // A coin is free only when it is both inactive and not busy.
            if (!m_Coins[i].Obj.activeSelf && !m_Coins[i].b_Busy)
            {
                if (_to_shop)
                {
                    m_Coins[i].m_TouchGameObj_at_end = null;
                    m_Coins[i].m_GameObj_Complite = this;
                }
                else// (moneys coming)
                {
                    Touched();
                    m_Coins[i].m_TouchGameObj_at_end = _touch;
                    m_Coins[i].m_GameObj_Complite = _go;
                    // On a payout the amount is applied to the total when the last coin is
                    // launched, not when it lands.
                    if (_numbers == 1) Complite(_Money);
                }
                if (!_to_shop) SoundManager.insta.PlaySound(ESound.s_Coin_Bar);
                // Z is the shop's z minus 0.02 per coin still to launch, so 3 coins get offsets of
                // -0.06, -0.04 and -0.02. Only the last coin carries the amount; the others carry
                // 0. Delays grow by _coin_delay, so with 0.1 they start at 0, 0.1 and 0.2 s.
                StartCoroutine(m_Coins[i].IPlay(_visible, new Vector3(_point1.position.x, _point1.position.y, m_Shop_Point.position.z - 0.02f * _numbers), _point2, _numbers == 1 ? _Money : 0, _current_time_delay, _soundStart));
                _numbers--;
                if (_numbers <= 0) break;
                _current_time_delay += _coin_delay;
            }
        }
        // A short pool launched no coin with the amount, so it is applied at once.
        if (_numbers > 0)
        {
            Complite(_Money);
            if (!_to_shop && _go != null) _go.Complite(_Money);
        }
    }

    public override void Touched()
    {
        m_Coin_Scale.StartScale();
    }

    ///<summary>
    ///Coin comes complite. Money > 0 gives plus moneys and saving. Money <= -1 - means притягивание монеток к монценику in shop
    ///</summary>
    public override void Complite(int _money)
    {
        // A negative amount plays no pay sound and no particles but is still added, so 100 plus
        // -30 leaves 70.
        if (_money >= 0) SoundManager.insta.PlaySound(ESound.s_Coin_Pay);
        m_Coin_Scale.StartScale();
        bool _shopOnScreen = UI_Manager.insta.m_coin_Shop.OnScreen();
        if (_money > 0 && _shopOnScreen)
        {
            m_Coin_PS.Play();
        }
        // A zero amount changes nothing but the sound and the scale pulse.
        if (_money != 0)
        {
            Global.g_Player_Money += _money;
            PlayerPrefs.SetInt(Global.str_Moneys, Global.g_Player_Money);
            m_TextCoins.text = Global.g_Player_Money.ToString();
            if (_shopOnScreen) m_Text_Scale.StartScale();
        }
    }
    #endregion Coin Control to and from Shop
}
