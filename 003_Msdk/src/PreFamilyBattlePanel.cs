/*
 * Drives the preliminary family battle view. The constructor builds a family list scroll view and
 * a battle record scroll view from the prefabs it is given, caches three stat labels and registers
 * the back button handler. Callers fill the lists with SetFamilyList and SetBattleRecordList. Show
 * activates the root and writes the three stat strings, and Hide or Destroy deactivates or
 * destroys the root.
 */
using CSProto;
using System.Collections.Generic;
using UnityEngine;

public class PreFamilyBattlePanel
{
    private GameObject m_gameObject;

    // 参赛家族列表滑动类
    private FamilyListScrollView m_scrolViewList;

    // 剩余人数
    private UILabel m_remainPerson;
    // 连胜最高人
    private UILabel m_maxWinPerson;
    // 连胜最高次数
    private UILabel m_maxWinCount;
    // 上周战况滚动列表
    private FamilyBattleRecordsScrollView m_recordList;

    /// <summary>
    /// 构造函数
    /// </summary>
    public PreFamilyBattlePanel(GameObject gameObject, GameObject namePrefab, GameObject recordsPrefab, GameObject vsPrefab)
    {
        m_gameObject = gameObject;
        // 家族列表
        GameObject ScrollView_FamilyList = TGCommonFunc.GetGameObjectByName(m_gameObject, "ScrollView_FamilyList");
        m_scrolViewList = new FamilyListScrollView(ScrollView_FamilyList, namePrefab);


        m_remainPerson = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_RemainCount");
        m_maxWinPerson = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_MaxWinName");
        m_maxWinCount = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_WinCount");
        // 上周战况
        GameObject recordGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "ScrollView_BattleRecord");
        // Both record prefabs are handed to the record scroll view, which is built from them.
        m_recordList = new FamilyBattleRecordsScrollView(recordGO, recordsPrefab, vsPrefab);
        // 返回按钮
        GameObject back = TGCommonFunc.GetGameObjectByName(m_gameObject, "Button_Back");
        TGCommonFunc.AddBtnMsg(back, OnBackClick, UIButtonMsg.Trigger.OnClick, AudioType.SND_Palyer_In);
    }

    /// <summary>
    /// 设置家族名字列表
    /// </summary>
    /// <param name="familyList"></param>
    public void SetFamilyList(List<FamilyNameData> familyList)
    {
        m_scrolViewList.Show(familyList);
    }

    /// <summary>
    /// 设置战斗记录列表
    /// </summary>
    public void SetBattleRecordList(List<FamilyBattleRecordData> dataList, bool repos)
    {
        // Always passes false as the second Show argument and forwards repos as the third.
        m_recordList.Show(dataList, false, repos);
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show(string remainPerson, string maxWinName, string maxWinCount)
    {
        // Show does not refresh the lists, so they keep whatever the last SetFamilyList and
        // SetBattleRecordList calls gave them.
        m_gameObject.SetActive(true);
        m_remainPerson.text = remainPerson;
        m_maxWinPerson.text = maxWinName;
        m_maxWinCount.text = maxWinCount;
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Hide()
    {
        m_gameObject.SetActive(false);
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Destroy()
    {
        UnityEngine.Object.Destroy(m_gameObject);
        // After this, Show and Hide throw NullReferenceException because the root is null.
        m_gameObject = null;
    }

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    /// <param name="go"></param>
    private void OnBackClick(GameObject go)
    {
    }
}
