/*
 * Drives a plot info panel for one city. The constructor finds the widgets and wires the reward
 * and close buttons. Show writes the title and builds either a card-requirement layout for type 0
 * or a reward layout for other types. It also remembers the rewards, city id and type, which
 * BtnClick uses. BtnClick flashes a message for types 0 and 2, asks the IBarbarianbreakout
 * callback to claim the stored rewards for the stored city on type 1, and does nothing for other
 * values. The classes after it only hold fields for reward previews, member entries and battle
 * reports.
 */
using System.Collections.Generic;
using static GameClient;
using UnityEngine;
using ProtoBuf;



public class PlotInfoPanelUI
{
    /// <summary>
    /// 游戏界面
    /// </summary>
    public GameObject gameObject;
    /// <summary>
	///内容描述
	/// </summary>
	private UILabel descLabel1;
    /// <summary>
    /// 内容描述
    /// </summary>
    private UILabel descLabel2;
    /// <summary>
    /// 内容描述
    /// </summary>
    private UILabel descLabel3;
    /// <summary>
    /// 卡
    /// </summary>
    private UIGrid cardGrid;
    /// <summary>
    /// 奖励
    /// </summary>
    private UIGrid rewardGrid;
    /// <summary>
    /// 按钮
    /// </summary>
    private UISprite BtnSprite;
    /// <summary>
    /// 按钮文字
    /// </summary>
    private UILabel BtnLabel;
    /// <summary>
    /// 标题
    /// </summary>
    private UILabel TitleLabel;

    private IBarbarianbreakout m_callBack;

    private int RewardType;

    List<PlayerReward> rewards;

    private int CityID;

