using System.Collections.Generic;
using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>The animals by game number (index n - 1), their section and price.</summary>
        static readonly string[] AnimalNames = { "Cheetah", "Bear", "Lion", "Elephant", "Monkeys", "Rhino", "Frog", "Penguin", "Dolphin", "Turtle", "Snake", "Crocodile" };
        static readonly int[] AnimalSection = { 4, 4, 4, 3, 3, 3, 1, 2, 2, 2, 1, 1 };
        static readonly int[] AnimalCost = { 50, 70, 90, 50, 70, 90, 50, 50, 70, 90, 70, 90 };

        /// <summary>The animal screen: a section's three animals side by side, their needs, the
        /// buy popup and the visitors who walk in from the map.</summary>
        static void Animals()
        {
            Choose_Animal_Manager m = Root<Choose_Animal_Manager>("03_Choose_Animal");
            Sm.m_Choose_Animal = m.gameObject;
            Sm.m_ChooseAnimal_manager = m;
            m.m_Help_Fingers = new[] { B.Finger(B.Go("Animals_Help_Point", m.transform).transform) };
            m.a_Visitors_Step = B.Clip("visitors_step");
            // The buy popup, nearer the camera than the screen's buttons, and a blocker between.
            GameObject blocker = B.Go("Popup_Blocker", m.transform, 0, 0, -1);
            B.Box(blocker, 6, 4);
            Popup_Panel_game p = Make<Popup_Panel_game>("Popup", m.transform, 0, 0.1f, -2);
            B.Sprite(p.gameObject);
            p.m_TimeScale = B.Scaler(p.gameObject, B.Rise(), B.Fall(), 0.3f);
            p.m_TimeScale.b_use_only_at_Close = true;
            p.m_TimeScale.m_GameManager_at_end = m;
            p.m_Blocker = blocker;
            m.m_Buy_Button = B.Button("Popup_Buy", p.transform, -0.45f, -0.6f, null, "BuyAnimal");
            m.m_Buy_Button.m_blockControl = true;
            GameObject coin = B.Go("Popup_Buy_Coin", m.m_Buy_Button.transform, -0.15f, 0);
            B.Sprite(coin);
            m.m_Buy_Button_Scale = B.Scaler(coin, B.Pulse(), B.Pulse());
            p.m_childsButtons = new[] { m.m_Buy_Button, B.Button("Popup_Close", p.transform, 0.75f, 0.65f, p, "DisablePanelWithBlocker") };
            m.m_Price_Text_Mesh = B.Text("Popup_Price", p.transform, 0.3f, -0.6f);
            m.m_Popup_Window = p;
            m.m_Popup_Animals = new GameObject[12];

            List<scr_Animal_Selector>[] groups = { null, new List<scr_Animal_Selector>(), new List<scr_Animal_Selector>(), new List<scr_Animal_Selector>(), new List<scr_Animal_Selector>() };
            for (int n = 1; n <= 12; n++)
            {
                B.Sprite(m.m_Popup_Animals[n - 1] = B.Go("Popup_" + AnimalNames[n - 1], p.transform, 0, 0.25f));
                List<scr_Animal_Selector> group = groups[AnimalSection[n - 1]];
                scr_Animal_Selector s = Animal(m, n, -1.7f + 1.7f * group.Count);
                group.Add(s);
                Selectors.Add(s);
            }
            m.m_Reptiloids = groups[1].ToArray();
            m.m_Waterfowl = groups[2].ToArray();
            m.m_Herbevores = groups[3].ToArray();
            m.m_Predator = groups[4].ToArray();

            m.m_Node_Point_Reptiloids = MapSectionPoints[0];
            m.m_Node_Point_Waterfowl = MapSectionPoints[1];
            m.m_Node_Point_Herbevores = MapSectionPoints[2];
            m.m_Node_Point_Predators = MapSectionPoints[3];

            // The walkway at the bottom: visitors enter from either side and leave at its far end.
            Transform Point(string name, float x) { return B.Go(name, m.transform, x, -1.35f).transform; }
            float[] xs = { -2.2f, -0.8f, 0.8f, 2.2f, 3.2f };
            m.m_FirstPoint_1 = Point("Walk_Left", -3.2f);
            m.m_FirstPoint_2 = Point("Walk_Right", 3.2f);
            m.m_MovePoints_1 = new Transform[xs.Length];
            m.m_MovePoints_2 = new Transform[xs.Length];
            for (int i = 0; i < xs.Length; i++)
            {
                m.m_MovePoints_1[i] = Point("Walk_1_" + i, xs[i]);
                m.m_MovePoints_2[i] = Point("Walk_2_" + i, -xs[i]);
            }

            // One guest for each visitor of the map, with its number: it walks in when that visitor
            // stands at the section's points.
            List<map_Visitor> guests = new List<map_Visitor>();
            foreach (map_Visitor v in Resources.FindObjectsOfTypeAll<map_Visitor>())
            {
                map_Visitor g = Walker("Guest_" + v.i_visitor_number, m.transform, v.i_visitor_number);
                g.m_Volier = m;
                g.f_Move_Speed = 0.4f;
                // Off: the map's home points are not on this walkway, so one sent to the exit
                // walks off its end instead of pacing for a home point it never meets.
                g.b_CheckGotoNode = false;
                guests.Add(g);
            }
            m.m_Visitors = guests.ToArray();
        }

        /// <summary>One animal: its body, Play above it, the price and Buy below it while not
        /// owned, the three need bars once owned.</summary>
        static scr_Animal_Selector Animal(Choose_Animal_Manager m, int n, float x)
        {
            string name = AnimalNames[n - 1];
            scr_Animal_Selector s = Make<scr_Animal_Selector>(name, m.transform, x, 0.05f);
            s.m_ChooseAnimalManager = m;
            s.i_Game_Number = n;
            s.i_AnimalCost = AnimalCost[n - 1];
            s.m_Type = (EAnimal_Type)(4 - AnimalSection[n - 1]);
            s.col_Purchased = Color.white;
            s.col_Locked = new Color(0.5f, 0.5f, 0.5f, 1);

            GameObject body = B.Go(name + "_Body", s.transform, 0, 0.25f);
            s.m_Animal_Body = body.transform;
            s.m_AnimalSprites = new[] { B.Sprite(body) };
            s.m_Animator = body.AddComponent<Animator>();
            s.m_Locker = B.Go(name + "_Locker", s.transform, 0, 0.25f, -0.1f);
            B.Sprite(s.m_Locker);

            s.m_Button_Play = B.Button("Play_" + n, s.transform, 0, 0.8f, s, "PlayGame");
            s.m_Button_Play.m_blockControl = true;
            s.m_Button_Play.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.35f, 0.2f);

            s.m_Price_panel = B.Go(name + "_Price_Panel", s.transform, 0, -0.35f);
            B.Sprite(s.m_Price_panel);
            s.m_Button_Buy = B.Button("Buy_" + n, s.m_Price_panel.transform, 0, 0, s, "BuyButton");
            s.m_Button_Buy.m_blockControl = true;
            s.m_Button_Buy.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.3f, 0.2f);
            s.m_Animal_Text_Price = B.Text("Price_" + n, s.m_Price_panel.transform, 0.1f, 0);

            s.m_Need_Food = Need(s, "Food_" + n, ENeeds_Type._food, -0.45f, out s.m_Food_Blinker, out s.m_Food_Shaker);
            s.m_Need_Clear = Need(s, "Clean_" + n, ENeeds_Type._cleaning, 0, out s.m_Clear_Blinker, out s.m_Clear_Shaker);
            s.m_Need_Remont = Need(s, "Repair_" + n, ENeeds_Type._remont, 0.45f, out s.m_Remont_Blinker, out s.m_Remont_Shaker);
            return s;
        }

        /// <summary>A need bar: its frame (which blinks and shakes when the need is low), the fill
        /// that sinks as the need falls, and the one-coin refill button under it.</summary>
        static scr_Need_Bar Need(scr_Animal_Selector s, string button, ENeeds_Type type, float x, out SinColorBlinkers blinker, out Obj_Shaker shaker)
        {
            scr_Need_Bar b = Make<scr_Need_Bar>(button + "_Bar", s.transform, x, -0.55f);
            b.m_Animal_Script = s;
            b.m_Type = type;
            b.c_Color_Full = Color.green;
            b.c_Color_Empty = Color.red;
            SpriteRenderer frame = B.Sprite(b.gameObject);
            GameObject fill = B.Go(button + "_Fill", b.transform, 0, -0.005f, 0.01f);
            b.m_backRender = B.Sprite(fill);
            b.m_backTransf = fill.transform;
            GameObject icon = B.Go(button + "_Icon", b.transform, 0, 0.1f, -0.01f);
            B.Sprite(icon);
            b.m_TimeScale = B.Scaler(icon, B.Pulse(), B.Pulse());
            b.m_Button = B.Button(button, b.transform, 0, -0.3f, b, "Buy");
            b.m_Button.m_blockControl = true;
            b.m_Button.GetComponent<BoxCollider>().size = new Vector3(0.36f, 0.3f, 0.2f);
            b.m_Text_Price = B.Text(button + "_Price", b.m_Button.transform, 0.12f, 0);

            blinker = b.gameObject.AddComponent<SinColorBlinkers>();
            blinker.m_render = new[] { frame };
            blinker.m_Color1 = Color.white;
            blinker.m_Color2 = Color.red;
            blinker.f_ColorSpeed = 360;
            blinker.i_disableBlinkCounter = 2;
            shaker = b.gameObject.AddComponent<Obj_Shaker>();
            shaker.b_Local = true;
            shaker.m_Offset = new Vector3(0.03f, 0.02f, 0);
            shaker.i_TargetShakeCounter = 2;
            return b;
        }
    }
}
