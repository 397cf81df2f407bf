/// <summary>
/// Button kinds numbered 0–4, from Single to ShowReward.
/// </summary>
public enum TimeGodBtnType
{
    Single = 0,
    More,
    GetReward,
    Next,
    ShowReward,
}
