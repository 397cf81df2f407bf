/// <summary>
/// Popup dialog kinds.
/// </summary>
public enum EDialogType
{
    ItemGetPathDialog, //物品获取弹框
    EquipSynthesisDialog, //装备合成
    SaleItemDialog, //装备出售
    BuyItemDialog, //买东西
    CompositeItemDialog, //物品合成
    TextDialog, //文字提示弹框
    ForceRestriantDialog, //战力不足弹框
    TipDialog
}
