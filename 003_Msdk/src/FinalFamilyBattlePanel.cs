/*
 * Drives the final family battle view. The constructor looks up child objects by name, wraps them
 * in info, against and result helper boxes, and registers click handlers. It starts with the
 * notice button, sign box and champion group hidden. Callers then use setters that pick the left
 * or right against panel by a bool flag, plus Show and Destroy for the root. Destroy nulls
 * m_gameObject, so Show must not be called after it.
 */
using CSProto;
using UnityEngine;

public class FinalFamilyBattlePanel
{
    private GameObject m_gameObject;

    /// <summary>
    /// 中间的标题
    /// </summary>
    private UISprite m_centerTitle;

    /// <summary>
    /// 报名界面Group
    /// </summary>
    private GameObject m_signBox;

    /// <summary>
    /// 报名按钮
    /// </summary>
    private SignBtnBox m_signBtnBox;

    /// <summary>
    /// 点击打开规则按钮
    /// </summary>
    private GameObject m_noticeBtn;

    /// <summary>
    /// 左侧家族信息
    /// </summary>
    private FinalFamilyInfoBox m_left;

    /// <summary>
    /// 右侧家族信息
    /// </summary>
    private FinalFamilyInfoBox m_right;

    /// <summary>
    /// 点击进入对阵列表按钮
    /// </summary>
    private GameObject m_mainBtn;

    /// <summary>
    /// 对阵Group
    /// </summary>
    private GameObject m_againstBoxGO;

    /// <summary>
    /// 左栏对阵面板
    /// </summary>
    private FinalFamilyAgainstPanel m_leftAgainstPanel;

    /// <summary>
    /// 右栏对阵面板
    /// </summary>
    private FinalFamilyAgainstPanel m_rightAgainstPanel;

    /// <summary>
    /// 决赛Group
    /// </summary>
    private GameObject m_championBattleGO;

    /// <summary>
    /// 决赛Group中的家族信息面板
    /// </summary>
    private FinalFamilyInfoBox m_championInfoBox;

    /// <summary>
    /// 决赛Group中的战报
    /// </summary>
    private FinalResultBox m_championResultBox;

    /// <summary>
    /// 查看决赛战报按钮
    /// </summary>
    private GameObject m_watchChampionBtn;

    /// <summary>
    /// 构造函数
    /// </summary>
    public FinalFamilyBattlePanel(GameObject gameObject)
    {
        m_gameObject = gameObject;
        // The sign, notice, info and main buttons are all looked up beneath m_signBox, so it must
        // be found first.
        m_signBox = TGCommonFunc.GetGameObjectByName(m_gameObject, "SignBox");
        // 报名按钮
        GameObject signBtn = TGCommonFunc.GetGameObjectByName(m_signBox, "Btn_Sign");
        m_signBtnBox = new SignBtnBox(signBtn);
        TGCommonFunc.AddBtnMsg(signBtn, OnSignClick, UIButtonMsg.Trigger.OnClick, AudioType.SND_Palyer_In);
        // 规则按钮
        m_noticeBtn = TGCommonFunc.GetGameObjectByName(m_signBox, "Btn_Notice");
        TGCommonFunc.AddBtnMsg(m_noticeBtn, OnNoticeClick, UIButtonMsg.Trigger.OnClick, AudioType.SND_Palyer_In);
        // 左右家族信息
        GameObject leftGameObject = TGCommonFunc.GetGameObjectByName(m_signBox, "FinalFamilyInfoBox0");
        m_left = new FinalFamilyInfoBox(leftGameObject);
        GameObject rightGameObject = TGCommonFunc.GetGameObjectByName(m_signBox, "FinalFamilyInfoBox1");
        m_right = new FinalFamilyInfoBox(rightGameObject);

        GameObject mainBtn = TGCommonFunc.GetGameObjectByName(m_signBox, "Btn_Main");
        TGCommonFunc.AddBtnMsg(mainBtn, OnMainBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.SND_Palyer_In);

        // These calls use m_noticeBtn and m_signBox, so they must come after the lookups above.
        SetNoticeActive(false);
        SetSignBoxActive(false);

        // m_againstBoxGO is found by the name ChampionBattleBox under the root, and
        // m_championBattleGO by that same name under m_againstBoxGO. Renaming either object in the
        // prefab changes which one each lookup returns.
        m_againstBoxGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "ChampionBattleBox");
        m_centerTitle = TGCommonFunc.GetComponentByName<UISprite>(m_againstBoxGO, "Sprite_CenterTitle");
        // 左右对阵界面
        GameObject leftAgainstBox = TGCommonFunc.GetGameObjectByName(m_againstBoxGO, "FinalBattleBox0");
        m_leftAgainstPanel = new FinalFamilyAgainstPanel(leftAgainstBox);
        GameObject rightAgainstBox = TGCommonFunc.GetGameObjectByName(m_againstBoxGO, "FinalBattleBox1");
        m_rightAgainstPanel = new FinalFamilyAgainstPanel(rightAgainstBox);
        // 决赛Group
        m_championBattleGO = TGCommonFunc.GetGameObjectByName(m_againstBoxGO, "ChampionBattleBox");
        // 决赛双方家族信息
        GameObject infoBoxGO = TGCommonFunc.GetGameObjectByName(m_championBattleGO, "ChampionFamilyInfoBox");
        m_championInfoBox = new FinalFamilyInfoBox(infoBoxGO);
        GameObject resultBoxGO = TGCommonFunc.GetGameObjectByName(m_championBattleGO, "ResultBox");
        m_championResultBox = new FinalResultBox(resultBoxGO);

