/*
 * Spawns obstacles on the lane markers at the right screen edge, one per timer expiry, and adds a
 * coin on another lane after every fourth obstacle. Init moves the lane markers to the right
 * anchor, and Init_AtStart resets counters and hides every pooled obstacle and coin.
 * StartRespObstacle arms the timer, LateUpdate ticks it, and each expiry runs RandomizeObstacle,
 * which spawns a free obstacle and rearms the timer until StopRespObstacle. Obstacles and coins
 * are pooled, and an inactive object counts as free.
 */
using System.Collections.Generic;
using UnityEngine;

public class Game_6_ObstacleManager : GameObj_Base
{
    /// <summary>
    /// Lane of the previous obstacle; -1 before the first spawn, so the first draw may pick any
    /// lane.
    /// </summary>
    int i_LastLine = -1;
    public Transform[] m_RespLines = new Transform[3];
    /// <summary>
    /// x is the starting delay, y the floor it stops shrinking at, z the amount taken off per
    /// StartRespObstacle call; with (2, 1, 0.01) it takes 100 calls to reach the floor.
    /// </summary>
    public Vector3 v_RespTime = new Vector3(2, 1, 0.01f);
    /// <summary>
    /// Current delay; reset to v_RespTime.x in Init_AtStart and shrunk only by StartRespObstacle,
    /// not on each spawn.
    /// </summary>
    private float f_RespTime;
    CTimer t_RespDelay = new CTimer();
    public Transform m_RoadMain;
    public Transform m_ObstacleParent;
    public g6_Obstacle[] m_Obstacles;

    [HideInInspector]
    public List<g6_Obstacle> m_Obstacles_temp = new List<g6_Obstacle>();

    public g1_Coin[] m_Coins;
    private int i_coin_Max = 4;
    [HideInInspector]
    public int i_coin_counter;

    public float f_TimerMult = 1f;
    /// <summary>
    /// Decremented on every tick, so Event1_On_Screen fires on the first two ticks (after the
    /// decrement to 1 and to 0) and never again.
    /// </summary>
    int i_first = 2;

    Vector3 v_MoveSpeed;

    public override void Init()
    {
        base.Init();
        float _X = Scene_Manager.insta.m_AnchorRight.position.x;
        for (int i = 0; i < m_RespLines.Length; i++)
        {
            // Only x changes, to the right anchor plus m_Offset.x, so all lanes start at the same
            // x with their own height.
            m_RespLines[i].position = new Vector3(_X + m_Offset.x, m_RespLines[i].position.y, m_RespLines[i].position.z);
        }
    }

    public override void Init_AtStart()
    {
        f_TimerMult = 1f;
        i_LastLine = -1;
        i_first = 2;
        f_RespTime = v_RespTime.x;

        for (int i = 0; i < m_Coins.Length; i++)
        {
            m_Coins[i].Obj.SetActive(false);
        }

        for (int i = 0; i < m_Obstacles.Length; i++)
        {
            m_Obstacles[i].m_enabled = false;
            m_Obstacles[i].Obj.SetActive(false);
        }

        m_enabled = false;
    }

    public void StartRespObstacle()
    {
        m_enabled = true; 
        // The timer starts with the current delay, and the delay is lowered afterwards, so the
        // shorter value applies from the next call.
        t_RespDelay.Start(f_RespTime);
        if (f_RespTime > v_RespTime.y)
        {
            f_RespTime -= v_RespTime.z;
        } 
    }

    public void StopRespObstacle()
    {
        t_RespDelay.Stop();
        StopAllCoroutines();
    }

    void RandomizeObstacle()
    {
        m_Obstacles_temp.Clear();
        for (int i = 0; i < m_Obstacles.Length; i++)
        {
            if (!m_Obstacles[i].Obj.activeSelf)
            {
                m_Obstacles_temp.Add(m_Obstacles[i]);
            }
        }

        // If every obstacle is active, this tick spawns nothing, but i_first still counts down and
        // the timer is still rearmed.
        if (m_Obstacles_temp.Count > 0)
        {
            RespObstacle(-1, Vector3.zero);
        }

        i_first--;
        if (i_first >= 0)
        {
            Scene_Manager.insta.m_current_manager.Event1_On_Screen();
        }
        
        t_RespDelay.Start(f_RespTime);
    }

    public void RespObstacle(int _line, Vector3 _pos_offset)
    {
        // Relies on m_Obstacles_temp being non-empty. Rounding Random.value times (Count - 1)
        // makes the two end indices half as likely as inner ones: with 3 free, index 0 and 2 get a
        // quarter each.
        int _inx = Mathf.RoundToInt(Random.value * (m_Obstacles_temp.Count - 1));
        int t_line = _line;
        // A lane passed in is used as is, even if it repeats the last one; -1 redraws until it
        // differs from i_LastLine.
        if (_line == -1)
        {
            do {
                t_line = Mathf.RoundToInt(Random.value * (m_RespLines.Length - 1));
            } while (t_line == i_LastLine);
        }
        i_LastLine = t_line;

        m_Obstacles_temp[_inx].transf.position = m_RespLines[t_line].position + _pos_offset;
        // Parented to the road after placement, so it keeps its world position and then moves with
        // the road.
        m_Obstacles_temp[_inx].transf.SetParent(m_RoadMain);
        m_Obstacles_temp[_inx].Spawn(t_line);
        // With i_coin_Max 4, the fourth, eighth, and later obstacles each bring a coin.
        i_coin_counter++;
        if (i_coin_counter >= i_coin_Max)
        {
            i_coin_counter = 0;
            SpawnCoin(t_line);
        }
    }

    void SpawnCoin(int _line)
    {
        // The coin sits 0.85 to 1.1 units past the lane marker in x, at z -0.05, on one of the
        // other two lanes chosen 50/50, so it never shares the obstacle's lane.
        float _coin_X = Random.Range(0.85f, 1.1f);
        Vector3 _coin_pos = new Vector3(m_RespLines[_line].position.x, m_RespLines[_line].position.y, -0.05f);
        _coin_pos.x += _coin_X;

        if (_line == 0)
        {
            if (Random.value > 0.5f)
            {
                _coin_pos.y = m_RespLines[1].position.y;
            } else
            {
                _coin_pos.y = m_RespLines[2].position.y;
            }
        } else if (_line == 1)
        {
            if (Random.value > 0.5f)
            {
                _coin_pos.y = m_RespLines[0].position.y;
            }
            else
            {
                _coin_pos.y = m_RespLines[2].position.y;
            }
        }
        else if (_line == 2)
        {
            if (Random.value > 0.5f)
            {
                _coin_pos.y = m_RespLines[0].position.y;
            }
            else
            {
                _coin_pos.y = m_RespLines[1].position.y;
            }
        }

        // The first inactive coin is used; if all are active, no coin appears.
        for (int i = 0; i < m_Coins.Length; i++)
        {
            if (!m_Coins[i].Obj.activeSelf)
            {
                m_Coins[i].transf.position = _coin_pos;
                m_Coins[i].Spawn();
                m_Coins[i].transf.SetParent(m_RoadMain);
                break;
            }
        }
    }

    void LateUpdate()
    {
        if (t_RespDelay.active)
        {
            // Scaling the time step by f_TimerMult makes the delay expire sooner when the
            // multiplier is above 1.
            if (t_RespDelay.Update(Find.dt * f_TimerMult))
            {
                RandomizeObstacle();
            }
        }
    }
}
