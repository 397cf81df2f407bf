/*
 * Builds the reward dialog that lists, per scene, the drops it can give. MysteryDropDialogUI owns
 * the dialog and a growing pool of MysteryDropInfoUI rows made from a prefab, and each row wraps
 * the slots found under its "Rewards" children. Data flows down by index, and a row or slot
 * without data receives null and hides itself. Pressing a slot sends its reward id and a computed
 * position up through the first callback given at construction, and releasing it calls the second.
 * ShowTips and HideTips let the caller drive the dialog's tip.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MysteryRewardUI
{
    GameObject m_rewardGo;
    UISprite m_rewardBg;
    UISprite m_rewardIcon;
    UISprite m_realBg;
    int m_rewardID;
    /// <summary>
    /// Called on press with the reward id and a computed position; m_callBack1 is called on
    /// release.
    /// </summary>
    Action<int, Vector3> m_callBack; 
    Action m_callBack1;

    public MysteryRewardUI(GameObject go, Action<int,Vector3> callBack, Action callBack1)
    {
        m_rewardGo = go;
        m_callBack = callBack;
        m_callBack1 = callBack1;
        m_rewardBg = TGCommonFunc.GetComponentByName<UISprite>(go, "Sprite_RewardBg");
        m_rewardIcon = TGCommonFunc.GetComponentByName<UISprite>(go, "Sprite_RewardIcon");       
        m_realBg = TGCommonFunc.GetComponentByName<UISprite>(go, "Sprite_RealBgBg");
        TGCommonFunc.AddBtnMsg(m_rewardGo, new UIMsgDelegate(OnRewardGo), UIButtonMsg.Trigger.OnPress, AudioType.BUTTON_SOUND);

        TGCommonFunc.AddBtnMsg(m_rewardGo, new UIMsgDelegate(OnRewardGo), UIButtonMsg.Trigger.OnPress, AudioType.BUTTON_SOUND);        
        TGCommonFunc.AddBtnMsg(m_rewardGo, new UIMsgDelegate(OnHideTips), UIButtonMsg.Trigger.OnRelease, AudioType.BUTTON_SOUND);
       
        m_rewardGo.SetActive(false);
    }
    public void SetRewardUI(MysteryRewardData data)
    {
        // Null hides both the slot and its real background and skips the rest, so m_rewardID keeps
        // the id from the last non-null data.
        m_rewardGo.SetActive(data != null);
        m_realBg.gameObject.SetActive(data != null);
        if (data == null)
            return;        
        m_rewardID = data.m_rewardID;
        m_rewardBg.spriteName = data.m_rewardBg;
        m_rewardIcon.atlas = data.m_rewardIconAtlas;
        m_rewardIcon.spriteName = data.m_rewardIcon;
    }

    void OnRewardGo(GameObject go)
    {        
       
       Vector3 pos=Vector3.zero;
        // Sums the local positions of the pressed object and its three nearest ancestors, then
        // adds (48, 252, 0). For example, four levels each at (10, 0, 0) give (40, 0, 0), then
        // (88, 252, 0). The pressed object needs at least four ancestors, because the last pass
        // reads one more parent.
        for (int i = 0; i < 4; i++)
        {
            pos+= go.transform.localPosition;
            go = go.transform.parent.gameObject;
        }
        pos += new Vector3( 48,252,0);
        m_callBack(m_rewardID,pos);
    }

    void OnHideTips(GameObject go)
    {
        m_callBack1();
    }
}
public class MysteryDropInfoUI
{
    GameObject m_rewardInfoGo;
    UISprite m_forceType;
    UILabel m_sceneName;
    UILabel m_open;
    List<MysteryRewardUI> m_rewardList;

    public MysteryDropInfoUI(GameObject rewardInfo, Action<int,Vector3> callBack, Action callBack1)
    {
        m_rewardInfoGo = rewardInfo;
        m_forceType = TGCommonFunc.GetComponentByName<UISprite>(m_rewardInfoGo, "Sprite_ForceType");
        m_sceneName = TGCommonFunc.GetComponentByName<UILabel>(m_rewardInfoGo, "Label_SceneName");
        m_open = TGCommonFunc.GetComponentByName<UILabel>(m_rewardInfoGo, "Label_Open");
        GameObject rewards = TGCommonFunc.GetGameObjectByName(m_rewardInfoGo, "Rewards");
        // The slot count is fixed by the prefab's Rewards children, so data entries past it are
        // not shown.
        int count = rewards.transform.childCount;
        m_rewardList = new List<MysteryRewardUI>();        
        for (int i = 0; i < count; ++i)
        {
            MysteryRewardUI rewardUI = new MysteryRewardUI(rewards.transform.GetChild(i).gameObject, callBack, callBack1);
            m_rewardList.Add(rewardUI);
        }

        
    }

    public void SetDropInfoData(MysteryDropInfoData data)
    {
        // A null row hides itself and leaves its labels and slots as they were.
        m_rewardInfoGo.SetActive( data != null);
        if (data == null)
            return;        
        m_forceType.spriteName = data.m_forceType;
        m_sceneName.text = data.m_sceneName;
        m_open.text =  data.m_open;
        // Slots past the end of m_dataList get null and hide.
        for (int i = 0; i < m_rewardList.Count; ++i)
        {
            MysteryRewardData rewardData = null;
            if (i < data.m_dataList.Count)
                rewardData = data.m_dataList[i];
            m_rewardList[i].SetRewardUI(rewardData);
        }        
    }
}

public class MysteryDropDialogUI
{
    const string m_dialogStr = "RewardDialog";
    const string m_btnBgStr = "Button_Background";
    const string m_closeBtnStr = "Button_Close";
    const string m_rewawrdPanelStr = "RewardPanel";
    const string m_rewardInfoStr = "MysteryValleySys/MysteryValleySys_RewardInfo";

    public const string m_forceTypeStr = "Sprite_ForceType";
    public const string m_sceneNameStr = "Label_SceneName";
    public const string m_openStr = "Label_Open";
    public const string m_rewardsStr = "Rewards";
    public const string m_rewardBgStr = "Sprite_RewardBg";
    public const string m_rewardIconStr = "Sprite_RewardIcon";
    public const string m_RealBgStr = "Sprite_RealBgBg";

    GameObject m_dialogGo;
    GameObject m_rewardPanel;
    /// <summary>
    /// Tip widget built on the dialog object; ShowTips and HideTips only pass through to it.
    /// </summary>
    ActivitySceneSysDropTips m_tips;
    List<MysteryDropInfoUI> m_dropList;
    Action<int, Vector3> m_callBack;
    Action m_callBack1;
    public MysteryDropDialogUI(GameObject parent, Action<int,Vector3> callBack, Action callBack1)
    {
        m_callBack = callBack;
        m_callBack1 = callBack1;
        m_dialogGo = TGCommonFunc.GetGameObjectByName(parent, m_dialogStr);
        GameObject btnBg = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_btnBgStr);
        // The background and the close button both just hide the dialog, and the rows stay pooled
        // for the next ShowRewardInfoList.
        TGCommonFunc.AddBtnMsg(btnBg, new UIMsgDelegate(OnCloseDialog), UIButtonMsg.Trigger.OnClick, AudioType.BUTTON_SOUND);

        GameObject btnClose = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_closeBtnStr);
        TGCommonFunc.AddBtnMsg(btnClose, new UIMsgDelegate(OnCloseDialog), UIButtonMsg.Trigger.OnClick, AudioType.BUTTON_SOUND);

        m_rewardPanel = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_rewawrdPanelStr);
        m_dropList = new List<MysteryDropInfoUI>();
        m_tips = new ActivitySceneSysDropTips(m_dialogGo);        
    }

    public void ShowRewardInfoList(List<MysteryDropInfoData> dropList)
    {
        m_dialogGo.SetActive(true);
        // The row pool only grows. With 3 rows and 5 entries, 2 rows are instantiated under the
        // reward panel; a later list of 2 keeps all 5 rows and hides the last 3 by passing them
        // null.
        if (m_dropList.Count < dropList.Count)
        {
            int count = dropList.Count - m_dropList.Count;
            for (int i = 0; i < count; ++i)
            {
                GameObject go = PubMethod.GetInstanceGObyPath(m_rewardInfoStr, m_rewardPanel);
                MysteryDropInfoUI dropUI = new MysteryDropInfoUI(go, m_callBack, m_callBack1);
                m_dropList.Add(dropUI);
            }
        }

        for(int i=0;i<m_dropList.Count;++i)
        {
            MysteryDropInfoData data = null;
            if (i < dropList.Count)
                data = dropList[i];
            m_dropList[i].SetDropInfoData(data);
        }        
    }
    public void HideDialog()
    {
        m_dialogGo.SetActive(false);
    }    
    public void ShowTips(Vector3 pos, DropTipsInfoData data)
    {
        m_tips.ShowTips(pos, data);                
    }
    public void HideTips()
    {
        m_tips.HideTips();
    }
    void OnCloseDialog(GameObject go)
    {
        HideDialog();
    }   
}
