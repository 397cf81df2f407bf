/*
 * Builds the activity scene screen from a prefab under the given parent and forwards calls to the
 * parts built on that instance: a scene panel, a field panel, a drop dialog and a skill tooltip.
 * The three panels and the back button all report to the one IActivitySceneSys callback passed in.
 * Switching between the scene and field views is done by the single "ActivityAnim" clip, played
 * forward or backward. The drop dialog starts hidden, and Destroy removes the whole instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivitySceneSysUI
{
    //物体路径
    const string m_activitySceneSysStr = "ActivitySceneSysPrefab/ActivitySceneSys";
    const string m_backBtnStr = "Button_Back";

    GameObject m_sceneSysUI;
    ActivityScenePanel m_scenePanel;
    ActivityFieldPanel m_fieldPanel;
    ActivitySceneSysDropDialog m_dropDialog;

    SkillTips m_skillTips;

    IActivitySceneSys m_callBack;

    Animation m_anim;


    public ActivitySceneSysUI(GameObject parent, IActivitySceneSys callBack)
    {
        m_callBack = callBack;
        // The instance must exist before the panels are built, since each panel and the tooltip
        // receive it as their root.
        m_sceneSysUI = PubMethod.GetInstanceGObyPath(m_activitySceneSysStr, parent);

        m_scenePanel = new ActivityScenePanel(m_sceneSysUI, callBack);
        m_fieldPanel = new ActivityFieldPanel(m_sceneSysUI, callBack);
        m_dropDialog = new ActivitySceneSysDropDialog(m_sceneSysUI, callBack);

        m_skillTips = new SkillTips(m_sceneSysUI);

        GameObject back = TGCommonFunc.GetGameObjectByName(m_sceneSysUI, m_backBtnStr);
        TGCommonFunc.AddBtnMsg(back, OnBackBtn, UIButtonMsg.Trigger.OnClick, AudioType.One);

        m_anim = m_sceneSysUI.GetComponent<Animation>();

        // The drop dialog is hidden at construction, so it stays closed until ShowDialog is
        // called.
        HideDialog();
    }

    public void Destroy()
    {
        if (m_sceneSysUI != null)
        {
            Object.Destroy(m_sceneSysUI);
            // Clearing the reference makes a second Destroy do nothing; the panel fields still
            // point at parts of the destroyed object.
            m_sceneSysUI = null;
        }
    }

    public int getCurrentSceneID()
    {
        // Falls back to 0 when there is no scene panel.
        if (m_scenePanel != null)
        {
            return m_scenePanel.currentSceneID;
        }
        return 0;
    }


    //活动场景panel
    public void SetActivityScenePanel(List<MysterySceneFieldData> sceneList, List<ActivityBossData> bossList, string openDes, string remainFightCount)
    {
        m_scenePanel.SetActivityScenePanel(sceneList, bossList, openDes, remainFightCount);
    }

    public void PlayScenePanelTween(int preSceneID, int curSceneID)
    {
        m_scenePanel.PlayTween(preSceneID, curSceneID);
    }

    public void HideActivityScenePanel()
    {
        // Speed 1 with time reset to 0 plays the clip forward from its first frame, whatever state
        // a previous reverse play left it in.
        m_anim["ActivityAnim"].speed = 1.0f;
        m_anim["ActivityAnim"].time = 0;
        m_anim.Play("ActivityAnim");
    }

    //活动层panel
    public void SetFieldPanelData(ActivityFieldPanelData data)
    {
        m_fieldPanel.SetFieldPanelData(data);
    }
    public void HideFieldPanelData()
    {
        // Speed -1 needs time set to the clip length; starting a reversed clip at time 0 would end
        // it at once without showing any frames.
        m_anim["ActivityAnim"].speed = -1.0f;
        m_anim["ActivityAnim"].time = m_anim["ActivityAnim"].length;
        m_anim.Play("ActivityAnim");
    }

    //掉落dialog
    public void ShowDialog(List<ActivitySceneSysDropInfoData> dataList)
    {
        m_dropDialog.ShowDialog(dataList);
    }
    public void HideDialog()
    {
        m_dropDialog.HideDialog();
    }

    //掉落物品tips
    public void ShowDropTips(Vector3 pos, DropTipsInfoData data)
    {
        m_dropDialog.ShowDropTips(pos, data);
    }
    public void HideDropTips()
    {
        m_dropDialog.HideDropTips();
    }

    //显示大招tips
    public void ShowSkillTips(string name, string neirong, Vector3 position)
    {
        m_skillTips.SetSkillInfo(name, neirong, position);
    }

    public void HideSkillTips()
    {
        m_skillTips.HideTips();
    }
    void OnBackBtn(GameObject go)
    {
        m_callBack.OnBackBtn(go);
    }

}
