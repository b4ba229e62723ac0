/*
 * Spawns rows of fish obstacles and occasional coins on a scrolling river road, and places lane
 * marker circles next to the turtle. LateUpdate waits for the road's y to fall by f_Y_delta and
 * then calls Spawn_Line. Spawn_Line picks a lane pattern into v_Fish_Line, gathers the inactive
 * fish into m_fishes_temp, and lets SpawnObstacles fill the row at the running height f_Y_spawn.
 * The x, y and z components of m_Offset serve throughout as the x positions of the three lanes.
 * Spawned objects are parented to the road so they scroll with it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Game_10_Fish_Manager : GameObj_Base
{

    public Transform m_RiverRoad;
    public g10_Turtle m_Turtle;
    public CG7Obst_Counters[] m_Fish_Counters;
    public g10_Fish[] m_Fishes;
    Vector3 v_Fish_Line;
    public float f_Y_delta = 2.75f;
    float f_Next_Road;
    float f_Y_spawn = -0.5f;
    public float f_Coins_Z = -1.5f;
    public g1_Coin[] m_Coins;
    int i_coint_count;

    public Vector2 v_coint_count_max = new Vector2(3, 4);
    int i_coint_count_max = 3;

    List<g10_Fish> m_fishes_temp = new List<g10_Fish>();
    List<float> f_coins_line = new List<float>();

    public SinColor[] m_Circles;
    public Transform m_Circle_parent;

    public override void Init()
    {
        base.Init();
    }

    public override void Init_AtStart()
    {
        base.Init();

        for (int i = 0; i < m_Fishes.Length; i++)
            m_Fishes[i].Obj.SetActive(false);
        for (int i = 0; i < m_Coins.Length; i++)
            m_Coins[i].Obj.SetActive(false);

        for (int i = 0; i < m_Circles.Length; i++)
        {
            m_Circles[i].Obj.SetActive(false);
            m_Circles[i].transf.SetParent(m_Circle_parent);
        }

        // Rows are two turtle swim steps apart; for example, a swim offset of 0.5 gives a row
        // every 1 unit.
        f_Y_delta = m_Turtle.f_Y_swim_offset * 2;
        f_Y_spawn = 0.5f;
        m_enabled = false;
        i_coint_count = 0;
        // With the default range, a coin appears every 3 or 4 rows; the limit is a random float
        // rounded to the nearest integer.
        i_coint_count_max = Mathf.RoundToInt(Random.Range(v_coint_count_max.x, v_coint_count_max.y));
    }

    public void SetRoadForGeneration(bool value)
    {
        // The first generated row waits until the road has moved f_Y_delta below its current
        // height.
        f_Next_Road = m_RiverRoad.position.y - f_Y_delta;

        m_enabled = value;
    }

    void LateUpdate()
    {
        // Because this is an if and not a loop, at most one row spawns per frame; the threshold
        // then steps down by one row spacing.
        if (m_enabled)
            if (m_RiverRoad.position.y <= f_Next_Road)
            {
                Spawn_Line(Vector3.zero);
                f_Next_Road -= f_Y_delta;
            }
    }

    public void Spawn_Line (Vector3 _line)
    {
        // An all-zero vector means a random pattern is wanted; any other value is used as given,
        // one 0 or 1 flag per lane.
        if (_line == Vector3.zero) New_Line();
        else v_Fish_Line = _line;

        m_fishes_temp.Clear();
        // This is the pool of fish free for this row; Spawn_Fishes removes each fish it uses, so
        // no fish is placed twice in one row.
        for (int i = 0; i < m_Fishes.Length; i++)
            if (!m_Fishes[i].Obj.activeSelf) m_fishes_temp.Add(m_Fishes[i]);

        SpawnObstacles(f_Y_spawn);
        f_Y_spawn += f_Y_delta;
    }

    void New_Line ()
    {
        int count = 1;
        for (int i = 0; i < m_Fish_Counters.Length; i++)
            if (f_Y_spawn >= m_Fish_Counters[i]._range.x && f_Y_spawn < m_Fish_Counters[i]._range.y)
            {
                // This is where the spawn height sits within the counter's range, from 0 to 1. For
                // example, a range of 0..20 at height 5 gives 0.25; a curve value of 1.2 there and
                // a random value of 0.5 round to 1, so count becomes 2.
                float _dist = (f_Y_spawn - m_Fish_Counters[i]._range.x) / (m_Fish_Counters[i]._range.y - m_Fish_Counters[i]._range.x);
                count = 1 + Mathf.RoundToInt(Random.value * m_Fish_Counters[i]._curve.Evaluate(_dist));
                break;
            }

        // Counts 1 and 2 each pick one of three lane patterns with roughly equal chance, and count
        // 3 fills all lanes.
        float _rnd = Random.value;
        if (count == 1)
        {
            if (_rnd < 0.33f) v_Fish_Line = new Vector3(1, 0, 0);
            else if (_rnd >= 0.33f && _rnd < 0.66f) v_Fish_Line = new Vector3(0, 1, 0);
            else v_Fish_Line = new Vector3(0, 0, 1);
        }
        else if (count == 2)
        {
            if (_rnd < 0.33f) v_Fish_Line = new Vector3(0, 1, 1);
            else if (_rnd >= 0.33f && _rnd < 0.66f) v_Fish_Line = new Vector3(1, 0, 1);
            else v_Fish_Line = new Vector3(1, 1, 0);
        }
        else if (count == 3) v_Fish_Line = new Vector3(1, 1, 1);
    }

    void SpawnObstacles (float _Y)
    {
        if (v_Fish_Line.x == 1) Spawn_Fishes(new Vector2(m_Offset.x, _Y));
        if (v_Fish_Line.y == 1) Spawn_Fishes(new Vector2(m_Offset.y, _Y));
        if (v_Fish_Line.z == 1) Spawn_Fishes(new Vector2(m_Offset.z, _Y));

        // This counts rows since the last coin; reaching the random maximum resets the counter and
        // places one coin.
        i_coint_count++;
        if (i_coint_count >= i_coint_count_max)
        {
            i_coint_count = 0;
            i_coint_count_max = Mathf.RoundToInt(Random.Range(v_coint_count_max.x, v_coint_count_max.y));

            f_coins_line.Clear();
            // Free lanes add their lane's x; the two halves add 0 or 0.5, local x positions too.
            if (v_Fish_Line.x == 0) f_coins_line.Add(m_Offset.x);
            if (v_Fish_Line.y == 0) f_coins_line.Add(m_Offset.y);
            if (v_Fish_Line.z == 0) f_coins_line.Add(m_Offset.z);

            f_coins_line.Add(v_Fish_Line.z / 2);
            f_coins_line.Add(v_Fish_Line.x / 2);

            for (int i = 0; i < m_Coins.Length; i++)
                if (!m_Coins[i].Obj.activeSelf)
                {
                    // Rounding a random index gives the end entries half the weight of the inner
                    // ones; with three entries the chances are 1/4, 1/2 and 1/4.
                    float t_Line = f_coins_line[Mathf.RoundToInt(Random.value * (f_coins_line.Count-1))];
                    m_Coins[i].transf.SetParent(m_RiverRoad);
                    // The coin sits one and a half swim offsets above its row, so it lies before
                    // the next row, which is two offsets up.
                    m_Coins[i].transf.localPosition = new Vector3(t_Line, _Y + m_Turtle.f_Y_swim_offset * 1.5f, f_Coins_Z);
                    m_Coins[i].Spawn();
                    m_Coins[i].transf.SetParent(m_RiverRoad);
                    break;
                }
        }
    }

    void Spawn_Fishes (Vector2 _pos)
    {
        // This needs at least one pooled fish for each filled lane in the row; the chosen fish is
        // spawned on the road and removed from the pool.
        int _rnd = Mathf.RoundToInt(Random.value * (m_fishes_temp.Count - 1));
        m_fishes_temp[_rnd].Spawn(_pos, m_RiverRoad);
        m_fishes_temp.RemoveAt(_rnd);
    }

    /// <summary>
    /// Hides every circle, then marks a lane as blocked when an active fish in it is between 0.2
    /// and 0.6 units above or below the turtle. A fish belongs to a lane when its world x is within
    /// 0.01 of that lane's offset.
    /// </summary>
    public void SpawnCircles (Vector3 _turtlePos)
    {
        for (int i = 0; i < m_Circles.Length; i++)
            m_Circles[i].Obj.SetActive(false);

        float min_dist = 0.6f;
        float min_dist_of = 0.2f;
        bool b_first = true;
        bool b_second = true;
        bool b_third = true;

        for (int i = 0; i < m_Fishes.Length; i++)
            if (m_Fishes[i].Obj.activeSelf)
            {
                if (Mathf.Abs(m_Fishes[i].transf.position.x - m_Offset.x) <= 0.01f)
                {
                    float _y_dist = Mathf.Abs(m_Fishes[i].transf.position.y - _turtlePos.y);
                    if (_y_dist < min_dist && _y_dist > min_dist_of) b_first = false;
                }
                else if (Mathf.Abs(m_Fishes[i].transf.position.x - m_Offset.y) <= 0.01f)
                {
                    float _y_dist = Mathf.Abs(m_Fishes[i].transf.position.y - _turtlePos.y);
                    if (_y_dist < min_dist && _y_dist > min_dist_of) b_second = false;
                }
                else if (Mathf.Abs(m_Fishes[i].transf.position.x - m_Offset.z) <= 0.01f)
                {
                    float _y_dist = Mathf.Abs(m_Fishes[i].transf.position.y - _turtlePos.y);
                    if (_y_dist < min_dist && _y_dist > min_dist_of) b_third = false;
                }
            }

        // Each open lane gets the first free circle, placed one swim offset above the turtle and
        // parented to the road so that it scrolls away.
        float _swim_offset = m_Turtle.f_Y_swim_offset;
        if (b_first)
            for (int i = 0; i < m_Circles.Length; i++)
                if (!m_Circles[i].Obj.activeSelf)
                {
                    m_Circles[i].transf.position = new Vector3(m_Offset.x, _turtlePos.y + _swim_offset, m_Circles[i].transf.position.z);
                    m_Circles[i].Play();
                    m_Circles[i].transf.SetParent(m_RiverRoad);

                    m_Circles[i].Obj.SetActive(true);
                    break;
                }
        if (b_second)
            for (int i = 0; i < m_Circles.Length; i++)
                if (!m_Circles[i].Obj.activeSelf)
                {
                    m_Circles[i].transf.position = new Vector3(m_Offset.y, _turtlePos.y + _swim_offset, m_Circles[i].transf.position.z);
                    m_Circles[i].Play();
                    m_Circles[i].transf.SetParent(m_RiverRoad);

                    m_Circles[i].Obj.SetActive(true);
                    break;
                }
        if (b_third)
            for (int i = 0; i < m_Circles.Length; i++)
                if (!m_Circles[i].Obj.activeSelf)
                {
                    m_Circles[i].transf.position = new Vector3(m_Offset.z, _turtlePos.y + _swim_offset, m_Circles[i].transf.position.z);
                    m_Circles[i].Play();
                    m_Circles[i].transf.SetParent(m_RiverRoad);

                    m_Circles[i].Obj.SetActive(true);
                    break;
                }
    }
}
