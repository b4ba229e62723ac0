/*
 * Serializable level data: a range, obstacle and bush count ranges, food count.
 */
using UnityEngine;

[System.Serializable]
public class C11LevelInfo
{
    public Vector2Int _range;
	
	public Vector2Int _obstacle_count= new Vector2Int(2, 3);
    public Vector2Int _bush_count= new Vector2Int(2, 3);
    public int _food_count= 5;
}
