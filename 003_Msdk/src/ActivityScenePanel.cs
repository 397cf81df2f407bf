/*
 * Drives the activity scene panel. The constructor builds one MysteryFieldInfoUI for each child of
 * the Grid node and one ActivityBossInfo for each child of the boss node, then wires the info
 * button and the two boss-intro buttons. SetActivityScenePanel shows the panel, fills the fields
 * and bosses from the given lists, picks one field to expand and scrolls the view to it. PlayTween
 * slides the boss that matches the chosen scene out and the others in. Clicks on fields, bosses
 * and the info button go to the IActivitySceneSys callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ActivityScenePanel
{
    private const string m_activityScenePanelStr = "ActivityScenePanel";
    private const string m_infoBtnStr = "Button_Info";
    private const string m_activityScenesStr = "Grid";
    private const string m_bossTypePanelStr = "ActivityBossTypes";
    private const string m_openDesStr = "Label_OpenDes";
    private const string m_openDesBgStr = "Sprite_Background";

    public const string m_bossTexStr = "Texture_BossTex";
    public const string m_bossNameStr = "Label_BossName";
    public const string m_openTimeStr = "Label_OpenTime";

    // 大界面
    private GameObject m_scenePanel;

    // 左边的小点点集合
    private List<MysteryFieldInfoUI> m_activityFieldsList;
    
    // 右边boss集合
    private List<ActivityBossInfo> m_activityBossList;

    // 开启描述
    private UILabel m_openDes;
    private UISprite m_openDesBg;

    private IActivitySceneSys m_callBack;

    private UILabel m_remainFightCount;
    public int currentSceneID;

    private UIScrollView ActivityScenesView;
    public ActivityScenePanel(GameObject parent, IActivitySceneSys callBack)
    {
        m_callBack = callBack;

        // 小地图（关卡一些信息）
        m_scenePanel = TGCommonFunc.GetGameObjectByName(parent, m_activityScenePanelStr);

        // 帮助按钮
        GameObject m_infoBtn = TGCommonFunc.GetGameObjectByName(m_scenePanel, m_infoBtnStr);

        // 所有关卡集合
        GameObject m_activityScenes = TGCommonFunc.GetGameObjectByName(m_scenePanel, m_activityScenesStr);

        // boss界面
        GameObject m_activityBosses = TGCommonFunc.GetGameObjectByName(m_scenePanel, m_bossTypePanelStr);

        // 副本左边的小圆点 居中显示
        m_activityFieldsList = new List<MysteryFieldInfoUI>();
        m_activityBossList = new List<ActivityBossInfo>();

        // The scene hierarchy fixes how many field widgets exist, so data entries beyond that
        // count are never shown.
        int fieldCount = m_activityScenes.transform.childCount;
        ActivityScenesView = TGCommonFunc.GetComponentByName<UIScrollView>(m_scenePanel, "ActivityScenes");
        for (int i=0; i<fieldCount; ++i)
        {
            GameObject fieldGo = m_activityScenes.transform.GetChild(i).gameObject;
            MysteryFieldInfoUI mysteryFieldInfoUI = new MysteryFieldInfoUI(fieldGo, new Action<int>(OnClickField));
            m_activityFieldsList.Add(mysteryFieldInfoUI);
        }
        fieldCount = m_activityBosses.transform.childCount;
        for (int i = 0; i < fieldCount; ++i)
        {
            GameObject bossGo = m_activityBosses.transform.GetChild(i).gameObject;
            ActivityBossInfo bossInfo = new ActivityBossInfo(bossGo, callBack);
            m_activityBossList.Add(bossInfo);
        }

        // 开启描述
        m_openDes = TGCommonFunc.GetComponentByName<UILabel>(m_scenePanel, m_openDesStr);
        m_openDesBg = TGCommonFunc.GetComponentByName<UISprite>(m_scenePanel, m_openDesBgStr);

        // 信息按钮
        TGCommonFunc.AddBtnMsg(m_infoBtn, new UIMsgDelegate(OnInfoBtn), UIButtonMsg.Trigger.OnClick, AudioType.AT_Confirm);

        // Both of these buttons open the same boss introduction dialog.
        GameObject go = TGCommonFunc.GetGameObjectByName(m_scenePanel, "Button_BossInfo");
        TGCommonFunc.AddBtnMsg(go, new UIMsgDelegate(ShowBossInfo), UIButtonMsg.Trigger.OnClick, AudioType.AT_Confirm);

        go = TGCommonFunc.GetGameObjectByName(m_scenePanel, "Button_BossInfo2");
        TGCommonFunc.AddBtnMsg(go, new UIMsgDelegate(ShowBossInfo), UIButtonMsg.Trigger.OnClick, AudioType.AT_Confirm);

        m_remainFightCount = TGCommonFunc.GetComponentByName<UILabel>(m_scenePanel, "RemainFightCount");
    }

    void ShowBossInfo(GameObject go)
    {
        BossIntroduceDialogMgr.GetInstance().Show();
    }
		
    public void SetActivityScenePanel(List<MysterySceneFieldData> sceneList, List<ActivityBossData> bossList, string openDes, string remainFightCount)
    {
        m_scenePanel.SetActive(true);
        GameObject target = null;
        // 小的点点
        for (int i = 0; i < m_activityFieldsList.Count; ++i)
         {

             // For widgets past the end of sceneList, field stays null and SetInfo below receives
             // null.
             MysterySceneFieldData field = null;
             // Expansion rule, where an empty m_openInfo marks a field as open: index 0 expands, a
             // later field expands its predecessor when it is the first non-open one after an open
             // one, and any other middle field collapses its neighbours. For example, openInfo
             // ["", "", "x", "x"] expands 0, then i=1 collapses 0..2, then i=2 expands 1 and sets
             // target to 1, and i=3 changes nothing.
             if (i < sceneList.Count)
             {
                 field = sceneList[i];

                 //第0个在界面内缩放开
                 if (i == 0)//前面1st不管
                 {
                     target = m_activityFieldsList[i].FXUActive(true);
                 }
                 else if (i == sceneList.Count - 1)//最后1st
                 {
                     if (sceneList[i].m_openInfo == string.Empty)//未开启 末尾
                     {
                         target = m_activityFieldsList[i].FXUActive(true);
                     }
                     else if (sceneList[i - 1].m_openInfo == string.Empty)//开启
                     {//选中的item缩放开
                         target = m_activityFieldsList[i - 1].FXUActive(true);
                     }
                 }
                 else if ((sceneList[i].m_openInfo != string.Empty) && (sceneList[i - 1].m_openInfo == string.Empty))//中间
                 {
                     target = m_activityFieldsList[i - 1].FXUActive(true);
                 }
                 else
                 {
                     //非选中的item缩放关掉
                     m_activityFieldsList[i - 1].FXUActive(false);
                     // Collapsing also reaches i-1, so a field expanded at an earlier step, such
                     // as index 0, is closed again here. i+1 is checked against the widget count
                     // before it is used.
                     m_activityFieldsList[i].FXUActive(false);
                     if (i + 1 < m_activityFieldsList.Count)
                     {
                         m_activityFieldsList[i + 1].FXUActive(false);
                     }
                 }
             }
             // Runs for every widget, including those with null data.
             m_activityFieldsList[i].SetInfo(field);
        }

        //scrollview定位
        ActivityScenesView.ResetPosition();
        // ResetPosition runs first, so the relative move below starts from the reset scroll
        // position and does not add to an earlier offset.
        if(target != null)
        {
            // Shifting by minus the target's local x brings it to the view's origin. The shift is
            // clamped between bounds.min.x and 0; for example, a target at x=300 with
            // bounds.min.x=-200 gives -300, which is clamped to -200.
            Vector3 deltaMove = new Vector3(-(target.transform.localPosition).x, 0f, 0f);
            deltaMove.x = Mathf.Clamp(deltaMove.x, ActivityScenesView.bounds.min.x, 0);
            ActivityScenesView.MoveRelative(deltaMove);
        }

        for (int i = 0; i < m_activityBossList.Count; ++i)
        {
            // bossList is indexed by widget position, so it must have at least as many entries as
            // there are boss widgets.
            m_activityBossList[i].SetActivityBossData(bossList[i]);
        }

        // The description text is set from openDes; its background shows only when openDes is not
        // null or empty.
        m_openDes.text = openDes;
        m_openDesBg.gameObject.SetActive(!string.IsNullOrEmpty(openDes));

        m_remainFightCount.text = remainFightCount;
    }

    public void HideActivityScenePanel()
    {
        m_scenePanel.SetActive(false);
    }

    public void PlayTween(int preSceneID, int curSceneID)
    {
        currentSceneID = curSceneID;
        for (int i = 0; i < m_activityBossList.Count; ++i)
        {
            // The boss whose SceneID equals curSceneID plays its tween in reverse, and every other
            // boss plays forward.
            if (m_activityBossList[i].SceneID == curSceneID)
            {
                m_activityBossList[i].TweenOut();
            }
            else
            {
                m_activityBossList[i].TweenIn();
            }
        }
    }

    private void OnClickField(int fieldID)
    {
        // Passes on the field ID supplied by the MysteryFieldInfoUI that was clicked.
        m_callBack.OnClickField(fieldID);
    }

    private void OnInfoBtn(GameObject go)
    {
        m_callBack.OnInfoBtn();
    }
}
