using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>Game 8, the penguin: it stands still while platforms of 0.22 blocks scroll in
        /// from the right, low or high, with trees, obstacles and coins on them; two parallax
        /// layers and clouds behind. Everything scrolled past is recycled through the detector.</summary>
        static void Game8()
        {
            Game_8_Manager m = GameRoot<Game_8_Manager>(8, "m_Game_8_Pinguin");
            Transform root = m.transform;
            const int PlatformLayer = 11;

            GameObject Piece(string name, Transform parent, float y = 0)
            {
                GameObject p = B.Go(name, parent, 0, y);
                B.Sprite(p);
                return p;
            }
            GameObject[] Pool(string name, Transform parent, int count, string tag = null, float w = 0, float h = 0)
            {
                GameObject[] pool = new GameObject[count];
                for (int i = 0; i < count; i++)
                {
                    pool[i] = Piece(name + "_" + i, parent);
                    if (tag == null) continue;
                    pool[i].tag = tag;
                    pool[i].AddComponent<BoxCollider2D>().size = new Vector2(w, h);
                }
                return pool;
            }

            // The parallax layers: tiles laid from their left edge, triggers so that the penguin
            // passes them; the material names the layer (4 medium, 5 back) for the detector.
            Transform Layer(string name, float w, float y, string material, float z, out GameObject[] tiles)
            {
                Transform l = B.Go(name, root, 0, 0, z).transform;
                tiles = Pool(name, l, 3);
                foreach (GameObject t in tiles)
                {
                    t.tag = "Road";
                    t.transform.localPosition = new Vector3(0, y, 0);
                    BoxCollider2D c = B.Trigger(t, w, 0.3f);
                    c.offset = new Vector2(w / 2, 0);
                    c.sharedMaterial = new PhysicsMaterial2D(material);
                }
                return l;
            }
            m.m_Back_Scroll = Layer("G8_Back", 4.4887f, 1.2f, "5", 4, out m.m_Back_Scrolls_Obj);
            m.m_Medium_Scroll = Layer("G8_Medium", 5.662f, 0.9f, "4", 3, out m.m_Medium_Scrolls_Obj);
            m.m_Clouds = Make<Cloud_Mass_Mover>("G8_Clouds", root, 0, 0, 3.5f);
            m.m_Clouds.m_Clouds = new[] { Piece("G8_Cloud_0", m.m_Clouds.transform, 1.3f).transform, Piece("G8_Cloud_1", m.m_Clouds.transform, 1.1f).transform };
            m.m_Clouds.m_Clouds[1].localPosition = new Vector3(2, 1.1f, 0);
            m.m_Clouds.f_move_speed = new Vector3(-0.05f, 0, 0);

            // The platforms: solid, tagged Road, material "1"; blocks, trees, obstacles and coins
            // wait under the work parent. A platform keeps its pieces until it is reused, so the
            // pools cover six platforms of up to seven blocks, and five free obstacles (index 4).
            m.m_Road = B.Go("G8_Road", root, 0, 0, 1).transform;
            Game_8_Platform_Manager p = Make<Game_8_Platform_Manager>("G8_Platforms", root);
            p.m_Work_Parent = B.Go("G8_Work", root, 0, -5).transform;
            p.m_Platforms = new g8_platform[6];
            for (int i = 0; i < p.m_Platforms.Length; i++)
            {
                g8_platform f = Make<g8_platform>("G8_Platform_" + i, m.m_Road);
                f.gameObject.tag = "Road";
                f.gameObject.layer = PlatformLayer;
                f.m_Collider = f.gameObject.AddComponent<BoxCollider2D>();
                f.m_Collider.sharedMaterial = new PhysicsMaterial2D("1");
                p.m_Platforms[i] = f;
            }
            p.m_Edge1_blocks = Pool("G8_Edge1", p.m_Work_Parent, 7);
            p.m_Edge2_blocks = Pool("G8_Edge2", p.m_Work_Parent, 7);
            p.m_Middle_blocks = Pool("G8_Middle", p.m_Work_Parent, 31);
            p.m_Trees = Pool("G8_Tree", p.m_Work_Parent, 3);
            p.m_Obstacles = Pool("G8_Obstacle", p.m_Work_Parent, 9, "Damager", 0.18f, 0.34f);
            p.m_Coins = CoinPool("G8_Coin", p.m_Work_Parent, 3);
            // Five to seven blocks a platform; obstacles from the fourth platform on.
            C8Platfom Counter(float from, float to, float obstacle)
            {
                return new C8Platfom { _range = new Vector2(from, to), _min_block_count = 5, _add_blocks = B.Curve(0, 0, 1, 2),
                    _Tree_Chance = new Vector2(0, 0.3f), _Obstacle_Chance = new Vector2(obstacle, 1) };
            }
            p.m_Platform_Counters = new[] { Counter(-10, 3, 2), Counter(3, 100000, 0.5f) };
            m.m_Platform_Manager = p;

            // The detector at the left edge hides what scrolls past and asks for the next piece.
            g1_road_detector d = m.m_Road_Detector = Detector("G8_Road_Detector", m, 0, 0, 0.1f, 4, g1_road_detector.ESide.left);
            d.m_DamagersParent = d.m_TargetsParent = p.m_Work_Parent;

            // The penguin: a dynamic body, set m_Offset from the first platform's centre; only its Y
            // moves while playing. Jumps of 1.5 at gravity scale 0.35 clear the 0.68 to a high platform
            // with a double jump.
            g8_pinguin g = Make<g8_pinguin>("Pinguin", root, 0, 0, -1);
            g.gameObject.tag = "Player";
            g.activeZone = new Rect(0, 0, 1, 1);
            g.m_Offset = new Vector3(-0.2f, 0.35f, 0);
            g.m_master_manager = m;
            g.m_X_kick_curve = B.Fall();
            g.m_Body = Piece("Pinguin_Body", g.transform).transform;
            g.m_Rig = g.gameObject.AddComponent<Rigidbody2D>();
            g.m_Rig.gravityScale = 0.35f;
            g.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.4f);
            g.f_JumpForce = 1.5f;
            g.m_PlatformMask = 1 << PlatformLayer;
            g.a_Jump = B.Clip("pinguin_jump");
            g.a_Fail_1 = B.Clip("pinguin_fail_1");
            g.a_Fail_2 = B.Clip("pinguin_fail_2");
            g.a_Landing = B.Clip("pinguin_landing");
            m.m_Pinguin = g;

            // The 3-2-1 count, a second a number.
            m.m_Text_text = B.Text("G8_Count", root, 0, 0.5f);
            m.m_Text_Scale = B.Scaler(m.m_Text_text.gameObject, B.Pulse(), B.Pulse(), 1);
            m.a_321_sound = B.Clip("count_321");

            // Two fingers show where to tap to jump.
            m.m_Help_Fingers = new[]
            {
                B.Finger(B.Go("G8_Help_1", root, 0, -0.3f).transform),
                B.Finger(B.Go("G8_Help_2", root, 0.8f, -0.3f).transform),
            };
        }
    }
}
