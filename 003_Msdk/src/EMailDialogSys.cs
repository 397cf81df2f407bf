/*
 * Drives the mail window. On entry it builds the window and an EMailDialogUI, fills the list from
 * the mail bag, and keeps one mail selected in m_curEmaiId. Clicks come back through OnBtnClick:
 * selecting a mail opens its detail and sends "modMailState", and confirming a mail with
 * attachments sends "getMailAccessory". Server messages registered in RegisterHandler then rebuild
 * the whole list or redraw only the selected row. ExitSys resets the selection and destroys the
 * window, so the next entry starts from the first mail in the sorted list.
 */
using System.Collections.Generic;
using Protocol;
using UnityEngine;
using Object = UnityEngine.Object;

public class EMailDialogSys : SubSysBase
{
    /// <summary>
    /// Id of the selected mail. -1 means none; RefreshOneData then does nothing, and
    /// ShowEMailDialog picks the first listed mail.
    /// </summary>
    private long m_curEmaiId = -1;

    private const string m_mailBoxPrefabName = "EMailDialog/EmailDialogBox";
    private const string m_emailSysPrefabPath = "EMailDialog/EMailDialog";
    private const string m_smallItemPrefabName = "SharePrefab/RewardItemPrefab";

    private EMailDialogUI m_emailDialogUI;
    private GameObject m_emailGO;
    public EMailDialogSys() : base(ESubSys.Email)
    {
    }

