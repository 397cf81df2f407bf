/*
 * Drives the card upgrade dialog for one card at a time. The constructor clones the dialog from a
 * resource path, wraps it in CardUpgradeUI with OnUIEvent as its callback, hides it, and builds a
 * table from server command names to handlers. ShowCardUpgrade records the card and its fight
 * value, registers for FromServer events and refreshes the view. Server replies about level, exp
 * and items come in through HandleMessage and lead to RefreshData or HandleCardLevelUp. Pressing
 * an exp item box sends one useItem command; after one second of holding, each HandleUseItem reply
 * raises the count and sends again until the release event clears the flags. HideUI and Destroy
 * both unregister from the event manager.
 */
using System.Collections.Generic;
using UnityEngine;


public class CardUpgradeSys :IEventHandler
{
    /// <summary>
    /// Resource path of the dialog prefab, loaded under the UI camera.
    /// </summary>
    private const string m_dialogName = "PublicDialog/CardUpgradeDialog";

    private const string m_cardExpFullKey = "CardUpgrade_ExpFull";
    private const string m_cardExpItemNoneKey = "CardUpgrade_ExpItemNone";

    private CardUpgradeUI m_cardUpgradeUI;
    private GameObject m_cardUpgradeGO;
    /// <summary>
    /// Item count sent per useItem command; reset to 1 on press and release, and raised by
    /// m_addFrequency on each reply while holding.
    /// </summary>
    private int m_curUseCount = 1;
    /// <summary>
    /// -1 until ShowCardUpgrade picks a card.
    /// </summary>
    private int m_curShowCardSId;
    /// <summary>
    /// Set to -1 by ShowCardUpgrade and to the pressed box's item id on a press; UseItem casts it
    /// to ushort.
    /// </summary>
    private int m_curUseItemSId;
    protected Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic;
    /// <summary>
    /// Reset to 0 by ShowCardUpgrade, so UseItem advances the guide at most once per opening.
    /// </summary>
    private int m_guideCount;
    /// <summary>
    /// Invoked at the start of every RefreshData, even when the card is no longer in the bag.
    /// </summary>
    private CardEventHandler m_callBack;
    /// <summary>
    /// Fight value baseline; HandleCardLevelUp animates from it to the new value and then replaces
    /// it.
    /// </summary>
    private int m_recordFightNum;
    private FightingValueChangeUI m_fightValueUI;

