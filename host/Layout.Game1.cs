using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>Game 1, the cheetah.</summary>
        static void Game1()
        {
            PlainGame(1, "m_Game_1_Bear", "m_Game_1_manager");
        }
    }
}
