using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>Game 10, the turtle: it swims up a river of three lanes between rows of fish;
        /// the river and the water behind it scroll down, recycled through the detector below.</summary>
        static void Game10()
        {
            Game_10_Manager m = GameRoot<Game_10_Manager>(10, "m_Game_10_Turtle");
            Transform root = m.transform;
            m.m_Road_Speed = new Vector3(0, -0.5f, 0);

            // Tiles laid from their lower edge; the collider's material names the layer (1 river,
            // 2 water) for the detector. One spare tile in each pool.
            Transform Layer(string name, int count, float h, string material, float z, out GameObject[] tiles)
            {
                Transform l = B.Go(name, root, 0, 0, z).transform;
                tiles = new GameObject[count];
                for (int i = 0; i < count; i++)
                {
                    GameObject t = tiles[i] = B.Go(name + "_" + i, l);
                    t.tag = "Road";
                    B.Sprite(t);
                    BoxCollider2D c = t.AddComponent<BoxCollider2D>();
                    c.size = new Vector2(2, h);
                    c.offset = new Vector2(0, h / 2);
                    c.sharedMaterial = new PhysicsMaterial2D(material);
                }
                return l;
            }
            m.m_Water = Layer("G10_Water", 4, 1.85f, "2", 2, out m.m_Water_Scrolls_Obj);
            m.m_Road = Layer("G10_River", 4, 2, "1", 1, out m.m_Road_Scrolls_Obj);

            // The detector below the screen's lower part: hides what scrolls past and asks for
            // the next tile.
            g1_road_detector d = m.m_Road_Detector = Detector("G10_Road_Detector", m, 0, -1, 4, 0.1f, g1_road_detector.ESide.down);

            // The generator's lanes at m_Offset x, y, z.
            Game_10_Fish_Manager f = Make<Game_10_Fish_Manager>("G10_Fishes", root);
            f.m_Offset = new Vector3(-0.5f, 0, 0.5f);
            f.m_RiverRoad = m.m_Road;
            f.m_Fish_Counters = new[] { new CG7Obst_Counters { _range = new Vector2(0, 100), _curve = B.Rise() } };
            d.m_DamagersParent = f.transform;
            f.m_Fishes = new g10_Fish[16];
            for (int i = 0; i < f.m_Fishes.Length; i++)
            {
                g10_Fish fish = Make<g10_Fish>("G10_Fish_" + i, f.transform);
                fish.gameObject.tag = "Damager";
                fish.m_Offset = new Vector3(0, 0, -0.5f);
                B.Sprite(fish.gameObject);
                B.Trigger(fish.gameObject, 0.2f, 0.2f);
                fish.m_Animator = fish.gameObject.AddComponent<Animator>();
                f.m_Fishes[i] = fish;
            }
            Transform coins = B.Go("G10_Coins", root).transform;
            d.m_TargetsParent = coins;
            f.m_Coins = CoinPool("G10_Coin", coins, 3);
            f.m_Circle_parent = B.Go("G10_Circles", root).transform;
            f.m_Circles = new SinColor[3];
            for (int i = 0; i < f.m_Circles.Length; i++)
            {
                f.m_Circles[i] = Make<SinColor>("G10_Circle_" + i, root, 0, 0, -0.2f);
                B.Sprite(f.m_Circles[i].gameObject);
            }
            m.m_Generator = f;

            // The turtle starts in the middle lane, below the first row of fish.
            g10_Turtle t = Make<g10_Turtle>("Turtle", root, 0, -0.5f, -1);
            t.gameObject.tag = "Player";
            t.activeZone = new Rect(0, 0, 1, 1);
            t.m_Generator = f;
            t.m_Camera = Camera.main;
            t.m_body = B.Go("Turtle_Body", t.transform).transform;
            t.m_Animator = t.m_body.gameObject.AddComponent<Animator>();
            t.m_Blinker = t.m_body.gameObject.AddComponent<SinColorBlinkers>();
            t.m_Blinker.m_render = new[] { B.Sprite(t.m_body.gameObject) };
            t.m_Swim_Point = B.Go("Turtle_Swim_Point", m.m_Road).transform;
            t.m_RotateCurve = B.Rise();
            t.m_X_kick_curve = B.Curve(0, 0, 0.25f, 0.2f, 1, -0.5f);
            t.a_Swim = B.Clip("turtle_swim");
            t.a_Roar = B.Clip("turtle_roar");
            B.Trigger(t.gameObject, 0.2f, 0.2f, true);
            f.m_Turtle = t;
            m.m_Turtle = t;

            // The finger shows on the first leaf ahead; touching it starts the round.
            m.m_help_point_leaf_1 = B.Go("G10_Help_Leaf_1", root, 0, 0).transform;
            m.m_help_point_leaf_2 = B.Go("G10_Help_Leaf_2", root, -0.5f, 0).transform;
            m.m_Help_Fingers = new[] { B.Finger(B.Go("G10_Help", root).transform, m, "StartGame") };
        }
    }
}
