/*
 * Scrolls road strips of three lanes and a row of tree strips between m_Point_Start and
 * m_Point_End, scaling each by its place between them and recycling strips that pass the end back
 * to the start. Refilled roads get obstacles on even road counts, a coin every few roads and, by
 * tier chance, the red crocodile. Obstacles and coins are pooled under m_Obstacle_parent. Init
 * computes the distances every scale formula uses and must precede Init_AtStart, which lays out
 * the first screen. LateUpdate moves things only after SetRoadMove(true).
 */
using System.Collections.Generic;
using UnityEngine;

public class Game_12_Obstacle_Manager : GameObj_Base
{
    /// <summary>
    /// A lane counts as free when it has no children. Only its first child returns to the pool when
    /// the strip leaves.
    /// </summary>
    public Transform[] m_Road_Lines;
    /// <summary>
    /// Scale at m_Point_Start (x) and at m_Point_End (y), linear between them; halfway a strip gets
    /// 0.1 + 0.5 × 1.0 = 0.6.
    /// </summary>
    public Vector2 v_Line_Scale_Range = new Vector2(0.1f, 1.1f);
    public Transform m_Point_Start;
    public Transform m_Point_End;

    /// <summary>
    /// Start minus end y, set by Init; every scale formula divides by it, so the points must
    /// differ.
    /// </summary>
    private float f_Line_Distance;
    private float f_Line_Scale_distance;
    public float f_Line_Y_Step = 0.5f;        // Смещение по Y между дорог
    /// <summary>
    /// Accumulates unscaled road movement. Each time it falls to f_Next_Y_Line, that threshold
    /// drops by f_Line_Y_Step and one strip returns to the start.
    /// </summary>
    private float f_Current_Y_Line;
    private float f_Next_Y_Line;
    /// <summary>
    /// x is the starting multiplier, y its cap, z the amount added per increment.
    /// </summary>
    public Vector3 v_Speed_Mult = new Vector3(1f, 2f, 0.001f);
    private float f_Speed_Mult;
    private bool b_Move;
    public float f_Road_Speed = 0.5f;
    /// <summary>
    /// Int Random.Range excludes the max, so (4, 5) always gives 4: every fourth tree strip gets a
    /// sign.
    /// </summary>
    private Vector2Int sign_need_range = new Vector2Int(4, 5);

    public Transform[] m_Trees_Lines;
    public Vector2 v_Tree_Scale_Range = new Vector2(0.15f, 1.1f);
    public float f_Tree_Speed = 0.5f;
    private float f_Tree_Scale_distance;
    public float f_Tree_Y_Step = 0.5f;        // Смещение по Y между деревьев
    private float f_Current_Y_Tree;
    private float f_Next_Y_Tree;
    private int sign_count;
    private int sign_count_need;

    public C12LevelInfo[] m_Levels_Info;
    /// <summary>
    /// Roads laid so far, initial layout included; picks the tier and, when even, obstacle
    /// placement.
    /// </summary>
    public int i_Road_Count;
    private Vector3Int v_Last_Obst_Line;
    public g12_Obstacle[] m_Obstacles;
    private List<g12_Obstacle> m_obstacle_temp = new List<g12_Obstacle>();
    public Transform m_Obstacle_parent;

    public g1_Coin[] m_Coins;
    /// <summary>
    /// Gives 4 or 5 roads between coins, since the int max is exclusive.
    /// </summary>
    private Vector2Int coin_need_range = new Vector2Int(4, 6);
    private int coin_count;
    private int coin_count_need;
    /// <summary>
    /// Scratch list of free lanes shared by Coins and RedCroco.
    /// </summary>
    private List<Transform> coin_temp = new List<Transform>();

    public Transform m_RedCroco_Line;
    public g12_Obstacle_Crocodile m_Croco_Red;
    public float f_Croco_Speed = 0.6f;

    /// <summary>
    /// Must run before Init_AtStart and LateUpdate, as both divide by these values.
    /// </summary>
    public override void Init()
    {
        f_Line_Distance = m_Point_Start.position.y - m_Point_End.position.y;
        f_Line_Scale_distance = v_Line_Scale_Range.y - v_Line_Scale_Range.x;
        f_Tree_Scale_distance = v_Tree_Scale_Range.y - v_Tree_Scale_Range.x;
    }

