/*
 * Builds the field detail panel as a three-level tree. ActivityFieldPanel finds m_count (3)
 * boss-state nodes, each ActivityBossState finds three skill slots, and each ActivitySkillInfo
 * wraps one skill icon. SetFieldPanelData fills the labels and passes a list of skill lists down
 * the tree, padding with null so that surplus nodes hide. Pressing a skill icon asks the callback
 * to show skill tips at a fixed position, releasing hides them, and the challenge button reports
 * the current field ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ActivitySkillInfo
{
    private GameObject m_skillInfo;
    private UITexture m_skillIcon;
    
    private int m_skillID;
    private int m_num;
    private IActivitySceneSys m_callBack;

    public ActivitySkillInfo(GameObject go, IActivitySceneSys callBack)
    {
        m_callBack = callBack;

        m_skillInfo = TGCommonFunc.GetGameObjectByName(go, "SkillInfo");
        m_skillIcon = TGCommonFunc.GetComponentByName<UITexture>(m_skillInfo, "Sprite_SkillIcon");

        TGCommonFunc.AddBtnMsg(m_skillInfo, new UIMsgDelegate(OnClickSkillBtn), UIButtonMsg.Trigger.OnPress, AudioType.AT_Confirm);
        TGCommonFunc.AddBtnMsg(m_skillInfo, new UIMsgDelegate(OnHideSkillTips), UIButtonMsg.Trigger.OnRelease, AudioType.AT_Confirm);

        // m_num is assigned only here, so OnClickSkillBtn always takes its m_num == 0 branch.
        m_num = 0;
    }

    //显示的技能信息
    public void SetSkillInfo(ActivityBossSkillData data, int num)
    {
        // Null data hides the slot and returns. Otherwise the slot's visibility follows
        // data.m_active, which overrides the SetActive call on this line.
        m_skillInfo.SetActive(data != null);
        if ( data == null )
        {
            return;
        }
        m_skillID = data.m_skillID;

        m_skillInfo.SetActive(data.m_active);

		// The icon material arrives later through a callback. The null check skips the assignment
		// if m_skillIcon is null, or destroyed under Unity's equality rules, by the time the
		// callback runs.
		PubMethod.GetSkillIcon(data.m_skillIcon,false, (UnityEngine.Object material) => {
			if(m_skillIcon != null)
				m_skillIcon.material = (UnityEngine.Material)material;
		});
    }

    private void OnClickSkillBtn(GameObject go)
    {
        UnityEngine.Vector3 pos = UnityEngine.Vector3.zero;

        float posy = 0f;
        // Picks the tip's y from m_num, where 0, 1 and 2 map to 47.9, -80.6 and -209.8; any other
        // value leaves y at 0. x is always 24.
        if (m_num == 0)
            posy = 47.9f;
        else if (m_num == 1)
            posy = -80.6f;
        else if (m_num == 2)
            posy = -209.8f;

        pos =  new UnityEngine.Vector3(24f,posy,0f);
        m_callBack.OnShowBossSkillTips(m_skillID, pos);
    }

    private void OnHideSkillTips(GameObject go)
    {
        m_callBack.OnHideBossSkillTips();
    }
}

public class ActivityBossState
{
    private GameObject m_bossStateGo;
    private List<ActivitySkillInfo> m_skillInfoList;

    public ActivityBossState(GameObject go, IActivitySceneSys callBack)
    {
        m_bossStateGo = go;
        m_skillInfoList = new List<ActivitySkillInfo>();
        // Child names are "SkillInfo" plus the index, giving SkillInfo0, SkillInfo1 and SkillInfo2
        // when m_count is 3.
        for (int i = 0; i < ActivityFieldPanel.m_count; ++i)
        {
            GameObject skillInfo = TGCommonFunc.GetGameObjectByName(m_bossStateGo, ActivityFieldPanel.m_skillInfoStr + i);
            ActivitySkillInfo activitySkillInfo = new ActivitySkillInfo(skillInfo, callBack);
            m_skillInfoList.Add(activitySkillInfo);
        }
    } 

    //显示的boss技能 界面
    public void SetBossState(List<ActivityBossSkillData> dataList,int num)
    {
        // A null or empty list hides the whole state node and skips its slots. Otherwise each slot
        // gets its entry, or null when the list is shorter than the slot count.
        m_bossStateGo.SetActive(dataList != null && dataList.Count > 0);

        if (dataList == null || dataList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < m_skillInfoList.Count; ++i)
        {
            ActivityBossSkillData data = null;
            if (i < dataList.Count)
            {
                data = dataList[i];
            }
            m_skillInfoList[i].SetSkillInfo(data,num);
        }
    }
}

public class ActivityFieldPanel
{
    private const string m_fieldPanelStr = "ActivityFieldPanel";
    private const string m_challegeCountStr = "Label_ChallegeCountValue";
    private const string m_strengthCountStr = "Label_StrengthCountValue";
    private const string m_bossNameStr = "Label_BossName";
    private const string m_bossStatesStr = "BossSkillStates";
    private const string m_bossStateStr = "BossSkillState";
    private const string m_challegeBtnStr = "Button_Challege";
    private const string m_backgroundStr = "Sprite_Background1";

    public const string m_skillInfoStr = "SkillInfo";
    public const string m_skillIconStr = "Sprite_SkillIcon";
    
    public const int m_count = 3;

    private GameObject m_fieldPanelGo;

    private UILabel m_bossName;
    private UILabel m_strengthCount;
    private UILabel m_challegeCount;

    private List<ActivityBossState> m_bossStateList;

    private int m_fieldID;
    private IActivitySceneSys m_callBack;

    public ActivityFieldPanel(GameObject parent, IActivitySceneSys callBack)
    {
        m_callBack = callBack;
        m_fieldPanelGo = TGCommonFunc.GetGameObjectByName(parent, m_fieldPanelStr);

        m_bossName = TGCommonFunc.GetComponentByName<UILabel>(m_fieldPanelGo, m_bossNameStr);
        m_strengthCount = TGCommonFunc.GetComponentByName<UILabel>(m_fieldPanelGo, m_strengthCountStr);
        m_challegeCount = TGCommonFunc.GetComponentByName<UILabel>(m_fieldPanelGo, m_challegeCountStr);

        m_bossStateList = new List<ActivityBossState>();
        GameObject states = TGCommonFunc.GetGameObjectByName(m_fieldPanelGo, m_bossStatesStr);
        for (int i = 0; i < m_count; ++i)
        {
            // These names start at 1 (BossSkillState1 to BossSkillState3), while the SkillInfo
            // names start at 0.
            GameObject bossStateGo = TGCommonFunc.GetGameObjectByName(states, m_bossStateStr + (i + 1).ToString());
            ActivityBossState bossState = new ActivityBossState(bossStateGo, callBack);
            m_bossStateList.Add(bossState);
        }

        GameObject challegeBtn = TGCommonFunc.GetGameObjectByName(m_fieldPanelGo, m_challegeBtnStr);
        TGCommonFunc.AddBtnMsg(challegeBtn, new UIMsgDelegate(OnChallegeBtn), UIButtonMsg.Trigger.OnClick, AudioType.AT_Confirm);
    }

    public void SetFieldPanelData(ActivityFieldPanelData data)
    {
        m_fieldPanelGo.SetActive(true);
        m_fieldID = data.m_fieldID;
        m_bossName.text = data.m_bossName;

        m_strengthCount.text = data.m_strengthCount;
        m_challegeCount.text = data.m_challegeCount;
        //boss状态
        for (int i = 0; i < m_bossStateList.Count; ++i)
        {
             List<ActivityBossSkillData> bossStateData = null;
             // data.m_bossStateList must not be null. Nodes past its end receive null, and
             // SetBossState then hides them.
             if (i < data.m_bossStateList.Count)
             {
                 bossStateData = data.m_bossStateList[i];
             }
             m_bossStateList[i].SetBossState(bossStateData,i);

        }
    }

    public void HideFieldPanelData()
    {
        m_fieldPanelGo.SetActive(false);
    }

    private void OnChallegeBtn(GameObject go)
    {
        // Sends the field ID from the last SetFieldPanelData call, or 0 if it has never run.
        m_callBack.OnChallegeBtn(m_fieldID);
    }
}
