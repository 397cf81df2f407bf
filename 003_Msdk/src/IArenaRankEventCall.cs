/*
 * Defines the callbacks that the arena-rank panels use to send back clicks on battle records,
 * attack and worship buttons, reward claims, panel switching and slider changes.
 */
using ProtoObject;
using UnityEngine;

public interface IArenaRankEventCall
{
    void OnReplayBtn(long id);
    void OnRevengeBtn(long id);
    void OnRecordInfoBtn(long id);
    /// <summary>
    /// The reward panels pass the clicked row's reward Id and its current receive state.
    /// </summary>
    void ReceiveReward(int guid, ArenaRewardReceiveState state);
    void BackToMain();
    void ReceiveAllDailyReward();
    void ReceiveDailyReward(int guid, ArenaRewardReceiveState state);
    void OnShowDefensiveFormation(long playerDBId);
    void OnShowBattleRecord();
    void OnShowRankReward();
    void OnShowDailyReward();
    void OnRefreshRankList();
    void OnBackBtn();
    void OnAttack(long id);
    void OnWarship(long id);
    void OnToRankList();
    void OnOneKeyWarship();
    void OnResetAttack();
    void OnBuyAttackCount();
    void OnSliderValueChange(float value);
}
