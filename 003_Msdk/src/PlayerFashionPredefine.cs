/*
 * Static lookup tables, most of them keyed by the int value of PlayerFashionType, so callers pick
 * the Clothes or Wing variant of a text, sprite name, command string or enum mapping with one
 * lookup. FashionUpgradeTips is keyed by upgrade type, and the two Limit tables are keyed by
 * reward type. MoneySpriteDic is keyed by plain numbers. A readonly field only fixes the
 * dictionary reference; its entries can still be changed, and the fields without readonly can also
 * be replaced outright.
 */
using static GameClient;
using System.Collections.Generic;

public class PlayerFashionPredefine
{
    /// <summary>
    /// Heading text per type. For a type with no entry, the indexer throws KeyNotFoundException and
    /// TryGetValue returns false; this holds for every table here.
    /// </summary>
    public static readonly Dictionary<int, string> AllPropertyTitle = new Dictionary<int, string>()
    {
        {(int)PlayerFashionType.Clothes,"时装属性"},
        {(int)PlayerFashionType.Wing,"羽翼属性"},
    };

    /// <summary>
    /// Label text for the show-fashion toggle, one per type.
    /// </summary>
    public static readonly Dictionary<int, string> ShowFashionText = new Dictionary<int, string>()
    {
        {(int)PlayerFashionType.Clothes,"隐藏时装"},
        {(int)PlayerFashionType.Wing,"隐藏羽翼"},
    };

    public static readonly Dictionary<int, string> SelectFuseFashionTips = new Dictionary<int, string>()
    {
        { (int)PlayerFashionType.Clothes,"请选择品质相同的时装进行合成"},
        { (int)PlayerFashionType.Wing,"请选择品质相同的羽翼进行合成"},
    };

    /// <summary>
    /// Format strings with three placeholders, filled in order by string.Format; passing fewer than
    /// three arguments throws FormatException.
    /// </summary>
    public static Dictionary<int, string> BatchFashionTips = new Dictionary<int, string>()
    {
        { (int)PlayerFashionType.Clothes,"本次合成共使用时装{0}个，成功{1}次，失败{2}次"},
        { (int)PlayerFashionType.Wing,"本次合成共使用羽翼{0}个，成功{1}次，失败{2}次"},
    };

    public static Dictionary<int, string> RefineFashionTips = new Dictionary<int, string>()
    {
        { (int)PlayerFashionType.Clothes,"绿品质时装无法精炼，请通过合成获得更高品质的时装！"},
        { (int)PlayerFashionType.Wing,"绿品质羽翼无法精炼，请通过合成获得更高品质的羽翼！"},
    };

    /// <summary>
    /// Sprite names, not text. PlayerFashionShopPanel.Refresh reads these with TryGetValue and
    /// leaves the title sprite unchanged for a type with no entry.
    /// </summary>
    public static readonly Dictionary<int, string> ShopTitle = new Dictionary<int, string>()
    {
        {(int)PlayerFashionType.Clothes,"top_shizhuangshangcheng"},
        {(int)PlayerFashionType.Wing,"top_yuyishangcheng"},
    };

