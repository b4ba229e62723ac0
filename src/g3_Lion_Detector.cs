/*
 * Trigger on the lion that reports contacts as codes: 1 for a "GameController" tag, 2 for an
 * enabled coin after touching it, and 3 for a guard, whose blinker is played if present.
 */
using UnityEngine;

public class g3_Lion_Detector : MonoBehaviour
{
    public g3_Lion m_Lion;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("GameController"))
        {
            m_Lion.Complite(1);
        }
        if (col.CompareTag("Target"))
        {
            g1_Coin coin = col.GetComponent<g1_Coin>();
            // A coin counts only if it has g1_Coin and m_enabled is true.
            if (coin != null && coin.m_enabled)
            {
                coin.Touched();
                m_Lion.Complite(2);
            }
        }
        if (col.CompareTag("Guard"))
        {
            m_Lion.Complite(3);
            SinColorBlinkers blinker = col.GetComponent<SinColorBlinkers>();
            if (blinker != null)
            {
                blinker.Play();
            }            
        }
    }
}
