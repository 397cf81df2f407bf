/*
 * Runs the hero detail screen. Entry parameters pick a card and an opening tab, and the screen
 * then fills four tabbed panels (properties, skills, destiny, equipment) through
 * m_cardFuncHandlerDic, keyed by the UI's current tab. User actions arrive through the
 * ICardInfoSystem methods. These check local card, item and currency data, then issue text
 * commands through EldaRaCore.HandleGMCmd. Named messages registered in RegisterHandler trigger
 * refreshes of the cached equipment, pet and property dictionaries, and replay model, number and
 * dialog animations. m_cardId is the shared current card, and m_recordFightNum is stored before a
 * command so a later handler can animate from the old fight value to the new one.
 */
using System;
using UnityEngine;
using static GameClient;
using Utils;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Sub-system registered as ESubSys.CARDINFO. Its main UI object is kept in InteractedSysUiCacheMgr
/// between visits, while dialogs, camera, model and data dictionaries are rebuilt on EnterSys and
/// released on ExitSys.
/// </summary>
public class CardInfoSystem : SubSysBase, ICardInfoSystem
{
    /// <summary>
    /// Colour-tag format string: string.Format puts the text in {0}, and [-] closes the tag. Gray
    /// marks destiny entries whose level is 0, both on the left panel and in the destiny panel.
    /// </summary>
    private const string COLOR_GRAY = "[b2b2b2]{0}[-]";
    /// <summary>
    /// Used for active destiny names in the destiny tab and its detail view, where a level above 0
    /// picks this colour over gray.
    /// </summary>
    private const string COLOR_YELLOW = "[ffe957]{0}[-]";
    /// <summary>
    /// Used only for active destiny names in the left-panel list built by SetLeftPanelData.
    /// </summary>
    private const string COLOR_GREEN = "[5aff7d]{0}[-]";

    #region PublicData

    /// <summary>
    /// The six equipment slots in a fixed order. RefreshEquipmentItemDic walks this list to fill
    /// m_itemDataDic. Because SetLeftPanelData compares the count of ready slots with
    /// m_itemDataDic.Count, adding a slot here also raises the number that must be ready before
    /// rank-up is shown as possible.
    /// </summary>
    private static readonly List<GameClient.EEquipIndex> m_equipIndexList = new List<GameClient.EEquipIndex>()
    {
        GameClient.EEquipIndex.HeadSlot,
        GameClient.EEquipIndex.BodySlot,
        GameClient.EEquipIndex.ShoeSlot,
        GameClient.EEquipIndex.JewelrySlot,
        GameClient.EEquipIndex.WeaponSlot,
        GameClient.EEquipIndex.ClothesSlot,
    };

    /// <summary>
    /// Template display data per EquipmentState, built once by InitPlusIconDic. GetEquipmentDataDic
    /// starts each slot from the template of that slot's state, so a state missing from this table
    /// makes that lookup throw KeyNotFoundException.
    /// </summary>
    private Dictionary<int, CardEquipmentData> m_plusIconDic = null;


    /// <summary>
    /// Property keys listed on the property panel, in this order. RefreshPropDic turns each key
    /// into an array index through game_client_.getPropIndex and skips any key whose index is
    /// negative. The keys are passed on unchanged, including the bracketed suffixes, and double as
    /// translation keys and icon lookup keys in GetPropInfoList.
    /// </summary>
    public static readonly List<string> m_propsInfoList = new List<string>()
    {
        "command_",				//统御 = 0,
		"strengh_",				//统率 = 1,
		"intellect_",			//智力 = 2,
		"hp_max_",				//生命 = 3,
		"attack_[1]",			//攻击力 = 4,
		"attack_[2]",			//智力攻 = 5,
		"defence_[1]",			//防御力 = 6,
		"defence_[2]",          //智力防 = 7,
		"critical_",			//暴击 = 8,
		"anti_critical_",		//暴击防御 = 9,
		"hit_",					//命中 = 10,
		"dodge_",				//闪避 = 11,
		"anti_defence_[1]",		//穿甲 = 12,
		"anti_defence_[2]",     //智力穿甲 = 13,
		"state_hit_",			//攻击状态的概率 = 14,
		"state_dodge_",			//被攻击状态的概率 = 15,
		"vampire_",				//伤害吸血 = 16
		"heal_effect_",         //治疗效果 =19
		"speed_"                //速度
    };

    /// <summary>
    /// Maps CardInfoSysPara.m_childSysType to the tab the screen opens on. EnterSys indexes it
    /// directly, so any value other than 0 to 3 throws. The value 3 (equipment) also selects UI
    /// cache slot 0 instead of 1.
    /// </summary>
    private static readonly Dictionary<int, CardInfoSysFuncType> m_sysTypeToFuncTypeDic = new Dictionary<int, CardInfoSysFuncType>()
    {
        { 0, CardInfoSysFuncType.PropCase },
        { 1, CardInfoSysFuncType.SkillCase },
        { 2, CardInfoSysFuncType.DestinyCase },
        { 3, CardInfoSysFuncType.EquipCase }
    };

    /// <summary>
    /// Global-variable names that set how far below the hero level a skill must stay, for the
    /// passive and anger slots only. OnSkillUpgrade applies no hero-level gate to skills in other
    /// slots.
    /// </summary>
    private static readonly Dictionary<int, string> m_skillToLuaVarDic = new Dictionary<int, string>()
    {
        { (int)ESkillSlot.PassiveSlot, "GV_LearnSkillLevel_4" },
        { (int)ESkillSlot.AngerSlot, "GV_LearnSkillLevel_5" },
    };

    #endregion

    #region DialogData

    //[主系统]
    private CardInfoSysMainUI m_cardInfoSysUI = null;

    //[武将升级界面]
    private CardUpgradeSys m_cardUpgradeDialog = null;

    //[战斗力增加动画面板]
    private FightingValueChangeUI m_fightNumValueChange = null;
    //一键穿装备
    private OneKeyEquipSys m_oneKeyEquip = null;
    //通用碎片
    private CardMasterFragmentUI m_masterFragment = null;
    #endregion

    #region ModelData
    /// <summary>
    /// sid of the card on screen. Most panel builders fetch the card again from card_bag_ by this
    /// id rather than trusting m_gameCard, so changing it is enough to retarget every later
    /// refresh.
    /// </summary>
    private int m_cardId;
    /// <summary>
    /// Cached card object for m_cardId, reset on entry, on hero selection and on arrow navigation.
    /// RefreshEquipmentPetDic reads its level to decide which empty pet slots are unlocked.
    /// </summary>
    private GameCard m_gameCard = null;
    /// <summary>
    /// Skill selected on the skill tab. GetUnitSkill, SetSkillPanelData and OnSkillUpgrade all
    /// locate the skill by this id. It is reset to the skill at key 0 on entry and on hero
    /// selection, and arrow navigation keeps the same slot on the new card.
    /// </summary>
    private int m_skillId;
    /// <summary>
    /// Skill slot reported by HandleSkillOpen. The value 99 means no slot was opened, so
    /// OnLeftPanelAnimEnd shows a new skill in the rank-up dialog only when a slot opened since the
    /// last dialog, and it sets the value back to 99 afterwards.
    /// </summary>
    private byte m_openSkillSlot;
    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    private Vector3 m_lastMousePos;
    private bool m_isRect;
    /// <summary>
    /// Render camera instantiated in EnterSys and destroyed in ExitSys. CreateShow positions the
    /// model relative to it.
    /// </summary>
    private GameObject m_camera = null;
    /// <summary>
    /// Model and animation player for the current card. UpdateSys ticks it each frame, CreateShow
    /// rebuilds it, and ExitSys releases it.
    /// </summary>
    private CharacterAnimPlayer m_player = null;
    /// <summary>
    /// Slot chosen in OnClickEquipment. HandleClickItem reads it later to find the item and to
    /// build the equipItem command.
    /// </summary>
    private GameClient.EEquipIndex m_equipIndex;
    /// <summary>
    /// Equipment slot index mapped to that slot's state, item and required count.
    /// RefreshEquipmentItemDic rebuilds it from scratch, and GetEquipmentDataDic, OnClickEquipment
    /// and HandleClickItem read it.
    /// </summary>
    private Dictionary<int, CardEquipmentItemData> m_itemDataDic = null;
    /// <summary>
    /// Pet slot index mapped to its state, pet id and display data, rebuilt by
    /// RefreshEquipmentPetDic.
    /// </summary>
    private Dictionary<int, EquipmentPetData> m_equipmentPetDataDic = null;
    /// <summary>
    /// Current base and bonus value of each property key, refilled by RefreshPropDic.
    /// </summary>
    private Dictionary<string, CardPropGroups> m_getPropNameToValueDic = null;
    /// <summary>
    /// Property values from before the latest RefreshPropDic. SetUpPropInfo subtracts these from
    /// the current values to list what went up.
    /// </summary>
    private Dictionary<string, CardPropGroups> m_recordPropNameToValueDic = null;

    /// <summary>
    /// 详细页面数据
    /// </summary>
    private readonly Dictionary<int, CardEventHandler> m_cardFuncHandlerDic;

    /// <summary>
    /// Active cards in CardsBagSys.SortCard order. GetHeroesDataList refreshes it, and OnArrowClick
    /// steps through it with wrap-around.
    /// </summary>
    private List<GameCard> m_gameCardSortList;

    /// <summary>
    /// Time.time of the last skill-point label refresh. The starting value -1 lets the first
    /// skill-tab update refresh at once.
    /// </summary>
    private float m_skillPointTime = -1;

    /// <summary>
    /// Timer that ends the equip particle effect. OnEndEquipParticle and ExitSys kill it.
    /// </summary>
    private int m_timerID = 0;

    private int m_changeRoleID = 0;

    /// <summary>
    /// Lines of the form "name  + value" built by SetUpPropInfo for the property-increase popup.
    /// </summary>
    private List<string> m_propUpList = null;

    /// <summary>
    /// Animates the fight number on the property panel. EnterSys creates it for non-equipment
    /// entries, and SetNumLerper creates it when it is missing.
    /// </summary>
    private NumLepHelper m_numLerper = null;

    //武将升级前的战力
    private int m_recordFightNum = 0;
    //进阶时的武将ID
    private int m_recordCardID = 0;
    //进阶时的武将星级
    private byte m_recordStar = 0;

    /// <summary>
    /// Animation clips for the model: the idle clip first and the show clip second, each added only
    /// if it loads. Handlers check Count &gt; 1 before playing index 1.
    /// </summary>
    private List<AnimationClip> m_clipList = null;
    /// <summary>
    /// True while the model is idle and may start the show clip. Handlers clear it before playing
    /// the clip, and ReturnToIdle or CreateShow set it again, so results that arrive close together
    /// do not restart the clip.
    /// </summary>
    private bool m_returnToIdle = false;

    /// <summary>
    /// Slots that one-key equip is about to fill, collected in GetOneKeyEquipUI and handed to
    /// OnLeftPanelEquiped when the result arrives.
    /// </summary>
    private List<EEquipIndex> m_list = null;
    /// <summary>
    /// Pending equip request: 1 for a single equipItem command, 2 for equipAllItems, 0 otherwise.
    /// HandleCardDressUpItem animates only for 1 and HandleEquipAllItemsCmd only for 2, and each
    /// sets it back to 0.
    /// </summary>
    private int m_equip = 0;

    /// <summary>
    /// Set when the screen is left by the back button. That path calls LeaveCheckSys unless it
    /// returns to the cards bag, and ExitSys calls it only when this flag is false, so a back press
    /// never makes two calls.
    /// </summary>
    private bool m_backClick = false;
    /// <summary>
    /// Entry parameters kept for OnBackToLastSys, and cleared in ExitSys.
    /// </summary>
    private CardInfoSysPara m_para = null;
    /// <summary>
    /// Set by GetEquipmentDataDic to true when at least one equipment slot holds fewer items than
    /// it needs. OnRankUpBtn refuses rank-up while it is true, so it reflects the most recent
    /// SetLeftPanelData call.
    /// </summary>
    private bool m_isOK = false;
    /// <summary>
    /// Confirmation dialog for rank-up, created on first use and reused afterwards.
    /// </summary>
    private UITextDialogPanel m_textDialogPanel = null;
    /// <summary>
    /// Gates everything about destiny: the destiny toggle, the left-panel destiny list and
    /// SetDestinyPanelData.
    /// </summary>
    private bool m_showDestiny = true;
    #endregion

    /// <summary>
    /// Binds each tab type to its panel builder. A tab type with no entry here makes every
    /// m_cardFuncHandlerDic[(int)GetFuncType()]() call throw KeyNotFoundException while that tab is
    /// active.
    /// </summary>
    public CardInfoSystem() : base(ESubSys.CARDINFO) // 主ui sys 和 模型的类型
    {
        m_cardFuncHandlerDic = new Dictionary<int, CardEventHandler>()
        {
            { (int)CardInfoSysFuncType.PropCase, new CardEventHandler(SetPropPanelData) },
            { (int)CardInfoSysFuncType.SkillCase, new CardEventHandler(SetSkillPanelData) },
            { (int)CardInfoSysFuncType.DestinyCase, new CardEventHandler(SetDestinyPanelData) },
            { (int)CardInfoSysFuncType.EquipCase, new CardEventHandler(SetEquipPanelData) }
        };
    }

    /// <summary>
    /// Scratch list that GetItemFrag fills with fragment items. GetEquipmentDataDic reads it per
    /// slot and clears it afterwards.
    /// </summary>
    private List<ItemData> m_getFragItems;

    /// <summary>
    /// OnArrowClick sets this to 0 through the registered sub-system instance when the card
    /// changes.
    /// </summary>
    public int weaponIndex;
    public CardEquipType weaponIndex_0;
    /// <summary>
    /// Destiny entries of the current card, rebuilt and sorted by SetLeftPanelData.
    /// SetDestinyPanelData shows this list as it stands, so SetLeftPanelData must have run for the
    /// same card first.
    /// </summary>
    private List<CardDestinyData> m_cardDestinyDataList = new List<CardDestinyData>();
    #region Interface
    void ICardInfoSystem.OnBackToLastSys()
    {
        // Must be set before NormalBackToLastSysCall, which leads to ExitSys, so that ExitSys
        // skips its own LeaveCheckSys call.
        m_backClick = true;

        // Returning to the cards bag skips LeaveCheckSys here, and since m_backClick is already
        // set, ExitSys skips it too.
        if (m_para != null && m_para.m_lastSys != ESubSys.CARDSBAG)
            EldaRaCore.LeaveCheckSys(ELimitSystemType.LIMITSYS_PLAYER);
        PubMethod.NormalBackToLastSysCall();
    }

