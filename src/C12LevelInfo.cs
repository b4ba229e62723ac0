/*
 * Tuning tier chosen by road-count range: obstacle count and red-crocodile chance.
 */
using UnityEngine;

[System.Serializable]
public class C12LevelInfo
{
    public Vector2Int _road_range;
    public Vector2Int _obstacle_count = new Vector2Int(2, 3);
    public float _croco_red_chance;
}
