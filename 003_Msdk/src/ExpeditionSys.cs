/*
 * Runs the expedition stage-challenge mode on the client. UI button callbacks arrive through
 * IExpeditionUICallBack and become text commands sent with EldaRaCore.HandleGMCmd, and server
 * replies come back by name through the handler table built in RegisterHandler. EnterSys reads
 * global variables and player progress, creates the main and dialog UIs, loads one of three
 * rotating scenes and then asks for fresh info; replies flow into Refresh, RefreshUI and
 * DialogShow, which routes each payload to the right dialog. Mop-up runs as a loop: a step command
 * is sent, a handler shows its result, and the Next button calls CheckMopUpEnd to choose another
 * step or the end command.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 王领过关系统
/// </summary>
public class ExpeditionSys : SubSysBase, IExpeditionUICallBack
{
    /// <summary>
    /// Pairs one GameCard with a local alive flag for the respawn panel; OnRespawn creates one per
    /// active card that FormationLogic.ExpeditionDC accepts, and IsAlive starts false.
    /// </summary>
    public class RespawnUnit
    {
        public RespawnUnit(GameCard card)
        {
            Card = card;
            IsAlive = false;
        }

        public void Respawn()
        {
            // The item stock and cost both come from global variables through the static helpers
            // below. The command carries the card's sid, and a server message registered as
            // handleExpeditionReviveCard is passed on to the respawn panel.
            if (GetRespawnItemCount() >= GetRespawnItemCost())
            {
                EldaRaCore.HandleGMCmd("expeditionRevive " + Card.card_data_.card_sid_);
            }
            else
            {
                ShowNotEnoughItem2Respawn();
            }
        }

        public void ReturnAlive()
        {
            // Only changes the local flag; no command is sent from here.
            IsAlive = true;
        }

        public bool IsThisCard(int id)
        {
            // Matches on card_sid_, the same id that goes into the revive command and that
            // HandleExpeditionReviveCard receives.
            if (Card.card_data_.card_sid_ == id)
            {
                return true;
            }

            return false;
        }

        public GameCard Card { get; private set; }
        public bool IsAlive { get; private set; }
    }
    /// <summary>
    /// Tolerance for ShowAddHpDialog: a card whose health fraction is above 0.9999, for example
    /// 0.99995, counts as full and is not offered a heal.
    /// </summary>
    private const float EPSINON = 0.0001f;

    // 石头技能
    private const int ADDHPSKILLID = 60022;
    // 剪刀技能
    private const int REVIVESKILLID = 60023;

    /// <summary>
    /// Main screen UI, created in EnterSys and destroyed in ExitSys. RefreshUI calls it without a
    /// null check, so RefreshUI and Refresh need EnterSys to have run first.
    /// </summary>
    private ExpeditionSysUISys m_expeditionUi;
    /// <summary>
    /// Card list dialog for the heal and revive skills; created on first use in ShowAddHpDialog and
    /// updated in place by handleExpeditionAddHpEnd.
    /// </summary>
    private ExpeditionAddHpUI m_expeditionAddHpUI;
    private ExpeditionPassRewardUI m_expeditionPassRewardUI;
    /// <summary>
    /// Hosts most dialog kinds (skill pick, level pick, star reward and the mop-up panels);
    /// GetCurType tells which one is showing, and many handlers branch on that value.
    /// </summary>
    private ExpeditionBlackStyleUI m_expeditionBlackStyleUI;
    /// <summary>
    /// Created on demand by DialogShow and destroyed by ClosePayBox or ExitSys, so a null value
    /// means no pay box dialog is open.
    /// </summary>
    private ExpeditionPayBoxUI m_expeditionPayBoxUI;

    /// <summary>
    /// Timer handles killed in EnterSys and DestoyAllPlayer; m_timerId holds the delayed switch
    /// from the entrance animation to the idle loop set up in CardShow, and DestoyAllPlayer stores
    /// -1 after killing.
    /// </summary>
    private int m_timerId;
    private int m_timerId2;

    /// <summary>
    /// Scene node looked up by name in OnExpeditionLevelLoaded and handed to CRCharacterMgr as the
    /// place where the opponent model is shown.
    /// </summary>
    private UnityEngine.GameObject m_oppentPos;

    /// <summary>
    /// m_camera is built by ResetCamera; m_cameraClone is a copy used while the entrance animation
    /// plays and is destroyed once its settings are copied back into m_camera.
    /// </summary>
    private UnityEngine.GameObject m_camera;
    private UnityEngine.GameObject m_cameraClone;
    /// <summary>
    /// Ticked every frame by UpdateSys while it exists; DestoyAllPlayer releases it and sets it to
    /// null.
    /// </summary>
    private CRCharacterMgr m_characterMgr;
    /// <summary>
    /// Two animation names chosen in CardShow: index 0 plays first, index 1 plays when the timer
    /// set to the first clip's length fires.
    /// </summary>
    private List<string> m_playAnimNameList;

    // 显示形象的Node的名字
    private string m_oppentPosName = "System_Ggzj_POINT02";

    // 场景资源列表
    private List<string> m_sceneNameList = new List<string>()
    {
        "Scene_Ggzj03",
        "Scene_Ggzj",
        "Scene_Ggzj02"
    };

    // 动画资源列表
    private List<string> m_animNameList = new List<string>()
    {
        "Player_Boy01_Ggzj02",
        "Player_Boy01_Ggzj02_Idle",
        "Player_Boy02_Ggzj02",
        "Player_Boy02_Ggzj02_Idle",
        "Player_Girl01_Ggzj02",
        "Player_Girl01_Ggzj02_Idle",
        "Player_Girl02_Ggzj02",
        "Player_Girl02_Ggzj02_Idle"
    };

    // 关卡字典
    private static Dictionary<string, string> m_degreeNameDict = new Dictionary<string, string>()
    {
        {"第一关", "东岭关"},{"第二关", "洛阳关"},{"第三关", "汜水关"},
        {"第四关", "荥阳关"}, {"第五关", "函谷关"}, {"第六关", "潼关"},
        {"第七关", "武关"},{"第八关", "虎牢关"}, {"第九关", "壶口关"},
        {"第十关", "阳平关"}, {"第十一关", "葭萌关"},{"第十二关", "白水关"},
        {"第十三关", "剑门关"}, {"第十四关", "涪关"}, {"第十五关", "绵竹关"}
    };

    /// <summary>
    /// 玩家星数对应的lua变量
    /// </summary>
    private string[] starLuaVars = new string[]
    {
        "GV_Expedition_star_easy",
        "GV_Expedition_star_normal",
        "GV_Expedition_star_hard"
    };

    /// <summary>
    /// 开始
    /// </summary>
    public ExpeditionSys()
        : base(ESubSys.Expedition)
    {
    }

    #region golbal user var

    /// <summary>
    /// 关卡说明弹出框
    /// </summary>
    private static ExpeditionIntroductionDialog m_introductionDialog;
    /// <summary>
    /// 可扫荡的关卡
    /// </summary>
    private int m_canMopupNode = 0;
    /// <summary>
    /// 扫荡系数
    /// </summary>
    private double m_mopFactor = 0.0;
    /// <summary>
    /// 获取王城之路过关奖励的轮数
    /// </summary>
    private int m_getExpeditionRound = 0;

    /// <summary>
    /// 是否需要显示扫荡文本
    /// </summary>
    private bool m_needShowMopUp = false;

    /// <summary>
    /// Opponent info for the current node, filled by getExpeditionInfo in Refresh and read by the
    /// challenge dialog, RefreshUI and CardShow.
    /// </summary>
    private GameClient.SExpeditionInfo m_sexpedition_info;
    /// <summary>
    /// Opponent squad members; OnChallengeBtn turns each entry into one EnemySquadMemberData, and a
    /// null list gives a squad with no members.
    /// </summary>
    private List<GameClient.SCardDisplayInfo> m_card_display_infos;
    /// <summary>
    /// Re-read from player_.expedition_node_id_ in EnterSys, Refresh and RefreshUI; a value at or
    /// below 0 or above m_maxNodeId means the run is passed.
    /// </summary>
    private int m_curNodeId;
    /// <summary>
    /// Highest node id, taken from nodeIDMax_ of scene data 4001 in EnterSys.
    /// </summary>
    private int m_maxNodeId;
    /// <summary>
    /// Set by RefreshUI; while true, Refresh skips CardShow and the pass panel is shown instead of
    /// the challenge button.
    /// </summary>
    private bool m_isPass;
    /// <summary>
    /// Read from the VIP function table in EnterSys; the mop-up button is only offered while this
    /// is above 0.
    /// </summary>
    private int m_canMopupTimes;
    private bool m_canMopUp;
    /// <summary>
    /// Skill id, node id and cost of the last skill the player tapped. OnSkillPick sets them before
    /// the star check, ShowAddHpDialog and the buy-success reply read them, and EnterSys and the
    /// buy replies reset the id and node to -1.
    /// </summary>
    private int m_pickSkillCost;
    private int m_pickSkillId;
    private int m_pickSkillNodeId;
    /// <summary>
    /// Times each node's pay box has been opened. InitBoxUsedTimes writes 0, and AddBoxUsedTimes
    /// only adds to keys that already exist, so a node must be initialised before its increments
    /// count.
    /// </summary>
    private Dictionary<int, int> m_boxUsedTimes = new Dictionary<int, int>();
    /// <summary>
    /// Makes CheckPayBoxTabShowInMopUp scan the mop-up range once per sweep; cleared in EnterSys
    /// and in the handleExpReward type 3 branch so the next sweep rescans.
    /// </summary>
    private bool m_hasSetMopUpStepInfo;
    /// <summary>
    /// m_hasFreeBox, m_hasSkillPick and m_hasPayBox are filled by the mop-up scan and read by
    /// CheckMopUpEnd to decide whether another sweep step is needed.
    /// </summary>
    private bool m_hasFreeBox;
    private bool m_hasSkillPick;
    private bool m_hasPayBox;
    /// <summary>
    /// Read from GV_ExpeditionPayBoxEnable; when false, pay boxes are not scanned during mop-up and
    /// the pay box tab is hidden.
    /// </summary>
    private bool m_payBoxEnable = false;
    /// <summary>
    /// Remembers the count sent with openExpBoxs so the type 5 reward reply can add the same count
    /// to every node in the mop-up list.
    /// </summary>
    private int m_openPayBoxsTimes = 0;
    /// <summary>
    /// Built by HandleExpeditionSelectInfoCmd and cleared by Refresh; declining the mop-up prompt
    /// reopens the level pick dialog only when this is not null.
    /// </summary>
    private List<ExpeditionLevelPickItemData> m_levelPickData;
    /// <summary>
    /// Blocks repeated Next presses while a mop-up step is pending; the mop-up reply branches in
    /// handleExpReward (types 3 and 4) and handleExpRefresh (types 3 and 4) set it back to false.
    /// </summary>
    private bool m_nextBtnCooling = false;

    /// <summary>
    /// Created on the first successful OnRespawn and reopened on later ones; ExitSys destroys it.
    /// </summary>
    private ExpeditionRespawnPanel _respawnPanel;
    /// <summary>
    /// Rebuilt from scratch each time OnRespawn runs, so it only holds the cards that were dead at
    /// that moment.
    /// </summary>
    public List<RespawnUnit> _respawnUnits;

    #endregion user var

    #region Ui相关接口
    void IExpeditionUICallBack.OnBackBtn()
    {
        // The back button depends on which dialog is showing: a skill pick is cancelled, a level
        // pick asks before leaving, a star reward list only closes, and anything else leaves at
        // once.
        if (m_expeditionBlackStyleUI != null && m_expeditionBlackStyleUI.GetCurType() == EExpeditionDialogType.SkillPick)
        {
            // The pending pick belongs to the node before the current one, as in handleExpRefresh;
            // with the player at node 5 this sends "cancleSkillSel 4".
            EldaRaCore.HandleGMCmd("cancleSkillSel " + (m_curNodeId - 1));
            m_expeditionBlackStyleUI.Hide();

            // CheckDialogShow only sends updateExpInfo, so the next screen depends on which
            // handler the server's reply triggers.
            CheckDialogShow();
        }
        else if (m_expeditionBlackStyleUI != null && m_expeditionBlackStyleUI.GetCurType() == EExpeditionDialogType.LevelPick)
        {
            // Leaving runs only when the right button of the two-button confirm is pressed; any
            // other choice keeps the level pick open.
            PublicDialogSys.GetInstance().ShowTextDialog("是否退出过关斩将？", (eventType, para) =>
            {
                if (eventType == DialogEventType.RightBtn)
                {
                    ExitExpedition();
                }
            }, TextDialogType.TwoBtn, 100, false, false, false, false, "确定");
        }
        else if (m_expeditionBlackStyleUI != null && m_expeditionBlackStyleUI.GetCurType() == EExpeditionDialogType.StarReward)
        {
            m_expeditionBlackStyleUI.Hide();
        }
        else
        {
            ExitExpedition();
        }
    }

    void IExpeditionUICallBack.OnResetBtn()
    {
        // Unclaimed star rewards must be collected before a reset: the one-button dialog's centre
        // button claims all of them instead of resetting.
        if (HasStarRewardCanGet())
        {
            PublicDialogSys.GetInstance().ShowTextDialog("星数奖励未领取，点击“确定”领取奖励。", (eventType, para) =>
            {
                if (eventType == DialogEventType.CenterBtn)
                {
                    EldaRaCore.HandleGMCmd("getExpAllStarReward");
                }
            }, TextDialogType.OneBtn, 100, false, false, false, false, "确定");
        }
        else
        {
            // Remaining resets are the limit minus the resets already used, for example 3 - 2 = 1,
            // which still allows a reset; at 0 or below only a notice is shown.
            int remain = GetExpeditionRemain();
            string text = "是否重置进度,重置后会重新开始？";
            if (remain > 0)
            {
                PublicDialogSys.GetInstance().ShowTextDialog(text, (eventType, para) =>
                {
                    if (eventType == DialogEventType.RightBtn)
                    {
                        ResetExpedition();
                    }
                }, TextDialogType.TwoBtn, 100, false, false, false, false, "确定");
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("本日剩余次数已用完，无法重置");
            }
        }
    }

    void IExpeditionUICallBack.OnChallengeBtn()
    {
        // The squad dialog is filled from the opponent data that Refresh loaded; confirming it
        // calls Forward, which moves to the formation system.
        EnemySquadDialogData squadData = new EnemySquadDialogData();
        squadData.m_canFight = true;
        squadData.m_playerIcon = PubMethod.GetPlayerTextureIconById(m_sexpedition_info.headIcon_id_);
        squadData.m_playerLevel = m_sexpedition_info.player_level_;
        squadData.m_playerName = m_sexpedition_info.playerName_;
        squadData.m_playerVipLevel = m_sexpedition_info.player_vip_level_;
        squadData.m_fightNum = m_sexpedition_info.fight_ability_;
        squadData.m_playerID = m_sexpedition_info.db_player_id_;

        if (m_card_display_infos != null)
        {
            for (int i = 0; i < m_card_display_infos.Count; i++)
            {
                EnemySquadMemberData memberData = new EnemySquadMemberData(m_card_display_infos[i], true, false);
                squadData.enemySquadMemberDatas.Add(memberData);
            }
        }

        EnemySquadDialogUIMgr.GetInstance().ShowDialog(squadData, () =>
        {
            Forward();
        });

        // The guide step is advanced even if the player later closes the squad dialog without
        // fighting.
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    void IExpeditionUICallBack.OnPassReward()
    {
        RefreshPassReward();
    }

    void IExpeditionUICallBack.OnMopUp()
    {
        ShowMopUpTextDialog();
    }

    void IExpeditionUICallBack.OnBuffBtn()
    {
        if (m_expeditionUi != null)
        {
            // A shown buff panel is given an empty string; otherwise the summed skill bonuses are
            // shown.
            if (m_expeditionUi.BuffInfoActive())
            {
                m_expeditionUi.ShowBuffInfo(string.Empty);
            }
            else
            {
                string buffInfo = GetBuffInfo();
                // An empty summary also flashes a notice, but it is still passed to the panel.
                if (string.IsNullOrEmpty(buffInfo))
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("当前没有状态加成");
                }

                m_expeditionUi.ShowBuffInfo(buffInfo);
            }
        }
    }

    void IExpeditionUICallBack.OnNextBtn()
    {
        // Further presses are ignored until a mop-up reply handler clears the flag, so each step
        // is sent only once.
        if (!m_nextBtnCooling)
        {
            CheckMopUpEnd();
            m_nextBtnCooling = true;
        }
    }

    void IExpeditionUICallBack.OnSkillPick(int skillId, int nodeId, int cost)
    {
        // Stored before the star check because ShowAddHpDialog and the buy-success branch of
        // handleExpRefresh read these fields later.
        m_pickSkillId = skillId;
        m_pickSkillNodeId = nodeId;
        m_pickSkillCost = cost;
        // Example: a cost of 3 with 5 total stars passes; with 2 stars only a notice is shown and
        // nothing is sent.
        if (EldaRaCore.GetIntance().getExpTotalStar() >= cost)
        {
            // The two special skills open a card list where the player picks which card to heal or
            // revive; every other skill is bought straight away for the given node.
            if (skillId == ADDHPSKILLID || skillId == REVIVESKILLID)
            {
                ShowAddHpDialog();
            }
            else
            {
                EldaRaCore.HandleGMCmd(string.Format("buyExpSkill {0} {1}", nodeId, skillId));
            }
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("星数不足");
        }
    }

    void IExpeditionUICallBack.OnClosePayBox(int nodeId, int boxId)
    {
        // Tells the server the box on this node is declined, then closes the dialog; ClosePayBox
        // also asks for fresh info unless the mop-up box list is showing.
        EldaRaCore.HandleGMCmd("cancleExpBox " + nodeId);
        ClosePayBox();
    }

    void IExpeditionUICallBack.OnOpenPayBox(int nodeId, int boxId, int costMoney)
    {
        // Nothing is sent when CheckCanCost rejects the diamond cost.
        if (PubMethod.CheckCanCost(GameClient.ECostType.DIAMOND, costMoney))
        {
            EldaRaCore.HandleGMCmd("openExpBox " + nodeId);
        }
    }

    void IExpeditionUICallBack.OnClickPayBox(ExpeditionPayBoxItemData data)
    {
        if (data != null)
        {
            DialogShow(EExpeditionDialogType.PayBox, data);
        }
    }

    void IExpeditionUICallBack.OnOpenPayBoxs(int times)
    {
        // Saved so that the type 5 branch of handleExpReward can add this many opens to each box
        // in the mop-up list.
        m_openPayBoxsTimes = times;
        EldaRaCore.HandleGMCmd("openExpBoxs " + times);
    }

    void IExpeditionUICallBack.OnStarReward()
    {
        // The list is built by asking showExpeditionStarRewardByGuid for ids 1, 2, 3 and so on
        // until it returns something other than 1, so the number of entries follows the reward
        // table.
        ExpeditionStarRewardData starRewardData = new ExpeditionStarRewardData();
        starRewardData.reposition = true;
        starRewardData.starNum = GameClient.getExpeditionMaxTotalStar(GameClient.game_client_.local_client_id_);
        starRewardData.rewardDataList = new List<ExpeditionStarRewardItemData>();
        // getExpeditionRewardedStar fills up to ten claimed reward ids; StarRewardHasGet searches
        // this array for each entry.
        int[] rewardedStar = new int[10];
        GameClient.getExpeditionRewardedStar(GameClient.game_client_.local_client_id_, rewardedStar);
        int cost = 0;
        List<GameClient.PlayerReward> itemRewardList = null;
        int index = 1;
        while (true)
        {
            // Cleared each pass so the null check below does not reuse the previous entry's item
            // list.
            itemRewardList = null;
            int ret = GameClient.showExpeditionStarRewardByGuid(index, ref cost, ref itemRewardList);
            if (ret == 1)
            {
                ExpeditionStarRewardItemData starRewardItemData = new ExpeditionStarRewardItemData();
                starRewardItemData.id = index;
                starRewardItemData.cost = cost;
                starRewardItemData.hasGet = StarRewardHasGet(rewardedStar, index);
                // Example: with a best total of 12 stars, an unclaimed entry costing 10 can be
                // claimed and one costing 15 cannot.
                starRewardItemData.canGet = starRewardData.starNum >= cost && !starRewardItemData.hasGet;
                if (itemRewardList != null)
                {
                    starRewardItemData.itemNormalDataList = PubMethod.GetItemNormalDataList(itemRewardList, false, string.Empty);
                }

                starRewardData.rewardDataList.Add(starRewardItemData);
            }
            else
            {
                break;
            }

            index += 1;
        }

        DialogShow(EExpeditionDialogType.StarReward, starRewardData);
    }

    void IExpeditionUICallBack.OnGetStartReward(int id)
    {
        // Reward ids start at 1, so 0 or a negative id is never sent.
        if (id > 0)
        {
            EldaRaCore.HandleGMCmd("getExpStarReward " + id);
        }
    }

    void IExpeditionUICallBack.OnRespawn()
    {
        // 可复活武将
        if (_respawnUnits == null)
        {
            _respawnUnits = new List<RespawnUnit>();
        }
        // The list is rebuilt on every press so cards revived earlier drop out.
        _respawnUnits.Clear();

        var allActiveCards = GameClient.game_client_.card_bag_.GetActivedCards();
        foreach (var i in allActiveCards.Keys)
        {
            if (FormationLogic.ExpeditionDC(i))
            {
                GameCard card = allActiveCards[i];
                _respawnUnits.Add(new RespawnUnit(card));
            }
        }

        // With no dead cards, only a notice is shown and the panel is not opened.
        if (_respawnUnits.Count == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("主公还没有武将死亡哦");
            return;
        }

        // 复活药剂
        int itemCount = GetRespawnItemCount();
        int itemCost = GetRespawnItemCost();
        // Stops before opening the panel if the item count is below the cost, for example 1 item
        // held against a cost of 2.
        if (itemCount < itemCost)
        {
            ShowNotEnoughItem2Respawn();
            return;
        }

        // 显示
        if (_respawnPanel == null)
        {
            _respawnPanel = new ExpeditionRespawnPanel(this);
        }
        else
        {
            _respawnPanel.Open();
        }
    }

    public static void ShowIntroductionDialog()
    {
        // Static so it can be opened without entering the system. Stage labels and names come from
        // m_degreeNameDict in the dictionary's enumeration order, and the nth entry is paired with
        // degree n.
        m_introductionDialog = new ExpeditionIntroductionDialog();
        List<GameClient.PlayerReward> playerRewardList = null;
        bool isRiskReward = false;
        Dictionary<string, string>.Enumerator enumerator = m_degreeNameDict.GetEnumerator();
        List<ExpeditionDegreeRewardsData> dataList = new List<ExpeditionDegreeRewardsData>();
        GameClient.SSceneData sSceneData = GameClient.game_client_.getSceneData(4001);
        // Falls back to the dictionary size (15 entries) when scene data 4001 is missing;
        // otherwise the loop stops after nodeIDMax_ degrees, for example 10.
        int maxNodeId = m_degreeNameDict.Count;
        if (sSceneData != null)
        {
            maxNodeId = sSceneData.nodeIDMax_;
        }

        int degree = 0;
        while (enumerator.MoveNext() && degree < maxNodeId)
        {
            degree++;
            GameClient.game_client_.getExpeditionReward(degree, ref playerRewardList, ref isRiskReward);
            ExpeditionDegreeRewardsData degreeRewardsData = new ExpeditionDegreeRewardsData();
            degreeRewardsData.m_degree = degree;
            degreeRewardsData.m_degreeLabel = enumerator.Current.Key;
            degreeRewardsData.m_degreeName = enumerator.Current.Value;

            // If a reward type appears more than once, the last count read wins.
            for (int i = 0; i < playerRewardList.Count; i++)
            {
                GameClient.PlayerReward playerReward = playerRewardList[i];
                if (playerReward.reward_type_ == 1)//金币
                {
                    degreeRewardsData.m_coinCount = (int)playerReward.reward_count_;
                }
                else if (playerReward.reward_type_ == 10)//勇气
                {
                    degreeRewardsData.m_riskCoinCount = (int)playerReward.reward_count_;
                }
            }

            dataList.Add(degreeRewardsData);
        }

        m_introductionDialog.Show(dataList);
    }
    #endregion ui相关接口

    /// <summary>
    /// 注册服务器回调
    /// </summary>
    protected override void RegisterHandler()
    {
        base.RegisterHandler();

        // Assigning a new dictionary after base.RegisterHandler replaces any table the base call
        // left in m_msgHandlerDic. Parameters are cast by position from m_paraList, so each
        // message must carry the types used here (int, a PlayerReward list, byte, an int list) or
        // the cast throws.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"HandleFinishCreateExpedition", (serverData)=>
                {
                    HandleFinishCreateExpedition();
                }
            },
            {
                "handleExpeditionAddHpEnd",(serverData)=>
                {
                    handleExpeditionAddHpEnd((int)serverData.m_paraList[0]);
                }
            },
            {
                "handleExpeditionRoundReward",(serverData)=>
                {
                    handleExpeditionRoundReward();
                }
            },
            {
                "HandleExpeditionSelectInfoCmd",(serverData)=>
                {
                    HandleExpeditionSelectInfoCmd();
                }
            },
            {
                "handleExpRefresh",(serverData)=>
                {
                    handleExpRefresh((int)serverData.m_paraList[0]);
                }
            },
            {
                "handleExpReward",(serverData)=>
                {
                    handleExpReward((int)serverData.m_paraList[0],(List<GameClient.PlayerReward>)serverData.m_paraList[1]);
                }
            },
            {
                "handleExpeditionStarReward",(serverData)=>
                {
                    handleExpeditionStarReward((byte)serverData.m_paraList[0],(List<int>)serverData.m_paraList[1]);                    
                }
            },
            {
                "handleExpeditionReviveCard",(serverData)=>
                {
                    HandleExpeditionReviveCard((int)serverData.m_paraList[0]);
                }
            }
        };
    }

    public static int GetExpeditionRemain()
    {
        // Limit minus resets already used today; RefreshUI computes the same value inline.
        return GetExpeditionResetTimes() - GameClient.game_client_.player_.expedition_reset_times_;
    }

    /// <summary>
    /// 最大可重置次数
    /// </summary>
    /// <returns></returns>
    public static int GetExpeditionResetTimes()
    {
        // The limit is GV_ExpeditionTimes plus getRestCounts(103), for example 2 + 1 = 3.
        return (int)EldaRaCore.GetIntance().getGlobalVar("GV_ExpeditionTimes") + EldaRaCore.GetIntance().getRestCounts(103);
    }
    /// <summary>
    /// 判断是否显示红点
    /// </summary>
    /// <returns></returns>
    public static bool CheckShowRedTips()
    {
        bool isShow = false;
        // CheckOpen returning null is taken to mean the system is unlocked; when locked, the red
        // dot never shows.
        bool isOpen = NewSysOpenDialog.GetInstance().CheckOpen(GameClient.ELimitSystemType.EXPEDITION) == null;
        if (isOpen)
        {
            // 判断是否有剩余次数没有用完
            int remain = GetExpeditionRemain();
            // The three checks run in order and each later one is skipped once an earlier one is
            // true.
            isShow = remain > 0;

            //判断是否可以领取过关奖励
            if (!isShow)
            {
                isShow = CanGetPassReward();
            }
            
            //判断是否有星数奖励可以领取
            if (!isShow)
            {
                isShow = HasStarRewardCanGet();
            }
        }

        return isShow;
    }

    /// <summary>
    /// 进入
    /// </summary>
    /// <param name="time"></param>
    /// <param name="changeSysPara"></param>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

        // Clears timers left from an earlier visit so an old animation switch cannot fire on the
        // new scene.
        TimerHelper.KillTimer(m_timerId);
        TimerHelper.KillTimer(m_timerId2);

        GuideSys.GetInstance().CheckGuide(ESubSys.Expedition);

        EldaRaCore.EnterCheckSys(GameClient.ELimitSystemType.EXPEDITION);

        if (DoubleRevenueSys.GetInstance().sysType == (int)GameClient.ELimitSystemType.EXPEDITION)
        {
            EldaRaCore.GetIntance().GetDataMgr().doubleSecret42 = true;
        }
        
        // Without a player object nothing below can read progress, so the system stays entered but
        // empty.
        if (GameClient.game_client_.player_ == null)
        {
            EldaRaCore.LogError("EldaRaCore.game_client_.player_ is null!!!");
            return;
        }
        // Clears mop-up scan state and any half-finished skill pick from the previous visit.
        m_hasSetMopUpStepInfo = false;
        m_pickSkillId = -1;
        m_pickSkillNodeId = -1;

        // Global variables read once per entry; a change on the server takes effect on the next
        // entry.
        m_mopFactor = (float)EldaRaCore.GetIntance().getGlobalVar("GV_ExpeditionMopFactor");//扫荡系数
        m_getExpeditionRound = (int)EldaRaCore.GetIntance().getGlobalVar("GV_GetExpeditionRound");//可领取关卡奖励轮数
        m_payBoxEnable = (int)EldaRaCore.GetIntance().getGlobalVar("GV_ExpeditionPayBoxEnable") != 0;

        m_maxNodeId = GameClient.game_client_.getSceneData(4001).nodeIDMax_;//难度最大关卡数
        m_curNodeId = GameClient.game_client_.player_.expedition_node_id_;//当前关卡数
        m_canMopupTimes = GameClient.game_client_.getVipFuncNum(GameClient.game_client_.player_.player_vip_level_, 22);//剩余扫荡次数

        // Both UIs must exist before RefreshUI, which calls the main UI directly.
        m_expeditionUi = new ExpeditionSysUISys(this, EldaRaCore.GetIntance().GetUICameraGO(), this);
        m_expeditionBlackStyleUI = new ExpeditionBlackStyleUI(this);

        // The shelter stays on until Refresh runs after the HandleFinishCreateExpedition reply,
        // covering the screen while the opponent data is out of date.
        RefreshUI();
        m_expeditionUi.EnableShelter(true);
        // The scene is picked from the current node; once it has loaded, the lua scene is entered
        // and updateExpInfo asks the server for the current state.
        LoadExpeditionScene(m_curNodeId, () =>
        {
            EldaRaCore.EnterScene("expedition_scene");
            SendUpdateExpInfo();
        });
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="time"></param>
    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);

        // The model only exists after CardShow has finished loading all clips, so early frames
        // skip the update.
        if (m_characterMgr != null)
        {
            m_characterMgr.UpdatePlayerInExpeditionSys(time);
        }
    }

    /// <summary>
    /// 退出
    /// </summary>
    public override void ExitSys()
    {
        // Each UI object is destroyed and its field nulled so that a later EnterSys builds fresh
        // ones.
        base.ExitSys();

        if (m_expeditionUi != null)
        {
            m_expeditionUi.Destroy();
            m_expeditionUi = null;
        }

        if (m_expeditionAddHpUI != null)
        {
            m_expeditionAddHpUI.Destroy();
            m_expeditionAddHpUI = null;
        }

        if (_respawnPanel != null)
        {
            _respawnPanel.Destroy();
            _respawnPanel = null;
        }

        if (m_expeditionPassRewardUI != null)
        {
            m_expeditionPassRewardUI.Destroy();
            m_expeditionPassRewardUI = null;
        }

        if (m_expeditionBlackStyleUI != null)
        {
            m_expeditionBlackStyleUI.Destroy();
            m_expeditionBlackStyleUI = null;
        }

        if (m_expeditionPayBoxUI != null)
        {
            m_expeditionPayBoxUI.Destroy();
            m_expeditionPayBoxUI = null;
        }

        // Hides the loading screen that ExitExpedition showed before loading the lobby.
        LoadingUIMgr.GetInstance().ShowLoading(false);
    }

    /// <summary>
    /// 发送更新过关信息
    /// </summary>
    private void SendUpdateExpInfo()
    {
        // Asks the server for the current expedition state; most dialog flows end here so the
        // reply decides what comes next.
        EldaRaCore.HandleGMCmd("updateExpInfo");
    }

    /// <summary>
    /// 发送扫荡结束命令
    /// </summary>
    private void SendMopUpEndCmd()
    {
        // Same command with argument 1; CheckMopUpEnd sends it when no further mop-up step is
        // needed.
        EldaRaCore.HandleGMCmd("updateExpInfo 1");
    }

    /// <summary>
    /// 发送扫荡命令
    /// </summary>
    private void SendMopUpCmd()
    {
        // Requests the next mop-up step; MopUp and CheckMopUpEnd send it.
        EldaRaCore.HandleGMCmd("mopUPExpedition");
    }

    /// <summary>
    /// 过关场景加载完成的回调
    /// </summary>
    /// <param name="nodeId"></param>
    private void OnExpeditionLevelLoaded(int nodeId)
    {
        // Looks up objects by name under the scene's "Scene01" root, so every scene in
        // m_sceneNameList needs the opponent node and DegreeName0 to DegreeName4.
        UnityEngine.GameObject scene01Go = UnityEngine.GameObject.Find("Scene01");
        m_oppentPos = TGCommonFunc.GetGameObjectByName(scene01Go, m_oppentPosName);

        UnityEngine.GameObject[] degreeNameGos = new UnityEngine.GameObject[5];
        for (int i = 0; i < degreeNameGos.Length; i++)
        {
            degreeNameGos[i] = TGCommonFunc.GetGameObjectByName(scene01Go, "DegreeName" + i);
            degreeNameGos[i].SetActive(false);
        }

        // Every three nodes share one label: node 7 gives (7 - 1) / 3 = 2, so DegreeName2 is
        // shown; nodes at or below 0 show DegreeName0. LoadExpeditionScene uses the remainder of
        // the same division to pick the scene.
        int showNodeIndex = nodeId > 0 ? (nodeId - 1) / m_sceneNameList.Count : 0;
        degreeNameGos[showNodeIndex].SetActive(true);
    }

    /// <summary>
    /// 创建摄像机
    /// </summary>
    private void ResetCamera()
    {
        // Both older cameras are destroyed first, so at most one expedition camera pair exists at
        // a time.
        if (m_camera != null)
        {
            UnityEngine.Object.Destroy(m_camera);
            m_camera = null;
        }

        if (m_cameraClone != null)
        {
            UnityEngine.Object.Destroy(m_cameraClone);
            m_cameraClone = null;
        }

        m_camera = new UnityEngine.GameObject();
        m_camera.name = "ExpeditionCamera";

        // Fixed pose aimed at the opponent node of the expedition scenes.
        m_camera.transform.position = new UnityEngine.Vector3(1.17f, 0.32f, 4.91f);
        m_camera.transform.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(-9.89f, -168.71f, 1.22f));

        UnityEngine.Camera camera = m_camera.AddComponent<UnityEngine.Camera>();
        CameraAdapter TCameraScript = m_camera.AddComponent<CameraAdapter>();
        CameraAdapter.AddFastBloom(m_camera);
        TCameraScript.RefreshCameraRect();

        camera.clearFlags = UnityEngine.CameraClearFlags.Color;
        camera.backgroundColor = UnityEngine.Color.black;
        // Excludes layer 5, Unity's built-in UI layer, from this camera.
        camera.cullingMask = (~(1 << 5));
        camera.isOrthoGraphic = false;
        camera.fieldOfView = 40.0f;
        camera.nearClipPlane = 0.3f;
        camera.farClipPlane = 1000.0f;
    }

    private void Refresh()
    {
        // Old level pick data is dropped because a new node needs a fresh selection.
        m_levelPickData = null;
        m_expeditionUi.EnableShelter(false);
        m_curNodeId = GameClient.game_client_.player_.expedition_node_id_;
        // Once the run is passed (node at or below 0) the last node's opponent is loaded instead,
        // so the screen still has a name to show.
        bool hasCardData = GameClient.game_client_.getExpeditionInfo(m_curNodeId > 0 ? m_curNodeId : m_maxNodeId, ref m_sexpedition_info, ref m_card_display_infos);
        // 如果当前关卡还没生成卡牌，则重新生成
        if (m_curNodeId > 0 && !hasCardData)
        {
            EldaRaCore.HandleGMCmd("rerandExpeditionNode");
        }

        RefreshUI();
        // No opponent model is shown after the run is passed.
        if (!m_isPass)
        {
            CardShow();
        }
    }

    private void CardShow()
    {
        // The old model, its timers and the camera are cleared first, so repeated refreshes never
        // stack models or timers.
        DestoyAllPlayer();
        ResetCamera();

        GameClient.SCardData cardData = GameClient.game_client_.getCardData(m_sexpedition_info.display_card_sid_);
        if (cardData != null)
        {
            string realModelResName = PubMethod.GetRealModelRes(cardData.cardRes_);

            PlayerFashion fashion = null;
            int wingId = 0;
            int profId = 0;
            byte showFashion = 0;
            int artifactLv = -1;

            fashion = new PlayerFashion();
            // A fashion id at or below 0 falls back to GV_DefaultFashionGuid.
            fashion.guid_ = m_sexpedition_info.fashion_id_ > 0 ? m_sexpedition_info.fashion_id_ : (int)EldaRaCore.GetIntance().getGlobalVar("GV_DefaultFashionGuid");
            fashion.hair_plant_id_ = (short)m_sexpedition_info.hair_id_;
            fashion.custom_hair_color_ = m_sexpedition_info.hair_color_;
            fashion.body_plant_id_ = (short)m_sexpedition_info.body_id_;
            fashion.custom_body_color_ = m_sexpedition_info.body_color_;
            wingId = m_sexpedition_info.wing_id_;
            profId = m_sexpedition_info.pro_id_;

            showFashion = 1;
            artifactLv = m_sexpedition_info.weapon_level_;

            PlayerModelInfoData playerInfo = new PlayerModelInfoData();
            playerInfo.PlayerRes = realModelResName;
            playerInfo.PlayerFashionData = fashion;
            playerInfo.WingId = wingId;
            playerInfo.ProfId = profId;
            playerInfo.ShowFashion = showFashion == 1;
            playerInfo.artifactLv = artifactLv;

            EldaRaCore.GetIntance().GetCharacterFactory().CreateCharacter(AssetType.AT_Player, playerInfo, (_obj) =>
            {
                if (null == _obj)
                {
                    return;
                }

                // All eight clips load asynchronously and each callback counts itself; only the
                // callback that brings the count to the list size builds the character manager.
                int count = 0;
                List<UnityEngine.AnimationClip> animClipList = new List<UnityEngine.AnimationClip>();
                for (int i = 0; i < m_animNameList.Count; i++)
                {
                    EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(m_animNameList[i], AssetType.AT_Clip, (clip, _params) =>
                    {
                        // Clips are added in the order the callbacks fire, and a failed load still
                        // adds null and still counts.
                        animClipList.Add(clip as UnityEngine.AnimationClip);
                        count++;

                        if (count == m_animNameList.Count)
                        {
                            m_characterMgr = new CRCharacterMgr(_obj as UnityEngine.GameObject, animClipList, m_oppentPos);
                            // The model's own clips are used when their names exist in
                            // m_animNameList. Otherwise card_sex_ 2 falls back to the Girl01 pair
                            // at indexes 4 and 5 and every other value to the Boy01 pair at 0 and
                            // 1; for example "Player_Boy02" finds "Player_Boy02_Ggzj02" in the
                            // list.
                            string idle1AnimName = realModelResName + "_Ggzj02";
                            string idle2AnimName = realModelResName + "_Ggzj02_Idle";
                            if (!m_animNameList.Contains(idle1AnimName))
                            {
                                idle1AnimName = cardData.card_sex_ == 2 ? m_animNameList[4] : m_animNameList[0];
                            }
                            if (!m_animNameList.Contains(idle2AnimName))
                            {
                                idle2AnimName = cardData.card_sex_ == 2 ? m_animNameList[5] : m_animNameList[1];
                            }
                            m_playAnimNameList = new List<string>();
                            m_playAnimNameList.Add(idle1AnimName);
                            m_playAnimNameList.Add(idle2AnimName);

                            // The entrance animation plays through a clone camera while the
                            // original is hidden; the attack button stays hidden until the idle
                            // loop starts.
                            m_cameraClone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(m_camera);
                            CameraAdapter TCameraCloneScript = TGCommonFunc.AddSingleComponent<CameraAdapter>(m_cameraClone);
                            CameraAdapter.AddFastBloom(m_cameraClone);
                            if (TCameraCloneScript != null)
                            {
                                TCameraCloneScript.ResetRefreshCameraRect();
                            }

                            if (m_camera != null)
                            {
                                m_camera.SetActive(false);
                            }

                            if (m_expeditionUi != null)
                            {
                                m_expeditionUi.ShowAttackBtn(false);
                            }

                            if (m_cameraClone != null && m_characterMgr != null)
                            {
                                m_characterMgr.PlayAnim(m_playAnimNameList[0], m_cameraClone.GetComponent<UnityEngine.Camera>());
                                // The timer fires after the entrance clip's length in seconds and
                                // is stored in m_timerId so DestoyAllPlayer can cancel it.
                                float length = m_characterMgr.GetAnimLength(m_playAnimNameList[0]);
                                m_timerId = TimerHelper.SetTimer(() =>
                                {
                                    // ResetCamera can destroy or replace the cameras before the
                                    // timer fires, so the switch is skipped when either one is
                                    // gone.
                                    if (m_camera != null && m_cameraClone != null)
                                    {
                                        // Copying the clone's settings into the original keeps the
                                        // view where the entrance animation left it before the
                                        // clone is destroyed.
                                        m_camera.GetComponent<UnityEngine.Camera>().CopyFrom(m_cameraClone.GetComponent<UnityEngine.Camera>());
                                        m_camera.SetActive(true);
                                        UnityEngine.Object.DestroyImmediate(m_cameraClone);
                                        if (m_characterMgr != null)
                                        {
                                            m_characterMgr.PlayAnim(m_playAnimNameList[1], m_camera.GetComponent<UnityEngine.Camera>());
                                        }

                                        if (m_expeditionUi != null)
                                        {
                                            m_expeditionUi.ShowAttackBtn(true);
                                        }
                                    }
                                }, length);
                            }
                        }
                    });
                }
            });
        }
        else
        {
            EldaRaCore.LogWarning(string.Format("GameClient.game_client_.getCardData({0}) is null", m_sexpedition_info.display_card_sid_));
        }
    }

    /// <summary>
    /// 返回是否可以领取过关奖励
    /// </summary>
    /// <returns></returns>
    private static bool CanGetPassReward()
    {
        // The round drop lookup of type 103 marks a claimable reward with isRiskDrop equal to 1;
        // RefreshPassReward reads the same flag to enable its button.
        bool result = false;
        List<GameClient.PlayerReward> itemDropList = null;
        byte isRiskDrop = 0;
        EldaRaCore.GetIntance().getRoundDropRewardByType((byte)103, ref isRiskDrop, ref itemDropList);
        result = isRiskDrop == 1;

        return result;
    }

    /// <summary>
    /// 刷新通关奖励的状态
    /// </summary>
    private void RefreshPassRewardState()
    {
        if (m_expeditionUi != null)
        {
            // Keeps the pass reward entry on the main screen in step with the server flag.
            m_expeditionUi.ShowPassRewardActive(CanGetPassReward());
        }
    }

    /// <summary>
    /// 刷新星数奖励的状态
    /// </summary>
    private void RefreshStarRewardState()
    {

        if (m_expeditionUi != null)
        {
            // Keeps the star reward entry on the main screen in step with the claimable rewards.
            m_expeditionUi.ShowStarRewardActive(HasStarRewardCanGet());
        }
    }

    public void RefreshUI()
    {
        // Reads progress again because server replies can move the node between refreshes.
        m_curNodeId = GameClient.game_client_.player_.expedition_node_id_;
        ExpeditionData data = new ExpeditionData();
        data.m_chances = GetExpeditionResetTimes() - GameClient.game_client_.player_.expedition_reset_times_;
        data.m_totalStep = m_maxNodeId;
        // A node outside 1..max shows the last step: with 15 nodes, node 16 or node 0 both show
        // step 15.
        int curStep = m_curNodeId > 0 && m_curNodeId <= data.m_totalStep ? m_curNodeId : data.m_totalStep;
        data.m_curStep = curStep;
        // Difficulty type 0 is shown as normal; any other value is not.
        data.m_normal = GameClient.game_client_.player_.expedition_difficulty_type_ == 0;
        data.m_challengerName = m_sexpedition_info.playerName_;
        Dictionary<string, string>.Enumerator enumerator = m_degreeNameDict.GetEnumerator();
        // Walks the dictionary until the counter reaches curStep, so step 3 shows the third key in
        // enumeration order.
        int index = 0;
        while (enumerator.MoveNext())
        {
            index++;
            if (index == curStep)
            {
                break;
            }
        }
        data.m_degreeLabel = enumerator.Current.Key;
        data.m_starNum = EldaRaCore.GetIntance().getExpTotalStar();

        m_expeditionUi.SetData(data);

        // Uses the raw node rather than curStep, so a passed run still shows step 15 while
        // counting as passed.
        m_isPass = m_curNodeId <= 0 || m_curNodeId > m_maxNodeId;
        m_expeditionUi.ShowAttackBtn(false);
        m_expeditionUi.ShowTitle(!m_isPass);
        m_expeditionUi.EnableChallengeBtn(!m_isPass);
        m_expeditionUi.ShowPassPanel(m_isPass);
        // The product is truncated toward zero: best node 12 with factor 0.5 gives node 6 as the
        // mop-up target.
        m_canMopupNode = (int)(GameClient.game_client_.player_.last_expedion_node_ * m_mopFactor);//可扫荡的关卡

        // Mop-up is offered only from nodes before the target, while the target is above 1 and
        // uses remain; with target 6, nodes 1 to 5 qualify.
        m_canMopUp = m_curNodeId > 0 && m_canMopupNode > 1 && m_curNodeId < m_canMopupNode && m_canMopupTimes > 0;
        m_expeditionUi.ShowMopUpBtn(m_canMopUp);
        RefreshPassRewardState();
        RefreshStarRewardState();
        m_expeditionUi.RepositionBtnOnRight();
    }
    /// <summary>
    /// 销毁本次出现的玩家和NPC
    /// </summary>
    private void DestoyAllPlayer()
    {
        // Both timers are killed before the manager is released so that no pending callback plays
        // an animation on a released model.
        TimerHelper.KillTimer(m_timerId);
        TimerHelper.KillTimer(m_timerId2);

        m_timerId = -1;
        m_timerId2 = -1;

        if (m_characterMgr != null)
        {
            m_characterMgr.ReleaseCRCMgr();
        }

        m_characterMgr = null;

        if (m_expeditionUi != null)
        {
            m_expeditionUi.ShowAttackBtn(false);
        }
    }

    private void HandleFinishCreateExpedition()
    {
        // The open dialog is hidden first so Refresh shows the new node without an old selection
        // on top.
        m_expeditionBlackStyleUI.Hide();
        Refresh();
    }


    /// <summary>
    /// 血瓶动画播放结束时添加血瓶
    /// </summary>
    /// <param name="cardId"></param>
    private void handleExpeditionAddHpEnd(int cardId)
    {
        // Runs only while the heal/revive list is visible; otherwise the message is ignored.
        if (m_expeditionAddHpUI != null && m_expeditionAddHpUI.gameObject.activeSelf)
        {
            ExpeditionAddHpData addHpData = m_expeditionAddHpUI.Data;
            if (addHpData != null && addHpData.itemDataList != null)
            {
                for (int i = 0; i < addHpData.itemDataList.Count; i++)
                {
                    if (addHpData.itemDataList[i].headData.Id == cardId)
                    {
                        // The card's health fraction is re-read and clamped to 0..1; with max HP
                        // 2000 and fraction 0.75 the label becomes "1500/2000".
                        float curPercent = GameClient.game_client_.getPlayerCardDeadFlag(cardId, 1);
                        curPercent = UnityEngine.Mathf.Clamp01(curPercent);
                        addHpData.itemDataList[i].healthPercent = curPercent;

                        int hp_max_ = (int)GetCardMaxHp(cardId);

                        addHpData.itemDataList[i].health = string.Format("{0}/{1}", (int)(hp_max_ * curPercent), hp_max_);
                        addHpData.itemDataList[i].showAddHpFx = true;
                    }
                    // Every row, matched or not, has hasTimes cleared once one heal or revive
                    // completes.
                    addHpData.itemDataList[i].hasTimes = false;
                }
            }
            m_expeditionAddHpUI.SetData(addHpData, false);
        }
    }

    /// <summary>
    /// 过关奖励发放成功
    /// </summary>
    private void handleExpeditionRoundReward()
    {
        if (m_expeditionPassRewardUI != null)
        {
            m_expeditionPassRewardUI.ShowReward();
        }

        RefreshPassReward();
        RefreshPassRewardState();
    }

    /// <summary>
    /// 处理关卡难度选择信息的服务器返回
    /// </summary>
    private void HandleExpeditionSelectInfoCmd()
    {
        // Always three candidates, indexes 0 to 2, which line up with the three star variables in
        // starLuaVars.
        m_levelPickData = new List<ExpeditionLevelPickItemData>();
        // The same struct is passed by ref on each pass and refilled by getExpeditionSelectInfo.
        GameClient.SExpeditionInfo sExpeditionInfo = default(GameClient.SExpeditionInfo);
        for (int i = 0; i < 3; i++)
        {
            EldaRaCore.GetIntance().getExpeditionSelectInfo(i, ref sExpeditionInfo);
            ExpeditionLevelPickItemData itemData = new ExpeditionLevelPickItemData();
            itemData.index = i;
            itemData.name = sExpeditionInfo.playerName_;
            itemData.fightNum = sExpeditionInfo.fight_ability_.ToString();
            itemData.starNum = EldaRaCore.GetIntance().getGlobalVar(starLuaVars[i]).ToString();
            m_levelPickData.Add(itemData);
        }

        // RefreshUI runs first so m_canMopUp reflects the new progress before the choice below.
        RefreshUI();
        // After a reset, the mop-up prompt replaces the level pick; the flag is cleared only in
        // that branch, so it stays set if mop-up is not possible.
        if (m_needShowMopUp && m_canMopUp)
        {
            ShowMopUpTextDialog();
            m_needShowMopUp = false;
        }
        else
        {
            DialogShow(EExpeditionDialogType.LevelPick, m_levelPickData);
        }
    }

    /// <summary>
    /// 是否开逍遥锦囊奖励
    /// </summary>
    /// <param name="items"></param>
    private void handleExpReward(int nType,List<GameClient.PlayerReward> items)
    {
        // The reward type chooses the dialog: 1 goes through DialogShow, 2 and 5 update box counts
        // after the reward dialog closes, and 3 and 4 show mop-up results and free the Next
        // button.
        switch (nType)
        {
            case 1://普通宝箱

                DialogShow(EExpeditionDialogType.FreeBox, items);
                break;
            case 2://付费宝箱（过关斩将）
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(items, false, () =>
                {
                    // After a paid box reward closes, one open is added to the open box's node,
                    // and the dialog closes once no opens remain: max 3 and used 3 gives 0.
                    if (m_expeditionPayBoxUI != null && m_expeditionPayBoxUI.Data != null)
                    {
                        AddBoxUsedTimes(m_expeditionPayBoxUI.Data.nodeId, 1);
                        ExpeditionPayBoxItemData nData = m_expeditionPayBoxUI.Data;
                        nData.usedTimes = GetBoxUsedTimes(m_expeditionPayBoxUI.Data.nodeId);
                        m_expeditionPayBoxUI.SetData(nData);

                        if (m_expeditionPayBoxUI.Data.maxTimes - m_expeditionPayBoxUI.Data.usedTimes <= 0)
                        {
                            ClosePayBox();
                        }
                    }
                    //扫荡中
                    if (m_expeditionBlackStyleUI != null && m_expeditionBlackStyleUI.GetCurType() == EExpeditionDialogType.PayBoxInMopUp)
                    {
                        ExpeditionPayBoxInMopupUI miu = (ExpeditionPayBoxInMopupUI)m_expeditionBlackStyleUI.GetDialogUi(EExpeditionDialogType.PayBoxInMopUp);
                        if (miu != null && miu.Data != null && miu.Data.boxItemDatas != null)
                        {
                            ExpeditionPayBoxInMopupData data1 = miu.Data;
                            for (int i = 0; i < data1.boxItemDatas.Count; i++)
                            {
                                data1.boxItemDatas[i].usedTimes = GetBoxUsedTimes(data1.boxItemDatas[i].nodeId);
                            }

                            DialogShow(EExpeditionDialogType.PayBoxInMopUp, data1);
                        }
                    }
                },
                "Plan1", false, false);
                break;
            case 3://奖励：一键扫荡
                ExpeditionLevelRewardData levelRewardData = new ExpeditionLevelRewardData();
                levelRewardData.levelCount = GetMopUpNodeCount();
                
                levelRewardData.itemNormalDataList = PubMethod.GetItemNormalDataList(items, false, "Plan1");
                DialogShow(EExpeditionDialogType.LevelRewardInMopUp, levelRewardData);

                // The scan flag is cleared here so CheckPayBoxTabShowInMopUp rescans the range of
                // this sweep.
                m_hasSetMopUpStepInfo = false;
                CheckPayBoxTabShowInMopUp();
                m_nextBtnCooling = false;
                break;
            case 4://奖励，扫荡中
                ExpeditionLevelRewardData boxRewardData = new ExpeditionLevelRewardData();
                boxRewardData.levelCount = GetMopUpNodeCount();
                boxRewardData.itemNormalDataList = PubMethod.GetItemNormalDataList(items, false, "Plan1");
                DialogShow(EExpeditionDialogType.BoxRewardInMopUp, boxRewardData);
                CheckPayBoxTabShowInMopUp();
                m_nextBtnCooling = false;
                break;
            case 5://已付费宝箱扫荡问事
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(items, false, () =>
                {
                    if (m_expeditionBlackStyleUI != null && m_expeditionBlackStyleUI.GetCurType() == EExpeditionDialogType.PayBoxInMopUp)
                    {
                        ExpeditionPayBoxInMopupUI miu = (ExpeditionPayBoxInMopupUI)m_expeditionBlackStyleUI.GetDialogUi(EExpeditionDialogType.PayBoxInMopUp);
                        if (miu != null && miu.Data != null && miu.Data.boxItemDatas != null)
                        {
                            ExpeditionPayBoxInMopupData data1 = miu.Data;
                            for (int i = 0; i < data1.boxItemDatas.Count; i++)
                            {
                                // Each node in the list gains the count sent with the last
                                // openExpBoxs, for example 2 opens per node.
                                AddBoxUsedTimes(data1.boxItemDatas[i].nodeId, m_openPayBoxsTimes);
                                data1.boxItemDatas[i].usedTimes = GetBoxUsedTimes(data1.boxItemDatas[i].nodeId);
                            }

                            DialogShow(EExpeditionDialogType.PayBoxInMopUp, data1);
                        }
                    }
                },
                "Plan1", false, false);
                break;
            default:
                {
                    RewardBoxDialogUIMgr.GetInstance().ShowDialog(items, false, null, "Plan1", false, false);
                }
                break;
        }
    }


    /// <summary>
    /// 获取当前的一键扫荡的关卡数
    /// </summary>
    /// <returns></returns>
    private int GetMopUpNodeCount()
    {
        int count = 0;
        int startNode = EldaRaCore.GetIntance().getMopupNode();
        int endNode = EldaRaCore.GetIntance().getMopupEndNode();
        // The end node is exclusive: start 2 and end 7 give 5 nodes.
        count = endNode - startNode;
        return count;
    }

    /// <summary>
    /// 处理服务器回调
    /// </summary>
    /// <param name="nType"></param>
    private void handleExpRefresh(int nType)
    {
        // Types 1 and 2 refer to the node just left (current node minus 1); types 3 and 4 cover
        // the mop-up range; 5 and 6 answer a skill purchase; 100 reports a star change.
        int curNodeId = GameClient.game_client_.player_.expedition_node_id_;
        switch (nType)
        {
            case 1://开宝箱
                // The box count for the node is reset to 0 before its dialog is built, so earlier
                // opens are not carried over.
                InitBoxUsedTimes(curNodeId - 1);
                ExpeditionPayBoxItemData boxdata = GetExpeditionPayBoxItemData(curNodeId - 1);
                if (boxdata != null)
                {
                    DialogShow(EExpeditionDialogType.PayBox, boxdata);
                }

                break;
            case 2://开技能
                ExpeditionSkillPickData skData = GetExpeditionSkillPickData(curNodeId - 1);
                if (skData != null)
                {
                    skData.times = 1;
                    DialogShow(EExpeditionDialogType.SkillPick, skData);
                }
                break;
            case 3://开始扫荡
                int startNode = EldaRaCore.GetIntance().getMopupNode();
                int endNode = EldaRaCore.GetIntance().getMopupEndNode();

                ExpeditionPayBoxInMopupData dataMu = new ExpeditionPayBoxInMopupData();
                dataMu.levelCount = endNode - startNode;
                dataMu.boxItemDatas = new List<ExpeditionPayBoxItemData>();
                // Each node in the mop-up range gets its box count reset, and only nodes with a
                // pay box are listed.
                for (int i = startNode;i < endNode;i++)
                {
                    InitBoxUsedTimes(i);
                    ExpeditionPayBoxItemData muData = GetExpeditionPayBoxItemData(i);
                    if (muData != null)
                    {
                        dataMu.boxItemDatas.Add(muData);
                    }
                }

                // With no boxes to show, the flow goes straight on by requesting fresh info.
                if (dataMu.boxItemDatas.Count == 0)
                {
                    SendUpdateExpInfo();
                }
                else
                {
                    DialogShow(EExpeditionDialogType.PayBoxInMopUp, dataMu);
                }

                m_nextBtnCooling = false;

                break;
            case 4://扫荡中开技能

                int statrNode = EldaRaCore.GetIntance().getMopupNode();
                int _endNode = EldaRaCore.GetIntance().getMopupEndNode();

                ExpeditionSkillPickData skDataMu = null;
                // The first node in range that has a skill pick provides the dialog, and times
                // records how many nodes in the range offer one.
                for (int i = statrNode; i < _endNode; i++)
                {
                    skDataMu = GetExpeditionSkillPickData(i);
                    if (skDataMu != null)
                    {
                        break;
                    }
                }

                if(skDataMu != null)
                {
                    //赋值有可开技能的关卡数
                    skDataMu.times = GetSkillPickTimes(statrNode, _endNode);
                    DialogShow(EExpeditionDialogType.SkillPickInMopUp, skDataMu);
                }

                CheckPayBoxTabShowInMopUp();

                m_nextBtnCooling = false;
                break;
            case 5://购买技能成功
                // The explicit cast needs the current dialog to be a skill pick UI.
                ExpeditionSkillPickUI uiSkill = (ExpeditionSkillPickUI)m_expeditionBlackStyleUI.GetDialogUi(m_expeditionBlackStyleUI.GetCurType());
                if (uiSkill != null)
                {
                    ExpeditionSkillPickData skillData = uiSkill.Data;
                    if (skillData != null && skillData.skillDataList != null)
                    {
                        skillData.starNum = EldaRaCore.GetIntance().getExpTotalStar();
                        for (int i = 0; i < skillData.skillDataList.Count; i++)
                        {
                            // Only the entry matching both the stored skill id and node id is
                            // marked bought.
                            if (skillData.skillDataList[i].skillId == m_pickSkillId && skillData.skillDataList[i].nodeId == m_pickSkillNodeId)
                            {
                                skillData.skillDataList[i].hasBuy = true;
                            }
                        }
                        // Redrawn without the opening animation so only the bought state changes.
                        skillData.playAnimation = false;
                        DialogShow(m_expeditionBlackStyleUI.GetCurType(), skillData);
                    }
                }
                m_pickSkillId = -1;
                m_pickSkillNodeId = -1;
                break;
            case 6://购买技能失败
                PublicDialogSys.GetInstance().ShowFlashDialog("技能已经存在");
                m_pickSkillId = -1;
                m_pickSkillNodeId = -1;
                break;
            case 100://剩余星数改变,可能会改变技能购买状态
                int starNum = EldaRaCore.GetIntance().getExpTotalStar();
                // An open skill pick dialog is redrawn so affordability follows the new star
                // total; the main screen's star count is updated in every case.
                if (m_expeditionBlackStyleUI.GetCurType() == EExpeditionDialogType.SkillPick ||
                    m_expeditionBlackStyleUI.GetCurType() == EExpeditionDialogType.SkillPickInMopUp)
                {
                    ExpeditionSkillPickUI ui = (ExpeditionSkillPickUI)m_expeditionBlackStyleUI.GetDialogUi(m_expeditionBlackStyleUI.GetCurType());
                    if (ui != null)
                    {
                        ExpeditionSkillPickData pickSkillData = ui.Data;
                        if (pickSkillData != null && pickSkillData.skillDataList != null)
                        {
                            pickSkillData.starNum = starNum;
                            pickSkillData.playAnimation = false;
                            DialogShow(m_expeditionBlackStyleUI.GetCurType(), pickSkillData);
                        }
                    }
                }

                if (m_expeditionUi != null)
                {
                    m_expeditionUi.RefreshStarNum(starNum);
                }
                break;
        }
    }

    /// <summary>
    /// 获取关卡内拥有开技能的次数
    /// </summary>
    /// <param name="startNode"></param>
    /// <param name="endNode"></param>
    /// <returns></returns>
    private int GetSkillPickTimes(int startNode, int endNode)
    {
        int result = 0;
        // Counts nodes in [startNode, endNode) with a skill pick: nodes 3 and 5 inside [2, 7) give
        // 2.
        for (int i = startNode; i < endNode; i++)
        {
            if (HasSkillPick(i))
            {
                result += 1;
            }
        }
        return result;
    }

    /// <summary>
    /// 处理服务器通知，过关星数奖励领取
    /// </summary>
    /// <param name="is_notice">1:表示需要指示领取进度，2：表示需要刷新领取状态</param>
    /// <param name="guids"></param>
    private void handleExpeditionStarReward(byte is_notice, List<int> guids)
    {
        // A null list does nothing at all, not even the red dot refresh.
        if (guids != null)
        {
            // A value of 1 also shows one combined reward dialog built from every id in the list.
            if (is_notice == 1)
            {
                List<ItemNormalData> itemNormalDataList = new List<ItemNormalData>();
                int cost = 0;
                for (int i = 0; i < guids.Count; i++)
                {
                    cost = 0;
                    List<GameClient.PlayerReward> itemRewardList = null;
                    int ret = GameClient.showExpeditionStarRewardByGuid(guids[i], ref cost, ref itemRewardList);
                    if (ret == 1)
                    {
                        itemNormalDataList.AddRange(PubMethod.GetItemNormalDataList(itemRewardList, false, string.Empty));
                    }
                }

                RewardBoxDialogUIMgr.GetInstance().ShowDialog(itemNormalDataList, false, null);
            }

            // If the star reward list is showing, the listed ids are marked claimed without
            // re-sorting the list.
            if (m_expeditionBlackStyleUI != null && m_expeditionBlackStyleUI.GetCurType() == EExpeditionDialogType.StarReward)
            {
                ExpeditionStarRewardUI sruUI = (ExpeditionStarRewardUI)m_expeditionBlackStyleUI.GetDialogUi(EExpeditionDialogType.StarReward);
                if (sruUI != null)
                {
                    ExpeditionStarRewardData data = sruUI.Data;
                    if (data != null && data.rewardDataList != null)
                    {
                        data.reposition = false;
                        for (int i = 0; i < data.rewardDataList.Count; i++)
                        {
                            if (guids.Contains(data.rewardDataList[i].id))
                            {
                                data.rewardDataList[i].hasGet = true;
                                data.rewardDataList[i].canGet = false;
                            }
                        }

                        DialogShow(EExpeditionDialogType.StarReward, data);
                    }
                }
            }

            RefreshStarRewardState();
        }
    }

    /// <summary>
    /// 获取出现技能的关卡信息
    /// </summary>
    /// <param name="nodeId"></param>
    /// <returns></returns>
    private ExpeditionSkillPickData GetExpeditionSkillPickData(int nodeId)
    {
        ExpeditionSkillPickData skData = null;
        // Null when the node has no skill pick; otherwise four choices built from getExpSkillSelID
        // indexes 0 to 3.
        if (HasSkillPick(nodeId))
        {
            GameClient.SExpeditionDrop sExpeditionDrop = GetSExpeditionDrop(nodeId);
            skData = new ExpeditionSkillPickData();
            skData.starNum = EldaRaCore.GetIntance().getExpTotalStar();
            skData.playAnimation = true;
            skData.skillDataList = new List<ExpeditionSkillPickItemData>();
            for (int i = 0; i < 4; i++)
            {
                GameClient.SExpeditionSkill sEpxeditionSkill = GetSExpeditionSkill(i);
                ExpeditionSkillPickItemData itemData = new ExpeditionSkillPickItemData();
                itemData.bgName = sEpxeditionSkill.m_pbgName;
                // Costs come from the node's drop row, one column per choice index.
                itemData.cost = GetSExpeditionSkillCost(sExpeditionDrop, i);
                itemData.skillDesc = sEpxeditionSkill.m_pskillDesc;
                itemData.skillIcon = sEpxeditionSkill.m_pskillIcon;
                itemData.skillId = sEpxeditionSkill.m_nID;
                itemData.skillName = sEpxeditionSkill.m_pskillNameIcon;
                // A value string such as "10" is shown as "10%"; an empty value stays empty.
                itemData.skillValue = !string.IsNullOrEmpty(sEpxeditionSkill.m_pskillValue) ? sEpxeditionSkill.m_pskillValue + "%" : string.Empty;
                // The node id comes from the drop row's m_nPassID, which is the value OnSkillPick
                // later sends with buyExpSkill.
                itemData.nodeId = sExpeditionDrop.m_nPassID;
                itemData.hasBuy = false;
                skData.skillDataList.Add(itemData);
            }
        }

        return skData;
    }

    /// <summary>
    /// 获取关卡宝箱数据
    /// </summary>
    /// <param name="nodeId"></param>
    private ExpeditionPayBoxItemData GetExpeditionPayBoxItemData(int nodeId)
    {
        ExpeditionPayBoxItemData box = null;
        // Null when the node has no paid drop; otherwise cost, max opens and the locally tracked
        // opens are filled from the box table.
        if (HasPayBox(nodeId))
        {
            GameClient.SExpeditionBox sExpeditionBox = GetSExpeditionBox(nodeId);
            box = new ExpeditionPayBoxItemData();
            if (!sExpeditionBox.Equals(null))
            {
                box.nodeId = sExpeditionBox.m_nPassID;
                box.costMoney = sExpeditionBox.m_nCoin;
                box.usedTimes = GetBoxUsedTimes(box.nodeId);
                box.maxTimes = sExpeditionBox.m_nNum;
            }
        }

        return box;
    }

    /// <summary>
    /// 返回宝箱开启的次数
    /// </summary>
    /// <param name="nodeId"></param>
    /// <returns></returns>
    private int GetBoxUsedTimes(int nodeId)
    {
        int result = 0;
        // Nodes never initialised count as 0 opens.
        result = m_boxUsedTimes.ContainsKey(nodeId) ? m_boxUsedTimes[nodeId] : 0;

        return result;
    }

    private void InitBoxUsedTimes(int nodeId)
    {
        // Overwrites any earlier count, so calling it again clears the node.
        m_boxUsedTimes[nodeId] = 0;
    }

    /// <summary>
    /// 增加宝箱某关卡的使用次数
    /// </summary>
    /// <param name="nodeId"></param>
    /// <param name="times"></param>
    private void AddBoxUsedTimes(int nodeId,int times)
    {
        // Counts for unknown nodes are dropped rather than added.
        if (m_boxUsedTimes.ContainsKey(nodeId))
        {
            m_boxUsedTimes[nodeId] += times;
        }
    }

    /// <summary>
    /// 关闭宝箱界面
    /// </summary>
    private void ClosePayBox()
    {
        if (m_expeditionPayBoxUI != null)
        {
            m_expeditionPayBoxUI.Destroy();
            m_expeditionPayBoxUI = null;
        }

        // While the mop-up box list is showing, no refresh is requested here, so the mop-up flow
        // continues through Next.
        if (m_expeditionBlackStyleUI == null || m_expeditionBlackStyleUI.GetCurType() != EExpeditionDialogType.PayBoxInMopUp)
        {
            CheckDialogShow();
        }
    }

    /// <summary>
    /// 节点是否有普通宝箱
    /// </summary>
    /// <param name="nodeId"></param>
    /// <returns></returns>
    private bool HasFreeBox(int nodeId)
    {
        bool result = false;
        GameClient.SExpeditionBox sExpeditionBox = GetSExpeditionBox(nodeId);
        // A node has a free box when any of its five free drop columns is above 0.
        if (sExpeditionBox.m_nFreeDrop1 > 0 ||
            sExpeditionBox.m_nFreeDrop2 > 0 ||
            sExpeditionBox.m_nFreeDrop3 > 0 ||
            sExpeditionBox.m_nFreeDrop4 > 0 ||
            sExpeditionBox.m_nFreeDrop5 > 0)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// 节点时否有开宝箱
    /// </summary>
    /// <param name="nodeId"></param>
    /// <returns></returns>
    private bool HasPayBox(int nodeId)
    {
        bool result = false;
        GameClient.SExpeditionBox sExpeditionBox = GetSExpeditionBox(nodeId);
        // A node has a paid box when any of its five paid drop columns is above 0.
        if (sExpeditionBox.m_nCostDrop1 > 0 ||
            sExpeditionBox.m_nCostDrop2 > 0 ||
            sExpeditionBox.m_nCostDrop3 > 0 ||
            sExpeditionBox.m_nCostDrop4 > 0 ||
            sExpeditionBox.m_nCostDrop5 > 0)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// 节点是否有开摇色子
    /// </summary>
    /// <param name="nodeId"></param>
    /// <returns></returns>
    private bool HasSkillPick(int nodeId)
    {
        bool result = false;
        // GetSExpeditionDrop starts from a default struct, so m_nPassID stays 0 unless the table
        // lookup fills it in.
        if (GetSExpeditionDrop(nodeId).m_nPassID > 0)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// 初始化Tab显示
    /// </summary>
    private void CheckPayBoxTabShowInMopUp()
    {
        // Each flag stops changing once it becomes true, so the scan reports whether any node in
        // [start, end) has that feature.
        if (!m_hasSetMopUpStepInfo)
        {
            m_hasFreeBox = false;
            m_hasPayBox = false;
            m_hasSkillPick = false;
            for (int i = EldaRaCore.GetIntance().getMopupNode(); i < EldaRaCore.GetIntance().getMopupEndNode();i++)
            {
                if (!m_hasFreeBox)
                {
                    m_hasFreeBox = HasFreeBox(i);
                }

                // Pay boxes count only when enabled; otherwise m_hasPayBox stays false for the
                // whole sweep.
                if(m_payBoxEnable && !m_hasPayBox)
                {
                    m_hasPayBox = HasPayBox(i);
                }

                if (!m_hasSkillPick)
                {
                    m_hasSkillPick = HasSkillPick(i);
                }
            }

            // The tab follows the global switch alone, not whether the range actually has a pay
            // box.
            m_expeditionBlackStyleUI.ShowPayBoxTab(m_payBoxEnable);
            m_hasSetMopUpStepInfo = true;
        }
    }

    private void CheckMopUpEnd()
    {
        // The end command is sent unless the flags show further stages in this sweep; dialog types
        // not listed here always end the sweep.
        bool send = true;
        if (m_expeditionBlackStyleUI.GetCurType() == EExpeditionDialogType.LevelRewardInMopUp)
        {
            // After the level rewards, the sweep continues if any free box, skill pick or pay box
            // exists; for example a free box alone still continues.
            send = !m_hasFreeBox && !m_hasSkillPick && !m_hasPayBox;

            if (!m_hasFreeBox && m_hasSkillPick)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("扫荡关卡未发现宝箱。");
            }
            else if (!m_hasFreeBox && !m_hasSkillPick)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("扫荡的关卡中未发现宝箱和锦囊。");
            }
        }
        else if (m_expeditionBlackStyleUI.GetCurType() == EExpeditionDialogType.BoxRewardInMopUp)
        {
            // After the box rewards, the sweep continues while skill picks or pay boxes remain.
            send = !m_hasSkillPick && !m_hasPayBox;

            if (!m_hasSkillPick && m_payBoxEnable && !m_hasPayBox)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("扫荡的关卡中未发现宝箱和锦囊。");
            }
            else if (!m_hasSkillPick)
            {
                if (!m_payBoxEnable || (m_payBoxEnable && m_hasPayBox))
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("扫荡关卡未发现锦囊妙计。");
                }
            }
        }
        else if (m_expeditionBlackStyleUI.GetCurType() == EExpeditionDialogType.SkillPickInMopUp)
        {
            ExpeditionSkillPickUI uiSkill = (ExpeditionSkillPickUI)m_expeditionBlackStyleUI.GetDialogUi(EExpeditionDialogType.SkillPickInMopUp);
            // After a skill pick, the sweep ends once at most one pick was counted and no pay box
            // remains; a missing dialog or data keeps the sweep going.
            send = uiSkill != null && uiSkill.Data != null && uiSkill.Data.times <= 1 && !m_hasPayBox;
            if (m_payBoxEnable)
            {
                if (send)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("扫荡关卡未发现宝箱。");
                }
            }
        }

        if (send)
        {
            SendMopUpEndCmd();
        }
        else
        {
            SendMopUpCmd();
        }
    }

    /// <summary>
    /// 获取关卡宝箱信息
    /// </summary>
    /// <param name="nodeId"></param>
    /// <returns></returns>
    private GameClient.SExpeditionBox GetSExpeditionBox(int nodeId)
    {
        GameClient.SExpeditionBox sExpeditionBox = default(GameClient.SExpeditionBox);
        // The box row is looked up by node and player level, so the same node can give different
        // boxes at different levels.
        EldaRaCore.GetIntance().getExpeditionBoxTable(nodeId, EldaRaCore.GetIntance().player_.player_level_, ref sExpeditionBox);
        return sExpeditionBox;
    }

    /// <summary>
    /// 获取
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private GameClient.SExpeditionSkill GetSExpeditionSkill(int index)
    {
        // The index selects one of the skills currently on offer; the id then looks up that
        // skill's table row.
        int skillId = EldaRaCore.GetIntance().getExpSkillSelID(index);
        return GetSExpeditionSkillById(skillId);
    }

    /// <summary>
    /// 获取
    /// </summary>
    /// <param name="nId"></param>
    /// <returns></returns>
    private GameClient.SExpeditionSkill GetSExpeditionSkillById(int nId)
    {
        GameClient.SExpeditionSkill sExpeditionSkill = default(GameClient.SExpeditionSkill);
        // Starts from a default struct, so an id with no row yields m_nID 0, which GetBuffInfo
        // skips.
        EldaRaCore.GetIntance().getExpeditionSkillTable(nId, ref sExpeditionSkill);
        return sExpeditionSkill;
    }

    /// <summary>
    /// 获取sexpedition_drop信息
    /// </summary>
    /// <param name="nodeId"></param>
    /// <returns></returns>
    private GameClient.SExpeditionDrop GetSExpeditionDrop(int nodeId)
    {
        GameClient.SExpeditionDrop sExpeditionDrop = default(GameClient.SExpeditionDrop);
        EldaRaCore.GetIntance().getExpeditionDropTable(nodeId, ref sExpeditionDrop);
        return sExpeditionDrop;
    }

    private int GetSExpeditionSkillCost(GameClient.SExpeditionDrop sExpeditionDrop, int index)
    {
        int cost = 0;
        // Indexes 0 to 3 map to m_nCost1 to m_nCost4; any other index costs 0.
        switch (index)
        {
            case 0:
                cost = sExpeditionDrop.m_nCost1;
                break;
            case 1:
                cost = sExpeditionDrop.m_nCost2;
                break;
            case 2:
                cost = sExpeditionDrop.m_nCost3;
                break;
            case 3:
                cost = sExpeditionDrop.m_nCost4;
                break;
            default:
                break;
        }

        return cost;
    }

    /// <summary>
    /// 本次回调完，弹出过关界面
    /// </summary>
    private void CheckDialogShow()
    {
        // Asks for fresh state so the server's reply decides the next dialog.
        SendUpdateExpInfo();
    }

    /// <summary>
    /// 显示过关界面
    /// </summary>
    private void DialogShow(EExpeditionDialogType dialogType, object data)
    {
        // The data object is cast to the type each dialog expects, so callers must pass the
        // matching payload.
        if (dialogType == EExpeditionDialogType.PayBox)
        {
            if (m_expeditionPayBoxUI == null)
            {
                m_expeditionPayBoxUI = new ExpeditionPayBoxUI(this);
            }
            m_expeditionPayBoxUI.SetData((ExpeditionPayBoxItemData)data);
        }
        else if (dialogType == EExpeditionDialogType.FreeBox)
        {
            // Closing the free box reward calls CheckDialogShow, which moves the flow on.
            RewardBoxDialogUIMgr.GetInstance().ShowDialog((List<GameClient.PlayerReward>)data, true, CheckDialogShow, "Plan1", false, false);
        }
        else
        {
            if (m_expeditionBlackStyleUI != null)
            {
                // All other kinds go to the shared dialog host, whose current type then changes to
                // dialogType.
                m_expeditionBlackStyleUI.SetContent(dialogType, data);
            }
        }
    }

    private void LoadExpeditionScene(int nodeId, System.Action loadedAction)
    {
        // The loading screen stays up until the level callback hides it.
        LoadingUIMgr.GetInstance().ShowLoading(true);
        LoadingUIMgr.GetInstance().SetLoadingProgress(0.5f);
        DestoyAllPlayer();
        // The scene rotates every node: node 1 loads Scene_Ggzj03, node 2 Scene_Ggzj, node 3
        // Scene_Ggzj02 and node 4 Scene_Ggzj03 again; nodes at or below 0 use the first.
        int levelIndex = nodeId > 0 ? (nodeId - 1) % m_sceneNameList.Count : 0;
        EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(m_sceneNameList[levelIndex], (sceneName) =>
        {
            // The camera is rebuilt after loading so it belongs to the new scene.
            ResetCamera();
            OnExpeditionLevelLoaded(nodeId);
            LoadingUIMgr.GetInstance().SetLoadingProgress(1.0f);

            LoadingUIMgr.GetInstance().ShowLoading(false);

            if (loadedAction != null)
            {
                loadedAction();
            }
        });
    }

    private void ExitExpedition()
    {
        // The loading screen is hidden later by ExitSys.
        LoadingUIMgr.GetInstance().ShowLoading(true);
        LoadingUIMgr.GetInstance().SetLoadingProgress(1.0f);
        DestoyAllPlayer();
        // Pairs with EnterCheckSys in EnterSys.
        EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.EXPEDITION);
        LobbySceneMgr.LoadLobbyLevel(OnLobbyLevelLoaded, false, LevelIdx.LOBBY);
    }

    private void OnLobbyLevelLoaded(int levelIdx)
    {
        // Scene data is cleared before returning to the previous system.
        EldaRaCore.GetIntance().GetDataMgr().m_sceneData = null;
        PubMethod.NormalBackToLastSysCall();
    }

    private void ShowMopUpTextDialog()
    {
        // The prompt counts the nodes skipped: target 6 reads "skip the first 5".
        PublicDialogSys.GetInstance().ShowTextDialog(string.Format("扫荡将直接跳过前{0}关，是否继续？", m_canMopupNode - 1), (type, para) =>
        {
            if (type == DialogEventType.RightBtn)
            {
                MopUp();
            }
            else
            {
                // Declining goes back to the level choice when one is stored.
                if (m_levelPickData != null)
                {
                    DialogShow(EExpeditionDialogType.LevelPick, m_levelPickData);
                }
            }
        }, TextDialogType.TwoBtn, 100, false, false, false, false, "确定");
    }

    private void MopUp()
    {
        // Loads the scene for the target node first, then asks the server for the first mop-up
        // step.
        LoadExpeditionScene(m_canMopupNode, () =>
        {
            SendMopUpCmd();
        });
    }

    private float GetCardMaxHp(int cardId)
    {
        float hp_max_ = 0;
        // getUnitProps fills both arrays, and the index of "hp_max_" is read from the second one.
        double[] props = new double[100];
        double[] multProps = new double[100];
        GameClient.game_client_.getUnitProps(
                    cardId,
                    (double[])props,
                    (double[])multProps);

        int idx = 0;
        idx = GameClient.game_client_.getPropIndex("hp_max_");
        hp_max_ = (float)multProps[idx];
        return hp_max_;
    }

    /// <summary>
    /// 刷新过关奖励界面
    /// </summary>
    private void RefreshPassReward()
    {
        List<GameClient.PlayerReward> itemDropList = null;
        byte isRiskDrop = 0;
        EldaRaCore.GetIntance().getRoundDropRewardByType((byte)103, ref isRiskDrop, ref itemDropList);

        GameClient.SUserPlayer sUserPlayer = EldaRaCore.GetIntance().player_;
        // Nothing is shown without drop data or a player; the dialog is created only once.
        if (itemDropList != null && sUserPlayer != null)
        {
            if (m_expeditionPassRewardUI == null)
            {
                m_expeditionPassRewardUI = new ExpeditionPassRewardUI();
            }

            int passTimes = sUserPlayer.expedition_pass_times_;

            ExpeditionPassRewardData rewardData = new ExpeditionPassRewardData();
            rewardData.rewardDatas = PubMethod.GetItemNormalDataList(itemDropList, false, "Plan1");
            // The round count fills both the {1} and {2} slots of the text.
            rewardData.progress = string.Format("主公累积通关{2}次即可获得意外收获（{0}/{1}）", passTimes, m_getExpeditionRound, m_getExpeditionRound);
            rewardData.canGet = isRiskDrop == 1;

            m_expeditionPassRewardUI.SetData(rewardData);
        }
    }

    private void ResetExpedition()
    {
        // The first node's scene loads before the reset command, and the flag makes the next level
        // choice reply offer mop-up instead.
        LoadExpeditionScene(1, () =>
        {
            EldaRaCore.HandleGMCmd("resetExpedition");
            m_needShowMopUp = true;
        });
    }

    private void Forward()
    {
        // The model and the squad dialog are removed before the system change event is sent.
        DestoyAllPlayer();
        EnemySquadDialogUIMgr.GetInstance().Destory();

        string playerImg = "requestExpedition";
        // Opens the formation system for an expedition fight, with "requestExpedition" as its text
        // argument.
        FormationSysPara para = new FormationSysPara(true,
                    FieldEnterType.EXPEDITION,
                    playerImg,
                    102,
                    -1,
                    1);
        GameEvent evt = new GameEvent() { EvtType = EventMainType.ChangeSys, Para = para };
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }


    /// <summary>
    /// 复活血瓶
    /// </summary>
    private void ShowAddHpDialog()
    {
        if (m_expeditionAddHpUI == null)
        {
            m_expeditionAddHpUI = new ExpeditionAddHpUI();
        }

        ExpeditionAddHpData data = new ExpeditionAddHpData();
        // The title and button text depend on which of the two special skills was picked.
        data.title = m_pickSkillId == ADDHPSKILLID ? "武将恢复" : "复活武将";
        data.itemDataList = new List<ExpeditionAddHpItemData>();

        List<GameCard> cardList = LazyUpChecker.GetSortedActivedCards(false);
        Dictionary<int, int> zhanliCache = LazyUpChecker.GetZhanLiCache();

        for (int i = 0; i < cardList.Count; i++)
        {
            int cardId = cardList[i].card_data_.card_sid_;
            float curPercent = GameClient.game_client_.getPlayerCardDeadFlag(cardId, 1);
            curPercent = UnityEngine.Mathf.Clamp01(curPercent);

            // The heal lists cards with health above 0 and at most 0.9999, for example 0.5 but not
            // 1.0; revive lists only cards at 0.
            bool isHp = m_pickSkillId == ADDHPSKILLID && curPercent <= 1 - EPSINON && curPercent > 0f;
            bool isRevive = m_pickSkillId == REVIVESKILLID && curPercent <= 0;
            if (isHp || isRevive)
            {
                ExpeditionAddHpItemData itemData = new ExpeditionAddHpItemData();
                itemData.headData = PubMethod.GetNormalCardHeadData(cardList[i], false);
                itemData.healthPercent = curPercent;
                // Combat power comes from the cache when it has the card, otherwise from
                // getUnitZhanLi.
                itemData.fightNum = zhanliCache != null && zhanliCache.ContainsKey(cardId) ? zhanliCache[cardId] : GameClient.game_client_.getUnitZhanLi(cardId);

                int hp_max_ = (int)GetCardMaxHp(cardId);

                itemData.health = string.Format("{0}/{1}", (int)(hp_max_ * curPercent), hp_max_);
                itemData.showAddHpFx = false;
                itemData.cost = m_pickSkillCost;
                itemData.skillId = m_pickSkillId;
                itemData.nodeId = m_pickSkillNodeId;
                itemData.buttonName = m_pickSkillId == ADDHPSKILLID ? "恢复" : "复活";
                itemData.hasTimes = true;
                data.itemDataList.Add(itemData);
            }
        }

        m_expeditionAddHpUI.SetData(data, true);
    }

    private string GetBuffInfo()
    {
        StringBuilder resultBuilder = new StringBuilder();

        int[] idList = new int[100];
        // getSkillList fills up to 100 ids; slots at 0 or below are skipped.
        EldaRaCore.GetIntance().getSkillList(idList);
        // skillName, addRate
        Dictionary<string, int> skillRespList = new Dictionary<string, int>();
        for (int i = 0; i < idList.Length; i++)
        {
            if(idList[i] > 0)
            {
                GameClient.SExpeditionSkill sExpeditionSkill = GetSExpeditionSkillById(idList[i]);//技能信息
                if (sExpeditionSkill.m_nID > 0 && sExpeditionSkill.m_nValueType > 0)
                {
                    int value = 0;
                    // A value that fails to parse stays 0 and is skipped along with non-positive
                    // values.
                    Int32.TryParse(sExpeditionSkill.m_pskillValue, out value);
                    if (value > 0)
                    {
                        // Values are summed by skill name: two skills named A with 5 and 10 give
                        // "A +15%".
                        if (skillRespList.ContainsKey(sExpeditionSkill.m_pskillName))
                        {
                            skillRespList[sExpeditionSkill.m_pskillName] += value;
                        }
                        else
                        {
                            skillRespList.Add(sExpeditionSkill.m_pskillName, value);
                        }
                    }
                }
            }
        }

        var dicator = skillRespList.GetEnumerator();

        // Entries are joined with line breaks and there is no trailing newline; with no entries
        // the result is empty.
        if(dicator.MoveNext())
        {
            resultBuilder.Append(string.Format("{0} +{1}%", dicator.Current.Key, dicator.Current.Value));
            while (dicator.MoveNext())
            {
                resultBuilder.AppendLine();
                resultBuilder.Append(string.Format("{0} +{1}%", dicator.Current.Key, dicator.Current.Value));
            }
        }
        

        return resultBuilder.ToString();
    }

    /// <summary>
    /// 星级奖励是否已经领取
    /// </summary>
    /// <param name="hasGetArray"></param>
    /// <param name="checkNum"></param>
    /// <returns></returns>
    private static bool StarRewardHasGet(int[] hasGetArray, int checkNum)
    {
        bool isHas = false;
        // Linear search; reward ids start at 1, so the zero slots of the array never match.
        for (int i = 0; i < hasGetArray.Length; i++)
        {
            if (checkNum == hasGetArray[i])
            {
                isHas = true;
                break;
            }
        }

        return isHas;
    }

    /// <summary>
    /// 是否有星数奖励可以领取
    /// </summary>
    /// <returns></returns>
    private static bool HasStarRewardCanGet()
    {
        bool hasReward = false;
        int[] rewardedStar = new int[10];
        GameClient.getExpeditionRewardedStar(GameClient.game_client_.local_client_id_, rewardedStar);
        int starNum = GameClient.getExpeditionMaxTotalStar(GameClient.game_client_.local_client_id_);
        int cost = 0;
        List<GameClient.PlayerReward> itemRewardList = null;
        int index = 1;
        // Uses the same id probe as OnStarReward but stops at the first claimable reward.
        while (true)
        {
            int ret = GameClient.showExpeditionStarRewardByGuid(index, ref cost, ref itemRewardList);
            if (ret == 1)
            {
                bool hasGet = StarRewardHasGet(rewardedStar, index);
                bool canGet = starNum >= cost && !hasGet;
                if (canGet)
                {
                    hasReward = true;
                    break;
                }
            }
            else
            {
                break;
            }

            index += 1;
        }

        return hasReward;
    }

    private void HandleExpeditionReviveCard(int cardId)
    {
        // Ignored when the respawn panel has never been opened.
        if (_respawnPanel != null)
        {
            _respawnPanel.HandleExpeditionReviveCard(cardId);
        }
    }

    private void UpdateRespawnRedSpot()
    {

    }

    public bool NeedShowRedSpot()
    {
        // Only checks that some revive item is held, not that the count covers the cost.
        if (GetRespawnItemCount() <= 0)
        {
            return false;
        }

        var allActiveCards = GameClient.game_client_.card_bag_.GetActivedCards();
        foreach (var i in allActiveCards.Keys)
        {
            // True as soon as one active card is accepted by FormationLogic.ExpeditionDC.
            if (FormationLogic.ExpeditionDC(i))
            {
                return true;
            }
        }

        return false;
    }

    public static void ShowNotEnoughItem2Respawn()
    {
        PublicDialogSys.GetInstance().ShowFlashDialog("复活道具不足");
    }

    public static int GetRespawnItemCount()
    {
        // The item id is read from a global variable and cast to ushort for the item bag lookup.
        int item = (int)EldaRaCore.GetIntance().getGlobalVar("GV_Expedition_ReviveItemID");
        return GameClient.game_client_.item_bag_.getItemCount((ushort)item);
    }

    public static int GetRespawnItemCost()
    {
        return (int)EldaRaCore.GetIntance().getGlobalVar("GV_Expedition_ReviveItemCost");
    }
}
