using System;
using UnityEngine;

/// <summary>
/// The recruit screen's view (LotteryCardSys): the front panel's back button, which hands the
/// screen LotteryCardUIEvent.Back, and what the front panel shows of the ten-draw costs, by
/// currency (coin on the left, ingots on the right).
/// </summary>
public class LotteryCardSysUI
{
    private Action<LotteryCardUIEvent> m_uiEventCall;

    public LotteryCardSysUI(GameObject panelGo, Action<LotteryCardUIEvent> uiEventCall)
    {
        m_uiEventCall = uiEventCall;
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(panelGo, "Button_Back"), OnBackClick, UIButtonMsg.Trigger.OnClick, AudioType.AssetClck);
    }

    private void OnBackClick(GameObject go)
    {
        m_uiEventCall(LotteryCardUIEvent.Back);
    }

    public class MainPanelData
    {
        public string CoinTenSprite;
        public string CoinTenCost;
        public string MoneyTenSprite;
        public string MoneyTenCost;
    }
}
