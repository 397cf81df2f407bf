/*
 * Shows the salary window as a lazily created singleton. openUI loads the prefab asynchronously.
 * OverLoadBundle then instantiates it under the UI camera, wires the claim button and two close
 * buttons, and uses a fresh SalaryData to pick which of the claim and cannot-claim objects is
 * visible. Claiming sends the salary command and swaps the two objects at once, without waiting
 * for a reply. HideUI destroys the window and releases the cached bundle, and of SalaryData only
 * the claimable flag is used here.
 */
using UnityEngine;
using System;

public class FamilySalaryUI 
{
    private static FamilySalaryUI m_instance;
    // 路径
    private const string m_goStr = "FamilySys/FamilySalary";
    // 上周贡献次数
    private const string m_LastWeekContribStr = "Label_ContribLastWeek";
    // 本周贡献次数
    private const string m_CurWeekContribStr = "Label_ContriCurWeek";
    // 上周工资
    private const string m_LastWeekCoinStr = "Label_CoinLastWeek";
    // 本周工资
    private const string m_CurWeekCoinStr = "Label_CoinCurWeek";
    // 领取工资按钮
    private const string m_GetCoinStr = "GetCoin";
    // 不可领取工资按钮
    private const string m_NoGetCoinStr = "NoGetCoin";
    // 关闭
    private const string m_CloseBtnStr = "Button_Close";
    /// <summary>
    /// The background button closes the window the same way the close button does.
    /// </summary>
    private const string m_CloseBgStr = "Button_Background";
    // 界面本身
    private GameObject m_go;
    // 领取
    private GameObject m_getCoin;
    // 不能领取
    private GameObject m_noGetCoin;

    public static FamilySalaryUI GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new FamilySalaryUI();
        }
        return m_instance;
    }

    public void openUI()
    {
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(m_goStr, AssetType.AT_Ui, OverLoadBundle);
    }
    private void OverLoadBundle(UnityEngine.Object bundle, params object[] _params)
    {

        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();

        m_go = PubMethod.GetInstanceGobyPrefab((GameObject)bundle, parent);


        m_getCoin = TGCommonFunc.GetGameObjectByName(m_go, m_GetCoinStr);
        TGCommonFunc.AddBtnMsg(m_getCoin, delegate(GameObject btn)
        {
            OnClick();
        }, UIButtonMsg.Trigger.OnClick, AudioType.SystemBtn_OnClick);

        m_noGetCoin = TGCommonFunc.GetGameObjectByName(m_go, m_NoGetCoinStr);

        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_go, m_CloseBtnStr);
        TGCommonFunc.AddBtnMsg(closeBtn, delegate(GameObject btn)
        {
            HideUI();
        }, UIButtonMsg.Trigger.OnClick, AudioType.SystemBtn_OnClick);
        closeBtn = TGCommonFunc.GetGameObjectByName(m_go, m_CloseBgStr);
        TGCommonFunc.AddBtnMsg(closeBtn, delegate(GameObject btn)
        {
            HideUI();
        }, UIButtonMsg.Trigger.OnClick, AudioType.SystemBtn_OnClick);
        SalaryData data = new SalaryData();
        SetData(data);
    }
    private void OnClick()
    {
        string msg = "familyObtainSalary";
        PubMethod.PlaySound(AudioType.Common_Sure);
        EldaRaCore.HandleGMCmd(msg);

        m_noGetCoin.SetActive(true);
        m_getCoin.SetActive(false);
    }
    private void SetData(SalaryData data)
    {
        // Skips when either object was not found or the window has already been hidden.
        if (m_getCoin != null && m_noGetCoin != null)
        {
            m_getCoin.SetActive(data.m_get);
            m_noGetCoin.SetActive(!data.m_get);
        }
    }
    private void HideUI()
    {
        if (m_go != null)
        {
            // Only the window created by the latest load is destroyed. The bundle is released even
            // when no window is open.
            GameObject.Destroy(m_go);
            m_getCoin = null;
            m_noGetCoin = null;
            m_go = null;
        }
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(m_goStr);
    }
}
public class SalaryData
{
    /// <summary>
    /// These fields stay -1, and m_get stays true, when the activity pack is missing.
    /// </summary>
    public int m_lastWeekContrib = -1; // 上周贡献
    public int m_lastWeekCoin = -1; // 上周工资

    public int m_curWeekCoin = -1;   // 这周工资
    public int m_curWeekContrib = -1; // 这周贡献

    public bool m_get = true;
    public SalaryData()
    {
        GameClient.SFamilyPlayer_Active activePack = GameClient.game_client_.family_player_active_;
        // The daily contribution is read before the pack check and later cast to int for the
        // current-week count.
        float contrib = GameClient.game_client_.family_player_.family_contrib_daily_;
        if (activePack != null)
        {
            m_lastWeekCoin = activePack.last_week_salary;
            m_lastWeekContrib = activePack.last_week_contrib;

            m_curWeekCoin = (int)activePack.salary_;
            m_curWeekContrib = (int)contrib;
            // Claimable only when get_salary_ is not 1 and the salary is non-zero. A salary of 50
            // with get_salary_ 0 gives true, and a salary of 0 gives false.
            m_get = activePack.get_salary_ != 1 && activePack.salary_ != 0;
        }
    }
}
