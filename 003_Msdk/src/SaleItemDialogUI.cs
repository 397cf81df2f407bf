/*
 * A sale dialog for choosing how many of one item to sell. The prefab is instantiated once;
 * SetData then fills the item header, unit price and starting count. The add, reduce and max
 * buttons change the count within min(limit, owned count), and the total price is redrawn after
 * each change. Add and reduce repeat while held: a press starts a 1 s timer, then a 0.1 s repeat
 * timer steps the count until release. The sale button passes the shared SaleReturnData to the
 * callback, and the close buttons pass null. SetData must run before any count change, since both
 * count paths read m_saleData.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaleItemDialogUI
{
    public class SaleItemDialogData
    {
        public ItemNormalData ItemNormalData = new ItemNormalData();
        public int OnePrice;
    }

    public class SaleReturnData
    {
        public int SaleItemId;
        public int SaleCount;
    }

    private const string m_dialogName = "PublicDialog/SaleItemDialog";
    private const string m_singlePriceName = "Label_SalePrice";
    private const string m_allPriceName = "Label_SaleRecieveCount";
    private const string m_saleCountName = "Label_SaleCount";
    private const string m_closeBtnName = "Btn_Close";
    private const string m_bgBtnName = "Btn_CloseBg";
    private const string m_addBtnName = "Btn_Add";
    private const string m_reduceBtnName = "Btn_Reduce";
    private const string m_centerBtnName = "Btn_Sale";

    private const string m_btnMaxName = "Btn_Max";

    private GameObject m_dialogGO;
    private GameObject m_saleInfo;
    private GameObject m_saleRecieveInfo;
    private ItemNormalUI m_headInfo;

    private UILabel m_singlePrice;
    private UILabel m_allPrice;
    private UILabel m_saleCountLabel;

    private System.Action<EDialogType, DialogEventType, object> m_dialogEventCall;
    private Dictionary<string, DialogEventType> m_btnNameTypeDic;

    private SaleItemDialogData m_saleData;
    
    /// <summary>
    /// One object is reused across SetData calls and passed to the callback by reference, so later
    /// count changes also change what the callback received.
    /// </summary>
    private SaleReturnData m_saleReturnData;

    private int m_timerID;

    /// <summary>
    /// This is set once hold-repeat has started, so that release does not add one more step.
    /// </summary>
    private bool m_press;

    private GameObject m_btnGo;

    private int m_limitCount;

    public SaleItemDialogUI(GameObject parent, System.Action<EDialogType, DialogEventType, object> dialogEventCall)
    {
        m_dialogEventCall = dialogEventCall;
        GameResourceMgr crm = EldaRaCore.GetIntance().GetResourceMgr();
        GameObject obj = crm.GetResourceByPath<GameObject>(m_dialogName);
        m_dialogGO = PubMethod.GetInstanceGobyPrefab(obj, parent);
        GameObject headInfo = TGCommonFunc.GetGameObjectByName(m_dialogGO, "HeadInfo");
        m_headInfo = new ItemNormalUI(headInfo);
        m_saleInfo = TGCommonFunc.GetGameObjectByName(m_dialogGO, "SaleInfo");
        m_saleRecieveInfo = TGCommonFunc.GetGameObjectByName(m_dialogGO, "SaleRecieveInfo");

        m_singlePrice = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_singlePriceName);
        m_allPrice = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_allPriceName);
        m_saleCountLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_saleCountName);

        m_btnNameTypeDic = new Dictionary<string, DialogEventType>();
        m_btnNameTypeDic.Add(m_closeBtnName, DialogEventType.CloseBtn);
        m_btnNameTypeDic.Add(m_bgBtnName, DialogEventType.CloseBtn);
        m_btnNameTypeDic.Add(m_centerBtnName, DialogEventType.CenterBtn);

        foreach (string name in m_btnNameTypeDic.Keys)
        {
            GameObject go = TGCommonFunc.GetGameObjectByName(m_dialogGO, name);
            TGCommonFunc.AddBtnMsg(go, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.Click);
        }

        GameObject addGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_addBtnName);
        TGCommonFunc.AddBtnMsg(addGo, OnPressCount, UIButtonMsg.Trigger.OnPress, AudioType.Click);
        TGCommonFunc.AddBtnMsg(addGo, OnReleaseBtn, UIButtonMsg.Trigger.OnRelease, AudioType.Click);

        GameObject subGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_reduceBtnName);
        TGCommonFunc.AddBtnMsg(subGo, OnPressCount, UIButtonMsg.Trigger.OnPress, AudioType.Click);
        TGCommonFunc.AddBtnMsg(subGo, OnReleaseBtn, UIButtonMsg.Trigger.OnRelease, AudioType.Click);

        GameObject maxGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_btnMaxName);
        TGCommonFunc.AddBtnMsg(maxGo, OnChangeCount, UIButtonMsg.Trigger.OnClick, AudioType.Click);

        m_saleReturnData = new SaleReturnData();
        m_press = false;
    }

    public void SetData(SaleItemDialogData dialogData, int limitCount, bool showCoin = false, int saleCount = 1)
    {
        m_limitCount = limitCount;
        m_saleData = dialogData;
        m_headInfo.Show(dialogData.ItemNormalData, string.Empty);
        m_saleReturnData.SaleItemId = m_saleData.ItemNormalData.ItemId;
        m_saleReturnData.SaleCount = saleCount;
        // The start count is clamped only to limitCount, not to the owned count. For example,
        // saleCount 5 with limit 3 gives 3.
        if (saleCount >= limitCount)
        {
            m_saleReturnData.SaleCount = limitCount;
        }
        m_saleInfo.SetActive(showCoin);
        m_saleRecieveInfo.SetActive(showCoin);
        m_dialogGO.SetActive(true);
        // "n0" formats with group separators and no decimals, using the current culture, for
        // example "12,345".
        m_singlePrice.text = dialogData.OnePrice.ToString("n0");
        RrefreshSliderUI();
    }

    public bool GetShow()
    {
        return m_dialogGO.activeSelf;
    }

    public void HideUI()
    {
        m_dialogGO.SetActive(false);
    }

    private void OnBtnClick(GameObject btnGO)
    {
        if (m_btnNameTypeDic.ContainsKey(btnGO.name))
        {
            if (btnGO.name == m_centerBtnName)
            {
                m_dialogEventCall(EDialogType.SaleItemDialog, m_btnNameTypeDic[btnGO.name], m_saleReturnData);
            }
            else
            {
                m_dialogEventCall(EDialogType.SaleItemDialog, m_btnNameTypeDic[btnGO.name], null);
            }
        }
    }

    private void OnChangeCount(GameObject btnGO)
    {
        // max is the smaller of limit and owned, so limit 10 with 4 owned gives 4. Any button that
        // is neither Max nor Add counts as reduce, which stops at 1.
        int max = m_limitCount > m_saleData.ItemNormalData.ItemCount ? m_saleData.ItemNormalData.ItemCount : m_limitCount;
        if (btnGO.name == m_btnMaxName)
        {
            m_saleReturnData.SaleCount = max;
        }
        else if (btnGO.name == m_addBtnName)
        {
            if (m_saleReturnData.SaleCount < max)
            {
                m_saleReturnData.SaleCount++;
            }
        }
        else
        {
            if (m_saleReturnData.SaleCount > 1)
            {

                m_saleReturnData.SaleCount--;
            }
        }
        RrefreshSliderUI();
    }

    private void OnPressCount(GameObject btnGo)
    {
        m_btnGo = btnGo;
        // The pressed button is remembered, so the repeat timer knows which direction to step.
        m_timerID = TimerHelper.SetTimer(OnPressCountWaitEnd, 1f);
    }

    private void OnPressCountWaitEnd()
    {
        m_press = true;
        // The one-shot timer is killed before its id is replaced, so m_timerID always holds the
        // live timer for OnReleaseBtn.
        TimerHelper.KillTimer(m_timerID);
        m_timerID = TimerHelper.SetRepeatTimer(OnRepeatCount, 0.1f);
    }

    private void OnRepeatCount()
    {
        if (m_btnGo != null)
            OnChangeCount(m_btnGo);
    }

    private void OnReleaseBtn(GameObject btnGo)
    {
        // This kills whichever timer is current. A tap shorter than 1 s leaves m_press false and
        // steps once below. A hold has already stepped by repeating, so it only resets the flag.
        TimerHelper.KillTimer(m_timerID);
        if (m_press)
        {
            m_press = false;
            return;
        }

        OnChangeCount(btnGo);
    }

    private void OnSliderChange()
    {
    }

    private void RrefreshSliderUI()
    {
        int max = m_limitCount > m_saleData.ItemNormalData.ItemCount ? m_saleData.ItemNormalData.ItemCount : m_limitCount;
        // The total is int OnePrice × SaleCount. For example, 250 × 4 = 1000, shown as "1,000".
        m_allPrice.text = (m_saleData.OnePrice * m_saleReturnData.SaleCount).ToString("n0");
        // Shown as "count/max", for example "3/4".
        m_saleCountLabel.text = m_saleReturnData.SaleCount + "/" + max;
    }

}
