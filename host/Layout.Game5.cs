/*
 * Builds the scene objects for game 5 under one root: swaying palms, a pool of four bushes with
 * peek points and masks, three level layouts that pick bushes from that pool, three pooled monkeys
 * on the target layer, a tap receiver with two coins, and a sliding panel holding five icons and a
 * timer. Nothing runs here. The manager and the player get the references and take it from there.
 */
using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>Game 5, the monkeys: monkeys peek out of the level's bushes one at a time and
        /// are caught by a tap; the icon panel lights a catch, all lit brings the next level.</summary>
        static void Game5()
        {
            Game_5_Manager m = GameRoot<Game_5_Manager>(5, "m_Game_5_Monkeys");
            Transform root = m.transform;

            GameObject back = B.Go("G5_Back", root, 0, 0, 2);
            B.Sprite(back);
            m.m_Palms = new SinRotate[2];
            for (int i = 0; i < m.m_Palms.Length; i++)
            {
                // Palm 0 sits at x -2.3 and palm 1 is mirrored at 2.3. Both sway with the same
                // amplitude and speed.
                SinRotate p = Make<SinRotate>("G5_Palm_" + i, root, i == 0 ? -2.3f : 2.3f, 0.3f, 1.5f);
                B.Sprite(p.gameObject);
                p.zAmpl = 3;
                p.zSpeed = 1;
                p.m_Offset = new Vector3(0, 3, 0);
                m.m_Palms[i] = p;
            }

            // Bushes are placed on the level's points; a monkey rises from the spawn point to one
            // of three peek points, and the mask in front hides it below the leaves.
            m.m_Bushes = new g5_Bush[4];
            for (int i = 0; i < m.m_Bushes.Length; i++)
            {
                string name = "Bush_" + (i + 1);
                // All four bushes are made at the same spot. Their spread on screen comes only
                // from the level points set below.
                g5_Bush b = Make<g5_Bush>(name, root, 0, -0.6f, 0.5f);
                b.m_Shaker = Make<Obj_Shaker>(name + "_Leaves", b.transform);
                B.Sprite(b.m_Shaker.gameObject);
                b.m_Shaker.b_Local = true;
                b.m_Shaker.m_Offset = new Vector3(0.03f, 0.03f, 0);
                b.m_Shaker.i_TargetShakeCounter = 2;
                b.m_Spawn_Point = B.Go(name + "_Spawn", b.transform, 0, -0.1f, 0.1f).transform;
                b.m_Resp_Points = new[]
                {
                    B.Go(name + "_Peek_0", b.transform, -0.25f, 0.25f, 0.1f).transform,
                    B.Go(name + "_Peek_1", b.transform, 0, 0.35f, 0.1f).transform,
                    B.Go(name + "_Peek_2", b.transform, 0.25f, 0.25f, 0.1f).transform,
                };
                GameObject mask = B.Go(name + "_Mask", b.transform, 0, 0, -0.2f);
                B.Sprite(mask);
                b.m_Masks = new[] { mask };
                m.m_Bushes[i] = b;
            }

            // Level n shows n + 2 bushes on its points; each asks for five catches, one an icon.
            float[][] points =
            {
                new[] { -1.2f, -0.6f, 1.2f, -0.6f },
                new[] { -1.7f, -0.7f, 0, -0.4f, 1.7f, -0.7f },
                new[] { -2, -0.7f, -0.7f, -0.4f, 0.7f, -0.4f, 2, -0.7f },
            };
            // There is one level per row of points, so three levels.
            m.m_Levels = new CGame5Level[points.Length];
            for (int l = 0; l < points.Length; l++)
            {
                // Every level gets the same monkey count and time values. Only its bushes and
                // their points differ.
                CGame5Level level = new CGame5Level { _Monkeys = 5, _Time = new Vector2(60, 30) };
                level._Bushes = new g5_Bush[points[l].Length / 2];
                level._BushPoints = new Transform[level._Bushes.Length];
                for (int i = 0; i < level._Bushes.Length; i++)
                {
                    // Levels share the pool from its start. Level 1 uses bushes 0 to 2, and level
                    // 2 uses all four.
                    level._Bushes[i] = m.m_Bushes[i];
                    // For example, with level 1 and i = 2, the point is (points[1][4],
                    // points[1][5]) = (1.7, -0.7), at depth 0.5.
                    level._BushPoints[i] = B.Go("G5_Level_" + l + "_Point_" + i, root, points[l][2 * i], points[l][2 * i + 1], 0.5f).transform;
                }
                m.m_Levels[l] = level;
            }

            // Three monkeys are shared by all bushes of the current level.
            m.m_Monkeys = new g5_Monkey[3];
            for (int i = 0; i < m.m_Monkeys.Length; i++)
            {
                string name = "Monkey_" + (i + 1);
                g5_Monkey k = Make<g5_Monkey>(name, root, 0, -0.7f, 0.6f);
                k.gameObject.tag = "Target";
                k.gameObject.layer = B.TargetLayer;
                k.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.35f);
                k.m_Body = B.Go(name + "_Body", k.transform).transform;
                B.Sprite(k.m_Body.gameObject);
                k.m_Animator = k.m_Body.gameObject.AddComponent<Animator>();
                k.f_Visible_Time = 1;
                k.a_Spawn_sound = B.Clip("monkey_spawn");
                k.a_Catch_sound_1 = B.Clip("monkey_catch_1");
                k.a_Catch_sound_2 = B.Clip("monkey_catch_2");
                k.a_Laugh = B.Clip("monkey_laugh");
                m.m_Monkeys[i] = k;
            }

            g5_Player player = Make<g5_Player>("G5_Player", root);
            player.activeZone = new Rect(0, 0, 1, 1);
            player.m_Camera = Camera.main;
            player.m_MonkeyMask = 1 << B.TargetLayer;
            player.a_Tap_sound = B.Clip("monkey_tap");
            Transform coins = B.Go("G5_Coins", root).transform;
            player.m_Coins = new g2_Coin[2];
            for (int i = 0; i < player.m_Coins.Length; i++)
            {
                // These coins are set at z -1, a unit nearer the camera than the root.
                player.m_Coins[i] = Make<g2_Coin>("G5_Coin_" + i, coins, 0, 0, -1);
                B.Sprite(player.m_Coins[i].gameObject);
            }
            m.m_Player = player;

            // The icon panel slides down from the top edge; the timer beside it.
            UI_Button_Move panel = Make<UI_Button_Move>("G5_Panel", root, 0, 1.3f, -1);
            panel.anim_curve = B.Rise();
            panel.b_Y = true;
            panel.m_Offset = new Vector3(0.5f, -0.3f, 0);
            panel.b_startAtEndPos = true;
            panel.f_startDelay = 0.25f;
            B.Sprite(panel.gameObject);
            m.m_UI_Panel_Monkey = panel;
            g5_Panel_Monkey icons = Make<g5_Panel_Monkey>("G5_Icons", panel.transform);
            icons.m_Icon_renders = new SpriteRenderer[5];
            icons.m_Icon_Scale = new TimeScale[5];
            // The icons sit 0.3 apart from x -0.6 to 0.6, centred on the panel. Five icons match
            // the five catches each level asks for.
            for (int i = 0; i < 5; i++)
            {
                GameObject icon = B.Go("G5_Icon_" + i, icons.transform, -0.6f + 0.3f * i, 0, -0.1f);
                icons.m_Icon_renders[i] = B.Sprite(icon);
                icons.m_Icon_Scale[i] = B.Scaler(icon, B.Pulse(), B.Pulse());
            }
            m.m_Panel_Monkey = icons;
            // The timer is a child of the panel, placed 1 unit to its right, so it slides in with
            // the panel.
            m.m_Text_Timer = B.Text("G5_Timer", panel.transform, 1, 0);

            m.m_Help_Fingers = new[] { B.Finger(B.Go("G5_Help", root).transform) };
        }
    }
}
