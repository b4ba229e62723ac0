/*
 * Places the side bushes and fences near the screen edges, then fills the road with bush rows,
 * guard pairs and occasional coins from fixed pools, reusing whichever pooled object is inactive.
 * NewProps receives a detector collider and a prop kind; it ignores the same collider twice in a
 * row and otherwise spawns at that collider's position. Bush rows use three lanes (left, centre,
 * right) held as a 0/1 vector, and each new row is checked against the previous row's mask. Every
 * third row tries to place a coin between that row and the previous one. Guards use two lanes at
 * half the bush lane offsets.
 */
using System.Collections.Generic;
using UnityEngine;

public class Game_3_Props_Generator : GameObj_Base
{
    public g3_Lion m_Lion;
    public Transform m_Road;

    public Transform[] m_Left_Bushes;
    public Transform[] m_Right_Bushes;
    public Transform[] m_Left_Fences;
    public Transform[] m_Right_Fences;
    public float f_Side_Bushes_X_offset = 0.25f;
    public float f_Side_Fences_X_offset = 0.3f;
    public float f_Side_X_offset = 0.2f;

    /// <summary>
    /// World X of the left (x) and right (y) bush lanes, computed in Init; the centre lane is X 0.
    /// </summary>
    private Vector2 v_Bush_X_range;
    public g3_Bush[] m_Bush;
    public Vector2 v_Offset_Y_bush = new Vector2(0.4f, 0.4f);
    /// <summary>
    /// Y of the last bush placed by SpawnBush. Spawn_Coin reads it as the previous row's Y.
    /// </summary>
    public float f_Last_Y_bush;
    /// <summary>
    /// Lane mask of the last bush row: x left, y centre, z right, each 0 or 1.
    /// </summary>
    Vector3 v_Bush_Line;

    public g3_Guard[] m_Guards;
    private Vector2 v_Guard_X_range;
    Vector2 v_Guards_Line;
    /// <summary>
    /// Only x and y are read, as exclusive lower and upper bounds on the lion's local Y. With the
    /// default (-1,0,0), a lion strictly between -1 and 0 gets one-sided guards.
    /// </summary>
    public Vector3 m_Guard_Range = new Vector3(-1, 0, 0);

    /// <summary>
    /// Last collider handled by NewProps, so a second report from the same collider spawns nothing.
    /// </summary>
    Collider2D m_Last_Collider;

    public g1_Coin[] m_Coins;
    private int i_coin_counter = 0;
    private List<Vector2> m_Coin_Pos_temp = new List<Vector2>();
    private int i_coin_counterMax = 3;

