/*
 * Runs the main training screen. It instantiates the panel, wires the paging, back and info
 * buttons, owns the tips and info popups, and keeps one UIPracticedItemScript per table on the
 * shown page. Table configs are numbered 1 to count and each carries a page number. init scans
 * them for the last page, and showItemsByPage rebuilds the items for one page. update and
 * updateByMinutes pass through to every item. The static CalculateExp turns a platform's elapsed
 * training time into experience gained and the resulting card level, for both the tips popup and
 * each table's label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPracticedPanelScript
{
    public GameObject gameObject;

    private UIButton Button_Left; 
    private UIButton Button_Right; 
    private UIButton Button_Back; 
    private UIButton Button_Info; 
    private GameObject Con_Tables; 

    /// <summary>
    /// Items of the page on screen; cleared and rebuilt by showItemsByPage.
    /// </summary>
    public List<UIPracticedItemScript> items;
    public int currentPage = 1;
    /// <summary>
    /// Highest page_ among all table configs, found once in init; for example, configs on pages 1,
    /// 1, 2 and 3 give 3.
    /// </summary>
    private int maxPage;
    public UIPracticedTipsScript tipsPanel;
    public UIPracticedInfoScript infoPanel;

    public UIPracticedPanelScript()
    {
        init();
    }
	
	private void init()
	{
        items = new List<UIPracticedItemScript>();
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("PracticedSys/PracticedPanel", parent);

        Button_Left = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Left");
        Button_Right = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Right");
        Button_Back = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Back");
        Button_Info = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Info");
        Con_Tables = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Tables");

        UIEventListener.Get(Button_Left.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_Right.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_Back.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_Info.gameObject).onClick = buttonClick;
        tipsPanel = new UIPracticedTipsScript(TGCommonFunc.GetGameObjectByName(gameObject, "PanelTips"));
        infoPanel = new UIPracticedInfoScript(TGCommonFunc.GetGameObjectByName(gameObject, "PanelInfo"));

        int dataCount = EldaRaCore.GetIntance().getPracticedDataCount();
        for (int i = 1; i <= dataCount; ++i )
        {
            GameClient.SPracticedData data = EldaRaCore.GetIntance().getPracticedData(i);
            if (data.page_ > maxPage)
            {
                maxPage = data.page_;
            }
        }
	}

    public void update()
    {
        if (items != null)
        {
            for (int i = 0; i < items.Count; ++i )
            {
                items[i].update();
            }
        }
    }

    public void updateByMinutes()
    {
        if (items != null)
        {
            for (int i = 0; i < items.Count; ++i)
            {
                items[i].updateByMinutes();
            }
        }
    }

    private void buttonClick(GameObject btn)
    {
        if (btn == Button_Left.gameObject)
        {
            // The pre-decrement both moves currentPage and passes the new value. At page 1 it
            // stays put, and the same page is rebuilt.
            int page = currentPage > 1 ? --currentPage : currentPage;
            showItemsByPage(page);
        }
        else if (btn == Button_Right.gameObject)
        {
            int page = currentPage < maxPage ? ++currentPage : currentPage;
            showItemsByPage(page);
        }
        else if (btn == Button_Back.gameObject)
        {
            GameEvent gameEvent = new GameEvent();
            gameEvent.EvtType = EventMainType.SystemMessageEvent;
            gameEvent.Para = PracticedSys.EXIT_SYSTEM;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
        }
        else if (btn == Button_Info.gameObject)
        {
            infoPanel.gameObject.SetActive(true);
        }
    }

    public void showItemsByPage(int page)
    {
        // Arrows hide at the ends: with maxPage 3, page 1 shows only the right arrow and page 3
        // only the left.
        Button_Left.gameObject.SetActive(page > 1);
        Button_Right.gameObject.SetActive(page < maxPage);

        if (items == null)
        {
            items = new List<UIPracticedItemScript>();
        }

        // Old items, with their models and characters, are destroyed before the new page is built.
        for (int i = 0; i < items.Count; ++i )
        {
            items[i].destroy();
        }

        items.Clear();
        int dataCount = EldaRaCore.GetIntance().getPracticedDataCount();
        // Config indices start at 1 and run up to the count inclusive.
        for (int i = 1; i <= dataCount; ++i)
        {
            GameClient.SPracticedData data = EldaRaCore.GetIntance().getPracticedData(i);
            if (data.page_ != page)
            {
                continue;
            }

            UIPracticedItemScript item = new UIPracticedItemScript(Con_Tables);
            item.setLocalData(data);
            items.Add(item);
        }
    }

    public void showTipsPanel(int plantformId)
    {
        // Nothing is shown when the platform record or its card is missing.
        GameClient.SRolePlatform platformInfo = PracticedSys.GetItemState(plantformId);
        if (platformInfo == null)
        {
            return;
        }

        GameCard card = GameClient.game_client_.card_bag_.getGameCard(platformInfo.card_sid_);
        if (card == null)
        {
            return;
        }

        int gainExp = 0;
        int newLevel = 0;
        CalculateExp(platformInfo, out gainExp, out newLevel);
        tipsPanel.setTips(plantformId, gainExp, card.card_data_.cardName_, card.game_card_.card_level_, newLevel);
    }

    /// <summary>
    /// Both outputs start at 0 and stay 0 when the card, the player or the player's experience row
    /// is missing.
    /// </summary>
    public static void CalculateExp(GameClient.SRolePlatform plantformInfo, out int gainExp, out int newLevel)
    {
        gainExp = 0;
        newLevel = 0;

        GameCard card = GameClient.game_client_.card_bag_.getGameCard(plantformInfo.card_sid_);
        if (card == null)
        {
            return;
        }

        GameClient.SUserPlayer player = EldaRaCore.GetIntance().player_;
        if (player == null)
        {
            return;
        }

        // Whole elapsed minutes times experience per minute. For example, 150 s at 10 per minute
        // gives 150/60 = 2 minutes, so 20 exp. A begin time in the future is clamped to 0.
        int intStamp = (int)(GameClient.getDateSec() - plantformInfo.begin_time_) / 60 * plantformInfo.minute_exp_;
        intStamp = intStamp < 0 ? 0 : intStamp;
        float realTime = intStamp;
        int nowCardLev = card.game_card_.card_level_;

        // The player's level sets the highest level a card can reach here.
        GameClient.SPlayerExpData expData = EldaRaCore.GetIntance().getPlayerExpData((int)player.player_level_);
        if (expData != null)
        {
            // GetCurExp spends realTime level by level, and whatever it leaves could not be
            // applied, so gainExp is the part that fits. For example, 20 exp on a card at 30/50
            // fills that level exactly, giving gainExp 20 and one level up.
            GetCurExp(card.game_card_.card_exp_, expData.card_level_max_, ref realTime, ref nowCardLev);
            gainExp = (int)(intStamp - realTime);
            newLevel = nowCardLev;
        }
    }

    /// <summary>
    /// Recursive: subtracts what the current level still needs from remainExp, levels up, and
    /// continues from 0 exp on the next level. If remainExp cannot finish the level, it becomes 0,
    /// so all of it counts as gained. At cardLevelMax the need is still subtracted but the level
    /// stays and recursion stops; for example, at max with 40/50 and 20 remaining, 10 is used and
    /// 10 left. A missing experience row stops it with the remainder kept.
    /// </summary>
    private static void GetCurExp(float curExp, int cardLevelMax, ref float remainExp, ref int nowCardLev)
    {
        GameClient.SCardExpData cardExp = GameClient.game_client_.getCardExpData(nowCardLev);
        if (cardExp == null)
        {
            return;
        }

        float tValue = cardExp.next_exp_ - curExp;
        if (remainExp >= tValue)
        {
            remainExp -= tValue;
            if (nowCardLev < cardLevelMax)
            {
                ++nowCardLev;
                GetCurExp(0, cardLevelMax, ref remainExp, ref nowCardLev);
            }
        }
        else
        {
            remainExp = 0.0f;
            return;
        }
    }

    public void destroy()
    {
        if (items != null)
        {
            for (int i = 0; i < items.Count; ++i)
            {
                items[i].destroy();
            }
            items.Clear();
        }
        UnityEngine.Object.Destroy(gameObject);
    }
}
