using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>The map of the four sections.</summary>
        static void Map()
        {
            Map_Choose_Manager m = Root<Map_Choose_Manager>("02_Choose_Section");
            Sm.m_Choose_Section = m.gameObject;
            Sm.m_ChooseSelect_manager = m;
        }
    }
}
