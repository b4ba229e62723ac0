/*
 * Builds road platforms from pooled objects. CreatePlatform takes the first inactive platform and
 * returns its old child objects to m_Work_Parent. It then lines up two edge blocks and random
 * middle blocks, and may add a tree, an obstacle and a coin on top. Platform length and the tree
 * and obstacle odds come from the m_Platform_Counters entry whose range covers the requested X.
 * Obstacle and coin state carries over from one call to the next, so Init_AtStart must run first
 * to hide every pooled object and reset the counters.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game_8, дорога
/// </summary>
public class Game_8_Platform_Manager : GameObj_Base
{
    // Name // this script
    // Function // Управляет генерацией платформ, деревьев, препятствий, монет. 

    // параметры // Parameters
    public C8Platfom[] m_Platform_Counters;
    public Transform m_Work_Parent;

    // ссылки // Refferences
    // платформы
    public g8_platform[] m_Platforms;
    // затем блоки:
    public GameObject[] m_Edge1_blocks;
    public GameObject[] m_Middle_blocks;
    public GameObject[] m_Edge2_blocks;
    // дерево
    public GameObject[] m_Trees;
    // препятствия
    public GameObject[] m_Obstacles;
    /// <summary>
    /// Set when a platform gets an obstacle; while it is set, the next platform cannot get one.
    /// </summary>
    private bool b_last_platform_obstacle = false;
    // монеты
    public g1_Coin[] m_Coins;
    /// <summary>
    /// Random.Range over these floats, rounded, gives 3 or 4, so a coin goes on every third or
    /// fourth platform.
    /// </summary>
    private Vector2 v_coins_range = new Vector2(3, 4); // range 3-4
    private int i_coint_counter_Max = 3; // сколько платформ через разрыв
    private int i_coint_counter; // текущий номер
    // переменные
    private List<GameObject> m_free_blocks = new List<GameObject>();
    private float f_block_x_offset = 0.11f; // на сколько смещать каждый блок
    private float f_block_x_offsetDouble = 0.22f; // на сколько смещать каждый блок

    // запуск в начале игры
    public override void Init_AtStart()
    {
        for (int nn = 0; nn < m_Platforms.Length; nn++) m_Platforms[nn].Obj.SetActive(false);
        for (int nn = 0; nn < m_Edge1_blocks.Length; nn++) m_Edge1_blocks[nn].SetActive(false);
        for (int nn = 0; nn < m_Middle_blocks.Length; nn++) m_Middle_blocks[nn].SetActive(false);
        for (int nn = 0; nn < m_Edge2_blocks.Length; nn++) m_Edge2_blocks[nn].SetActive(false);
        for (int nn = 0; nn < m_Trees.Length; nn++) m_Trees[nn].SetActive(false);
        for (int nn = 0; nn < m_Obstacles.Length; nn++) m_Obstacles[nn].SetActive(false);
        for (int nn = 0; nn < m_Coins.Length; nn++)
        {
            m_Coins[nn].Obj.SetActive(false);
            m_Coins[nn].m_Animator.StopAnimation();
        }
        b_last_platform_obstacle = false;
        i_coint_counter = 0;
        i_coint_counter_Max = Mathf.RoundToInt(UnityEngine.Random.Range(v_coins_range.x, v_coins_range.y));
    }

    /// <summary>
    /// Создаёт платформу
    /// </summary>
    /// <param name="_X_pos"> позиция платформы по X </param>
    public g8_platform CreatePlatform(float _X_pos)
    {
        g8_platform _platform = null;

        // 0 when no counter range covers _X_pos.
        int _blocks = GetBlockNumbers(_X_pos); // какой длины платформа в этой позиции

        // платформа
        for (int nn = 0; nn < m_Platforms.Length; nn++)
            if (!m_Platforms[nn].Obj.activeSelf)
            {
                _platform = m_Platforms[nn];
                // Children are detached from last to first because SetParent removes each one from
                // the child list and shifts the later indices.
                if(m_Platforms[nn].transf.childCount > 0)
                    for (int mm = m_Platforms[nn].transf.childCount - 1; mm >= 0; mm--)
                    {
                        m_Platforms[nn].transf.GetChild(mm).gameObject.SetActive(false);
                        m_Platforms[nn].transf.GetChild(mm).SetParent(m_Work_Parent);
                    }
                break;
            }
        for (int nn = 0; nn < m_Edge1_blocks.Length; nn++)
            if (!m_Edge1_blocks[nn].activeSelf)
            {
                // Edge 1 is attached first, so it is child 0 and edge 2 is child 1; middle blocks
                // follow from index 2, which the later child-index picks read.
                m_Edge1_blocks[nn].transform.SetParent(_platform.transf);
                // Blocks are 0.22 wide and half of that is the offset, so the left edge sits at
                // -0.11*(n-1); for n = 5 that is -0.44, and the right edge mirrors it at +0.44.
                m_Edge1_blocks[nn].transform.localPosition = new Vector3(-f_block_x_offset * (_blocks - 1), 0, 0);
                m_Edge1_blocks[nn].SetActive(true);
                break;
            }
        for (int nn = 0; nn < m_Edge2_blocks.Length; nn++)
            if (!m_Edge2_blocks[nn].activeSelf)
            {
                m_Edge2_blocks[nn].transform.SetParent(_platform.transf);
                m_Edge2_blocks[nn].transform.localPosition = new Vector3(f_block_x_offset * (_blocks - 1), 0, 0);
                m_Edge2_blocks[nn].SetActive(true);
                break;
            }

        // вставка центральных блоков
        m_free_blocks.Clear();
        // Only inactive middle blocks are gathered, and each chosen one is removed from the list,
        // so no block is used twice on one platform.
        for (int nn = 0; nn < m_Middle_blocks.Length; nn++)
            if (!m_Middle_blocks[nn].activeSelf) m_free_blocks.Add(m_Middle_blocks[nn]);
        int _left_blocks = _blocks - 2; // сколько осталось в середине
        if (_left_blocks > 0)
        {
            // Middle blocks start 0.22 right of the left edge and step by 0.22; for n = 5 the
            // three blocks land at -0.22, 0 and 0.22.
            float _next_X = -f_block_x_offset * (_left_blocks - 1);
            while (_left_blocks > 0)
            {
                // Random index from 0 to Count-1 into the blocks still free.
                int _rand = Mathf.RoundToInt(UnityEngine.Random.value * (m_free_blocks.Count - 1));
                m_free_blocks[_rand].transform.SetParent(_platform.transf);
                m_free_blocks[_rand].transform.localPosition = new Vector3(_next_X, 0, 0);
                m_free_blocks[_rand].SetActive(true);
                _next_X += f_block_x_offsetDouble;
                _left_blocks--;
                m_free_blocks.RemoveAt(_rand);
            }
        }


        // вставка дерева
        if (GetTree(_X_pos))
        {
            // The tree takes the x of a random current child, an edge or a middle block, and sits
            // slightly above and behind it.
            for (int nn = 0; nn < m_Trees.Length; nn++)
                if (!m_Trees[nn].activeSelf)
                {
                    // выбираем на верхней доске, в сколько позиции поставить
                    int _rand = Mathf.RoundToInt(UnityEngine.Random.value * (_platform.transf.childCount - 1));
                    m_Trees[nn].transform.SetParent(_platform.transf);
                    m_Trees[nn].transform.localPosition = new Vector3(_platform.transf.GetChild(_rand).transform.localPosition.x, 0.08f, 0.2f);
                    m_Trees[nn].SetActive(true);
                    break;
                }
        }

        // Holds the previous platform's flag, because the obstacle step below can change it.
        bool _last_had_obstacle = b_last_platform_obstacle;
        float _last_X_obstacle = 0; // нужно для монет - не ставить на препятствие

        // вставка препятствия
        if (_blocks > 4 && !b_last_platform_obstacle && GetObstacle(_X_pos))
        {
            // Reached only with more than 4 blocks, no obstacle on the previous platform and a
            // passed chance roll; the reused list now gathers the free obstacles.
            m_free_blocks.Clear();
            for (int nn = 0; nn < m_Obstacles.Length; nn++)
                if (!m_Obstacles[nn].activeSelf) m_free_blocks.Add(m_Obstacles[nn]);
            // Integer Range excludes its upper end, so the index runs from 4 to _blocks-2; for 7
            // blocks it is 4 or 5. The same index picks both the obstacle from the free list and
            // the child block whose x it takes.
            int _rand = Mathf.RoundToInt(UnityEngine.Random.Range(4, _blocks - 1));

            m_free_blocks[_rand].transform.SetParent(_platform.transf);
            m_free_blocks[_rand].transform.localPosition = new Vector3(_platform.transf.GetChild(_rand).transform.localPosition.x, 0.08f, 0.1f);
            // Kept so the coin step can avoid this x.
            _last_X_obstacle = m_free_blocks[_rand].transform.localPosition.x;
            m_free_blocks[_rand].SetActive(true);
            b_last_platform_obstacle = true;
        }
        // Both flags can only be true here when the previous platform had an obstacle and this one
        // got none. Clearing the flag makes the following platform eligible again, so obstacles
        // never sit on two platforms in a row.
        if (b_last_platform_obstacle && _last_had_obstacle) b_last_platform_obstacle = false;

        // вставка монет
        i_coint_counter++;
        // The counter is 0 after Init_AtStart; with a max of 3, the third platform gets a coin,
        // and a new max is drawn.
        if (i_coint_counter >= i_coint_counter_Max) // время спавнить
        {
            i_coint_counter = 0;
            i_coint_counter_Max = Mathf.RoundToInt(UnityEngine.Random.Range(v_coins_range.x, v_coins_range.y));

            for (int nn = 0; nn < m_Coins.Length; nn++)
                if (!m_Coins[nn].Obj.activeSelf)
                {
                    m_Coins[nn].transform.SetParent(_platform.transf);
                    // вычисление позиции
                    do
                    {
                        // Picks child 0 to _blocks-2, so an edge block can carry the coin; the
                        // roll repeats while the coin lands on this platform's obstacle x.
                        int _rand = Mathf.RoundToInt(UnityEngine.Random.Range(0, _blocks - 1));
                        m_Coins[nn].transf.localPosition = new Vector3(_platform.transf.GetChild(_rand).transform.localPosition.x, 0.24f, 0.05f);
                    }
                    while (b_last_platform_obstacle && _last_X_obstacle == m_Coins[nn].transf.localPosition.x);
                    m_Coins[nn].Obj.SetActive(true);
                    m_Coins[nn].m_enabled = true;
                    m_Coins[nn].m_Animator.PlayAnimation();
                    break;
                }
        }


        // The collider covers every block: width 0.22*n and height 0.22, so 1.1 by 0.22 for 5
        // blocks.
        _platform.m_Collider.size = new Vector2(f_block_x_offset * 2 * _blocks, f_block_x_offset*2);
        return _platform;
    }

    /// <summary>
    /// The first counter whose range holds _X_pos wins, with the range start inclusive and the end
    /// exclusive. Length is its minimum plus its curve evaluated at a random 0..1 value and
    /// rounded.
    /// </summary>
    private int GetBlockNumbers(float _X_pos)
    {
        int _blocks = 0;
        for (int nn = 0; nn < m_Platform_Counters.Length; nn++)
            if (m_Platform_Counters[nn]._range.x <= _X_pos && m_Platform_Counters[nn]._range.y > _X_pos)
            {
                _blocks = m_Platform_Counters[nn]._min_block_count + Mathf.RoundToInt(m_Platform_Counters[nn]._add_blocks.Evaluate(UnityEngine.Random.value));
                break;
            }
        return _blocks;
    }

    // можно ли спавнить деревья
    private bool GetTree(float _X_pos)
    {
        // True when a random value falls inside the covering counter's _Tree_Chance window, both
        // ends inclusive, so the chance is about the window width: a window from 0 to 0.3 passes
        // about 30% of rolls. False when no range covers _X_pos.
        bool _status = false;
        for (int nn = 0; nn < m_Platform_Counters.Length; nn++)
            if (m_Platform_Counters[nn]._range.x <= _X_pos && m_Platform_Counters[nn]._range.y > _X_pos)
            {
                float _rand = UnityEngine.Random.value;
                if (_rand >= m_Platform_Counters[nn]._Tree_Chance.x && _rand <= m_Platform_Counters[nn]._Tree_Chance.y) _status = true;
                break;
            }
        return _status;
    }

    // можно ли спавнить препятствия
    private bool GetObstacle(float _X_pos)
    {
        // Same window test as GetTree, applied to _Obstacle_Chance.
        bool _status = false;
        for (int nn = 0; nn < m_Platform_Counters.Length; nn++)
            if (m_Platform_Counters[nn]._range.x <= _X_pos && m_Platform_Counters[nn]._range.y > _X_pos)
            {
                float _rand = UnityEngine.Random.value;
                if (_rand >= m_Platform_Counters[nn]._Obstacle_Chance.x && _rand <= m_Platform_Counters[nn]._Obstacle_Chance.y) _status = true;
                break;
            }
        return _status;
    }
}
