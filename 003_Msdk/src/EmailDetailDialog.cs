/*
 * Fills the detail panel for one mail: title, the three content labels and, when the mail has
 * attachments, a pooled list of item views. The panel starts hidden and is shown by ShowDialog.
 * Its confirm button reports DialogBtnClick with the attachment flag of the last mail shown.
 * Pressing an item shows its tip, and releasing it hides the tip.
 */
using System.Collections.Generic;
using UnityEngine;

public class EMailDetailDialogData
{
    /// <summary>
    /// The list is created here so callers can Add items without a null check.
    /// </summary>
    public EMailDetailDialogData()
    {
        ItemDataList = new List<ItemNormalData>();
    }
    public string Title;
    public string StartContent;
    public string Content;
    public string EndContent;
    public List<ItemNormalData> ItemDataList;
    public bool HasAccessory;
}

public class EmailDetailDialog
{
    private const string m_titleLabelName = "Label_Title";
    private const string m_startContentName = "Label_ContentStart";
    private const string m_emailContentName = "Label_EMailContent";
    private const string m_emailEndContentName = "Label_EMailEND";
    private const string m_accessoryItemListGoName = "Panel_AccessoryList";
    private const string m_bottomGoName = "Bottom";
    private const string m_accessoryGoName = "Accessory";
    private const string m_btnGoName = "Btn_Confirm";
    private const string m_btnBgName = "Background";
    private const string m_btnLabelName = "Label_Confirm";
    GameObject m_root;
    GameObject m_itemBoxPrefab;    
    System.Action<EmailSysEventType, object> m_uiEventCall;
    UILabel m_titleLabel;

    UILabel m_startContent;
    UILabel m_content;
    UILabel m_endContent;

    List<ItemNormalUI> m_itemBoxList;
    UILabel m_btnLabel;
    UISprite m_btnBg;

    GameObject m_accessoryListGo;    
    UIGrid m_accessoryListGrid;
    UIScrollView m_accessoryListScrollView;

    GameObject m_bottomGo;
    GameObject m_accessoryGo;
    /// <summary>
    /// Attachment flag of the mail last passed to ShowDialog, sent back with the confirm click.
    /// </summary>
    bool m_hasAccessory;
    public EmailDetailDialog(GameObject go, GameObject itemBoxPrefab, System.Action<EmailSysEventType, object> uiEventCall)
    {
        m_root = go;
        m_itemBoxPrefab = itemBoxPrefab;
        m_uiEventCall = uiEventCall;

        m_titleLabel = TGCommonFunc.GetComponentByName<UILabel>(m_root, m_titleLabelName);
        m_startContent = TGCommonFunc.GetComponentByName<UILabel>(m_root, m_startContentName);
        m_content = TGCommonFunc.GetComponentByName<UILabel>(m_root, m_emailContentName);
        m_endContent = TGCommonFunc.GetComponentByName<UILabel>(m_root, m_emailEndContentName);
        m_accessoryListGo = TGCommonFunc.GetGameObjectByName(m_root, m_accessoryItemListGoName);
        m_accessoryListGrid = m_accessoryListGo.GetComponent<UIGrid>();
        m_accessoryListScrollView = m_accessoryListGo.GetComponent<UIScrollView>();
        m_bottomGo = TGCommonFunc.GetGameObjectByName(m_root, m_bottomGoName);
        m_accessoryGo = TGCommonFunc.GetGameObjectByName(m_root, m_accessoryGoName);
        m_itemBoxList = new List<ItemNormalUI>();

        var btnGo = TGCommonFunc.GetGameObjectByName(m_root, m_btnGoName);
        TGCommonFunc.AddBtnMsg(btnGo, BtnClick, UIButtonMsg.Trigger.OnClick, AudioType.UI_MENU);
        m_btnLabel = TGCommonFunc.GetComponentByName<UILabel>(btnGo, m_btnLabelName);
        m_btnBg = TGCommonFunc.GetComponentByName<UISprite>(btnGo, m_btnBgName);

        HideUI();
    }

