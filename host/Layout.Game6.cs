using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>Game 6, the rhino: it runs on one of three lanes (0 top) while the road and two
        /// slower layers scroll; obstacles and the red rhino come from the right edge, recycled
        /// through the detector at the left edge.</summary>
        static void Game6()
        {
            Game_6_Manager m = GameRoot<Game_6_Manager>(6, "m_Game_6_Rhino");
            Transform root = m.transform;
            // The layer the red rhino looks ahead on: the obstacles and coins, not the road.
            const int ObstacleLayer = 11;

            m.m_Back_Scroll = ScrollLayer("G6_Back", root, 3, 4.4887f, 1.2f, "5", 4, out m.m_Back_Scrolls_Obj);
            m.m_Medium_Scroll = ScrollLayer("G6_Medium", root, 3, 4.56875f, 0.9f, "4", 3, out m.m_Medium_Scrolls_Obj);
            m.m_Road = ScrollLayer("G6_Road", root, 4, 4.0477f, -1.2f, "1", 2, out m.m_Road_Scrolls_Obj);

            // The three lanes, top to bottom; a lower lane is drawn nearer.
            Transform[] lanes = new Transform[3];
            for (int i = 0; i < lanes.Length; i++) lanes[i] = B.Go("G6_Line_" + i, root, 0, 0.3f - 0.45f * i, 0.2f - 0.1f * i).transform;

            g6_Rhino r = Make<g6_Rhino>("Rhino", root, -1.8f, lanes[1].position.y, 0);
            r.gameObject.tag = "Player";
            r.activeZone = new Rect(0, 0, 1, 1);
            r.m_Offset = new Vector3(1, 0, 0);
            r.m_master_manager = m;
            r.m_Camera = Camera.main;
            r.m_Lines = lanes;
            r.m_X_kick_curve = B.Curve(0, 0, 0.25f, -0.35f, 1, 0);
            r.a_Run_Sound = B.Clip("rhino_run");
            GameObject body = B.Go("Rhino_Body", r.transform);
            r.m_Animator = B.Anim(body, 4, EAnim.anim_Run);
            r.m_Blinker = body.AddComponent<SinColorBlinkers>();
            r.m_Blinker.m_render = new[] { r.m_Animator.m_animations[0].m_Frames[0].GetComponent<SpriteRenderer>() };
            r.m_Blinker.m_Color1 = Color.white;
            r.m_Blinker.m_Color2 = Color.red;
            B.Trigger(r.gameObject, 0.5f, 0.2f, true);
            m.m_Rhino = r;

            // The detector at the left edge: hides what scrolls past and asks for the next tile.
            g1_road_detector d = m.m_Road_Detector = Detector("G6_Road_Detector", m, -HalfWidth, 0, 0.1f, 4, g1_road_detector.ESide.left);

            // Spawn lines just past the right edge (m_Offset.x), below the red rhino's limit of 3.
            Game_6_ObstacleManager o = Make<Game_6_ObstacleManager>("G6_Obstacles", root);
            o.m_Offset = new Vector3(0.1f, 0, 0);
            o.m_RoadMain = m.m_Road;
            o.m_RespLines = new Transform[3];
            for (int i = 0; i < 3; i++) o.m_RespLines[i] = B.Go("G6_Resp_" + i, o.transform, HalfWidth, lanes[i].position.y, lanes[i].position.z).transform;
            r.m_obst_manager = o;
            d.m_TargetsParent = o.transform;
            GameObject Piece(GameObject go, float w)
            {
                go.tag = "Target";
                go.layer = ObstacleLayer;
                B.Trigger(go, w, 0.2f);
                return go;
            }
            o.m_Obstacles = new g6_Obstacle[6];
            for (int i = 0; i < 5; i++)
            {
                o.m_Obstacles[i] = Make<g6_Obstacle>("G6_Obstacle_" + i, o.transform, 4);
                B.Sprite(Piece(o.m_Obstacles[i].gameObject, 0.3f));
            }
            // The red rhino runs right along the road, slower than it scrolls, and changes lane when
            // something is just ahead of its ray point.
            g6_Obstacle_Rhino red = Make<g6_Obstacle_Rhino>("G6_Red_Rhino", o.transform, 4);
            Piece(red.gameObject, 0.5f);
            red.m_Animator = B.Anim(B.Go("G6_Red_Rhino_Body", red.transform), 4, EAnim.anim_Run);
            red.m_Lines = lanes;
            red.m_RayPoint = B.Go("G6_Red_Rhino_Ray", red.transform, 0.3f).transform;
            red.m_RayMask = 1 << ObstacleLayer;
            red.m_Move_speed = new Vector3(0.4f, 0, 0);
            o.m_Obstacles[5] = red;
            m.m_Red_Rhino = red;

            o.m_Coins = new g1_Coin[3];
            for (int i = 0; i < o.m_Coins.Length; i++)
            {
                g1_Coin c = Make<g1_Coin>("G6_Coin_" + i, o.transform, 4);
                Piece(c.gameObject, 0.2f);
                c.m_Animator = B.Anim(B.Go("G6_Coin_" + i + "_Body", c.transform), 4, EAnim.anim_Rotation);
                o.m_Coins[i] = c;
            }
            m.m_Obstacle_Manager = o;

            // The hint's point: Help1_Touch moves it to the lane to go to.
            m.m_Help_Fingers = new[] { B.Finger(B.Go("G6_Help", root, 2, 0).transform) };
        }
    }
}
