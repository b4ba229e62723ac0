using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>Game 12, the crocodile: it runs on three lanes of a road that comes from the
        /// horizon, each road line scaled by how far it has come; obstacles, coins and a red rival.</summary>
        static void Game12()
        {
            const int ObstacleLayer = 11;
            Game_12_Manager m = GameRoot<Game_12_Manager>(12, "m_Game_12_Croco");
            Transform root = m.transform;

            // Lines grow from 0.1 at the horizon to 1.1 at the end point: six lie on the road at
            // the start, the lane 1 unit (times the line's scale) either side of the middle.
            Game_12_Obstacle_Manager o = Make<Game_12_Obstacle_Manager>("G12_Road", root);
            o.m_Point_Start = B.Go("G12_Point_Start", root, 0, 0.2f).transform;
            o.m_Point_End = B.Go("G12_Point_End", root, 0, -1.4f).transform;
            o.f_Road_Speed = -0.5f;
            o.f_Tree_Speed = -0.5f;
            o.f_Croco_Speed = -0.3f;
            o.m_Road_Lines = new Transform[8];
            for (int i = 0; i < o.m_Road_Lines.Length; i++)
            {
                Transform line = B.Go("G12_Line_" + i, o.transform, 0, 0, 0.5f).transform;
                B.Sprite(line.gameObject);
                for (int k = 0; k < 3; k++) B.Go("G12_Line_" + i + "_Lane_" + k, line, k - 1, 0, -0.1f);
                o.m_Road_Lines[i] = line;
            }
            o.m_Trees_Lines = new Transform[8];
            for (int i = 0; i < o.m_Trees_Lines.Length; i++)
            {
                Transform trees = B.Go("G12_Trees_" + i, o.transform, 0, 0, 0.4f).transform;
                B.Sprite(trees.gameObject);
                B.Sprite(B.Go("G12_Trees_" + i + "_Sign_Left", trees, -1.8f, 0));
                B.Sprite(B.Go("G12_Trees_" + i + "_Sign_Right", trees, 1.8f, 0));
                o.m_Trees_Lines[i] = trees;
            }
            // No obstacles on the six lines laid before play; the rival only from road 31.
            o.m_Levels_Info = new[]
            {
                new C12LevelInfo { _road_range = new Vector2Int(6, 30), _obstacle_count = new Vector2Int(1, 2), _croco_red_chance = 0 },
                new C12LevelInfo { _road_range = new Vector2Int(31, 100000), _obstacle_count = new Vector2Int(1, 3), _croco_red_chance = 0.2f },
            };

            o.m_Obstacle_parent = B.Go("G12_Obstacles", root).transform;
            o.m_Obstacles = new g12_Obstacle[8];
            for (int i = 0; i < o.m_Obstacles.Length; i++)
            {
                g12_Obstacle b = Make<g12_Obstacle>("G12_Obstacle_" + i, o.m_Obstacle_parent);
                b.gameObject.tag = "Damager";
                b.gameObject.layer = ObstacleLayer;
                b.m_Render = B.Sprite(b.gameObject);
                B.Trigger(b.gameObject, 0.25f, 0.2f);
                o.m_Obstacles[i] = b;
            }
            o.m_Coins = CoinPool("G12_Coin", o.m_Obstacle_parent, 3, 0, 0, 0, 0.25f);
            foreach (g1_Coin c in o.m_Coins) c.b_Parent = false;

            // The rival looks ahead, up the road, for obstacles on their own layer, and drifts out
            // with its lane as it comes nearer.
            o.m_RedCroco_Line = B.Go("G12_Red_Line", root).transform;
            g12_Obstacle_Crocodile red = Make<g12_Obstacle_Crocodile>("G12_Croco_Red", o.m_RedCroco_Line);
            red.gameObject.tag = "Damager";
            red.m_Render = B.Sprite(red.gameObject);
            red.m_Offset = new Vector3(-0.003f, 0, 0.003f);
            red.m_Animator = B.Anim(B.Go("G12_Croco_Red_Body", red.transform), 4, EAnim.anim_Run);
            red.m_RayPoint_0 = B.Go("G12_Croco_Red_Tail", red.transform, 0, -0.2f).transform;
            red.m_RayPoint_1 = B.Go("G12_Croco_Red_Head", red.transform, 0, 0.2f).transform;
            red.m_RayMask = 1 << ObstacleLayer;
            B.Trigger(red.gameObject, 0.25f, 0.2f);
            o.m_Croco_Red = red;
            m.m_Obstacle_manager = o;

            // The crocodile, where a line's scale is 0.6, so its lanes meet the road's.
            g12_Crocodile g = Make<g12_Crocodile>("Crocodile", root, 0, -0.6f, -1);
            g.gameObject.tag = "Player";
            g.activeZone = new Rect(0, 0, 1, 1);
            g.m_Camera = Camera.main;
            g.m_Animator = B.Anim(B.Go("Crocodile_Body", g.transform), 4, EAnim.anim_Run);
            g.m_HitCurve = B.Curve(0, 0, 0.5f, 0.15f, 1, 0);
            g.a_Steps_sound = B.Clip("croco_steps");
            B.Trigger(g.gameObject, 0.25f, 0.1f, true);
            m.m_Croco = g;

            // The 3-2-1 countdown, then the finger beside the crocodile.
            m.m_Text_text = B.Text("G12_Countdown", root, 0, 0.6f);
            m.m_Text_Scale = B.Scaler(m.m_Text_text.gameObject, B.Pulse(), B.Pulse(), 1);
            m.a_321_sound = B.Clip("countdown");
            m.m_Help_Fingers = new[] { B.Finger(B.Go("G12_Help", root, 0.6f, -0.6f).transform) };
        }
    }
}
