/*
 * Handles the go button of the promotion post. setData records which post type is shown, and a
 * click runs the action for that type. Actions include leaving the reward screen for PvE, world
 * boss or the battle organizer, or opening a stamina purchase dialog. The stamina cost is halved
 * when backflow is open and the player's logout days reach level2Days, then scaled by any
 * time-limited discount. The purchase is checked again when the player confirms.
 */
using System;
using UnityEngine;

public class UIRegressPackPostScript
{
    public GameObject gameObject;

    UIButton Button_Go;

    ERegressPostType postType;

	public UIRegressPackPostScript(GameObject go) 
	{
		init(go);
	}
	
	void init(GameObject go) 
	{
		gameObject = go;

        Button_Go = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Go");

		TGCommonFunc.AddBtnMsg(Button_Go.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button_Normal);
	}

	void buttonClick(GameObject btn)
	{
        // The action depends only on the type last set through setData. None and BestPrice have no
        // action here.
        switch ( postType )
        {
            case ERegressPostType.ERegressPostType_None:
                break;
            case ERegressPostType.ERegressPostType_BestPrice:
                break;
            case ERegressPostType.ERegressPostType_DoubleDrop:
                // Exit runs first, so the reward screen is gone before the PvE entry event is
                // handled.
                RegressPackSysManager.getInstance().Exit();

                GameEvent _evt = new GameEvent();
                _evt.EvtType = EventMainType.SystemMessageEvent;
                _evt.Para = "LobbyOnPveEnterBtn";
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(_evt);
                
                break;
            case ERegressPostType.ERegressPostType_GoldQuest:
                string errorTips = string.Empty;
                bool res = false;
                // An empty tip from the open check means world boss is open. Otherwise the tip
                // text is flashed to the player.
                errorTips = PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.eST_WorldBoss);

                if (String.IsNullOrEmpty(errorTips))
                {
                    RegressPackSysManager.getInstance().Exit();
                    res = true;
                }

                if (!res)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog(errorTips);
                }
                
                break;
            case ERegressPostType.ERegressPostType_HalfPrice:
                PlayerBuyPoint();
                break;
            case ERegressPostType.ERegressPostType_LvBuDiaoChan:

                // This post needs a family. With one, the screen exits and a change-system event
                // opens the battle organizer subsystem.
                if ( GameClient.game_client_.family_active_ == null )
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("您还没有军团，请先创建军团！");
                }
                else
                {
                    RegressPackSysManager.getInstance().Exit();

                    //变更系统 -> 貂蝉驾到
                    ChangeSysPara chgSys = new ChangeSysPara(true, ESubSys.eBattleOrganizer);
                    GameEvent chgSysEvt = new GameEvent() { EvtType = EventMainType.ChangeSys, Para = chgSys };
                    EldaRaCore.GetIntance().GetEventMgr().SendEvent(chgSysEvt);
                }
                break;
            default:
                break;
        }
	}

    public void setData(ERegressPostType type)
    {
        postType = type;
    }

    public void ShowPost()
    {
        gameObject.SetActive(true);
    }

    // 购买体力
    private void PlayerBuyPoint()
    {
        int oldtime;
        byte ctype = 3;

        oldtime = EldaRaCore.GetIntance().getPlayerBuyCurrencyTime(1);
        int money = GameClient.game_client_.getPlayerBuyCurrencyCost(1, 0, 0, ref ctype); // 0值无效，作为占位符 
        // Half price needs backflow info present, the open flag at 1, and logout days at or above
        // level2Days. Integer halving rounds down, so 101 becomes 50.
        if(GameClient.game_client_.backflow_info != null
           && GameClient.game_client_.backflow_info.is_open == 1
           && GameClient.game_client_.backflow_info.logout_days_ >= GameClient.game_client_.backflow_info.level2Days)
        {
            money /= 2;
        }

        #region 限时活动对货币购买点打折
        
        // The time-limited discount multiplies the cost and truncates the result, so 50 at 0.8
        // gives 40.
        money = (int)((float)money * PubMethod.GetTimeLimtActiveDiscount(GameClient.ETimeLimitDiscountType.PhyPwrPurchase));

        #endregion

        // The dialog text is built as cost|increase|used/max, where max is the VIP limit for this
        // purchase kind.
        string str = money + "|" + GameClient.game_client_.getGlobalVar("GV_BuyPlayPointIncrease") + "|"
            + oldtime + "/" + GameClient.game_client_.getVipFuncNum(GameClient.game_client_.player_.player_vip_level_ ,1);
        PublicDialogSys.GetInstance().ShowTextDialog(str,
        (DialogEventType type ,object para) => {
            if (type == DialogEventType.RightBtn)
            {
                // On confirm, checks run in this order: stamina already at the cap, then not
                // enough money, then no purchases left for the VIP level. The buy command is sent
                // only if all three pass.
                int max = (int)GameClient.game_client_.getGlobalVar("GV_PlayerPointOwnMax");
                if (max <= GameClient.game_client_.player_.play_point_)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("当前体力已达上限，无法购买！");
                    return;
                }
                int buytimes = EldaRaCore.GetIntance().getPlayerBuyCurrencyTime(1);
                int maxtimes = GameClient.game_client_.getVipFuncNum(GameClient.game_client_.player_.player_vip_level_, 1);
                long haveMoney = EldaRaCore.GetIntance().player_.money_;

                byte type_ = 3;
                // The cost is fetched again at confirm time rather than reusing the value shown in
                // the dialog.
                long money1 = GameClient.game_client_.getPlayerBuyCurrencyCost(1, 0, 0, ref type_);

                money1 = (long)((float)money1 * PubMethod.GetTimeLimtActiveDiscount(GameClient.ETimeLimitDiscountType.PhyPwrPurchase));

                if (haveMoney < money1)
                {
                    PublicDialogSys.GetInstance().CloseSysTypeDialog(ESysTypeDialog.PowerPoint);
                    PublicDialogSys.GetInstance().HideTextDialog();
                    ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack);
                }
                else if (buytimes >= maxtimes)
                {
                    PublicDialogSys.GetInstance().CloseSysTypeDialog(ESysTypeDialog.PowerPoint);
                    PublicDialogSys.GetInstance().HideTextDialog();
                    ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.VipLack);
                }
                else
                {
                    //发送购买请求
                    EldaRaCore.HandleGMCmd("buyPlayerPoint");
                }
            }
            else if (type == DialogEventType.LeftBtn || type == DialogEventType.CloseBtn)
            {
                // Cancel or close shuts both the stamina dialog and the text dialog.
                PublicDialogSys.GetInstance().CloseSysTypeDialog(ESysTypeDialog.PowerPoint);
                PublicDialogSys.GetInstance().HideTextDialog();
            }
        }
        , TextDialogType.BuyPlayPoint);
    }
}
