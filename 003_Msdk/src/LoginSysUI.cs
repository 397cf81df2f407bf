/*
 * Builds the login screen from a prefab created against the UI camera, finds its panels and labels
 * by name, and turns button clicks into calls on the ILoginSysCallback given to the constructor. A
 * controller then drives the screen through the public Show, Set and Get methods. These cover the
 * inner test login, the platform login box, the enter-game box, the server selection box, a
 * bulletin board and a login queue notice. The server selection box is handed to
 * ServerSelectPanel, which gets the same callback. When construction finishes, only the inner test
 * panel is visible among the sub-panels, and the bulletin board and queue notice are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginSysUI
{
    /// <summary>
    /// Resource path of the screen prefab. The two constants below name the prefabs that
    /// ServerSelectPanel clones for range tabs and for server rows.
    /// </summary>
    private static string m_loginSysPrefabName = "LoginSys/LoginSys";

    private const string m_serverListBoxName = "LoginSys/ServerListBox";
    private const string m_serverRangeBoxName = "LoginSys/LeftSeverRangeBox";

    /// <summary>
    /// Root instance of the prefab. Every panel field below is found under it, and HideUI and
    /// DestroySystem act on it.
    /// </summary>
    private GameObject m_loginSys;

	/// <summary>
    /// 内网测试登陆面板。
    /// </summary>
    private GameObject m_innerPanel;
    private UIInput m_accountInput;
    private UIInput m_passwordInput;
    private UIToggle m_connectTollge;
    private UILabel m_vertion;

    /// <summary>
    /// 平台登陆面板。
    /// </summary>
    private GameObject m_platformPanel;
	
	/// <summary>
    /// 进入游戏面板。
    /// </summary>
    private GameObject m_enterGamePanel;
    private UILabel m_platformNameLabel;
    private UILabel m_serverNo;
    private UILabel m_serverName;
    private UILabel m_serverState;
	/// <summary>
    /// 服务器选择面板。
    /// </summary>
    private ServerSelectPanel m_serverSelectPanel;
	
    private GameObject m_bulletinBoard;
    private UILabel m_bulletinBoardContent;
    private UILabel m_bulletinBoardTitle;

    /// <summary>
    /// Root of the queue notice. Its Bg_Collider child reports a cancel click and its Label_Content
    /// child shows the count.
    /// </summary>
    private GameObject m_cancelQueueLabel;
    private UILabel m_desCountLabel;

    /// <summary>
    /// Set at the end of the constructor. The private click handlers read it when a click arrives,
    /// while the lambdas in the constructor use the constructor argument directly.
    /// </summary>
    private ILoginSysCallback m_callBack;

    /// <summary>
    /// 登录系统回调。
    /// </summary>
    /// <param name="callBack"></param>
    public LoginSysUI(ILoginSysCallback callBack)
    {
        GameResourceMgr resMgr = EldaRaCore.GetIntance().GetResourceMgr();
        GameObject cameraGO = EldaRaCore.GetIntance().GetUICameraGO();

        // The screen prefab is instantiated against the UI camera object. The two box prefabs are
        // only loaded here; ServerSelectPanel clones them later.
        GameObject loginSysPrefab = resMgr.GetResourceByPath<GameObject>(m_loginSysPrefabName);
        m_loginSys = TGCommonFunc.InstantiatePrefab(loginSysPrefab, cameraGO);

        GameObject rangePrefab = resMgr.GetResourceByPath<GameObject>(m_serverRangeBoxName);
        GameObject serverListPrefab = resMgr.GetResourceByPath<GameObject>(m_serverListBoxName);

        m_innerPanel = TGCommonFunc.GetGameObjectByName(m_loginSys, "Panel_InnerTest");

        // The inner panel's back button uses the same OnLogOut handler as the enter-game box's
        // logout button.
        GameObject backBtn = TGCommonFunc.GetGameObjectByName(m_innerPanel, "Sprite_InnerBackBtn");
        TGCommonFunc.AddBtnMsg(backBtn, OnLogOut, UIButtonMsg.Trigger.OnClick);
        m_accountInput = TGCommonFunc.GetComponentByName<UIInput>(m_innerPanel, "Input_Account");
        m_passwordInput = TGCommonFunc.GetComponentByName<UIInput>(m_innerPanel, "Input_Password");

        GameObject innerLogin = TGCommonFunc.GetGameObjectByName(m_innerPanel, "Btn_EnterGame");
        GameObject connectGO = TGCommonFunc.GetGameObjectByName(m_innerPanel, "ToggleBtn");
        m_connectTollge = connectGO.GetComponent<UIToggle>();
        TGCommonFunc.AddBtnMsg(innerLogin, OnLoginInnerTest, UIButtonMsg.Trigger.OnClick);
        // The toggle's UIToggle is cached before its object is deactivated. Players cannot change
        // it, yet GetConnectType still reads its value.
        connectGO.SetActive(false);
        m_vertion = TGCommonFunc.GetComponentByName<UILabel>(m_loginSys, "Label_Version");

        m_platformPanel = TGCommonFunc.GetGameObjectByName(m_loginSys, "PlatformLoginBox");
        // The platform box's UIGrid is kept so its buttons can be laid out again once the visitor
        // button's visibility is decided.
        m_btnGrid = m_platformPanel.GetComponent<UIGrid>();
		Btn_Rule = TGCommonFunc.GetGameObjectByName(m_loginSys, "Btn_Rule");
        m_copyRight = TGCommonFunc.GetComponentByName<UILabel>(m_loginSys, "Label_copyright");
		
        if (Btn_Rule != null)
        {
		    Btn_Rule.SetActive(false);
			m_copyRight.text = "示範網絡股份有限公司@ EXAMPLE MEDIA Co., Ltd.  All Rights Reserved";
		    TGCommonFunc.AddBtnMsg(Btn_Rule, delegate { }, UIButtonMsg.Trigger.OnClick);
        }

		var isIPhone = Application.platform == RuntimePlatform.IPhonePlayer;
        GameObject btn = TGCommonFunc.GetGameObjectByName(m_platformPanel, "LoginQQ");
        TGCommonFunc.AddBtnMsg(btn, OnLoginQQ, UIButtonMsg.Trigger.OnClick);
        btn = TGCommonFunc.GetGameObjectByName(m_platformPanel, "LoginWX");
        TGCommonFunc.AddBtnMsg(btn, OnLoginWX, UIButtonMsg.Trigger.OnClick);
        btn = TGCommonFunc.GetGameObjectByName(m_platformPanel, "LoginVisitor");
		// The visitor login button is active only when running as an iPhone player. On other
		// platforms it is still wired but stays inactive.
		btn.SetActive(isIPhone);
        TGCommonFunc.AddBtnMsg(btn, OnLoginVisitor, UIButtonMsg.Trigger.OnClick);

        m_enterGamePanel = TGCommonFunc.GetGameObjectByName(m_loginSys, "EnterGameBox");
        m_serverNo = TGCommonFunc.GetComponentByName<UILabel>(m_enterGamePanel, "Label_SeverNo");
        m_serverName = TGCommonFunc.GetComponentByName<UILabel>(m_enterGamePanel, "Label_SeverName");
        m_serverState = TGCommonFunc.GetComponentByName<UILabel>(m_enterGamePanel, "Label_SeverState");
        m_platformNameLabel = TGCommonFunc.GetComponentByName<UILabel>(m_enterGamePanel, "Label_PlatformUserName");

        GameObject enterGameBtn = TGCommonFunc.GetGameObjectByName(m_enterGamePanel, "Btn_EnterGame");
        TGCommonFunc.AddBtnMsg(enterGameBtn, OnEnterGame, UIButtonMsg.Trigger.OnClick);
        GameObject logoutBtn = TGCommonFunc.GetGameObjectByName(m_enterGamePanel, "Btn_LogOut");
        TGCommonFunc.AddBtnMsg(logoutBtn, OnLogOut, UIButtonMsg.Trigger.OnClick);
        GameObject selectServerBtn = TGCommonFunc.GetGameObjectByName(m_enterGamePanel, "Btn_SelectServer");
        TGCommonFunc.AddBtnMsg(selectServerBtn, OnSelectServer, UIButtonMsg.Trigger.OnClick);

        // ServerSelectPanel receives the constructor's callback and the two prefabs loaded above,
        // and wires its own buttons.
        m_serverSelectPanel = new ServerSelectPanel(TGCommonFunc.GetGameObjectByName(m_loginSys, "ServerSelectBox"),
            rangePrefab, serverListPrefab, callBack);

        m_bulletinBoard = TGCommonFunc.GetGameObjectByName(m_loginSys, "Panel_BulletinBoard");
        m_bulletinBoardContent = TGCommonFunc.GetComponentByName<UILabel>(m_bulletinBoard, "Label_Content");
        // Clicking the bulletin text itself, not only a button, reports OnClickBullet.
        TGCommonFunc.AddBtnMsg(m_bulletinBoardContent.gameObject, (go) => { callBack.OnClickBullet(); }, UIButtonMsg.Trigger.OnClick);
        m_bulletinBoardTitle = TGCommonFunc.GetComponentByName<UILabel>(m_bulletinBoard, "Label_Title");
        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_bulletinBoard, "Btn_OK");
        TGCommonFunc.AddBtnMsg(closeBtn, OnCloseBulletinBoard, UIButtonMsg.Trigger.OnClick);

        m_cancelQueueLabel = TGCommonFunc.GetGameObjectByName(m_loginSys, "CancelQueue");
        m_desCountLabel = TGCommonFunc.GetComponentByName<UILabel>(m_cancelQueueLabel, "Label_Content");
        GameObject cancelQueueBtn = TGCommonFunc.GetGameObjectByName(m_cancelQueueLabel, "Bg_Collider");
        TGCommonFunc.AddBtnMsg(cancelQueueBtn, (btnGo) => { callBack.OnClickCancelQueue(); }, UIButtonMsg.Trigger.OnClick);
        // The queue notice starts hidden, and ShwoQueueCount shows it later.
        ShowQueueGo(false);

        // HideSubPanel turns off all four sub-panels, including the inner one. The inner panel is
        // then turned back on, so the screen opens on the inner test login.
        HideSubPanel();
        ShowInnerPanel(true);

        HideBulletinBoard();

        m_callBack = callBack;

        // Asks the platform grid to lay out its buttons again on its next update, after the
        // visitor button may have been hidden.
        m_btnGrid.repositionNow = true;
        GameObject right = TGCommonFunc.GetGameObjectByName(m_loginSys, "Btn_RightBottomCorner");
        TGCommonFunc.AddBtnMsg(right, (btnGo) => { callBack.OnClickRightBottomCorner(); }, UIButtonMsg.Trigger.OnClick, AudioType.None);
    }

    /// <summary>
    /// Activates the board and then fills it. HideBulletinBoard only deactivates it, so the old
    /// text stays until the next call.
    /// </summary>
    public void ShowBulletinBoard(string content, string title)
    {
        m_bulletinBoard.SetActive(true);
        m_bulletinBoardContent.text = content;
        m_bulletinBoardTitle.text = title;
    }

    public void HideBulletinBoard()
    {
        m_bulletinBoard.SetActive(false);
    }

    //预置账号
    public void PrefAccountInfo(string userName, string password)
    {
        m_accountInput.value = userName;
        m_passwordInput.value = password;
    }

    /// <summary>
    /// 外网连接：true，内网连接：false。
    /// </summary>
    /// <returns></returns>
    public bool GetConnectType()
    {
        return m_connectTollge.value;
    }

    /// <summary>
    /// 内网测试面板。
    /// </summary>
    /// <param name="show"></param>
    public void ShowInnerPanel(bool show)
    {
        m_innerPanel.SetActive(show);
    }

    public string GetUserName()
    {
        return m_accountInput.value;
    }

    public string GetPassword()
    {
        return m_passwordInput.value;
    }

    public void ShowPlatformPanel(bool show)
    {
        m_platformPanel.SetActive(show);
        if (Btn_Rule != null)
        {
            Btn_Rule.SetActive(!show);
		    Btn_Rule.SetActive(false);
        }
    }

    public void ShowEnterGame(bool show)
    {
        m_enterGamePanel.SetActive(show);
    }

    /// <summary>
    /// Reports the panel's own active flag, so it can be true while HideUI has hidden the whole
    /// screen.
    /// </summary>
    public bool EnterGamePanelActive()
    {
        return m_enterGamePanel.activeSelf;
    }

    /// <summary>
    /// With show false, the labels are refreshed without changing the panel's visibility. All three
    /// labels take the same ShowColor, and boxData must not be null.
    /// </summary>
    public void SetEnterGameData(ServerBoxData boxData, bool show = true)
    {
        if (show)
            ShowEnterGame(true);
        m_serverNo.text = boxData.ServerNo;
        m_serverNo.color = boxData.ShowColor;
        m_serverName.text = boxData.ServerName;
        m_serverName.color = boxData.ShowColor;
        m_serverState.text = boxData.ServerState;
        m_serverState.color = boxData.ShowColor;
    }

    /// <summary>
    /// Server selection state lives in ServerSelectPanel, and these methods only forward to it.
    /// </summary>
    public void ShowServerSelect(bool show)
    {
        m_serverSelectPanel.Show(show);
    }

    public bool ServerSelectPanelIsActive()
    {
        return m_serverSelectPanel.Active();
    }

    public void ShowServerRangeList(List<ServerRangeBoxData> rangeDataList)
    {
        m_serverSelectPanel.ShowServerRangeList(rangeDataList);
    }

    public void SetSpecialRange(int serverId, ServerRangeBoxData boxData)
    {
        m_serverSelectPanel.SetSpecialRange(serverId, boxData);
    }

    public void SerRecommnedRange(ServerRangeBoxData boxData)
    {
        m_serverSelectPanel.SerRecommnedRange(boxData);
    }

    public void ShowServerList(List<ServerListData> serverListData)
    {
        m_serverSelectPanel.ShowServerList(serverListData);
    }

    public void SetPlatformUserInfo(string platformUserName)
    {
        m_platformNameLabel.text = platformUserName;
    }

    /// <summary>
    /// Hides the four sub-panels but leaves the bulletin board and the queue notice as they are.
    /// </summary>
    public void HideSubPanel()
    {
        ShowPlatformPanel(false);
        ShowEnterGame(false);
        ShowServerSelect(false);
        ShowInnerPanel(false);
    }

    /// <summary>
    /// Destroying the root takes every child panel with it, including the server selection box.
    /// </summary>
    public void DestroySystem()
    {
        GameObject.Destroy(m_loginSys);
        m_loginSys = null;
    }

    /// <summary>
    /// Each private handler ignores the clicked object and forwards to the matching m_callBack
    /// method.
    /// </summary>
    void OnLoginInnerTest(GameObject go)
    {
        m_callBack.OnLoginInnerTest();
    }

    void OnLoginQQ(GameObject go)
    {
        m_callBack.OnLoginQQ();
    }

    void OnLoginWX(GameObject go)
    {
        m_callBack.OnLoginWX();
    }

    void OnLoginVisitor(GameObject go)
    {
        m_callBack.OnLoginVisitor();
    }

    void OnEnterGame(GameObject go)
    {
        m_callBack.OnEnterGame();
    }

    void OnLogOut(GameObject go)
    {
        m_callBack.OnLogOut();
    }

    void OnSelectServer(GameObject go)
    {
        m_callBack.OnSelectServer();
    }

    void OnCloseBulletinBoard(GameObject go)
    {
        m_callBack.CloseBulletinBoard();
    }

    public void SetVersion(string version)
    {
        m_vertion.text = version;
    }
    /// <summary>
    /// 退出主菜单界面
    /// </summary>
    public void HideUI()
    {
        // Deactivates only the root. Child panels keep their own active flags, so reactivating the
        // root would bring them back as they were.
        m_loginSys.SetActive(false);
    }

    /// <summary>
    /// Only counts of three or more show the notice. For example, count 5 shows it with 5 in the
    /// text, while count 2 leaves the notice as it was, neither showing nor hiding it.
    /// </summary>
    public void ShwoQueueCount(int count)
    {
        if (count >= 3)
        {
            ShowQueueGo(true);
            // The text uses NGUI colour tags, and each [-] closes the colour opened before it.
            string txt = string.Format("[85d8ff]前方有[-][ffff00] {0} [-][85d8ff]名玩家正在登录，请稍候...[-]", count);
            // Unity's object-to-bool check also treats a destroyed label as false.
            if (m_desCountLabel)
            {
                m_desCountLabel.text = txt;
            }
        }          
    }
    public void ShowQueueGo(bool show)
    {
        // Skips SetActive when the notice object is missing or already in the wanted state.
        if (m_cancelQueueLabel != null && m_cancelQueueLabel.activeSelf != show)
        {
            m_cancelQueueLabel.SetActive(show);
        }
    }

    /// <summary>
    /// Grid on the platform login box, set in the constructor and repositioned at its end.
    /// </summary>
    private UIGrid m_btnGrid;

    #region 上部按钮
    private GameObject Btn_Rule;

    private UILabel m_copyRight;

    #endregion
}