    public PlotInfoPanelUI(GameObject go, IBarbarianbreakout callBack)
    {
        gameObject = go;
        m_callBack = callBack;
        descLabel1 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Desc1");
        descLabel2 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Desc2");
        descLabel3 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Desc3");
        cardGrid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "CardGrid");
        rewardGrid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "RewardGrid");
        BtnSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Btn_reward");
        BtnLabel = TGCommonFunc.GetComponentByName<UILabel>(BtnSprite.gameObject, "Label");
        TitleLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        TGCommonFunc.AddBtnMsg(BtnSprite.gameObject, BtnClick);


        // Closing destroys the panel directly through OnDestroy. After that the widget fields are
        // null and the instance cannot be shown again.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close"),
            delegate(GameObject btn)
            {
                OnDestroy();
            });


    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show(BarbarianCityData data)
    {
        TitleLabel.text = data.PlotTitle;
        rewards = data.PlotRewards;
        CityID = data.cityId;
        // The layout follows the reward type. With type 0 the reward grid and button text are left
        // untouched.
        RewardType = data.plotRewardType;
        if (data.plotRewardType == 0)
        {
            descLabel1.gameObject.SetActive(true);
            descLabel2.gameObject.SetActive(true);
            descLabel3.gameObject.SetActive(false);
            descLabel1.text = data.PlotDesc1;
            descLabel2.text = data.PlotDesc2;
            // Every card slot is hidden, then one slot per card is shown. PlotCardList must not
            // have more cards than there are slots. For example, 4 slots and 2 cards show slots 0
            // and 1.
            for (int i = 0; i < cardGrid.transform.childCount; i++)
            {
                cardGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
            for (int j = 0; j < data.PlotCardList.Count; j++)
            {
                CardHeroShow(cardGrid.transform.GetChild(j).gameObject, data.PlotCardList[j]);
            }
        }
        else
        {
            descLabel1.gameObject.SetActive(false);
            descLabel2.gameObject.SetActive(false);
            descLabel3.gameObject.SetActive(true);
            descLabel3.text = data.PlotDesc2; ;

            RewardType = data.plotRewardType;
            for (int i = 0; i < rewardGrid.transform.childCount; i++)
            {
                rewardGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
            // Rewards beyond the slot count are dropped. For example, 3 slots and 5 rewards show
            // the first 3.
            for (int i = 0; i < data.PlotRewards.Count; i++)
            {
                if (i >= rewardGrid.transform.childCount)
                    break;
                rewardGrid.transform.GetChild(i).gameObject.SetActive(true);
                GameObject GOBJ = rewardGrid.transform.GetChild(i).gameObject;
                // Each shown slot is renamed to its index.
                GOBJ.name = i.ToString();

                ItemNormalUI uiShow = new ItemNormalUI(GOBJ);
                ItemNormalData itd = PubMethod.GetItemNormalData(data.PlotRewards[i], false, "Plan1");

                uiShow.Show(itd, string.Empty);
                uiShow.nameShow = false;
 
            }
            // Type 1 shows a claimable button and type 2 a claimed one; any other value leaves the
            // button as it was.
            if (data.plotRewardType == 1)
            {
                BtnSprite.spriteName = "button1";
                BtnLabel.text = "领 取";
            }
            else if (data.plotRewardType == 2)
            {
                BtnSprite.spriteName = "button1_0";
                BtnLabel.text = "已领取";
            }
        }


    }




    /// <summary>
    /// Fills one card slot with icon and name. It shows the "Sprite_Have" mark only when the card's
    /// sid is among the activated cards in the player's card bag.
    /// </summary>
    void CardHeroShow(GameObject cardGo, GameCard card)
    {
        cardGo.SetActive(true);
        UISprite spriteIcon = TGCommonFunc.GetComponentByName<UISprite>(cardGo, "Sprite_Icon");
        UILabel labelCardName = TGCommonFunc.GetComponentByName<UILabel>(cardGo, "Label_Name");
        GameObject haveGo = TGCommonFunc.GetGameObjectByName(cardGo, "Sprite_Have");

        spriteIcon.spriteName = card.card_data_.cardIcon_;
        labelCardName.text = card.card_data_.cardName_;
       
        Dictionary<int,GameCard> cradDic =  game_client_.card_bag_.GetActivedCards();
        haveGo.SetActive(cradDic.ContainsKey(card.card_data_.card_sid_));
    }


    /// <summary>
    /// 按钮事件
    /// </summary>
    /// <param name="Btn"></param>
    void BtnClick(GameObject Btn)
    {
        // Uses the type stored by the last Show, so Show must run before the button is pressed.
        if (RewardType == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("未达到要求");
        }
        else if (RewardType == 1)
        {
            m_callBack.GetPloyReward(rewards,CityID);
        }
        else if (RewardType == 2)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("已经领取过奖励了");
        }
    }


    /// <summary>
    /// Destroys the panel object and clears most widget references.
    /// </summary>
    public void OnDestroy()
    {
        if (gameObject!=null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
        descLabel1 = null;
        descLabel2 = null;
        descLabel3 = null;
        cardGrid = null;
        rewardGrid = null;
        BtnSprite = null;
        BtnLabel = null;
    }

}

/// <summary>
/// City id with its list of preview entries, each holding progress now and max and its rewards.
/// </summary>
public class RewardPreviewData
{
    public int cityID;
    public List<RewardPreviewItemData> items;
}
public class RewardPreviewItemData
{
    public int id;
    public int index;
    public int type;
    public string desc;
    public int now;
    public int max;
    public List<PlayerReward> rewards;
}
public class MemberPlanItemData
{
    public long player_dbid;
    public string userName;
    public int vipLv;
    public int Level;
    public int iconId;
    public int fight;
    public int cityCount;
}
/// <summary>
/// 需要显示的数据
/// </summary>
public class ReportCityData
{
    public int cityID;
    public int cityInfo;
    public List<ReportItemData> datas;
}

/// <summary>
/// 需要显示的数据
/// </summary>
public class ReportItemData
{
    public int index;
    public bool isWin;
    /// <summary>
    /// myCardInfo and thereCardInfo describe the two sides of one report entry.
    /// </summary>
    public ReportItemCardInfoData myCardInfo;
    public ReportItemCardInfoData thereCardInfo;
    public List<PlayerReward> rewards;
    public string Replaye;
}

public class ReportItemCardInfoData
{
    public SCardData cardData;
    public int cardLv;
    public int cardStart;
    public byte cardQuality;
    public string userName;
    public int fight;
}