        // Runs only after m_championBattleGO and m_championInfoBox are assigned. The champion
        // group starts hidden, and its info box starts with no family shown.
        ShowChampionBox(false);
        m_championInfoBox.HideFamilyInfo();

        // 查看决赛战报按钮
        m_watchChampionBtn = TGCommonFunc.GetGameObjectByName(m_championBattleGO, "Btn_WatchBattle");
        TGCommonFunc.AddBtnMsg(m_watchChampionBtn, OnWatchChampionBattle, UIButtonMsg.Trigger.OnClick, AudioType.SND_Palyer_In);
    }

    /// <summary>
    /// 设置报名面板active
    /// </summary>
    public void SetSignBoxActive(bool active)
    {
        m_signBox.SetActive(active);
    }

    /// <summary>
    /// 设置未报名左右侧的查看界面
    /// </summary>
    public void SetSignFamilyData(FamilyNameData left, FamilyNameData right)
    {
        // Activates each box before filling it. ShowFamilyInfo reads FamilyName and Count from its
        // argument, so neither left nor right may be null.
        m_left.ShowBox(true);
        m_left.ShowFamilyInfo(left);
        m_right.ShowBox(true);
        m_right.ShowFamilyInfo(right);
    }

    // 设置规则按钮显示
    public void SetNoticeActive(bool active)
    {
        m_noticeBtn.SetActive(active);
    }

    /// <summary>
    /// 设置对阵面板active
    /// </summary>
    public void SetAgainstBoxActive(bool active)
    {
        m_againstBoxGO.SetActive(active);
    }

    /// <summary>
    /// 设置初始下方Box
    /// </summary>
    public void SetAgainstInitData(bool isLeft, FamilyNameData topFamily0, FamilyNameData topFamily1,
                                                    FamilyNameData bottomFamily0, FamilyNameData bottomFamily1)
    {
        // isLeft picks which against panel receives all four families; the other panel is left as
        // it was.
        if (isLeft)
        {
            m_leftAgainstPanel.ShowTopAndBottomBoxInfo(topFamily0, topFamily1, bottomFamily0, bottomFamily1);
        }
        else
        {
            m_rightAgainstPanel.ShowTopAndBottomBoxInfo(topFamily0, topFamily1, bottomFamily0, bottomFamily1);
        }
    }

    /// <summary>
    /// 显示上下决赛结果
    /// </summary>
    /// <param name="isLeftPanel">是否是在左边的决赛</param>
    /// <param name="isLeftWin">是否是左边赢了</param>
    /// <param name="isTop">是否是上方展示</param>
    public void ShowAgainstTopBottomResult(bool isLeftPanel, bool isTop, bool isLeftWin)
    {
        // The argument order is (isLeftPanel, isTop, isLeftWin), which differs from the param tags
        // above. Only the panel chosen by isLeftPanel is updated.
        if (isLeftPanel)
        {
            m_leftAgainstPanel.ShowTopBottomResult(isTop, isLeftWin);
        }
        else
        {
            m_rightAgainstPanel.ShowTopBottomResult(isTop, isLeftWin);
        }
    }

    /// <summary>
    /// 展示中间决赛家族
    /// </summary>
    /// <param name="isLeftPanel">左边</param>
    /// <param name="familyInfo">家族信息</param>
    public void SetCenterFamily(bool isLeftPanel, FamilyNameData familyInfo)
    {
        // Routes to one panel only, so showing both centre families takes two calls, one with each
        // flag value.
        if (isLeftPanel)
        {
            m_leftAgainstPanel.SetCenterFamilyInfo(familyInfo);
        }
        else
        {
            m_rightAgainstPanel.SetCenterFamilyInfo(familyInfo);
        }
    }

    /// <summary>
    /// 显示最终决赛面板
    /// </summary>
    public void ShowChampionBox(bool show)
    {
        // Toggles only the champion group; the against group stays as set by SetAgainstBoxActive.
        m_championBattleGO.SetActive(show);
    }

    /// <summary>
    /// 设置决赛家族信息
    /// </summary>
    /// <param name="familyInfo"></param>
    public void SetChampionInfo(FamilyNameData familyInfo)
    {
        // Makes the info group visible again after the constructor hid it. It does not show the
        // champion group, which still needs ShowChampionBox(true).
        m_championInfoBox.ShowFamilyInfo(familyInfo);
    }

    /// <summary>
    /// 直接显示界面
    /// </summary>
    /// <param name="show"></param>
    public void Show(bool show)
    {
        m_gameObject.SetActive(show);
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Destroy()
    {
        // Only the root is cleared. After this, Show throws NullReferenceException.
        UnityEngine.Object.Destroy(m_gameObject); m_gameObject = null;
    }

    /// <summary>
    /// 点击报名
    /// </summary>
    private void OnSignClick(GameObject go)
    {

    }


    /// <summary>
    /// 点击规则
    /// </summary>
    private void OnNoticeClick(GameObject go)
    {

    }

    /// <summary>
    /// 点击进入对阵列表
    /// </summary>
    /// <param name="go"></param>
    private void OnMainBtnClick(GameObject go)
    {

    }

    /// <summary>
    /// 查看决赛战报
    /// </summary>
    /// <param name="go"></param>
    private void OnWatchChampionBattle(GameObject go)
    {

    }
}
