using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>Game 4, the elephant: two monkeys in the trees throw fruit across the screen at
        /// the elephant below, a bird drops one now and then; a tap cuts a fruit in two halves.</summary>
        static void Game4()
        {
            Game_4_Managers m = GameRoot<Game_4_Managers>(4, "m_Game_4_Elephant");
            Transform root = m.transform;

            // The foliage at the screen edges (moved to the anchors at Init).
            m.m_Leafs = new[] { B.Go("G4_Leaf_0", root, -1, -1, 0.3f).transform, B.Go("G4_Leaf_1", root, 1, -1, 0.3f).transform };
            foreach (Transform l in m.m_Leafs) B.Sprite(l.gameObject);

            Game_4_Fruits_Manager fm = Make<Game_4_Fruits_Manager>("G4_Fruits", root);
            m.m_FruitManager = fm;

            // The elephant at the bottom middle: a trigger for the fruit, and the touch receiver.
            g4_Elephant_Player e = Make<g4_Elephant_Player>("G4_Elephant", root, 0, -0.85f, 0.2f);
            e.gameObject.tag = "Player";
            e.activeZone = new Rect(0, 0, 1, 1);
            e.m_fruit_manager = fm;
            e.m_Camera = Camera.main;
            e.m_Animator = e.gameObject.AddComponent<Animator>();
            e.m_Collider = B.Trigger(e.gameObject, 0.9f, 0.9f, true);
            e.m_FruitMask = 1 << B.TargetLayer;
            e.m_Shaker = Make<Obj_Shaker>("G4_Elephant_Body", e.transform);
            B.Sprite(e.m_Shaker.gameObject);
            e.m_Shaker.b_Local = true;
            e.m_Shaker.m_Offset = new Vector3(0.05f, 0.03f, 0);
            e.m_Shaker.i_TargetShakeCounter = 2;
            e.a_Elephaunt_Roar = B.Clip("elephant_roar");
            e.a_Fruit_Hit_Sound = B.Clip("fruit_hit");
            e.a_Elephant_Damage_Sound = B.Clip("elephant_damage");
            e.m_Coins = new g2_Coin[2];
            for (int i = 0; i < e.m_Coins.Length; i++)
            {
                e.m_Coins[i] = Make<g2_Coin>("G4_Coin_" + i, root, 0, 0, -1);
                B.Sprite(e.m_Coins[i].gameObject);
            }
            m.m_Elephant = e;

            // Fruit thrown over the elephant: across the screen in 3 s, down through its box
            // halfway. Two of each kind, each with two sets of halves.
            EFruit[] kinds = { EFruit.banan, EFruit.cocos, EFruit.ananas };
            fm.m_Fruits = new g4_Fruit[6];
            fm.m_Fruit_Halfs = new g4_Fruit_Halfs[6];
            for (int i = 0; i < fm.m_Fruits.Length; i++)
            {
                g4_Fruit f = Make<g4_Fruit>("Fruit_" + (i + 1), fm.transform, 0, 0, -0.5f);
                B.Sprite(f.gameObject);
                f.m_fruit_manager = fm;
                f.m_Elephant = e;
                f.m_fruit_name = kinds[i % 3];
                f.m_Collider = B.Trigger(f.gameObject, 0.25f, 0.25f);
                f.m_Throw_X = B.Curve(0, 0, 1, 4.6f);
                f.m_Throw_Y = B.Curve(0, 0, 0.2f, 0.3f, 0.5f, -1.6f, 1, -3.2f);
                f.m_Drop_Y = B.Curve(0, 0, 1, -3.2f);
                f.a_Fruit_Spawn = B.Clip("fruit_spawn");
                fm.m_Fruits[i] = f;

                g4_Fruit_Halfs h = Make<g4_Fruit_Halfs>("G4_Halfs_" + i, fm.transform, 0, 0, -0.5f);
                h.m_fruit_name = kinds[i % 3];
                h.m_Halfs = new g4_Half[2];
                for (int k = 0; k < 2; k++)
                {
                    g4_Half half = Make<g4_Half>("G4_Halfs_" + i + "_" + k, h.transform);
                    B.Sprite(half.gameObject);
                    B.Trigger(half.gameObject, 0.12f, 0.2f);
                    half.m_Rig = half.gameObject.AddComponent<Rigidbody2D>();
                    half.m_Master_Fruit_Half = h;
                    half.v_Force = new Vector2(1, 1.5f);
                    float side = k == 0 ? -1 : 1;
                    half.m_Dir_Points = new[] { B.Go(half.name + "_Dir0", h.transform).transform, B.Go(half.name + "_Dir1", h.transform, side, 1).transform };
                    h.m_Halfs[k] = half;
                }
                fm.m_Fruit_Halfs[i] = h;
            }

            // The halves leave the screen through the Finish box's bottom.
            B.Trigger(B.Go("G4_Finish", root), 7, 3.6f).gameObject.tag = "Finish";

            // The monkeys in the two top corners; monkey 0 on the left.
            m.m_Monkeys = new g4_Monkey[2];
            for (int i = 0; i < 2; i++)
            {
                float side = i == 0 ? -1 : 1;
                g4_Monkey k = Make<g4_Monkey>("G4_Monkey_" + i, root, 2.3f * side, 0.9f, 0.5f);
                B.Sprite(k.gameObject);
                k.m_friut_manager = fm;
                k.m_Animator = k.gameObject.AddComponent<Animator>();
                k.m_Throw_Point = B.Go("G4_Monkey_" + i + "_Throw", k.transform, -0.2f * side).transform;
                k.m_Throw_Point_dir = B.Go("G4_Monkey_" + i + "_Dir", k.transform, -0.5f * side, 0.3f).transform;
                m.m_Monkeys[i] = k;
            }

            // The birds fly across the top in 4 s and drop their fruit over the elephant.
            m.m_Birds_points = new[] { B.Go("G4_Bird_Point_0", root, -1, 1.15f).transform, B.Go("G4_Bird_Point_1", root, 1, 1.15f).transform };
            m.m_Birds = new g4_Bird[2];
            for (int i = 0; i < 2; i++)
            {
                g4_Bird b = Make<g4_Bird>("G4_Bird_" + i, root, 0, 1.15f, 0.1f);
                b.m_Body = B.Go("G4_Bird_" + i + "_Body", b.transform).transform;
                B.Sprite(b.m_Body.gameObject);
                b.m_Fruit_point = B.Go("G4_Bird_" + i + "_Fruit", b.transform, 0, -0.15f).transform;
                b.v_Target_Range = new Vector2(-0.2f, 0.2f);
                b.a_Fly_Sound = B.Clip("bird_fly");
                b.m_mover = b.gameObject.AddComponent<MovePointToPoint>();
                b.m_mover.f_move_time = 4;
                b.m_mover.m_CurveX = B.Curve(0, 0, 1, 0);
                b.m_mover.m_CurveY = B.Curve(0, 0, 1, 0);
                b.m_mover.m_script_at_end = b;
                m.m_Birds[i] = b;
            }
            m.m_Birds[0].m_another_birds = new[] { m.m_Birds[1] };
            m.m_Birds[1].m_another_birds = new[] { m.m_Birds[0] };

            m.m_Help_Fingers = new[] { B.Finger(B.Go("G4_Help", root).transform) };
        }
    }
}
