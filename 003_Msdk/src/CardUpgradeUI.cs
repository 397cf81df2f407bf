/*
 * Wraps the upgrade dialog object. The constructor looks up widgets by name, including five star
 * sprites (Sprite_Star0 to 4) and four item boxes (UpgradeNeed0 to 3). It wires click on the close
 * buttons and press and release on each box, then hides the level-up text. Every user action goes
 * out through one callback as an ECardUpgradeEventType: Close with null, UseItem with the pressed
 * box's data, and StopUse on release. SetData shows the dialog and fills it from CardUpgradeData.
 * CardLevelUp shows the level-up object for 2 seconds through a timer, which Destroy kills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardUpgradeUI
{
    /// <summary>
    /// Actions reported through the callback passed to the constructor.
    /// </summary>
    public enum ECardUpgradeEventType
    {
        Close,
        UseItem,
        StopUse,
    }

    /// <summary>
    /// Both close buttons map to Close in m_btnNameTypeDic.
    /// </summary>
    private const string m_bgBtnName = "Btn_CloseBg";
    private const string m_closeBtnName = "Btn_CloseBox";

    private const string m_bgQualityName = "Sprite_BackGroundQuality";
    private const string m_iconName = "Sprite_Icon";
    private const string m_fgUpQualityName = "Sprite_ForeGroundQualityUp";
    private const string m_fgDownQualityName = "Sprite_ForeGroundQualityDown";
    private const string m_starGridName = "HeroStarInfo";
    /// <summary>
    /// Suffixed with 0 to 4 to find the five star sprites.
    /// </summary>
    private const string m_starSpritePre = "Sprite_Star";
    private const string m_cardNameLabel = "Label_CardName";
    private const string m_cardLevelLabel = "Label_CardLevel";
    private const string m_expSliderName = "HeroExpBar";
    private const string m_expLabelName = "Label_CardExp";
    /// <summary>
    /// Suffixed with 0 to 3 to find the four item boxes.
    /// </summary>
    private const string m_upgradeNeedPre = "UpgradeNeed";

    private const string m_forceTypeStr = "Sprite_ForceType";	
	private const string m_attackTypeStr = "Sprite_AttackType";

    /// <summary>
    /// Maps button name to event; OnBtnClick recovers the event from the clicked object's name.
    /// </summary>
    private Dictionary<string, ECardUpgradeEventType> m_btnNameTypeDic;
    private GameObject m_dialogGO;

    private UISprite m_bgQuality;
    private UISprite m_icon;
    private UISprite m_fgQualityUp;
    private UISprite m_fgQualityDown;
    private UIGrid m_starGrid;
    private List<UISprite> m_starList;
    private UILabel m_cardName;
    private UILabel m_cardLevel;
    private UISlider m_expSlider;
    private UILabel m_expLabel;
    private UISprite m_forceType;
    private UISprite m_attackType;
    /// <summary>
    /// Four slots; slot i shows BoxDataList[i] after SetData.
    /// </summary>
    private List<CardUpgradeNeedBoxUI> m_needBoxList;
    private System.Action<ECardUpgradeEventType, object> m_btnClickCall;
    
    private GameObject m_animGo;
    /// <summary>
    /// Id of the timer that hides the level-up text; CardLevelUp and Destroy both kill it.
    /// </summary>
    private int m_timerId;
    public CardUpgradeUI(GameObject dialogGO, System.Action<ECardUpgradeEventType,object> btnClickCall)
    {
        m_dialogGO = dialogGO;
        m_btnClickCall = btnClickCall;
        m_bgQuality = TGCommonFunc.GetComponentByName<UISprite>(m_dialogGO, m_bgQualityName);
        m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_dialogGO, m_iconName);
        m_fgQualityUp = TGCommonFunc.GetComponentByName<UISprite>(m_dialogGO, m_fgUpQualityName);
        m_fgQualityDown = TGCommonFunc.GetComponentByName<UISprite>(m_dialogGO, m_fgDownQualityName);
        m_starGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_dialogGO, m_starGridName);
        m_starList = new List<UISprite>();
        GameObject temStarObj = null;
        for (int i = 0; i < 5; i++)
        {
            temStarObj = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_starSpritePre + i);
            m_starList.Add(temStarObj.GetComponent<UISprite>());
        }
        
        m_cardName = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_cardNameLabel);
        m_cardLevel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_cardLevelLabel);
        m_expSlider = TGCommonFunc.GetComponentByName<UISlider>(m_dialogGO, m_expSliderName);
        m_expLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_expLabelName);
        m_forceType = TGCommonFunc.GetComponentByName<UISprite>(m_dialogGO, m_forceTypeStr);
        m_attackType = TGCommonFunc.GetComponentByName<UISprite>(m_dialogGO, m_attackTypeStr);

        m_btnNameTypeDic = new Dictionary<string, ECardUpgradeEventType>()
        {
            { m_bgBtnName, ECardUpgradeEventType.Close},
            {m_closeBtnName, ECardUpgradeEventType.Close},
        };

        GameObject btnGO = null;
        // Both close buttons share OnBtnClick, which tells them apart by name.
        foreach (var item in m_btnNameTypeDic)
        {
            btnGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, item.Key);
            TGCommonFunc.AddBtnMsg(btnGO, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.CLOSE_PANEL);
        }

        m_needBoxList = new List<CardUpgradeNeedBoxUI>();
        GameObject needBoxGo = null;
        CardUpgradeNeedBoxUI boxUI = null;
        // Each box gets a press handler that sends its own data and a release handler that sends
        // StopUse.
        for (int i = 0; i < 4; i++)
        {
            needBoxGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_upgradeNeedPre + i);
            boxUI = new CardUpgradeNeedBoxUI(needBoxGo);
            TGCommonFunc.AddBtnMsg(needBoxGo, OnUpgradeNeedPress, UIButtonMsg.Trigger.OnPress, AudioType.CLOSE_PANEL);
            TGCommonFunc.AddBtnMsg(needBoxGo, OnUpgradeNeedRelease, UIButtonMsg.Trigger.OnRelease, AudioType.CLOSE_PANEL);
            m_needBoxList.Add(boxUI);
        }

        // The level-up object is optional; later uses check it for null.
        m_animGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, "LevelUpText");
        if (m_animGo != null)
        {
            m_animGo.SetActive(false);
        }
    }

    public void SetData(CardUpgradeData cardUpgradeData)
    {
        // Activating here means SetData also reopens a dialog hidden by HideUI.
        m_dialogGO.SetActive(true);
        m_bgQuality.spriteName = cardUpgradeData.BgQualityName;
        // A null atlas keeps the icon's current atlas and only changes the sprite name.
        if(cardUpgradeData.UseAtlas != null)
        {
            m_icon.atlas = cardUpgradeData.UseAtlas;
        }
        m_icon.spriteName = cardUpgradeData.CardSpriteName;

        m_fgQualityUp.gameObject.SetActive(false);
        m_fgQualityDown.gameObject.SetActive(false);
        // Both foreground sprites stay hidden unless a non-empty name is given.
        if(!string.IsNullOrEmpty(cardUpgradeData.FgQualityName))
        {
            m_fgQualityUp.gameObject.SetActive(true);
            m_fgQualityDown.gameObject.SetActive(true);
            m_fgQualityUp.spriteName = cardUpgradeData.FgQualityName;
            m_fgQualityDown.spriteName = cardUpgradeData.FgQualityName;
        }

        //设置星星等级显示
        for (int i = 0; i < m_starList.Count; i++)
        {
            m_starList[i].gameObject.SetActive(false);
            m_starList[i].spriteName = cardUpgradeData.m_iconName;
            if (i < cardUpgradeData.StarCount)
            {
                m_starList[i].gameObject.SetActive(true);
            }
        }
        // Re-layout so only the visible stars are packed in the grid.
        m_starGrid.repositionNow = true;

        m_cardName.text = cardUpgradeData.CardName;
        m_cardLevel.text = cardUpgradeData.CardLevel;
        m_expSlider.value = cardUpgradeData.ExpSliderValue;
        m_expLabel.text = cardUpgradeData.ExpContent;
        m_forceType.spriteName = cardUpgradeData.m_forceType;
        m_attackType.spriteName = cardUpgradeData.m_attackType;

        // Slots past the data count are hidden, and data past the fourth entry is ignored.
        for (int i = 0; i < m_needBoxList.Count; i++)
        {
            if (i < cardUpgradeData.BoxDataList.Count)
            {
                m_needBoxList[i].Show(cardUpgradeData.BoxDataList[i]);
                
            }
            else
            {//隐藏
                m_needBoxList[i].HideUI();
            }
        }
    }

    public void HideUI()
    {
        m_dialogGO.SetActive(false);
    }
    
    //销毁
    public void Destroy()
    {
        // Kills a pending hide timer so it does not fire after teardown.
        TimerHelper.KillTimer(m_timerId);
    }

    //卡牌升级
    public void CardLevelUp()
    {
        // Restarting the timer means repeated level ups keep the text up for 2 seconds after the
        // latest one.
        TimerHelper.KillTimer(m_timerId);
        m_timerId = TimerHelper.SetTimer(OnCardLevelUpEnd, 2.0f);
        if (m_animGo == null)
        {
            return;
        }
        // Turning the object off first makes the next SetActive(true) re-enable it even if it was
        // already showing, so its animation restarts.
        m_animGo.SetActive(false);
        m_animGo.SetActive(true);
    }

    private void OnCardLevelUpEnd()
    {
        TimerHelper.KillTimer(m_timerId);
        if (m_animGo == null)
        {
            return;
        }
        m_animGo.SetActive(false);
    }

    private void OnBtnClick(GameObject btnGO)
    {
        // Names not in the map are ignored.
        if (m_btnNameTypeDic.ContainsKey(btnGO.name))
        {
            m_btnClickCall(m_btnNameTypeDic[btnGO.name], null);
        }
    }

    private void OnUpgradeNeedPress(GameObject btnGO)
    {
        // Finds the box whose object was pressed and sends its stored data, which is null if Show
        // was never called on it.
        for (int i = 0; i < m_needBoxList.Count; i++)
        {
            if (m_needBoxList[i].BoxGO == btnGO)
            {
                m_btnClickCall(ECardUpgradeEventType.UseItem, m_needBoxList[i].BoxData);
                break;
            }
        }
    }

    private void OnUpgradeNeedRelease(GameObject btnGO)
    {
        // A release on any box stops use, whichever box was pressed.
        m_btnClickCall(ECardUpgradeEventType.StopUse, null);
    }

    /// <summary>
    /// One item slot showing a CardUpgradeNeedBoxData.
    /// </summary>
    private class CardUpgradeNeedBoxUI
    {
        private const string m_bgQualityName = "Sprite_ItemBg";
        private const string m_iconName = "Sprite_ItemIcon";
        private const string m_itemNameLabel = "Label_ItemName";
        private const string m_itemCountLabel = "Label_ItemCount";
        private GameObject m_boxGO;
        private UISprite m_bgQuality;
        private UISprite m_icon;
        private UILabel m_itemName;
        private UILabel m_itemCount;
        /// <summary>
        /// Last data passed to Show; kept while hidden and returned by BoxData.
        /// </summary>
        private CardUpgradeNeedBoxData m_upgradeBoxData;
        public CardUpgradeNeedBoxUI(GameObject boxGO)
        {
            m_boxGO = boxGO;
            m_bgQuality = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, m_bgQualityName);
            m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, m_iconName);
            m_itemName = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, m_itemNameLabel);
            m_itemCount = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, m_itemCountLabel);
        }

        public void Show(CardUpgradeNeedBoxData boxData)
        {
            m_upgradeBoxData = boxData;
            m_bgQuality.spriteName = m_upgradeBoxData.BgQualityName;
            // Unlike the main icon, the atlas is assigned even when null.
            m_icon.atlas = m_upgradeBoxData.UseAtlas;
            m_icon.spriteName = m_upgradeBoxData.IconName;
            m_itemName.text = m_upgradeBoxData.ItemName;
            m_itemName.color = boxData.color;
            m_itemCount.text = m_upgradeBoxData.ItemCount;
            m_boxGO.SetActive(true);
        }

        public void HideUI()
        {
            m_boxGO.SetActive(false);
        }

        public GameObject BoxGO
        {
            get { return m_boxGO; }
        }

        public CardUpgradeNeedBoxData BoxData
        {
            get { return m_upgradeBoxData; }
        }
    }

 
    /// <summary>
    /// One exp item entry; ItemSId is sent back on press to pick the item to use, and ItemCount is
    /// already text.
    /// </summary>
    public class CardUpgradeNeedBoxData
    {
        public ushort ItemSId;
        public UIAtlas UseAtlas;
        public string BgQualityName;
        public string IconName;
        public string ItemName;
        public string ItemCount;
        public Color color;
    }
    /// <summary>
    /// Everything one SetData call shows; BoxDataList starts empty so callers only add to it.
    /// </summary>
    public class CardUpgradeData
    {
        public UIAtlas UseAtlas;
        public string CardSpriteName;

        public string BgQualityName;
        public string FgQualityName;
        public string CardName;
        public string CardLevel;
        public string ExpContent;
        public string m_forceType;
        public string m_attackType;
        public int StarCount;
        public float ExpSliderValue;

        public string m_iconName;
        public List<CardUpgradeNeedBoxData> BoxDataList = new List<CardUpgradeNeedBoxData>();
    }
}
