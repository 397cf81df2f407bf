/*
 * Shows the arena rank introduction dialog. The ArenaIntroductionDialog singleton reads the
 * challenge award rules from GameClient into an ArenaRankIntroductionData and hands it to
 * ArenaIntroductionDialogUI. The data has the current grade, the current reward list, and one row
 * per grade, each with its own reward list. The UI fills a fixed set of current-reward slots from
 * the prefab and a growing pool of grade rows, and hides unused slots and rows by giving them
 * null. Both close targets call the singleton's Destroy, so the next Show builds the dialog again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaIntroductionDialog
{
    ArenaIntroductionDialogUI m_introductionDialogUi;

    //-----------单例---------
    static ArenaIntroductionDialog m_inst;

    public static ArenaIntroductionDialog GetInstance()
    {
        if (m_inst == null)
        {
            m_inst = new ArenaIntroductionDialog();   
        }
        return m_inst;
    }

    public void Show()
    {
        // The UI is created on the first Show and again after Destroy; every Show repopulates it
        // from fresh data.
        if (m_introductionDialogUi == null)
        {
            GameObject uiCameraGo = EldaRaCore.GetIntance().GetUICameraGO();
            m_introductionDialogUi = new ArenaIntroductionDialogUI(uiCameraGo);
        }
        SetIntroductionDialog();
    }

    public void Destroy()
    {
        m_introductionDialogUi.Destroy();
        // Dropping the reference is what makes the next Show rebuild the dialog.
        m_introductionDialogUi = null;
    }

    void SetIntroductionDialog()
    {
        ArenaRankIntroductionData data = new ArenaRankIntroductionData();

        // The rules are read as a run of consecutive guids that starts at beginGuid, and
        // ruleDataNum is the length of that run.
        int ruleDataNum = GameClient.game_client_.getChallegeAwardRuleDataNum();
        int beginGuid = GameClient.game_client_.getChallegeAwardRuleDataBeginGuid();
        
        // The player's challege_sort_ is the fallback grade; the rank from the challenge info
        // replaces it when that info exists.
        data.m_curGrade = GameClient.game_client_.player_.challege_sort_.ToString();
        GameClient.SChallegePlayer myChallegeInfo = GameClient.getChallegeInfo();
        if (myChallegeInfo != null)
        {
            data.m_curGrade = myChallegeInfo.rank_.ToString();
        }
        data.m_curRewardList = new List<ArenaRankRewardData>();
        data.m_gradeRewardList = new List<ArenaRankGradeRewardData>();
        for (int i = 0; i < ruleDataNum; i++)
        {
            GameClient.SChallegeAwardRuleData rule = GameClient.game_client_.getChallegeAwardRuleDataByGuid(beginGuid);
            if (rule != null)
            {
                ArenaRankGradeRewardData gradeData = new ArenaRankGradeRewardData();
                gradeData.m_gradeName = rule.title_name_;
                gradeData.m_scoreValue = rule.challege_rank_.ToString();

                gradeData.m_reardList = new List<ArenaRankRewardData>();
                ArenaRankRewardData money = new ArenaRankRewardData();
                // Money and credit use the same background sprite name.
                money.m_bg = PubMethod.GetQualityBGName(12, 0);
                money.m_count = rule.award_money_.ToString();
                money.m_icon = rule.icon_money_;
                money.m_iconAtlas = PubMethod.GetAtlasByAtlasName(rule.atlas_money_);

                ArenaRankRewardData moneyCredit = new ArenaRankRewardData();
                moneyCredit.m_bg = PubMethod.GetQualityBGName(12, 0);
                moneyCredit.m_count = rule.award_credit_.ToString();
                moneyCredit.m_icon = rule.icon_credit_;
                moneyCredit.m_iconAtlas = PubMethod.GetAtlasByAtlasName(rule.atlas_credit_);

                // Credit is added before money, so in each row slot 0 shows credit, slot 1 shows
                // money, and the row's third slot receives null.
                gradeData.m_reardList.Add(moneyCredit);
                gradeData.m_reardList.Add(money);

                // The rule that matches the player's own rule guid also fills the current-reward
                // list, with the same two reward objects.
                if (GameClient.game_client_.getMyChallegeAwardRuleDataGuid() == beginGuid)
                {
                    data.m_curRewardList.Add(moneyCredit);
                    data.m_curRewardList.Add(money);
                }

                data.m_gradeRewardList.Add(gradeData);
                beginGuid++;
            }
        }


        m_introductionDialogUi.SetIntroductionDialog(data);
    }
}

/// <summary>
/// Binds one reward slot: a background sprite, an icon sprite and a count label, all found by child
/// name.
/// </summary>
public class ArenaRewardInfo
{
    GameObject m_infoGo;
    UISprite m_bg;
    UISprite m_icon;
    UILabel m_count;

    public ArenaRewardInfo(GameObject go)
    {
        m_infoGo = go;
        m_bg = TGCommonFunc.GetComponentByName<UISprite>(m_infoGo, "Sprite_Bg");
        m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_infoGo, "Sprite_Icon");
        m_count = TGCommonFunc.GetComponentByName<UILabel>(m_infoGo, "Label_Count");
    }

    public void SetRewardInfo(ArenaRankRewardData data)
    {
        // Null data hides the slot and returns before any widget is touched.
        m_infoGo.SetActive(data != null);
        if (data == null)
        {
            return;
        }
        m_bg.spriteName = data.m_bg;
        m_icon.spriteName = data.m_icon;
        m_icon.atlas = data.m_iconAtlas;
        m_count.text = data.m_count;
    }
}

/// <summary>
/// Binds one grade row: its name and score labels plus exactly three reward slots, which are
/// children named Reward0 to Reward2.
/// </summary>
public class ArenaGradeRewardInfo
{
    GameObject m_rewardInfo; 
    UILabel m_gradeName;
    UILabel m_scoreValue;
    List<ArenaRewardInfo> m_reardList;

    public ArenaGradeRewardInfo(GameObject go)
    {
        m_rewardInfo = go;
        m_gradeName = TGCommonFunc.GetComponentByName<UILabel>(m_rewardInfo, "Label_GradeName");
        m_scoreValue = TGCommonFunc.GetComponentByName<UILabel>(m_rewardInfo, "Label_ScoreValue");
        m_reardList = new List<ArenaRewardInfo>();
        for (int i = 0; i < 3; i++)
        {
            GameObject reward = TGCommonFunc.GetGameObjectByName(m_rewardInfo, "Reward" + i.ToString());
            ArenaRewardInfo rewardInfo = new ArenaRewardInfo(reward);
            m_reardList.Add(rewardInfo); 
        }
    }

    public void SetRewardInfo(ArenaRankGradeRewardData data)
    {
        m_rewardInfo.SetActive(data != null);
        if (data == null)
        {
            return;
        }
        m_gradeName.text = data.m_gradeName;
        m_scoreValue.text = data.m_scoreValue;
        // The loop runs over the three slots and not over the data, so with two rewards slot 2
        // gets null and is hidden, and any reward past the third is not shown.
        for (int i = 0; i < m_reardList.Count; i++)
        {
            ArenaRankRewardData rewardData = null;
            if (i < data.m_reardList.Count)
            {
                rewardData = data.m_reardList[i];
            }
            m_reardList[i].SetRewardInfo(rewardData);
        }
    }
}

/// <summary>
/// Owns the instantiated introduction dialog. It keeps the current-reward slots that the prefab
/// defines and a pool of grade rows that grows to fit the data.
/// </summary>
public class ArenaIntroductionDialogUI
{
    const string m_arenaIntroDuctionStr = "ArenaRankSys/ArenaIntroduction";
    const string m_curGradeStr = "Label_CurGrade";
    const string m_rewardPanelStr = "RewardPanel";
    const string m_gradeRewardPanelStr = "GradeRewardPanel";
    const string m_gradeRewardInfoStr = "ArenaRankSys/GradeRewardInfo";
    const string m_closeBtnStr = "Sprite_CloseBtn";
    const string m_closeBgStr = "Sprite_CloseBg";
    public const string m_bgStr = "Sprite_Bg";
    public const string m_iconStr = "Sprite_Icon";
    public const string m_countStr = "Label_Count";
    public const string m_gradeNameStr = "Label_GradeName";
    public const string m_scoreValueStr = "Label_ScoreValue";
    public const string m_rewardStr = "Reward";
    GameObject m_introductionGo;
    UILabel m_curGrade;
    GameObject m_gradeRewardPanel;
    List<ArenaRewardInfo> m_curRewardList;
    List<ArenaGradeRewardInfo> m_gradeRewardList;
    public ArenaIntroductionDialogUI(GameObject parent)
    {
        m_introductionGo = PubMethod.GetInstanceGObyPath(m_arenaIntroDuctionStr, parent);
        m_curGrade = TGCommonFunc.GetComponentByName<UILabel>(m_introductionGo, m_curGradeStr);
        GameObject rewwardPanel = TGCommonFunc.GetGameObjectByName(m_introductionGo, m_rewardPanelStr);
        // The number of current-reward slots comes from RewardPanel's children in the prefab, not
        // from the data.
        int curRewardCount = rewwardPanel.transform.childCount;
        m_curRewardList = new List<ArenaRewardInfo>();
        for (int i = 0; i < curRewardCount; i++)
        {
            ArenaRewardInfo data = new ArenaRewardInfo(rewwardPanel.transform.GetChild(i).gameObject);
            m_curRewardList.Add(data);
        }
        m_gradeRewardPanel = TGCommonFunc.GetGameObjectByName(m_introductionGo, m_gradeRewardPanelStr);
        m_gradeRewardList = new List<ArenaGradeRewardInfo>();
        
        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_introductionGo, m_closeBtnStr);
        // The close button and the background both destroy the dialog through the singleton rather
        // than hiding it.
        TGCommonFunc.AddBtnMsg(closeBtn, delegate(GameObject obj) {ArenaIntroductionDialog.GetInstance().Destroy();}, UIButtonMsg.Trigger.OnClick, AudioType.One);
        GameObject closeBg = TGCommonFunc.GetGameObjectByName(m_introductionGo, m_closeBgStr);
        TGCommonFunc.AddBtnMsg(closeBg, delegate(GameObject obj) {ArenaIntroductionDialog.GetInstance().Destroy();}, UIButtonMsg.Trigger.OnClick, AudioType.One);
    }

    public void SetIntroductionDialog(ArenaRankIntroductionData data)
    {
        m_introductionGo.SetActive(true);
        m_curGrade.text = data.m_curGrade;
        for (int i = 0; i < m_curRewardList.Count; i++)
        {
            ArenaRankRewardData rewardData = null;
            if (i < data.m_curRewardList.Count)
            {
                rewardData = data.m_curRewardList[i];
            }
            m_curRewardList[i].SetRewardInfo(rewardData);
        }
        // The pool only grows. For example, with 5 rows and 7 grades, 2 rows are instantiated;
        // with 3 grades, rows 3 and 4 receive null and are hidden.
        if (m_gradeRewardList.Count < data.m_gradeRewardList.Count)
        {
            int DifCount = data.m_gradeRewardList.Count - m_gradeRewardList.Count;
            for (int i = 0; i < DifCount; i++)
            {
                GameObject infoGo = PubMethod.GetInstanceGObyPath(m_gradeRewardInfoStr, m_gradeRewardPanel);
                ArenaGradeRewardInfo rewardInfo = new ArenaGradeRewardInfo(infoGo);
                m_gradeRewardList.Add(rewardInfo);
            }
        }
        for (int i = 0; i < m_gradeRewardList.Count; i++)
        {
            ArenaRankGradeRewardData gradeData = null;
            if (i < data.m_gradeRewardList.Count)
            {
                gradeData = data.m_gradeRewardList[i];
            }
            m_gradeRewardList[i].SetRewardInfo(gradeData);
        }        
    }

    public void HideIntroductionDialog()
    {
        m_introductionGo.SetActive(false);
    }

    /// <summary>
    /// Only the GameObject is destroyed; the singleton drops this object right afterwards.
    /// </summary>
    public void Destroy()
    {
        if (m_introductionGo != null)
        {
            Object.Destroy(m_introductionGo);
        }
    }

    void OnHideIntroductionDialog(GameObject go)
    {
        HideIntroductionDialog();
    }
}


/// <summary>
/// Carries one reward ready for display: sprite names, the icon's atlas, and the count already
/// formatted as text.
/// </summary>
public class ArenaRankRewardData
{
    public string m_bg;
    public string m_icon;
    public UIAtlas m_iconAtlas;
    public string m_count;
}

/// <summary>
/// Carries one grade row: its name, its rank threshold as text, and its rewards in slot order.
/// </summary>
public class ArenaRankGradeRewardData
{
    public string m_gradeName;
    public string m_scoreValue;
    public List<ArenaRankRewardData> m_reardList;
}

/// <summary>
/// Carries everything SetIntroductionDialog displays.
/// </summary>
public class ArenaRankIntroductionData
{
    public string m_curGrade;
    public List<ArenaRankRewardData> m_curRewardList;
    public List<ArenaRankGradeRewardData> m_gradeRewardList;
}
