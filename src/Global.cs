/*
 * Static fields shared across the game: money, costs, game records and flags, plus string
 * constants whose names pair them with some of those fields.
 */
using UnityEngine;

public static class Global
{
    public static int g_Player_Money = 0;
    
    public static string str_Moneys = "str_money";

    public static int g_Visitor_Pay = 1;

    public static int g_Food_Cost = 1;
    public static int g_Cleaning_Cost = 1;
    public static int g_Remont_Cost = 1;

    /// <summary>
    /// Fixed at 13 entries, indices 0 to 12.
    /// </summary>
    public static int[] g_GamesRecord = new int[13];

    public static int g_AnimalsChoosed = -1;
    public static int g_LastGameWined = -1;

    public static int g_current_Game_int = 0;

    public static string str_Purchase = "str_purchse";
    public static bool g_Game_Purchased = false;

    public static bool g_First_Animal = true;


    public static string str_TimeScale = "time_scale";

    public static string str_Bus_state = "str_bus_state";
    public static int g_Bus_state = -1;

    public static string str_Bus_time= "str_bus_time";
    public static float g_Bus_time = 0f;
}