    public override void Init()
    {
        base.Init();

        // The anchor position goes through InverseTransformDirection (rotation and scale only, no
        // translation), is moved inward by f_Side_Bushes_X_offset and is capped at -1.5. For
        // example, an anchor at -2.4 gives -2.15, while one at -1.2 gives -0.95, which becomes
        // -1.5.
        float x_left = Mathf.Min(-1.5f, this.transform.InverseTransformDirection(Scene_Manager.insta.m_AnchorLeft.position).x + f_Side_Bushes_X_offset);
        for (int i = 0; i < m_Left_Bushes.Length; i++)
        {
            m_Left_Bushes[i].localPosition = new Vector3(x_left, m_Left_Bushes[i].localPosition.y, m_Left_Bushes[i].localPosition.z);
        }
        // Fences sit f_Side_Fences_X_offset inside the bushes, so bushes at -2.15 put the fences
        // at -1.85.
        x_left += f_Side_Fences_X_offset;
        for (int i = 0; i < m_Left_Fences.Length; i++)
        {
            m_Left_Fences[i].localPosition = new Vector3(x_left, m_Left_Fences[i].localPosition.y, m_Left_Fences[i].localPosition.z);
        }

        // Mirror of the left side, with Max keeping the bushes at X 1.5 or more.
        float x_right = Mathf.Max(1.5f, this.transform.InverseTransformDirection(Scene_Manager.insta.m_AnchorRight.position).x - f_Side_Bushes_X_offset);
        for (int i = 0; i < m_Right_Bushes.Length; i++)
        {
            m_Right_Bushes[i].localPosition = new Vector3(x_right, m_Right_Bushes[i].localPosition.y, m_Right_Bushes[i].localPosition.z);
        }
        x_right -= f_Side_Fences_X_offset;
        for (int i = 0; i < m_Right_Fences.Length; i++)
        {
            m_Right_Fences[i].localPosition = new Vector3(x_right, m_Right_Fences[i].localPosition.y, m_Right_Fences[i].localPosition.z);
        }

        float realAspect = 4.0f / 3.0f;
        float currentAspect = (float)Screen.width / Screen.height;
        // scaleheight is 1 on a 4:3 screen and 0.75 on 16:9. Dividing by it turns the default 0.2
        // into about 0.267 on 16:9, pulling the lanes further inward on wider screens.
        float scaleheight = realAspect / currentAspect;

        f_Side_X_offset /= scaleheight;

        // Lanes are read from the first fence on each side, so both fence arrays need at least one
        // entry. With fences at ±1.85 and an offset of 0.267, bush lanes are ±1.583 and guard
        // lanes ±0.79.
        v_Bush_X_range = new Vector2(m_Left_Fences[0].position.x + f_Side_X_offset, m_Right_Fences[0].position.x - f_Side_X_offset);
        v_Guard_X_range = new Vector2(v_Bush_X_range.x / 2.0f, v_Bush_X_range.y / 2.0f);
    }

    public override void Init_AtStart()
    {
        // Every pool entry is switched off and counters cleared. The final mask is centre-only, so
        // the first row's checks and coin choice treat the previous row as a single centre bush.
        m_enabled = false;
        m_Last_Collider = null;
        for (int i = 0; i < m_Bush.Length; i++)
        {
            m_Bush[i].Obj.SetActive(false);
        }
        for (int i = 0; i < m_Guards.Length; i++)
        {
            m_Guards[i].Obj.SetActive(false);
        }
        for (int i = 0; i < m_Coins.Length; i++)
        {
            m_Coins[i].Obj.SetActive(false);
        }
        v_Bush_Line = Vector3.zero;
        v_Guards_Line = Vector2.zero;
        i_coin_counter = 0;

        v_Bush_Line = new Vector3(0, 1, 0);
    }

    public void NewProps(EProps _props, Collider2D _collider)
    {
        if (_collider != m_Last_Collider)
        {
            m_Last_Collider = _collider;
            if (_props == EProps.bush)
            {
                SpawnBushes(m_Last_Collider.transform.position);
            }
            else if (_props == EProps.guard)
            {
                SpawnGuards(m_Last_Collider.transform.position);
            }
        }
    }

    public void SpawnBushes(Vector3 _pos)
    {
        // Each lane is drawn at 50%. An empty row is redrawn, and so is a left-only row after a
        // right-only row or the reverse. For example, after (1,0,0) a draw of (0,0,1) is rejected
        // and redrawn.
        while (true)// Determine New line of Bush
        {
            Vector3 _newLine = new Vector3(
                Random.value > 0.5f ? 1 : 0,
                Random.value > 0.5f ? 1 : 0,
                Random.value > 0.5f ? 1 : 0);

            if (_newLine == Vector3.zero) continue;
            if (v_Bush_Line == new Vector3(1, 0, 0) && _newLine == new Vector3(0, 0, 1)) continue;
            if (v_Bush_Line == new Vector3(0, 0, 1) && _newLine == new Vector3(1, 0, 0)) continue;

            // Spawn_Coin runs before v_Bush_Line is replaced, so inside it v_Bush_Line still holds
            // the previous row.
            Spawn_Coin(_newLine, _pos.y);

            v_Bush_Line = _newLine;

            // Each chosen lane gets one bush at its X, and every SpawnBush call sets f_Last_Y_bush
            // to this row's Y.
            if (v_Bush_Line.x == 1)
            {
                SpawnBush(new Vector3(v_Bush_X_range.x, _pos.y, _pos.z));
            }
            if (v_Bush_Line.y == 1)
            {
                SpawnBush(new Vector3(0, _pos.y, _pos.z));
            }
            if (v_Bush_Line.z == 1)
            {
                SpawnBush(new Vector3(v_Bush_X_range.y, _pos.y, _pos.z));
            }
            break;
        }
    }