    /// <summary>
    /// Clears references and calls Destory on each item view; the panel's GameObject itself is not
    /// destroyed here.
    /// </summary>
    public void Destroy()
    {
        m_titleLabel = null;
        m_startContent = null;
        m_content = null;
        m_endContent = null;
        m_btnLabel = null;
        m_btnBg = null;
        m_accessoryListGo = null;
        m_accessoryListGrid = null;        
        m_bottomGo = null;
        m_accessoryGo = null;
        m_itemBoxPrefab = null;
        if (m_itemBoxList != null)
        {
            for (int i = 0; i < m_itemBoxList.Count; i++)
            {
                m_itemBoxList[i].Destory();
            }
            m_itemBoxList.Clear();
            m_itemBoxList = null;
        }
        m_root = null;
    }

    public void BtnClick(GameObject go)
    {
        m_uiEventCall(EmailSysEventType.DialogBtnClick, m_hasAccessory);
    }

    public void ShowDialog(EMailDetailDialogData data)
    {
        m_root.SetActive(true);
        m_hasAccessory = data.HasAccessory;
        // The content height is read before and after the new text, and Bottom is moved by the
        // difference. Example: content growing from 100 to 160 moves Bottom down by 60; a
        // following mail at 80 moves it up by 80, so Bottom keeps its distance below the text from
        // one mail to the next. This depends on height reflecting the new text right after
        // assignment.
        int preHeight = m_content.height;

        m_titleLabel.text = data.Title;
        m_startContent.text = data.StartContent;
        m_content.text = data.Content;
        m_endContent.text = data.EndContent;
        int aftHeight = m_content.height;
        float dif = aftHeight - preHeight;
        m_bottomGo.transform.localPosition += new Vector3(0, -dif, 0);
        ShowAccessory(data.HasAccessory);
        // Item views are reused by index. New ones get their effect child switched off, an index
        // name and press/release handlers, and views past the attachment count are hidden. Without
        // attachments the Accessory object is hidden and the item views are not touched.
        if (data.HasAccessory)
        {
            int i = 0;
            for (; i < data.ItemDataList.Count; i++)
            {
                if (i >= m_itemBoxList.Count)
                {
                    var boxGo = PubMethod.GetInstanceGobyPrefab(m_itemBoxPrefab, m_accessoryListGo);
                    GameObject fxu_itemPrefab01 = TGCommonFunc.GetGameObjectByName(boxGo, "FXU_RewardItemPrefab01");
                    fxu_itemPrefab01.SetActive(false);
                    boxGo.name = i.ToString();
                    var boxUI = new ItemNormalUI(boxGo);
                    m_itemBoxList.Add(boxUI);
                    TGCommonFunc.AddBtnMsg(boxGo, ShowTips, UIButtonMsg.Trigger.OnPress, AudioType.UI_MENU);
                    TGCommonFunc.AddBtnMsg(boxGo, HideTips, UIButtonMsg.Trigger.OnRelease, AudioType.UI_MENU);
                }
                m_itemBoxList[i].Show(data.ItemDataList[i]);
            }
            for (; i < m_itemBoxList.Count; i++)
            {
                m_itemBoxList[i].Hide();
            }
            m_accessoryListGrid.repositionNow = true;
            // The scroll view resets only after the grid has laid out, so it measures the new
            // items.
            m_accessoryListGrid.onReposition = m_accessoryListScrollView.ResetPosition;
        }
    }

    /// <summary>
    /// Finds the pressed item's view by GameObject and shows its tip at the item's world position.
    /// </summary>
    void ShowTips(GameObject btn)
    {
        for (int i = 0; i < m_itemBoxList.Count; i++)
        {
            if (m_itemBoxList[i].BoxGO == btn)
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_itemBoxList[i].DialogData, btn.transform.position);
                break;
            }
        }
    }

    void HideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    void ShowAccessory(bool show)
    {
        m_accessoryGo.SetActive(show);
    }

    public void HideUI()
    {
        m_root.SetActive(false);
    }    
}
