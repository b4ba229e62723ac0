/*
 * Declares the game's enumerations for animations, animal types, finger gestures, fruits,
 * obstacles, levels, music, needs, props, sounds and targets. Each is marked Serializable and uses
 * default numbering from zero, so stored or serialized integer values depend on member order, and
 * inserting or reordering members changes them.
 */
using System;

[Serializable]
public enum EAnim
{
    none,
    anim_Rotation,
    anim_Idle,
    anim_Run,
    anim_Jump,
    anim_Hitted
}

[Serializable]
public enum EAnimal_Type
{
    _predator,
    _herbevore,
    waterfowl,
    _reptiloid
}

[Serializable]
public enum EFinger
{
    none,
    Touch,
    Slide,
    Figure
}

[Serializable]
public enum EFruit
{
    banan,
    cocos,
    ananas
}

[Serializable]
public enum EG7Obstacle
{
    leaf_solid,
    leaf_dotted,
    newspapper,
    /// <summary>
    /// Unlike the none members of EAnim, EFinger and ETarget, which come first with value 0, this
    /// none is last, so it equals 3 and is not the default value.
    /// </summary>
    none
}

[Serializable]
public enum ELevel
{
    level0,
    level1,
    level2,
    level3,
    level4
}

[Serializable]
public enum EMusic
{
    none,
    mainMenu,
    choose,
    game1,
    game2,
    game3,
    game4,
    game5,
    game6,
    game7,
    game8,
    game9,
    game10,
    game11,
    game12
}

[Serializable]
public enum ENeeds_Type
{
    _food,
    _cleaning,
    _remont
}

[Serializable]
public enum EProps
{
    bush,
    guard
}

[Serializable]
public enum ESound
{
    s_None,
    s_FingerHelp,
    s_Collision,
    s_SideButton_On,
    s_SideButton_Off,
    Panel_On_Screen,
    Panel_Off_Screen,
    s_Coin_Pay,
    s_Coin_Bar,
    s_Coin_Buy,
    s_Coin_Game,
    s_HelpMakeChoice,
    s_Animal_HideOnOff,
    s_GameOver,
    s_Magic_1,
    s_Dust_Cloud_1,
    s_Dust_Cloud_2,
    s_Dust_Cloud_3
}

[Serializable]
public enum ETarget
{
    none,
    /// <summary>
    /// With none at 0, t1 through t6 take the values 1 to 6.
    /// </summary>
    t1,
    t2,
    t3,
    t4,
    t5,
    t6
}

[Serializable]
public enum ETargetSide
{
    left,
    right,
    center,
    up,
    down
}

[Serializable]
public enum E11Obstacle
{
    food,
    obstacle,
    bush
}