    private void Spawn_Coin(Vector3 _new_line, float _new_Y)
    {
        // Returns on the first and second calls and continues on the third, then restarts, so only
        // every third row can get a coin.
        i_coin_counter++;
        if (i_coin_counter < i_coin_counterMax) return;
        i_coin_counter = 0;

        m_Coin_Pos_temp.Clear();

        // f_Last_Y_bush still holds the previous row's Y here, so a previous row at 2 and a new
        // row at 4 put the coin at 3.
        float _y = (_new_Y + f_Last_Y_bush) / 2;

        // Candidates are lanes or half-lane points joining a bush in the previous row to one in
        // the new row. Staying in a side lane keeps its X; moving between a side lane and the
        // centre uses half its X. The rejections in SpawnBushes keep this list from being empty.
        // Equal entries can appear twice, which doubles their weight.
        if (v_Bush_Line.x == 1)
        {
            if (_new_line.x == 1)
            {
                m_Coin_Pos_temp.Add(new Vector2(v_Bush_X_range.x, _y));
            }
            if (_new_line.y == 1)
            {
                m_Coin_Pos_temp.Add(new Vector2(v_Bush_X_range.x / 2.0f, _y));
            }
        }
        if (v_Bush_Line.y == 1)
        {
            if (_new_line.x == 1)
            {
                m_Coin_Pos_temp.Add(new Vector2(v_Bush_X_range.x / 2.0f, _y));
            }
            if (_new_line.y == 1)
            {
                m_Coin_Pos_temp.Add(new Vector2(0, _y));
            }
            if (_new_line.z == 1)
            {
                m_Coin_Pos_temp.Add(new Vector2(v_Bush_X_range.y / 2.0f, _y));
            }
        }
        if (v_Bush_Line.z == 1)
        {
            if (_new_line.z == 1)
            {
                m_Coin_Pos_temp.Add(new Vector2(v_Bush_X_range.y, _y));
            }
            if (_new_line.y == 1)
            {
                m_Coin_Pos_temp.Add(new Vector2(v_Bush_X_range.y / 2.0f, _y));
            }
        }

        // RoundToInt makes the first and last candidates half as likely as middle ones. With two
        // candidates, a roll below 0.5 picks index 0 and 0.5 itself also rounds to 0.
        int _index = Mathf.RoundToInt(UnityEngine.Random.value * (m_Coin_Pos_temp.Count - 1));

        // The first inactive coin is used. If all coins are active, no coin appears, but the
        // counter has already been reset.
        for (int i = 0; i < m_Coins.Length; i++)
        {
            if (!m_Coins[i].Obj.activeSelf)
            {
                m_Coins[i].transf.position = new Vector3(m_Coin_Pos_temp[_index].x, m_Coin_Pos_temp[_index].y, m_Coins[i].transf.position.z);

                m_Coins[i].Spawn();

                break;
            }
        }
    }

    public void SpawnBush(Vector3 _pos)
    {
        // Recorded before the pool search, so the row Y is kept even when no bush is free.
        f_Last_Y_bush = _pos.y;

        for (int i = 0; i < m_Bush.Length; i++)
        {
            if (!m_Bush[i].Obj.activeSelf)
            {
                // Only x and y are moved; each bush keeps its own z.
                m_Bush[i].transf.position = new Vector3(_pos.x, _pos.y, m_Bush[i].transf.position.z);

                m_Bush[i].Spawn();

                break;
            }
        }
    }

