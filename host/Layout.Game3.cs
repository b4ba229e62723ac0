using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>Game 3, the lion: it creeps from bush to bush up the road while the camera
        /// follows; road tiles carry the markers that bring new rows of bushes and guards.</summary>
        static void Game3()
        {
            Game_3_Managers m = GameRoot<Game_3_Managers>(3, "m_Game_3_Lion");
            Transform root = m.transform;
            m.a_Guard_Steps_Sound = B.Clip("guard_steps");

            // Road tiles 2 high, laid from their bottom edge; the Road collider (material "1") is
            // their lower half, so a tile leaves the detector under the camera once it is out of
            // view. Respawn markers bring bush rows, Finish markers guard rows between them.
            m.m_Road = B.Go("G3_Road", root, 0, 0, 2).transform;
            m.m_Road_Scrolls_Obj = new GameObject[3];
            for (int i = 0; i < m.m_Road_Scrolls_Obj.Length; i++)
            {
                GameObject t = B.Go("G3_Road_" + i, m.m_Road);
                t.tag = "Road";
                B.Sprite(t);
                BoxCollider2D c = t.AddComponent<BoxCollider2D>();
                c.size = new Vector2(4, 1);
                c.offset = new Vector2(0, 0.5f);
                c.sharedMaterial = new PhysicsMaterial2D("1");
                for (int k = 0; k < 4; k++)
                {
                    B.Trigger(B.Go("G3_Road_" + i + "_Bushes_" + k, t.transform, 0, 0.25f + 0.5f * k), 0.1f, 0.1f).gameObject.tag = "Respawn";
                    B.Trigger(B.Go("G3_Road_" + i + "_Guards_" + k, t.transform, 0, 0.5f * k), 0.1f, 0.1f).gameObject.tag = "Finish";
                }
                m.m_Road_Scrolls_Obj[i] = t;
            }

            GameObject Detector(string name)
            {
                GameObject d = B.Go(name, root);
                B.Trigger(d, 8, 0.1f, true);
                return d;
            }
            m.m_Road_Detector = Detector("G3_Road_Detector").AddComponent<g1_road_detector>();
            m.m_Road_Detector.m_master_manager = m;
            m.m_Road_Detector.e_VerifySide = g1_road_detector.ESide.down;

            // Taps on the bush layer above the first bush land here until the lion reaches it.
            GameObject blocker = B.Go("G3_Top_Blocker", root, 0, 1.2f);
            blocker.layer = B.TargetLayer;
            blocker.AddComponent<BoxCollider2D>().size = new Vector2(8, 1.5f);
            m.m_Bush_Top_Blocker = blocker;

            // The lion; its detector meets the start line, the coins and the guards.
            g3_Lion lion = Make<g3_Lion>("Lion", root, 0, -0.75f, -1);
            lion.gameObject.tag = "Player";
            lion.activeZone = new Rect(0, 0, 1, 1);
            lion.m_Offset = new Vector3(0, -0.75f, -1);
            lion.m_game_manager = m;
            lion.m_BushMask = 1 << B.TargetLayer;
            lion.a_LionTouch_sound = B.Clip("lion_touch");
            lion.a_Bush_sound = B.Clip("bush");
            lion.a_Catch_sound = B.Clip("lion_catch");
            GameObject body = B.Go("Lion_Body", lion.transform);
            lion.m_Animator = B.Anim(body, 4, EAnim.anim_Run);
            lion.m_Blinker = body.AddComponent<SinColorBlinker>();
            lion.m_Blinker.m_render = lion.m_Animator.m_animations[0].m_Frames[0].GetComponent<SpriteRenderer>();
            lion.m_Blinker.m_Color1 = Color.white;
            lion.m_Blinker.m_Color2 = Color.red;
            lion.m_Shaker = body.AddComponent<Obj_Shaker>();
            lion.m_Shaker.b_Local = true;
            lion.m_Shaker.m_Offset = new Vector3(0.05f, 0.05f, 0);
            g3_Lion_Detector ld = Make<g3_Lion_Detector>("Lion_Detector", lion.transform);
            ld.m_Lion = lion;
            B.Trigger(ld.gameObject, 0.2f, 0.2f, true);
            m.m_Lion = lion;

            // Crossed on the way to the first bush: from then on the camera follows.
            B.Trigger(B.Go("G3_Start_Line", root, 0, 0), 8, 0.05f).gameObject.tag = "GameController";

            Game_3_Props_Generator g = Make<Game_3_Props_Generator>("G3_Props", root);
            g.m_Lion = lion;
            g.m_Road = m.m_Road;
            m.m_Generator = g;
            Transform[] Side(string name)
            {
                GameObject s = B.Go(name, g.transform);
                B.Sprite(s);
                return new[] { s.transform };
            }
            g.m_Left_Bushes = Side("G3_Left_Bushes");
            g.m_Right_Bushes = Side("G3_Right_Bushes");
            g.m_Left_Fences = Side("G3_Left_Fence");
            g.m_Right_Fences = Side("G3_Right_Fence");

            m.m_Bush_Detector = Detector("G3_Bush_Detector").AddComponent<g3_bush_detector>();
            m.m_Bush_Detector.m_master_manager = g;

            g.m_Bush = new g3_Bush[18];
            for (int i = 0; i < g.m_Bush.Length; i++)
            {
                g3_Bush b = Make<g3_Bush>("Bush_" + (i + 1), g.transform, 0, -5, 0.5f);
                b.gameObject.tag = "Target";
                b.gameObject.layer = B.TargetLayer;
                B.Trigger(b.gameObject, 0.4f, 0.4f);
                GameObject leaves = B.Go("Bush_" + (i + 1) + "_Leaves", b.transform);
                b.m_Render = B.Sprite(leaves);
                b.m_Time_Scale = B.Scaler(leaves, B.Pulse(), B.Pulse());
                b.m_Shaker = leaves.AddComponent<Obj_Shaker>();
                b.m_Shaker.b_Local = true;
                b.m_Shaker.m_Offset = new Vector3(0.03f, 0.03f, 0);
                g.m_Bush[i] = b;
            }

            // Guards: the root (Damager) stays on its row; the mover (Guard) walks a step out and back.
            g.m_Guards = new g3_Guard[12];
            for (int i = 0; i < g.m_Guards.Length; i++)
            {
                string name = "G3_Guard_" + i;
                g3_Guard guard = Make<g3_Guard>(name, g.transform, 0, -5, 0.2f);
                guard.gameObject.tag = "Damager";
                B.Trigger(guard.gameObject, 0.3f, 0.3f);
                guard.m_Manager = m;
                MovePointToPoint mover = Make<MovePointToPoint>(name + "_Mover", guard.transform);
                mover.gameObject.tag = "Guard";
                B.Trigger(mover.gameObject, 0.3f, 0.3f);
                mover.m_Point1 = B.Go(name + "_From", guard.transform).transform;
                mover.m_Point2 = B.Go(name + "_To", guard.transform).transform;
                mover.m_script_at_end = guard;
                mover.m_CurveX = mover.m_CurveY = B.Curve(0, 0, 1, 0);
                guard.m_Mover = mover;
                guard.m_Animator = B.Anim(B.Go(name + "_Body", mover.transform), 4, EAnim.anim_Run);
                SinColorBlinkers blink = mover.gameObject.AddComponent<SinColorBlinkers>();
                blink.m_render = new[] { guard.m_Animator.m_animations[0].m_Frames[0].GetComponent<SpriteRenderer>() };
                blink.m_Color1 = Color.white;
                blink.m_Color2 = Color.red;
                g.m_Guards[i] = guard;
            }

            Transform coins = B.Go("G3_Coins", root).transform;
            g.m_Coins = CoinPool("G3_Coin", coins, 3, 0, -5, -0.5f);

            // The first bush alone, then the first row; the finger shows on the first bush.
            m.m_help_point_bush_1 = B.Go("G3_Help_Bush_1", root, 0, 0.25f).transform;
            m.m_help_point_bush_2 = B.Go("G3_Help_Bush_2", root, 0, 0.75f).transform;
            m.m_help_point_guards = new Transform[0];
            m.m_Help_Fingers = new[] { B.Finger(m.m_help_point_bush_1) };
        }
    }
}
