/*
 * Shows a yes-or-no team invitation through a lazily built singleton that owns a
 * TeamInviteShowDialogUI. Show builds the UI from its prefab when none exists, stores the caller's
 * callback and fills three labels. Every button click reaches OnBtnClick, which destroys the
 * dialog object before passing true or false on. As a result, each Show after a click instantiates
 * a new prefab. ShowTeamPveInvite builds its texts from the team's scene title and then calls
 * Show.
 */
using UnityEngine;
using static GameClient;

/// <summary>
/// 组队邀请 展示 dialog
/// </summary>
public class TeamInviteShowDialog
{
    static TeamInviteShowDialog m_instance;

    TeamInviteShowDialogUI m_dialogUI;

    System.Action<bool> m_callBack;

    public static TeamInviteShowDialog GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new TeamInviteShowDialog();
        }

        return m_instance;
    }

    void Init()
    {
        if (m_dialogUI == null)
        {
            GameObject parentGO = EldaRaCore.GetIntance().GetUICameraGO();
            GameObject dialogGO = PubMethod.GetInstanceGObyPath("TeamInviteShowDialog/TeamInviteShowDialog", parentGO);
            m_dialogUI = new TeamInviteShowDialogUI(dialogGO, OnBtnClick);
        }
    }

    public void ShowTeamPveInvite(System.Action<bool> callBack)
    {
        string sceneTitle = string.Empty;
        // The title comes from the team's scene id. A missing scene is logged and, like an empty
        // title, falls back to a fixed default.
        SSceneData scene = game_client_.getSceneData(game_client_.team_info_.scene_id_);
        if (scene != null)
        {
            sceneTitle = scene.sceneTitle_;
        }
        else
        {
            EldaRaCore.LogError("Debug : 找不到SceneData  " + game_client_.team_info_.scene_id_);
        }
       
        if (string.IsNullOrEmpty(sceneTitle))
        {
            sceneTitle = "赤壁争霸";
        }

        string title = "开战确认";
        string content0 = string.Format("你的队长开启“{0}”活动，是否立即加入战斗？", sceneTitle);
        int lastNum = 0;
        string s = (lastNum < 1 ? "可正常领取奖励" : "只能获得积分奖励");
        string content1 = string.Format("本日已参与{0}次，{1}", 0, s);

        Show(title, content0, content1, callBack);
    }

    /// <summary>
    /// The callback is replaced on each call, so only the latest caller is answered.
    /// </summary>
    public void Show(string title, string content0, string content1, System.Action<bool> callBack)
    {
        Init();
        m_callBack = callBack;
        m_dialogUI.Show(title, content0, content1);
    }

    /// <summary>
    /// Hides and destroys the object, then drops the wrapper so the next Init rebuilds it. With no
    /// UI it does nothing.
    /// </summary>
    public void Destroy()
    {
        if (m_dialogUI != null)
        {
            m_dialogUI.Hide();
            m_dialogUI.Destroy();
            m_dialogUI = null;
        }
    }

    /// <summary>
    /// The dialog is torn down before the callback runs, so the callback can open a new one through
    /// Show.
    /// </summary>
    void OnBtnClick(bool isOk)
    {
        Destroy();

        if (m_callBack != null)
        {
            m_callBack(isOk);
        }
    }
}

/// <summary>
/// Binds one dialog instance. Close and cancel both report false and OK reports true, all through
/// the callback passed to the constructor.
/// </summary>
public class TeamInviteShowDialogUI
{
    GameObject m_dialogGO;

    UILabel m_title;
    UILabel m_content0;
    UILabel m_content1;

    System.Action<bool> m_callBack;
    public TeamInviteShowDialogUI(GameObject dialogGO, System.Action<bool> callBack)
    {
        m_dialogGO = dialogGO;
        m_callBack = callBack;

        m_title = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_Title");
        m_content0 = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_Content0");
        m_content1 = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_Content1");

        GameObject go = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Button_Close");
        TGCommonFunc.AddBtnMsg(go, OnCancelClick, UIButtonMsg.Trigger.OnClick, AudioType.SureBtn);

        go = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Button_Cancel");
        TGCommonFunc.AddBtnMsg(go, OnCancelClick, UIButtonMsg.Trigger.OnClick, AudioType.SureBtn);

        go = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Button_OK");
        TGCommonFunc.AddBtnMsg(go, OnOkClick, UIButtonMsg.Trigger.OnClick, AudioType.SureBtn);
    }


    public void Show(string title, string content0, string content1)
    {
        m_dialogGO.SetActive(true);

        m_title.text = title;
        m_content0.text = content0;
        m_content1.text = content1;
    }

    public void Hide()
    {
        m_dialogGO.SetActive(false);
    }

    /// <summary>
    /// GameObject.Destroy takes effect at the end of the frame. The wrapper should not be used
    /// after this call.
    /// </summary>
    public void Destroy()
    {
        GameObject.Destroy(m_dialogGO);
    }

    void OnCancelClick(GameObject go)
    {
        if (m_callBack != null)
        {
            m_callBack(false);
        }
    }

    void OnOkClick(GameObject go)
    {
        if (m_callBack != null)
        {
            m_callBack(true);
        }
    }
}
