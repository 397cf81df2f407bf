/*
 * Drives a player lineup info panel built on an existing GameObject. The constructor finds the
 * head, the battle value, the optional info boxes, three configurable buttons, the share button
 * and one card slot per child of the card container, and it wires every click.
 * ShowPlayerInfoDialog fills these parts from a PlayerFormationDialogData. It shows each optional
 * box or button only when its text is non-empty, and it stores the player id that later decides
 * which tip a card click opens. Button clicks do nothing themselves: they report a
 * PlayerFormationEventType through the constructor's callback, so the owner decides whether to
 * call HideDialog or Destroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerFormationInfoUI
{
    private GameObject m_gameObject;

    //头像
    private NormalPlayerHeadUI m_normalHead;
    //战力
    private UILabel m_battleValue;
    
    //竞技场排名
    private GameObject m_rankBox;
    public UISpriteLabel m_rankLabel;

    //战船数量
    private GameObject m_warShipBox;
    private UILabel m_warShipLabel;

    //可交谈
    private GameObject m_talkBox;
    private UILabel m_talkLabel;

    //阵容卡牌
    private List<NormalCardHeadWithPropertyUI> m_cardList;

    private GameObject m_leftBtn;
    private UILabel m_leftBtnLabel;

    private GameObject m_rightBtn;
    private UILabel m_rightBtnLabel;

    private GameObject m_centerBtn;
    private UILabel m_centerBtnLabel;

    private GameObject m_shareBtn;

    /// <summary>
    /// Receives every button event. It is invoked without a null check, so the constructor must be
    /// given a non-null callback before any button can be clicked.
    /// </summary>
    private Action<PlayerFormationEventType> m_callBack;

    public PlayerFormationInfoUI(GameObject gameObject, Action<PlayerFormationEventType> callBack)
    {
        m_callBack = callBack;
        m_gameObject = gameObject;

        GameObject headGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "Panel_HeroHeadInfo");
        m_normalHead = new NormalPlayerHeadUI(headGO);              
        m_battleValue = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_PLayerFightValve");

        m_cardList = new List<NormalCardHeadWithPropertyUI>();
        // The number of card slots is fixed here by how many children the card container has in
        // the prefab; ShowPlayerInfoDialog never adds or removes slots.
        Transform cardTrans = TGCommonFunc.GetComponentByName<Transform>(m_gameObject, "TeamCards");
        int childCount = cardTrans.childCount;
        for (int i = 0; i < childCount; i++)
        {
            // Each slot's click goes to ShowCardTips, which identifies the slot by comparing the
            // clicked object with the slot's BoxGO.
            TGCommonFunc.AddBtnMsg(cardTrans.GetChild(i).gameObject, ShowCardTips);
            NormalCardHeadWithPropertyUI normalCard = new NormalCardHeadWithPropertyUI(cardTrans.GetChild(i).gameObject);
            m_cardList.Add(normalCard);
        }
     
        //---------------------------------------------
        m_rankBox = TGCommonFunc.GetGameObjectByName(m_gameObject, "RankBox");
        m_rankLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_rankBox, "SpriteLabel_Rank");

        m_warShipBox = TGCommonFunc.GetGameObjectByName(m_gameObject, "WarShipBox");
        m_warShipLabel = TGCommonFunc.GetComponentByName<UILabel>(m_warShipBox, "Label_WarShip");

        m_talkBox = TGCommonFunc.GetGameObjectByName(m_gameObject, "TalkBox");
        m_talkLabel = TGCommonFunc.GetComponentByName<UILabel>(m_talkBox, "Label_Talk");

        //---------------------------------------------

        m_leftBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Button_Left");
        m_leftBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_leftBtn, "Label_Left");

        m_rightBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Button_Right");
        m_rightBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_rightBtn, "Label_Right");

        m_centerBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Button_Center");
        m_centerBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_centerBtn, "Label_Center");

        m_shareBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Share");

        GameObject blackBg = TGCommonFunc.GetGameObjectByName(m_gameObject, "Sprite_BlackBg");
        // Clicking the dark backdrop raises the same CloseBtn event as the close button.
        TGCommonFunc.AddBtnMsg(blackBg, OnCloseBtn);
        
        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Close");
        TGCommonFunc.AddBtnMsg(closeBtn, OnCloseBtn);        

        TGCommonFunc.AddBtnMsg(m_leftBtn, OnLeftBtn);
        TGCommonFunc.AddBtnMsg(m_rightBtn, OnRightBtn);
        TGCommonFunc.AddBtnMsg(m_centerBtn, OnCenterBtn);
        TGCommonFunc.AddBtnMsg(m_shareBtn, OnShareBtn);
    }

    /// <summary>
    /// Finds the slot whose BoxGO is the clicked object and opens a tip for its card. With playerID
    /// 0 it opens a plain card tip by card id; otherwise it opens a lineup tip that also carries
    /// the viewed player's id and the OtherPlayerInfo dialog type.
    /// </summary>
    private void ShowCardTips(GameObject btn)
    { 
        for (int i = 0; i < m_cardList.Count; i++)
        {
            if (btn == m_cardList[i].BoxGO)
            {
                if (playerID == 0)
                {
                    CardTipsDialogMgr.GetInstance().ShowTips(m_cardList[i].BoxData.Id);
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowLineupCardTips(m_cardList[i].BoxData, playerID, (int)ESysTypeDialog.OtherPlayerInfo);
                }
            }
        }
    }

    /// <summary>
    /// Set only by ShowPlayerInfoDialog from data.p_Id. It stays 0 until the first show, so card
    /// clicks before then take the plain card tip path.
    /// </summary>
    private long playerID = 0;
    //-----------------------------------------------
    //开启界面
    public void ShowPlayerInfoDialog(PlayerFormationDialogData data)
    { 
        //---------------------------------------------
        //开启界面
        m_gameObject.SetActive(true);
        m_shareBtn.SetActive(data.ShowShare);
        m_shareBtn.SetActive(false);       
        //---------------------------------------------
        playerID = data.p_Id;
        //---------------------------------------------
        //设置头像
        m_normalHead.Show(data.HeadData);
        //设置战力
        m_battleValue.text = data.HeadData.BattleValue;
        //---------------------------------------------
        //设置竞技场排名
        m_rankBox.SetActive(!string.IsNullOrEmpty(data.RankValue));
        m_rankLabel.text = data.RankValue;
        //设置战船数量
        m_warShipBox.SetActive(!string.IsNullOrEmpty(data.WarShipCount));
        m_warShipLabel.text = data.WarShipCount;
        //设置对话内容
        m_talkBox.SetActive(!string.IsNullOrEmpty(data.TalkContent));
        m_talkLabel.text = data.TalkContent;
        //---------------------------------------------
        //设置左右中按钮
        m_leftBtn.SetActive(!string.IsNullOrEmpty(data.LeftBtnName));
        m_leftBtnLabel.text = data.LeftBtnName;
        m_rightBtn.SetActive(!string.IsNullOrEmpty(data.RightBtnName));
        m_rightBtnLabel.text = data.RightBtnName;
        m_centerBtn.SetActive(!string.IsNullOrEmpty(data.CenterBtnName));
        m_centerBtnLabel.text = data.CenterBtnName;
        //---------------------------------------------
        NormalCardHeadWithPropertyData cardData = null;
        // Walks the fixed slots rather than the data. With 5 slots and 3 cards, slots 0 to 2 get
        // cards and slots 3 and 4 get null; cards beyond the slot count are not shown.
        for (int i = 0; i < m_cardList.Count; i++)
        {
            // Reset on each pass so that a slot past the end of data.CardList receives null
            // instead of the previous slot's card.
            cardData = null;
            if (i < data.CardList.Count)
            {
                cardData = data.CardList[i];
            }            
            m_cardList[i].SetData(cardData, true);
        }
    }

    //-----------------------------------------------
    //关闭界面
    public void HideDialog()
    {
        // Destroy sets m_gameObject to null, so this check makes HideDialog a no-op after
        // destruction.
        if (m_gameObject != null)
        {
            m_gameObject.SetActive(false);
        }
    }

    //-----------------------------------------------
    //销毁界面
    public void Destroy()
    {
        // After this the panel cannot be shown again, because ShowPlayerInfoDialog would
        // dereference the null m_gameObject.
        GameObject.Destroy(m_gameObject);
        m_gameObject = null;
    }
    //--------------------------------------------------------
    //构造事件
    //中间按钮事件
    private void OnCenterBtn(GameObject go)
    {
        m_callBack(PlayerFormationEventType.CenterBtn);
    }

    //左边按钮事件
    private void OnLeftBtn(GameObject go)
    {
        m_callBack(PlayerFormationEventType.LeftBtn);
    }

    //右边按钮事件
    private void OnRightBtn(GameObject go)
    {
        m_callBack(PlayerFormationEventType.RightBtn);
    }

    //分享按钮事件
    private void OnShareBtn(GameObject go)
    {
        m_callBack(PlayerFormationEventType.ShareBtn);
    }

    //关闭按钮事件
    private void OnCloseBtn(GameObject go)
    {
        // Raised by both Btn_Close and Sprite_BlackBg. This class does not hide itself; the owner
        // must react to the event.
        m_callBack(PlayerFormationEventType.CloseBtn);
    }
}

//阵容信息面板UI数据
public class PlayerFormationDialogData
{
    /// <summary>
    /// 0 makes card clicks open the plain card tip, and any other value routes them to the lineup
    /// tip for that player. The string fields below default to empty, so a fresh instance hides the
    /// rank, warship and talk boxes and all three buttons until they are filled.
    /// </summary>
    public long p_Id = 0;
    //头像数据
    public NormalPlayerHeadData HeadData = new NormalPlayerHeadData();
    //是否允许分享
    public bool ShowShare = false;
    //竞技场名次
    public string RankValue = string.Empty;
    //可进行的交流
    public string TalkContent = string.Empty;
    //战船数量
    public string WarShipCount = string.Empty;
    //卡牌列表数据
    public List<NormalCardHeadWithPropertyData> CardList = new List<NormalCardHeadWithPropertyData>();
    //左边按钮名称
    public string LeftBtnName = string.Empty;
    //右边按钮名称
    public string RightBtnName = string.Empty;
    //中间按钮名称
    public string CenterBtnName = string.Empty;
}
