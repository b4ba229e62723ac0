/*
 * Generates rows of river obstacles as the river road scrolls down. Each time the road drops
 * another f_Y_delta, LateUpdate calls Spawn_Line. Spawn_Line chooses which of the three lanes are
 * filled (New_Line), then draws an obstacle type for each filled lane by weights taken from curves
 * over the current spawn height. SpawnObstacles then places pooled obstacles, and sometimes a
 * coin, at that height on the road. f_Y_spawn rises by f_Y_delta per row, so the curves move
 * forward as play goes on. The lane pattern of each row depends on the previous row.
 */
using System.Collections.Generic;
using UnityEngine;

public class Game_7_Generator : GameObj_Base
{
    public Transform m_RiverRoad;
    public CG7Obstacle[] m_Obstacles;
    public CG7Obst_Counters[] m_Obst_Counters;

    /// <summary>
    /// Lane mask of the previous row, one component per lane, 1 where filled; zero means there is
    /// no previous row yet.
    /// </summary>
    private Vector3 v_Last_Line = Vector3.zero;

    private Vector3 v_Leaf_Line;

    /// <summary>
    /// Obstacle type drawn for each lane of the current row, none where the lane is empty.
    /// </summary>
    private EG7Obstacle[] e_Line = new EG7Obstacle[] { EG7Obstacle.none, EG7Obstacle.none, EG7Obstacle.none };

    /// <summary>
    /// Local y of the next row on the road, and also the height that every _range and curve is
    /// evaluated at.
    /// </summary>
    private float f_Y_spawn = -0.5f;
    public float f_Y_delta = 0.5f;


    /// <summary>
    /// Marks obstacles outside their range for the current row; the draw and Spawn_Obstacle skip
    /// any entry holding it.
    /// </summary>
    private Vector2 _negative = new Vector2(-1, -1);
    
    public Vector2 v_Obstacle_Count_Range = new Vector2(1, 2);

    float f_Next_Road;

    public g1_Coin[] m_Coins;
    public float f_Coins_Z = -1.5f;
    public Vector2 v_coint_count_max = new Vector2(3f, 4f);
    /// <summary>
    /// Rows between coins, RoundToInt of Random.Range(3, 4), so 3 or 4.
    /// </summary>
    private int i_coint_count_max = 3;
    int i_coint_count;
    /// <summary>
    /// Lane that gets a coin in the current row, -1 for none.
    /// </summary>
    int i_coint_Line = -1;
    private List<int> l_leafs_temp = new List<int>();

    public override void Init_AtStart()
    {
        for (int i = 0; i < m_Coins.Length; i++)
        {
            m_Coins[i].Obj.SetActive(false);
        }

        for (int p = 0; p < m_Obstacles.Length; p++)
        {
            for (int z = 0; z < m_Obstacles[p]._obstacles.Length; z++)
            {
                m_Obstacles[p]._obstacles[z].Obj.SetActive(false);
            }
        }

        f_Y_spawn = -0.5f;
        m_enabled = false;

        i_coint_count = 0;
        v_Last_Line = Vector3.zero;
        i_coint_count_max = Mathf.RoundToInt(Random.Range(v_coint_count_max.x, v_coint_count_max.y)); 
    }

    public void SetRoadForGeneration(bool value)
    {
        // The first row is due once the road has moved down f_Y_delta from where it is now.
        f_Next_Road = m_RiverRoad.position.y - f_Y_delta;
        m_enabled = value;
    }

    void LateUpdate()
    {
        if (m_enabled)
        {
            // At most one row per frame: if the road drops more than f_Y_delta in one frame, the
            // mark still moves by only one step and the next rows follow in later frames.
            if (m_RiverRoad.position.y <= f_Next_Road)
            {
                Spawn_Line(Vector3.zero);
                f_Next_Road -= f_Y_delta;
            }
        }
    }

