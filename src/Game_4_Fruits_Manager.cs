/*
 * Pools fruits and fruit halves for the elephant game, all hidden at start. SpawnFruit launches a
 * random hidden fruit, and SpawnHalfs shows a hidden half of a given fruit type at a given pose.
 * Each launch passes the current throw time to the fruit, then shortens it for the next one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game_4_Fruits_Manager : GameObj_Base
{
    public g4_Fruit[] m_Fruits;
    public g4_Fruit_Halfs[] m_Fruit_Halfs;
    /// <summary>
    /// x is the lowest throw time, y the starting time, and z the amount removed after each
    /// launched fruit.
    /// </summary>
    public Vector3 m_Fruit_Time_Throw = new Vector3(1f, 3f, 0.05f);
    public Vector2 m_Fruit_Torque_Throw = new Vector2(90f, 120f);

    private float f_throw_time;

    private List<g4_Fruit> m_fruit_temp = new List<g4_Fruit>();

    public override void Init_AtStart()
    {
        for (int i = 0; i < m_Fruits.Length; i++)
        {
            m_Fruits[i].Obj.SetActive(false);
            m_Fruits[i].m_Collider.enabled = true;
        }
        for (int i = 0; i < m_Fruit_Halfs.Length; i++)
        {
            m_Fruit_Halfs[i].Obj.SetActive(false);
        }
        f_throw_time = m_Fruit_Time_Throw.y;

    }

    public void SpawnFruit(Vector3 _pos, Vector2 _forceDir)
    {
        g4_Fruit _fruit = GetFruit();
        if(_fruit != null)
        {
            // The torque sign is opposite to the throw direction, so a rightward throw (x > 0)
            // gets a negative torque in the 90 to 120 range.
            float _torque = Random.Range(m_Fruit_Torque_Throw.x, m_Fruit_Torque_Throw.y) * (_forceDir.x > 0f ? -1 : 1);
            _fruit.Spawn(_pos, f_throw_time, _torque);
            // The time is reduced only while it is above x, so it settles at or just below that
            // floor.
            if(f_throw_time > m_Fruit_Time_Throw.x)
            {
                f_throw_time -= m_Fruit_Time_Throw.z;
            }
        }
    }

    public g4_Fruit GetFruit()
    {
        g4_Fruit _rest = null;
        m_fruit_temp.Clear();
        for (int i = 0; i < m_Fruits.Length; i++)
        {
            if(!m_Fruits[i].Obj.activeSelf)
            {
                m_fruit_temp.Add(m_Fruits[i]);
            }
        }
        if(m_fruit_temp.Count > 0)
        {
            // Rounding favours the middle indices: with 3 free fruits, the picks 0, 1 and 2 come
            // out about 25%, 50% and 25%. Returns null when no fruit is free.
            int _ID = Mathf.RoundToInt(Random.value * (m_fruit_temp.Count - 1));
            _rest = m_fruit_temp[_ID];
        }
        return _rest;
    }

    public void SpawnHalfs(Vector3 _pos, Quaternion _rot, EFruit _fruit)
    {
        for (int i = 0; i < m_Fruit_Halfs.Length; i++)
        {
            // Only the first inactive half of the matching type is used; if none is free, nothing
            // appears.
            if (!m_Fruit_Halfs[i].Obj.activeSelf && m_Fruit_Halfs[i].m_fruit_name == _fruit)
            {
                m_Fruit_Halfs[i].transf.rotation = _rot;
                m_Fruit_Halfs[i].transf.position = _pos;
                m_Fruit_Halfs[i].Spawn();
                break;
            }
        }
    }
}
