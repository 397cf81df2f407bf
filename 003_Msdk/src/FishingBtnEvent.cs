/// <summary>
/// Eleven fishing button events numbered 0 to 10, with fising first.
/// </summary>
public enum FishingBtnEvent
{
    fising,
    reset,
    start,
    back,
    getmaxRod,
    addVigor,
    friend,
    isSelectMax,
    closeDialog,
    addCoin,
    addmoney
}