    public void Spawn_Line(Vector3 _line)
    {
        // Vector3.zero asks New_Line to choose the pattern; any other mask is used as given.
        if (_line == Vector3.zero)
        {
            New_Line();
        } else
        {
            v_Leaf_Line = _line;
        }
        
        // Stored before types are drawn, so the next New_Line sees this row's mask.
        v_Last_Line = v_Leaf_Line; 

        // Builds a cumulative weight table over the obstacles whose range holds f_Y_spawn, and
        // each one gets the interval [previous total, new total). Example: weights 2 then 1 give
        // [0,2) and [2,3) with a total of 3, so the first is drawn two times in three. A weight of
        // 0 gives an empty interval that is never drawn.
        float _total_weight = 0;
        Vector2 t_last_vector = Vector2.zero;
        for (int i = 0; i < m_Obstacles.Length; i++)
        {
            m_Obstacles[i]._temp_range = _negative;
            if (f_Y_spawn >= m_Obstacles[i]._range.x && f_Y_spawn < m_Obstacles[i]._range.y)
            {
                // The curve input is the offset into the range over its width; for a range 0 to
                // 100 at height 25 it is 0.25.
                float _r_W = (f_Y_spawn - m_Obstacles[i]._range.x) / (m_Obstacles[i]._range.y - m_Obstacles[i]._range.x);
                _total_weight += m_Obstacles[i]._curve.Evaluate(_r_W);

                t_last_vector.x = t_last_vector.y;
                t_last_vector.y = _total_weight;

                m_Obstacles[i]._temp_range = t_last_vector;
            }
        }

        int _tries = 0;
        bool _not_empty;

        // Redraws the whole row until at least one lane holds a solid or dotted leaf, up to 100
        // tries; after the hundredth try the last draw stands even without a leaf.
        do
        {
            e_Line = new EG7Obstacle[] { EG7Obstacle.none, EG7Obstacle.none, EG7Obstacle.none };
            _not_empty = false;

            // Each filled lane draws on its own, a random point in [0, total) matched against the
            // intervals; a point that matches none leaves the lane none.
            if (v_Leaf_Line.x != 0)
            {
                float rand = Random.value * _total_weight;
                for (int i = 0; i < m_Obstacles.Length; i++)
                {
                    if (m_Obstacles[i]._temp_range != _negative)
                    {
                        if (rand >= m_Obstacles[i]._temp_range.x && rand < m_Obstacles[i]._temp_range.y)
                        {
                            e_Line[0] = m_Obstacles[i]._name;
                            if (m_Obstacles[i]._name == EG7Obstacle.leaf_dotted || m_Obstacles[i]._name == EG7Obstacle.leaf_solid)
                            {
                                _not_empty = true;
                            }
                            break;
                        }
                    }
                }
            }

            if (v_Leaf_Line.y != 0)
            {
                float rand = Random.value * _total_weight;
                for (int i = 0; i < m_Obstacles.Length; i++)
                {
                    if (m_Obstacles[i]._temp_range != _negative)
                    {
                        if (rand >= m_Obstacles[i]._temp_range.x && rand < m_Obstacles[i]._temp_range.y)
                        {
                            e_Line[1] = m_Obstacles[i]._name;
                            if (m_Obstacles[i]._name == EG7Obstacle.leaf_dotted || m_Obstacles[i]._name == EG7Obstacle.leaf_solid)
                            {
                                _not_empty = true;
                            }
                            break;
                        }
                    }
                }
            }

            if (v_Leaf_Line.z != 0)
            {
                float rand = Random.value * _total_weight;
                for (int i = 0; i < m_Obstacles.Length; i++)
                {
                    if (m_Obstacles[i]._temp_range != _negative)
                    {
                        if (rand >= m_Obstacles[i]._temp_range.x && rand < m_Obstacles[i]._temp_range.y)
                        {
                            e_Line[2] = m_Obstacles[i]._name;
                            if (m_Obstacles[i]._name == EG7Obstacle.leaf_dotted || m_Obstacles[i]._name == EG7Obstacle.leaf_solid)
                            {
                                _not_empty = true;
                            }
                            break;
                        }
                    }
                }
            }

            _tries++;
        } while (!_not_empty && _tries < 100);

        // Spawns at the current height, then moves to the next row.
        SpawnObstacles(f_Y_spawn);
    
        f_Y_spawn += f_Y_delta;
    }

