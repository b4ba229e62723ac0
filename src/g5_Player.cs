/*
 * Touch receiver for the monkey game. A tap or swipe inside its zone casts at the gesture's start
 * point on the monkey layer, and a hit on an enabled Target monkey counts as a catch. After a
 * random number of catches, it shows a free coin at that monkey, adds a coin and picks a new
 * target.
 */
using UnityEngine;

public class g5_Player : TouchReceiver
{
    public Camera m_Camera;
    public LayerMask m_MonkeyMask;
    private g5_Monkey m_Monkey;
    public g2_Coin[] m_Coins;
    private int i_Monkey_count;
    private int i_Monkey_count_need;
    public Vector2 v_BeeCountRange = new Vector2(5f, 6f);
    public int i_Coin_taken;
    public AudioClip a_Tap_sound;

    public override void Init_AtStart()
    {
        base.Init_AtStart();
        for (int i = 0; i < m_Coins.Length; i++)
        {
            m_Coins[i].Obj.SetActive(false);
        }
    }

    public override void Initilization()
    {
        base.Initilization();
        i_Monkey_count = 0;
        // A float is drawn between 5 and 6 and then rounded, so 5 or 6 catches are needed, about
        // evenly.
        i_Monkey_count_need = Mathf.RoundToInt(Random.Range(v_BeeCountRange.x, v_BeeCountRange.y));
        i_Coin_taken = 0;
    }

    public override void OnGesture(CGesture gesture)
    {
        base.OnGesture(gesture);
        if (!m_InZone)
            return;
        if (gesture.type == CGesture.EType.tap || gesture.type == CGesture.EType.swipe)
        {
            Vector3 _point = gesture.startPoint;
            // A zero direction makes this a test of colliders at the touched point.
            RaycastHit2D _hit = Physics2D.Raycast(m_Camera.ScreenToWorldPoint(_point), Vector2.zero, 3.1f, m_MonkeyMask);
            if (_hit && _hit.collider.CompareTag("Target"))
            {
                SoundManager.insta.PlaySound(a_Tap_sound);
                m_Monkey = _hit.collider.transform.GetComponent<g5_Monkey>();
                if (m_Monkey != null)
                {
                    if (m_Monkey.m_enabled)
                    {
                        m_Monkey.Touched();
                        i_Monkey_count++;
                        if (i_Monkey_count >= i_Monkey_count_need)
                        {
                            // If every coin is already active, no coin appears but the coin count
                            // still rises.
                            for (int i = 0; i < m_Coins.Length; i++)
                            {
                                if (!m_Coins[i].Obj.activeSelf)
                                {
                                    m_Coins[i].transf.position = m_Monkey.transf.position + new Vector3(0f, 0f, -1f);
                                    m_Coins[i].Spawn();
                                    break;
                                }
                            }
                            i_Coin_taken++;
                            i_Monkey_count = 0;
                            i_Monkey_count_need = Mathf.RoundToInt(Random.Range(v_BeeCountRange.x, v_BeeCountRange.y));
                        }
                    }
                }
            }
        }
    }
}
