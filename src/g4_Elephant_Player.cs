/*
 * Elephant player that knocks fruit with taps or swipes and takes damage when fruit hits it. Each
 * fruit hit counts toward a randomly chosen target, and reaching it spawns a coin from the pool
 * and draws a new target. Touched plays a shake and damage sound and waits for it. After
 * i_Hits_needed hits the elephant stops colliding, ends the manager's touch and leaves input;
 * otherwise control returns.
 */
using System.Collections;
using UnityEngine;

public class g4_Elephant_Player : TouchReceiver
{
    public Game_4_Fruits_Manager m_fruit_manager;
    public Camera m_Camera;
    public Animator m_Animator;
    public Obj_Shaker m_Shaker;
    public Collider2D m_Collider;
    public LayerMask m_FruitMask;

    public g2_Coin[] m_Coins;
    private int i_Fruit_count;
    /// <summary>
    /// Range for the number of fruit hits per coin. RoundToInt over the default 5 to 6 gives 5 or
    /// 6.
    /// </summary>
    public Vector2 v_BeeCountRange = new Vector2(5, 6);
    private int i_Fruit_count_need;
    public int i_Hits_needed = 3;
    private int i_Tap_Counter;

    /// <summary>
    /// Cached wait of f_ShakeTime times i_TargetShakeCounter, for example 0.1 × 5 = 0.5 s.
    /// </summary>
    private WaitForSeconds w_ShakeDelay;
    public int i_Coin_taken;

    public AudioClip a_Elephaunt_Roar;
    public AudioClip a_Fruit_Hit_Sound;
    public AudioClip a_Elephant_Damage_Sound;

    public override void Init()
    {
        base.Init();
        w_ShakeDelay = new WaitForSeconds(m_Shaker.f_ShakeTime * m_Shaker.i_TargetShakeCounter);
    }

    public override void Init_AtStart()
    {
        Obj.SetActive(true);
        for (int i = 0; i < m_Coins.Length; i++)
        {
            m_Coins[i].Obj.SetActive(false);
        }
        m_Animator.SetTrigger("good");
        i_Coin_taken = 0;
    }

    public override void Initilization()
    {
        base.Initilization();
        m_enabled = true;
        m_Collider.enabled = true;
        i_Tap_Counter = 0;
        i_Fruit_count = 0;
        i_Fruit_count_need = Mathf.RoundToInt(Random.Range(v_BeeCountRange.x, v_BeeCountRange.y));
        i_Coin_taken = 0;
    }

    public override void OnGesture(CGesture gesture)
    {
        base.OnGesture(gesture);
        // m_InZone is kept by the base TouchReceiver. Gestures are also ignored while damage is
        // playing, because m_enabled is false then.
        if (!m_InZone || !m_enabled) return;
        if (gesture.type == CGesture.EType.tap || gesture.type == CGesture.EType.swipe)
        {
            // The gesture's start point is tested against each active fruit with its collider on.
            // Any within 0.25 units in XY is hit, so one gesture can hit several fruits.
            Vector3 p = m_Camera.ScreenToWorldPoint(gesture.startPoint);
            for (int i = 0; i < m_fruit_manager.m_Fruits.Length; i++)
            {
                if (m_fruit_manager.m_Fruits[i].Obj.activeSelf && m_fruit_manager.m_Fruits[i].m_Collider.enabled)
                {
                    float _dist = ((Vector2)p - (Vector2)m_fruit_manager.m_Fruits[i].transf.position).magnitude;
                    if (_dist <= 0.25f)
                    {
                        m_fruit_manager.m_Fruits[i].Touched();
                        SoundManager.insta.PlaySound(a_Fruit_Hit_Sound);
                        i_Fruit_count++;
                        // The coin appears at the fruit, one unit closer on z. i_Coin_taken rises
                        // even when no pooled coin is free.
                        if (i_Fruit_count >= i_Fruit_count_need)
                        {
                            for (int j = 0; j < m_Coins.Length; j++)
                            {
                                if (!m_Coins[j].Obj.activeSelf)
                                {
                                    m_Coins[j].transf.position = m_fruit_manager.m_Fruits[i].transf.position + new Vector3(0, 0, -1);
                                    m_Coins[j].Spawn();
                                    break;
                                }
                            }
                            i_Coin_taken++;
                            i_Fruit_count = 0;
                            i_Fruit_count_need = Mathf.RoundToInt(Random.Range(v_BeeCountRange.x, v_BeeCountRange.y));
                        }
                    }
                }
            }
        }
    }

    public override void Touched()
    {
        if (m_enabled)
        {
            // Clearing m_enabled first ignores further hits until ITouched has finished.
            m_enabled = false;
            StartCoroutine("ITouched");
            m_Animator.SetTrigger("sad");
        }
    }

    IEnumerator ITouched()
    {
        m_Shaker.Play();
        SoundManager.insta.PlaySound(a_Elephant_Damage_Sound);
        yield return w_ShakeDelay;

        i_Tap_Counter++;
        // At the default 3 hits the elephant is finished; earlier hits re-enable it and play
        // "good".
        if (i_Tap_Counter >= i_Hits_needed)
        {
            m_Collider.enabled = false;
            Scene_Manager.insta.m_current_manager.EndTouch();
            InputClass.insta.RemoveController(this);
            m_Animator.SetTrigger("finish");
        }
        else
        {
            m_enabled = true;
            m_Animator.SetTrigger("good");
        }
    }
}
