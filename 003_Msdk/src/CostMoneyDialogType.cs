/// <summary>
/// The cost dialog's texts, keyed by the number of the CostMoneyType that CostMoneyDialog.Refresh
/// is given, so each value stands at the cost it words: dyeing, baptize, refine, mop-up, rank-up
/// and rename.
/// </summary>
public enum CostMoneyDialogType
{
    CostMoneyDialog_DrawCard = CostMoneyType.Coloring,
    CostMoneyDialog_HeroReform = CostMoneyType.Baptize,
    CostMoneyDialog_HeroRefine = CostMoneyType.Refine,
    CostMoneyDialog_Mopup = CostMoneyType.CleanOut,
    CostMoneyDialog_JobLevelUp = CostMoneyType.RankUp,
    CostMoneyDialog_UsePlayName = CostMoneyType.Rename,
}
