using UnityEngine;

namespace ZooHost
{
    public static partial class Layout
    {
        /// <summary>The animal screen: a section's three animals.</summary>
        static void Animals()
        {
            Choose_Animal_Manager m = Root<Choose_Animal_Manager>("03_Choose_Animal");
            Sm.m_Choose_Animal = m.gameObject;
            Sm.m_ChooseAnimal_manager = m;
        }
    }
}
