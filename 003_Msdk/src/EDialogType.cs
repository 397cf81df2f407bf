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
    TipDialog,

    // The kinds of the native core's battle dialogs (SDialogData.dialog_type_), which FieldSys reads
    // under this name: numbered apart from the popups above, in the order FieldSys handles them.
    EDT_SELECT = 100,
    EDT_TEXT,
    EDT_GUIDE,
    EDT_OPERA,
    EDT_TWO,
    EDT_ANIMATION,
    EDT_HEROSPEAKE,
    EDT_OPERA_CLICK_SPEAK,
    EDT_RESTRAINT,
    EDT_FIELD_DANGER,
    EDT_FIELD_ADDWARN,
    EDT_ADDENV,
}
