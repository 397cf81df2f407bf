/// <summary>
/// Chooses which player level is shown beside a pack item; the numeric values are stored in data,
/// so existing numbers must stay stable.
/// </summary>
public enum ERegressPackItemType
{
    None = 0,                      //默认，不需要任何显示
    Level = 1,                     //显示角色等级
    JewelLevel = 2,                //显示翅膀异兽天赋等
    EnchantLevel = 3,              //显示装备附魔等级
    VipLevel = 4,                  //显示VIP等级
    ShenqiLevel = 5,               //显示神器等级
    LegacyLevel = 6,               //显示天赋等级
    EnchantAddLevel = 7,           //显示装备强化等级
    EnhanceForge = 8,              //显示装备锻造等级
    GodWeapon = 9,                 //显示神像天赋等级
    LegendEquip = 10,              //显示传奇装备等级
    WingLevel = 11,                //显示天使之翼等级
    EnchantAdd = 12,               //显示高级强化等级
    RoleGem = 13,                  //展示角色宝石等级
    MountLevel = 14,               // 坐骑
}
