/// <summary>
/// Values are implicit from Close = 0.
/// </summary>
public enum theSysBtnType
{
    Close = 0,
    Refresh,
    Select,
    GetReward,
    SureSelect,

    // The names the screen's reward slots report: a tomorrow slot selects its reward, today's slot
    // takes it.
    Normal = Select,
    HeroReward = GetReward,
}
