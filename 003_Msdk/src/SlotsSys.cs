/*
 * Runs the slots screen as a sub-system. Entering shows the UI, restores a pending result, and
 * computes the remaining play and reset counts and the diamond cost of a reset. Two server
 * messages drive it: a spin result stores its count, shown as isEnter, DCCount and IntArray, and a
 * claim clears them. Re-entering while a result is unclaimed redisplays it with the animation
 * skipped. Exiting destroys the UI, and the static red-dot check works without an instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Protocol;
using Utils;
using static GameClient;
using ProtoTable;

public class SlotsSys : SubSysBase
{
    private SlotsSysUI slotsUI = null;

    public SSlotResult SlotResult = null;

    /// <summary>
    /// Count from the last spin result; 6 turns on the special effect, and a claim resets it to 0.
    /// </summary>
    private int DCCount = 0;
    /// <summary>
    /// Roll values from RandomArray for the last result, reused on re-entry to restore the reels.
    /// </summary>
    private int[] IntArray = null;

    /// <summary>
    /// True from a spin result until its reward is claimed.
    /// </summary>
    private bool isEnter = false;

    public SlotsSys():base(ESubSys.Slots)
    {
    }

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        if (slotsUI == null)
            slotsUI = new SlotsSysUI();
        slotsUI.Show();

        // Restores the pending result only when getSlotReward returns a list for the stored count.
        if (isEnter)
        {
            List<PlayerReward> rList = getSlotReward(DCCount);
            if (rList != null)
            {
                slotsUI.rewards = rList;
                slotsUI.SetRewardLst();
                slotsUI.isShowFux = DCCount == 6;
                slotsUI.ChangeSpeed(IntArray);
                slotsUI.SkipAni();
                slotsUI.IsClickEnter(false);
            }
        }

        //设置剩余抽取次数
        int playNum = 0;
        int resetNum = 0;
        game_client_.getSlotNum(ref playNum, ref resetNum);

        int playMaxNum = 0;
        int resetMaxNum = 0;

        int lev = (int)game_client_.family_active_.GetBuildLev(SFamily_Active.Family_Build_Def.Build_CDragonTemple);
        game_client_.getSlotMaxNum(lev, ref playMaxNum, ref resetMaxNum);

        // Clamped at zero, so a max of 5 with 7 used gives 0 left.
        int leftPlayNum = playMaxNum - playNum > 0 ? playMaxNum - playNum : 0;
        int leftResetNum = resetMaxNum - resetNum > 0 ? resetMaxNum - resetNum : 0; 
        byte b = (byte)MoenySystemType.MST_DIAMOND;
        // The reset price is looked up by how many resets exceed the max; for example, 3 used of a
        // max of 2 passes 1. b selects diamonds as the currency.
        int resetNeedNum = game_client_.getPlayerBuyCurrencyCost((byte)EPlayerBuyType.EPlayerBuyType_SlotReset, resetNum - resetMaxNum, 0, ref b);
        // Halves the cost with integer division, so 25 becomes 12, while the backflow event is
        // open, its reset total is under the max plus the half-price allowance, and the player has
        // been away long enough.
        if(game_client_.backflow_info.is_open != 0
            && game_client_.backflow_info.slotResetTotal < resetMaxNum + game_client_.backflow_info.slotHalfPriceNum
            && game_client_.backflow_info.logout_days_ >= game_client_.backflow_info.level2Days)
        {
            resetNeedNum /= 2;
        }
        slotsUI.SetLeftNum(leftPlayNum, leftResetNum, resetNeedNum);

        // Paired with LeaveCheckSys in ExitSys.
        EldaRaCore.EnterCheckSys(ELimitSystemType.ELimitSysdt_TurnPrize);
    }
    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);
        if (slotsUI != null && slotsUI.gameObject != null)
        {
            slotsUI.UpdateSysUI();
        }
    }
    public override void ExitSys()
    {
        base.ExitSys();
        EldaRaCore.LeaveCheckSys(ELimitSystemType.ELimitSysdt_TurnPrize);
        if (slotsUI != null && slotsUI.gameObject != null)
        {
            slotsUI.OnDestroy();
            slotsUI = null;
        }
    }

    #region MsgHandle
    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        this.m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>();
        // Parameters are cast by position: count, left plays, left resets and the reward list.
        this.m_msgHandlerDic.Add("handleSlotResultCmd", new ServerMsgHandlerDelegate((serverData) => { HandleSlotsResultStatus((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (int)serverData.m_paraList[2], (List<PlayerReward>)serverData.m_paraList[3]); }));
        this.m_msgHandlerDic.Add("handleRewardSlotCmd", new ServerMsgHandlerDelegate((serverData) => { HandleRewardSlotStatus((int)serverData.m_paraList[0]); }));
    }

    /// <summary>
    /// isHaveDC is set when the count rose. With the animation on, the reels are sped toward the
    /// result; otherwise the result is applied at once. The left counts shown come from the server,
    /// while the reset cost is recomputed here.
    /// </summary>
    private void HandleSlotsResultStatus(int num, int left_play_num, int left_reset_num, List<PlayerReward> list)
    {
        isEnter = true;
        slotsUI.isHaveDC = (num > DCCount);
        slotsUI.isShowFux = (num == 6);
        DCCount = num;

        slotsUI.rewards = list;
        if (slotsUI.IsPlayAni)
        {
            slotsUI.isStart = true;
            IntArray = slotsUI.RandomArray(num);
            slotsUI.ChangeSpeed(IntArray);
        }
        else
        {
            IntArray = slotsUI.RandomArray(num);
            slotsUI.ChangeSpeed(IntArray);
            slotsUI.SkipAni();
            slotsUI.PlayerLove();
            slotsUI.SetRewardLst();
        }

        //设置剩余抽取次数
        int playNum = 0;
        int resetNum = 0;
        game_client_.getSlotNum(ref playNum, ref resetNum);

        int playMaxNum = 0;
        int resetMaxNum = 0;

        int lev = (int)game_client_.family_active_.GetBuildLev(SFamily_Active.Family_Build_Def.Build_CDragonTemple);
        game_client_.getSlotMaxNum(lev, ref playMaxNum, ref resetMaxNum);

        byte b = (byte)MoenySystemType.MST_DIAMOND;
        int resetNeedNum = game_client_.getPlayerBuyCurrencyCost((byte)EPlayerBuyType.EPlayerBuyType_SlotReset, resetNum - resetMaxNum, 0, ref b);
        if (game_client_.backflow_info.is_open != 0
            && game_client_.backflow_info.slotResetTotal < resetMaxNum + game_client_.backflow_info.slotHalfPriceNum
            && game_client_.backflow_info.logout_days_ >= game_client_.backflow_info.level2Days)
        {
            resetNeedNum /= 2;
        }
        slotsUI.SetLeftNum(left_play_num, left_reset_num, resetNeedNum);

        slotsUI.ChangeHaveDiamond();
    }

    /// <summary>
    /// Claiming clears the pending result, so re-entry no longer restores it.
    /// </summary>
    private void HandleRewardSlotStatus(int ret)
    {
        isEnter = false;
        DCCount = 0;
        slotsUI.GetReward();
        slotsUI.ChangeHaveDiamond();
    }
    #endregion

    /// <summary>
    /// 显示红点条件判断(策划修改显示条件)
    /// </summary>
    public static bool ChekShowRedTips()
    {
        // Shows the red dot only when the system is open and the first count from getSlotNum is
        // positive.
        bool isShow = false;
        bool isSysOpen = PubMethod.CheckSysOpen(ELimitSystemType.ELimitSysdt_TurnPrize);
        if (isSysOpen)
        {
            int playNum = 0;
            int resetNum = 0;
            game_client_.getSlotNum(ref playNum, ref resetNum);
            isShow = playNum > 0;
        }
        return isShow;
    }

}
