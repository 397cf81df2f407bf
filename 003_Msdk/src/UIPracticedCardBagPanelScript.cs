/*
 * Builds the card picker that opens when a training table is being filled. It instantiates the
 * panel under the UI camera and routes the back button and the four filter tabs through one click
 * handler. It lists eligible cards from the player's card bag. Each filter click calls
 * showCardsByType, which rebuilds the grid from scratch and then sets a short timer so layout runs
 * after the old items are gone. Going back sends a SHOW_PRACTICED_SCENE system event with suffix
 * 0, while picking a card in an item sends the same event with that card's id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPracticedCardBagPanelScript
{
    public GameObject gameObject;

    private UIButton Button_Back; 
    private UIPracticedBagButtonScript Button_All; 
    private UIPracticedBagButtonScript Button_MT; 
    private UIPracticedBagButtonScript Button_AD; 
    private UIPracticedBagButtonScript Button_AP; 
    private UIScrollView ScrollView_Items; 
    private UIGrid Grid; 

    /// <summary>
    /// Id of the pending layout timer. It is killed before each new one is set, so repeated filter
    /// clicks leave at most one relayout pending.
    /// </summary>
    private int timerId;

    public UIPracticedCardBagPanelScript()
    {
        init();
    }

    private void init()
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("PracticedSys/PracticedCardBagPanel", parent);

        Button_Back = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Back");
        Button_All = new UIPracticedBagButtonScript(TGCommonFunc.GetGameObjectByName(gameObject, "Button_All"));
        Button_MT = new UIPracticedBagButtonScript(TGCommonFunc.GetGameObjectByName(gameObject, "Button_MT"));
        Button_AD = new UIPracticedBagButtonScript(TGCommonFunc.GetGameObjectByName(gameObject, "Button_AD"));
        Button_AP = new UIPracticedBagButtonScript(TGCommonFunc.GetGameObjectByName(gameObject, "Button_AP"));
        ScrollView_Items = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "ScrollView_Items");
        Grid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Grid");

        UIEventListener.Get(Button_Back.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_All.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_MT.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_AD.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_AP.gameObject).onClick = buttonClick;

        // ECT_Max serves as the all-types filter; see the match test in showCardsByType.
        showCardsByType(GameClient.ECardAttackType.ECT_Max);
    }

    private void buttonClick(GameObject btn)
    {
        if (btn == Button_Back.gameObject)
        {
            GameEvent gameEvent = new GameEvent();
            gameEvent.EvtType = EventMainType.SystemMessageEvent;
            // Suffix 0 marks that no card was picked, unlike the card id sent by
            // UIPracticedCardScript.
            gameEvent.Para = PracticedSys.SHOW_PRACTICED_SCENE + "_" + 0;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
        }
        else if (btn == Button_All.gameObject)
        {
            showCardsByType(GameClient.ECardAttackType.ECT_Max);
        }
        else if (btn == Button_MT.gameObject)
        {
            showCardsByType(GameClient.ECardAttackType.ECT_MultiTarget);
        }
        else if (btn == Button_AD.gameObject)
        {
            showCardsByType(GameClient.ECardAttackType.ECT_NormalAD);
        }
        else if (btn == Button_AP.gameObject)
        {
            showCardsByType(GameClient.ECardAttackType.ECT_NormalAP);
        }
    }

    public void showCardsByType(GameClient.ECardAttackType cardType)
    {
        Button_All.setEnabled(true);
        Button_MT.setEnabled(true);
        Button_AD.setEnabled(true);
        Button_AP.setEnabled(true);
        // After both passes, the active tab's button is disabled and the other three are enabled.
        Button_All.setEnabled(cardType != GameClient.ECardAttackType.ECT_Max);
        Button_MT.setEnabled(cardType != GameClient.ECardAttackType.ECT_MultiTarget);
        Button_AD.setEnabled(cardType != GameClient.ECardAttackType.ECT_NormalAD);
        Button_AP.setEnabled(cardType != GameClient.ECardAttackType.ECT_NormalAP);

        // Destroy is deferred to the end of the frame, so childCount stays constant and the index
        // loop reaches every old child.
        for (int i = 0; i < Grid.transform.childCount; ++i)
        {
            UnityEngine.Object.Destroy(Grid.transform.GetChild(i).gameObject);
        }

        Dictionary<int, GameCard> cards = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().sid_cards_;
        // Skips cards already placed on a table and cards with star level 0 or below. Unless the
        // filter is ECT_Max, it also skips cards whose attack type differs.
        List<int> hadAddCards = PracticedSys.GetHadAddCard();
        foreach (int key in cards.Keys)
        {
            if (hadAddCards.Contains(key))
            {
                continue;
            }

            GameCard card = cards[key];
            if (card.game_card_.card_star_level_ <= 0)
            {
                continue;
            }

            if (card.card_data_.attack_type_ == (int)cardType || cardType == GameClient.ECardAttackType.ECT_Max)
            {
                // Each item instantiates itself under the grid. Its script object is not kept,
                // because the grid's children are destroyed on the next rebuild.
                UIPracticedCardScript itemCtrl = new UIPracticedCardScript(Grid.gameObject as GameObject);
                itemCtrl.setDataByCardId(key);
            }
        }

        TimerHelper.KillTimer(timerId);
        // The 0.1 s delay lets the deferred destroys finish before Reposition lays out only the
        // new children.
        timerId = TimerHelper.SetTimer(replace, 0.1f);
    }

    private void replace()
    {
        // Kills its own timer so the relayout runs once.
        TimerHelper.KillTimer(timerId);
        Grid.Reposition();
        ScrollView_Items.ResetPosition();
    }

    public void destroy()
    {
        UnityEngine.Object.Destroy(gameObject);
    }
}
