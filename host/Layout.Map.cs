using System.Collections.Generic;
using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>The path points that circle each section of the map, by section id - 1
        /// (1 reptiles, 2 waterfowl, 3 herbivores, 4 predators): the animal screen's node points.</summary>
        public static readonly Transform[][] MapSectionPoints = new Transform[4][];

        /// <summary>The map of the four sections, with the animals drawn on it.</summary>
        static void Map()
        {
            Map_Choose_Manager m = Root<Map_Choose_Manager>("02_Choose_Section");
            Sm.m_Choose_Section = m.gameObject;
            Sm.m_ChooseSelect_manager = m;

            // Four sections around a cross of alleys; the gate and the bus road at the bottom.
            Vector2[] centre = { new Vector2(1.35f, -0.6f), new Vector2(-1.35f, -0.6f), new Vector2(1.35f, 0.6f), new Vector2(-1.35f, 0.6f) };
            SinColorBlinker Section(int id)
            {
                ButtonBase b = B.Button("Section_" + id, m.transform, centre[id - 1].x, centre[id - 1].y, m, "Play_Animals", true, id);
                b.GetComponent<BoxCollider>().size = new Vector3(1.9f, 0.9f, 0.2f);
                SinColorBlinker s = b.gameObject.AddComponent<SinColorBlinker>();
                s.m_render = b.GetComponent<SpriteRenderer>();
                s.m_Color1 = Color.white;
                s.m_Color2 = new Color(1f, 0.8f, 0.4f, 1f);
                s.f_ColorSpeed = 360;
                s.i_disableBlinkCounter = 3;
                return s;
            }
            m.m_Reptiloids_Section = Section(1);
            m.m_Waterfowl_Section = Section(2);
            m.m_Herbevores_Section = Section(3);
            m.m_Predator_Section = Section(4);
            m.m_Help_Fingers = new[] { B.Finger(m.m_Predator_Section.transform) };

            m.m_Fontan_Audio = Make<AudioSource>("Fontan", m.transform);
            m.m_Fontan_Audio.clip = B.Clip("fontan");
            m.m_Fontan_Audio.loop = true;

            // The animals drawn on the map, by game number - 1, three to a section.
            int[] placed = new int[4];
            for (int i = 0; i < AnimalNames.Length; i++)
            {
                Vector2 c = centre[AnimalSection[i] - 1];
                GameObject a = B.Go("OnMap_" + AnimalNames[i], m.transform, c.x - 0.6f + 0.6f * placed[AnimalSection[i] - 1]++, c.y - 0.1f, -0.1f);
                B.Sprite(a);
                AnimalsOnMap.Add(a);
            }

            Visitors();
        }

        /// <summary>The bus and its visitors: always active, outside the screen roots.</summary>
        static void Visitors()
        {
            Visitors_Manager v = B.Root<Visitors_Manager>("Visitors", SceneTr);
            v.b_BackButtonAtStart = false;
            v.b_CoinShopAtStart = false;
            // Each later visitor of a bus walks slower by y: 6 visitors keep 0.3 - 0.03 * 5 > 0.
            v.f_Move_Speed = new Vector2(0.3f, 0.03f);
            v.a_Bus_MoveOn = B.Clip("bus_move_on");
            v.a_Bus_MoveOff = B.Clip("bus_move_off");
            v.a_Visitors_Step = B.Clip("visitors_step");

            // Four loops from the gate, each round one section; the last point of each (at the
            // gate) is its home point, where a visitor sent to the exit leaves.
            Visitors_Nodes nodes = Make<Visitors_Nodes>("Nodes", v.transform);
            nodes.m_BeforeScreenPoints = new Transform[0];
            float[][] loops =
            {
                new[] { 0.2f, -0.05f, 2.5f, -0.05f, 2.5f, -1.15f, 0.2f, -1.15f },
                new[] { -0.2f, -0.05f, -2.5f, -0.05f, -2.5f, -1.15f, -0.2f, -1.15f },
                new[] { 0.2f, 0.05f, 0.2f, 1.1f, 2.5f, 1.1f, 2.5f, 0.05f, 0.35f, 0.05f, 0.35f, -1.15f },
                new[] { -0.2f, 0.05f, -0.2f, 1.1f, -2.5f, 1.1f, -2.5f, 0.05f, -0.35f, 0.05f, -0.35f, -1.15f },
            };
            nodes.m_Nodes = new CVisitorNode[4];
            nodes.m_Home_Points = new Transform[4];
            List<Transform> all = new List<Transform>();
            for (int n = 0; n < 4; n++)
            {
                GameObject node = B.Go("Node_" + (n + 1), nodes.transform);
                Transform[] points = new Transform[loops[n].Length / 2];
                for (int p = 0; p < points.Length; p++)
                    points[p] = B.Go("Node_" + (n + 1) + "_" + p, node.transform, loops[n][2 * p], loops[n][2 * p + 1]).transform;
                Transform first = B.Go("Node_" + (n + 1) + "_Gate", node.transform, n % 2 == 0 ? 0.1f : -0.1f, -1.15f).transform;
                nodes.m_Nodes[n] = new CVisitorNode { _node = node, _first_points = first, _points = points };
                nodes.m_Home_Points[n] = points[points.Length - 1];
                MapSectionPoints[n] = points;
                all.Add(first);
                all.AddRange(points);
            }
            nodes.m_All_Points = all.ToArray();
            v.m_Node_Manager = nodes;

            // The bus drives right to left along the road below the gate.
            map_Bus bus = Make<map_Bus>("Bus", v.transform, 3.1f, -1.38f, -0.2f);
            bus.m_Body = B.Go("Bus_Body", bus.transform);
            B.Sprite(bus.m_Body);
            bus.m_Shaker = bus.m_Body.AddComponent<Local_move>();
            bus.m_Shaker._Ampl = new Vector3(0, 0.01f, 0);
            bus.m_Shaker._Speed = 40;
            bus.gameObject.SetActive(false);
            v.m_Bus = bus;
            v.m_Bus_Point_start = B.Go("Bus_Start", v.transform, 3.1f, -1.38f, -0.2f).transform;
            v.m_Bus_Point_unloads = B.Go("Bus_Stop", v.transform, 0.3f, -1.38f, -0.2f).transform;
            v.m_Bus_Point_end = B.Go("Bus_End", v.transform, -3.1f, -1.38f, -0.2f).transform;

            // The bar in the top progressor: the icon runs from point 2 (bus here) to point 1.
            map_Bus_Progress_Bar bar = Make<map_Bus_Progress_Bar>("BusBar", Ui.m_Bus_Progressor.transform);
            bar.m_Point1 = B.Go("BusBar_Point1", bar.transform, -0.5f, 0).transform;
            bar.m_Point2 = B.Go("BusBar_Point2", bar.transform, 0.5f, 0).transform;
            bar.m_Progressor_Sprite = B.Sprite(B.Go("BusBar_Fill", bar.transform, -0.5f, 0));
            bar.m_Progressor_Sprite.size = new Vector2(1f, 0.08f);
            bar.bar_Bus_Icon = B.Go("BusIcon", bar.transform, 0.5f, 0, -0.1f).transform;
            B.Sprite(bar.bar_Bus_Icon.gameObject);
            v.m_Bus_Progress_Bar = bar;
            v.m_Bus_Icon_Transf = bar.bar_Bus_Icon;

            v.m_Visitors = new map_Visitor[6];
            for (int i = 0; i < v.m_Visitors.Length; i++) v.m_Visitors[i] = Walker("Visitor_" + (i + 1), v.transform, i + 1);
        }

        /// <summary>A walking visitor: its body with back, front and side views, each animated.</summary>
        static map_Visitor Walker(string name, Transform parent, int number)
        {
            map_Visitor p = Make<map_Visitor>(name, parent);
            p.i_visitor_number = number;
            p.m_Move_Points = new Transform[0];
            p.m_Body = B.Go(name + "_Body", p.transform).transform;
            GameObject Side(string side)
            {
                GameObject g = B.Go(name + "_" + side, p.m_Body);
                B.Sprite(g);
                g.AddComponent<Animator>();
                return g;
            }
            p.m_Obj_Back = Side("Back");
            p.m_Obj_Front = Side("Front");
            p.m_Obj_Side = Side("Side");
            p.m_animatorBack = p.m_Obj_Back.GetComponent<Animator>();
            p.m_animatorFront = p.m_Obj_Front.GetComponent<Animator>();
            p.m_animatorSide = p.m_Obj_Side.GetComponent<Animator>();
            p.m_sprites = p.m_Body.GetComponentsInChildren<SpriteRenderer>(true);
            return p;
        }
    }
}