    /// <summary>
    /// Returns true as soon as one mail is unread; an empty bag gives false.
    /// </summary>
    public static bool CheckMailShow()
    {
        bool res = false;
        foreach (var each in GameClient.game_client_.mail_bag_.game_mails_)
        {
            if (each.Value.state_ == GameMail.MAIL_STATE.MAIL_STATE_UNREAD)
            {
                res = true;                
                break;
            }
        }
        return res;
    }

    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        // New and deleted mails rebuild the whole list, a state change redraws only the selected
        // row, and an attachment reply rebuilds the list and then shows the rewards. The
        // attachment handler casts m_paraList[0] to List<GameClient.PlayerReward>, and the cast
        // throws on any other payload.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>
            {
               {"HandleNewMailCmd", (serverData)=>{RefreshEmailDialog();}},
               {"HandleModMailStateCmd", (serverData)=>{ RefreshOneData();}},
               {"HandleDelMailCmd", (serverData)=>{RefreshEmailDialog();}},
               {"HandleMailAccessoryCmd", (serverData)=>{HandleMailAccessoryCmd((List<GameClient.PlayerReward>)serverData.m_paraList[0]);}},
            };
    }

    /// <summary>
    /// The window is instantiated under the UI camera and the row and reward item prefabs are
    /// loaded. The UI is then built with OnBtnClick as its only event sink, and only after that is
    /// the list filled. EnterCheckSys here pairs with LeaveCheckSys in the Close branch of
    /// OnBtnClick.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys((double)time, changeSysPara);

        GameResourceMgr resMgr = EldaRaCore.GetIntance().GetResourceMgr();
        GameObject uiCameraGO = EldaRaCore.GetIntance().GetUICameraGO();
        m_emailGO = PubMethod.GetInstanceGObyPath(m_emailSysPrefabPath, uiCameraGO);
        GameObject mailBoxPrefab = resMgr.GetResourceByPath<GameObject>(m_mailBoxPrefabName);
        GameObject itemBoxGo = resMgr.GetResourceByPath<GameObject>(m_smallItemPrefabName);
        m_emailDialogUI = new EMailDialogUI(m_emailGO, mailBoxPrefab, itemBoxGo, OnBtnClick);
        ShowEMailDialog();
        EldaRaCore.EnterCheckSys(GameClient.ELimitSystemType.LST_MAIL);
    }

    /// <summary>
    /// First step of a load chain that ends in the same state as EnterSys: this step loads the
    /// window, EMailDialogBoxCallBack loads the row prefab, and ItemPrefabCallBack loads the reward
    /// item and builds the UI. A null asset stops the chain at that step, and no UI is built.
    /// </summary>
    private void EnterCallBack(Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        var worldCenterTime = (double)_params[0];
        var changeSysPara = _params[1] as ChangeSysPara;

        GameObject uiCameraGO = EldaRaCore.GetIntance().GetUICameraGO();
        m_emailGO = Object.Instantiate(obj) as GameObject;
        PubMethod.DefineChildPosition(m_emailGO, uiCameraGO);
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(m_mailBoxPrefabName,
                                                                            EMailDialogBoxCallBack,
                                                                            null);
    }

    private void EMailDialogBoxCallBack(Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        // The instantiated row is passed as the extra argument, and ItemPrefabCallBack reads it
        // back from _params[0].
        var mailBoxPrefab = Object.Instantiate(obj) as GameObject;       
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(m_smallItemPrefabName,
                                                                            ItemPrefabCallBack,
                                                                            mailBoxPrefab);
    }

    private void ItemPrefabCallBack(Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        var mailBoxPrefab = _params[0] as GameObject;

        var smallItemPrefab = Object.Instantiate(obj) as GameObject;
        GameObject fxu_itemPrefab01 = TGCommonFunc.GetGameObjectByName(smallItemPrefab, "FXU_RewardItemPrefab01");
        var fxu_itemPrefab = TGCommonFunc.GetGameObjectByName(smallItemPrefab, "FXU_RewardItemPrefab");
        fxu_itemPrefab.SetActive(false);
        fxu_itemPrefab01.SetActive(false);
        m_emailDialogUI = new EMailDialogUI(m_emailGO, mailBoxPrefab, smallItemPrefab, OnBtnClick);
        ShowEMailDialog();
        EldaRaCore.EnterCheckSys(GameClient.ELimitSystemType.LST_MAIL);
    }

    public override void ExitSys()
    {
        m_curEmaiId = -1;
        DestroyEMailDialog();
        base.ExitSys();
    }

    public void ShowEMailDialog()
    {
        List<EMailDialogUI.EmailBoxData> dataList = new List<EMailDialogUI.EmailBoxData>();
        var mailbag = EldaRaCore.GetIntance().mail_bag_;
        var mails = new List<GameMail>(mailbag.game_mails_.Values);
        //对邮件排序
        mails.Sort((mail0, mail1) =>
        {
            int result = 0;
            if (mail0.state_ == mail1.state_)
            {
                //如果未读状态一样，按照时间排序
                result = -1;
                if (mail0.time_ < mail1.time_)
                {
                    result = 1;
                }
                else if (mail0.time_ == mail1.time_)
                {
                    result = 0;
                }
            }
            else
            {
                //按照未读状态排序
                if (mail0.state_ < mail1.state_)
                {
                    //null->undo->readed
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            return result;
        });
        // Only mails at most daysKeep days old are listed. With 7 days the limit is 7*24*3600 =
        // 604800 seconds, so a mail 604801 seconds old is left out of the list but stays in the
        // bag. The product is computed in int, so daysKeep must stay below 24856 for it to remain
        // positive.
        int daysKeep = (int) EldaRaCore.GetIntance().getGlobalVar("GV_DaysMailKeep");
        bool hasContainSelected = false;
        for (int i = 0; i < mails.Count; i++)
        {
            if ((GameClient.server_time - mails[i].time_).TotalSeconds <= daysKeep*24*3600)
            {
                dataList.Add(GetBoxData(mails[i]));
                if (mails[i].mail_sid_ == m_curEmaiId)
                {
                    hasContainSelected = true;
                }
            }
        }

        if (m_emailDialogUI != null)
        {
            m_emailDialogUI.SetData(dataList);
            bool hasMailAccessory = HasMailAccessory();
            hasMailAccessory = false;
            //邮件一键领取不加
            m_emailDialogUI.EnableBtnGetAll(hasMailAccessory);
        }
        // If the previous selection is no longer listed, or none was made, the first listed mail
        // is selected, which opens its detail and sends its state command. With nothing listed,
        // the detail panel is hidden. The rows built above still show the new selection as
        // unselected until RefreshOneData rebuilds that row with the new m_curEmaiId.
        if (!hasContainSelected)
        {
            if (dataList.Count > 0)
            {
                EmailBoxClick(dataList[0].EmailId);
            }
            else
            {
                HidePopDialog();
            }
        }
    }

    /// <summary>
    /// Does nothing while the window is missing or its root is inactive, so messages that arrive
    /// then do not rebuild it.
    /// </summary>
    public void RefreshEmailDialog()
    {
        if (m_emailDialogUI != null && m_emailDialogUI.EmailSysGO.activeSelf)
        {
            ShowEMailDialog();
        }
    }

    /// <summary>
    /// True if any mail in the bag still has an attachment, whether or not that mail passes the age
    /// filter.
    /// </summary>
    public bool HasMailAccessory()
    {
        bool res = false;
        foreach (var each in GameClient.game_client_.mail_bag_.game_mails_)
        {
            if (each.Value.accessory_.Count > 0)
            {
                res = true;
                break;
            }
        }
        return res;
    }

    /// <summary>
    /// IsRead is set only for the READED state, and IsCollected means the mail has no attachments.
    /// Example: a read mail with two attachments gives IsRead true and IsCollected false.
    /// </summary>
    EMailDialogUI.EmailBoxData GetBoxData(GameMail mail)
    {
        EMailDialogUI.EmailBoxData data = new EMailDialogUI.EmailBoxData();
        data.EmailId = mail.mail_sid_;
        data.EmailName = mail.theme_;
        data.SendDate = mail.time_.ToString("yyyy-MM-dd");
        data.SendPerson = mail.sender_;
        data.IsRead = false;
        data.IsCollected = false;
        if (mail.state_ == GameMail.MAIL_STATE.MAIL_STATE_READED)
        {
            data.IsRead = true;
        }
        if (mail.accessory_.Count == 0)
        {
            data.IsCollected = true;
        }
        data.IsSelected = (m_curEmaiId == mail.mail_sid_);
        return data;
    }

    /// <summary>
    /// Returns null when the id is not in the bag, which ShowPopupDialog turns into a flash
    /// message. Each attachment is converted with the "Plan1" setting.
    /// </summary>
    EMailDetailDialogData GetEMailDialogData(long mailId)
    {
        var dialogData = new EMailDetailDialogData();
        var gameMail = EldaRaCore.GetIntance().mail_bag_.getGameMail(mailId);
        if (gameMail == null)
        {
            return null;
        }

        dialogData.StartContent = gameMail.content_head_;
        dialogData.Content = gameMail.content_;
        dialogData.EndContent = gameMail.content_end_;
        dialogData.Title = gameMail.theme_;
        dialogData.HasAccessory = false;
        if (gameMail.accessory_ != null && gameMail.accessory_.Count > 0)
        {
            dialogData.HasAccessory = true;
            for (int i = 0; i < gameMail.accessory_.Count; i++)
            {
                var itemReward = gameMail.accessory_[i];
                var item = PubMethod.GetItemNormalData(itemReward,false, "Plan1");
                dialogData.ItemDataList.Add(item);
            }
        }
        return dialogData;
    }

    /// <summary>
    /// Redraws only the selected mail's row, and only while the window is visible. The list is not
    /// re-sorted, even if the new state would place that mail elsewhere.
    /// </summary>
    void RefreshOneData()
    {
        if (m_emailDialogUI != null)
        {
            if (m_emailDialogUI.EmailSysGO.activeSelf)
            {
                if (m_curEmaiId != -1)
                {
                    var mail = EldaRaCore.GetIntance().mail_bag_.getGameMail(m_curEmaiId);
                    if (mail != null)
                    {
                        var data = GetBoxData(mail);
                        m_emailDialogUI.RefreshOneData(data);                      
                    }
                }
            }
        }
    }

    void HandleMailAccessoryCmd(List<GameClient.PlayerReward> rewards)
    {
        RefreshEmailDialog();
        RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewards, false, null,"Plan1");
    }

    public void HideEMail()
    {
        m_emailDialogUI.HideUI();
    }

    void HidePopDialog()
    {
        m_emailDialogUI.HidePopPanel();
    }       

    void ShowPopupDialog()
    { 
        var dialogData = GetEMailDialogData(m_curEmaiId);
        if (dialogData != null)
        {
            m_emailDialogUI.ShowEmailDetail(dialogData);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("can't find email" + m_curEmaiId);
        }
    }

    public void DestroyEMailDialog()
    {
        if (m_emailDialogUI != null)
        {
            m_emailDialogUI.Destroy();
            m_emailDialogUI = null;
        }
        if (m_emailGO != null)
        {
            Object.Destroy(m_emailGO);
            m_emailGO = null;
        }
    }

    /// <summary>
    /// The id is stored first because ShowPopupDialog reads it. The state command is sent on every
    /// click, including clicks on mails that are already read.
    /// </summary>
    void EmailBoxClick(long emailId)
    {
        m_curEmaiId = emailId;
        ShowPopupDialog();
        EldaRaCore.HandleGMCmd("modMailState " + m_curEmaiId);
    }

    void OnBtnClick(EmailSysEventType eventType, object para)
    {
        if (eventType == EmailSysEventType.Close)
        {
            EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.LST_MAIL);
            PubMethod.NormalBackToLastSysCall();
        }
        else if (eventType == EmailSysEventType.EmailBoxClick)
        {
            // The UI sends the mail id as a boxed long; any other payload is ignored.
            if (para != null && para is long)
            {
                long emailId = ((long) para);
                EmailBoxClick(emailId);
            }
        }
        else if (eventType == EmailSysEventType.DialogBtnClick)
        {
            // para is the bool sent by the detail dialog's confirm button, telling whether the
            // shown mail has attachments. Without attachments, the button only closes the panel.
            bool hasAccessory = (bool) para;
            if (hasAccessory)
            {
                EldaRaCore.HandleGMCmd("getMailAccessory " + m_curEmaiId);
            }
            HidePopDialog();
        }
        else if (eventType == EmailSysEventType.PopupDialogClose)
        {
            HidePopDialog();
        }
        else if (eventType == EmailSysEventType.GetAll)
        {
        }
    }
}
