using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>Game 2, the bear: bees fly in from both sides at the bear, which eats honey
        /// between two swaying trees; a tap on a bee (a 2D point test on the bee mask) spins it
        /// and brings it down, a tap on the bear makes it roar.</summary>
        static void Game2()
        {
            Game_2_Manager m = GameRoot<Game_2_Manager>(2, "m_Game_2_Gepard");
            Transform root = m.transform;
            m.a_Bee_Fly_sound = B.Clip("bee_fly");

            m.m_Trees = new SinRotate[2];
            for (int i = 0; i < m.m_Trees.Length; i++)
            {
                SinRotate t = Make<SinRotate>("G2_Tree_" + (i + 1), root, i == 0 ? -2 : 2, -0.4f, 1);
                B.Sprite(t.gameObject);
                t.zAmpl = 3;
                t.zSpeed = 1;
                m.m_Trees[i] = t;
            }

            // Spawn points: Init moves them just past the screen edges, keeping their heights.
            Transform[] Points(string name, float x)
            {
                Transform[] p = new Transform[3];
                for (int i = 0; i < p.Length; i++) p[i] = B.Go(name + "_" + (i + 1), root, x, 0.3f + 0.4f * i).transform;
                return p;
            }
            m.m_Spawn_Points_Left = Points("G2_Spawn_Left", -2.5f);
            m.m_Spawn_Points_Right = Points("G2_Spawn_Right", 2.5f);

            // The bear: on the bee mask too, tagged Player, so that a tap on it is seen.
            g2_Bear_player bear = Make<g2_Bear_player>("Bear", root, 0, -0.9f, -0.5f);
            bear.gameObject.tag = "Player";
            bear.gameObject.layer = B.TargetLayer;
            bear.activeZone = new Rect(0, 0, 1, 1);
            bear.m_Camera = Camera.main;
            bear.m_BeeMask = 1 << B.TargetLayer;
            bear.m_Animator = bear.gameObject.AddComponent<Animator>();
            bear.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.7f, 0.7f);
            GameObject body = B.Go("Bear_Body", bear.transform);
            bear.m_Time_Scale = B.Scaler(body, B.Pulse(), B.Pulse());
            bear.m_Blinker = body.AddComponent<SinColorBlinkers>();
            bear.m_Blinker.m_render = new[] { B.Sprite(body) };
            bear.m_Blinker.m_Color1 = Color.white;
            bear.m_Blinker.m_Color2 = Color.red;
            bear.a_Bear_Eat_Honey = B.Clip("bear_eat_honey");
            bear.a_Bear_Damaged = B.Clip("bear_damaged");
            bear.a_Bear_Roar = B.Clip("bear_roar");
            m.m_Player = bear;

            Transform coins = B.Go("G2_Coins", root).transform;
            bear.m_Coins = new g2_Coin[2];
            for (int i = 0; i < bear.m_Coins.Length; i++)
            {
                g2_Coin c = Make<g2_Coin>("G2_Coin_" + (i + 1), coins);
                B.Sprite(c.gameObject);
                bear.m_Coins[i] = c;
            }

            // Bees: the collider on the bee itself (the bear's tap finds g2_Bee on it); the body
            // shakes, spins and is mirrored to face the centre.
            Transform bees = B.Go("G2_Bees", root, 0, 0, -1).transform;
            g2_Bee[] Bees(string name, int count, int hits, float size)
            {
                g2_Bee[] b = new g2_Bee[count];
                for (int i = 0; i < count; i++)
                {
                    g2_Bee bee = Make<g2_Bee>(name + "_" + (i + 1), bees);
                    bee.gameObject.tag = "Target";
                    bee.gameObject.layer = B.TargetLayer;
                    bee.m_Collider = bee.gameObject.AddComponent<BoxCollider2D>();
                    ((BoxCollider2D)bee.m_Collider).size = new Vector2(size, size);
                    bee.m_Time_Scale = B.Scaler(bee.gameObject, B.Pulse(), B.Pulse());
                    GameObject beeBody = B.Go(name + "_" + (i + 1) + "_Body", bee.transform);
                    bee.m_Body = beeBody.transform;
                    bee.m_Animator = B.Anim(beeBody, 2, EAnim.anim_Idle);
                    bee.m_Shaker = beeBody.AddComponent<Local_move>();
                    bee.m_Shaker.b_Autostart = true;
                    bee.m_Shaker._Ampl = new Vector3(0, 0.03f, 0);
                    bee.m_Shaker._Speed = 8;
                    bee.m_TargetBear = bear;
                    bee.m_Manager = m;
                    bee.i_Hits_needed = hits;
                    bee.m_FallDown_Curve = B.Curve(0, 0, 0.5f, 0.2f, 1, 0);
                    bee.a_Touch_sound = B.Clip("bee_touch");
                    bee.a_Drop_sound = B.Clip("bee_drop");
                    b[i] = bee;
                }
                return b;
            }
            m.m_BeeSmall = Bees("Bee", 6, 1, 0.3f);
            m.m_BeeBig = Bees("BigBee", 2, 3, 0.45f);

            // The finger shows on the first flying bee two seconds after the first spawn.
            m.m_Help_Fingers = new[] { B.Finger(B.Go("G2_Help", root).transform) };
        }
    }
}