    /// <summary>
    /// Maps an int type code back to the enum, so a single TryGetValue both checks and converts it;
    /// codes other than Clothes and Wing have no entry.
    /// </summary>
    public static readonly Dictionary<int, PlayerFashionType> PlayerSubTypeToFashionTypes = new Dictionary<int, PlayerFashionType>()
    {
        {(int)PlayerFashionType.Clothes,PlayerFashionType.Clothes },
        {(int)PlayerFashionType.Wing,PlayerFashionType.Wing },
    };
    public static readonly Dictionary<int, string> PlayerFashionBatchIcon = new Dictionary<int, string>()
    {
        {(int)PlayerFashionType.Clothes,"Fashion_all_" },
        {(int)PlayerFashionType.Wing,"Wing_all_" },
    };
    public static readonly Dictionary<int, string> BuyFashionDic = new Dictionary<int, string>()
    {
        {(int)PlayerFashionType.Clothes,"buyFashion" },
        {(int)PlayerFashionType.Wing,"buyWings" },
    };
    public static Dictionary<int, string> SellFashionDic = new Dictionary<int, string>()
    {
        {(int)PlayerFashionType.Clothes,"sellFashion" },
        {(int)PlayerFashionType.Wing,"sellWings" },
    };
    public static readonly Dictionary<int, string> ComposeFashionDic = new Dictionary<int, string>()
    {
        {(int)PlayerFashionType.Clothes,"FuseFashion" },
        {(int)PlayerFashionType.Wing,"FuseWings" },
    };
    public static readonly Dictionary<int, string> BatchFashionDic = new Dictionary<int, string>()
    {
        {(int)PlayerFashionType.Clothes,"FuseFashionArray" },
        {(int)PlayerFashionType.Wing,"FuseWingsArray" },
    };
    public static readonly Dictionary<int, string> EquipFashionDic = new Dictionary<int, string>()
    {
        {(int)PlayerFashionType.Clothes,"equipFashion" },
        {(int)PlayerFashionType.Wing,"equipWings" },
    };
    /// <summary>
    /// The Clothes and Wing command names do not always follow one pattern (unEquipFashion against
    /// removeEquipWings), so they must be looked up rather than built from the type name.
    /// </summary>
    public static readonly Dictionary<int, string> UnEquipFashionDic = new Dictionary<int, string>()
    {
        {(int)PlayerFashionType.Clothes,"unEquipFashion" },
        {(int)PlayerFashionType.Wing,"removeEquipWings" },
    };
    public static Dictionary<int, string> RefineFashion = new Dictionary<int, string>()
    {
        {(int)PlayerFashionType.Clothes,"refineFashion" },
        {(int)PlayerFashionType.Wing,"refineWings" },
    };
    public static Dictionary<int, string> BaptizeFashion = new Dictionary<int, string>()
    {
        {(int)PlayerFashionType.Clothes,"baptizeFashion" },
        {(int)PlayerFashionType.Wing,"baptizeWings" },
    };

    /// <summary>
    /// Keyed by the plain numbers 1 and 2 rather than by a fashion type, so any other key finds no
    /// sprite.
    /// </summary>
    public static Dictionary<int, string> MoneySpriteDic = new Dictionary<int, string>()
    {
        { 1,"diamond" },{ 2,"fashionable" },
    };
    /// <summary>
    /// Converts a fashion type to the reward type used for the same item kind.
    /// </summary>
    public static Dictionary<int, ERewardType> FashionTypeToRewardTypes = new Dictionary<int, ERewardType>()
    {
        {(int)PlayerFashionType.Clothes,ERewardType.ERewardType_Fashion},
        {(int)PlayerFashionType.Wing,ERewardType.ERewardType_Wings},
    };

    /// <summary>
    /// Converts a fashion type to its appearance type.
    /// </summary>
    public static Dictionary<int, EAppearaceType> FashionTypeToAppearaceTypes = new Dictionary<int, EAppearaceType>()
    {
        {(int)PlayerFashionType.Clothes,EAppearaceType.EAppearaceType_Clothes},
        {(int)PlayerFashionType.Wing,EAppearaceType.EAppearaceType_Wings},
    };
    /// <summary>
    /// Keyed by FashionUpgradeType, with one entry for each of its three members used here.
    /// </summary>
    public static Dictionary<int, string> FashionUpgradeTips = new Dictionary<int, string>()
    {
        {(int)FashionUpgradeType.Strengthen,"appearance_Strengthen" },
        {(int)FashionUpgradeType.Baptize,"appearance_Baptize" },
        {(int)FashionUpgradeType.Refine,"appearance_Refine" },
    };

    public static Dictionary<int, string> DragFashionCmd = new Dictionary<int, string>()
    {
        {(int)PlayerFashionType.Clothes,"dragFashion" },
        {(int)PlayerFashionType.Wing,"dragWing" },
    };

    /// <summary>
    /// Goes the other way: keyed by reward type and giving the upgrade type. Only the Forge and
    /// Resonance reward types appear, so Baptize has no entry.
    /// </summary>
    public static Dictionary<int, FashionUpgradeType> LimitTypeFashion = new Dictionary<int, FashionUpgradeType>
    {
        {(int)ERewardType.ERewardType_Fashion_Forge,FashionUpgradeType.Strengthen},
        {(int)ERewardType.ERewardType_Fashion_Resonance,FashionUpgradeType.Refine},
    };

    /// <summary>
    /// Wing counterpart of LimitTypeFashion, with the same two upgrade types.
    /// </summary>
    public static Dictionary<int, FashionUpgradeType> LimitTypeWing = new Dictionary<int, FashionUpgradeType>
    {
        {(int)ERewardType.ERewardType_Wing_Forge,FashionUpgradeType.Strengthen},
        {(int)ERewardType.ERewardType_Wing_Resonance,FashionUpgradeType.Refine},
    };
}
