/*
 * Builds the Game 1 screen. The cheetah is a Player-tagged trigger with a kinematic body. Five
 * scrolling layers are made through ScrollLayer. A left-edge detector is made through Detector. An
 * obstacle manager holds two rows of branches and two birds, all Damager-tagged triggers, plus a
 * coin pool. The detector is handed two parents afterwards, the obstacle manager's transform for
 * damagers and a coins holder for targets, so both must exist before those assignments.
 */
using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>Game 1, the cheetah: it runs on the road's upper or lower lane past branches
        /// and birds; the road and four parallax layers scroll, recycled through the detector.</summary>
        static void Game1()
        {
            Game_1_Manager m = GameRoot<Game_1_Manager>(1, "m_Game_1_Bear");
            Transform root = m.transform;
            m.m_PS = new GameObject[0];

            // Each ScrollLayer call returns the layer's parent transform and hands its tiles back
            // through the out field; only the road is given six tiles, the other four layers
            // three.
            m.m_Back_Scroll = ScrollLayer("G1_Back", root, 3, 5.4887f, 1.2f, "5", 4, out m.m_Back_Scrolls_Obj);
            m.m_Medium_Scroll = ScrollLayer("G1_Medium", root, 3, 5.56875f, 0.9f, "4", 3, out m.m_Medium_Scrolls_Obj);
            m.m_Road = ScrollLayer("G1_Road", root, 6, 1.3888f, 0, "1", 2, out m.m_Road_Scrolls_Obj);
            m.m_Front_Scroll_2 = ScrollLayer("G1_Front_2", root, 3, 4.74875f, -1.1f, "3", 1, out m.m_Front_Scrolls_2_Obj);
            m.m_Front_Scroll_1 = ScrollLayer("G1_Front_1", root, 3, 4.74875f, -1.3f, "2", 0, out m.m_Front_Scrolls_1_Obj);

            // The cheetah: upper lane m_Offset.x, lower lane m_Offset.y.
            g1_Gepard g = Make<g1_Gepard>("Gepard", root, -1.6f, 0.35f, -1);
            // The Player tag and the kinematic Rigidbody2D added below let the body-less Damager
            // triggers of branches and birds register contacts with the cheetah.
            g.gameObject.tag = "Player";
            g.activeZone = new Rect(0, 0, 1, 1);
            // The starting y of 0.35 is the upper lane; the help fingers sit at the same two
            // heights, 0.35 and -0.35.
            g.m_Offset = new Vector3(0.35f, -0.35f, 0);
            g.m_master_manager = m;
            // The kick swings x back to -0.35 at a quarter of its time and returns it to 0 by time
            // 1.
            g.m_X_kick_curve = B.Curve(0, 0, 0.25f, -0.35f, 1, 0);
            g.a_Gepard_Touch = B.Clip("gepard_touch");
            g.a_Gepard_Move = B.Clip("gepard_move");
            GameObject body = B.Go("Gepard_Body", g.transform);
            g.m_Animator = B.Anim(body, 4, EAnim.anim_Run);
            g.m_Blinker = body.AddComponent<SinColorBlinker>();
            // The blinker tints only the first frame's renderer of the four-frame run clip.
            g.m_Blinker.m_render = g.m_Animator.m_animations[0].m_Frames[0].GetComponent<SpriteRenderer>();
            g.m_Blinker.m_Color1 = Color.white;
            g.m_Blinker.m_Color2 = Color.red;
            B.Trigger(g.gameObject, 0.5f, 0.25f, true);
            m.m_Gepard = g;

            // The detector at the left edge: hides what scrolls past and asks for the next tile.
            g1_road_detector d = m.m_Road_Detector = Detector("G1_Road_Detector", m, -HalfWidth, 0, 0.1f, 4, g1_road_detector.ESide.left);

            Game_1_Obstacle_Manager o = Make<Game_1_Obstacle_Manager>("G1_Obstacles", root);
            o.m_Gepard = g;
            o.m_Road_transf = m.m_Road;
            // The obstacle manager is made after the detector, so the detector is given its
            // damager parent here rather than at creation.
            d.m_DamagersParent = o.transform;
            g1_Vetka[] Branches(string name, float y)
            {
                g1_Vetka[] v = new g1_Vetka[4];
                for (int i = 0; i < v.Length; i++)
                {
                    // Every branch and bird starts at x 4.
                    g1_Vetka b = Make<g1_Vetka>(name + "_" + i, o.transform, 4, y, 0.2f);
                    b.gameObject.tag = "Damager";
                    B.Trigger(b.gameObject, 0.2f, 0.5f);
                    b.m_Rotator = Make<SinRotate>(name + "_" + i + "_Branch", b.transform);
                    B.Sprite(b.m_Rotator.gameObject);
                    b.m_Rotator.zAmpl = 5;
                    b.m_Rotator.zSpeed = 2;
                    b.m_Rotator.b_Autostart = true;
                    b.m_Sin_Curve = B.Rise();
                    b.m_PS_points = new[] { B.Go(name + "_" + i + "_Leaves_Point", b.transform).transform };
                    // The leaves object is parented to root, not to the branch, so moving or
                    // deactivating the branch leaves it alone; it starts inactive.
                    GameObject ps = B.Go(name + "_" + i + "_Leaves", root, 0, 0, -0.5f);
                    ps.AddComponent<ParticleSystem>();
                    ps.AddComponent<Obj_Disabler_by_Time>().f_Time_Off = 1.5f;
                    ps.SetActive(false);
                    b.m_PS = new[] { ps };
                    v[i] = b;
                }
                return v;
            }
            // Two rows of four, at y 0.4 and -0.4, give eight branches in all.
            o.m_Vetki_Up = Branches("G1_Branch_Up", 0.4f);
            o.m_Vetki_Down = Branches("G1_Branch_Down", -0.4f);

            o.m_Birds = new g1_Bird[2];
            for (int i = 0; i < o.m_Birds.Length; i++)
            {
                g1_Bird b = Make<g1_Bird>("G1_Bird_" + i, o.transform, 4, 0, 0.1f);
                b.gameObject.tag = "Damager";
                B.Trigger(b.gameObject, 0.3f, 0.3f);
                b.m_Body = B.Go("G1_Bird_" + i + "_Body", b.transform).transform;
                b.m_Blinker = b.m_Body.gameObject.AddComponent<SinColorBlinkers>();
                b.m_Blinker.m_render = new[] { B.Sprite(b.m_Body.gameObject) };
                b.m_Blinker.m_Color1 = Color.white;
                b.m_Blinker.m_Color2 = Color.red;
                b.curve_Y = B.Rise();
                // Both away curves climb from 0 to 2 over unit time.
                b._away_curve_X = B.Curve(0, 0, 1, 2);
                b._away_curve_Y = B.Curve(0, 0, 1, 2);
                b.a_Fly_sound = B.Clip("bird_fly");
                o.m_Birds[i] = b;
            }

            Transform coins = B.Go("G1_Coins", root).transform;
            // Coins live under their own holder, which the detector takes as its target parent,
            // apart from the damagers.
            d.m_TargetsParent = coins;
            o.m_Coins = CoinPool("G1_Coin", coins, 3, 4, 0, -0.5f);
            m.m_Obstacle_Manager = o;

            // The first finger shows on the cheetah; touching it brings the second, on the lower lane.
            m.m_Help_Fingers = new[]
            {
                B.Finger(B.Go("G1_Help_1", root, -1.6f, 0.35f).transform, m, "Help1_Touch"),
                B.Finger(B.Go("G1_Help_2", root, -1.6f, -0.35f).transform),
            };
        }
    }
}
