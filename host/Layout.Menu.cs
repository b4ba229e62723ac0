/*
 * Builds the start screen under its own root and registers it with Sm as the main menu. It sets
 * five pop-up animals 0.8 apart, from x -1.6 to 1.6. Each animal hangs from a hidden parent and is
 * also given a visible one, with a scaler that disables itself at the end. The four shared UI
 * buttons are then bound to the menu manager's methods by name.
 */
using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>The main menu: five animals that pop up, and Play/Exit/Score/Site.</summary>
        static void Menu()
        {
            Start_Menu_Manager m = Root<Start_Menu_Manager>("01_Start_Screen");
            m.b_BackButtonAtStart = false;
            m.b_CoinShopAtStart = false;
            m.m_SinRotateObj = new SinRotate[0];
            m.m_SinRotate_Palm = new SinRotate[0];
            Sm.m_MainMenu = m.gameObject;
            Sm.m_MainMenu_manager = m;

            Monkey_Button Animal(string name, float x)
            {
                // Both parents sit at the same point (x, 0.2), so the animal starts under the
                // hidden one already in its place.
                Transform on = B.Go(name + "_Place", m.transform, x, 0.2f).transform;
                Transform off = B.Go(name + "_Hidden", m.transform, x, 0.2f).transform;
                Monkey_Button b = Make<Monkey_Button>(name, off);
                b.m_Button_parent = on;
                b.m_NonButton_parent = off;
                b.m_Monkey = B.Go(name + "_Body", b.transform);
                B.Sprite(b.m_Monkey);
                b.m_Scaler = B.Scaler(b.m_Monkey, B.Curve(0, 0, 0.7f, 1.1f, 1, 1), B.Curve(0, 1, 0.3f, 1.1f, 1, 0), 0.3f);
                b.m_Scaler.m_AutoDisable = true;
                b.m_Scaler.m_GameObj_at_end = b;
                return b;
            }
            m.m_Monkey = Animal("Menu_Monkey", -1.6f);
            m.m_Elephant = Animal("Menu_Elephant", -0.8f);
            m.m_Lion = Animal("Menu_Lion", 0);
            m.m_Frog = Animal("Menu_Frog", 0.8f);
            m.m_Snake = Animal("Menu_Snake", 1.6f);

            B.Button(Ui.but_Play.gameObject, m, "PlayGame");
            B.Button(Ui.but_Exit.gameObject, m, "ExitGame");
            B.Button(Ui.but_Score.gameObject, m, "DradetecRate");
            B.Button(Ui.but_Site.gameObject, m, "DradetecSite");
        }
    }
}
