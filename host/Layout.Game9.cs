using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>Game 9, the dolphin: it swims up on each touch and sinks between pairs of mine
        /// chains that scroll in on the road; three water layers scroll behind, recycled through the
        /// detector, which also hands back the mines.</summary>
        static void Game9()
        {
            Game_9_Manager m = GameRoot<Game_9_Manager>(9, "m_Game_9_Dolphin");
            Transform root = m.transform;
            m.m_Road = B.Go("G9_Road", root).transform;

            m.m_Back_Scroll = ScrollLayer("G9_Back", root, 3, 5.555f, 1.2f, "5", 4, out m.m_Back_Scrolls_Obj);
            m.m_Medium_Scroll = ScrollLayer("G9_Medium", root, 3, 5.661f, 0.9f, "4", 3, out m.m_Medium_Scrolls_Obj);
            m.m_Front_Scroll_1 = ScrollLayer("G9_Front_1", root, 3, 6.665f, -1.3f, "3", 1, out m.m_Front_Scrolls_1_Obj);

            // The dolphin: a dynamic body that the touches push up; it floats until the game starts.
            g9_dolphin d = Make<g9_dolphin>("Dolphin", root, -0.5f, 0, -2);
            d.gameObject.tag = "Player";
            d.activeZone = new Rect(0, 0, 1, 1);
            d.m_master_manager = m;
            d.m_X_kick_curve = B.Curve(0, 0, 0.25f, -0.35f, 1, 0);
            d.a_SwimUp = B.Clip("dolphin_swim_up");
            d.a_Roar = B.Clip("dolphin_roar");
            d.m_Body = B.Go("Dolphin_Body", d.transform).transform;
            d.m_Animator = B.Anim(d.m_Body.gameObject, 4, EAnim.anim_Run);
            B.Trigger(d.gameObject, 0.3f, 0.15f);
            d.m_Rig = d.gameObject.AddComponent<Rigidbody2D>();
            m.m_Dolphin = d;

            // The detector at the left edge: hides what scrolls past and asks for the next tile or pair.
            g9_road_detector det = Make<g9_road_detector>("G9_Road_Detector", root, -HalfWidth, 0);
            B.Trigger(det.gameObject, 0.1f, 4, true);
            det.m_master_manager = m;
            det.e_VerifySide = g9_road_detector.ESide.left;
            m.m_Road_Detector = det;

            Game_9_Obstacle_Manager o = Make<Game_9_Obstacle_Manager>("G9_Obstacles", root);
            o.m_Road = m.m_Road;
            // Upper chain length from 0.1 to what the gap and a 0.1 margin leave of the band's 2.
            o.v_Y_Up_range = new Vector2(0.1f, 2);
            det.m_DamagersParent = o.transform;
            // A chain grows from its anchor (up ones hang from the top, turned over) to the mine
            // at its end; the mine, a child named "Mine", carries the detector's code 1.
            g9_Mine[] Mines(string name, float angle)
            {
                g9_Mine[] v = new g9_Mine[5];
                for (int i = 0; i < v.Length; i++)
                {
                    g9_Mine c = Make<g9_Mine>(name + "_" + i, o.transform, 4, 0, -1.5f);
                    c.transform.localRotation = Quaternion.Euler(0, 0, angle);
                    c.gameObject.tag = "Damager";
                    c.m_Chain_render = B.Sprite(c.gameObject);
                    c.m_Chain_render.size = new Vector2(0.1f, 1);
                    c.m_Collider = B.Trigger(c.gameObject, 0.06f, 1);
                    GameObject mine = B.Go("Mine", c.transform);
                    mine.tag = "Damager";
                    B.Sprite(mine);
                    B.Trigger(mine, 0.2f, 0.2f).sharedMaterial = new PhysicsMaterial2D("1");
                    c.m_mine = mine.transform;
                    v[i] = c;
                }
                return v;
            }
            o.m_Mines_Up = Mines("G9_Mine_Up", 180);
            o.m_Mines_Down = Mines("G9_Mine_Down", 0);

            Transform coins = B.Go("G9_Coins", o.transform).transform;
            det.m_TargetsParent = coins;
            o.m_Coins = CoinPool("G9_Coin", coins, 3, 4, 0, -1.25f);
            m.m_Obstacle_Manager = o;

            // The finger on the dolphin: touching it starts the round.
            m.m_Help_Fingers = new[] { B.Finger(B.Go("G9_Help", root, -0.5f, 0).transform, m, "StartGame") };
        }
    }
}
