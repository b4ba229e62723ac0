/*
 * Spawns pairs of mines on chains, one at y = 1 and one at y = -1, with a hole between them, and
 * puts a coin in the middle of every third or fourth hole. Each pair goes at f_current_X_mine,
 * offset by the road's x. After each spawn, the distance to the next pair and the hole size shrink
 * step by step to their minimums. Init_AtStart must run before spawning to hide all pooled objects
 * and reset these values.
 */
using UnityEngine;

/// <summary>
/// Game_9, препятствия
/// </summary>
public class Game_9_Obstacle_Manager : GameObj_Base
{
    // Name // этот скрипт
    // Function // Спавнит мины препятствия и монеты. 

    // параметры
    public Transform m_Road;

    public g9_Mine[] m_Mines_Up, m_Mines_Down;
    private float f_Z_mine = -1.5f;
    private float f_mine_X;
    private float f_current_X_mine = 0.5f;
    /// <summary>
    /// x is the starting distance between pairs, y the minimum it shrinks to and z the step per
    /// spawn; going from 2 to 1 by 0.02 takes 50 spawns.
    /// </summary>
    public Vector3 v_Mine_X_range = new Vector3(2f, 1f, 0.02f);
    private float f_holeSize;
    /// <summary>
    /// Hole size follows the same scheme: it starts at 1 and shrinks by 0.01 per spawn to 0.5.
    /// </summary>
    public Vector3 v_HoleSize_range = new Vector3(1f, 0.5f, 0.01f);
    public Vector2 v_Y_Up_range = new Vector2(0.1f, 2f);

    public g1_Coin[] m_Coins;
    private Vector2 v_coins_range = new Vector2(3, 4); // range 3-4
    private int i_coint_counter_Max = 3; // сколько платформ через разрыв
    private int i_coint_counter; // текущий номер


    /// <summary>
    /// Инит старта
    /// </summary>
    public override void Init_AtStart()
    {
        for (int nn=0;nn < m_Mines_Up.Length; nn++) m_Mines_Up[nn].Obj.SetActive(false);
        for (int nn=0; nn < m_Mines_Down.Length; nn++) m_Mines_Down[nn].Obj.SetActive(false);
        for (int nn = 0; nn < m_Coins.Length; nn++) m_Coins[nn].Obj.SetActive(false);

        f_current_X_mine = 0.75f;
        f_mine_X = v_Mine_X_range.x;
        f_holeSize = v_HoleSize_range.x;

        i_coint_counter = 0;
        i_coint_counter_Max = Mathf.RoundToInt(UnityEngine.Random.Range(v_coins_range.x, v_coins_range.y));
    }

    /// <summary>
    /// Спавнит новую пару мин
    /// </summary>
    public void SpawnMine()
    {
        // Top length, hole and bottom length always add up to 2, the span between y = 1 and y =
        // -1. With a hole of 1 and the default range, the top is 0.1 to 0.9; a top of 0.5 leaves a
        // bottom of 0.5.
        float _up_size = UnityEngine.Random.Range(v_Y_Up_range.x, v_Y_Up_range.y - f_holeSize-0.1f); // требуемый размер вверху
        float _down_size = 2f - _up_size - f_holeSize; // размер вниз

        for (int nn = 0; nn < m_Mines_Up.Length; nn++)
            if (!m_Mines_Up[nn].Obj.activeSelf)
            {
                m_Mines_Up[nn].Spawn(m_Road, new Vector3(f_current_X_mine + m_Road.localPosition.x, 1f, f_Z_mine), _up_size);
                break;
            }
        for (int nn = 0; nn < m_Mines_Down.Length; nn++)
            if (!m_Mines_Down[nn].Obj.activeSelf)
            {
                m_Mines_Down[nn].Spawn(m_Road, new Vector3(f_current_X_mine + m_Road.localPosition.x, -1f, f_Z_mine), _down_size);
                break;
            }

        // создание монеты
        i_coint_counter++;
        if (i_coint_counter >= i_coint_counter_Max) // время спавнить
        {
            i_coint_counter = 0;
            i_coint_counter_Max = Mathf.RoundToInt(UnityEngine.Random.Range(v_coins_range.x, v_coins_range.y));

            // выбираем монету и спавним в промежутке
            for(int nn = 0;nn<m_Coins.Length;nn++)
                if (!m_Coins[nn].Obj.activeSelf)
                {
                    // Coin y is the middle of the hole, 1 - up - hole/2; for instance 1 - 0.5 -
                    // 0.5 = 0.
                    m_Coins[nn].transf.localPosition = new Vector3(f_current_X_mine + m_Road.localPosition.x,
                        +1 - _up_size - f_holeSize / 2, -1.25f);
                    m_Coins[nn].transform.SetParent(m_Road);
                    m_Coins[nn].Obj.SetActive(true);
                    m_Coins[nn].m_enabled = true;
                    m_Coins[nn].m_Animator.PlayAnimation();
                    break;
                }
        }


        // опредяется до пропасти
        if (f_mine_X > v_Mine_X_range.y)  f_mine_X -= v_Mine_X_range.z;
        // опрделяется размер дыры
        if (f_holeSize > v_HoleSize_range.y)
        {
             // Spacing and hole each shrink by one step per spawn while above their minimum. A
             // fresh run therefore places pairs at 0.75, then 2.73, then 4.69.
             f_holeSize -= v_HoleSize_range.z;
        }
        // смещается следующий спавн
        f_current_X_mine += f_mine_X;
    }

}