    public void SpawnGuards(Vector3 _pos)
    {
        Vector2 _newlines = Vector2.zero;
        // Inside the lion range, one side is picked at 50/50 (a roll of 0.5 or more gives left).
        // Outside it, a first roll gives one side at 50% and both at 50%, so left, right and both
        // come out at 25%, 25% and 50%.
        if (m_Lion.transf.localPosition.y > m_Guard_Range.x && m_Lion.transf.localPosition.y < m_Guard_Range.y)// left or right, but not both
        {
            float _side_roll = UnityEngine.Random.value;
            _newlines = new Vector2(_side_roll >= 0.5f ? 1 : 0, _side_roll >= 0.5f ? 0 : 1);
        }
        else
        {
            // all
            float _pair_roll = UnityEngine.Random.value;
            if (_pair_roll < 0.5f)
            {// left or right
                float _side_roll = UnityEngine.Random.value;
                _newlines = new Vector2(_side_roll >= 0.5f ? 1 : 0, _side_roll >= 0.5f ? 0 : 1);
            }
            else
            {
                _newlines = new Vector2(1, 1);
            }
        }
        v_Guards_Line = _newlines;

        g3_Guard _guard_r_l = null;
        g3_Guard _guard_r_r = null;
        if (v_Guards_Line.x == 1)
        {
            // Guards stand at half the bush lane X, set in Init.
            _guard_r_l = Get_Guard(new Vector3(v_Guard_X_range.x, _pos.y, _pos.z));
        }
        if (v_Guards_Line.y == 1)
        {
            _guard_r_r = Get_Guard(new Vector3(v_Guard_X_range.y, _pos.y, _pos.z));
        }
        // Both guards have already come from the pool here; if the pool runs out, Get_Guard
        // returns null and the pair is not linked.
        if (_guard_r_l != null && _guard_r_r != null)
        {
            _guard_r_l.m_AnotherGuard = _guard_r_r;
            _guard_r_r.m_AnotherGuard = _guard_r_l;
        }
        // Get_Guard has already called Spawn() on each guard. This second call comes after the
        // partner references are set.
        if (_guard_r_l != null) _guard_r_l.Spawn(Vector2.zero);
        if (_guard_r_r != null) _guard_r_r.Spawn(Vector2.zero);
    }

    /// <summary>
    /// Returns the first inactive guard, already placed at x and y with its own z and spawned, or
    /// null when every guard is active.
    /// </summary>
    public g3_Guard Get_Guard(Vector3 _pos)
    {
        g3_Guard g = null;
        for (int i = 0; i < m_Guards.Length; i++)
        {
            if (!m_Guards[i].Obj.activeSelf)
            {
                m_Guards[i].transf.position = new Vector3(_pos.x, _pos.y, m_Guards[i].transf.position.z);

                m_Guards[i].Spawn();
                g = m_Guards[i];

                break;
            }
        }
        return g;
    }

    /// <summary>
    /// Editor-only lines at z 5 show the bush lanes in magenta and the guard lanes in red.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(new Vector3(v_Bush_X_range.x, 1, 5), new Vector3(v_Bush_X_range.x, -1, 5));
        Gizmos.DrawLine(new Vector3(v_Bush_X_range.y, 1, 5), new Vector3(v_Bush_X_range.y, -1, 5));

        Gizmos.color = Color.red;
        Gizmos.DrawLine(new Vector3(v_Guard_X_range.x, 0.9f, 5), new Vector3(v_Guard_X_range.x, -0.9f, 5));
        Gizmos.DrawLine(new Vector3(v_Guard_X_range.y, 0.9f, 5), new Vector3(v_Guard_X_range.y, -0.9f, 5));
    }
}
