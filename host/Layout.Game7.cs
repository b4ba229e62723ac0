using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>Game 7, the frog: it jumps from leaf to leaf up a river that flows down; rows of
        /// solid and dotted leaves and newspapers come in from the top, and what passes the detector
        /// at the bottom is hidden and its strip of river or bank laid again above.</summary>
        static void Game7()
        {
            const int LeafLayer = 11, CoinLayer = 12;
            Game_7_Manager m = GameRoot<Game_7_Manager>(7, "m_Game_7_Frog");
            Transform root = m.transform;

            // The banks and the river, two strips of each in view and one spare; the collider's
            // material names the pool (1 bank, 2 river) for the detector.
            Transform Strips(string name, float z, string material, out GameObject[] strips)
            {
                Transform l = B.Go(name, root, 0, 0, z).transform;
                strips = new GameObject[3];
                for (int i = 0; i < strips.Length; i++)
                {
                    GameObject s = B.Go(name + "_" + i, l);
                    s.tag = "Road";
                    B.Sprite(s);
                    BoxCollider2D c = s.AddComponent<BoxCollider2D>();
                    c.size = new Vector2(2 * HalfWidth, 2.7777f);
                    c.sharedMaterial = new PhysicsMaterial2D(material);
                    strips[i] = s;
                }
                return l;
            }
            m.m_Road = Strips("G7_Bank", 1, "1", out m.m_Road_Scrolls_Obj);
            m.m_Water = Strips("G7_River", 2, "2", out m.m_Water_Scrolls_Obj);
            // The banks go down with the river (the script's default sends them left).
            m.m_Road_Speed = m.m_Water_Speed;

            g1_road_detector d = m.m_Road_Detector = Detector("G7_Road_Detector", m, 0, -1, 2 * HalfWidth, 0.1f, g1_road_detector.ESide.down);

            // The lanes at x -0.9, 0 (the frog's middle) and 0.9, rows 0.5 apart.
            Game_7_Generator g = Make<Game_7_Generator>("G7_Generator", root);
            g.m_RiverRoad = m.m_Water;
            g.m_Offset = new Vector3(-0.9f, 0, 0.9f);
            g.m_Obst_Counters = new[] { new CG7Obst_Counters { _range = new Vector2(-1, 100), _curve = B.Curve(0, 3, 1, 2.5f) } };
            // The pools wait above the screen: the frog is placed on the solid leaf nearest the
            // origin, the waiting ones included.
            Transform leaves = B.Go("G7_Leaves", g.transform, 0, 5).transform;
            d.m_TargetsParent = leaves;
            CG7Obstacle Pool(EG7Obstacle type, string name, int count, float from, AnimationCurve weight)
            {
                g7_Obstacle[] o = new g7_Obstacle[count];
                for (int i = 0; i < count; i++)
                {
                    GameObject go = B.Go(name + "_" + i, leaves);
                    go.tag = "Target";
                    go.layer = LeafLayer;
                    B.Trigger(go, 0.6f, 0.3f);
                    GameObject body = B.Go(name + "_" + i + "_Body", go.transform);
                    SpriteRenderer r = B.Sprite(body);
                    g7_Obstacle ob;
                    if (type == EG7Obstacle.leaf_solid) ob = go.AddComponent<g7_Obstacle>();
                    else
                    {
                        g7_NewsPapper p = type == EG7Obstacle.newspapper ? go.AddComponent<g7_NewsPapper>() : go.AddComponent<g7_Leaf_Dotted>();
                        p.m_Render = r;
                        if (p is g7_Leaf_Dotted dotted)
                        {
                            dotted.m_Shaker = body.AddComponent<Obj_Shaker>();
                            dotted.m_Shaker.b_Local = true;
                            dotted.m_Shaker.m_Offset = new Vector3(0.03f, 0.03f, 0);
                            dotted.m_Shaker.f_ShakeTime = 0.4f;
                            dotted.m_Shaker.i_TargetShakeCounter = 3;
                        }
                        ob = p;
                    }
                    ob.m_name = type;
                    ob.m_Offset = new Vector3(0, -0.1f, 0.5f); // z: depth in the river; y: a paper's step forward when touched
                    ob.m_Scaler = B.Scaler(body, B.Pulse(), B.Pulse(), 0.5f);
                    o[i] = ob;
                }
                return new CG7Obstacle { _name = type, _range = new Vector2(from, 100), _curve = weight, _obstacles = o };
            }
            // Only solid leaves up to the fourth row (the frog starts on the middle one of the first).
            g.m_Obstacles = new[]
            {
                Pool(EG7Obstacle.leaf_solid, "Leaf", 12, -1, B.Curve(0, 1, 1, 1)),
                Pool(EG7Obstacle.leaf_dotted, "Leaf_Dotted", 8, 1, B.Curve(0, 0.5f, 0.2f, 1)),
                Pool(EG7Obstacle.newspapper, "Newspaper", 6, 2, B.Curve(0, 0.25f, 0.2f, 0.5f)),
            };
            Transform coins = B.Go("G7_Coins", g.transform, 0, 5).transform;
            d.m_DamagersParent = coins;
            g.m_Coins = new g1_Coin[3];
            for (int i = 0; i < g.m_Coins.Length; i++)
            {
                g1_Coin c = Make<g1_Coin>("G7_Coin_" + i, coins);
                c.gameObject.tag = "Damager";
                c.gameObject.layer = CoinLayer;
                B.Trigger(c.gameObject, 0.2f, 0.2f);
                c.m_Animator = B.Anim(B.Go("G7_Coin_" + i + "_Body", c.transform), 4, EAnim.anim_Rotation);
                g.m_Coins[i] = c;
            }
            m.m_Generator = g;

            // The frog: a body that shakes and bobs as it sinks, scaled as it jumps.
            g7_Frog f = Make<g7_Frog>("Frog", root, 0, 0, -0.5f);
            f.activeZone = new Rect(0, 0, 1, 1);
            f.m_Camera = Camera.main;
            f.m_Generator = g;
            f.m_Jump_Point = B.Go("G7_Jump_Point", m.m_Water).transform;
            f.m_Offset = new Vector3(0, 0, -0.5f);
            f.m_LeafMask = 1 << LeafLayer;
            f.m_CoinMask = 1 << CoinLayer;
            f.a_Jump = B.Clip("frog_jump");
            f.a_Frog_1 = B.Clip("frog_1");
            f.a_Frog_2 = B.Clip("frog_2");
            f.a_Water = B.Clip("frog_water");
            GameObject fb = B.Go("Frog_Body", f.transform);
            f.m_Shaker = fb.AddComponent<Obj_Shaker>();
            f.m_Shaker.b_Local = true;
            f.m_Shaker.m_Offset = new Vector3(0.05f, 0.05f, 0);
            f.m_Mover = fb.AddComponent<Local_move>();
            f.m_Mover._Ampl = new Vector3(0, 0.03f, 0);
            f.m_Mover._Speed = 4;
            GameObject scale = B.Go("Frog_Scale", fb.transform);
            f.m_Scaler = B.Scaler(scale, B.Pulse(), B.Pulse());
            B.Sprite(f.m_Idle_Body = B.Go("Frog_Idle", scale.transform));
            B.Sprite(f.m_Jump_Body = B.Go("Frog_Jump", scale.transform));
            f.m_Splash = B.Anim(B.Go("G7_Splash", root, 0, 0, -0.6f), 4, EAnim.anim_Idle, false);
            f.m_Splash.m_autodisable = true;
            m.m_Frog = f;

            // The help finger points at the second row's left or right leaf.
            m.m_help_point_leaf_1 = B.Go("G7_Help_Leaf_1", root).transform;
            m.m_help_point_leaf_2 = B.Go("G7_Help_Leaf_2", root).transform;
            m.m_Help_Fingers = new[] { B.Finger(B.Go("G7_Help", root).transform, m, "StartGame") };
        }
    }
}