    public CardUpgradeSys(FightingValueChangeUI fightValue)
    {
        m_fightValueUI = fightValue;
        GameObject uiCameraGo = EldaRaCore.GetIntance().GetUICameraGO();
        m_cardUpgradeGO = PubMethod.GetInstanceGObyPath(m_dialogName, uiCameraGo);
        m_cardUpgradeUI = new CardUpgradeUI(m_cardUpgradeGO, OnUIEvent);
        m_cardUpgradeUI.HideUI();
        m_curShowCardSId = -1;
        // Keys match FromServerData.m_cmd. Exp, item change and item delete replies only refresh,
        // level up animates first, and the use-item reply reads the first two m_paraList entries
        // as ints.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"HandleCardLevelUpCmd",
                (FromServerData fromSeverData) => { HandleCardLevelUp();}},
            { "HandleCardExpChangeCmd", 
                (FromServerData fromSeverData) => { RefreshData();}},
            { "HandleChangeItemCmd", 
                (FromServerData fromSeverData) => { RefreshData();}},
            { "HandleDelItemCmd", 
                (FromServerData fromSeverData) => { RefreshData();}},
            {"HandleUseItem", (FromServerData formSeverData) =>{ HandleUseItem((int)formSeverData.m_paraList[0], (int)formSeverData.m_paraList[1]);}}
        }; 
    }

    //显示卡牌培养界面
    public void ShowCardUpgrade( int cardSId, CardEventHandler callBack)
    {
        m_callBack = callBack;
        m_guideCount = 0;
        m_curUseItemSId = -1;
        m_curShowCardSId = cardSId;
        // Snapshot taken before any upgrade, so the first level up animates from the value shown
        // on opening.
        m_recordFightNum = GameClient.game_client_.getUnitZhanLi(cardSId);
        // Registering here and unregistering in HideUI means server replies reach this object only
        // while the dialog is open.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, 
            new EventMainType[]{EventMainType.FromServer});
        RefreshData();
    }

    private void RefreshData()
    {
        if (m_callBack != null)
        {
            m_callBack();
        }
        GameCard gameCard = GameClient.game_client_.card_bag_.getGameCard(m_curShowCardSId);
        // If the card has left the bag, the dialog keeps its previous contents.
        if (gameCard == null)
        {
            return;
        }
        CardUpgradeUI.CardUpgradeData cardUpgradeData = new CardUpgradeUI.CardUpgradeData();
        cardUpgradeData.BgQualityName = PubMethod.GetQualityBGName(gameCard.game_card_.card_official_rank_, 1, false);
        cardUpgradeData.CardLevel = gameCard.game_card_.card_level_.ToString();
        cardUpgradeData.CardName = gameCard.card_data_.cardName_;
        cardUpgradeData.UseAtlas = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<UIAtlas>(gameCard.card_data_.atlasName_);
        cardUpgradeData.CardSpriteName = gameCard.card_data_.cardIcon_;
        cardUpgradeData.m_forceType = PubMethod.GetForceTypeIcon(gameCard.card_data_.force_type_);
        cardUpgradeData.m_attackType = PubMethod.GetCardAttackTypeName(gameCard.card_data_.attack_type_);
        // GetExpLabel returns the label text and writes the slider value through the ref argument.
        cardUpgradeData.ExpContent = CardInfoSystem.GetExpLabel(gameCard, ref cardUpgradeData.ExpSliderValue);
        PubMethod.GetShowStarInfo(gameCard.game_card_.card_star_level_, out cardUpgradeData.StarCount, out cardUpgradeData.m_iconName);
        // Zero entries and items without item data are skipped, and the rest keep their order.
        // CardUpgradeUI has four box slots, so any entries past the fourth are not shown.
        ushort[] cardExpItems = GameClient.game_client_.getCardExpItems();
        GameClient.ItemData itemData = null;
        CardUpgradeUI.CardUpgradeNeedBoxData boxData = null;
        for (int i = 0; i < cardExpItems.Length; i++)
        {
            if (cardExpItems[i] != 0)
            {
                itemData = GameClient.game_client_.getItemData(cardExpItems[i]);
                if (itemData == null)
                {
                    continue;
                }
                boxData = new CardUpgradeUI.CardUpgradeNeedBoxData();
                boxData.BgQualityName = PubMethod.GetQualityBGName(itemData.sitem_data_.quality_level_, 0, PubMethod.IsCardDebris(itemData.sitem_data_.item_type_));
                boxData.IconName = itemData.sitem_data_.itemIcon_;
                boxData.ItemCount = GameClient.game_client_.item_bag_.getItemCount(cardExpItems[i]).ToString();
                boxData.ItemName = itemData.itemName_;
                boxData.ItemSId = cardExpItems[i];
                boxData.color = PubMethod.GetQualityColor(itemData.sitem_data_.quality_level_);
                // The last argument is true when the player holds none of this item.
                boxData.UseAtlas = PubMethod.GetAtlasByAtlasName(itemData.itemAtlas_, PubMethod.IsCardDebris(itemData.sitem_data_.item_type_),
                    (GameClient.game_client_.item_bag_.getItemCount(cardExpItems[i]) == 0));
                cardUpgradeData.BoxDataList.Add(boxData);
            }
        }
        // CardUpgradeUI.SetData also activates the dialog, so each refresh makes it visible.
        m_cardUpgradeUI.SetData(cardUpgradeData);
    }

    public void HideUI()
    {
        m_cardUpgradeUI.HideUI();
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
    }

    public void Destroy()
    {
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
        m_cardUpgradeUI.Destroy();
        // DestroyImmediate removes the dialog at once rather than at the end of the frame.
        GameObject.DestroyImmediate(m_cardUpgradeGO);
        m_cardUpgradeGO = null;
        m_cardUpgradeUI = null;
        EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
    }

    private void UseItem()
    {
        // The count is re-read on every send because each reply may have changed the bag.
        int itemCount = GameClient.game_client_.item_bag_.getItemCount((ushort)m_curUseItemSId);
        if (itemCount > 0)
        {
            // Clamps the request to what is held: holding 3 when the count has grown to 5 sends 3.
            if (itemCount < m_curUseCount)
            {
                m_curUseCount = itemCount;
            }
            // Arguments are item id, count, a literal 1 and the card id; for item 1001, count 3
            // and card 25 the string is "useItem 1001 3 1 25".
            string cmdStr = string.Format("useItem {0} {1} 1 {2}", m_curUseItemSId, m_curUseCount, m_curShowCardSId);
            // The server's HandleUseItem reply is what drives the next send while holding.
            EldaRaCore.HandleGMCmd(cmdStr);
        }
        // Runs even when nothing was sent because the item ran out.
        if (m_guideCount < 1)
        {
            m_guideCount++;
            GuideSys.GetInstance().ExcuteNextGuide();
        }
    }


    private void HandleCardLevelUp()
    {
        int currentFightNum = GameClient.game_client_.getUnitZhanLi(m_curShowCardSId);
        if (m_recordFightNum != currentFightNum && m_fightValueUI != null)
        {
            // Animates from the old fight value to the new one, then moves the baseline so the
            // next level up starts from here.
            m_fightValueUI.PlayerLerper(m_recordFightNum, currentFightNum, 1.2f, m_recordFightNum, false);
            m_recordFightNum = currentFightNum;
        }
        // Plays the level-up text before refreshing the card data.
        m_cardUpgradeUI.CardLevelUp();
        RefreshData();
    }

    /// <summary>
    /// Set only by the hold timer; while true, each HandleUseItem reply triggers another send.
    /// </summary>
    bool IsUseItem;            //是否持续使用道具
    /// <summary>
    /// Step added to m_curUseCount per reply, chosen from the card level on press.
    /// </summary>
    int m_addFrequency = 1;    //增加频率

    /// <summary>
    /// True from press until release; the hold timer checks it before starting continuous use.
    /// </summary>
    private bool m_isClick;   //是否长按
    /// <summary>
    /// -1 when no hold timer is pending.
    /// </summary>
    private int m_oneClickId = -1; //定时长按使用道具id

    /// <summary>
    /// CardUpgradeDialog 窗口事件
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="para"></param>
    public void OnUIEvent(CardUpgradeUI.ECardUpgradeEventType eventType, object para)
    {
        if (eventType == CardUpgradeUI.ECardUpgradeEventType.Close)
        {
            HideUI();
            GuideSys.GetInstance().ExcuteNextGuide();
        }
        else if (eventType == CardUpgradeUI.ECardUpgradeEventType.UseItem)
        {//长按
            // The press payload is the box's last shown data; a null payload fails the type test
            // and the press is ignored.
            if(para is CardUpgradeUI.CardUpgradeNeedBoxData)
            {
                CardUpgradeUI.CardUpgradeNeedBoxData boxData = (CardUpgradeUI.CardUpgradeNeedBoxData)para;
                GameCard gameCard = GameClient.game_client_.card_bag_.getGameCard(m_curShowCardSId);
                GameClient.SGameCard playerCard = GameClient.game_client_.getPlayerGameCard().game_card_;
                //等级相同并且经验大于主角卡牌时。
                if (gameCard != null && gameCard.game_card_.card_level_ == playerCard.card_level_
                    && gameCard.game_card_.card_exp_ >= GameClient.game_client_.getCardExpData(playerCard.card_level_).next_exp_)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("武将不能超过主角等级");
                    return;
                }
                // With stock, one item is used at once, then a timer checks after 1 second whether
                // the press is still held.
                if (GameClient.game_client_.item_bag_.getItemCount(boxData.ItemSId) > 0)
                {
                    m_curUseItemSId = boxData.ItemSId;
                    m_curUseCount = 1;

                    UseItem();

                    m_isClick = true;

                    if (gameCard != null && gameCard.game_card_ != null)
                    {
                        ChangeAddFrequency(gameCard.game_card_.card_level_);
                    }
                    // If the box is still pressed when the timer fires, continuous mode starts
                    // with another send; later sends come from server replies, not the timer.
                    m_oneClickId = TimerHelper.SetTimer(() =>
                    {
                        if (m_isClick)
                        {
                            IsUseItem = true;
                            UseItem();
                        }
                    }, 1f);
                }
                else
                {//道具不足
                    // With none held, the guide advances and the get-path dialog opens for that
                    // item.
                    GuideSys.GetInstance().ExcuteNextGuide();
                    PublicDialogSys.GetInstance().ShowGetPathDialog(boxData.ItemSId, 0, null, false);
                }
            }
        }
        else if (eventType == CardUpgradeUI.ECardUpgradeEventType.StopUse)
        {
            // Clearing both flags makes any pending timer callback and any later replies do
            // nothing.
            m_isClick = false;
            IsUseItem = false;
            m_curUseCount = 1;
            if (m_oneClickId != -1)
            {
                TimerHelper.KillTimer(m_oneClickId);
                m_oneClickId = -1;
            }
        }
    }



    /// <summary>
    /// Casts Para to FromServerData for FromServer events and returns true only when the command
    /// has an entry in the table.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        bool result = false;

        if (evt.EvtType == EventMainType.FromServer && m_msgHandlerDic != null)
        {
            FromServerData fromSeverData = (FromServerData)evt.Para;
            if (m_msgHandlerDic.ContainsKey(fromSeverData.m_cmd))
            {
                m_msgHandlerDic[fromSeverData.m_cmd](fromSeverData);
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Same test as HandleMessage, without running the handler.
    /// </summary>
    public bool IsHasHandler(GameEvent evt)
    {
        bool result = false;
        if (evt.EvtType == EventMainType.FromServer && m_msgHandlerDic != null)
        {
            FromServerData fromSeverData = (FromServerData)evt.Para;
            if (m_msgHandlerDic.ContainsKey(fromSeverData.m_cmd))
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// 使用道具，应答
    /// </summary>
    /// <param name="item_sid">道具SId</param>
    /// <param name="item_count">道具数量</param>
    private void HandleUseItem(int item_sid, int item_count)
    {
        // Counts grow by the step per reply: at level 55 the step is 2, so the count goes 1, 3, 5,
        // and UseItem clamps each value to the stock held.
        if (IsUseItem)
        {
            m_curUseCount += m_addFrequency;
            UseItem();
        }

    }

    /// <summary>
    /// Bands: below 50 gives 1, 50 to 59 gives 2, 60 to 69 gives 3, 70 and above gives 4; for
    /// example, level 63 gives 3.
    /// </summary>
    private void ChangeAddFrequency(int curLevel)
    {
        if (curLevel >= 50 && curLevel < 60)
        {
            m_addFrequency = 2;
        }
        else if (curLevel >= 60 && curLevel < 70)
        {
            m_addFrequency = 3;
        }
        else if (curLevel >= 70)
        {
            m_addFrequency = 4;
        }
        else
        {
            m_addFrequency = 1;
        }
    }
}
