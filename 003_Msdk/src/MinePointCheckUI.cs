/*
 * Confirmation panel with two views under one root. Con_MineItem shows a mineral's name, icon,
 * effect and description, while Con_BuyPoint shows the price, the count and the purchase count for
 * buying 包子. Each show method activates the root and switches on exactly one of the two
 * containers. Confirm buttons forward to the IMineSystem callback, except that buying first
 * compares the player's money with the displayed price. If the money is short, it hides the panel
 * and opens the resource-lack window instead.
 */
using UnityEngine;
using static GameClient;

/** 
*@Description: 开采矿脉、包子确认界面
*/

public class MinePointCheckUI
{
    private GameObject gameObject;

    //---矿脉信息
    private GameObject Con_MineItem;

    private UILabel Label_ItemName;

    private UISprite Sprite_Item;

    private GameObject FXU_MinePointCheckUI; //特效

    private GameObject FXU_MinePointCheckUI01; // 特效

    private UILabel Label_DescriptionBottom;

    //---回复包子界面
    private GameObject Con_BuyPoint;

    private UILabel Label_MoneyCount;

    private UILabel Label_PointCount;

    private UILabel Label_Content_1;

    private UILabel Label_BuyTime;  // 已购买次数


    private IMineSystem m_callBack;

    public MinePointCheckUI(GameObject parent, IMineSystem callBack)
    {
        m_callBack = callBack;

        gameObject = TGCommonFunc.GetGameObjectByName(parent, "MinePointCheckUI");

        //矿脉
        Con_MineItem = TGCommonFunc.GetGameObjectByName(gameObject, "Con_MineItem");

        Label_ItemName = TGCommonFunc.GetComponentByName<UILabel>(Con_MineItem, "Label_ItemName");

        Sprite_Item = TGCommonFunc.GetComponentByName<UISprite>(Con_MineItem, "Sprite_Item");

        FXU_MinePointCheckUI = TGCommonFunc.GetGameObjectByName(Con_MineItem, "FXU_MinePointCheckUI");

        FXU_MinePointCheckUI01 = TGCommonFunc.GetGameObjectByName(Con_MineItem, "FXU_MinePointCheckUI01");

        Label_DescriptionBottom = TGCommonFunc.GetComponentByName<UILabel>(Con_MineItem, "Label_DescriptionBottom");

        // Both containers have a child named Button_Submit. Each lookup starts at its own
        // container, so the two lookups find different buttons.
        GameObject Button_Dispatch = TGCommonFunc.GetGameObjectByName(Con_MineItem, "Button_Submit");

        TGCommonFunc.AddBtnMsg(Button_Dispatch, OnMineItemBtn);

        //包子
        Con_BuyPoint = TGCommonFunc.GetGameObjectByName(gameObject, "Con_BuyPoint");

        Label_MoneyCount = TGCommonFunc.GetComponentByName<UILabel>(Con_BuyPoint, "Label_MoneyCount");

        Label_PointCount = TGCommonFunc.GetComponentByName<UILabel>(Con_BuyPoint, "Label_PointCount");

        Label_Content_1 = TGCommonFunc.GetComponentByName<UILabel>(Con_BuyPoint, "Label_Content_1");

        Label_BuyTime = TGCommonFunc.GetComponentByName<UILabel>(Con_BuyPoint, "Label_BuyTime");


        GameObject Button_Buy = TGCommonFunc.GetGameObjectByName(Con_BuyPoint, "Button_Submit");

        TGCommonFunc.AddBtnMsg(Button_Buy, OnBuyPointBtn);

        GameObject Button_BuyCancle = TGCommonFunc.GetGameObjectByName(Con_BuyPoint, "Button_Cancle");

        TGCommonFunc.AddBtnMsg(Button_BuyCancle, OnCloseDialog);

        // The close button and the background hide the whole panel, whichever view is showing.
        GameObject closeBg = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_CloseBg");
        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Close");
        TGCommonFunc.AddBtnMsg(closeBtn, OnCloseDialog);
        TGCommonFunc.AddBtnMsg(closeBg, OnCloseDialog);
    }

    public void showPointInfoUI(MineralInfo mineralInfo)
    {
        gameObject.SetActive(true);
        Con_MineItem.SetActive(true);
        Con_BuyPoint.SetActive(false);

        Label_ItemName.text = mineralInfo.m_itemName;

        // Iron gets mogu_icon, and every other mineral type gets kuangshi_icon.
        Sprite_Item.spriteName = mineralInfo.type == EMineralType.EMT_Iron ? "mogu_icon" : "kuangshi_icon";

        // Only Diamond turns on the first effect and only Iron turns on the second, so any other
        // type shows neither.
        FXU_MinePointCheckUI.SetActive(mineralInfo.type == EMineralType.EMT_Diamond);

        FXU_MinePointCheckUI01.SetActive(mineralInfo.type == EMineralType.EMT_Iron);

        Label_DescriptionBottom.text = mineralInfo.m_content;
    }

    /// <summary>
    /// With self true the prompt reads "是否花费". With the default false it reads "包子不足,花费".
    /// </summary>
    public void showBuyBaoUI(int price, int bunCount, int buyTime, bool self=false)
    {
        gameObject.SetActive(true);

        Con_MineItem.SetActive(false);
        Con_BuyPoint.SetActive(true);

        // OnBuyPointBtn later parses this label text as the price, so it must stay a plain integer
        // string.
        Label_MoneyCount.text = price.ToString();

        Label_PointCount.text = bunCount.ToString();

        Label_BuyTime.text = buyTime.ToString();

        Label_Content_1.text = self ? "是否花费" : "包子不足,花费";
    }

    public bool show
    {
        set { gameObject.SetActive(value); }
    }

    private void OnCloseDialog(GameObject go)
    {
        show = false;
    }

    private void OnMineItemBtn(GameObject go)
    {
        m_callBack.OnMineItemBtn();
    }

    private void OnBuyPointBtn(GameObject go)
    {
        // The price is read back from the label with int.Parse. For example, money 50 against a
        // label of "100" takes the lack branch, while money 100 goes on to the callback.
        if (game_client_.player_.money_ < int.Parse(Label_MoneyCount.text))
        {
            this.gameObject.SetActive(false);
            
           // The panel is hidden first so that the diamond-lack window replaces it.
           ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
        }
        else
        {
            m_callBack.OnBuyPointBtn();
        }
    }

}
