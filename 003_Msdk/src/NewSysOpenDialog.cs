/*
 * Decides when a newly unlocked game system should be announced and drives the announcement popup.
 * CheckLevelNeedShow and CheckFieldNeedShow scan every limit-system entry from game_client_. Each
 * match goes through Operate, which picks entries for display and gathers entries with an open
 * effect into m_openInfoList, and the pick then goes to CheckShow. The popup is built lazily by
 * InitDialog and destroyed by BtnCall before the stored callback runs.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

public class CheckFieldOpenInfo
{
    public int SceneId;
    public int NodeId;
}

public class NewSysOpenDialog
{
    private const string m_sysDialogPath = "PublicDialog/NewSysOpenDialog";

    private GameObject m_parent;

    private GameObject m_sysGO;
    private NewSysOpenDialogUI m_sysUI;

    private Action<bool> m_openNewSysOkCall;
    /// <summary>
    /// Holds entries whose open_effect_type_ is nonzero, gathered across checks until
    /// GetRemoveOpenInfo or RelogInit replaces the list.
    /// </summary>
    private List<SLimitSystemData> m_openInfoList = new List<SLimitSystemData>();

    private static NewSysOpenDialog m_dialogInstance;

    private EShopType m_lobbyBtnShopType;

    public NewSysOpenDialog()
    {
        m_parent = EldaRaCore.GetIntance().GetUICameraGO();
        RelogInit();
    }

    public static NewSysOpenDialog GetInstance()
    {
        if (m_dialogInstance == null)
        {
            m_dialogInstance = new NewSysOpenDialog();
        }

        return m_dialogInstance;
    }

    /// <summary>
    /// 重登登陆的初始化操作归类处
    /// </summary>
    public void RelogInit()
    {
        m_openInfoList = new List<SLimitSystemData>();
    }

    private void InitDialog()
    {
        // The popup is built only while m_sysGO is null, so at most one exists. It starts hidden
        // until CheckShow calls Show, and UnInitiate clears m_sysGO so the next check rebuilds it.
        if (m_sysGO == null)
        {
            m_sysGO = PubMethod.GetInstanceGObyPath(m_sysDialogPath, m_parent);
            m_sysUI = new NewSysOpenDialogUI(m_sysGO, BtnCall);
            m_sysGO.SetActive(false);
        }
    }

    /// <summary>
    /// 检测协议升级是否有开启系统
    /// </summary>
    /// <param name="oldLevel"></param>
    /// <param name="nowlevel"></param>
    public bool CheckLevelNeedShow(int oldLevel, int nowlevel, Action<bool> openNewSysGO)
    {
        // The callback is stored even when nothing is found, and it runs only later from BtnCall
        // when the popup button is pressed.
        m_openNewSysOkCall = openNewSysGO;
        SLimitSystemData openInfo = null;
        List<SLimitSystemData> levelShowSys = game_client_.getAllLimitSystemData();
        int dayCount = ClientImport.getServerOpenDays(game_client_.local_client_id_);
        for (int i = 0; i < levelShowSys.Count; i++)
        {
            // An entry qualifies when its level gate lies in the span just crossed and the server
            // has been open long enough; going from level 9 to 11 matches limits 10 and 11 but not
            // 9.
            if (levelShowSys[i].limit_level_ > oldLevel && levelShowSys[i].limit_level_ <= nowlevel
                && levelShowSys[i].limit_open_server_days_ <= dayCount)
            {
                // A field id of zero means there is no field requirement; any other id needs that
                // field node to be passed already.
                if ((levelShowSys[i].limit_field_sid_ == 0 || game_client_.isPassTheFieldNode(levelShowSys[i].limit_field_sid_)))
                {
                    if (PubMethod.CheckSysOpen((ELimitSystemType)levelShowSys[i].guid_, true))
                    {
                        openInfo = Operate(levelShowSys[i]);
                    }

                    // The loop stops at the first entry Operate returns for display, so effect
                    // entries after it are not gathered in this call, while those before it
                    // already are.
                    if (openInfo != null)
                    {
                        break;
                    }
                }
            }
        }

        CheckShow(openInfo);

        // The result is true whenever an entry was picked, even if CheckShow shows nothing because
        // the name is empty or show_type_ is above 1.
        return openInfo != null;
    }

    /// <summary>
    /// 检测当前任务点是否有开放系统
    /// </summary>
    public bool CheckFieldNeedShow(CheckFieldOpenInfo checkInfo, Action<bool> openNewSysGO)
    {
        m_openNewSysOkCall = openNewSysGO;
        SLimitSystemData openInfo = null;
        List<SLimitSystemData> fieldShowSys = game_client_.getAllLimitSystemData();
        int field_id = game_client_.getFieldSidBySceneNode(checkInfo.SceneId, checkInfo.NodeId);
        // A field id of zero or below means the scene node has no field, so nothing is picked and
        // no popup appears.
        if (field_id > 0)
        {
            for (int i = 0; i < fieldShowSys.Count; i++)
            {
                if (fieldShowSys[i].limit_field_sid_ == field_id
                    && fieldShowSys[i].limit_level_ <= game_client_.player_.player_level_)
                {
                    if (PubMethod.CheckSysOpen((ELimitSystemType)fieldShowSys[i].guid_, true))
                    {
                        // There is no break here, so every match goes through Operate. The ??
                        // operator keeps the last displayable match, so if two matches are
                        // displayable, the later one in the list is shown.
                        openInfo = Operate(fieldShowSys[i]) ?? openInfo;
                    }
                }
            }
        }

        CheckShow(openInfo);
        return openInfo != null;

    }

    /// <summary>
    /// 获得收集起来需要做开启特效动态屏蔽的list
    /// </summary>
    /// <returns></returns>
    public List<SLimitSystemData> GetRemoveOpenInfo()
    {
        // Returns the live list and swaps in a fresh one only when it has items; an empty list is
        // returned as the same instance and stays in use.
        List<SLimitSystemData> infolsit = m_openInfoList;
        if (m_openInfoList.Count > 0)
        {
            m_openInfoList = new List<SLimitSystemData>();
        }
        return infolsit;
    }

    private SLimitSystemData Operate(SLimitSystemData openInfo)
    {
        SLimitSystemData canShowInfo = null;
        //当前界面可显示开启信息
        if (openInfo.show_type_ != 2)
        {
            canShowInfo = openInfo;
        }

        //开启特效
        if (openInfo.open_effect_type_ != 0)
        {
            m_openInfoList.Add(openInfo);
        }
        return canShowInfo;
    }

    /// <summary>
    /// 检查大厅商城活动入口开放
    /// </summary>
    /// <returns></returns>
    public bool CheckLobbyShopDialog(Action<bool> closeCall)
    {
        bool canShow = false;

        EShopType canshowType = EShopType.EST_None;
        canShow = EldaRaCore.GetIntance().getTimeLimitShopAppear(ref canshowType);

        if (canShow)
        {
            // The type is kept so GetLobbyButtonShowType can report it later;
            // ResetLobbyBtnShopType sets it back to EST_None.
            m_lobbyBtnShopType = canshowType;
            
            // Only the main and fashion shop types open ShopOpenDialog; any other type still
            // returns true without a dialog.
            if (canshowType == EShopType.EST_Main        )
            {
                ShopOpenDialog.GetInstance().ShowDialog(closeCall, GetShopOpenInfoByType(EShopType.EST_Main));
            }
            else if (canshowType == EShopType.EST_Fashion)
            {
                ShopOpenDialog.GetInstance().ShowDialog(closeCall, GetShopOpenInfoByType(EShopType.EST_Fashion));
            }
        }
        return canShow;
    }

    /// <summary>
    /// 打开商城界面后的回调设置按钮可点了
    /// </summary>
    /// <returns></returns>
    public EShopType GetLobbyButtonShowType()
    {
        return m_lobbyBtnShopType;
    }
    public void ResetLobbyBtnShopType()
    {
        m_lobbyBtnShopType = EShopType.EST_None;
    }

    public static SLimitSystemData GetShopOpenInfoByType(EShopType type)
    {
        SLimitSystemData data = null;
        if (type == EShopType.EST_Main)
        {
            data = game_client_.getLimitSystemData((int)ELimitSystemType.ELST_MainActivityBtn);
        }
        else if (type == EShopType.EST_Fashion)
        {
            data = game_client_.getLimitSystemData((int)ELimitSystemType.ELST_FashionShopActivityBtn);
        }
        return data;
    }

    public static List<SLimitSystemData> GetSysOpenInfoByColliderName(string npcName)
    {
        List<SLimitSystemData> openInfoList = new List<SLimitSystemData>();
        List<SLimitSystemData> allSysInfo = game_client_.getAllLimitSystemData();

        for (int i = 0; i < allSysInfo.Count; ++i)
        {
            // String.Equals on a string is an ordinal, case-sensitive comparison with each entry's
            // npc_name_.
            if (allSysInfo[i].npc_name_.Equals(npcName))
            {
                openInfoList.Add(allSysInfo[i]);
            }
        }

        return openInfoList;
    }

    private void CheckShow(SLimitSystemData openInfo)
    {
        //先加开启系统对话框检测
        if (openInfo != null && !string.IsNullOrEmpty(openInfo.system_name_) && openInfo.show_type_ <= 1)
        {
            //先关闭奖励宝箱对话框
            RewardBoxDialogUIMgr.GetInstance().HideUI();

            InitDialog();
            m_sysUI.Show(openInfo.system_name_, openInfo.show_type_);
        }
    }

    /// <summary>
    /// 检测系统开没开放，未开放时返回系统信息，已开放时返回null
    /// </summary>
    /// <param name="limitType"></param>
    /// <returns></returns>
    public SLimitSystemData CheckOpen(ELimitSystemType limitType)
    {
        SLimitSystemData openInfo = GetSysInfo(limitType);
        if (openInfo != null)
        {
            openInfo = CheckOpenOpr(openInfo);
        }
        return openInfo;
    }

    public SLimitSystemData GetSysInfo(ELimitSystemType limitType)
    {
        SLimitSystemData openInfo = game_client_.getLimitSystemData((int)limitType);
        return openInfo;
    }

    /// <summary>
    /// Returns the entry when any gate is still closed and null when all are open. The main player
    /// system is checked with PlayerPredefine.IsPlayerSysOpen. Other systems are locked by a level
    /// above the player's, such as limit 20 against level 15, or by an unpassed field. The
    /// server-day gate applies to both kinds. With no player loaded the result is null, so the
    /// system reads as open.
    /// </summary>
    private SLimitSystemData CheckOpenOpr(SLimitSystemData openInfo)
    {
        SLimitSystemData canShowInfo = null;
        if (openInfo != null && game_client_.player_ != null)
        {
            if (openInfo.guid_ == (int)ELimitSystemType.ELST_MainPlayer)
            {
                //主角需要特殊处理
                if (!PlayerPredefine.IsPlayerSysOpen())
                {
                    canShowInfo = openInfo;
                }
            }
            else
            {
                if (openInfo.limit_level_ > game_client_.player_.player_level_)
                {
                    canShowInfo = openInfo;
                }

                if (openInfo.limit_field_sid_ > 0 && !game_client_.isPassTheFieldNode(openInfo.limit_field_sid_))
			    {
                    canShowInfo = openInfo;
                }
            }

            int dayCount = ClientImport.getServerOpenDays(game_client_.local_client_id_);
            if (openInfo.limit_open_server_days_ > dayCount)
            {
                canShowInfo = openInfo;
            }
        }

        return canShowInfo;
    }


    private void UnInitiate()
    {
        // DestroyImmediate removes the popup at once, and clearing both references makes
        // InitDialog build a new one next time.
        GameObject.DestroyImmediate(m_sysGO);
        m_sysGO = null;
        m_sysUI = null;

    }

    private void BtnCall(bool isGo)
    {
        // The popup is destroyed before the callback, so a callback that starts another check gets
        // a newly built popup.
        UnInitiate();
        if (m_openNewSysOkCall != null)
        {
            m_openNewSysOkCall(isGo);
        }
    }
}