    /// <summary>
    /// Counts roads and, once coin_count_need is reached, puts the first inactive coin on a random
    /// free lane. If no lane is free the counter keeps its value, so the next road retries. Callers
    /// run it after obstacles are placed so coins avoid them.
    /// </summary>
    private void Coins(Transform _road)
    {
        coin_count ++;
        if (coin_count >= coin_count_need)
        {
            coin_temp.Clear();
            if (_road.GetChild(0).childCount == 0)
            {
                coin_temp.Add(_road.GetChild(0));
            }
            if (_road.GetChild(1).childCount == 0)
            {
                coin_temp.Add(_road.GetChild(1));
            }
            if (_road.GetChild(2).childCount == 0)
            {
                coin_temp.Add(_road.GetChild(2));
            }
            if (coin_temp.Count > 0)
            {
                coin_count = 0;
                coin_count_need = Random.Range(coin_need_range.x, coin_need_range.y);
                // Rounding biases the pick: with three free lanes the value spans 0 to 2, so the
                // middle lane wins half the time and each side a quarter.
                int index = Mathf.RoundToInt(Random.value * (coin_temp.Count - 1));
                for (int i = 0; i < m_Coins.Length; i++)
                {
                    if (!m_Coins[i].Obj.activeSelf)
                    {
                        m_Coins[i].transf.SetParent(coin_temp[index]);
                        m_Coins[i].transf.localPosition = Vector3.zero;
                        m_Coins[i].transf.localScale = Vector3.one;
                        m_Coins[i].Spawn();
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places the single red crocodile on a random free lane of a fresh road, only when it is
    /// hidden and the tier roll succeeds. It runs after Coins, so it also avoids coins.
    /// </summary>
    private void RedCroco(Transform _road)
    {
        if (!m_Croco_Red.Obj.activeSelf)
        {
            if (GetCroco_Chance(i_Road_Count))
            {
                coin_temp.Clear();
                if (_road.GetChild(0).childCount == 0)
                {
                    coin_temp.Add(_road.GetChild(0));
                }
                if (_road.GetChild(1).childCount == 0)
                {
                    coin_temp.Add(_road.GetChild(1));
                }
                if (_road.GetChild(2).childCount == 0)
                {
                    coin_temp.Add(_road.GetChild(2));
                }
                if (coin_temp.Count > 0)
                {
                    int index = Mathf.RoundToInt(Random.value * (coin_temp.Count - 1));
                    m_Croco_Red.transf.position = new Vector3(coin_temp[index].position.x, coin_temp[index].position.y - 0.0125f, 0f);
                    // The road sits at m_Point_Start here, so this equals v_Line_Scale_Range.x.
                    float scale = (m_Point_Start.position.y - coin_temp[index].position.y) / f_Line_Distance * f_Line_Scale_distance + v_Line_Scale_Range.x;
                    m_Croco_Red.transf.localScale = new Vector3(scale, scale, scale);
                    // Turns the chosen lane back into its index 0 to 2 for Spawn.
                    int line = coin_temp[index] == _road.GetChild(0) ? 0 : coin_temp[index] == _road.GetChild(1) ? 1 : 2;
                    m_Croco_Red.Spawn(line);
                }
            }
        }
    }

    /// <summary>
    /// Resets counters and returns every obstacle and coin to the inactive pool. It then lays road
    /// strips downward from m_Point_Start until y reaches m_Point_End, leaving the rest inactive
    /// for recycling. Tree strips are laid the same way, then the spawn thresholds are reset.
    /// </summary>
    public override void Init_AtStart()
    {
        i_Road_Count = 0;
        v_Last_Obst_Line = Vector3Int.zero;

        coin_count = 0;
        // The first coin comes on the seventh road.
        coin_count_need = 7;

        f_Speed_Mult = v_Speed_Mult.x;

        for (int i = 0; i < m_Obstacles.Length; i++)
        {
            m_Obstacles[i].Obj.SetActive(false);
            m_Obstacles[i].transf.SetParent(m_Obstacle_parent);
            m_Obstacles[i].transf.localScale = Vector3.one;
        }
        for (int i = 0; i < m_Coins.Length; i++)
        {
            m_Coins[i].Obj.SetActive(false);
            m_Coins[i].transf.SetParent(m_Obstacle_parent);
            m_Coins[i].transf.localScale = Vector3.one;
        }
        for (int i = 0; i < m_Road_Lines.Length; i++)
        {
            m_Road_Lines[i].localScale = Vector3.one;
        }
        float y = m_Point_Start.position.y;
        for (int i = 0; i < m_Road_Lines.Length; i++)
        {
            if (y > m_Point_End.position.y)
            {
                // Obstacles go only on even road counts, so every other road is empty.
                if (i_Road_Count % 2 == 0)
                {
                    int obst_count = GetObstacle_Count(i_Road_Count);
                    Vector3Int line = GetObstacleLine(v_Last_Obst_Line, obst_count);
                    if (line.x == 1)
                    {
                        g12_Obstacle obstacle = GetFreeObstacle();
                        if (obstacle != null)
                        {
                            obstacle.transf.SetParent(m_Road_Lines[i].GetChild(0));
                            obstacle.transf.localPosition = Vector3.zero;
                            obstacle.Spawn(0);
                            obstacle.Obj.SetActive(true);
                        }
                    }
                    if (line.y == 1)
                    {
                        g12_Obstacle obstacle = GetFreeObstacle();
                        if (obstacle != null)
                        {
                            obstacle.transf.SetParent(m_Road_Lines[i].GetChild(1));
                            obstacle.transf.localPosition = Vector3.zero;
                            obstacle.Spawn(1);
                            obstacle.Obj.SetActive(true);
                        }
                    }
                    if (line.z == 1)
                    {
                        g12_Obstacle obstacle = GetFreeObstacle();
                        if (obstacle != null)
                        {
                            obstacle.transf.SetParent(m_Road_Lines[i].GetChild(2));
                            obstacle.transf.localPosition = Vector3.zero;
                            obstacle.Spawn(2);
                            obstacle.Obj.SetActive(true);
                        }
                    }
                    v_Last_Obst_Line = line;
                    
                }
                i_Road_Count++;
                Coins(m_Road_Lines[i]);
                m_Road_Lines[i].position = new Vector3(0f, y, 0f);
                float scale = (m_Point_Start.position.y - y) / f_Line_Distance * f_Line_Scale_distance + v_Line_Scale_Range.x;
                m_Road_Lines[i].localScale = new Vector3(scale, scale, scale);
                m_Road_Lines[i].gameObject.SetActive(true);
                // Each next strip starts lower by its predecessor's scale minus 0.04; the first at
                // 0.1 lowers y by 0.06. v_Line_Scale_Range.x must exceed 0.04 for y to fall.
                y -= scale - 0.04f;
            }
            else
            {
                m_Road_Lines[i].gameObject.SetActive(false);
            }
        }

        sign_count = 0;
        sign_count_need = Random.Range(sign_need_range.x, sign_need_range.y);
        y = m_Point_Start.position.y;
        for (int i = 0; i < m_Trees_Lines.Length; i++)
        {
            if (y > m_Point_End.position.y)
            {
                // 0 at m_Point_Start to 1 at m_Point_End; it drives both scale and z, so z runs
                // from 0 to -0.1.
                float scale_diff = (m_Point_Start.position.y - y) / f_Line_Distance;
                m_Trees_Lines[i].position = new Vector3(0f, y, scale_diff * -0.1f);
                float scale = scale_diff * f_Tree_Scale_distance + v_Tree_Scale_Range.x;
                m_Trees_Lines[i].localScale = new Vector3(scale, scale, scale);
                m_Trees_Lines[i].gameObject.SetActive(true);
                y -= scale - 0.04f;
            }
            else
            {
                m_Trees_Lines[i].gameObject.SetActive(false);
            }
            // The sign counter advances for every tree strip, active or not.
            sign_count ++;
            if (sign_count >= sign_count_need)
            {
                sign_count = 0;
                sign_count_need = Random.Range(sign_need_range.x, sign_need_range.y);
                // One of the first two children shows, each at even odds; other strips hide both.
                bool add = Random.value < 0.5f;
                m_Trees_Lines[i].GetChild(0).gameObject.SetActive(add);
                m_Trees_Lines[i].GetChild(1).gameObject.SetActive(!add);
            }
            else
            {
                m_Trees_Lines[i].GetChild(0).gameObject.SetActive(false);
                m_Trees_Lines[i].GetChild(1).gameObject.SetActive(false);
            }
        }
        // The first recycle comes once accumulated movement reaches -f_Line_Y_Step, e.g. -0.5.
        f_Current_Y_Line = 0f;
        f_Next_Y_Line = -f_Line_Y_Step;
        f_Current_Y_Tree = 0f;
        f_Next_Y_Tree = -f_Tree_Y_Step;

        m_Croco_Red.Obj.SetActive(false);
    }

    /// <summary>
    /// Uses the first tier whose inclusive range holds the count. The default (2, 3) always gives
    /// 2, since the max is exclusive. With no matching tier it returns 0, which places no
    /// obstacles.
    /// </summary>
    private int GetObstacle_Count(int _road_count)
    {
        int count = 0;
        for (int i = 0; i < m_Levels_Info.Length; i++)
        {
            if (_road_count >= m_Levels_Info[i]._road_range.x && _road_count <= m_Levels_Info[i]._road_range.y)
            {
                count = Random.Range(m_Levels_Info[i]._obstacle_count.x, m_Levels_Info[i]._obstacle_count.y);
                break;
            }
        }
        return count;
    }

    /// <summary>
    /// Same tier lookup; the roll succeeds when Random.value is at most _croco_red_chance, so 1
    /// always spawns. With no matching tier it returns false.
    /// </summary>
    private bool GetCroco_Chance(int _road_count)
    {
        bool chance = false;
        for (int i = 0; i < m_Levels_Info.Length; i++)
        {
            if (_road_count >= m_Levels_Info[i]._road_range.x && _road_count <= m_Levels_Info[i]._road_range.y)
            {
                chance = Random.value <= m_Levels_Info[i]._croco_red_chance;
                break;
            }
        }
        return chance;
    }

    /// <summary>
    /// A count of 1 blocks one lane and 2 blocks two, each pattern about one in three. Any other
    /// count returns all zeros, so no pattern blocks all three lanes.
    /// </summary>
    private Vector3Int GetObstacleLine(Vector3Int _lastLine, int _count)
    {
        Vector3Int line = new Vector3Int(0, 0, 0);
        float rand = Random.value;
        if (_count == 1)
        {
            if (rand <= 0.33f)
            {
                line = new Vector3Int(1, 0, 0);
            }
            else if (rand > 0.33f && rand <= 0.66f)
            {
                line = new Vector3Int(0, 1, 0);
            }
            else
            {
                line = new Vector3Int(0, 0, 1);
            }
        }
        if (_count == 2)
        {
            if (rand <= 0.33f)
            {
                line = new Vector3Int(0, 1, 1);
            }
            else if (rand > 0.33f && rand <= 0.66f)
            {
                line = new Vector3Int(1, 0, 1);
            }
            else
            {
                line = new Vector3Int(1, 1, 0);
            }
        }
        return line;
    }

    /// <summary>
    /// Returns a random inactive obstacle, or null when all are active, and the caller leaves the
    /// lane empty. The pick stays inactive until the caller activates it, so it must be activated
    /// before the next call or may come back twice.
    /// </summary>
    private g12_Obstacle GetFreeObstacle()
    {
        m_obstacle_temp.Clear();
        for (int i = 0; i < m_Obstacles.Length; i++)
        {
            if (!m_Obstacles[i].Obj.activeSelf)
            {
                m_obstacle_temp.Add(m_Obstacles[i]);
            }
        }
        if (m_obstacle_temp.Count == 0)
        {
            return null;
        }
        int index = Mathf.RoundToInt(Random.value * (m_obstacle_temp.Count - 1));
        m_obstacle_temp[index].transf.localScale = Vector3.one;
        return m_obstacle_temp[index];
    }

    public void SetRoadMove(bool _value)
    {
        b_Move = _value;
    }

    private void LateUpdate()
    {
        if (b_Move)
        {
            // Grows per frame, not per second, and again in the crocodile section. With defaults
            // it climbs 0.002 per frame and reaches 2 after about 500 frames.
            if (f_Speed_Mult < v_Speed_Mult.y)
            {
                f_Speed_Mult += v_Speed_Mult.z;
            }
            // Strips reach m_Point_End and cross the spawn threshold only when this is negative,
            // so f_Road_Speed must be negative for recycling.
            float dy = Find.dt * f_Road_Speed * f_Speed_Mult;
            Vector3 delta = new Vector3(0f, dy, 0f);
            for (int i = 0; i < m_Road_Lines.Length; i++)
            {
                if (m_Road_Lines[i].gameObject.activeSelf)
                {
                    if (m_Road_Lines[i].position.y > m_Point_End.position.y)
                    {
                        // Scale is recomputed from the current y and multiplies the movement, so
                        // with the default range strips near the end move eleven times faster than
                        // at the start.
                        float scale = (m_Point_Start.position.y - m_Road_Lines[i].position.y) / f_Line_Distance * f_Line_Scale_distance + v_Line_Scale_Range.x;
                        m_Road_Lines[i].localScale = new Vector3(scale, scale, scale);
                        m_Road_Lines[i].gameObject.SetActive(true);
                        m_Road_Lines[i].position += delta * scale;
                        if (m_Road_Lines[i].position.y <= m_Point_End.position.y)
                        {
                            m_Road_Lines[i].gameObject.SetActive(false);
                            // The first child of each lane goes back to m_Obstacle_parent
                            // inactive, freeing its obstacle or coin for reuse.
                            if (m_Road_Lines[i].GetChild(0).childCount > 0)
                            {
                                m_Road_Lines[i].GetChild(0).GetChild(0).gameObject.SetActive(false);
                                m_Road_Lines[i].GetChild(0).GetChild(0).SetParent(m_Obstacle_parent);
                            }
                            if (m_Road_Lines[i].GetChild(1).childCount > 0)
                            {
                                m_Road_Lines[i].GetChild(1).GetChild(0).gameObject.SetActive(false);
                                m_Road_Lines[i].GetChild(1).GetChild(0).SetParent(m_Obstacle_parent);
                            }
                            if (m_Road_Lines[i].GetChild(2).childCount > 0)
                            {
                                m_Road_Lines[i].GetChild(2).GetChild(0).gameObject.SetActive(false);
                                m_Road_Lines[i].GetChild(2).GetChild(0).SetParent(m_Obstacle_parent);
                            }
                        }
                    }
                }
            }
            // The threshold uses unscaled movement, so strips spawn at a steady rate. Each
            // crossing revives at most one inactive strip, and if none is inactive that step is
            // lost.
            f_Current_Y_Line += dy;
            if (f_Current_Y_Line <= f_Next_Y_Line)
            {
                f_Next_Y_Line -= f_Line_Y_Step;
                for (int i = 0; i < m_Road_Lines.Length; i++)
                {
                    if (!m_Road_Lines[i].gameObject.activeSelf)
                    {
                        Vector3Int line = Vector3Int.zero;
                        if (i_Road_Count % 2 == 0)
                        {
                            int obst_count = GetObstacle_Count(i_Road_Count);
                            line = GetObstacleLine(v_Last_Obst_Line, obst_count);
                            if (line.x == 1)
                            {
                                g12_Obstacle obstacle = GetFreeObstacle();
                                if (obstacle != null)
                                {
                                    obstacle.transf.SetParent(m_Road_Lines[i].GetChild(0));
                                    obstacle.transf.localPosition = Vector3.zero;
                                    obstacle.Obj.SetActive(true);
                                }
                            }
                            if (line.y == 1)
                            {
                                g12_Obstacle obstacle = GetFreeObstacle();
                                if (obstacle != null)
                                {
                                    obstacle.transf.SetParent(m_Road_Lines[i].GetChild(1));
                                    obstacle.transf.localPosition = Vector3.zero;
                                    obstacle.Obj.SetActive(true);
                                }
                            }
                            if (line.z == 1)
                            {
                                g12_Obstacle obstacle = GetFreeObstacle();
                                if (obstacle != null)
                                {
                                    obstacle.transf.SetParent(m_Road_Lines[i].GetChild(2));
                                    obstacle.transf.localPosition = Vector3.zero;
                                    obstacle.Obj.SetActive(true);
                                }
                            }
                            v_Last_Obst_Line = line;
                            
                        }
                        i_Road_Count++;
                        Coins(m_Road_Lines[i]);
                        float tempY = m_Point_Start.position.y;
                        m_Road_Lines[i].position = new Vector3(0f, tempY, 0f);
                        float scale = (m_Point_Start.position.y - tempY) / f_Line_Distance * f_Line_Scale_distance + v_Line_Scale_Range.x;
                        m_Road_Lines[i].localScale = new Vector3(scale, scale, scale);
                        m_Road_Lines[i].gameObject.SetActive(true);
                        // Tried after obstacles and coins, so the crocodile only takes a lane left
                        // empty.
                        RedCroco(m_Road_Lines[i]);
                        break;
                    }
                }
            }
            //------------------------------------------------------------- Trees
            dy = Find.dt * f_Tree_Speed * f_Speed_Mult;
            delta = new Vector3(0f, dy, 0f);
            // Trees follow the road scheme with f_Tree_Speed and their own threshold, but nothing
            // is returned to a pool.
            for (int i = 0; i < m_Trees_Lines.Length; i++)
            {
                if (m_Trees_Lines[i].gameObject.activeSelf)
                {
                    if (m_Trees_Lines[i].position.y > m_Point_End.position.y)
                    {
                        float scale_diff = (m_Point_Start.position.y - m_Trees_Lines[i].position.y) / f_Line_Distance;
                        m_Trees_Lines[i].position = new Vector3(0f, m_Trees_Lines[i].position.y, scale_diff * -0.1f);
                        float scale = scale_diff * f_Tree_Scale_distance + v_Tree_Scale_Range.x;
                        m_Trees_Lines[i].localScale = new Vector3(scale, scale, scale);
                        m_Trees_Lines[i].gameObject.SetActive(true);
                        m_Trees_Lines[i].position += delta * scale;
                        if (m_Trees_Lines[i].position.y <= m_Point_End.position.y)
                        {
                            m_Trees_Lines[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
            f_Current_Y_Tree += dy;
            if (f_Current_Y_Tree <= f_Next_Y_Tree)
            {
                f_Next_Y_Tree -= f_Tree_Y_Step;
                for (int i = 0; i < m_Trees_Lines.Length; i++)
                {
                    if (!m_Trees_Lines[i].gameObject.activeSelf)
                    {
                        // Here signs are counted only for recycled tree strips.
                        sign_count++;
                        if (sign_count >= sign_count_need)
                        {
                            sign_count = 0;
                            sign_count_need = Random.Range(sign_need_range.x, sign_need_range.y);
                            bool add = Random.value < 0.5f;
                            m_Trees_Lines[i].GetChild(0).gameObject.SetActive(add);
                            m_Trees_Lines[i].GetChild(1).gameObject.SetActive(!add);
                        }
                        else
                        {
                            m_Trees_Lines[i].GetChild(0).gameObject.SetActive(false);
                            m_Trees_Lines[i].GetChild(1).gameObject.SetActive(false);
                        }
                        float y = m_Point_Start.position.y;
                        float scale_diff = (m_Point_Start.position.y - y) / f_Line_Distance;
                        m_Trees_Lines[i].position = new Vector3(0f, y, scale_diff * -0.1f);
                        float scale = scale_diff * f_Tree_Scale_distance + v_Tree_Scale_Range.x;
                        m_Trees_Lines[i].localScale = new Vector3(scale, scale, scale);
                        m_Trees_Lines[i].gameObject.SetActive(true);
                        break;
                    }
                }
            }
            //------------------------------------------------------------- Croco
            if (f_Speed_Mult < v_Speed_Mult.y)
            {
                f_Speed_Mult += v_Speed_Mult.z;
            }
            dy = Find.dt * f_Croco_Speed * f_Speed_Mult;
            // The lane picks the sideways step from m_Offset x, y or z. It is added each frame
            // times scale, with z drifting by -0.003 times scale.
            float x = m_Croco_Red.i_Line == 0 ? m_Croco_Red.m_Offset.x : m_Croco_Red.i_Line == 1 ? m_Croco_Red.m_Offset.y : m_Croco_Red.m_Offset.z; 
            delta = new Vector3(x, dy, -0.003f);
            // The crocodile is not parented to a road; it moves on its own while above m_Point_End
            // and hides once it passes it.
            if (m_Croco_Red.Obj.activeSelf)
            {
                if (m_Croco_Red.transf.position.y > m_Point_End.position.y)
                {
                    float scale = (m_Point_Start.position.y - m_Croco_Red.transf.position.y) / f_Line_Distance * f_Line_Scale_distance + v_Line_Scale_Range.x;
                    m_Croco_Red.transf.localScale = new Vector3(scale, scale, scale);
                    m_Croco_Red.transf.gameObject.SetActive(true);
                    m_Croco_Red.transf.position += delta * scale;
                    if (m_Croco_Red.transf.position.y <= m_Point_End.position.y)
                    {
                        m_Croco_Red.transf.gameObject.SetActive(false);
                    }
                }
            }


        }
    }
}
