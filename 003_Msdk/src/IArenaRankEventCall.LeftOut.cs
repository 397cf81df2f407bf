/// <summary>
/// Callback set for returning to main, claiming single or all rewards, and opening reward or player
/// views.
/// </summary>
public interface IArenaRankEventCall
{
    void BackToMain();

    void ReceiveAllRewardConfirm();

    void ReceiveReward(int id, ArenaRewardReceiveState state);

    void ReceiveDailyReward(int id, ArenaRewardReceiveState state);

    void ReceiveAllDailyReward();

    void ShowDailyReward();

    void ShowReward();

    void ShowPlayerInfo(int index);
}
