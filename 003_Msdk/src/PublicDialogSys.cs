/*
 * Central manager for shared popups. GetInstance creates it lazily, and it instantiates a
 * flash-message prefab under the UI camera; every other dialog wrapper is created on first use and
 * kept for reuse. Many Show methods hide the other pooled dialogs first and store the caller's
 * callback in one shared slot. The dialogs report back through DialogEvent or TipDialogEvent,
 * which hide everything and forward to that stored callback. Item-path and synthesis dialogs also
 * record the sub-system they jump to, so ShowBeforeOpenDialogDefault can reopen them later.
 * Feature windows opened by type are tracked in a list and announced with a lobby refresh event,
 * and server synthesis replies reach the synthesis dialog through the event manager.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using Family;
using Family.FamilySysChamber;
using static GameClient;

public class PublicDialogSys : IEventHandler
{
    /// <summary>
    /// Feature windows requested through ShowSysTypeDialog, in request order. Entries are added
    /// without a duplicate check, so one type can appear more than once, and only
    /// CloseSysTypeDialog removes them.
    /// </summary>
    private List<ESysTypeDialog> m_curSysDialogOpenList = new List<ESysTypeDialog>();

    /// <summary>
    /// Resource path of the flash prefab loaded in the constructor; the next constant is the name
    /// of the child label looked up on it.
    /// </summary>
    private const string m_flashDialogName = "PublicDialog/FlashDialog";
    private const string m_flashLabelName = "Label_Content";
    /// <summary>
    /// Backing field for GetInstance; DestroyAll resets it to null.
    /// </summary>
    private static PublicDialogSys m_dialogInstance = null;

    private GameObject m_cameraGO = null;

    /// <summary>
    /// Flash-message object built once in the constructor. The flash methods toggle its active
    /// state rather than recreating it, and they assume it exists.
    /// </summary>
    private GameObject m_flashGO = null;
    private UILabel m_flashLabel = null;

    private ItemGetPathDialog m_itemGetPathDialog = null;
    private SaleItemDialogUI m_saleItemDialog = null;
    private BuyItemDialogUI m_buyItemDialog = null;
    private TextDialogUI m_textDialog = null;
    private UITipDialog m_tipDialog = null;
    private EquipSynthesisDialog m_equipSynthesisDialog = null;
    private AppRateDialog m_appRateDialog = null;
    private CardStarLevelUpDialogUI m_cardStarLevelUpDialog = null;
    private OfficialRankUpDialogUI m_officialRankUpDialog = null;
    private RewardRuneDialog m_rewardRuneDialog = null;
    private MopupResultDialog m_mopupResultDialog = null;
    private BuyCoinDialogSys m_buyCoinDialog = null;
    private PlayerVSDialog m_playerVSDialog = null;
    private LookLineupDialog m_lookLineuoDialog = null;
    /// <summary>
    /// Animation on the flash object. ShowCanControlFlashDialog turns it off, and
    /// HideCanControlFlashDialog and ShowFlashDialog turn it back on.
    /// </summary>
    private UnityEngine.Animation m_flashGoAnim;


    /// <summary>
    /// Callback for UITipDialog events. It is kept apart from m_dialogEventCall, so showing a tip
    /// does not replace the callback of another pooled dialog, and the reverse.
    /// </summary>
    private Action<DialogEventType, object> m_tipDialogEventCall = null;
    /// <summary>
    /// Single callback slot shared by the item-path, sale, buy, text and synthesis dialogs. Each of
    /// their Show calls overwrites it, and DialogEvent invokes whatever was stored last; it is
    /// never cleared after use.
    /// </summary>
    private Action<DialogEventType, object> m_dialogEventCall = null;

    /// <summary>
    /// Maps (int)EDialogType to the sub-system that dialog jumps to. The item-id ShowGetPathDialog
    /// overloads and ShowEquipSynthesisDialog write entries, DialogEvent and TipDialogEvent remove
    /// them, and ShowBeforeOpenDialogDefault reads them.
    /// </summary>
    private Dictionary<int, ESubSys> m_lastOpenSysDic = null;

    /// <summary>
    /// Loads the flash prefab, instantiates it under the UI camera, caches its label and animation
    /// and starts with it hidden. It then registers for FromServer events so that synthesis replies
    /// reach HandleMessage. When no resource manager is available it returns before any of this.
    /// </summary>
    public PublicDialogSys()
    {
        // 获得ResourceManager
        GameResourceMgr resMgr = EldaRaCore.GetIntance().GetResourceMgr();

        if (resMgr == null)
        {
            m_dialogInstance = null;
            return;
        }

        // 提示框
        GameObject flashRes = resMgr.GetResourceByPath<GameObject>(m_flashDialogName);
        m_cameraGO = EldaRaCore.GetIntance().GetUICameraGO();
        m_flashGO = PubMethod.GetInstanceGobyPrefab(flashRes, m_cameraGO);
        m_flashLabel = TGCommonFunc.GetComponentByName<UILabel>(m_flashGO, m_flashLabelName);
        m_flashGoAnim = m_flashGO.GetComponent<UnityEngine.Animation>();

        // 默认不显示任何界面
        HideAllDialog();
        // 提示框特殊处理
        HideFlashDialog();
        m_lastOpenSysDic = new Dictionary<int, ESubSys>();

        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
    }

    /// <summary>
    /// Handles two server commands for the synthesis dialog. HandleSynthEquip plays the particle
    /// effect and then RefreshDialog, unless the dialog is absent or in one-key mode, and the event
    /// is reported handled in every case. handleMultilevelSynthEquip is handled only when the
    /// dialog exists. Any other event returns false.
    /// </summary>
    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        bool ifHandled = false;
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData fromServerData = (FromServerData)evt.Para;
            if (fromServerData.m_cmd == "HandleSynthEquip")
            {
                if (m_equipSynthesisDialog != null && m_equipSynthesisDialog.m_curEvtType != EquipSynthesisDialogUI.EquipSyhthesisDialogEvent.OneKeySynth)
                {
                    m_equipSynthesisDialog.ShowParticle(RefreshDialog);
                }
                ifHandled = true;
            }
            else if (m_equipSynthesisDialog != null && fromServerData.m_cmd == "handleMultilevelSynthEquip")      //一键合装
            {
                // The cast unboxes, so m_paraList[0] must hold a boxed int; any other type throws
                // InvalidCastException.
                m_equipSynthesisDialog.OneKeySynthHandle((int)fromServerData.m_paraList[0]);
                ifHandled = true;
            }
        }
        return ifHandled;
    }

    /// <summary>
    /// Reports interest only in HandleSynthEquip replies; every other event returns false.
    /// </summary>
    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        bool ishandle = false;
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData fromServerData = (FromServerData)evt.Para;
            if (fromServerData.m_cmd == "HandleSynthEquip")
            {
                ishandle = true;
            }
        }
        return ishandle;
    }
    /// <summary>
    /// 获取类实例
    /// </summary>
    /// <returns></returns>
    public static PublicDialogSys GetInstance()
    {
        // Also runs after DestroyAll. Each new instance builds its own flash object and registers
        // itself with the event manager.
        if (m_dialogInstance == null)
        {
            m_dialogInstance = new PublicDialogSys();
        }

        return m_dialogInstance;
    }

    /// <summary>
    /// 销毁所有对话框
    /// </summary>
    public static void DestroyAll()
    {
        // Only drops the static reference; no dialog object is hidden or destroyed here.
        m_dialogInstance = null;
    }

    /// <summary>
    /// 隐藏除提示框以外的所有对话框
    /// </summary>
    private void HideAllDialog()
    {
        if (m_itemGetPathDialog != null)
        {
            m_itemGetPathDialog.HideUI();
        }

        if (m_saleItemDialog != null)
        {
            m_saleItemDialog.HideUI();
        }

        if (m_buyItemDialog != null)
        {
            m_buyItemDialog.HideUI();
        }

        if (m_textDialog != null && !m_textDialog.ManuallyClose)
        {
            m_textDialog.HideUI();
        }

        if (m_tipDialog != null && !m_tipDialog.ManuallyClose)
        {
            m_tipDialog.HideUI();
        }

        if (m_equipSynthesisDialog != null)
        {
            m_equipSynthesisDialog.HideUI();
        }

        if (m_cardStarLevelUpDialog != null)
        {
            m_cardStarLevelUpDialog.HideUI();
        }

        if (m_lookLineuoDialog != null)
        {
            m_lookLineuoDialog.HideUI();
        }

        if (m_appRateDialog != null)
        {
            m_appRateDialog.HideUI();
        }
    }

    /// <summary>
    /// 隐藏提示框
    /// </summary>
    public void HideFlashDialog()
    {
        m_flashGO.SetActive(false);
    }

    /// <summary>
    /// 打开提示框
    /// </summary>
    public void OpenFlashDialog()
    {
        m_flashGO.SetActive(true);
    }


    /// <summary>
    /// Shows or destroys the point lottery window. ShowSysTypeDialog passes true and
    /// HideAllSysTypeDialog passes false, and the team PvE, welfare and family helpers below follow
    /// the same pattern.
    /// </summary>
    private void ShowPointLotteryDialog(bool show)
    {
        if (show)
        {
            PointLotteryDialog.GetInstance().Show();
        }
        else
        {
            PointLotteryDialog.GetInstance().Destroy();
        }
    }

    private void ShowTeamPveEnterDialog(bool show)
    {
        if (show)
        {
            // Showing starts the team PvE match invitation; hiding destroys the match dialog.
            TeamMatchDialog.GetInstance().InviteToMatchTeamPvE();
        }
        else
        {
            TeamMatchDialog.GetInstance().Destroy();
        }
    }

    private void ShowWelfareEnterDialog(bool show)
    {
        if (show)
        {
            // PubMethod.NormalBackToLastSysCall runs before the welfare window is shown.
            PubMethod.NormalBackToLastSysCall();
            WelfareSysManager.getInstance().show();
        }
        else
        {
            WelfareSysManager.getInstance().hide();
        }
    }

    /// <summary>
    /// Routes by family_id_: when it is 0 the family list opens, otherwise the chamber opens on
    /// FamilyInfo. Nothing opens when family_player_ is null. Hiding tears down both the list and
    /// the chamber, whatever the membership.
    /// </summary>
    private void ShowFamilyEnterDialog(bool show)
    {
        if (show)
        {
            if (GameClient.game_client_.family_player_ != null)
            {
                bool ifHaveFamily = GameClient.game_client_.family_player_.family_id_ == 0;
                if (ifHaveFamily)
                {
                    FamilyListSys.GetInstance().SetActive(true, 1);
                }
                else
                {
                    Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0, FalimyChamberFuncType.FamilyInfo);
                }
            }
        }
        else
        {
            FamilyListSys.GetInstance().DestroySys();
            Family.FamilySysChamber.FamilySysChamber.Getinstance().HideUI();
        }
    }

    /// <summary>
    /// Membership here means a non-zero family_id_. Showing without membership only flashes a
    /// message. Hiding destroys the warehouse only for members.
    /// </summary>
    private void ShowFamilyDonateDialog(bool show)
    {
        bool ifHaveFamily = false;
        if (GameClient.game_client_.family_player_ != null)
        {
            ifHaveFamily = GameClient.game_client_.family_player_.family_id_ != 0;
        }
        if (show)
        {
            if (!ifHaveFamily)
            {
                ShowFlashDialog("没有军团");
                return;
            }
            FamilyWareHouseSys.GetInstance().Enter();
        }
        else
        {
            if (ifHaveFamily)
            {
                ((IFamilyWareHouseSys)FamilyWareHouseSys.GetInstance()).Destroy();
            }
        }
    }

    //通过前端按钮打开界面界面
    public void ShowSysTypeDialog(int type, object param = null)
    {
        // Dispatches by ESysTypeDialog value. Each recognised type is appended to
        // m_curSysDialogOpenList, even when the target then declines to open, such as the
        // warehouse without a family or a locked coin shop. Any other value only skips that step.
        // A LobbyRefreshOpenInfo event is sent after every call. Example:
        // ShowSysTypeDialog(ESubSys.GuildBattle) maps to BuyPower, raises AddPlayerPoint, appends
        // BuyPower and sends the event.
        bool needSave = true;
        if (type == (int)ESysTypeDialog.BuyCoin)
        {
            ShowBuyCoinDialog();
        }
        else if (type == (int)ESysTypeDialog.BuyPower)
        {
            ShowPowerPointDialog();
        }
        else if (type == (int)ESysTypeDialog.PointLottery)
        {
            ShowPointLotteryDialog(true);
        }
        else if (type == (int)ESysTypeDialog.TeamMatchPvE)
        {
            ShowTeamPveEnterDialog(true);
        }
        else if (type == (int)ESysTypeDialog.Famliy)
        {
            ShowFamilyEnterDialog(true);
        }
        else if (type == (int)ESysTypeDialog.GuildWareHouse)
        {
            ShowFamilyDonateDialog(true);
        }
        else if (type == (int)ESysTypeDialog.WelfareReward)
        {
            ShowWelfareEnterDialog(true);
        }
        else
        {
            needSave = false;
        }
        if (needSave)
        {
            m_curSysDialogOpenList.Add((ESysTypeDialog)type);
        }
        GameEvent _event = new GameEvent();
        _event.EvtType = EventMainType.LobbyRefreshOpenInfo;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(_event);
    }
    // The dialog that supplies a sub-system's resource, as the resource-lack window names it: the
    // gold's (BoJin) is the coin-buying one, the points' (GuildBattle) the stamina one.
    public void ShowSysTypeDialog(ESubSys subSys)
    {
        ShowSysTypeDialog((int)(subSys == ESubSys.BoJin ? ESysTypeDialog.BuyCoin : subSys == ESubSys.GuildBattle ? ESysTypeDialog.BuyPower : ESysTypeDialog.None));
    }

    public void HideAllSysTypeDialog()
    {
        // Closes every feature window this class can open, plus the first-charge, online-time and
        // reward-selection windows. It leaves m_curSysDialogOpenList unchanged.
        HideBuyCoinDialog();
        ShowPointLotteryDialog(false);
        ShowTeamPveEnterDialog(false);
        ShowWelfareEnterDialog(false);
        ShowFamilyEnterDialog(false);
        ShowFamilyDonateDialog(false);
        FirstChargeSysManager.getInstance().destroy();
        OnLineTimeSysManager.getInstance().closeClick();
        SelectRewardGaveYouSys.GetInstance().Exit();
    }

    public void CloseSysTypeDialog(ESysTypeDialog type)
    {
        // List.Remove drops only the first match, so a type added twice needs two calls before it
        // disappears.
        if (m_curSysDialogOpenList.Contains(type))
        {
            m_curSysDialogOpenList.Remove(type);
        }
    }

    public List<ESysTypeDialog> GetCurSysDialogOpened()
    {
        // Returns the live list, not a copy, so changes made by the caller alter this class's
        // tracking.
        return m_curSysDialogOpenList;
    }
    private void ShowPowerPointDialog()
    {
        // Buying stamina has no wrapper here; it raises AddPlayerPoint on CommonSys.m_instance.
        CommonSys.m_instance.OnUIEvent(CommonUI.CommonUIEventType.AddPlayerPoint);
    }

    private void ShowBuyCoinDialog()
    {
        // The wrapper is created even when the lock check below then blocks it.
        if (m_buyCoinDialog == null)
        {
            m_buyCoinDialog = new BuyCoinDialogSys();
        }

        string conditionLockInfo = PubMethod.CheckSysOpenWithWarningString(GameClient.ELimitSystemType.ELST_UsePower, true, true);
        // A non-empty warning from CheckSysOpenWithWarningString means the system is locked: the
        // text is flashed and the coin dialog stays closed.
        if (!String.IsNullOrEmpty(conditionLockInfo))
        {
            ShowFlashDialog(conditionLockInfo);
            return;
        }

        m_buyCoinDialog.ShowBuyCoinDialog();
    }

    public void HideBuyCoinDialog()
    {
        if (m_buyCoinDialog != null)
        {
            m_buyCoinDialog.CloseBuyCoinSys();
        }
    }

    public void ShowVSDialog(PlayerVSDialogData left, PlayerVSDialogData right, Action overCall)
    {
        // One VS dialog is created under the UI camera and reused for later matches.
        if (m_playerVSDialog == null)
        {
            m_playerVSDialog = new PlayerVSDialog(m_cameraGO);
        }
        m_playerVSDialog.Show(left, right, overCall);
    }

    public void OutVSDialog(Action overCall)
    {
        // With a live dialog object, overCall goes to its Out. With no dialog, or with its
        // gameObject gone, overCall runs at once, so the caller's next step still happens.
        if (m_playerVSDialog != null && m_playerVSDialog.gameObject != null)
        {
            m_playerVSDialog.Out(overCall);
        }
        else if (overCall != null)
        {
            overCall();
        }
    }


    /// <summary>
    /// Releases the dialog's resources but keeps the wrapper reference, so a later ShowVSDialog
    /// calls Show on this same wrapper.
    /// </summary>
    public void DestroyVSDialog()
    {
        if (m_playerVSDialog != null)
        {
            m_playerVSDialog.DestroyRes();
        }
    }

    /// <summary>
    /// 查看阵容对话框
    /// </summary>
    public void ShowLineupDialog(long p_id)
    {
        if (m_lookLineuoDialog == null)
        {
            m_lookLineuoDialog = new LookLineupDialog();
        }

        m_lookLineuoDialog.SetDpid(p_id);
    }

    /// <summary>
    /// Shares the LookLineupDialog with ShowLineupDialog; whichever method is called first
    /// constructs it.
    /// </summary>
    public void ShowLineupCardTips(NormalCardHeadData data, long p_Id, byte type)
    {
        if (m_lookLineuoDialog == null)
        {
            m_lookLineuoDialog = new LookLineupDialog();
        }

        m_lookLineuoDialog.ShowCardTips(data, p_Id, type);
    }

    /// <summary>
    /// Reset for a new login. It hides the pooled dialogs, then destroys the text dialog outright,
    /// which also removes one left open in manual-close mode that HideAllDialog skips, then closes
    /// every feature window.
    /// </summary>
    public void ReLoginInit()
    {
        HideAllDialog();
        HideTextDialog();
        HideAllSysTypeDialog();
    }

    /// <summary>
    /// 显示闪现提示框
    /// </summary>
    /// <param name="_content">提示框内容</param>
    public void ShowFlashDialog(string _content)
    {
        // Re-enables the animation in case ShowCanControlFlashDialog turned it off.
        if (!m_flashGoAnim.enabled)
        {
            m_flashGoAnim.enabled = true;
        }
        // Null or empty content shows nothing. Deactivating before setting the text and then
        // reactivating makes a message that arrives while another is visible re-enter the active
        // state, instead of only swapping the text.
        if (!string.IsNullOrEmpty(_content))
        {
            HideFlashDialog();
            m_flashLabel.text = _content;
            OpenFlashDialog();
        }
    }

    /// <summary>
    /// 可控制的展示一个提示（需手动调用隐藏）
    /// </summary>
    /// <param name="_content"></param>
    public void ShowCanControlFlashDialog(string _content)
    {
        // Turns the animation off for the manually hidden mode; HideCanControlFlashDialog turns it
        // back on.
        if (m_flashGoAnim.enabled)
        {
            m_flashGoAnim.enabled = false;
        }
        // Activates only when inactive, so repeated calls update the text in place; empty content
        // keeps the previous text.
        if (!m_flashGO.activeSelf)
        {
            OpenFlashDialog();
        }
        if (!string.IsNullOrEmpty(_content))
        {
            m_flashLabel.text = _content;
        }
    }

    public void HideCanControlFlashDialog()
    {
        // Hides first and then re-enables the animation, leaving the flash ready for
        // ShowFlashDialog.
        HideFlashDialog();
        if (!m_flashGoAnim.enabled)
        {
            m_flashGoAnim.enabled = true;
        }
    }

    /// <summary>
    /// 显示道具不足时的获得途径对话框
    /// </summary>
    /// <param name="sId">道具的sid</param>
    /// <param name="dialogEventCall">对话框关闭的回调函数</param>
    /// <param name="enterSubSys">道具途径对话框的跳转子系统</param>
    ///  <param name="needCount">道具不足时需要的数量</param>
    public void ShowGetPathDialog(ushort sId, Action<DialogEventType, object> dialogEventCall, ESubSys enterSubSys = ESubSys.ESS_MAX, int needCount = 0, bool customOnPathClick = false)
    {

        // The item-path wrapper is kept across shows until HideGetPathDialog destroys it.
        if (m_itemGetPathDialog == null)
        {
            m_itemGetPathDialog = new ItemGetPathDialog(m_cameraGO, DialogEvent);
        }
        // Recorded so that ShowBeforeOpenDialogDefault(enterSubSys) can reopen this dialog. The
        // next call overwrites it, and it is removed when DialogEvent receives this dialog type.
        // The default ESS_MAX is stored as well.
        m_lastOpenSysDic[(int)EDialogType.ItemGetPathDialog] = enterSubSys;
        m_dialogEventCall = dialogEventCall;

        // The other pooled dialogs are hidden without their callbacks being called; their stored
        // callback has already been replaced.
        HideAllDialog();
        m_itemGetPathDialog.ShowDialog(sId, needCount, customOnPathClick);
    }
    /// <summary>
    /// Same as the first overload, with needCount second and no jump sub-system, so ESS_MAX is
    /// recorded.
    /// </summary>
    public void ShowGetPathDialog(ushort sId, int needCount = 0, Action<DialogEventType, object> dialogEventCall = null, bool customOnPathClick = false)
    {
        ShowGetPathDialog(sId, dialogEventCall, ESubSys.ESS_MAX, needCount, customOnPathClick);
    }
    /// <summary>
    /// 显示道具不足时的获得途径对话框
    /// </summary>
    /// <param name="rewardType">终端本地寻路用</param>
    /// <param name="dialogEventCall"></param>
    /// <param name="customOnPathClick">终端本地寻路（不去服务器）用</param>
    public void ShowGetPathDialog(GameClient.ERewardType rewardType, Action<DialogEventType, object> dialogEventCall = null, bool customOnPathClick = false)
    {
        // The reward-type and cost-type overloads store the callback but add no entry to
        // m_lastOpenSysDic.
        if (m_itemGetPathDialog == null)
        {
            m_itemGetPathDialog = new ItemGetPathDialog(m_cameraGO, DialogEvent);
        }
        m_dialogEventCall = dialogEventCall;

        HideAllDialog();
        m_itemGetPathDialog.ShowDialog(rewardType, customOnPathClick);
    }
    /// <summary>
    /// 显示道具不足时的获得途径对话框
    /// </summary>
    /// <param name="costType">终端本地寻路用</param>
    /// <param name="dialogEventCall"></param>
    /// <param name="customOnPathClick">终端本地寻路（不去服务器）用</param>
    public void ShowGetPathDialog(GameClient.ECostType costType, Action<DialogEventType, object> dialogEventCall = null, bool customOnPathClick = false)
    {
        if (m_itemGetPathDialog == null)
        {
            m_itemGetPathDialog = new ItemGetPathDialog(m_cameraGO, DialogEvent);
        }
        m_dialogEventCall = dialogEventCall;

        HideAllDialog();
        m_itemGetPathDialog.ShowDialog(costType, customOnPathClick);
    }

    /// <summary>
    /// 隐藏道具不足时的获得途径对话框
    /// </summary>
    public void HideGetPathDialog()
    {
        // Destroys and drops the wrapper, unlike HideAllDialog, which only hides it, so the next
        // show builds a new one. The m_lastOpenSysDic entry is left in place.
        if (m_itemGetPathDialog != null)
        {
            m_itemGetPathDialog.DestroyDialog();
            m_itemGetPathDialog = null;
        }
    }

    public void ShowAppRateDialog(AppRateDialog.OnClickOKHandle onClickOK, AppRateDialog.OnClickStarHandle onClickStar)
    {
        // Does not touch m_dialogEventCall; rating clicks go straight to onClickOK and
        // onClickStar.
        if (m_appRateDialog == null)
        {
            m_appRateDialog = new AppRateDialog();
        }
        HideAllDialog();
        m_appRateDialog.ShowUI(onClickOK, onClickStar);
    }

    /// <summary>
    /// 显示出售道具的界面
    /// </summary>
    /// <param name="saleItemData">出售道具数据</param>
    /// <param name="dialogEventCall">出售道具对话框的回调函数</param>
    /// <param name="limitCount">单次出售限制最大数量</param>
    /// <param name="showCoin">是否显示获得铜钱数目</param>
    /// <param name="saleCount">出售数量（传入数量小于等于0，使用player
    /// 出售数量）</param>
    public void ShowSaleItemDialog(SaleItemDialogUI.SaleItemDialogData saleItemData,
        Action<DialogEventType, object> dialogEventCall, int limitCount = 999, bool showCoin = true, int saleCount = 1)
    {
        // The sale wrapper is created once and reused. Its events come back through DialogEvent to
        // the callback stored below.
        if (m_saleItemDialog == null)
        {
            m_saleItemDialog = new SaleItemDialogUI(m_cameraGO, DialogEvent);
        }

        HideAllDialog();
        m_dialogEventCall = dialogEventCall;
        m_saleItemDialog.SetData(saleItemData, limitCount, showCoin, saleCount);
    }


    //买兑换道具  data道具数据， 兑换事件处理回调
    public void ShowBuyItemDialog(BuyItemDialogUI.ItemData data, Action<DialogEventType, object> dialogEventCall)
    {
        // Created once and reused; its events also return through DialogEvent.
        if (m_buyItemDialog == null)
        {
            m_buyItemDialog = new BuyItemDialogUI(m_cameraGO, DialogEvent);
        }

        HideAllDialog();

        m_dialogEventCall = dialogEventCall;
        m_buyItemDialog.Refresh(data);
    }

    public void HideBuyItemDialog()
    {
        // Only hides; the wrapper is kept for the next ShowBuyItemDialog.
        if (m_buyItemDialog != null)
        {
            m_buyItemDialog.HideUI();
        }
    }

    /// <summary>
    /// 获得出售道具面板的显示状态
    /// </summary>
    /// <returns></returns>
    public bool GetSaleItemDialogShow()
    {
        // False when the sale dialog was never created.
        if (m_saleItemDialog != null)
        {
            return m_saleItemDialog.GetShow();
        }

        return false;
    }

    public TextDialogUI TextDialog
    {
        // Null until ShowTextDialog or SetTextDialogAtlas creates the dialog, and null again after
        // HideTextDialog.
        get
        {
            return m_textDialog;
        }
    }

    public UITipDialog TipDialog
    {
        // Null until the first ShowTipDialog; HideTipDialog keeps the instance.
        get
        {
            return m_tipDialog;
        }
    }

    /// <summary>
    /// 展示一个带有文字的提示框
    /// </summary>
    /// <param name="content">要显示的讯息</param>
    /// <param name="dialogEventCall">对话框事件回调</param>
    /// <param name="type">一个按钮，两个按钮，无按钮</param>
    /// <param name="deapth">深度值</param>
    /// <param name="reverse">反转按钮</param>
    /// <param name="customizeContent">自定义转换文本</param>
    /// <param name="manuallyClose">手动关闭模式</param>
    /// <param name="showToggle">显示Toggle</param>
    public void ShowTextDialog(string content, Action<DialogEventType, object> dialogEventCall,
        TextDialogType type = TextDialogType.TwoBtn, int deapth = 100, bool reverse = false, bool customizeContent = false, bool manuallyClose = false, bool showToggle = false, string _btnName = "确定")
    {
        // customizeContent reaches only the constructor, so it applies only on first creation.
        // Later calls reuse the existing dialog with its first setting.
        if (m_textDialog == null)
        {
            m_textDialog = new TextDialogUI(m_cameraGO, DialogEvent, customizeContent);
        }
        // Set before HideAllDialog, so with manuallyClose true that call skips this dialog.
        m_textDialog.ManuallyClose = manuallyClose;

        HideAllDialog();
        m_dialogEventCall = dialogEventCall;
        m_textDialog.SetContent(content, type);
        m_textDialog.SetDeapth(deapth);
        m_textDialog.ReverseBtn(reverse);
        m_textDialog.ShowToggle(showToggle);
        // Background closing is re-enabled on every call; the bgCloseEnable overload sets its own
        // value after this returns.
        m_textDialog.BgCloseEnable = true;
        m_textDialog.SetCenterString(_btnName);
    }

    /// <summary>
    /// 改变按钮的名字
    /// </summary>
    /// <param name="left">左</param>
    /// <param name="right">右</param>
    public void SetTextTwoBtnName(string left, string right)
    {
        // Does nothing until a text dialog exists, so call it after ShowTextDialog;
        // SetTextBottomConent has the same precondition.
        if (m_textDialog != null)
        {
            m_textDialog.SetTwoBtnName(left, right);
        }
    }

    public void SetTextBottomConent(string content)
    {
        if (m_textDialog != null)
        {
            m_textDialog.SetBottomContent(content);
        }
    }

    public void SetTextDialogAtlas(UIAtlas atlas)
    {
        // Lets an atlas be set before the first ShowTextDialog. ShowTextDialog then reuses this
        // dialog, so its customizeContent argument has no effect on a dialog created here.
        if (m_textDialog == null)
        {
            m_textDialog = new TextDialogUI(m_cameraGO, DialogEvent);
        }
        m_textDialog.SetTextAtls(atlas);
    }

    /// <summary>
    /// Callback form of ShowTextDialog that takes a loaded object, and returns at once if that
    /// object is null. It reads _params by position: content string, callback, boxed int dialog
    /// type, boxed int depth, then reverse, customizeContent, manuallyClose and showToggle. Each
    /// cast throws if its slot holds another type. It does not set the centre button name.
    /// </summary>
    private void ShowTextDialogCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }

        string content = (string)_params[0];
        Action<DialogEventType, object> dialogEventCall = _params[1] as Action<DialogEventType, object>;
        TextDialogType type = (TextDialogType)(int)_params[2];
        int deapth = (int)_params[3];
        bool reverse = (bool)_params[4];
        bool customizeContent = (bool)_params[5];
        bool manuallyClose = (bool)_params[6];
        bool showToggle = (bool)_params[7];
        if (m_textDialog == null)
        {
            // obj reaches the dialog only when it is first created; an existing dialog ignores it.
            m_textDialog = new TextDialogUI(obj, m_cameraGO, DialogEvent, customizeContent);
        }
        m_textDialog.ManuallyClose = manuallyClose;

        HideAllDialog();
        m_dialogEventCall = dialogEventCall;
        m_textDialog.SetContent(content, type);
        m_textDialog.SetDeapth(deapth);
        m_textDialog.ReverseBtn(reverse);
        m_textDialog.ShowToggle(showToggle);
        m_textDialog.BgCloseEnable = true;
    }

    /// <summary>
    /// 展示一个提示框，可设置背景是否响应关闭
    /// </summary>
    /// <param name="content"></param>
    /// <param name="bgCloseEnable">背景是否响应关闭</param>
    /// <param name="dialogEventCall"></param>
    /// <param name="type">按钮数</param>
    /// <param name="deapth"></param>
    public void ShowTextDialog(string content, bool bgCloseEnable, Action<DialogEventType, object> dialogEventCall,
        TextDialogType type = TextDialogType.TwoBtn, int deapth = 100, string _btnName = "确定")
    {
        // Delegates with reverse, customizeContent, manuallyClose and showToggle all false, then
        // overrides the background-close flag that the delegate set to true.
        ShowTextDialog(content, dialogEventCall, type, deapth, false, false, false, false, _btnName);
        if (m_textDialog != null)
        {
            m_textDialog.BgCloseEnable = bgCloseEnable;
        }
    }

    /// <summary>
    /// 获取Toggle的值
    /// </summary>
    /// <returns></returns>
    public bool GetTextToggleValue()
    {
        // False when no text dialog exists.
        if (m_textDialog == null)
        {
            return false;
        }
        else
        {
            return m_textDialog.GetToggleValue();
        }
    }

    /// <summary>
    /// 展示一个有提示内容的界面提示
    /// </summary>
    /// <param name="content">要显示的讯息</param>
    /// <param name="dialogEventCall">对话框事件回调</param>
    /// <param name="type">一个按钮，两个按钮，无按钮</param>
    /// <param name="deapth">深度值</param>
    /// <param name="reverse">反转按钮</param>
    public void ShowTipDialog(string content, Action<DialogEventType, object> dialogEventCall,
       TextDialogType type = TextDialogType.TwoBtn, int deapth = 100, bool reverse = false, bool customizeContent = false, bool manuallyClose = false)
    {
        if (m_tipDialog == null)
        {
            // customizeContent and manuallyClose reach only the constructor, so the first
            // ShowTipDialog fixes them for this instance.
            m_tipDialog = new UITipDialog(m_cameraGO, TipDialogEvent, customizeContent, manuallyClose);
        }

        HideAllDialog();
        // Stored in the tip slot, leaving m_dialogEventCall to the other dialogs.
        m_tipDialogEventCall = dialogEventCall;
        m_tipDialog.SetContent(content, type);
        m_tipDialog.SetDeapth(deapth);
        m_tipDialog.ReverseBtn(reverse);
    }

    /// <summary>
    /// 隐藏文字对话框
    /// </summary>
    public void HideTextDialog()
    {
        if (m_textDialog == null)
        {
            return;
        }
        // Destroys and nulls the dialog, so the next ShowTextDialog constructs a fresh one and
        // applies its customizeContent again.
        m_textDialog.Destroy();
        m_textDialog = null;
    }

    /// <summary>
    /// 隐藏含有提示信息的文字界面提示对话框
    /// </summary>
    public void HideTipDialog()
    {
        if (m_tipDialog == null)
        {
            return;
        }
        // Only hides; the tip dialog and its construction settings are kept.
        m_tipDialog.HideUI();
    }

    /// <summary>
    /// 显示合成的对话框
    /// </summary>
    /// <param name="itemSId">合成需要的道具的sId</param>
    /// <param name="needItemCount">合成需要道具的数量</param>
    /// <param name="cardSId">需要武将的sId</param>
    /// <param name="centerBtnName">中间按钮的名字</param>
    /// <param name="dialogEventCall">合成对话框的回调函数</param>
    /// <param name="enterSubSys">道具不足，合成按钮的跳转子系统枚举</param>
    public void ShowEquipSynthesisDialog(ushort itemSId, int needItemCount, int cardSId, string centerBtnName, Action<DialogEventType, object> dialogEventCall, ESubSys enterSubSys, bool _isShowLable = true)
    {
        if (m_equipSynthesisDialog == null)
        {
            // _isShowLable is used only when the dialog is first created.
            m_equipSynthesisDialog = new EquipSynthesisDialog(m_cameraGO, DialogEvent, _isShowLable);
        }

        // Recorded like the item-path entry, so ShowBeforeOpenDialogDefault can reopen synthesis
        // when enterSubSys is entered.
        m_lastOpenSysDic[(int)EDialogType.EquipSynthesisDialog] = enterSubSys;

        HideAllDialog();
        m_dialogEventCall = dialogEventCall;
        m_equipSynthesisDialog.ShowDialog(itemSId, needItemCount, cardSId, centerBtnName);
    }

    /// <summary>
    /// Builds the before and after comparison for a star change; nothing is shown, and call is not
    /// invoked, when the card is not in the bag. The list always starts with three growth rows for
    /// fromStar and toStar. Attribute rows follow only where the toStar value is positive, and all
    /// are skipped if either lookup returns null. Example: with m_nHP 0 at toStar, no hp_max_ row
    /// is added even if fromStar had HP.
    /// </summary>
    public void ShowCardStarLevelUpDialog(int cardId, int fromStar, int toStar, int preAbility, Action call = null)
    {
        GameCard card = GameClient.game_client_.card_bag_.getGameCard(cardId);
        if (card != null)
        {
            // Both head data use the card's current official rank and level, so the two differ
            // only in star.
            NormalCardHeadData preInfo = PubMethod.GetNormalCardHeadData(card.card_data_, fromStar, card.game_card_.card_official_rank_, (int)card.game_card_.card_level_, false);
            NormalCardHeadData afterInfo = PubMethod.GetNormalCardHeadData(card.card_data_, toStar, card.game_card_.card_official_rank_, (int)card.game_card_.card_level_, false);

            float singleGro = 0;
            float strGro = 0;
            float intGro = 0;
            GameClient.game_client_.getCardPropsStarGrowth(cardId, toStar, ref singleGro, ref strGro, ref intGro);

            float preSingleGro = 0;
            float preStrGro = 0;
            float preIntGro = 0;
            GameClient.game_client_.getCardPropsStarGrowth(cardId, fromStar, ref preSingleGro, ref preStrGro, ref preIntGro);

            List<CardPropInfo> propList = new List<CardPropInfo>();
            propList.Add(new CardPropInfo(preSingleGro, singleGro, "统帅成长"));
            propList.Add(new CardPropInfo(preStrGro, strGro, "武力成长"));
            propList.Add(new CardPropInfo(preIntGro, intGro, "智力成长"));

            GameClient.SAttributeField preNormalAttr = GameClient.getCardAttrData(cardId, fromStar);
            GameClient.SAttributeField normalAttr = GameClient.getCardAttrData(cardId, toStar);

            if (normalAttr != null && preNormalAttr != null)
            {


                if (normalAttr.m_nCommand > 0)
                {
                    propList.Add(new CardPropInfo(preNormalAttr.m_nCommand, normalAttr.m_nCommand, "command_"));
                }
                if (normalAttr.m_nStrengh > 0)
                {
                    propList.Add(new CardPropInfo(preNormalAttr.m_nStrengh, normalAttr.m_nStrengh, "strengh_"));
                }
                if (normalAttr.m_nIntellect > 0)
                {
                    propList.Add(new CardPropInfo(preNormalAttr.m_nIntellect, normalAttr.m_nIntellect, "intellect_"));
                }
                if (normalAttr.m_nHP > 0)
                {
                    propList.Add(new CardPropInfo(preNormalAttr.m_nHP, normalAttr.m_nHP, "hp_max_"));
                }
                if (normalAttr.m_nPhy_attack > 0)
                {
                    // Damage-typed keys append the EDamageType number, giving separate physical
                    // and magic keys.
                    propList.Add(new CardPropInfo(preNormalAttr.m_nPhy_attack, normalAttr.m_nPhy_attack, "attack_" + (int)EDamageType.EDT_PHYSICAL));
                }
                if (normalAttr.m_nMag_attack > 0)
                {
                    propList.Add(new CardPropInfo(preNormalAttr.m_nMag_attack, normalAttr.m_nMag_attack, "attack_" + (int)EDamageType.EDT_MAGIC));
                }
                if (normalAttr.m_nPhy_defence > 0)
                {
                    propList.Add(new CardPropInfo(preNormalAttr.m_nPhy_defence, normalAttr.m_nPhy_defence, "defence_" + (int)EDamageType.EDT_PHYSICAL));
                }
                if (normalAttr.m_nMag_defence > 0)
                {
                    propList.Add(new CardPropInfo(preNormalAttr.m_nMag_defence, normalAttr.m_nMag_defence, "defence_" + (int)EDamageType.EDT_MAGIC));
                }
                if (normalAttr.m_nCrit > 0)
                {
                    propList.Add(new CardPropInfo(preNormalAttr.m_nCrit, normalAttr.m_nCrit, "critical_"));
                }
                if (normalAttr.m_nAnti_crit > 0)
                {
                    propList.Add(new CardPropInfo(preNormalAttr.m_nAnti_crit, normalAttr.m_nAnti_crit, "anti_critical_"));
                }
                if (normalAttr.m_nHit > 0)
                {
                    propList.Add(new CardPropInfo(preNormalAttr.m_nHit, normalAttr.m_nHit, "hit_"));
                }
                if (normalAttr.m_nDodge > 0)
                {
                    propList.Add(new CardPropInfo(preNormalAttr.m_nDodge, normalAttr.m_nDodge, "dodge_"));
                }
                if (normalAttr.m_nAnti_phy_defence > 0)
                {
                    propList.Add(new CardPropInfo(preNormalAttr.m_nAnti_phy_defence, normalAttr.m_nAnti_phy_defence, "anti_defence_" + (int)EDamageType.EDT_PHYSICAL));
                }
                if (normalAttr.m_nAnti_mag_defence > 0)
                {
                    propList.Add(new CardPropInfo(preNormalAttr.m_nAnti_mag_defence, normalAttr.m_nAnti_mag_defence, "anti_defence_" + (int)EDamageType.EDT_MAGIC));
                }
                if (normalAttr.m_nStat_hit > 0)
                {
                    propList.Add(new CardPropInfo(preNormalAttr.m_nStat_hit, normalAttr.m_nStat_hit, "state_hit_"));
                }
                if (normalAttr.m_nStat_dodge > 0)
                {
                    propList.Add(new CardPropInfo(preNormalAttr.m_nStat_dodge, normalAttr.m_nStat_dodge, "state_dodge_"));
                }
            }

            // Power after the change is read from the client now; the earlier value comes from the
            // caller as preAbility.
            int afterZhanli = GameClient.game_client_.getUnitZhanLi(cardId);
            if (m_cardStarLevelUpDialog == null)
            {
                m_cardStarLevelUpDialog = new CardStarLevelUpDialogUI(m_cameraGO);
            }
            m_cardStarLevelUpDialog.ShowDialogUI(preInfo, afterInfo, propList, preAbility, afterZhanli, call);
        }
    }

    public void HideCardStarLevelUpDialog()
    {
        if (m_cardStarLevelUpDialog != null)
        {
            m_cardStarLevelUpDialog.HideUI();
        }
    }

    public void ShowOfficialRankUpDialog(Action closeCall, bool newSkill,
        NormalCardHeadData preInfo, NormalCardHeadData afterInfo, RankUpAdditionData strengthData,
        RankUpAdditionData fightNumData, RankUpAdditionData rankUpData,
        string skillIcon = "", string skillName = "", string skillDes = "",
        string skillType = "", string strength = "", string fightNum = "")
    {
        // closeCall is bound only on creation. Later calls keep the first closeCall until
        // HideOfficialRankUpDialog destroys and nulls the dialog.
        if (m_officialRankUpDialog == null)
        {
            m_officialRankUpDialog = new OfficialRankUpDialogUI(m_cameraGO, closeCall);
        }

        // The dialog is shown from the icon-load callback, so it appears only when that callback
        // runs; the loaded object is cast to Material.
        PubMethod.GetSkillIcon(skillIcon, false, (UnityEngine.Object material) =>
        {
            m_officialRankUpDialog.ShowDialog(newSkill, preInfo, afterInfo, strengthData, fightNumData, rankUpData, (Material)material, skillName, skillDes, skillType, strength, fightNum);
        });

    }

    public void HideOfficialRankUpDialog()
    {
        // Hides, destroys and nulls, so the next show builds a new dialog bound to the new
        // closeCall.
        if (m_officialRankUpDialog != null)
        {
            m_officialRankUpDialog.HideUI();
            m_officialRankUpDialog.DestroyUI();
            m_officialRankUpDialog = null;
        }
    }

    public void ShowRewardRuneDialog(GameClient.RuneInst runeInst)
    {
        if (m_rewardRuneDialog == null)
        {
            m_rewardRuneDialog = new RewardRuneDialog(m_cameraGO);
        }

        // Every rune goes into the same dialog, and Show runs only when it is not already showing,
        // so runes rewarded in quick succession collect in one open dialog.
        m_rewardRuneDialog.AddRewardRune(runeInst);

        if (!m_rewardRuneDialog.IsShow)
        {
            m_rewardRuneDialog.Show();
        }
    }

    public void ShowBeforeOpenDialogDefault(ESubSys enterSubSys)
    {
        // Reopens every dialog whose recorded sub-system equals enterSubSys, and entries stay in
        // place after reopening. Example: ShowEquipSynthesisDialog with enterSubSys X stores X
        // under EquipSynthesisDialog. A later call here with X, before that dialog has reported an
        // event, reopens synthesis through its parameterless ShowDialog. The foreach converts the
        // int keys to EDialogType.
        foreach (EDialogType dialogType in m_lastOpenSysDic.Keys)
        {
            if (m_lastOpenSysDic[(int)dialogType] == enterSubSys)
            {
                OpenDialogBeforeShow(dialogType);
            }
        }
    }

    private void OpenDialogBeforeShow(EDialogType dialogType)
    {
        // Only the synthesis and item-path types are handled, each wrapper created if needed; any
        // other type does nothing. A synthesis dialog created here gets _isShowLable true.
        if (dialogType == EDialogType.EquipSynthesisDialog)
        {
            if (m_equipSynthesisDialog == null)
            {
                m_equipSynthesisDialog = new EquipSynthesisDialog(m_cameraGO, DialogEvent, true);
            }

            m_equipSynthesisDialog.ShowDialog();
        }
        else if (dialogType == EDialogType.ItemGetPathDialog)
        {
            if (m_itemGetPathDialog == null)
            {
                m_itemGetPathDialog = new ItemGetPathDialog(m_cameraGO, DialogEvent);
            }

            m_itemGetPathDialog.ShowDialog();
        }
    }

    public void RefreshDialog()
    {
        // Refreshes whichever of the item-path and synthesis dialogs exist; HandleMessage runs it
        // after the synthesis particle.
        if (m_itemGetPathDialog != null)
        {
            m_itemGetPathDialog.RefreshDialog();
        }

        if (m_equipSynthesisDialog != null)
        {
            m_equipSynthesisDialog.RefreshDialog();
        }
    }

    /// <summary>
    /// 所有通用对话框回调函数
    /// </summary>
    private void DialogEvent(EDialogType dialogType, DialogEventType eventType, object para)
    {
        // Every event from a pooled dialog first hides all of them. The reporting dialog's jump
        // entry is removed before the callback runs, so an entry that the callback records by
        // opening a new dialog survives. The stored callback stays set until the next Show
        // replaces it.
        HideAllDialog();
        m_lastOpenSysDic.Remove((int)dialogType);

        if (m_dialogEventCall != null)
        {
            m_dialogEventCall(eventType, para);
        }
    }

    /// <summary>
    /// 所有通用对话框回调函数
    /// </summary>
    private void TipDialogEvent(EDialogType dialogType, DialogEventType eventType, object para)
    {
        // Same steps as DialogEvent, but forwards to the tip callback; it too hides the other
        // pooled dialogs.
        HideAllDialog();
        m_lastOpenSysDic.Remove((int)dialogType);

        if (m_tipDialogEventCall != null)
        {
            m_tipDialogEventCall(eventType, para);
        }
    }
}