    void New_Line()
    {
        // One lane is the default when no counter range covers f_Y_spawn.
        int _line_Count = 1;

        for (int i = 0; i < m_Obst_Counters.Length; i++)
        {
            if (f_Y_spawn >= m_Obst_Counters[i]._range.x && f_Y_spawn < m_Obst_Counters[i]._range.y)
            {
                float _r_Count = (f_Y_spawn - m_Obst_Counters[i]._range.x) / (m_Obst_Counters[i]._range.y - m_Obst_Counters[i]._range.x);
                // The count is RoundToInt of Random.value times the curve value, raised to at
                // least 1. Example: a curve value of 3 gives 0 to 3, and 0 becomes 1. A count
                // above 3 matches no branch below and leaves v_Leaf_Line as it was.
                _line_Count = Mathf.Max(1, Mathf.RoundToInt(Random.value * m_Obst_Counters[i]._curve.Evaluate(_r_Count)));
                break;
            }
        } 
        // Two full rows never follow each other: after (1,1,1) a count of 3 drops to 2.
        if (v_Last_Line == Vector3.one && _line_Count == 3)
        {
            _line_Count = 2;
        }
        float _rand = Random.value;

        // Single lane: after an edge lane or any two-lane row it goes to the middle; after the
        // middle it goes to an edge 50/50; after a full row or at the start it picks any lane at
        // about one third each.
        if (_line_Count == 1)
        {
            if (v_Last_Line == new Vector3(0, 0, 1))
            {
                v_Leaf_Line = new Vector3(0, 1, 0);
            }
            else if (v_Last_Line == new Vector3(0, 1, 0))
            {
                if (_rand < 0.5f)
                {
                    v_Leaf_Line = new Vector3(1, 0, 0);
                }
                else {
                    v_Leaf_Line = new Vector3(0, 0, 1);
                }
            }
            else if (v_Last_Line == new Vector3(1, 0, 0))
            {
                v_Leaf_Line = new Vector3(0, 1, 0);
            }
            else if (v_Last_Line == new Vector3(1, 1, 0))
            {
                v_Leaf_Line = new Vector3(0, 1, 0);
            }
            else if (v_Last_Line == new Vector3(0, 1, 1))
            {
                v_Leaf_Line = new Vector3(0, 1, 0);
            }
            else if (v_Last_Line == new Vector3(1, 0, 1))
            {
                v_Leaf_Line = new Vector3(0, 1, 0);
            }
            else if (v_Last_Line == new Vector3(1, 1, 1) || v_Last_Line == Vector3.zero)
            {
                if (_rand < 0.33f)
                {
                    v_Leaf_Line = new Vector3(0, 0, 1);
                } else if (_rand >= 0.33f && _rand < 0.66f)
                {
                    v_Leaf_Line = new Vector3(1, 0, 0);
                }
                else
                {
                    v_Leaf_Line = new Vector3(0, 1, 0);
                }
            }
        } 
        else if (_line_Count == 2)
        {
            // Two lanes: after a pair it switches to one of the other two pairs 50/50; after a
            // single lane it takes a pair holding that lane; after a full row or at the start it
            // picks any pair at about one third each.
            if (v_Last_Line == new Vector3(1, 1, 0))
            {
                if (_rand < 0.5f)
                {
                    v_Leaf_Line = new Vector3(0, 1, 1);
                }
                else
                {
                    v_Leaf_Line = new Vector3(1, 0, 1);
                }
            }
            else if (v_Last_Line == new Vector3(1, 0, 1))
            {
                if (_rand < 0.5f)
                {
                    v_Leaf_Line = new Vector3(0, 1, 1);
                }
                else
                {
                    v_Leaf_Line = new Vector3(1, 1, 0);
                }
            }
            else if (v_Last_Line == new Vector3(0, 1, 1))
            {
                if (_rand < 0.5f)
                {
                    v_Leaf_Line = new Vector3(1, 0, 1);
                }
                else
                {
                    v_Leaf_Line = new Vector3(1, 1, 0);
                }
            }
            else if (v_Last_Line == new Vector3(0, 0, 1))
            {
                v_Leaf_Line = new Vector3(0, 1, 1);
            }
            else if (v_Last_Line == new Vector3(0, 1, 0))
            {
                if (_rand < 0.5f)
                {
                    v_Leaf_Line = new Vector3(0, 1, 1);
                }
                else
                {
                    v_Leaf_Line = new Vector3(1, 1, 0);
                }
            }
            else if (v_Last_Line == new Vector3(1, 0, 0))
            {
                v_Leaf_Line = new Vector3(1, 1, 0);
            }
            else if (_rand < 0.33f)
            {
                v_Leaf_Line = new Vector3(0, 1, 1);
            }
            else if (_rand >= 0.33f && _rand < 0.66f)
            {
                v_Leaf_Line = new Vector3(1, 0, 1);
            }
            else
            {
                v_Leaf_Line = new Vector3(1, 1, 0); 
            }
        } else if (_line_Count == 3)
        {
            v_Leaf_Line = new Vector3(1, 1, 1);
        }
    }

