/*
 * Builds one discount offer card from a prefab loaded asynchronously and positioned at the given
 * local position. BundleShow finds the card's child widgets by name and wires the buy button,
 * while the data setter and refresh redraw the price, discount, buy count, VIP styling and a row
 * of reward icons. A buy click runs a chain of checks (activity closed, VIP level, diamonds, buy
 * limit) and sends a dailyDiscountBuyItem command only if all of them pass. Pressing a reward icon
 * shows its tip and releasing it hides the tip.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoTable;
using DataCenter;
using static GameClient;

/// <summary>
/// Shows one daily discount offer. The prefab loads asynchronously, so every UI field stays null
/// until BundleShow runs; data set before then is drawn there.
/// </summary>
public class UIDiscountItemScript
{

    private DailyDiscountItemsData _data;
    private List<ItemNormalData> items;
    /// <summary>
    /// Runs parallel to items: the same index gives an icon and its data.
    /// </summary>
    private List<GameObject> itemObjs;

    public GameObject gameObject;

    UISprite bg;
    public UIButton Button_Buy;
    UILabel Label_Discount;
    UILabel Label_PriceOld;
    UILabel Label_PriceNew;
    UILabel Label_BuyTimes;

    GameObject vipCon;
    UISpriteLabel SpriteLable_Vip;


    private GameObject m_blueParticle;
    private GameObject m_redParticle;

    /// <summary>
    /// When this returns true, the activity counts as closed and buying is blocked.
    /// </summary>
    private CheckActOpenDelegate m_callBack;
    private Vector3 m_position;

    public UIDiscountItemScript(GameObject parent,CheckActOpenDelegate call, Vector3 position)
    {
        m_callBack = call;
        m_position = position;
        init(parent);
    }

    void init(GameObject parent)
    {
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("DailyDiscountSys/DiscountItem", AssetType.AT_Ui, BundleShow, parent);
    }

    /// <summary>
    /// _params[0] is the parent that init passed through to the loader.
    /// </summary>
    void BundleShow(Object bundle, params object[] _params)
    {
        gameObject = PubMethod.GetInstanceGobyPrefab(bundle as GameObject,_params[0] as GameObject);
        gameObject.transform.localPosition = m_position;
        bg = gameObject.GetComponent<UISprite>();
        
        Button_Buy = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Buy");
        Label_Discount = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Discount");
        Label_PriceOld = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_PriceOld");
        Label_BuyTimes = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_BuyTimes");
        Label_PriceNew = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_PriceNew");
        vipCon = TGCommonFunc.GetGameObjectByName(gameObject, "VIP");
        SpriteLable_Vip = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "SpriteLable_Vip");
        m_blueParticle = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_Effect_Blue");
        m_redParticle = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_Effect_Red");
        // Button_Buy is used without a null check, so the prefab must contain a child named
        // Button_Buy.
        TGCommonFunc.AddBtnMsg(Button_Buy.gameObject, buttonClick);
        if (_data != null) refresh();

    }

    void buttonClick(GameObject btn)
    {
        if(btn == Button_Buy.gameObject)
        {
            // The checks run in this order, and the first one that fails shows its message and
            // stops the purchase.
            if(m_callBack != null && m_callBack())
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("当前活动已关闭");
                return;
            }

            if(data == null)
                return;
            if (data.vipLevel > GameClient.game_client_.player_.player_vip_level_)
			{
				ResourcesLackSys.GetInstance().ShowFunctionWindow((int)ETipWindownType.NeedPrivilege,new List<string>(),new List<string>(),"特权等级不足","dailyDiscountBuyItem","取 消", "前 往");
				return;
			}

            // The player's money_ must cover newPrice.
            if (GameClient.game_client_.player_.money_ < _data.newPrice)
            {
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                return;
            }

            // The limit is reached once the current buy count equals or exceeds maxBuyTimes.
            if (data.maxBuyTimes <= data.m_curBuyCount)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("当前购买次数已达上限，无法购买");
                return;
            }

            // Sends flag 0 for offers with vipLevel 0 or below and 1 otherwise, the same split
            // refresh uses for the background.
            int flag = data.vipLevel <= 0 ? 0 : 1;
            string cmd = string.Format("dailyDiscountBuyItem {0}",flag.ToString());
            EldaRaCore.HandleGMCmd(cmd);
		 
		}
			
	}

    void showTips(GameObject btn)
    {
        // Finds the pressed icon's index and shows the ItemNormalData at the same index in items.
        for (int i = 0; i < itemObjs.Count;++i )
        {
            if(itemObjs[i] == btn)
            {
                CommonTipsManager.getInstance().showTips(itemObjs[i], items[i], itemObjs[i].transform.position, Vector3.zero);
            }
        }
    }

    void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    public DailyDiscountItemsData data
    {
        get { return _data; }
        // Before the prefab has loaded, only the value is stored.
        set { _data = value; if (gameObject != null) refresh(); }
    }

    /// <summary>
    /// Each call destroys the previous reward icons and clears items and itemObjs before
    /// instantiating new ones, so setting data again replaces the offer's icons.
    /// </summary>
    void refresh()
    {
        // vipLevel 0 or below gives the left background and the blue effect; above 0 gives the
        // right background, the red effect and the VIP badge.
        bg.spriteName = _data.vipLevel <= 0 ? "DailyDiscountBgLeft" : "DailyDiscountBgRight";
        SpriteLable_Vip.text = _data.vipLevel.ToString();
        vipCon.SetActive(_data.vipLevel > 0);

        m_blueParticle.SetActive(_data.vipLevel <= 0);
        m_redParticle.SetActive(_data.vipLevel > 0);
        
        if (items == null)
            items = new List<ItemNormalData>();
        if (itemObjs == null)
            itemObjs = new List<GameObject>();
        // Old icons are destroyed before new ones are built, so setting data again does not stack
        // icons.
        for (int i = 0; i < itemObjs.Count; ++i)
            GameObject.Destroy(itemObjs[i]);
        itemObjs.Clear();
        items.Clear();

        for (int i = 0; i < _data.items.Count; ++i )
        {
            GameObject normalItem =  PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", gameObject);
            normalItem.name = i.ToString();
            // Icons are spaced 120 units apart at y 50; index 2 sits at x 240.
            normalItem.transform.localPosition = new Vector3(i * 120, 50, 0);
            ItemNormalUI  iUI = new ItemNormalUI(normalItem);
            ItemNormalData itemNormalData = PubMethod.GetItemNormalData(_data.items[i],false,string.Empty);
            items.Add(itemNormalData);

            iUI.Show(itemNormalData, string.Empty);
			iUI.nameShow = false;
            itemObjs.Add(normalItem);
            TGCommonFunc.AddBtnMsg(normalItem, showTips, UIButtonMsg.Trigger.OnPress);
			TGCommonFunc.AddBtnMsg(normalItem, hideTips, UIButtonMsg.Trigger.OnRelease);
        }

        Label_PriceOld.text = _data.oldPrice.ToString();
        Label_PriceNew.text = _data.newPrice.ToString();
        Label_BuyTimes.text = data.m_curBuyCount.ToString() + "/" + _data.maxBuyTimes.ToString();
        // The discount is divided by 10 and truncated: 75 shows as 7 followed by the suffix.
        Label_Discount.text = ((int)(_data.discount/10)).ToString() + "折";

    }

}
