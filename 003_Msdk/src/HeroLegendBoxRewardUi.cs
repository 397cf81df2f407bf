/*
 * Shows a chest-reward screen that reuses the diamond, open-button and chest-grid widgets, limits
 * the grid to a stored range of story indices, and adds a tips label and a next button. SetData
 * saves startIndex and endIndex before it rebuilds the grid. SetStoryData reads those saved
 * fields, so a later call on its own keeps the last range that was set.
 */
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

public class HeroLegendBoxRewardUI
{
    public GameObject m_root;
    private HeroLegendBoxDiamondUI m_diamondUi;
    private HeroLegendBoxBottomBtnsUI m_bottomBtnsUi;
    private HeroLegendBoxCenterUI m_centerUi;
    private GameObject Btn_Next;
    private UILabel Label_Tips;
    /// <summary>
    /// These bounds are inclusive and are clamped to the list inside HeroLegendBoxCenterUI.SetData.
    /// They are set only through SetData.
    /// </summary>
    private int m_startIndex;
    private int m_endIndex;

    public HeroLegendBoxRewardUI(IHeroLegendSysCallback callback)
    {
        m_root = PubMethod.GetInstanceGObyPath("HeroLegendSys/HeroLegendBoxReward", EldaRaCore.GetIntance().GetUICameraGO());
        m_diamondUi = new HeroLegendBoxDiamondUI(TGCommonFunc.GetGameObjectByName(m_root, "Diamond"), callback);
        m_bottomBtnsUi = new HeroLegendBoxBottomBtnsUI(TGCommonFunc.GetGameObjectByName(m_root, "Bottom_Btns"), callback);
        m_bottomBtnsUi.SetIndex(-1);//-1拿所有玩家可以拿的
        m_centerUi = new HeroLegendBoxCenterUI(TGCommonFunc.GetGameObjectByName(m_root, "Center"), callback);
        Btn_Next = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Next");
        Label_Tips = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Tips");
        TGCommonFunc.AddBtnMsg(Btn_Next, (GameObject gg) => callback.OnBoxRewardNext());
    }
    public GameObject gameObject { get { return m_root; } }
    /// <summary>
    /// The center widget is destroyed before the root so that its pooled chest items are released
    /// first.
    /// </summary>
    public void Destroy()
    {
        if (m_centerUi != null)
        {
            m_centerUi.Destroy();
            m_centerUi = null;
        }
        if (m_root != null)
        {
            GameObject.Destroy(m_root);
            m_root = null;
        }
    }

    public void Enable(bool enable)
    {
        if (m_root != null)
        {
            m_root.SetActive(enable);
        }
    }

    public void SetData(List<SGeneralStoryData> dataList, int diamond, string tips, int startIndex, int endIndex, List<string> costStrList, bool enableBottomBtns)
    {
        // These must be assigned before SetStoryData runs, because it reads them to choose which
        // part of the list to show.
        m_startIndex = startIndex;
        m_endIndex = endIndex;
        SetStoryData(dataList);
        SetDiamond(diamond);
        Label_Tips.text = tips;
        SetBottomBtnsCost(costStrList);
        ShowBottomBtns(enableBottomBtns);
    }

    public void SetDiamond(int diamond)
    {
        m_diamondUi.SetDiamond(diamond);
    }

    public void SetStoryData(List<SGeneralStoryData> dataList)
    {
        m_centerUi.SetData(dataList, m_startIndex, m_endIndex);
    }

    public void SetBottomBtnsCost(List<string> costStrList)
    {
        m_bottomBtnsUi.SetCost(costStrList);
    }

    public void ShowBottomBtns(bool enable)
    {
        m_bottomBtnsUi.Enable(enable);
    }
}
