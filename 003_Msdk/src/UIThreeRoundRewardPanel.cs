/*
 * Drives the round-reward choice panel, which sits inside the main travel panel and has a back
 * button plus five reward buttons, each with a count label. Labels are collected in button order:
 * coin, diamond, card, play point, gift. So list index i matches both reward entry i from the
 * travel data and the index sent in the choose command. Show only refreshes the counts; the caller
 * activates the panel, and the back button hides it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIThreeRoundRewardPanel
{
    public GameObject gameObject;
    private UIButton Button_Back;
    private UIButton Button_ForCoin;
    private UIButton Button_ForDiamond;
    private UIButton Button_ForCard;
    private UIButton Button_ForPlayPoint;
    private UIButton Button_ForGift;
    /// <summary>
    /// Filled by init with one label per reward button, and emptied by Destory.
    /// </summary>
    List<UILabel> m_labelList = new List<UILabel>();

    public UIThreeRoundRewardPanel(GameObject obj)
    {
        init(obj);
    }

    private void init(GameObject obj)
    {
        gameObject = obj;
        m_labelList.Clear();
        Button_Back = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Back");
        Button_ForCoin = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_ForCoin");
        m_labelList.Add(TGCommonFunc.GetComponentByName<UILabel>(Button_ForCoin.gameObject, "Label"));
        Button_ForDiamond = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_ForDiamond");
        m_labelList.Add(TGCommonFunc.GetComponentByName<UILabel>(Button_ForDiamond.gameObject, "Label"));
        Button_ForCard = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_ForCard");
        m_labelList.Add(TGCommonFunc.GetComponentByName<UILabel>(Button_ForCard.gameObject, "Label"));
        Button_ForPlayPoint = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_ForPlayPoint");
        m_labelList.Add(TGCommonFunc.GetComponentByName<UILabel>(Button_ForPlayPoint.gameObject, "Label"));
        Button_ForGift = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_ForGift");
        m_labelList.Add(TGCommonFunc.GetComponentByName<UILabel>(Button_ForGift.gameObject, "Label"));

        // Assigning onClick replaces any handler already on these objects instead of adding one.
        UIEventListener.Get(Button_Back.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_ForCoin.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_ForDiamond.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_ForCard.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_ForPlayPoint.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_ForGift.gameObject).onClick = buttonClick;

        gameObject.SetActive(false);
    }

    public void Show()
    {
        List<GameClient.PlayerReward> list = GameClient.getTravelChinaDataInfo().getPlayerReward();

        // The reward list must not have more entries than the five labels. A shorter list leaves
        // the remaining labels unchanged.
        for (int i = 0; i < list.Count; i++)
        {
            m_labelList[i].text = list[i].reward_count_.ToString();
        }
    }


    private void buttonClick(GameObject btn)
    {
        if (btn == Button_Back.gameObject)
        {
            gameObject.SetActive(false);
        }
        else if (btn == Button_ForCoin.gameObject)      // 金币
        {
            // Reward buttons send the chosen index through HandleGMCmd as a text command. The
            // panel stays open until the back button is pressed.
            EldaRaCore.HandleGMCmd("chooseTravelChinaRewards 0");
        }
        else if (btn == Button_ForDiamond.gameObject)   // 钻石
        {
            EldaRaCore.HandleGMCmd("chooseTravelChinaRewards 1");
        }
        else if (btn == Button_ForCard.gameObject)      // (神将)四钻武将 
        {
            EldaRaCore.HandleGMCmd("chooseTravelChinaRewards 2");
        }
        else if (btn == Button_ForPlayPoint.gameObject) // 游玩点
        {
            EldaRaCore.HandleGMCmd("chooseTravelChinaRewards 3");
        }
        else if (btn == Button_ForGift.gameObject)      // 礼包
        {
            EldaRaCore.HandleGMCmd("chooseTravelChinaRewards 4");
        }
    }

    /// <summary>
    /// 销毁实例（必须调用，否则内存泄漏）
    /// </summary>
    public void Destory()
    {
        // Only references are dropped here. The panel object belongs to the main travel panel and
        // is destroyed along with it.
        Button_ForGift = null;
        m_labelList.Clear();
        Button_ForPlayPoint = null;
        Button_ForCard = null;
        Button_ForDiamond = null;
        Button_ForCoin = null;
        Button_Back = null;
        gameObject = null;
    }
}
