/*
 * Runs the general sub-system: it maps four server commands to handlers and creates the main
 * general UI on entry. When a team is clicked in the main UI, a GeneralTeamUI is built after a 0.1
 * s timer. The server handlers then refresh that panel, switch its button between addition and
 * evolution, and play level and stage animations, so the team panel must exist before those
 * commands arrive. UpdateSys ticks both panels while their objects exist, and ExitSys destroys
 * them. A static check decides whether a red tip is shown for generals that can still level up
 * with food in the bag.
 */
using System.Collections.Generic;

public class GeneralSys : SubSysBase
{
    /// <summary>
    /// Main general screen, created in EnterSys and cleared in ExitSys.
    /// </summary>
    private GeneralSysUI GeneralUI;
    /// <summary>
    /// Team detail panel, created only after a team click; the server handlers use it without a
    /// null check.
    /// </summary>
    private GeneralTeamUI TeamUI;

    public GeneralSys() : base(ESubSys.General)
    {

    }

    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        // Each command name maps to a lambda that reads positional parameters from m_paraList and
        // casts them to int, so the number and order of parameters must match what the server
        // sends.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {
                "HandleGeneralUpdateInfoCmd", (serverData) => 
                { HandleGeneralUpdateInfo((int)serverData.m_paraList[0]); }
            },
            {
                "HandleGeneralRstCmd", (serverData) =>
                { HandleGeneralRst((int)serverData.m_paraList[0],(int)serverData.m_paraList[1]); }
            },
            {
                 "HandleRefreshGeneralCmd", (serverData) =>
                { HandleRefershGeneral((int)serverData.m_paraList[0]); }
            },
            {
                 "HandleGeneralAutoRstCmd", (serverData) =>
                { HandleGeneralAutoRst((int)serverData.m_paraList[0],(int)serverData.m_paraList[1],(int)serverData.m_paraList[2]); }
            }
        };

    }
    //更新武将信息
    private void HandleGeneralUpdateInfo(int generalId)
    {
        // In one-key mode the last flag is passed as false instead of true; the stage, level and
        // loyalty arguments are the same in both branches.
        GameClient.General generalInfo = GameClient.game_client_.general_sys_.GetGenInfo(generalId);
        if (generalInfo != null)
        {
            if (TeamUI.isOneKey == true)
            {
                TeamUI.ChangeGeneralInfo(generalInfo.m_ucStage,
                generalInfo.m_ucLevel, generalInfo.m_ucCurLoyal, true, false);
            }
            else
            {
                TeamUI.ChangeGeneralInfo(generalInfo.m_ucStage,                    //武将阶级
                generalInfo.m_ucLevel, generalInfo.m_ucCurLoyal, true,true);       //武将等级 武将忠诚度 
           
            }
            TeamUI.ShowGiftIcon();
        }
    }

    //升级洗练返回码
    private void HandleGeneralRst(int generalId, int ret)
    {
        // On a plain level-up, an evolution button is reset to addition before the +Exp animation
        // plays.
        if (ret == 1)
        {
            if (TeamUI.btnType == BtnAdditionType.Evolution)
            {
                TeamUI.ChangeBtnAdditionType(BtnAdditionType.Addition);
            }
    
            TeamUI.AddExpTweenPos(TeamUI.GetAddExp(false));           //+Exp增加动画
        }
        else if (ret == 2)  //没有足够的忠义
        {
            GameClient.General generalInfo = GameClient.game_client_.general_sys_.GetGenInfo(generalId);
            if (generalInfo != null)
            {
                int loyal = 0;
                int curLoyal = 0;
                // GetMaxInfo writes the stage to its first out parameter and the loyalty to its
                // second, so curLoyal holds the maximum stage and loyal the maximum loyalty.
                int maxLevel = GeneralInitData.GetInstance().GetMaxInfo(out curLoyal, out loyal);

                // Only when stage, loyalty and level all reach the last table row is the general
                // fully capped; otherwise the loyalty cap was hit and the button switches to
                // evolution.
                if (generalInfo.m_ucStage >= curLoyal && generalInfo.m_ucCurLoyal >= loyal && generalInfo.m_ucLevel == maxLevel)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("武将已达到最高等级");
                    TeamUI.ChangeBtnAdditionType(BtnAdditionType.Addition);
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("武将忠诚度已满，请提升忠诚度");
                    TeamUI.ChangeBtnAdditionType(BtnAdditionType.Evolution);
                    TeamUI.ChangeGeneralInfo(generalInfo.m_ucStage, generalInfo.m_ucLevel, generalInfo.m_ucCurLoyal, true, true);
                }
            }

        }
        else if (ret == 3)  //武将忠诚度不足
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("条件不满足");
        }
        else if (ret == 4)    //武将等级已满
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("已到最大等级");
        }
        else if (ret == 5)  //升阶成功
        {
            TeamUI.ChangeBtnAdditionType(BtnAdditionType.Addition);

            GameClient.General generalInfo = GameClient.game_client_.general_sys_.GetGenInfo(generalId);
            if (generalInfo != null)
            {
                // Rewards are looked up for the stage just completed, one below the new m_ucStage.
                GeneralLoyalData loyalData = GeneralInitData.GetInstance().GetLoyalDataByID(generalInfo.m_ucStage - 1);
                if (loyalData != null)
                {
                    RewardBoxDialogUIMgr.GetInstance().ShowDialog(loyalData.items, false, null, "Plan1", false, false);
                }
                TeamUI.PlayAnimAndSound();      //特殊阶级升级动画
            }
        }
        else if (ret == 6)   //没有提升的武将
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("没有武将");
        }
        else if (ret == 7)          //没有提升道具
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("没有道具");
        }
        else if (ret == 8)       //一键升级成功
        {
            TeamUI.PlayAnimAndSound();
            if(TeamUI.isOneKey == true)
            {
                TeamUI.playAddLvFUX();
            }
        }
    }

    private void HandleRefershGeneral(int p)
    {
        
    }

    private void HandleGeneralAutoRst(int nstage, int nOldStage, int nCurState)
    {
        // Sets one-key mode, so later update-info messages use the one-key flag, and records the
        // old and new stage on the panel.
        TeamUI.isOneKey = true;
        TeamUI.setStage(nOldStage,nCurState);
        //没有进行阶级提升 所以不用播放动画
        if (nOldStage < nCurState)
        {
            TeamUI.PlayUpAni(nCurState, false);
        }
        
    }
    //界面创建
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        // The base entry runs first, then the UI is built and shown, and the guide check runs
        // last.
        base.EnterSys(time, changeSysPara);
        GeneralUI = new GeneralSysUI(ShowTeamPanelClick);
        GeneralUI.Show();

        GuideSys.GetInstance().CheckGuide(ESubSys.General, null, false);
    }

    //界面销毁
    public override void ExitSys()
    {
        base.ExitSys();
        GeneralUI.OnDestroy();
        GeneralUI = null;
        // The team panel is destroyed but its field is not cleared; a new panel is created on the
        // next team click.
        if (TeamUI != null)
        {
            TeamUI.DestroyObject();
        }
    }

    //界面刷新
    public override void UpdateSys(double time)
    {
        // Each panel is ticked only while its GameObject still exists.
        if (GeneralUI != null && GeneralUI.gameObject != null)
        {
            GeneralUI.OnUpdate();
        }
        if (TeamUI != null && TeamUI.gameObject != null)
        {
            TeamUI.OnUpdate();
        }
    }

    /// <summary>
    /// Requires the system to be open and not closed by the server (an empty tip). Returns true at
    /// the first active card whose general has a stage no higher than the maximum, a level below
    /// the maximum level, and at least one of its team's three food items in the bag; otherwise
    /// returns false.
    /// </summary>
    public static bool ChekShowRedTips()
    {
        if (PubMethod.CheckSysOpen(GameClient.ELimitSystemType.ELST_General, true))
        {
            string tip = PubMethod.IsServerCloseSys(GameClient.ELimitSystemType.ELST_General, false);
            if (tip == string.Empty)
            {
                Dictionary<int, GameCard> cardDic = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().GetActivedCards();
                int cardId = 0;
                foreach (var item in cardDic)
                {
                    // Sids 1990 through 1993 are all looked up as general 1990.
                    if (cardDic[item.Key].card_data_.card_sid_ >= 1990 && cardDic[item.Key].card_data_.card_sid_ <= 1993)
                    {
                        cardId = 1990;      //分身都可以吞噬伙伴
                    }
                    else
                    {
                        cardId = cardDic[item.Key].card_data_.card_sid_;
                    }
                    // A card that belongs to no team gets an empty team whose food ids are 0.
                    GeneralTeamData generalInitData = GeneralInitData.GetInstance().GetDataByGeneralId(cardId);
                    GameClient.General generalInfo = GameClient.game_client_.general_sys_.GetGenInfo(cardId);

                    if (generalInfo != null)
                    {
                        int nstate, nlevel;
                        int nMaxLv = GeneralInitData.GetInstance().GetMaxInfo(out nstate, out nlevel);
                        if (generalInfo.m_ucStage <= nstate && generalInfo.m_ucLevel < nMaxLv && generalInitData != null)
                        {
                            if (GameClient.game_client_.item_bag_.getItemCount((ushort)generalInitData.foodId1) > 0
                                || GameClient.game_client_.item_bag_.getItemCount((ushort)generalInitData.foodId2) > 0
                                || GameClient.game_client_.item_bag_.getItemCount((ushort)generalInitData.foodId3) > 0)
                            {
                                return true;
                            }

                        }
                    }
                }
            }
        }
        return false;
	}

    /// <summary>
    /// Called by the main UI when a team is chosen. Colliders are switched on first and switched
    /// back off only when the clicked general's card is missing.
    /// </summary>
    private void ShowTeamPanelClick(GeneralTeamData data,bool isPlayer,int generalID)
    {
        GeneralUI.SetColliderActive(true);

        TimerHelper.SetTimer(() =>
        {
            // The player's own team opens on its second slot; any other team needs the clicked
            // general's card in the bag, and otherwise a not-yet-open message is shown.
            if (isPlayer)
            {
                TeamUI = new GeneralTeamUI(GeneralUI);
                TeamUI.Show(data, data.genrralId2);
            }
            else
            {

                GameCard card = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().getGameCard(generalID);
                if (card != null)
                {
                    TeamUI = new GeneralTeamUI(GeneralUI);
                    TeamUI.Show(data, generalID);
                }
                else
                {
                    GeneralUI.SetColliderActive(false);
                    PublicDialogSys.GetInstance().ShowFlashDialog("武将暂未开启，敬请期待");
                }
            }
        }, 0.1f);
        
    }
}