    /// <summary>
    /// 切换分页
    /// </summary>
    void ICardInfoSystem.OnToggleClick()
    {
        // Draws the newly selected tab from current data, then lets the guide advance.
        m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// 看选中的技能ID
    /// </summary>
    /// <param name="skillID"></param>
    void ICardInfoSystem.OnSelectSkill(int skillID)
    {
        // Selecting a skill only changes m_skillId. The skill panel is then rebuilt around it.
        m_skillId = skillID;
        SetSkillPanelData();
    }

    /// <summary>
    /// 技能升级
    /// </summary>
    /// <param name="bgName"></param>
    void ICardInfoSystem.OnSkillUpgrade(string bgName)
    {
        // Checks run in a fixed order, and the first failure shows a message and stops: the skill
        // system is open, the skill data exists, the card exists, there is a next level and the
        // slot is not SummonSlot, the skill is not at max level, the rank has unlocked the slot,
        // then coin, soul, the hero-level margin, and finally skill points. Only the last step
        // issues skillLevelUp.
        SSkillData skill_data = game_client_.getSkillData(m_skillId, 255);
        SSkillData next_skill_data = null;
        // A non-null result means the skill system is still locked, and its data supplies the
        // warning text.
        SLimitSystemData limitData = NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.LIMITSYS_PLAYER_SKILL);
        if(limitData != null)
        {
            string warning = PubMethod.GetUnOpenWarningString(limitData);
            PublicDialogSys.GetInstance().ShowFlashDialog(warning);
            GuideSys.GetInstance().ExcuteNextGuide();
            return;
        }
        if (null == skill_data)
        {
            return;
        }
        GameCard gd = game_client_.card_bag_.getGameCard(m_cardId);
        if (null == gd)
        {
            return;
        }
        // GetSkillSlot returns SummonSlot when the skill is not among the card's rank skills, and
        // the check below then skips the whole upgrade branch.
        ESkillSlot slotIndex = GetSkillSlot(gd, skill_data);
        // A null result for level + 1 means no higher level exists in the data, which also skips
        // the upgrade branch.
        next_skill_data = game_client_.getSkillData(skill_data.skill_id_, skill_data.skill_show_level_ + 1);
        if (next_skill_data != null && slotIndex != ESkillSlot.SummonSlot)
        {
            if (!EldaRaCore.GetIntance().isMaxLevelSkill(m_cardId, (int)slotIndex))
            {
                UnitSkill Targetskill = GetUnitSkill(gd);

                if (null == Targetskill)
                    return;
                // A non-zero flag_ holds the rank that unlocks the slot. Its EQualityLevel name is
                // translated into the warning.
                if (Targetskill.flag_ != 0)
                {
                    string pattern = "需要晋升到 [1]  官阶解锁";
                    string warningStr = pattern.Replace("[1]", TGLocalDataManager.GetLocalDataMap<LanguageMap>().Translate(((EQualityLevel)Targetskill.flag_).ToString()));
                    PublicDialogSys.GetInstance().ShowFlashDialog(warningStr);
                    GuideSys.GetInstance().ExcuteNextGuide();
                    return;
                }
                // The cost row is keyed by slot and current level, so it gives the price of going
                // from this level to the next.
                SSkillLevelData skill_leveldata = game_client_.getSSkillLevelData((int)slotIndex, skill_data.skill_show_level_);
                if (skill_leveldata == null)
                    return;

                if (skill_leveldata.cost_coin_ <= game_client_.player_.coin_)
                {
                    // Coin is checked first. A soul shortfall opens the soul top-up window, while
                    // a coin shortfall opens the get-path dialog in the outer else.
                    if (skill_leveldata.cost_soul_ > game_client_.player_.soul_)
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.JingPoLack);
                        GuideSys.GetInstance().ExcuteNextGuide();
                        return;
                    }

                    int cardLevel = (int)gd.game_card_.card_level_;
                    string globalVarString = string.Empty;
                    if (m_skillToLuaVarDic != null && m_skillToLuaVarDic.ContainsKey((int)slotIndex))
                    {
                        globalVarString = m_skillToLuaVarDic[(int)slotIndex];
                    }

                    if (!string.IsNullOrEmpty(globalVarString))
                    {
                        // Example: skill level 3 and a global value of 2 give limitLevel 5. A
                        // level-5 hero is refused with a message naming level 6 (cardLevel + 1),
                        // and a level-6 hero passes.
                        int limitLevel = skill_data.skill_show_level_ + (int)game_client_.getGlobalVar(globalVarString);
                        if (cardLevel <= limitLevel)
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog(string.Format("武将需达到{0}级才可升级", cardLevel + 1));
                            GuideSys.GetInstance().ExcuteNextGuide();
                            return;
                        }
                    }

	                // With no skill points left, a purchase offer opens instead. The ingot price
	                // comes from getPlayerBuyCurrencyCost, the amount from
	                // GV_BuySkillPointIncrease, and the "buySkillPoint" tag is the same one
	                // HandleMessageImpl checks on the alert's confirm.
	                if (game_client_.player_.skill_Point_num_ == 0)
	                {
		               
                        const byte itemType = (byte)CurrenciesHelper.SCALE_TYPE_SKILL_POINT; //技能点
		                byte calType = 3; 
		                int needIngot = game_client_.getPlayerBuyCurrencyCost(itemType, 0, 0, ref calType);
		                int addPoint = (int)EldaRaCore.GetIntance().getGlobalVar("GV_BuySkillPointIncrease");
		                 List<string> strList = new List<string>(){
		                         "[ffdc5a]" + needIngot.ToString() + "[-]",
		                         "[e0edf3]" + addPoint + "[-]点技能点"
		                     };
		                    string iconName = string.Empty;
				            UIAtlas iconAtlas = null;
				            string frameName = string.Empty;
				            // Fetches the skill-point icon for the offer window. Only the icon
				            // name is used.
				            PubMethod.GetIconNameAndAtlas(ECostType.COST_POINT, 0, out iconName, out iconAtlas, out frameName);
				            List<string> iconList = new List<string>();
				            iconList.Add(iconName);
				            ResourcesLackSys.GetInstance().ShowFunctionWindow(
				                (byte)CurrenciesHelper.SCALE_TYPE_SKILL_POINT, strList, iconList, 
				                "技能点购买", "buySkillPoint", "取 消", "确 定");
	                }
	                else
	                {
                        // Stores the fight value before the command so HandleSkillLevelUp can
                        // animate from it to the new value.
                        m_recordFightNum = game_client_.getUnitZhanLi(m_cardId);
                        EldaRaCore.HandleGMCmd("skillLevelUp " + gd.game_card_.card_sid_ + " " + (byte)slotIndex);
	                }
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowGetPathDialog(ECostType.COST_COIN);
                }
            }
            else
            {
                LanguageMap languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
                PublicDialogSys.GetInstance().ShowFlashDialog(languageMap.Translate("SkillUpgrade_MaxLevel"));
            }
        }
        // Also reached when the skill is at its last level or in the summon slot, so the guide
        // advances on those paths as well.
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// 增加玩家经验
    /// </summary>
    void ICardInfoSystem.OnAddPlayerExp()
    {
        // The current tab's builder is passed as the refresh callback, so the tab is drawn again
        // after experience is added.
        GetCardUpgradeSys().ShowCardUpgrade(m_cardId, m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// 进阶
    /// </summary>
    void ICardInfoSystem.OnRankUpBtn()
    {
        // Checks in order: card level against the rank-up limit, coin, then material shortage
        // (m_isOK, from the last left-panel refresh). After that a confirmation dialog opens, and
        // cardOfficialRankUp is issued only when it is confirmed.
        GameCard gameCard = game_client_.card_bag_.getGameCard(m_cardId);
        if(gameCard == null)
        {
            return;
        }

        SOfficialRankUp rankUpData = game_client_.getOfficialRankUp(m_cardId, gameCard.game_card_.card_official_rank_);
        if ( rankUpData == null )
        {
            return;
        }
        if ( rankUpData.leader_level_limit_ > gameCard.game_card_.card_level_ )
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("该武将等级不足！无法晋升！");
            return;
        }
        if ( rankUpData.cost_coin_ > game_client_.player_.coin_ )
        {
            PublicDialogSys.GetInstance().ShowGetPathDialog(ECostType.COST_COIN);
            return;
        }
        if (m_isOK)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("材料不足！无法晋升！");
            return;
        }
        if (m_textDialogPanel == null)
        {
            m_textDialogPanel = new UITextDialogPanel();
        }

        // Shows the coin cost as the dialog text. The first callback confirms and the second only
        // closes the dialog.
        m_textDialogPanel.Show(1, "晋升官阶", string.Format("{0}", rankUpData.cost_coin_), () =>
        {
            EldaRaCore.HandleGMCmd("cardOfficialRankUp " + m_cardId);
            m_textDialogPanel.Hide();
        }, () =>
        {
            m_textDialogPanel.Hide();
        });
        GuideSys.GetInstance().ExcuteNextGuide();
    }


    /// <summary>
    /// 增加突破武将需求的武将碎片
    /// </summary>
    void ICardInfoSystem.OnAddDebrisBtn()
    {
        // Opens the get-path dialog for the fragment item of the current card.
        ShowGetPathDialog(m_cardId);
    }

    /// <summary>
    /// 升星
    /// </summary>
    void ICardInfoSystem.OnUpStarBtn()
    {
        // Only the fragment count is checked here. The coin cost is shown in the confirmation
        // dialog and checked in OnStarUp once the player confirms.
        GameCard gameCard = game_client_.card_bag_.getGameCard(m_cardId);
        if(gameCard == null)
        {
            return;
        }
        
        SCardStarData starData = EldaRaCore.GetCardStarData(gameCard.game_card_.card_star_level_);
        if(starData == null)
        {
            return;
        }
        ushort fragmentSid = gameCard.card_data_.fragment_id_;
        int fragmentNum = game_client_.item_bag_.getItemCount(fragmentSid);
        // Example: 12 fragments against next_fragment_num_ 20 refuses with a message, while 20 or
        // more opens the confirmation.
        if(fragmentNum < starData.next_fragment_num_)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("武将信物不足，无法升星！");
            GuideSys.GetInstance().ExcuteNextGuide();
            return;
        }

        m_cardInfoSysUI.ShowCheckDialog(OnStarUp, starData.next_coin_.ToString());
        GuideSys.GetInstance().ExcuteNextGuide();
    }


    /// <summary>
    /// 播放切换武将的动画
    /// </summary>
    void ICardInfoSystem.OnHeroesBtn(int cardID)
    {
        // Switches to another card: asks for its skill points, leaves the star tab for non-leader
        // cards, resets the skill to key 0, refreshes the equipment, pet and property dictionaries
        // before the UI reads them, draws the tab and rebuilds the model.
        m_cardId = cardID;        
        EldaRaCore.HandleGMCmd("getSkillPoint " + m_cardId);
        m_gameCard = game_client_.card_bag_.getGameCard(cardID);
        // Only the leader card may stay on the star tab. Any other card falls back to the property
        // tab.
        if ( !(game_client_.isLeaderCard(m_cardId)) && m_cardInfoSysUI.GetFuncType() == CardInfoSysFuncType.StarCase )
        {
            m_cardInfoSysUI.SetSelectPanel(CardInfoSysFuncType.PropCase);
        }
        
        // Reads the skill at key 0 of official_rank_skill_, which throws if that key is missing.
        m_skillId = game_client_.card_bag_.getGameCard(m_cardId).official_rank_skill_[0].skill_data_.skill_id_;
        RefreshEquipmentItemDic();
        RefreshEquipmentPetDic();
        // Passing false copies the previous card's values into the record dictionary.
        RefreshPropDic(false);
        m_cardInfoSysUI.SetSelectHeroInfo(cardID);
        m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();
        CreateShow();
    }

    void ICardInfoSystem.OnClickEquipment(EEquipIndex index)
    {
        // Stored for HandleClickItem, which runs when the get-path dialog's center button is
        // pressed.
        m_equipIndex = index;
        // The indexer throws if the slot is missing from m_itemDataDic.
        CardEquipmentItemData selectedEquData = m_itemDataDic[(int)index];
        LanguageMap lm = TGLocalDataManager.GetLocalDataMap<LanguageMap>();

        // A slot whose item icon name is "question" opens no dialog and does not advance the
        // guide.
        if (selectedEquData != null && selectedEquData.m_itemData.itemIcon_ != "question")
        {
            string tempStr = lm.Translate("CardInfoSys_Equip");
            tempStr = lm.Translate("CardInfoSys_Equiped");
            ushort itemsid = selectedEquData.m_itemData.sitem_data_.item_sid_;
           
            // The slot's required count is passed to the get-path dialog.
            int maxNum = selectedEquData.equipmentMaxNum;
            PublicDialogSys.GetInstance().ShowGetPathDialog(itemsid, HandleClickItem,
                                                            ESubSys.CARDINFO,
                                                            maxNum, false);
            GuideSys.GetInstance().ExcuteNextGuide();
        }
    }


    void ICardInfoSystem.OnClickEquipmentPet(EPetSlot index)
    {

        // The slot state decides the dialog: an open slot lists pets to equip, an occupied slot
        // opens its protection dialog for the equipped pet id, and a locked slot only flashes its
        // reason.
        if (m_equipmentPetDataDic.ContainsKey((int)index))
        {
            EquipmentPetData equipmentData = m_equipmentPetDataDic[(int)index];
            if (equipmentData != null)
            {
                if (equipmentData.state == EquipmentState.EQUIPMENT_CANEQUIP)
                {
					// The fight value is stored before a pet is attached so
					// HandlePetCombineCardCmd can animate any gain.
					m_recordFightNum = game_client_.getUnitZhanLi(m_cardId);
                    PetSelectDialogMgr.GetInstance().Show(m_cardId, index);
                }
                else if (equipmentData.state == EquipmentState.EQUIPMENT_CANHOLD)
                {
					// Also stored before the protection dialog, whose uncombine result animates in
					// HandlePetUncombineCardCmd.
					m_recordFightNum = game_client_.getUnitZhanLi(m_cardId);
                    PetProtectionDialogMgr.GetInstance().Show(equipmentData.pid, index);

                }
                else if (equipmentData.state == EquipmentState.EQUIPMENT_UNEQUIPED_PROTECT)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog(equipmentData.unEquipedReason);
                }
            }
        }
        GuideSys.GetInstance().ExcuteNextGuide();
    }


    void ICardInfoSystem.OnStarPropBtn()
    {
        
    }


    void ICardInfoSystem.OnActiveStarBtn()
    {
        // Finds the next star image: guid 1 when the current index has no data, otherwise index +
        // 1.
        int playerImageIndex = game_client_.player_.player_image_index_;
        SStarImageData starImageData = null;
        starImageData = game_client_.getStarImageDataByGuid(playerImageIndex);
        SStarImageData nextStarImageData;

        if(starImageData == null)
        {
            nextStarImageData = game_client_.getStarImageDataByGuid(1);
        }
        else
        {
            nextStarImageData = game_client_.getStarImageDataByGuid(playerImageIndex + 1);
        }

        // Requirements are checked in order (battle stars, coin, then the player card's official
        // rank), and the first one not met flashes its message.
        int field_score = game_client_.player_.player_field_score_;
        long coin = (long)game_client_.player_.coin_;
        GameCard playerGameCard = game_client_.getPlayerGameCard();
        if (playerGameCard == null)
            return;
        if (nextStarImageData != null)
        {
            LanguageMap languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
            if (field_score < nextStarImageData.need_battle_star_)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(languageMap.Translate("StarSys_LessBattleStar"));
                return;
            }
            else if (coin < nextStarImageData.need_coin_)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(languageMap.Translate("StarSys_LessCoin"));
                return;
            }
            else if(playerGameCard.game_card_.card_official_rank_ < nextStarImageData.need_officialRank_)
            {
                string rule = GetRule((byte)nextStarImageData.need_officialRank_);
                PublicDialogSys.GetInstance().ShowFlashDialog(rule);
                return;
            }
            else
            {
                // Example: with current index 4 and every requirement met, issues
                // "playerImageActive 5".
                EldaRaCore.HandleGMCmd("playerImageActive " + (playerImageIndex + 1));
            }
        }

    }


    void ICardInfoSystem.OnShowHeroesBtn(bool show)
    {
        // Only hiding the hero list triggers work, which redraws the left panel.
        if (show)
        {
            return;
        }
        SetLeftPanelData();
    }


    void ICardInfoSystem.OnSkillUpgradeItem(int itemID)
    {
    }

	void ICardInfoSystem.OnCloseCompositeDialog()
	{
	}

    void ICardInfoSystem.OnArrowClick(bool left)
    {
        // Moves to the previous or next card in m_gameCardSortList, wrapping at both ends, and
        // keeps the same skill slot selected on the new card.
        int index = 0;
        GameCard player = game_client_.card_bag_.getGameCard(m_cardId);
        if(player == null)
        {
            return;
        }

        // Starting value, kept when m_skillId is not among the current card's rank skills.
        ESkillSlot slotIndex = ESkillSlot.SkillSlots;
        if (null != player.official_rank_skill_)
        {
            foreach (var item in player.official_rank_skill_)
            {
                if (item.Value.skill_data_.skill_id_ == m_skillId)
                {
                    slotIndex = (ESkillSlot)item.Key;
                    break;
                }
            }
        }
        if (null != player.official_rank_skill_)
        {
            foreach (var item in player.official_rank_skill_)
            {
                if (item.Value.skill_data_.skill_id_ == m_skillId)
                {
                    slotIndex = (ESkillSlot)item.Key;
                    break;
                }
            }
        }

        // Example with 4 cards: the card at 0 going left lands on 3, and the card at 3 going right
        // lands on 0. If the current card is not found, index stays 0 and the first card is
        // chosen.
        for (int i = 0; i < m_gameCardSortList.Count; i++)
        {
            if (m_gameCardSortList[i].game_card_.card_sid_ == m_cardId)
            {
                if (left)
                {
                    index = i - 1;
                    if (index < 0)
                    {
                        index = m_gameCardSortList.Count - 1;
                        break;
                    }
                }
                else
                {
                    index = i + 1;
                    if (index >= m_gameCardSortList.Count)
                    {
                        index = 0;
                        break;
                    }
                }
            }
        }

        m_cardId = m_gameCardSortList[index].game_card_.card_sid_;
        // The equipment tab does not show skill points, so the request is skipped there.
        if (m_cardInfoSysUI.GetFuncType() != CardInfoSysFuncType.EquipCase)
        {
            EldaRaCore.HandleGMCmd("getSkillPoint " + m_cardId);
        }
        // Resets weaponIndex on the instance registered with EldaRaCore, not necessarily on this
        // object.
        CardInfoSystem temp = EldaRaCore.GetIntance().GetSubSys<CardInfoSystem>();

        if (null != temp)
        {
            temp.weaponIndex = 0;
        }
        
        m_gameCard = m_gameCardSortList[index];
        if(!(game_client_.isLeaderCard(m_cardId)) && m_cardInfoSysUI.GetFuncType() == CardInfoSysFuncType.StarCase)
        {
            m_cardInfoSysUI.SetSelectPanel(CardInfoSysFuncType.PropCase);
        }
        // Throws if the new card has no skill at the same slot key.
        m_skillId = m_gameCardSortList[index].official_rank_skill_[(int)slotIndex].skill_data_.skill_id_;

        // Keeps the UI's skill toggle on the preserved slot.
        m_cardInfoSysUI.ReworkSkillToggle((int)slotIndex);
        RefreshEquipmentItemDic();
        RefreshEquipmentPetDic();
        RefreshPropDic(false);
        m_cardInfoSysUI.SetSelectHeroInfo(m_cardId);
        // Unlike OnHeroesBtn, also redraws the left panel, which rebuilds m_cardDestinyDataList
        // for the new card before the tab draws.
        SetLeftPanelData();
        m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();
        CreateShow();
    }

    void ICardInfoSystem.OnCloseSkillUpgradeDialog()
    {
    }

    void ICardInfoSystem.OnCompositeItem(int itemID)
    {
        // The command is issued only when the item exists and coin covers cost_coin_. Otherwise, a
        // missing item included, the gold-shortage window opens.
        ItemData itemData = game_client_.getItemData((ushort)itemID);
        if (itemData != null && game_client_.player_.coin_ >= itemData.sitem_data_.cost_coin_)
        {
            // Example: "synthItem <item_effect_> <itemID> 1", always asking for one item.
            string temp = string.Format("synthItem {0} {1} {2}", itemData.sitem_data_.item_effect_, itemID, 1);
            EldaRaCore.HandleGMCmd(temp);
        }
        else
        {
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack);
        }
    }

    void ICardInfoSystem.OnUseMasterFragment(int count, int masterFragmentID)
    {
        // Clamps the request to what is held. Example: asking for 5 while holding 3 converts 3.
        // Holding 0 shows the no-fragment message instead.
        int itemCount = game_client_.item_bag_.getItemCount((ushort)masterFragmentID);
        itemCount = itemCount >= count ? count : itemCount;
        if (itemCount != 0)
        {
            string temp = string.Format("changeCardFragment {0} {1}", m_cardId.ToString(), itemCount.ToString());
            EldaRaCore.HandleGMCmd(temp);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("主公，您还没有万能碎片呢!");
        }
    }

    /// <summary>
    /// 兑换万能碎片
    /// </summary>
    void ICardInfoSystem.OnShowMasterFragmentUI()
    {
        // The true argument asks the UI to set up its description text. HandleChangeCardFragment
        // passes false to skip it.
        GetMasterFragmentUI().SetData(m_cardId, true);
    }

    #endregion

    #region RegisterHandler
    /// <summary>
    /// 消息注册
    /// </summary>
    protected override void RegisterHandler()
    {
        // Subscribes to alert-window events and maps message names to handlers. Each lambda casts
        // m_paraList entries by position, so a message with other types or fewer entries throws.
        // HandleEquipItemCmd, for example, reads the card from index 1, the slot from 2 and the
        // item from 0.
        base.RegisterHandler();
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.CommonAlertWinEvent);
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"HandleEquipItemCmd", (serverData) => { HandleCardDressUpItem((int)serverData.m_paraList[1], (GameClient.EEquipIndex)(byte)serverData.m_paraList[2], (int)serverData.m_paraList[0]); } },
            {"HandleCardLevelUpCmd", (serverData) => { HandleCardLevelUpCmd((int)serverData.m_paraList[0], (byte)serverData.m_paraList[1]); } },
            {"HandleCardStarCmd", (serverData) => { HandleCardStarCmd((int)serverData.m_paraList[0], (byte)serverData.m_paraList[1]); } },
            {"HandleCardOfficialRankUpCmd", (serverData) => { HandleCardOfficialRankUpCmd((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (int)serverData.m_paraList[2]); } },
            {"HandleSkillLevelUp", (serverData) => { HandleSkillLevelUp((int)serverData.m_paraList[0], (GameClient.ESkillSlot)(int)serverData.m_paraList[1]); } },
            {"HandleCardExpChangeCmd", (serverData) => { HandleCardExpChangeCmd((int)serverData.m_paraList[0], (float)serverData.m_paraList[1]); } },
            {"HandleChangeItemCmd", (serverData) => { HandleChangeItemCmd(); } },
            {"HandleDelItemCmd", (serverData) => { HandleDelItemCmd(); } },
            {"HandlePlayerFieldScoreChangeCmd",(serverData) => { HandlePlayerFieldScoreChangeCmd((int)serverData.m_paraList[0]); } },
            {"HandleSkillOpen", (serverData) => { HandleSkillOpen((int)serverData.m_paraList[0], (byte)serverData.m_paraList[1]); } },
            {"HandleSynthEquip", (serverData) => { HandleSynthEquip((int)serverData.m_paraList[0]); } },
            {"HandleGetSkillPoint", (serverData) => { HandleGetSkillPoint((float)serverData.m_paraList[0], (long)serverData.m_paraList[1]); } },
            {"HandleUpdateBuySkillPointTimeCmd", (serverData) => { HandleUpdateBuySkillPointTimeCmd((int)serverData.m_paraList[0]);}},
            {"HandleEquipAllItemsCmd", (serverData) => { HandleEquipAllItemsCmd(); } },
            {"HandleCoinChangeCmd", (serverData) => {
 // A coin change redraws any non-equipment tab. The equipment tab instead goes through
 // RefreshBasicData, which refreshes it with type 3.
 if (this.m_cardInfoSysUI != null && null!= this.m_cardFuncHandlerDic&&this.m_cardInfoSysUI.GetFuncType() != CardInfoSysFuncType.EquipCase)
                                                                       { m_cardFuncHandlerDic[(int)this.m_cardInfoSysUI.GetFuncType()](); }
                                                                       else if (this.m_cardInfoSysUI != null && this.m_cardInfoSysUI.GetFuncType() == CardInfoSysFuncType.EquipCase)
                                                                       {RefreshBasicData();}
                                                                } },
            {"HandleChangeCardFragment", (serverData) => {HandleChangeCardFragment((int)serverData.m_paraList[0], (int)serverData.m_paraList[1]);}},
            {"HandlePetCombineCardCmd",(serverData) => { HandlePetCombineCardCmd((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (byte)serverData.m_paraList[2]); } },
            {"HandlePetUncombineCardCmd",(serverData) => { HandlePetUncombineCardCmd((int)serverData.m_paraList[0], (byte)serverData.m_paraList[1]); } },
            {"handleEquipStrengthen",(serverData) => {HandleEquipStrengthen((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (byte)serverData.m_paraList[2], (int)serverData.m_paraList[3]);}},
            {"handleEquipStrengthenBreak",(serverData) => {HandleEquipStrengthenBreak((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (byte)serverData.m_paraList[2]);}},
            {"handleEquipFeedExp",(serverData) => { HandleEquipFeedExp((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (byte)serverData.m_paraList[2]);}},
            {"handleEquipAwaken",(serverData) => { HandleEquipAwaken((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (byte)serverData.m_paraList[2]);}},
            {"handleEquipDropStar",(serverData) => { HandleEquipDropStar((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (byte)serverData.m_paraList[2]);}},
            {"handleEquipStrengthenAll",(serverData) => { HandleEquipStrengthenAll((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (List<byte>)serverData.m_paraList[2]);}},
            {"handleEquipStrengthenBreakAll",(serverData) => { HandleEquipStrengthenBreakAll((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (List<byte>)serverData.m_paraList[2]);}},


        };
    }

    /// <summary>
    /// 监听主ui发送的消息
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    protected override bool HandleMessageImpl(GameEvent evt)
    {
        // For alert events Para is a list: entry 0 is whether the player confirmed, and entry 1 is
        // the tag the window was opened with.
        if (evt.EvtType == EventMainType.CommonAlertWinEvent)
        {
            List<object> paras = (List<object>)(evt.Para);
            if(paras == null)
            {
                return true;
            }
            bool bOk = (bool)paras[0];
            if (bOk)
            {
                if (paras[1].ToString() == "buySkillPoint")
                {
                    byte calType = 0;
                    // The price is checked again at confirm time against money_, since it may have
                    // changed while the window was open.
                    int useMoney = game_client_.getPlayerBuyCurrencyCost((byte)CurrenciesHelper.SCALE_TYPE_SKILL_POINT, 0, 0, ref calType);
                    if (useMoney <= game_client_.player_.money_)
                    {
                        EldaRaCore.HandleGMCmd("buySkillPoint");
                    }
                    else
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack);
                    }
                }
                else if (paras[1].ToString() == "equipDropStar")
                {
                    // Confirming the equipDropStar alert hands control back to the main UI's
                    // drop-star action.
                    m_cardInfoSysUI.EquipDropStar();
                }
            }
        }
        // Every event, handled or not, is also passed to the base class.
        return base.HandleMessageImpl(evt);
    }

    /// <summary>
    /// ui window 里面发出的消息
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    protected override bool IsHasHandlerImpl(GameEvent evt)
    {
        // For alert events the answer is the boolean carried in Para. All other event types go to
        // the base class.
        if (evt.EvtType == EventMainType.CommonAlertWinEvent)
        {
            return (bool)evt.Para;
        }
        else
        {
            return base.IsHasHandlerImpl(evt);
        }
    }
    #endregion

    /// <summary>
    /// 战斗力变化动画
    /// </summary>
    /// <returns></returns>
    public FightingValueChangeUI GetFightingValueChangeUI()
    {
        // Created on demand and destroyed in ExitSys. UpdateSys ticks it only while it exists.
        if (m_fightNumValueChange == null)
        {
            m_fightNumValueChange = new FightingValueChangeUI();
        }
        return m_fightNumValueChange;
    }

    /// <summary>
    /// 升级面板
    /// </summary>
    /// <returns></returns>
    public CardUpgradeSys GetCardUpgradeSys()
    {
        if (m_cardUpgradeDialog == null)
        {
            // The upgrade dialog shares this screen's fight-value animation instance.
            m_cardUpgradeDialog = new CardUpgradeSys(GetFightingValueChangeUI());
        }
        return m_cardUpgradeDialog;
    }


    /// <summary>
    /// 碎片
    /// </summary>
    /// <returns></returns>
    public CardMasterFragmentUI GetMasterFragmentUI()
    {
        if (m_masterFragment == null)
        {
            // Instantiates the fragment dialog prefab under the UI camera the first time it is
            // needed. ExitSys destroys it.
            GameObject cardMasterFragmentDialog = PubMethod.GetInstanceGObyPath("CardInfoSys/CardMasterFragmentDialog", EldaRaCore.GetIntance().GetUICameraGO());
            m_masterFragment = new CardMasterFragmentUI(cardMasterFragmentDialog, this);
        }
        return m_masterFragment;
    }


    /// <summary>
    /// 一键穿装备
    /// </summary>
    /// <returns></returns>
    public OneKeyEquipSys GetOneKeyEquipUI()
    {
        if (m_oneKeyEquip == null)
        {
            // The confirm callback collects every slot whose state is CANEQUIP or CANGET into
            // m_list. If coin covers CostValue it sets m_equip to 2 before issuing equipAllItems,
            // so HandleEquipAllItemsCmd knows the result belongs to this request.
            m_oneKeyEquip = new OneKeyEquipSys(() => 
            {
                m_list = new List<EEquipIndex>();
                string temp = string.Empty;
                for (int i = 0; i < m_itemDataDic.Count; i++)
                {
                    var item = m_itemDataDic.ElementAt(i);
                    if(item.Value.m_equipmentState == EquipmentState.EQUIPMENT_CANEQUIP 
                        || item.Value.m_equipmentState == EquipmentState.EQUIPMENT_CANGET)
                    {
                        m_list.Add((GameClient.EEquipIndex)item.Key);
                    }
                }

                if (m_oneKeyEquip.CostValue <= game_client_.player_.coin_)
                {
                    m_equip = 2;
                    temp = string.Format("equipAllItems {0}", m_cardId.ToString());
                    EldaRaCore.HandleGMCmd(temp);
                }
                else
                {
                    ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack);
                }

            });
        }
        return m_oneKeyEquip;
    }
    #region Para


    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        // A CardInfoSysPara is required. Any other parameter type leaves only the base entry and
        // the plus-icon table set up.
        base.EnterSys(time, changeSysPara);


        InitPlusIconDic();
        // Cleared on every entry so ExitSys calls LeaveCheckSys unless the back button is used.
        m_backClick = false;
        if (changeSysPara != null && changeSysPara is CardInfoSysPara)
        {
            m_getFragItems = new List<ItemData>();
            m_equip = 0;
            SetCommonSysActive(false);
            m_clipList = new List<AnimationClip>();
            // 99 is the no-slot-opened marker that OnLeftPanelAnimEnd tests.
            m_openSkillSlot = 99;
            CardInfoSysPara para = (CardInfoSysPara)changeSysPara;
            m_para = para;
            // Forward navigation takes the card from the parameters. Returning keeps the card
            // shown before.
            m_cardId = para.m_bForward ? para.m_cardID : m_cardId;
            m_gameCard = game_client_.card_bag_.getGameCard(m_cardId);
            // Without a card the rest of setup is skipped, including the UI and the dictionaries.
            if (null == m_gameCard)
            {
                return;
            }
            // Starts on the skill at key 0 and stores the fight value that later animations start
            // from.
            m_skillId = m_gameCard.official_rank_skill_[0].skill_data_.skill_id_;
            m_recordFightNum = game_client_.getUnitZhanLi(m_cardId);
            m_camera = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera", null);

            m_propUpList = new List<string>();
            // Must exist before GetHeroesDataList, which calls Clear on it before replacing it.
            m_gameCardSortList = new List<GameCard>();
            GetHeroesDataList();
            // Example: m_childSysType 3 maps to EquipCase and uses cache key "CARDINFO0", while
            // types 0 to 2 share "CARDINFO1".
            int index = m_sysTypeToFuncTypeDic[para.m_childSysType] == CardInfoSysFuncType.EquipCase ? 0 : 1;
            m_cardInfoSysUI = InteractedSysUiCacheMgr.GetInstance().GetCacheUi(ESubSys.CARDINFO, ESubSys.CARDINFO.ToString() + index) as CardInfoSysMainUI;
            if (m_cardInfoSysUI == null)
            {
                GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
                //动态图层Material
                Material dynamicMat = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>("ShareTexture/SystemUseRender_Material");
                // Built only when the cache has no UI for that key. Later entries reuse it and
                // only enable it.
                m_cardInfoSysUI = new CardInfoSysMainUI(parent, this, this.GetHeroesDataList(), dynamicMat, m_sysTypeToFuncTypeDic[para.m_childSysType]);
                InteractedSysUiCacheMgr.GetInstance().AddCacheUi(ESubSys.CARDINFO, m_cardInfoSysUI, ESubSys.CARDINFO.ToString() + index);
            }
            m_cardInfoSysUI.Enable(true);
            // Entering on the equipment tab sets no tab toggles, creates no number lerper and
            // sends no skill-point request.
            if (para.m_childSysType == 3)
            {
                
            }
            else
            {
                // Toggle flags in tab order: property always shown, skill shown once its system is
                // open, destiny shown per m_showDestiny.
                List<bool> isOpenList = new List<bool>();
                isOpenList.Add(true);
				isOpenList.Add(PubMethod.CheckSysOpen(GameClient.ELimitSystemType.LIMITSYS_PLAYER_SKILL));
				isOpenList.Add(m_showDestiny);
                m_cardInfoSysUI.SetToggleBtnActive(isOpenList, m_cardId);
                m_numLerper = new NumLepHelper();

                EldaRaCore.HandleGMCmd("getSkillPoint");
            }

            // The dictionaries must exist before the Refresh calls below, which begin by clearing
            // them.
            m_itemDataDic = new Dictionary<int, CardEquipmentItemData>();
            m_equipmentPetDataDic = new Dictionary<int, EquipmentPetData>();
            m_getPropNameToValueDic = new Dictionary<string, CardPropGroups>();
            CreateShow();
            m_cardInfoSysUI.SetSelectHeroInfo(m_cardId);
            RefreshEquipmentItemDic();
            RefreshEquipmentPetDic();
            // Passing true fills the record dictionary with the same values, so the first
            // SetUpPropInfo lists no increases.
            RefreshPropDic(true);
            // When the screen opens on the property tab (type 0), the left panel also forces the
            // property panel to be selected.
            SetLeftPanelData(0 == para.m_childSysType);
            m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();
            GuideSys.GetInstance().CheckGuide(ESubSys.CARDINFO);

            //检测功能是否关闭
            EldaRaCore.EnterCheckSys(GameClient.ELimitSystemType.LIMITSYS_PLAYER);
        }
    }

    /// <summary>
    /// Built once per instance, so the translations are taken on the first entry and kept. CANHOLD
    /// and the last three states carry empty text and icons.
    /// </summary>
    private void InitPlusIconDic()
    {
        if (m_plusIconDic == null)
        {
            LanguageMap lm = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
            m_plusIconDic = new Dictionary<int, CardEquipmentData>()
            {
                { (int)EquipmentState.EQUIPMENT_CANEQUIP,new CardEquipmentData("buttonadd1","[2dff46]"+lm.Translate(EquipmentState.EQUIPMENT_CANEQUIP.ToString())) },
                { (int)EquipmentState.EQUIPMENT_CANGET,new CardEquipmentData("buttonadd1",lm.Translate(EquipmentState.EQUIPMENT_CANGET.ToString())) },
                { (int)EquipmentState.EQUIPMENT_CANHOLD,new CardEquipmentData(string.Empty,string.Empty,true,true,true) },
                { (int)EquipmentState.EQUIPMENT_EQUIPED_FOR_OTHER_CARD,new CardEquipmentData(string.Empty,"[668095]"+lm.Translate(EquipmentState.EQUIPMENT_EQUIPED_FOR_OTHER_CARD.ToString())) },
                { (int)EquipmentState.EQUIPMENT_UNEQUIPED_PROTECT,new CardEquipmentData("buttonadd2","[ffff00]"+lm.Translate(EquipmentState.EQUIPMENT_UNEQUIPED_PROTECT.ToString())) },
                { (int)EquipmentState.EQUIPMENT_NO_SELECT,new CardEquipmentData(string.Empty,string.Empty,false,false,false) },
                { (int)EquipmentState.EQUIPMENT_MAX_LEVEL,new CardEquipmentData(string.Empty,string.Empty,false,false,false) },
                { (int)EquipmentState.EQUIPMENT_EQUIPED_STATE_COANGE_CARD,new CardEquipmentData(string.Empty,string.Empty,false,false,false) }
            };
        }
    }

    /// <summary>
    /// Ticks the model, the number lerper and the fight-value animation every frame. The
    /// skill-point countdown is redrawn at most once per second, and only while the skill tab is
    /// open.
    /// </summary>
    public override void UpdateSys(double fDeltaT)
    {
        base.UpdateSys(fDeltaT);

        if (m_player != null)
        {
            m_player.Update();
        }

        if (m_numLerper != null)
        {
            m_numLerper.Update();
        }

        if (m_fightNumValueChange != null)
        {
            m_fightNumValueChange.Update(fDeltaT);
        }

        if (m_cardInfoSysUI != null && m_cardInfoSysUI.GetFuncType() == CardInfoSysFuncType.SkillCase)
        {
            if(Time.time - m_skillPointTime >= 1.0f)
            {
                FreshSkillPoint(game_client_.player_.skill_Point_num_, game_client_.player_.skill_Point_time_);
                m_skillPointTime = Time.time;
            }
        }
    }
    /// <summary>
    /// Releases per-visit resources. The main UI is only disabled because it stays in the cache.
    /// Coroutines started through EldaRaCore, such as Reset, are stopped before m_player is
    /// released further down.
    /// </summary>
    public override void ExitSys()
    {
        base.ExitSys();

        EldaRaCore.GetIntance().StopAllCoroutine();
        if (m_fightNumValueChange != null)
        {
            m_fightNumValueChange.Destroy();
            m_fightNumValueChange = null;
        }

        if(m_oneKeyEquip != null)
        {
            m_oneKeyEquip.Destroy();
            m_oneKeyEquip = null;
        }

        if (m_masterFragment != null)
        {
            m_masterFragment.Destroy();
            m_masterFragment = null;
        }

        PublicDialogSys.GetInstance().HideGetPathDialog();
        // Throws if EnterSys never created the list, for example when the parameters were not a
        // CardInfoSysPara.
        m_clipList.Clear();
        m_clipList = null;
        TimerHelper.KillTimer(m_timerID);
        m_numLerper = null;
        if (m_itemDataDic != null)
            m_itemDataDic.Clear();
        m_itemDataDic = null;
        if (m_getPropNameToValueDic != null)
            m_getPropNameToValueDic.Clear();
        m_getPropNameToValueDic = null;
        if (m_recordPropNameToValueDic != null)
            m_recordPropNameToValueDic.Clear();
        m_recordPropNameToValueDic = null;
        if (m_propUpList != null)
            m_propUpList.Clear();
        m_propUpList = null;
        if (m_cardInfoSysUI != null)
        {
            m_cardInfoSysUI.Enable(false);
        }

        if (m_cardUpgradeDialog != null)
        {
            m_cardUpgradeDialog.Destroy();
            m_cardUpgradeDialog = null;
        }
        GameObject.Destroy(m_camera);
        m_camera = null;
        if (m_player != null)
            m_player.UnInstantiate();
        m_player = null;
        // Restores the top UI that EnterSys hid.
        SetCommonSysActive(true);
        m_para = null;

        if (!m_backClick)
            EldaRaCore.LeaveCheckSys(ELimitSystemType.LIMITSYS_PLAYER);

        // The pet dialogs belong to this screen, so they are destroyed on exit.
        PetSelectDialogMgr.GetInstance().Destroy();
        PetProtectionDialogMgr.GetInstance().Destroy();
    }
    #endregion

    #region FuncPanelData
    /// <summary>
    /// 左边角色信息
    /// </summary>
    public void SetLeftPanelData(bool bo = false)
    {
        // Builds the left panel: name, rank, fragment progress, equipment slots and rank-up
        // readiness, then the destiny name list unless the equipment tab is open. Passing true for
        // bo also switches to the property tab. As a side effect, GetEquipmentDataDic refreshes
        // m_isOK.
        LanguageMap languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        if (languageMap == null)
        {
            return;
        }

        CardInfoLeftPanelData LeftPanelData = new CardInfoLeftPanelData();
        GameCard player = game_client_.card_bag_.getGameCard(m_cardId);
        if(player == null)
        {
            return;
        }

        LeftPanelData.m_leaderCard = game_client_.isLeaderCard(m_cardId);
        if (LeftPanelData.m_leaderCard)
        {
            // The leader card shows the player's name instead of the card name.
            LeftPanelData.m_cardName =  game_client_.player_.playerName_;
        }
        else
        {
            LeftPanelData.m_cardName = player.cardName_;
        }
        LeftPanelData.Aptitudes = player.card_data_.talent_;
        LeftPanelData.m_rankName = languageMap.Translate(((EQualityLevel)player.game_card_.card_official_rank_).ToString());
        ushort fragmentSid = player.card_data_.fragment_id_;
        SCardStarData starData = EldaRaCore.GetCardStarData(player.game_card_.card_star_level_);
        int fragmentNum = game_client_.item_bag_.getItemCount(fragmentSid);
        int nextFragmentNum = 0;
        if (starData != null)
        {
            nextFragmentNum = starData.next_fragment_num_;
        }
        // At or above the star limit, the bar is full and the label replaces the fragment count.
        LeftPanelData.m_isMaxStar = player.game_card_.card_star_level_ >= EldaRaCore.GetStarLimit();
        if(LeftPanelData.m_isMaxStar)
        {
            LeftPanelData.m_debrisLabel = "已达最大星级";
            LeftPanelData.m_debrisSliderValue = 1;
        }
        else
        {
            LeftPanelData.m_debrisLabel = string.Format("{0}/{1}", fragmentNum, nextFragmentNum);
            // Example: 30 fragments against 50 needed gives the label "30/50" and the value 0.6.
            LeftPanelData.m_debrisSliderValue = (float)fragmentNum / (float)nextFragmentNum;
        }

        LeftPanelData.m_saleIcon = ((ECardArrtibuteType)player.card_data_.attribute_id_).ToString();
        int curCount = 0;
        LeftPanelData.m_cardEquipmentDic = GetEquipmentDataDic(out curCount);
        // Example: 4 of 6 slots with enough items gives 0.667. m_canRankUp below is true only when
        // all 6 are ready.
        LeftPanelData.m_rankUpCircle = (float)curCount / (float)m_itemDataDic.Count;
        PubMethod.GetShowStarInfo(player.game_card_.card_star_level_, out LeftPanelData.m_starCount, out LeftPanelData.m_starIcon);
        LeftPanelData.m_canRankUp = curCount == m_itemDataDic.Count;
        GameCard gameCard = game_client_.card_bag_.getGameCard(m_cardId);
        if(gameCard == null)
        {
            return;
        }

        SOfficialRankUp rankUpData = game_client_.getOfficialRankUp(m_cardId, gameCard.game_card_.card_official_rank_ );
        if (rankUpData != null)
        {
            // bLimit is true while the card's level is below the rank-up level requirement.
            bool bLimit = rankUpData.leader_level_limit_ > player.game_card_.card_level_ ;            
            // When no rank-up data exists, the UI does not receive this panel data at all.
            m_cardInfoSysUI.SetLeftPanelData(LeftPanelData, m_cardInfoSysUI.GetFuncType(), rankUpData.leader_level_limit_, bLimit, rankUpData.cost_coin_);
        }

        if (m_cardInfoSysUI.GetFuncType() != CardInfoSysFuncType.EquipCase)
        {
            if (m_showDestiny)
            {
                List<string> destinyNameList = new List<string>();
                Dictionary<int, int> cardFanteData = player.fate_data;

               if (m_cardDestinyDataList == null)
                {
                    m_cardDestinyDataList = new List<CardDestinyData>();
                }

                // Rebuilt from scratch so SetDestinyPanelData sees only this card's entries.
                m_cardDestinyDataList.Clear();

                if (null != cardFanteData)
                {
                    foreach (var item in cardFanteData)
                    {
                        var id = item.Key;
                        var level = item.Value;

                        // An active destiny uses the data for its current level. An inactive one
                        // (level 0) shows its first entry.
                        CardDestinyData data = level > 0 ? CardDestinyDataMap.GetDataByIdAndLevel(m_cardId, id, level) :
                            CardDestinyDataMap.GetFirstDataById(m_cardId, id);

                        if (null != data)
                        {
                            m_cardDestinyDataList.Add(data);
                        }
                    }

                    // Sort rule: entries of the same type are ordered by how many ids they list,
                    // ascending. A type-3 entry goes after an entry of any other type. Mixed types
                    // without type 3 are also ordered by id count. Example: counts 2 (type 1), 1
                    // (type 3) and 1 (type 2) sort as 1 (type 2), 2 (type 1), 1 (type 3).
                    m_cardDestinyDataList.Sort(delegate (CardDestinyData a, CardDestinyData b)
                    {
                        if (a == null || b == null)
                        {
                            return 0;
                        }

                        if (a.destinyType == b.destinyType)
                        {
                            return a.destinyIds.Count.CompareTo(b.destinyIds.Count);
                        }

                        if (a.destinyType == 3)
                            return 1;
                        if (b.destinyType == 3)
                            return -1;

                        return a.destinyIds.Count.CompareTo(b.destinyIds.Count);
                    });

                    string destinyName = string.Empty;
                    string colorStr = string.Empty;
                    for (int i = 0; i < m_cardDestinyDataList.Count; i++)
                    {
                        destinyName = m_cardDestinyDataList[i].destinyName;
                        // Green for destinies with a level above 0, gray for the rest. The key
                        // comes from the same dictionary, so the lookup finds it.
                        colorStr = cardFanteData[m_cardDestinyDataList[i].destinyId] > 0 ? COLOR_GREEN : COLOR_GRAY;
                        destinyName = string.Format(colorStr, destinyName);
                        destinyNameList.Add(destinyName);
                    }
                }

                if (destinyNameList.Count > 0)
                {
                    m_cardInfoSysUI.EnableDestinyInfo(true);
                    m_cardInfoSysUI.SetDestinyInofOnLeft(destinyNameList);
                }
                else
                {
                    // With nothing to show, an open destiny tab falls back to the property tab.
                    if (m_cardInfoSysUI.GetFuncType() == CardInfoSysFuncType.DestinyCase)
                    {
                        m_cardInfoSysUI.SetSelectPanel(CardInfoSysFuncType.PropCase);
                    }

                    m_cardInfoSysUI.EnableDestinyInfo(false);
                }
                if (bo) m_cardInfoSysUI.SetSelectPanel(CardInfoSysFuncType.PropCase);
            }
            else
            {
                m_cardInfoSysUI.EnableDestinyInfo(false);
            }
        }
    }

    /// <summary>
    /// 获取材料碎片
    /// </summary>
    private void GetItemFrag(ItemData itemData)
    {
        // Every call, recursive ones included, starts by clearing m_getFragItems.
        if (m_getFragItems == null)
        {
            m_getFragItems = new List<ItemData>();
        }
        m_getFragItems.Clear();
        if (itemData == null)
        {
            return;
        }

        // An item made from materials recurses into each material. An item with no materials adds
        // its own fragment item if that item exists.
        List<SItemMaterialData> materials = itemData.materials_;
        if (materials != null && materials.Count > 0)
        {
            ItemData newItemData = null;
            for (int i = 0; i < materials.Count; i++)
            {
                newItemData = game_client_.getItemData(materials[i].item_sid_);
                GetItemFrag(newItemData);
            }
        }
        else
        {
            ItemData fragItemData = EldaRaCore.GetIntance().getItemData(itemData.sitem_data_.fragment_id_);
            if (fragItemData != null)
            {
                m_getFragItems.Add(fragItemData);
            }
        }
    }


    private Dictionary<int, CardEquipmentData> GetEquipmentPetDataDic()
    {
        // Keeps only the display data of each pet slot, keyed by slot index, for the UI's pet row.
        Dictionary<int, CardEquipmentData> equipmentPetDataDic = new Dictionary<int, CardEquipmentData>();

        foreach (var item in m_equipmentPetDataDic)
        {
            equipmentPetDataDic.Add(item.Key, item.Value.petData);
        }

        return equipmentPetDataDic;
    }


    //获取装备状态
    private Dictionary<int, CardEquipmentData> GetEquipmentDataDic(out int curCount)
    {
        // For each equipment slot, copies the state's template, shows the held and needed counts,
        // counts the slots that have enough, and sets m_isOK when any slot falls short. Slots
        // equipped elsewhere also get a drop-path check. Returns an empty dictionary when there is
        // no card or no slot data.
        curCount = 0;
        m_isOK = false;
        GameCard player = game_client_.card_bag_.getGameCard(m_cardId);
        Dictionary<int, CardEquipmentData> equipmentDataDic = new Dictionary<int, CardEquipmentData>();
        if(player == null)
        {
            return equipmentDataDic;
        }

        if (m_itemDataDic == null || m_itemDataDic.Count == 0)
        {
            return equipmentDataDic;
           
        }
        CardEquipmentItemData cardEquipmentItemData = null;
        CardEquipmentData cardEquipmentData = null;
        string lessPlus = string.Empty;
        int haveValue = 0;
        int needValue = 0;
        bool hasPath = false;
        List<DropPathData> pathData = null;
        DropPathData tempData = null;
        int result = 0;
        if(m_itemDataDic != null)
        {
            var enumerator = m_itemDataDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                cardEquipmentItemData = enumerator.Current.Value;
                if(cardEquipmentItemData == null)
                {
                    continue;
                }

                if(m_plusIconDic == null)
                {
                    continue;
                }
                // Starts from a new CardEquipmentData built from the template of the slot's state.
                cardEquipmentData = new CardEquipmentData(m_plusIconDic[(int)cardEquipmentItemData.m_equipmentState]);
                if(cardEquipmentData == null)
                {
                    continue;
                }
                lessPlus = cardEquipmentData.m_equipInfo;
                haveValue = game_client_.item_bag_.getItemCount(cardEquipmentItemData.m_itemData.sitem_data_.item_sid_);
                needValue = cardEquipmentItemData.equipmentMaxNum;
                cardEquipmentData.m_plus = "buttonadd1";
                // Example: holding 2 of 3 shows "2/3" in the shortage colour, keeps the box hidden
                // and sets m_isOK. Holding 3 or more counts the slot toward curCount.
                if (haveValue >= needValue)
                {
                    cardEquipmentData.m_equipInfo = string.Format("[e0edf3]{0}/{1}", haveValue, needValue);
                    cardEquipmentData.m_showBox = true;
                    cardEquipmentData.m_greyAtlas = true;
                    curCount = curCount + 1;
                }
                else
                {
                    cardEquipmentData.m_equipInfo = string.Format("[E5AA8C]{0}/{1}", haveValue, needValue);
                    cardEquipmentData.m_showBox = false;
                    cardEquipmentData.m_greyAtlas = false;
                    m_isOK = true;
                }
                //装备材料可掉落地点
                if (cardEquipmentItemData.m_equipmentState == EquipmentState.EQUIPMENT_EQUIPED_FOR_OTHER_CARD)
                {
                    hasPath = false;
                    pathData = EldaRaCore.GetIntance().getDropPathData(cardEquipmentItemData.m_itemData.sitem_data_.item_sid_);
                    if (pathData != null)
                    {
                        for (int i = 0; i < pathData.Count; ++i)
                        {
                            tempData = pathData[i];
                            result = game_client_.checkNodeField(tempData.scene_data_id_, tempData.scene_node_id_);
                            if (result == 0)
                            {
                                hasPath = true;
                                cardEquipmentData.m_plus = "buttonadd1";
                            }
                        }
                    }
                    if (!hasPath)
                    {
                        GetItemFrag(cardEquipmentItemData.m_itemData);
                        hasPath = false;
                        for (int i = 0; i < m_getFragItems.Count; ++i)
                        {
                            pathData = EldaRaCore.GetIntance().getDropPathData(m_getFragItems[i].sitem_data_.item_sid_);
                            if (pathData != null)
                            {
                                for (int j = 0; j < pathData.Count; ++j)
                                {
                                    result = game_client_.checkNodeField(pathData[j].scene_data_id_, pathData[j].scene_node_id_);
                                    if (result == 0)
                                    {
                                        hasPath = true;
                                    }
                                }
                            }
                        }
                        if (m_getFragItems.Count > 0 && hasPath)
                        {
                            cardEquipmentData.m_plus = "buttonadd1";
                        }
                        m_getFragItems.Clear();

                    }

                }
                // Slots the player can obtain always show the buttonadd1 plus icon.
                if (cardEquipmentItemData.m_equipmentState == EquipmentState.EQUIPMENT_CANGET)
                {
                    cardEquipmentData.m_plus = "buttonadd1";
                    
                }
                cardEquipmentData.m_qualityBox = PubMethod.GetQualityBGName(cardEquipmentItemData.m_itemData.sitem_data_.quality_level_);
                cardEquipmentData.m_itemIcon = cardEquipmentItemData.m_itemData.itemIcon_;
				
                cardEquipmentData.m_itemLeftIcon =  cardEquipmentItemData.m_itemData.itemIcon_left_;
                // A grey atlas is requested when the count falls short, that is when m_greyAtlas
                // is false.
                cardEquipmentData.m_itemIconAtlas = PubMethod.GetAtlasByAtlasName(cardEquipmentItemData.m_itemData.itemAtlas_, grey: !cardEquipmentData.m_greyAtlas);
                equipmentDataDic.Add(enumerator.Current.Key, cardEquipmentData);
            }
        }
        return equipmentDataDic;
    }

    /// <summary>
    /// 属性界面的数据
    /// </summary>
    public void SetPropPanelData()
    {
        // The property dictionary is refreshed first, so the values and the record used by
        // SetUpPropInfo are current.
        RefreshPropDic(false);
        CardPropPanelData cardPropPanelData = new CardPropPanelData();
        GameCard player = game_client_.card_bag_.getGameCard(m_cardId);
        if (player != null)
        {
            cardPropPanelData.m_leaderCard = game_client_.isLeaderCard(m_cardId);
            cardPropPanelData.m_cardData = PubMethod.GetNormalCardHeadData(player.card_data_, (int)player.game_card_.card_star_level_,
                player.game_card_.card_official_rank_, (int)player.game_card_.card_level_, false);
            string tempName = player.card_data_.cardName_;
            if (cardPropPanelData.m_leaderCard)
            {
                tempName = game_client_.player_.playerName_;
            }
            // The display name takes a colour or style from the official rank through
            // PubMethod.GetRealNameByQuality.
            string realName = PubMethod.GetRealNameByQuality(tempName, player.game_card_.card_official_rank_);
            cardPropPanelData.m_cardData.CardName = realName;
            cardPropPanelData.m_forceType = PubMethod.GetForceTypeIcon(player.card_data_.force_type_);
            cardPropPanelData.m_attackType = PubMethod.GetCardAttackTypeName(player.card_data_.attack_type_);
            // The leader card's bar uses the player's experience table, and any other card uses
            // the card experience table.
            cardPropPanelData.m_expLabel = cardPropPanelData.m_leaderCard ? GetLeaderExpLabel(player, ref cardPropPanelData.m_sliderValue) : GetExpLabel(player, ref cardPropPanelData.m_sliderValue);
            cardPropPanelData.m_fightNumLabel = game_client_.getUnitZhanLi(m_cardId).ToString();
            cardPropPanelData.m_description = player.card_data_.cardDesc_;
            // The three growth values come back as text with one decimal.
            GetPropGrowth(player, ref cardPropPanelData.m_commanderGrowth, ref cardPropPanelData.m_forceGrowth, ref cardPropPanelData.m_intelligenceGrowth);
            cardPropPanelData.m_propInfoList = GetPropInfoList();
            cardPropPanelData.m_aptitudes = player.card_data_.talent_;
            m_cardInfoSysUI.SetPropPanelData(cardPropPanelData);
        }
        else
        {
            EldaRaCore.LogError("Debug : 找不到卡牌 cardId : " + m_cardId);
        }

        bool bRed = false;

        // The upgrade red point is always turned off here.
        m_cardInfoSysUI.SetUpgradeRedPoint(bRed);
    }

    /// <summary>
    /// 无属性规格
    /// </summary>
    /// <param name="gameCard"></param>
    /// <param name="commanderGrowth"></param>
    /// <param name="forceGrowth"></param>
    /// <param name="intelligenceGrowth"></param>
    private void GetPropGrowth(GameCard gameCard, ref string commanderGrowth, ref string forceGrowth, ref string intelligenceGrowth)
    {
        // The query fills force, commander and intelligence in that order. Each value is rounded
        // to two decimals and then shown with one decimal. Example: 2.372 becomes 2.37 and then
        // "2.4".
        float forceGrowth_ = 0;
        float commanderGrowth_ = 0;
        float intelligenceGrowth_ = 0;
        game_client_.getCardPropsStarGrowth(m_cardId, (int)gameCard.game_card_.card_star_level_,
            ref forceGrowth_, ref commanderGrowth_, ref intelligenceGrowth_);
        forceGrowth_ = (float)(Decimal.ToDouble(Decimal.Round((decimal)forceGrowth_, 2)));
        commanderGrowth_ = (float)(Decimal.ToDouble(Decimal.Round((decimal)commanderGrowth_, 2)));
        intelligenceGrowth_ = (float)(Decimal.ToDouble(Decimal.Round((decimal)intelligenceGrowth_, 2)));
        commanderGrowth = commanderGrowth_.ToString("F1");
        forceGrowth = forceGrowth_.ToString("F1");
        intelligenceGrowth = intelligenceGrowth_.ToString("F1");
    }

    private List<CardPropInfoData> GetPropInfoList()
    {
        List<CardPropInfoData> propList = new List<CardPropInfoData>();
        LanguageMap languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        if (languageMap == null)
        {
            return propList;
        }

        if (m_getPropNameToValueDic != null)
        {
            TGPropIconDataMap propIconDataMap = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
            if (propIconDataMap == null)
            {
                return propList;
            }

            CardPropInfoData cardPropInfoData = null;
            TGPropIconData propIconData = null;
            CardPropGroups cardPropGroups = null;

            if (m_getPropNameToValueDic != null)
            {
                var enumerator = m_getPropNameToValueDic.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (string.IsNullOrEmpty(enumerator.Current.Key))
                    {
                        continue;
                    }

                    cardPropInfoData = new CardPropInfoData();
                    propIconData = propIconDataMap.GetPropIconData(enumerator.Current.Key);
                    if(propIconData == null)
                    {
                        continue;
                    }
                    cardPropInfoData.m_propIcon = propIconData.m_icon;
                    cardPropInfoData.m_propName = languageMap.Translate(enumerator.Current.Key);
                    cardPropGroups = enumerator.Current.Value;
                    if(cardPropGroups == null)
                    {
                        continue;
                    }
                    // Base values under 1 show as "0". Others use "####", which drops the decimals
                    // with rounding. Example: 152.6 shows "153".
                    cardPropInfoData.m_propBaseValue = cardPropGroups.m_basePropValue < 1.0f ? "0" : cardPropGroups.m_basePropValue.ToString("####");
                    if(cardPropGroups.m_appendPropValue == 0)
                    {
                        cardPropInfoData.m_propAddValue = string.Empty;
                    }
                    else
                    {
                        // Example: a bonus of 12.25 shows "+12.3", and a bonus of exactly 0 shows
                        // nothing.
                        cardPropInfoData.m_propAddValue = "+" + cardPropGroups.m_appendPropValue.ToString("F1");
                    }
                    
                    //如果属性值过小则不显示属性
                    if(cardPropInfoData.m_propBaseValue == "0" && cardPropInfoData.m_propAddValue == string.Empty)
                    {
                        continue;
                    }

                    propList.Add(cardPropInfoData);
                }
            }
        }
        return propList;
    }

    /// <summary>
    /// 技能界面数据
    /// </summary>
    public void SetSkillPanelData()
    {
        // Builds the skill panel for m_skillId on the current card. Any missing card, skill, data
        // row or player returns before the UI is updated, so the panel keeps its previous
        // contents.
        CardSkillPanelData skillPanelData = new CardSkillPanelData();
        GameCard player = game_client_.card_bag_.getGameCard(m_cardId);
        if(player == null)
        {
            return;
        }
        UnitSkill skill = GetUnitSkill(player);
        if(skill == null)
        {
            return;
        }
        // Extra levels from appearance, shown next to the base level.
        int addSkillLevel = ClientImport.getSkillAddOnAppearace(game_client_.local_client_id_, player.game_card_.card_sid_, skill.skill_data_.skill_id_);
        LanguageMap languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        skillPanelData.m_skillDesc = skill.skill_data_.getSkillDesc(EldaRaCore.GetIntance().local_client_id_, m_cardId);
        skillPanelData.m_skillCostValue = skill.skill_data_.cost_angry_ == 0 ? languageMap.Translate("CardInfoSys_NoCost") : string.Format("{0}点", skill.skill_data_.cost_angry_);
        skillPanelData.m_skillCoolValue = skill.skill_data_.cooldown_round_ == 0 ? languageMap.Translate("CardInfoSys_NoCoolDown") : string.Format("{0}回合", skill.skill_data_.cooldown_round_);
        skillPanelData.m_skillName = skill.skill_data_.skillName_;
        skillPanelData.m_skillIcon = skill.skill_data_.skillIcon_;
        skillPanelData.m_skillLevel = skill.skill_data_.skill_show_level_;
        skillPanelData.m_addSkillLevel = addSkillLevel;
        // flag_ 0 means the rank has unlocked the skill. Otherwise flag_ names the rank needed,
        // and the text below is built from it.
        skillPanelData.m_openSkill = skill.flag_ == 0;
        ESkillSlot slotIndex = GetSkillSlot(player, skill.skill_data_);
        skillPanelData.m_maxLevel = game_client_.isMaxLevelSkill(m_cardId, (int)slotIndex);
        string pattern = "[85d8ff]需要晋升到[-]  [1]  [85d8ff]解锁[-]";
        skillPanelData.m_closeSkillInfo = pattern.Replace("[1]", languageMap.Translate(((EQualityLevel)skill.flag_).ToString()));
        skillPanelData.m_skillType = skill.skill_data_.isActive_ == 0 ? "(被动)" : "(主动)";
        SSkillData skillData = game_client_.getSkillData(m_skillId, 255);
        if (null == skillData)
        {
            return;
        }
        SSkillLevelData slevelData = game_client_.getSSkillLevelData((int)slotIndex, skillData.skill_show_level_);
        if (null == slevelData)
        {
            return;
        }
        if (null == game_client_.player_)
        {
            return;
        }
        // The upgrade button is drawn inactive ("button1_0") if the skill is closed, the skill
        // system is locked, the skill is at max level, or coin or soul is short. Any one of these
        // is enough.
        skillPanelData.m_skillLevelUpBtnBg = !skillPanelData.m_openSkill ? "button1_0" : "button1";
        SLimitSystemData limitData = NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.LIMITSYS_PLAYER_SKILL);
        if (limitData != null) 
        {
            skillPanelData.m_skillLevelUpBtnBg = "button1_0";
        }
        if (game_client_.isMaxLevelSkill(m_cardId, (int)slotIndex))
        {
            skillPanelData.m_skillLevelUpBtnBg = "button1_0";
        }
        if (slevelData.cost_coin_ > game_client_.player_.coin_)
        {
            skillPanelData.m_skillLevelUpBtnBg = "button1_0";
        }

        if (slevelData.cost_soul_ > game_client_.player_.soul_)
        {
            skillPanelData.m_skillLevelUpBtnBg = "button1_0";
        }

        skillPanelData.m_costValue = slevelData.cost_coin_.ToString();
        skillPanelData.m_soulValue = slevelData.cost_soul_.ToString();
        skillPanelData.m_coinHaveCount = (long)game_client_.player_.coin_;
        // The needed coin shown is the raw cost times the time-limited skill discount. m_costValue
        // above keeps the raw cost.
        skillPanelData.m_coinNeedCount = (int)(slevelData.cost_coin_ * (PubMethod.GetTimeLimtActiveDiscount(ETimeLimitDiscountType.Time_Limit_Discount_Skill)));
        skillPanelData.m_soulHaveCount = game_client_.player_.soul_;
        skillPanelData.m_soulNeedCount = slevelData.cost_soul_;
        skillPanelData.m_totalSoulValue = game_client_.player_.soul_.ToString();
        skillPanelData.m_skillDataList = GetCardSkillData(player);
        m_cardInfoSysUI.SetSkillPanelData(skillPanelData);
        // Keeps the skill toggle on the slot of the selected skill.
        m_cardInfoSysUI.ReworkSkillToggle((int)slotIndex);
    }

    /// <summary>
    /// Finds the UnitSkill whose id matches m_skillId. A match among the rank skills takes
    /// precedence over the default skill. Returns null when the card has no default skill, without
    /// looking at the rank skills.
    /// </summary>
    private UnitSkill GetUnitSkill(GameCard card)
    {
        UnitSkill unitSkill = null;
        if (card == null || card.defualt_skill_ == null)
            return unitSkill;

        if (card.defualt_skill_.skill_data_ != null && card.defualt_skill_.skill_data_.skill_id_ == m_skillId)
        {
            unitSkill = card.defualt_skill_;
        }
        if (card.official_rank_skill_!=null)
        {
            foreach (var skill in card.official_rank_skill_)
            {
                if (skill.Value.skill_data_.skill_id_ == m_skillId)
                {
                    unitSkill = skill.Value;
                    break;
                }
            }
        }
        return unitSkill;
    }

    /// <summary>
    /// 获取技能列表
    /// </summary>
    /// <param name="gameCard"></param>
    /// <returns></returns>
    private List<CardSkillData> GetCardSkillData(GameCard gameCard)
    {
        // One entry per rank skill, in the dictionary's enumeration order. Unlocked state is taken
        // from flag_ and drives both the grey icon and the closed flag.
        List<CardSkillData> cardSkillDataList = new List<CardSkillData>();
        List<UnitSkill> cardSkillList = new List<UnitSkill>();
        if (gameCard.official_rank_skill_ != null)
        {
            foreach (var skill in gameCard.official_rank_skill_)
            {
                cardSkillList.Add(skill.Value);
            }
        }

        int addSkillLevel = 0;
        CardSkillData cardSkillData = null;
        for (int i = 0; i < cardSkillList.Count; i++)
        {
            cardSkillData = new CardSkillData();
            addSkillLevel = ClientImport.getSkillAddOnAppearace(game_client_.local_client_id_, gameCard.game_card_.card_sid_, cardSkillList[i].skill_data_.skill_id_);
            cardSkillData.m_skillID = cardSkillList[i].skill_data_.skill_id_;
            cardSkillData.m_skillIcon = cardSkillList[i].skill_data_.skillIcon_;
            cardSkillData.m_skillIconGray = !(cardSkillList[i].flag_ == 0);
            if (addSkillLevel != 0)
            {
                // Example: level 5 with 2 bonus levels gives "5[5aff7d]+2", with the bonus in
                // green.
                cardSkillData.m_skillLevel = string.Format("{0}[5aff7d]+{1}", cardSkillList[i].skill_data_.skill_show_level_.ToString(), addSkillLevel.ToString());

            }
            else
            {
                cardSkillData.m_skillLevel = cardSkillList[i].skill_data_.skill_show_level_.ToString();
            }
            cardSkillData.m_isClose = !(cardSkillList[i].flag_ == 0);
            cardSkillDataList.Add(cardSkillData);
        }

        return cardSkillDataList;
    }

    /// <summary>
    /// 装备属性
    /// </summary>
    public void SetEquipPanelData_0(bool updata = false, byte type = 0, List<byte> equip_slots = null)
    {
        // type selects the UI's refresh effect. The handlers here pass 0 (multi-effect strengthen,
        // feed), 4 (single strengthen), 1 (break), 2 (awaken), 3 (drop star and coin change), 5
        // (strengthen all) and 6 (break all), and equip_slots lists the slots for the batch types.
        GameCard player = game_client_.card_bag_.getGameCard(m_cardId);
        m_cardInfoSysUI.SetEuipPanelData(player, updata, type, equip_slots);
    }


    /// <summary>
    /// Draws the equipment tab. The card may be null and is passed to the UI as is, but the pet row
    /// is drawn only for an existing card.
    /// </summary>
    public void SetEquipPanelData()
    {
        GameCard player = game_client_.card_bag_.getGameCard(m_cardId);
        m_cardInfoSysUI.SetEuipPanelData(player);
        if (player != null)
        {
            m_cardInfoSysUI.SetPetInfo(GetEquipmentPetDataDic(), player.game_card_.card_sid_);
        }
    }

    /// <summary>
    /// 缘分
    /// </summary>
    public void SetDestinyPanelData()
    {
        // Turns m_cardDestinyDataList, in the order SetLeftPanelData sorted it, into one item per
        // destiny, using the card's current level for each. Nothing is drawn when the card has no
        // fate data or the list comes out empty.
        if (m_showDestiny)
        {
            Dictionary<int,GameCard> dataDic = game_client_.card_bag_.GetActivedCards();
            if (m_cardDestinyDataList != null)
            {
                GameCard gameCard = game_client_.card_bag_.getGameCard(m_cardId);

                if (gameCard != null)
                {
                    Dictionary<int, int> cardFanteData = gameCard.fate_data;

                    if (cardFanteData != null)
                    {
                        List<CardDestinyItemData> itemDataList = new List<CardDestinyItemData>();

                        CardDestinyData data = null;
                        CardDestinyItemData itemData = null;

                        for (int index = 0; index < m_cardDestinyDataList.Count; index++)
                        {
                            data = m_cardDestinyDataList[index];
                            // A destiny missing from the card's fate data counts as level 0,
                            // meaning not opened.
                            var level = cardFanteData.ContainsKey(data.destinyId) ? cardFanteData[data.destinyId] : 0;

                            itemData = new CardDestinyItemData();
                            itemData.destinyId = data.destinyId;
                            itemData.name = level > 0 ? string.Format(COLOR_YELLOW, data.destinyName) :
                            string.Format(COLOR_GRAY, data.destinyName);
                            itemData.level = level > 0 ? string.Format("（效果等级:{0}    ）", level) :
                            string.Format(COLOR_GRAY, "未开启");
                            // Only opened destinies get a detail button. Icons and description
                            // follow the level, with level 0 for closed ones.
                            itemData.showDetailBtn = level > 0;
                            itemData.iconList = data.GetIconList(level);
                            itemData.description += data.GetRealDesc(level);
                            itemDataList.Add(itemData);
                           
                        }
							
						if(itemDataList.Count>0)
						m_cardInfoSysUI.SetDestinyPanelData(itemDataList);
                    }
                }
            }
            else
            {
                EldaRaCore.LogError("When SetDestinyPanelData() m_cardDestinyDataList is null");
            }
        }
    }

    /// <summary>
    /// Builds the official-rank requirement message by replacing "[1]" in the translated template
    /// with the rank name in its highlight colour.
    /// </summary>
    private string GetRule(byte officialRank)
    {
        LanguageMap languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        string officialName = "[7d1808]" + languageMap.Translate(((EQualityLevel)officialRank).ToString()) + "[-]";
        string introduce = languageMap.Translate("StarSys_NeedOfficial");
        introduce = introduce.Replace("[1]", officialName);
        return introduce;
    }
    /// <summary>
    /// Fills "[1]" with starCount and "[2]" with the star shown, then appends
    /// "(indexCount/totalCount)". Below 5 stars it shows the next star. Example: a 3-star card
    /// shows 4, while a 5-star card stays 5.
    /// </summary>
    private string GetLightStarInfo(GameCard gameCard, string languageStr, int starCount, int indexCount, int totalCount)
    {
        LanguageMap languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        int curStar = gameCard.game_card_.card_star_level_;
        if (curStar < 5)
        {
            curStar = curStar + 1;
        }
        
        string colorStr = "[8f4d01]";

        languageStr = colorStr + languageMap.Translate(languageStr);
        string starStr = "[7d1808]" + starCount.ToString() + colorStr;
        string curAllStar =  "[7d1808]" + curStar.ToString() + colorStr;
        

        languageStr = languageStr.Replace("[1]", starStr);
        languageStr = languageStr.Replace("[2]", curAllStar); //现在总共

        string pattern = languageStr;
        languageStr = pattern + "(" + indexCount.ToString() + "/" + totalCount + ")";
        return languageStr;
    }

    /// <summary>
    /// 获取属性数据
    /// </summary>
    /// <param name="propName"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    private BagPropData GetPropData(string propName, float value)
    {
        // The property name doubles as the icon name. The value is rounded to a whole number with
        // a leading plus, for example 12.6 gives "+13".
        LanguageMap languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        BagPropData propData = new BagPropData()
        {
            m_propIcon = propName,
            m_propName = languageMap.Translate(propName),
            m_propValue = "+" + Mathf.Round(value).ToString()
        };
        return propData;
    }

    /// <summary>
    /// 技能、装备、进阶升级之外的升级，比对属性的升级
    /// </summary>
    /// <param name="callBack"></param>
    private void SetUpPropInfo(System.Action callBack = null)
    {
        // Lists each property whose base plus bonus rose by at least 0.1 since the last record.
        // Example: 100 + 20 before and 105 + 25 now gives "name  + 10.0". The callback goes to the
        // UI together with the list.
        LanguageMap languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        m_propUpList.Clear();
        float propValue = 0;
        string propNameValue = string.Empty;

        if (m_recordPropNameToValueDic != null)
        {
            var enumerator = m_recordPropNameToValueDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (m_getPropNameToValueDic != null)
                {
                    propValue = m_getPropNameToValueDic[enumerator.Current.Key].m_basePropValue + m_getPropNameToValueDic[enumerator.Current.Key].m_appendPropValue;
                    propValue = propValue - (enumerator.Current.Value.m_basePropValue + enumerator.Current.Value.m_appendPropValue);
                    if (propValue >= 0.1f && languageMap != null)
                    {
                        propNameValue = string.Format("{0}  + {1}", languageMap.Translate(enumerator.Current.Key), propValue.ToString("F1"));
                        m_propUpList.Add(propNameValue);
                    }
                }
            }
        }
        m_cardInfoSysUI.SetTextList(m_propUpList, callBack);
    }
    #endregion

    #region Private

    /// <summary>
    /// 刷新宠物
    /// </summary>
    private void RefreshEquipmentPetDic()
    {
        // Builds one entry per pet slot from getCardCombinePets. A positive id is an occupied slot
        // (CANHOLD) that takes its level and awaken rank from the pet bag. An empty slot opens
        // when the pet system is open and the card level meets GV_CardOpenPetSlotLevel_{slot+1},
        // and is locked otherwise.
        m_equipmentPetDataDic.Clear();
        int lockLevel = 0, awaken = 0, petSid = 0;
        int[] cardCombinePetArray = GameClient.getCardCombinePets(GameClient.game_client_.local_client_id_, m_cardId);
        if (null == cardCombinePetArray)
        {
            // With no slot array the dictionary stays empty after the Clear above.
            return;
        }


        EquipmentPetData equipmentPetData = null;
        GamePet gamePet = null;
        GameClient.SPetData gameData = null;
        for (int i = 0; i < cardCombinePetArray.Length; i++)
        {
            equipmentPetData = new EquipmentPetData();
            equipmentPetData.pid = cardCombinePetArray[i];
            if (equipmentPetData.pid > 0)
            {
                equipmentPetData.state = EquipmentState.EQUIPMENT_CANHOLD;
                if (EldaRaCore.GetIntance().pet_bag_ != null)
                {
                    gamePet = EldaRaCore.GetIntance().pet_bag_.getGamePet(equipmentPetData.pid);
                    if (null != gamePet)
                    {
                        awaken = gamePet.game_pet_.pet_awaken_rank_;
                        petSid = gamePet.game_pet_.pet_sid_;
                        equipmentPetData.petData.m_level = gamePet.game_pet_.pet_level_;
                    }
                }
            }
            else
            {
                awaken = 0;
                petSid = PetPredefine.defaultPetSid;
                // Example: slot index 0 reads GV_CardOpenPetSlotLevel_1, and index 1 reads
                // GV_CardOpenPetSlotLevel_2.
                lockLevel = (int)EldaRaCore.GetIntance().getGlobalVar("GV_CardOpenPetSlotLevel_" + (i + 1));
                string unopenWarning =  PubMethod.CheckSysOpenWithWarningString(GameClient.ELimitSystemType.LIMITSYS_PLAYER_PET, true, true);
                if (string.IsNullOrEmpty(unopenWarning))
                {
                    if (null != m_gameCard && m_gameCard.game_card_.card_level_ >= lockLevel)
                    {
                        equipmentPetData.state = EquipmentState.EQUIPMENT_CANEQUIP;
                        equipmentPetData.petData.m_equipInfo = PetPredefine.petEquipInfo;
                    }
                    else
                    {
                        equipmentPetData.state = EquipmentState.EQUIPMENT_UNEQUIPED_PROTECT;
                        equipmentPetData.unEquipedReason = string.Format(PetPredefine.petEquipLimit,lockLevel);
                        equipmentPetData.petData.m_equipInfo = "[668095]" + equipmentPetData.unEquipedReason ;
                    }
                }
                else
                {
                    equipmentPetData.state = EquipmentState.EQUIPMENT_UNEQUIPED_PROTECT;
                    equipmentPetData.unEquipedReason = unopenWarning;
                    equipmentPetData.petData.m_equipInfo = "[668095]" + "未开启";
                }
            }

            // Empty slots use PetPredefine.defaultPetSid, so they still get an icon and quality
            // frame.
            gameData = GameClient.getPetData(petSid);
            
            string atlasName = string.Empty;
            if (gameData != null)
            {
                equipmentPetData.petData.m_equiped = equipmentPetData.state == EquipmentState.EQUIPMENT_CANHOLD;
                equipmentPetData.petData.m_greyAtlas = !equipmentPetData.petData.m_equiped;
                // Once PetBeHuman is true for the awaken rank, the human icon and atlas replace
                // the normal ones.
                equipmentPetData.petData.m_itemIcon = PetDataHelper.PetBeHuman(awaken, gameData.be_human_awaken_rank_) ? gameData.humanIcon_ : gameData.normalIcon_;
                atlasName = PetDataHelper.PetBeHuman(awaken, gameData.be_human_awaken_rank_) ? gameData.humanAtlas_ : gameData.normalAtlas_;
                equipmentPetData.petData.m_itemIconAtlas = PubMethod.GetAtlasByAtlasName(atlasName, grey: equipmentPetData.petData.m_greyAtlas);
                equipmentPetData.petData.m_plus = equipmentPetData.state == EquipmentState.EQUIPMENT_CANEQUIP ? PetPredefine.petEquipPlusSpriteName : string.Empty;
                equipmentPetData.petData.m_qualityBox = PubMethod.GetQualityBGName((byte)gameData.quality_);
                equipmentPetData.petData.m_showBox = equipmentPetData.petData.m_equiped;
            }
            // Keys are the array positions, and OnClickEquipmentPet looks slots up by EPetSlot
            // cast to int.
            m_equipmentPetDataDic.Add(i, equipmentPetData);
        }
    }

    /// <summary>
    /// 刷新装备数据
    /// </summary>
    private void RefreshEquipmentItemDic()
    {
        // One entry per slot in m_equipIndexList, keyed by the slot's int value. Each entry holds
        // the state from checkEquipItem (which also fills the item by ref) and the required count.
        m_itemDataDic.Clear();
        CardEquipmentItemData itemData = null;
        for (int i = 0; i < m_equipIndexList.Count; i++)
        {
            itemData = new CardEquipmentItemData();
            itemData.m_equipmentState = game_client_.checkEquipItem(m_cardId, (byte)m_equipIndexList[i], ref itemData.m_itemData);
            itemData.equipmentMaxNum = game_client_.getEquipItemMaxNum(m_cardId, (byte)m_equipIndexList[i]);
            m_itemDataDic.Add((int)m_equipIndexList[i], itemData);
        }
    }



    /// <summary>
    /// 获取玩家经验
    /// </summary>
    /// <returns></returns>
    private string GetLeaderExpLabel(GameCard gameCard, ref float expValue)
    {
        GameClient.SUserPlayer player = game_client_.player_;
        GameClient.SPlayerExpData expTemlate = EldaRaCore.GetIntance().getPlayerExpData(player.player_level_);
        string leftExpStr = "";
        if (null != expTemlate)
        {
            // Example: 300 of 1000 experience gives the label "300/1000". When experience reaches
            // next_exp_ the label reads as full, and a missing table row means full with a
            // complete bar.
            expValue = player.player_exp_ / expTemlate.next_exp_;           
            if ((int)player.player_exp_ >= (int)expTemlate.next_exp_)
            {
                leftExpStr = "已满级";
            }
            else
            {
                leftExpStr = string.Format("{0}/{1}", (int)player.player_exp_, (int)expTemlate.next_exp_);
            }
        }
        else
        {
            expValue = 1.0f;
            leftExpStr = "已满级";
        }
        return leftExpStr;
    }

    public static string GetExpLabel(GameCard gameCard, ref float expValue)
    {
        // Static so other screens can use it. Unlike the leader version it has no full-level check
        // while a table row exists. Example: 45 of 120 gives "45/120".
        GameClient.SCardExpData expTemlate = game_client_.getCardExpData((int)gameCard.game_card_.card_level_);
        string leftExpStr = string.Empty;
        if (null != expTemlate)
        {
            expValue = gameCard.game_card_.card_exp_ / expTemlate.next_exp_;
            leftExpStr = string.Format("{0}/{1}", (int)gameCard.game_card_.card_exp_, (int)expTemlate.next_exp_);
        }
        else
        {
            expValue = 1.0f;
            leftExpStr = "已达到满级";
        }
        return leftExpStr;
    }

    /// <summary>
    /// 刷新属性界面数据
    /// </summary>
    /// <param name="first"></param>
    private void RefreshPropDic(bool first = false)
    {
        // getUnitProps fills both 100-slot arrays. The index from getPropIndex selects each entry,
        // and the bonus is final minus base.
        double[] baseProps = new double[100];
        double[] finalProps = new double[100];
        game_client_.getUnitProps(m_cardId, baseProps, finalProps);
        if (!first)
        {
            // A shallow copy. Each refresh creates new CardPropGroups objects, so the copied
            // references keep the previous values for SetUpPropInfo.
            m_recordPropNameToValueDic = new Dictionary<string, CardPropGroups>(m_getPropNameToValueDic);
        }
        else
        {
            m_recordPropNameToValueDic = new Dictionary<string, CardPropGroups>();
        }
        if (m_getPropNameToValueDic == null)
        {
            return;
        }
        m_getPropNameToValueDic.Clear();
        int propIndex = 0;

        CardPropGroups cardPropGroups = null;
        int result = 0;
        for (int i = 0; i < m_propsInfoList.Count; i++)
        {
            propIndex = game_client_.getPropIndex(m_propsInfoList[i]);
            if (propIndex < 0)
                continue;

            cardPropGroups = new CardPropGroups();
            // These two keys are scaled to a percentage cut to two decimals. Example: 0.12345
            // becomes 1234.5, is truncated to 1234, and ends as 12.34.
            if("final_add_damage_rate_" == m_propsInfoList[i] || "final_minus_damage_rate_" == m_propsInfoList[i])
            {
                cardPropGroups.m_basePropValue = (float)baseProps[propIndex] * 10000;
                result = (int)cardPropGroups.m_basePropValue;
                cardPropGroups.m_basePropValue = (float)result/100.0f;
                cardPropGroups.m_appendPropValue = (float)(finalProps[propIndex] - baseProps[propIndex]) * 10000;
                result = (int)cardPropGroups.m_appendPropValue;
                cardPropGroups.m_appendPropValue = (float)result / 100.0f;
            }
            else
            {
                cardPropGroups.m_basePropValue = (float)baseProps[propIndex];
                cardPropGroups.m_appendPropValue = (float)(finalProps[propIndex] - baseProps[propIndex]);
            }
            
            m_getPropNameToValueDic.Add(m_propsInfoList[i], cardPropGroups);
            if (first)
            {
                m_recordPropNameToValueDic.Add(m_propsInfoList[i], cardPropGroups);
            }
        }
    }

    /// <summary>
    /// 技能slot
    /// </summary>
    /// <param name="skillData"></param>
    /// <returns></returns>
    private ESkillSlot GetSkillSlot(GameCard gameCard, SSkillData skillData)
    {
        // Returns the key of the rank skill with the same id, or SummonSlot when there is none.
        // OnSkillUpgrade treats SummonSlot as not upgradable.
        ESkillSlot slotIndex = GameClient.ESkillSlot.SummonSlot;
        if (gameCard != null && gameCard.official_rank_skill_ != null && skillData != null)
        {
            foreach (var skill in gameCard.official_rank_skill_)
            {
                if (skill.Value.skill_data_.skill_id_ == skillData.skill_id_)
                {
                    slotIndex = (ESkillSlot)skill.Key;
                    break;
                }
            }
        }
        return slotIndex;
    }


    /// <summary>
    /// 获取左侧武将数据
    /// </summary>
    /// <returns></returns>
    private List<CardInfoHeroData> GetHeroesDataList()
    {
        // Replaces m_gameCardSortList with the sorted active cards and builds one hero entry for
        // each, in the same order, so OnArrowClick and the hero list agree.
        List<CardInfoHeroData> heroesDataList = new List<CardInfoHeroData>();

        Dictionary<int,GameCard> cardDic = game_client_.card_bag_.GetActivedCards();
        List<GameCard> gameCardList = new List<GameCard>();
        if (cardDic != null)
        {
            var enumerator = cardDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                gameCardList.Add(enumerator.Current.Value);
            }
        }
        m_gameCardSortList.Clear();
        m_gameCardSortList = CardsBagSys.SortCard(gameCardList);
        CardInfoHeroData heroData = null;
        for (int i = 0; i < m_gameCardSortList.Count; i++)
        {
            heroData = new CardInfoHeroData();
            heroData.m_cardID = m_gameCardSortList[i].card_data_.card_sid_;
            heroData.m_icon = m_gameCardSortList[i].card_data_.cardIcon_;
            heroData.m_level = m_gameCardSortList[i].game_card_.card_level_.ToString();
            heroData.m_qualityBox = PubMethod.GetQualityBGName(m_gameCardSortList[i].game_card_.card_official_rank_, 1);
            heroData.m_starLevel = m_gameCardSortList[i].game_card_.card_star_level_;
            heroesDataList.Add(heroData);
        }
        return heroesDataList;
    }


    /// <summary>
    /// 升星弹板
    /// </summary>
    /// <param name="cardID"></param>
    /// <param name="starLevel"></param>
    private void ShowStarLevelUpDialog(int cardID, byte starLevel)
    {
        // The dialog compares starLevel - 1 with starLevel, for example 3 and 4. Its callback
        // animates the fight number from the value stored before the command.
        PublicDialogSys.GetInstance().ShowCardStarLevelUpDialog(cardID, (byte)(starLevel - 1), starLevel, m_recordFightNum
        , () =>
        {
            int fightNum = game_client_.getUnitZhanLi(m_cardId);
            GetFightingValueChangeUI().PlayerLerper(m_recordFightNum, fightNum, 1.2f, m_recordFightNum);
        });
        GuideSys.GetInstance().ExcuteNextGuide();
    }


    /// <summary>
    /// 播放武将动画
    /// </summary>
    private void CreateShow()
    {
        // Stops earlier coroutines, loads the idle clip and then the show clip, and rebuilds the
        // model. The leader card gets the player's fashion, wing and appearance, and other cards
        // get star particles. It then plays clip 0, which is the idle clip when that clip loads.
        EldaRaCore.GetIntance().StopAllCoroutine();
        GameCard gameCard = game_client_.card_bag_.getGameCard(m_cardId);
        if (gameCard == null)
        {
            return;
        }
        string modelRes = PubMethod.GetRealModelRes(gameCard.card_data_.cardRes_);

        if (string.IsNullOrEmpty(modelRes))
        {
            return;
        }
        m_clipList.Clear();
        AnimationClip idleAni = PubMethod.GetSystemCommonAnimClip(gameCard.card_data_.cardRes_, "_Panel_Idle");
        if (idleAni != null)
        {
            m_clipList.Add(idleAni);
        }

        AnimationClip showAni = PubMethod.GetSystemCommonAnimClip(gameCard.card_data_.cardRes_, "_Panel_Show");
        if (showAni != null)
        {
            m_clipList.Add(showAni);
        }


        if (m_player != null)
        {
            m_player.UnInstantiate();
            m_player = null;
        }
        string layerMask = "RenderTexture";
        if (game_client_.isLeaderCard(gameCard.game_card_.card_sid_))
        {
            GameClient.SUserPlayer Player = EldaRaCore.GetIntance().player_;
            m_player = new CharacterAnimPlayer(modelRes, m_clipList, PubMethod.GetLocalPlayerFashionData(), PubMethod.GetLocalPlayerWingId(), Player.show_appearace_, (int)Player.player_pro_id_, layerMask, true);
        }
        else
        {
            m_player = new CharacterAnimPlayer(modelRes, m_clipList, null, 0, 0, 0, layerMask, true);
            PubMethod.SetCardStarParticle(m_player.GetAvatar(), gameCard.game_card_.card_star_level_);
        }
        m_player.SetAvatarPos(Vector3.zero, Vector3.zero, m_camera);
        m_returnToIdle = true;
        m_player.Play(m_clipList[0]);

    }

    /// <summary>
    /// 武将播放完后的动画
    /// </summary>
    private void ReturnToIdle()
    {
        // Marks the model as idle again so the next result can play the show clip. It also stops
        // coroutines on the main UI panel.
        if (m_player != null)
        {
            if (m_cardInfoSysUI != null && m_cardInfoSysUI.m_mainUIGo != null)
            {
                UIPanel panel = m_cardInfoSysUI.m_mainUIGo.GetComponent<UIPanel>();
                if (panel != null)
                {
                    panel.StopAllCoroutines();
                }
            }

            m_returnToIdle = true;
        }
    }

    /// <summary>
    /// Waits for the show clip's length, cross-fades back to idle, waits one more yield, then marks
    /// idle and calls Setbox_bb(false). Without a show clip it ends at once, leaving m_returnToIdle
    /// unchanged.
    /// </summary>
    private IEnumerator Reset()
    {
        if (m_clipList.Count > 1 && m_clipList[1] != null)
        {
            yield return new WaitForSeconds(m_clipList[1].length);
            m_player.CrossFade(m_clipList[0].name, 0.1f);
            yield return new WaitForSeconds(0.0f);
            ReturnToIdle();
            m_cardInfoSysUI.Setbox_bb(false);
        }
    }


    /// <summary>
    /// Sends a ShowTopUI common event carrying the flag. EnterSys hides the top UI and ExitSys
    /// shows it again.
    /// </summary>
    private void SetCommonSysActive(bool active)
    {
        CommonEventData commonEventData = new CommonEventData();
        commonEventData.m_evtType = CommonEventType.ShowTopUI;
        commonEventData.m_evtParaList = new List<object>();
        commonEventData.m_evtParaList.Add(active);
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.CommonEvent;
        evt.Para = commonEventData;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    /// <summary>
    /// Animates the property panel's fight number from the stored value to the current one over 1
    /// second.
    /// </summary>
    private void SetNumLerper()
    {
        int fightNum = game_client_.getUnitZhanLi(m_cardId);
        if (m_numLerper == null)
            m_numLerper = new NumLepHelper();
        m_numLerper.Start(m_recordFightNum, fightNum, 1.0f, new OnLerpHandler(m_cardInfoSysUI.SetPropFightNum));
    }

    private void FreshSkillPoint(float skill_Point_num, long time)
    {
        string skillPointValue = string.Empty;
        if (game_client_.player_ != null)
        {
            // A time of 0 means the points are at their cap. Otherwise the time is when the next
            // point arrives, and once server time passes it, a refresh is requested.
            if (time != 0)
            {
                DateTime endTime = GameClient.getDateTime((double)time);
                if (GameClient.server_time >= endTime)
                {
                    EldaRaCore.HandleGMCmd("getSkillPoint");
                }
                TimeSpan theLeftTime = endTime - GameClient.server_time;
                // Example: 3 min 5 s left shows "3 : 05", and 42 s shows "00 : 42". Only the
                // minutes and seconds parts of the span are used.
                string minStr = theLeftTime.Minutes.ToString();
                if (theLeftTime.Minutes == 0)
                {
                    minStr = "00";
                }
                string secondStr = theLeftTime.Seconds.ToString();

                if (secondStr.Length == 1)
                {
                    secondStr = string.Format("0{0}", secondStr);
                }

                string lastTime = string.Format("[32ffd1]{0} : {1}后恢复一点", minStr, secondStr);
                skillPointValue = game_client_.player_.skill_Point_num_.ToString();
                m_cardInfoSysUI.SkillPointValue(skillPointValue, lastTime, m_cardId);
            }
            else
            {
                skillPointValue = game_client_.player_.skill_Point_num_.ToString();
                m_cardInfoSysUI.SkillPointValue(skillPointValue, "[85d8ff]技能点已达上限", m_cardId);
            }
        }
    }

    /// <summary>
    /// 装备强化成功逻辑
    /// </summary>
    /// <param name="card_id"></param>
    /// <param name="equip_slot"></param>
    /// <param name="effect_time"></param>
    private void HandleEquipStrengthenOK(int card_id, byte equip_slot, int effect_time)
    {
        // More than one effect time refreshes with type 0, and otherwise type 4.
        if(effect_time > 1)
        {
            SetEquipPanelData_0(true, 0, null);
        }
        else
        {
            SetEquipPanelData_0(true, 4, null);
        }
    }
    //装备强化期望成功逻辑
    private void HandleEquipStrengthenBreakOK(int card_id, byte equip_slot)
    {
        SetEquipPanelData_0(true, 1, null);
    }

    //装备进阶成功逻辑
    private void HandleEquipFeedExpOK(int card_id, byte equip_slot)
    {
        SetEquipPanelData_0(true, 0, null);
    }

    //装备觉醒成功逻辑
    private void HandleEquipAwakenOK(int card_id, byte equip_slot)
    {
        SetEquipPanelData_0(true, 2, null);
    }

    //装备降星成功逻辑
    private void HandleEquipDropStarOK(int card_id, byte equip_slot)
    {
        PublicDialogSys.GetInstance().ShowFlashDialog("降星成功");
        SetEquipPanelData_0(true, 3, null);
    }

    private void HandleEquipStrengthenAllOK(int card_id, List<byte> equip_slots)
    {
        SetEquipPanelData_0(true, 5, equip_slots);
    }

    private void HandleEquipStrengthenBreakAllOK(int card_id, List<byte> equip_slots)
    {
        SetEquipPanelData_0(true, 6, equip_slots);
    }

    #endregion

    #region proto_handle
    /// <summary>
    /// 做出升阶播放动画
    /// </summary>
    /// <param name="cardID"></param>
    private void HandleCardOfficialRankUpCmd(int cardID, int oldColor, int newColor)
    {
        // Plays the show clip only when the model is idle and the clip exists. Reset later returns
        // to idle. The UI's rank-up animation calls OnLeftPanelAnimEnd, which opens the comparison
        // dialog.
        if (m_returnToIdle && m_clipList.Count > 1)
        {
            m_returnToIdle = false;
            m_player.CrossFade(m_clipList[1].name, 0.2f);
            EldaRaCore.GetIntance().StartCoroutine(Reset());
        }
        m_cardInfoSysUI.ShowAnimationGo(OnLeftPanelAnimEnd);
        SetUpPropInfo();
        SetNumLerper();
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.Card_RankUp));
        HeroSoundMgr.GetInstance().Yo(cardID);
    }

    /// <summary>
    /// 得到当前每分钟恢复的技能点数量
    /// </summary>
    private void HandleGetSkillPoint(float skill_Point_num, long time)
    {
        // The arguments are not used. The countdown is drawn from the player's current fields.
        FreshSkillPoint(game_client_.player_.skill_Point_num_, game_client_.player_.skill_Point_time_);
    }

    private void HandleUpdateBuySkillPointTimeCmd(int point_buy_time)
    {
        FreshSkillPoint(game_client_.player_.skill_Point_num_, game_client_.player_.skill_Point_time_);
        string str = string.Format("成功购买技能点!");
        PublicDialogSys.GetInstance().ShowFlashDialog(str);
    }

    private void HandleCardDressUpItem(int cardID, GameClient.EEquipIndex eEquipIndex, int itemID)
    {
        // Only a result for this screen's own single equip request (m_equip 1) animates. The item
        // dictionary is refreshed before the left panel and tab read it, and the fight value
        // animates from the value stored in HandleClickItem.
        if (m_equip == 1)
        {
            if (m_returnToIdle && m_clipList.Count > 1)
            {
                m_returnToIdle = false;
                m_player.CrossFade(m_clipList[1].name, 0.2f);
                EldaRaCore.GetIntance().StartCoroutine(Reset());
            }
            // The equip particle ends after 0.75 s, in OnEndEquipParticle.
            m_timerID = TimerHelper.SetTimer(OnEndEquipParticle, 0.75f);
            RefreshEquipmentItemDic();
            SetLeftPanelData();
            m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();
            SetUpPropInfo();
            SetNumLerper();
            int fightNum = game_client_.getUnitZhanLi(m_cardId);
            GetFightingValueChangeUI().PlayerLerper(m_recordFightNum, fightNum, 1.2f, m_recordFightNum);
            m_equip = 0;
        }
    }

    /// <summary>
    /// 武将升级
    /// </summary>
    /// <param name="cardID"></param>
    /// <param name="level"></param>
    private void HandleCardLevelUpCmd(int cardID, byte level)
    {
        // Reset checks for the show clip itself. This handler does not cross-fade to it first.
        if (m_returnToIdle)
        {
            m_returnToIdle = false;
            EldaRaCore.GetIntance().StartCoroutine(Reset());
        }

        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.Card_LevelUp));
        HeroSoundMgr.GetInstance().Yo(cardID);

        RefreshEquipmentItemDic();
        RefreshEquipmentPetDic();
        SetLeftPanelData();
        // The level shown in the hero list changed, so the list is rebuilt, which also re-sorts
        // m_gameCardSortList.
        m_cardInfoSysUI.SetHeroDataList(GetHeroesDataList());
        m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();

    }

    /// <summary>
    /// 星级提升
    /// </summary>
    /// <param name="cardID"></param>
    /// <param name="starLevel"></param>
    private void HandleCardStarCmd(int cardID, byte starLevel)
    {
        // Without the UI nothing runs, not even the sound.
        if (m_cardInfoSysUI == null)
        {
            return;
        }

        if (m_returnToIdle && m_clipList.Count > 1)
        {
            m_cardInfoSysUI.Setbox_bb(true);
            m_returnToIdle = false;
            m_player.CrossFade(m_clipList[1].name, 0.2f);
            if (m_cardInfoSysUI.m_mainUIGo != null)
            {
                UIPanel panel = m_cardInfoSysUI.m_mainUIGo.GetComponent<UIPanel>();
                if (panel != null)
                {
                    panel.StopAllCoroutines();
                    // Runs on the main UI panel rather than EldaRaCore, so ReturnToIdle's
                    // panel.StopAllCoroutines can cut it short.
                    panel.StartCoroutine(Reset());
                }

            }
        }

        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.Card_StarUp));
        HeroSoundMgr.GetInstance().Yo(cardID);

        // Stored for the popup callback below, which runs after the property list closes.
        m_recordCardID = cardID;
        m_recordStar = starLevel;

        SetLeftPanelData();
        m_cardInfoSysUI.SetHeroDataList(GetHeroesDataList());
        m_cardInfoSysUI.OnLeftPanelStarUp();
        m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();

        // 属性变换弹出框
        SetUpPropInfo(() =>
        {
            ShowStarLevelUpDialog(m_recordCardID, m_recordStar);
            GuideSys.GetInstance().ExcuteNextGuide();
        });

        SetNumLerper();


        GameCard gameCard = game_client_.card_bag_.getGameCard(m_cardId);
        if (gameCard != null)
        {
            // Updates the star particles on the model to the new star level.
            PubMethod.SetCardStarParticle(m_player.GetAvatar(), gameCard.game_card_.card_star_level_);
        }
    }

    /// <summary>
    /// 技能升级
    /// </summary>
    /// <param name="cardID"></param>
    /// <param name="skillSlot"></param>
    private void HandleSkillLevelUp(int cardID, GameClient.ESkillSlot skillSlot)
    {
        // The skill id is taken again from the upgraded slot so the selection follows the new
        // level's data.
        if (m_returnToIdle && m_clipList.Count > 1)
        {
            m_returnToIdle = false;
            m_player.CrossFade(m_clipList[1].name, 0.2f);
            EldaRaCore.GetIntance().StartCoroutine(Reset());
        }
        m_skillId = game_client_.card_bag_.getGameCard(cardID).official_rank_skill_[(int)skillSlot].skill_data_.skill_id_;

        m_cardInfoSysUI.StarUpParticle();        
        ReFreshSkillUpgrade();
        // Only an open skill tab is redrawn. The fight value animates in every case.
        if (m_cardInfoSysUI.GetFuncType() == CardInfoSysFuncType.SkillCase)
        {
            m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();
        }
        int fightNum = game_client_.getUnitZhanLi(m_cardId);
        GetFightingValueChangeUI().PlayerLerper(m_recordFightNum, fightNum, 1.2f, m_recordFightNum);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.SkillUp));
        HeroSoundMgr.GetInstance().Yo(cardID);
    }

    /// <summary>
    /// 卡牌经验值
    /// </summary>
    private void HandleCardExpChangeCmd(int cardID, float exp)
    {
        // Plays the experience sound and redraws the left panel and the active tab.
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.Card_GetExp));
        SetLeftPanelData();
        m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();
    }

    /// <summary>
    /// 物品发生变化
    /// </summary>
    private void HandleChangeItemCmd()
    {
        // Item changes redraw the left panel. The equipment tab is left alone, and any other tab
        // is redrawn.
        ReFreshSkillUpgrade();
        SetLeftPanelData();
        if(m_cardInfoSysUI.GetFuncType() != CardInfoSysFuncType.EquipCase)
        {
            m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();
        }
    }

    /// <summary>
    /// 物品不足状态
    /// </summary>
    private void HandleDelItemCmd()
    {
        ReFreshSkillUpgrade();
        SetLeftPanelData();
        if(m_cardInfoSysUI.GetFuncType() != CardInfoSysFuncType.EquipCase)
        {
            m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();
        }
        
    }

    private void HandlePlayerStarUpCmd(int starLevel, int imageIndex)
    {
    }

    private void HandlePlayerFieldScoreChangeCmd(int filedScore)
    {
    }

    private void HandleSkillOpen(int cardId, byte skillSlot)
    {
        // Stores the newly opened slot for the rank-up dialog in OnLeftPanelAnimEnd.
        m_openSkillSlot = skillSlot;
    }

    private void HandleSynthEquip(int itemSid)
    {
        // After an equipment synthesis, only the slot states and the left panel are refreshed.
        RefreshEquipmentItemDic();
        SetLeftPanelData();
    }

    private void HandleEquipAllItemsCmd()
    {
        // Only a result for this screen's one-key request (m_equip 2) animates. It plays the equip
        // effect on the slots collected in m_list, refreshes the data and closes the one-key
        // window.
        if (m_equip == 2)
        {
            if (m_returnToIdle && m_clipList.Count > 1)
            {
                m_returnToIdle = false;
                m_player.CrossFade(m_clipList[1].name, 0.2f);
                EldaRaCore.GetIntance().StartCoroutine(Reset());
            }
            m_cardInfoSysUI.OnLeftPanelEquiped(m_list);
            m_timerID = TimerHelper.SetTimer(OnEndEquipParticle, 0.75f);
            RefreshEquipmentItemDic();
            SetLeftPanelData();
            m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();
            SetUpPropInfo();
            SetNumLerper();
            int fightNum = game_client_.getUnitZhanLi(m_cardId);
            GetFightingValueChangeUI().PlayerLerper(m_recordFightNum, fightNum, 1.2f, m_recordFightNum);
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.DressUpDefault));
            HeroSoundMgr.GetInstance().Yo(m_cardId);
            GetOneKeyEquipUI().SetActive(false);
            GuideSys.GetInstance().ExcuteNextGuide();
            m_equip = 0;
        }
    }

    /// <summary>
    /// 刷新万能碎片界面
    /// </summary>
    /// <param name="card_sid"></param>
    /// <param name="change_num"></param>
    private void HandleChangeCardFragment(int card_sid, int change_num)
    {
        // Results for other cards are ignored.
        if (card_sid != m_cardId)
        {
            return;
        }
        //不刷新万能碎片的描述信息
        GetMasterFragmentUI().SetData(m_cardId, false);
    }


    private void HandlePetCombineCardCmd(int card_sid, int pet_pid, byte slot)
    {
        // Closes the selection dialog, redraws the pet row and tab, and resets the lobby pet. If
        // the pet is found, a destiny reveal plays and, once it ends, the fight value animates
        // only if it rose.
        PetSelectDialogMgr.GetInstance().Destroy();
        RefreshEquipmentPetDic();
        m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();
        PubMethod.ResetLocalLobbyPlayerPet();
        GamePet gamePet = EldaRaCore.GetIntance().pet_bag_.getGamePet(pet_pid);
        if(gamePet != null)
        {
            DestinyActiveShowMgr.GetInstance().Show(() =>
            {
                int fightNum = game_client_.getUnitZhanLi(m_cardId);
                if (fightNum > m_recordFightNum)
                {
                    GetFightingValueChangeUI().PlayerLerper(m_recordFightNum, fightNum, 1.2f, m_recordFightNum);
                }
            },card_sid, gamePet.pet_data_.pet_sid_);
        }
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    private void HandlePetUncombineCardCmd(int card_sid, byte slot)
    {
        // Closes the protection dialog and redraws. The fight value animates only when it rose
        // from the stored value.
        PetProtectionDialogMgr.GetInstance().Destroy();
        RefreshEquipmentPetDic();
        m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();
        PubMethod.ResetLocalLobbyPlayerPet();
        int fightNum = game_client_.getUnitZhanLi(m_cardId);
        if (fightNum > m_recordFightNum)
        {
            GetFightingValueChangeUI().PlayerLerper(m_recordFightNum, fightNum, 1.2f, m_recordFightNum);
        }
    }

    private void HandleEquipStrengthen(int ret, int card_id, byte equip_slot, int effect_time)
    {
        // Success refreshes the equipment tab and failure shows the error. Either way the guide
        // advances, which the other equipment handlers do not do.
        if (ret == (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_SUCCEED)
        {
            HandleEquipStrengthenOK(card_id, equip_slot, effect_time);
        }
        else
        {
            ShowErrrorCode(ret);
        }
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    private void HandleEquipStrengthenBreak(int ret, int card_id, byte equip_slot)
    {
        if (ret == (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_SUCCEED)
        {
            HandleEquipStrengthenBreakOK(card_id, equip_slot);
        }
        else
        {
            ShowErrrorCode(ret);
        }
    }

    private void HandleEquipFeedExp(int ret, int card_id, byte equip_slot)
    {
        if (ret == (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_SUCCEED)
        {
            HandleEquipFeedExpOK(card_id, equip_slot);
        }
        else
        {
            ShowErrrorCode(ret);
        }
    }

    private void HandleEquipAwaken(int ret, int card_id, byte equip_slot)
    {
        if (ret == (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_SUCCEED)
        {
            HandleEquipAwakenOK(card_id, equip_slot);
        }
        else
        {
            ShowErrrorCode(ret);
        }
    }

    private void HandleEquipDropStar(int ret, int card_id, byte equip_slot)
    {
        if (ret == (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_SUCCEED)
        {
            HandleEquipDropStarOK(card_id, equip_slot);
        }
        else
        {
            ShowErrrorCode(ret);
        }
    }

    private void HandleEquipStrengthenAll(int ret, int card_id, List<byte> equip_slots)
    {
        if (ret == (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_SUCCEED)
        {
            HandleEquipStrengthenAllOK(card_id, equip_slots);
        }
        else
        {
            ShowErrrorCode(ret);
        }
    }

    private void HandleEquipStrengthenBreakAll(int ret, int card_id, List<byte> equip_slots)
    {
        if (ret == (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_SUCCEED)
        {
            HandleEquipStrengthenBreakAllOK(card_id, equip_slots);
        }
        else
        {
            ShowErrrorCode(ret);
        }
    }

    #endregion
    private void RefreshBasicData()
    {
        // Refreshes the equipment tab with type 3, the same type the drop-star result uses.
        SetEquipPanelData_0(true, 3, null);
    }
    private void ShowErrrorCode(int ret)
    {
        // Shows a message or a get-path dialog for each known result code. Codes that are not
        // listed, and the wait-for-animation code, show nothing. The codes 25 and 26 are matched
        // as plain numbers.
        switch (ret)
        {
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_NEED_ITEM:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("没有指定装备!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_INVALID_ITEM:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("无效装备!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_ALREADY_MAX_STRENGTHEN_BALANCE:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("已达到强化最高等级!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_ALREADY_MAX_CONSOLIDATLE_BALANCE:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("已达到觉醒最高等级!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_CARD_COMPARE_NEED_NOT_EQUIT_STATE:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("数据错误!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_CARD_FRAGMENT_CANT_STRENGTHEN:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("数据错误!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_NEUILITY_NOT_FIND_STRENGTHBALANCE_CONFIG:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("数据错误!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_TYPE_ERROR:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("强化类型不匹配!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_LEADER_LEVEL_FORBIDDEN:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("主角等级不满足!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_NEED_STRENGTH_BREAK:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("需要强化突破!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_CANT_STRENGTH_BREAK:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("不能强化突破!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_NO_EXP_ITEM:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("数据错误!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_NO_COST_COIN:
                {
                    PublicDialogSys.GetInstance().ShowGetPathDialog(ECostType.COST_COIN);
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_NO_STRENGTH_STONE:
                {
                    PublicDialogSys.GetInstance().ShowGetPathDialog(ECostType.COST_EQUIPBREAKSTONE);
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_NO_MONEY:
                {
                    PublicDialogSys.GetInstance().ShowGetPathDialog(ECostType.COST_SOUL);
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_NO_EXP_MAT:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("材料不足!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_CAN_NOT_FEED_ITEM:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("数据错误!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_CAN_NOT_ADD_REMARK:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("无效经验材料!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_REMARK_NOT_FIND:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("数据错误!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_NO_ADD_REMARK:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("请先添加材料!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_NO_HAS_AWAKEN:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("未觉醒!");
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_WAIT_WAIT_STAR_ANIMATION:
                {
                    //强化太快，请等待上次的动画播放完毕
                }
                break;
            case (int)EM_RET_EQUIP_STRENGTHEN_RESULT.ERES_NO_COST_COIN1:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("钻石不足!");
                }
                break;
            case 25:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("系统限制!");
                }
                break;
            case 26:
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("武将等级限制!");
                }
                break;
        }
    }


    #region Handle
    private void HandleClickItem(DialogEventType eventType, object go)
    {
        // Only the center button acts, though the guide advances for any button. If the card level
        // is below the item's need_level_, a message is shown. Otherwise m_equip is set to 1 and
        // the fight value is stored before equipItem is issued.
        if (eventType == DialogEventType.CenterBtn)
        {
            if (m_itemDataDic == null || !m_itemDataDic.ContainsKey((int)m_equipIndex))
            {
                return;
            }

            CardEquipmentItemData itemData = m_itemDataDic[(int)m_equipIndex];
            if (itemData == null || itemData.m_itemData == null)
            {
                return;
            }
            GameCard gameCard = game_client_.card_bag_.getGameCard(m_cardId);
            if (gameCard == null)
            {
                return;
            }
            if (itemData.m_itemData.sitem_data_.need_level_ > gameCard.game_card_.card_level_)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(string.Format("武将需达到{0}级才可以装备", itemData.m_itemData.sitem_data_.need_level_));
            }
            else
            {
                m_equip = 1;
                m_recordFightNum = game_client_.getUnitZhanLi(m_cardId);

                // Example: "equipItem <item sid> <card id> <slot>", where the slot is the int
                // value of the EEquipIndex chosen in OnClickEquipment.
                EldaRaCore.HandleGMCmd("equipItem " + itemData.m_itemData.sitem_data_.item_sid_ + " " + m_cardId + " " + (int)m_equipIndex);
            }
        }
        GuideSys.GetInstance().ExcuteNextGuide();
    }
    #endregion


    #region Guide

    /// <summary>
    /// 技能升级动画
    /// </summary>
    private void ReFreshSkillUpgrade()
    {
        
    }

	/// <summary>
	/// 升星动画
	/// </summary>
	private void OnStarAnimEnd()
    {
        // Redraws the left panel and the active tab, then advances the guide.
        SetLeftPanelData();
        m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();
		GuideSys.GetInstance().ExcuteNextGuide();
	}

	/// <summary>
	/// 左边动画
	/// </summary>
	private void OnLeftPanelAnimEnd()
    {
        // Runs when the rank-up animation ends. It refreshes the data, then fills the rank-up
        // dialog with speed, fight value and rank name at the previous rank and at the current
        // one, plus the newly opened skill when m_openSkillSlot names one.
        RefreshEquipmentItemDic();
        SetLeftPanelData();
        LanguageMap lm = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        m_cardFuncHandlerDic[(int)m_cardInfoSysUI.GetFuncType()]();
        GameCard gameCard = game_client_.card_bag_.getGameCard(m_cardId);
        if (gameCard == null)
        {
            return;
        }
        NormalCardHeadData oldOfficialHeadData = PubMethod.GetNormalCardHeadData(gameCard.card_data_, (int)(gameCard.game_card_.card_star_level_), (byte)(gameCard.game_card_.card_official_rank_ - 1), (int)gameCard.game_card_.card_level_);
        NormalCardHeadData newOfficialHeadData = PubMethod.GetNormalCardHeadData(gameCard.card_data_, (int)(gameCard.game_card_.card_star_level_), gameCard.game_card_.card_official_rank_, (int)gameCard.game_card_.card_level_);
        int oldSpeedValue = game_client_.getUnitRankProp(m_cardId, gameCard.game_card_.card_official_rank_ - 1, "speed_");
        int newSpeedValue = game_client_.getUnitRankProp(m_cardId, gameCard.game_card_.card_official_rank_, "speed_");
        int oldFightNum = game_client_.getUnitRankZhanLi(m_cardId, gameCard.game_card_.card_official_rank_ - 1);
        int newFightNum = game_client_.getUnitZhanLi(m_cardId);
        string propValue = oldSpeedValue.ToString();
        string oldPropValue = newSpeedValue.ToString();
        // The first argument holds the previous rank's value and the second the current rank's
        // value, despite the variable names.
        RankUpAdditionData speedAdditionData = new RankUpAdditionData(propValue, oldPropValue);
        propValue = oldFightNum.ToString();
        oldPropValue = newFightNum.ToString();
        RankUpAdditionData fightNumAdditionData = new RankUpAdditionData(propValue, oldPropValue);

        propValue = lm.Translate(((EQualityLevel)(gameCard.game_card_.card_official_rank_ - 1)).ToString());
        oldPropValue = lm.Translate(((EQualityLevel)gameCard.game_card_.card_official_rank_).ToString());
        RankUpAdditionData oficialAdditionData = new RankUpAdditionData(propValue, oldPropValue);
        bool hasSkill = false;
        UnitSkill skill = null;
        Dictionary<int, UnitSkill> skillDic = gameCard.official_rank_skill_;

        // The marker 99 is normally not a skill key, so no skill is shown.
        if (skillDic.ContainsKey((int)(m_openSkillSlot)))
        {
            skill = skillDic[(int)m_openSkillSlot];
        }

        string speedStatusValue = string.Format("(速度 +{0})", newSpeedValue - oldSpeedValue);
        // Example: fight value rising from 900 to 1000 shows "(战力 +100)". A difference of 0
        // formats as an empty string under "####".
        string fightNumStatusValue = string.Format("(战力 +{0})", (newFightNum - oldFightNum).ToString("####"));

        string skillIcon = string.Empty;
        string skillName = string.Empty;
        string skillDesc = string.Empty;
        string skillType = string.Empty;

        if(null != skill)
        {
            hasSkill = true;
            skillIcon = skill.skill_data_.skillIcon_;
            skillName = skill.skill_data_.skillName_;
            skillType = skill.skill_data_.isActive_ == 0 ? "(被动)" : "(主动)";
        }
        m_openSkillSlot = 99;
        GuideSys.GetInstance().ShowGuideCenterCollider(false);
        PublicDialogSys.GetInstance().ShowOfficialRankUpDialog(CloseOfficialDialog, hasSkill, oldOfficialHeadData, newOfficialHeadData,
            speedAdditionData, fightNumAdditionData, oficialAdditionData, skillIcon, skillName, skillDesc, skillType, speedStatusValue, fightNumStatusValue);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    private void CloseOfficialDialog()
    {
        GuideSys.GetInstance().ExcuteNextGuide();
        // Opens the destiny reveal for the current card, with -1 as the pet sid.
        DestinyActiveShowMgr.GetInstance().Show(null,m_cardId,-1);
    }

	/// <summary>
	/// 装备获得的特效时间结束
	/// </summary>
	private void OnEndEquipParticle()
    {
        // Kills the timer, which fires once, and hides the equip effect if the UI still exists.
        TimerHelper.KillTimer(m_timerID);
        if (m_cardInfoSysUI != null)
        {
            m_cardInfoSysUI.OnLeftPanelHideEquiped();
        }
    }

	/// <summary>
	/// 星星后的数值Value增加成功
	/// </summary>
	private void OnStarUp()
    {
        // Runs when the star-up check dialog is confirmed. It checks coin, stores the fight value
        // for the star dialog, and issues cardStarUp.
        GameCard card = game_client_.card_bag_.getGameCard(m_cardId);
        if(card == null)
        {
            return;
        }

        SCardStarData starData = EldaRaCore.GetCardStarData(card.game_card_.card_star_level_);
        if(starData == null)
        {
            return;
        }

        if (game_client_.player_.coin_ < starData.next_coin_)
        {
            PublicDialogSys.GetInstance().ShowGetPathDialog(ECostType.COST_COIN);
            GuideSys.GetInstance().ExcuteNextGuide();
            return;
        }

        m_recordFightNum = game_client_.getUnitZhanLi(m_cardId);
        EldaRaCore.HandleGMCmd("cardStarUp " + m_cardId);
    }

    private void ShowGetPathDialog(int cardId)
    {
        // Looks up the card's fragment item and opens its get-path dialog with an empty callback.
        SCardData cardData = game_client_.getCardData(cardId);

        if (null == cardData)
        {
            return;
        }

        ushort itemSid = cardData.fragment_id_;
        PublicDialogSys.GetInstance().ShowGetPathDialog(itemSid, (DialogEventType eventType, object param) => {/*物品路径操作回调*/ }, ESubSys.CARDINFO);
    }

    public void OnDestinyCard(ERewardType type, int id)
    {
        // Card rewards open the card's fragment path. Pet rewards open the pet's fragment path, or
        // nothing when the pet data is missing.
        if(type == ERewardType.REWARD_TYPE__CARD)
        {
            ShowGetPathDialog(id);
        }
        else if(type == ERewardType.REWARD_TYPE__PET)
        {
            SPetData petData = GameClient.getPetData(id);

            if(null == petData)
            {
                return;
            }

            ushort itemSid = (ushort)petData.fragment_id_;
            PublicDialogSys.GetInstance().ShowGetPathDialog(itemSid, (DialogEventType eventType, object param) => { /*物品路径操作回调*/ }, ESubSys.CARDINFO);

        }      
    }
    public void OnShowDestinyDetail(int destinyId)
    {
        // Lists every level of one destiny. The name is coloured by the card's current level, and
        // each level's description is built with that current level, not with the row's own level.
        GameCard gameCard = game_client_.card_bag_.getGameCard(m_cardId);

        if (null != gameCard)
        {
            Dictionary<int, int> cardFanteData = gameCard.fate_data;
           
            if (null != cardFanteData)
            {          
                List<CardDestinyData> detailData = CardDestinyDataMap.GetDataListById(m_cardId, destinyId);
                if (detailData != null && detailData.Count > 0)
                {
                    CardDestinyItemDetailData itemDetailData = new CardDestinyItemDetailData();
                    string templateName = detailData[0].destinyName;
                    int level = cardFanteData.ContainsKey(destinyId) ? cardFanteData[destinyId] : 0;

                    itemDetailData.name = level > 0 ? string.Format(COLOR_YELLOW, templateName) :
                    string.Format(COLOR_GRAY, templateName);  
                    itemDetailData.levelDesList = new List<CardDestinyLevelDesData>();
                    CardDestinyLevelDesData itemData = null;
                    
                    for (int i = 0; i < detailData.Count; i++)
                    {
						itemData = new CardDestinyLevelDesData();
						itemData.level = string.Format("等级{0}:",
                            detailData[i].level);
						itemData.description = detailData[i].GetRealDesc(level);
						itemDetailData.levelDesList.Add(itemData);
                        
                    }
                    m_cardInfoSysUI.SetDestinyDetail(itemDetailData);
                }
            }
        }
    }
    #endregion
}
