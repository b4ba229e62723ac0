/*
 * Builds the results panel root beside the screen roots. The panel starts at the off point (y
 * 1.85), and a mover carries it to the on point (y 0.1), both at z -4. Its two buttons both call
 * DisablePanel, with 0 for exit and 1 for replay. The manager's texts and icons are children of
 * the panel, so they move with it.
 */
using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>The results panel that falls down at the end of a game.</summary>
        static void FinalPanel()
        {
            Final_Panel_Manger f = B.Root<Final_Panel_Manger>("FinalPanel", SceneTr);
            f.b_BackButtonAtStart = false;
            f.b_CoinShopAtStart = false;
            f.m_point_On = B.Go("Panel_On", f.transform, 0, 0.1f, -4).transform;
            f.m_point_Off = B.Go("Panel_Off", f.transform, 0, 1.85f, -4).transform;
            FallDown_Panel_game p = Make<FallDown_Panel_game>("Panel", f.transform, 0, 1.85f, -4);
            B.Sprite(p.gameObject);
            MovePointToPoint mover = p.gameObject.AddComponent<MovePointToPoint>();
            mover.m_Point1 = f.m_point_Off;
            mover.m_Point2 = f.m_point_On;
            mover.m_script_at_end = p;
            // The Y curve goes from 0 up to 1 at half time and back to 0, while the X curve stays
            // at 0 throughout.
            mover.m_CurveY = B.Curve(0, 0, 0.5f, 1, 1, 0);
            mover.m_CurveX = B.Curve(0, 0, 1, 0);
            p.m_Mover = mover;
            p.m_Game_Manager = f;
            p.m_childsButtons = new[]
            {
                B.Button("Panel_Exit", p.transform, -0.5f, -0.5f, p, "DisablePanel", true, 0),
                B.Button("Panel_Replay", p.transform, 0.5f, -0.5f, p, "DisablePanel", true, 1),
            };
            f.txt_Coins_Counter = B.Text("Panel_Coins", p.transform, -0.4f, 0.2f);
            f.m_Distance_sprite = B.Go("Panel_Distance_Icon", p.transform, 0.2f, 0.2f);
            f.m_Distance_Render = B.Sprite(f.m_Distance_sprite);
            f.txt_Distance_Counter = B.Text("Panel_Value", p.transform, 0.5f, 0.2f);
            f.m_Timer_sprite = B.Go("Panel_Timer_Icon", p.transform, 0.2f, 0);
            f.txt_Timer_Counter = B.Text("Panel_Time", p.transform, 0.5f, 0);
            f.m_Distance_Sprites = new Sprite[5];
            // Five new empty sprites, named by index, fill the distance icon slots.
            for (int i = 0; i < 5; i++) f.m_Distance_Sprites[i] = new Sprite { name = "distance_sprite_" + i };
            GameObject record = B.Go("Panel_NewRecord", p.transform, 0, 0.5f);
            B.Sprite(record);
            f.m_NewRecordScale = B.Scaler(record, B.Pulse(), B.Pulse());
            f.m_FallDown_Panel = p;
        }
    }
}