    void SpawnObstacles(float _Y)
    {
        // Coins runs first, so the coin lane is chosen from this row's types, and a coin is placed
        // only on a lane that also spawns an obstacle.
        Coins();
        if (e_Line[0] != EG7Obstacle.none)
        {
            Spawn_Obstacle(e_Line[0], new Vector2(m_Offset.x, _Y));
            if (i_coint_Line == 0)
            {
                Spawn_Coin(new Vector2(m_Offset.x, _Y));
            }
        }

        if (e_Line[1] != EG7Obstacle.none)
        {
            Spawn_Obstacle(e_Line[1], new Vector2(m_Offset.y, _Y));
            if (i_coint_Line == 1)
            {
                Spawn_Coin(new Vector2(m_Offset.y, _Y));
            }
        }
        if (e_Line[2] != EG7Obstacle.none)
        {
            Spawn_Obstacle(e_Line[2], new Vector2(m_Offset.z, _Y));
            if (i_coint_Line == 2)
            {
                Spawn_Coin(new Vector2(m_Offset.z, _Y));
            }
        }
        // Cleared so a coin lane never carries over to the next row.
        i_coint_Line = -1;
    }

    void Coins()
    {
        i_coint_count++;
        // Every i_coint_count_max rows a new interval is drawn and a random leaf lane gets the
        // coin; if the row has no leaf, that coin is skipped and counting starts again.
        if (i_coint_count >= i_coint_count_max)
        {
            i_coint_count = 0;
            i_coint_count_max = Mathf.RoundToInt(Random.Range(v_coint_count_max.x, v_coint_count_max.y));
            i_coint_Line = -1;

            l_leafs_temp.Clear();
            if (e_Line[0] == EG7Obstacle.leaf_solid || e_Line[0] == EG7Obstacle.leaf_dotted)
            {
                l_leafs_temp.Add(0);
            }

            if (e_Line[1] == EG7Obstacle.leaf_solid || e_Line[1] == EG7Obstacle.leaf_dotted)
            {
                l_leafs_temp.Add(1);
            }

            if (e_Line[2] == EG7Obstacle.leaf_solid || e_Line[2] == EG7Obstacle.leaf_dotted)
            {
                l_leafs_temp.Add(2);
            }

            if (l_leafs_temp.Count > 0)
            {
                i_coint_Line = l_leafs_temp[Mathf.RoundToInt(Random.value * (l_leafs_temp.Count - 1))];
            }
        }
    }

    void Spawn_Obstacle(EG7Obstacle _obst_name, Vector2 _pos)
    {
        // The loop does not stop at the first match, so every in-range entry with this name spawns
        // one object, the first inactive one in its pool; a full pool spawns nothing.
        for (int i = 0; i < m_Obstacles.Length; i++)
        {
            if (m_Obstacles[i]._temp_range != _negative)
            {
                if (m_Obstacles[i]._name == _obst_name)
                {
                    for (int j = 0; j < m_Obstacles[i]._obstacles.Length; j++)
                    {
                        if (!m_Obstacles[i]._obstacles[j].Obj.activeSelf)
                        {
                            m_Obstacles[i]._obstacles[j].Spawn(_pos, m_RiverRoad);
                            break;
                        }
                    }
                }
            }
        }
    }

    void Spawn_Coin(Vector2 _pos)
    {
        for (int i = 0; i < m_Coins.Length; i++)
        {
            if (!m_Coins[i].Obj.activeSelf)
            {
                // Parented before localPosition is set, so the position is relative to the road.
                m_Coins[i].transf.SetParent(m_RiverRoad);
                m_Coins[i].transf.localPosition = new Vector3(_pos.x, _pos.y, f_Coins_Z);
                m_Coins[i].Spawn();
                m_Coins[i].transf.SetParent(m_RiverRoad);
                break;
            }
        }
    }
}
