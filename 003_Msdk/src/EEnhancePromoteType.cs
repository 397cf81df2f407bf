/// <summary>
/// Eight promotion kinds numbered 1 to 8, so a default zero matches no member; the rune,
/// fashion-fuse and wing-fuse entries follow in blocks.
/// </summary>
public enum EEnhancePromoteType
{
    EEnhancePromoteType_RuneStrengthen = 1,         //符文强化
    EEnhancePromoteType_RuneNewMerge,              //符文合成
    EEnhancePromoteType_FashionFuse,               //时装融合
    EEnhancePromoteType_FashionFuseAttr,          //时装融合属性
    EEnhancePromoteType_FashionFuseEffect,        //时装融合寒效果
    EEnhancePromoteType_WingFuse ,              //翅膀融合
    EEnhancePromoteType_WingFuseAttr ,             //翅膀融合属性
    EEnhancePromoteType_WingFuseEffect ,           //翅膀融合效果
}
