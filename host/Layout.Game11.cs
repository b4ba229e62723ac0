using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>Game 11, the snake: it crawls up a walled field of cells between stones and
        /// bushes, turned a quarter toward each touch; when the food is eaten the stones in the
        /// gate at the top shrink away and the coins beyond it lead to the next level.</summary>
        static void Game11()
        {
            Game_11_Managers m = GameRoot<Game_11_Managers>(11, "m_Game_11_Snake");
            Transform root = m.transform;
            const float Gate = 2.65f, Top = 3.6f;

            // What the head's ray sees lies on the target layer: field items, walls, coins, the body.
            BoxCollider2D Solid(GameObject go, float w, float h)
            {
                go.layer = B.TargetLayer;
                BoxCollider2D c = go.AddComponent<BoxCollider2D>();
                c.size = new Vector2(w, h);
                return c;
            }
            g11_obstacle Item(string name, Transform parent, E11Obstacle type, float size, float x = 0, float y = 0)
            {
                g11_obstacle o = Make<g11_obstacle>(name, parent, x, y, 0.2f);
                o.e_Type = type;
                o.m_Render = B.Sprite(o.gameObject);
                Solid(o.gameObject, size, size);
                return o;
            }

            // The grid: 9 x 16 cells of 0.25 from (-1, -1.35); column 4 is the snake's, at x 0.
            Game_11_Level_Generator g = Make<Game_11_Level_Generator>("G11_Generator", root);
            g.m_cells_size = new Vector2Int(9, 16);
            g.m_cell_step = 0.25f;
            g.m_Left_Bottom_Coner = B.Go("G11_Left_Bottom", root, -1, -1.35f).transform;
            g.m_LevelInfos = new[]
            {
                new C11LevelInfo { _range = new Vector2Int(0, 0), _obstacle_count = new Vector2Int(2, 3), _bush_count = new Vector2Int(1, 2), _food_count = 4 },
                new C11LevelInfo { _range = new Vector2Int(1, 100), _obstacle_count = new Vector2Int(3, 4), _bush_count = new Vector2Int(2, 2), _food_count = 5 },
            };
            g.a_OpenLevel = B.Clip("open_level");
            Transform items = B.Go("G11_Items", root).transform;
            // Spare stones beyond the most a level places: they close the gate.
            g.m_Block_Points = new[] { B.Go("G11_Block_1", root, -0.1f, Gate).transform, B.Go("G11_Block_2", root, 0.1f, Gate).transform };
            g.m_Stones = new g11_obstacle[7];
            for (int i = 0; i < g.m_Stones.Length; i++)
            {
                g11_obstacle st = g.m_Stones[i] = Item("G11_Stone_" + (i + 1), items, E11Obstacle.obstacle, 0.2f);
                st.b_TouchScale = false;
                st.m_TimeScale = B.Scaler(st.gameObject, B.Fall(), B.Fall());
                st.m_TimeScale.m_AutoDisable = true;
            }
            g.m_Bushes = new g11_obstacle[2];
            for (int i = 0; i < g.m_Bushes.Length; i++) g.m_Bushes[i] = Item("G11_Bush_" + (i + 1), items, E11Obstacle.bush, 0.4f);
            g.m_Foods = new g11_obstacle[5];
            for (int i = 0; i < g.m_Foods.Length; i++)
            {
                g11_obstacle f = g.m_Foods[i] = Item("G11_Food_" + (i + 1), items, E11Obstacle.food, 0.15f);
                f.m_TimeScale = B.Scaler(f.gameObject, B.Fall(), B.Fall());
                f.m_TimeScale.m_AutoDisable = true;
            }

            // Walls round the field and the room beyond the gate, whose coins lie up its middle.
            void Wall(string name, float x, float y, float w, float h)
            {
                Item(name, root, E11Obstacle.obstacle, 1, x, y).GetComponent<BoxCollider2D>().size = new Vector2(w, h);
            }
            Wall("G11_Wall_Left", -1.3f, 1, 0.1f, 5.3f);
            Wall("G11_Wall_Right", 1.3f, 1, 0.1f, 5.3f);
            Wall("G11_Wall_Bottom", 0, -1.6f, 2.7f, 0.1f);
            Wall("G11_Wall_Top", 0, Top, 2.7f, 0.1f);
            Wall("G11_Wall_Gate_Left", -0.75f, Gate, 1.1f, 0.1f);
            Wall("G11_Wall_Gate_Right", 0.75f, Gate, 1.1f, 0.1f);
            g.m_coins_points = new Transform[3];
            g.m_Coins = new g1_Coin[3];
            for (int i = 0; i < g.m_Coins.Length; i++)
            {
                g.m_coins_points[i] = B.Go("G11_Coin_Point_" + (i + 1), root, 0, 2.95f + 0.25f * i).transform;
                g1_Coin c = Make<g1_Coin>("G11_Coin_" + (i + 1), items, 0, 0, -0.5f);
                Solid(c.gameObject, 0.2f, 0.2f);
                c.m_Animator = B.Anim(B.Go("G11_Coin_" + (i + 1) + "_Body", c.transform), 4, EAnim.anim_Rotation);
                g.m_Coins[i] = c;
            }
            m.m_Generator = g;

            // The snake: its head, and the painter whose two lines and edge collider are the body.
            g11_Snake_Line s = Make<g11_Snake_Line>("Snake", root);
            s.activeZone = new Rect(0, 0, 1, 1);
            s.m_Camera = Camera.main;
            s.m_Camera_transf = Camera.main.transform;
            s.v_Cam_Y_range = new Vector2(0, 2);
            s.m_FruitMask = 1 << B.TargetLayer;
            s.a_Eat_Fruit = B.Clip("snake_eat");
            s.a_Bush = B.Clip("snake_bush");
            s.m_Head = B.Go("Snake_Head", s.transform, 0, 0, -2.1f).transform;
            B.Sprite(s.m_Head.gameObject);
            s.m_Eyes = new Obj_Shaker[2];
            for (int i = 0; i < s.m_Eyes.Length; i++)
            {
                s.m_Eyes[i] = Make<Obj_Shaker>("Snake_Eye_" + (i + 1), s.m_Head, i == 0 ? -0.03f : 0.03f, 0.03f);
                B.Sprite(s.m_Eyes[i].gameObject);
                s.m_Eyes[i].b_Local = true;
                s.m_Eyes[i].m_Offset = new Vector3(0.01f, 0.01f, 0);
            }
            DrawLine p = Make<DrawLine>("Snake_Body", root);
            p.gameObject.tag = "Player";
            p.m_Collider = p.gameObject.AddComponent<EdgeCollider2D>();
            p.gameObject.layer = B.TargetLayer;
            p.line = p.gameObject.AddComponent<LineRenderer>();
            p.secondLine = B.Go("Snake_Body_Shade", p.transform).AddComponent<LineRenderer>();
            p.m_Bezier_curve = p.gameObject.AddComponent<BezierCurve>();
            p.line1color = Color.green;
            p.sec_lineColor = new Color(0, 0.5f, 0, 1);
            Transform End(string name, out SpriteRenderer r) { r = B.Sprite(B.Go(name, p.transform)); return r.transform; }
            p.point1 = End("Snake_Tail", out p.point1_render);
            p.point2 = End("Snake_Neck", out p.point2_render);
            p.sec_point1 = End("Snake_Tail_Shade", out p.sec_point1_render);
            p.sec_point2 = End("Snake_Neck_Shade", out p.sec_point2_render);
            s.m_Painter = p;
            m.m_Snake = s;

            // The arrow rides with the camera and points at the open gate; the second blinks on it.
            m.m_Arrow_Blinker = Make<SinColor>("G11_Arrow", root, 0, 1.2f, 10);
            m.m_Arrow_Blinker.m_Offset = new Vector3(0, 1.2f, 10);
            B.Sprite(m.m_Arrow_Blinker.gameObject);
            m.m_Arrow_Blinker_2 = Make<SinColor>("G11_Gate_Arrow", root, 0, Gate + 0.2f);
            B.Sprite(m.m_Arrow_Blinker_2.gameObject);

            // The first finger, on the head, starts the round; the second shows a touch beside it.
            m.m_Help_Fingers = new[]
            {
                B.Finger(B.Go("G11_Help", root, 0, 0.6f).transform, m, "StartGame"),
                new CFingerPrms { _finger = EFinger.Touch, _points = new[] { B.Go("G11_Help_Left", root, -0.8f, 0.6f).transform, B.Go("G11_Help_Right", root, 0.8f, 0.6f).transform } },
            };
        }
    }
}
