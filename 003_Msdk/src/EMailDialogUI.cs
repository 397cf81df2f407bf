/*
 * Wraps the mail window's objects: a pool of row views in a scrolling grid, the no-mail marker,
 * the Get All button and an EmailDetailDialog for the opened mail. SetData reuses rows by index,
 * creates rows only when the list outgrows the pool, and hides the extras. Row clicks and the
 * Close and Get All buttons become EmailSysEventType events sent through the one callback given to
 * the constructor, which the detail dialog shares.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Payloads sent with these events: EmailBoxClick carries the mail id as a boxed long,
/// DialogBtnClick carries a bool, and the button events carry null.
/// </summary>
public enum EmailSysEventType
{
    Close,
    EmailBoxClick,
    DialogBtnClick,
    PopupDialogClose,
    GetAll
}

public class EMailDialogUI
{

    private const string m_noMailShowName = "NoMail";
    private const string m_mailListPanelName = "Panel_EMailList";
    private const string m_btnCloseName = "Btn_Close";
    private const string m_emailDetailDialogName = "EmailDetailDialog";
    private const string m_btnGetAllName = "Btn_GetAll";

    public class EmailBoxData
    {
        public long EmailId;
        public string SendPerson;
        public string EmailName;
        public string SendDate;
        public bool IsRead;
        public bool IsCollected;
        public bool IsSelected;
    }

    /// <summary>
    /// View for one list row. It keeps its last EmailBoxData so that clicks and single-row
    /// refreshes can find it by mail id.
    /// </summary>
    public class EMailBoxUI
    {
        private const string m_sendPersonName = "Label_SentPerson";
        private const string m_emailNameLabel = "Label_EMailName";
        private const string m_sendDateName = "Label_SentDate";
        private const string m_unReadName = "Sprite_UnRead";

        private GameObject m_emailBoxGO;
        private UILabel m_sentPerson;
        private UILabel m_emailName;
        private UILabel m_sentDate;
        private UISprite m_unRead;
        private UISprite m_mailSprite;

        private EmailBoxData m_boxData;
        private UIToggle m_toggle;

        public EMailBoxUI(GameObject boxGO)
        {
            m_emailBoxGO = boxGO;
            m_sentPerson = TGCommonFunc.GetComponentByName<UILabel>(m_emailBoxGO, m_sendPersonName);
            m_emailName = TGCommonFunc.GetComponentByName<UILabel>(m_emailBoxGO, m_emailNameLabel);
            m_sentDate = TGCommonFunc.GetComponentByName<UILabel>(m_emailBoxGO, m_sendDateName);
            m_unRead = TGCommonFunc.GetComponentByName<UISprite>(m_emailBoxGO, m_unReadName);
            m_mailSprite = TGCommonFunc.GetComponentByName<UISprite>(m_emailBoxGO, "Sprite_Mail");
            m_toggle = m_emailBoxGO.GetComponent<UIToggle>();
        }

        /// <summary>
        /// Only drops references; the row's GameObject, its toggle and its stored data are left as
        /// they are.
        /// </summary>
        public void Destroy()
        {
            m_sentPerson = null;
            m_emailName = null;
            m_sentDate = null;
            m_unRead = null;
            m_mailSprite = null;
            m_emailBoxGO = null;
        }

        public void SetData(EmailBoxData boxData)
        {
            m_emailBoxGO.SetActive(true);
            m_sentPerson.text = boxData.SendPerson;
            m_emailName.text = boxData.EmailName;
            m_sentDate.text = boxData.SendDate;
            // The marker follows IsCollected, so it stays visible on a read mail whose attachments
            // are still uncollected. "mailbox_1" is used only when the mail is both unread and
            // uncollected, so a read mail with attachments shows "mailbox_2".
            m_unRead.gameObject.SetActive(!boxData.IsCollected);
            m_mailSprite.spriteName = !boxData.IsRead && !boxData.IsCollected ? "mailbox_1" : "mailbox_2";
            m_toggle.value = boxData.IsSelected;
            m_boxData = boxData;
        }

        public GameObject EmailBoxGO
        {
            get { return m_emailBoxGO; }
        }

        public EmailBoxData BoxData
        {
            get { return m_boxData; }
        }
        public void HideUI()
        {
            m_emailBoxGO.SetActive(false);
        }
    }

    private GameObject m_emailSysGO;
    private GameObject m_noMailShow;
    private GameObject m_mailListGO;
    private UIScrollView m_mailDrag;
    private UIGrid m_grid;
    private GameObject m_maiBoxPrefab;
    private GameObject Btn_GetAll;

    private List<EMailBoxUI> m_boxUIList;
    private EmailDetailDialog m_emailDetailDialog;

    /// <summary>
    /// Keys are child object names. OnBtnClick looks buttons up by GameObject name, so a renamed
    /// button stops sending its event.
    /// </summary>
    private Dictionary<string, EmailSysEventType> m_btnToTypeDic = new Dictionary<string, EmailSysEventType>
    {
        {m_btnCloseName, EmailSysEventType.Close},
        {m_btnGetAllName,EmailSysEventType.GetAll}
    };

    System.Action<EmailSysEventType, object> m_uiEventCall;
    public EMailDialogUI(GameObject emailSysGO, GameObject mailBoxPrefab, GameObject itemBoxprefab, System.Action<EmailSysEventType, object> uiEventCall)
    {
        m_uiEventCall = uiEventCall;
        m_emailSysGO = emailSysGO;
        m_maiBoxPrefab = mailBoxPrefab;
        m_noMailShow = TGCommonFunc.GetGameObjectByName(m_emailSysGO, m_noMailShowName);
        m_mailListGO = TGCommonFunc.GetGameObjectByName(m_emailSysGO, m_mailListPanelName);
        m_mailDrag = m_mailListGO.GetComponent<UIScrollView>();
        m_grid = m_mailListGO.GetComponent<UIGrid>();

        m_boxUIList = new List<EMailBoxUI>();

        // The detail dialog gets the owner's callback directly, so its events do not pass through
        // this class.
        m_emailDetailDialog = new EmailDetailDialog(TGCommonFunc.GetGameObjectByName(m_emailSysGO, m_emailDetailDialogName), itemBoxprefab, uiEventCall);
        foreach (var each in m_btnToTypeDic)
        {
            var btnGO = TGCommonFunc.GetGameObjectByName(m_emailSysGO, each.Key);
            TGCommonFunc.AddBtnMsg(btnGO, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.UI_MENU);
            if (each.Key == m_btnGetAllName)
            {
                Btn_GetAll = btnGO;
            }
        }        
    }

    public void Destroy()
    {
        m_noMailShow = null;
        m_mailListGO = null;
        m_mailDrag = null;
        m_grid = null;
        m_maiBoxPrefab = null;
        Btn_GetAll = null;
        if (m_boxUIList != null)
        {
            for (int i = 0; i < m_boxUIList.Count; i++)
            {
                m_boxUIList[i].Destroy();
            }
            m_boxUIList.Clear();
            m_boxUIList = null;
        }

        if (m_emailDetailDialog != null)
        {
            m_emailDetailDialog.Destroy();
            m_emailDetailDialog = null;
        }
        m_emailSysGO = null;
    }

    /// <summary>
    /// Example: with 5 pooled rows and 3 mails, rows 0-2 are filled and rows 3-4 are hidden. With 7
    /// mails, rows named "5" and "6" are created and wired to OnMailBoxClick. Rows are never
    /// removed. After the rows change, the scroll view is reset and the grid is flagged to lay out
    /// again.
    /// </summary>
    public void SetData(List<EmailBoxData> emailBoxDataList)
    {
        m_noMailShow.SetActive(emailBoxDataList.Count == 0);
        m_emailSysGO.SetActive(true);
        int boxCount = 0;
        for (; boxCount < emailBoxDataList.Count; boxCount++)
        {
            if (boxCount >= m_boxUIList.Count)
            {
                var boxGo = PubMethod.GetInstanceGobyPrefab(m_maiBoxPrefab, m_mailListGO);
                boxGo.name = boxCount.ToString();
                TGCommonFunc.AddBtnMsg(boxGo, OnMailBoxClick, UIButtonMsg.Trigger.OnClick, AudioType.UI_MENU);
                var boxUI = new EMailBoxUI(boxGo);
                m_boxUIList.Add(boxUI);
            }           
            m_boxUIList[boxCount].SetData(emailBoxDataList[boxCount]);
        }
        for (; boxCount < m_boxUIList.Count; boxCount++)
        {
            m_boxUIList[boxCount].HideUI();
        }
        m_mailDrag.ResetPosition();
        m_grid.repositionNow = true;
    }

    /// <summary>
    /// Updates only the first row whose stored id matches; with no match, every row is left
    /// untouched.
    /// </summary>
    public void RefreshOneData(EmailBoxData data)
    {
        for (int i = 0; i < m_boxUIList.Count; i++)
        {
            if (m_boxUIList[i].BoxData.EmailId == data.EmailId)
            {
                m_boxUIList[i].SetData(data);
                break;
            }
        }
    }

    public void EnableBtnGetAll(bool enable)
    {
        Btn_GetAll.SetActive(enable);
    }

    public GameObject EmailSysGO
    {
        get { return m_emailSysGO; }
    }

    public void HideUI()
    {
        m_emailSysGO.SetActive(false);
    }

    public void ShowEmailDetail(EMailDetailDialogData data)
    {
        m_emailDetailDialog.ShowDialog(data);
    }

    public void HidePopPanel()
    {
        m_emailDetailDialog.HideUI();
    }

    /// <summary>
    /// Rows are matched by GameObject reference, and the reported id is the one stored by that
    /// row's last SetData.
    /// </summary>
    void OnMailBoxClick(GameObject boxGO)
    {
        for (int i = 0; i < m_boxUIList.Count; i++)
        {
            if (m_boxUIList[i].EmailBoxGO == boxGO)
            {
                m_uiEventCall(EmailSysEventType.EmailBoxClick, m_boxUIList[i].BoxData.EmailId);
                break;
            }
        }
    }

    void OnBtnClick(GameObject btnGO)
    {
        // Clicks from objects whose names are not in the table are ignored.
        if (m_btnToTypeDic.ContainsKey(btnGO.name))
        {
            m_uiEventCall(m_btnToTypeDic[btnGO.name], null);
        }
    }
}
