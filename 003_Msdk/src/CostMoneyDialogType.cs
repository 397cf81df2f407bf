/// <summary>
/// The texts of the cost confirmation (CostMoneyDialog), keyed in the order of CostMoneyType, which
/// the dialog's callers hand in: colouring, baptize, refine, mop-up, rank-up, rename.
/// </summary>
public enum CostMoneyDialogType
{
    CostMoneyDialog_DrawCard,
    CostMoneyDialog_HeroReform,
    CostMoneyDialog_HeroRefine,
    CostMoneyDialog_Mopup,
    CostMoneyDialog_JobLevelUp,
    CostMoneyDialog_UsePlayName,
}
