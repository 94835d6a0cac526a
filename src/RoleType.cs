public enum RoleType
{ 
    /// <summary>
    /// None is 0, the default for an unset RoleType field.
    /// </summary>
    None,
    Player,//玩家
    Pear,//梨
    DragonFruit,//火龙果
    Watermelon,//西瓜
    PineApple,//菠萝
    Coco,//椰子
    Tomato,//西红柿
    Cherry,//樱桃
    SplitCherry,//裂开樱桃
    Banana,//香蕉
}
