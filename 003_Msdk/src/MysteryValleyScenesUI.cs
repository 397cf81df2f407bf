/*
 * Builds the scene-selection panel. The constructor finds the panel, the remaining-count label,
 * the scroll buttons and three item slots. SetScenePanelData then starts a coroutine that creates
 * or reuses one MysterySceneInfoUI card per scene across frames. Each card stores its scene ID and
 * reports clicks back; the panel records that ID in the data manager and forwards it to the
 * IMysteryValleySys callback. The left and right buttons notify the callback and slide the clipped
 * info panel sideways within fixed bounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class MysterySceneInfoUI
{
    private GameObject m_sceneInfoGo;
    private UITexture m_role;
    private UILabel m_openLabel;
    private int m_sceneID;
    private System.Action<int> m_callBack;

    public MysterySceneInfoUI(GameObject go, System.Action<int> callBack)
    {
        m_sceneInfoGo = go;
        m_callBack = callBack;
        m_openLabel = TGCommonFunc.GetComponentByName<UILabel>(m_sceneInfoGo, MysteryValleyScenesUI.m_openLabelStr);
        m_role=TGCommonFunc.GetComponentByName<UITexture>(m_sceneInfoGo, MysteryValleyScenesUI.m_roleTexStr);

        TGCommonFunc.AddBtnMsg(m_sceneInfoGo, OnEnterScene, UIButtonMsg.Trigger.OnClick,TabooControlType.MystervaValleySys.OnEnterScene);
    }

    /// <summary>
    /// A scene ID of 0 hides the card and stops there. A closed scene shows the given openLabel
    /// text and a gray tint, while an open scene shows a fixed prompt and a white tint. The main
    /// texture is cleared, and the image comes from a material loaded by roleTextureName.
    /// </summary>
    public void SetSceneInfoData(int sceneID, string roleTextureName, string openLabel, bool open)
    {
        m_sceneInfoGo.SetActive(sceneID != 0);
        if (sceneID == 0)
            return;
        m_sceneID = sceneID;

        m_openLabel.text = open ? "点击前往":openLabel;
        m_role.mainTexture = null;
        m_role.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>(roleTextureName);

        m_role.color = open?Color.white:Color.gray;
    }

    public void Hide()
    {
        m_sceneInfoGo.SetActive(false);
    }

    private void OnEnterScene(GameObject go)
    {
        m_callBack.Invoke(m_sceneID);
    }
}

public class MysteryValleyScenesUI
{
    private const string m_scenesPanelStr = "ScenesPanel";
    private const string m_detalBtnStr = "Button_Detal";
    private const string m_sceneInfoStr = "SceneInfoPanel";
    private const string m_renderTextureStr = "RenderTexture";
    private const string m_label_residueDegree = "Label_Degree";
    public const string m_sceneInfoNameStr = "Label_SceneName";
    public const string m_openLabelStr = "Label_OpenTime";
    public const string m_forceTypeStr = "Sprite_ForceType";
    public const string m_bgStr = "Texture_Bg";
    public const string m_bgGrayStr = "Texture_BgGray";
    public const string m_roleTexStr = "Texture_Role";
    public const string m_rewardGridStr = "RewardGrid";
    
    private GameObject m_sceneGo;
    private List<MysterySceneInfoUI> m_sceneInfoList;
    private List<MysterySceneInfoData> m_dataList;
    private GameObject m_leftBtn;
    private GameObject m_rightBtn;
    private IMysteryValleySys m_callBack;
    private GameObject sceneInfoPanel;
    private UILabel m_label_residue_Degree;

    public MysteryValleyScenesUI(GameObject parent, IMysteryValleySys callBack)
    {
        m_callBack = callBack;
        m_sceneGo = TGCommonFunc.GetGameObjectByName(parent, m_scenesPanelStr);
     
        GameObject residueObj = TGCommonFunc.GetGameObjectByName(m_sceneGo, "Residue_Degree");
        m_label_residue_Degree = TGCommonFunc.GetComponentByName<UILabel>(residueObj, m_label_residueDegree);
        GameObject panelGo = TGCommonFunc.GetGameObjectByName(m_sceneGo, m_sceneInfoStr);
        m_leftBtn = TGCommonFunc.GetGameObjectByName(m_sceneGo, "Button_Left");
        m_rightBtn = TGCommonFunc.GetGameObjectByName(m_sceneGo, "Button_Right");
     
        TGCommonFunc.AddBtnMsg(m_leftBtn, OnLeftRightBtn, UIButtonMsg.Trigger.OnClick, TabooControlType.BasicNormal.LtBtn);
        TGCommonFunc.AddBtnMsg(m_rightBtn, OnLeftRightBtn, UIButtonMsg.Trigger.OnClick, TabooControlType.BasicNormal.LtBtn);

        m_sceneInfoList = new List<MysterySceneInfoUI>();
        sceneInfoPanel = panelGo;
        itemsGo = new List<GameObject>();
        // Collects exactly three slots, with suffixes 0 to 2. Each entry is the first child of its
        // slot, and both GetGOIndex and addSceneInfos index into this list.
        for (int i = 0; i < 3; i++)
        {
            itemsGo.Add(TGCommonFunc.GetGameObjectByName(m_sceneGo, "ExpeditionSkillPickItem" + i).transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Static, so the last count written by GetResidue_Degree is shared by every instance.
    /// </summary>
    public static string m_challegeCountVal = string.Empty;

    private List<GameObject> itemsGo;

    /// <summary>
    /// Maps the double-revenue system's current type to a slot and instantiates the tip under it at
    /// a fixed local offset. A type with no slot (index -1) shows nothing.
    /// </summary>
    public void ShowTips()
    {
        int sysType = DoubleRevenueSys.GetInstance().sysType;
        int index = GetGOIndex(sysType);

        if (index != -1)
        {
            GameObject go = PubMethod.GetInstanceGObyPath("DoubleRevenueSysPrefab/DoubleRevenueTipsCircleDown", itemsGo[index]);

            if (go != null)
            {
                go.transform.localPosition = new Vector3(24, 193, 0);
                go.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Returns 0, 1 or 2 for the three valley levels and -1 for any other type. The result indexes
    /// itemsGo, which holds three entries.
    /// </summary>
    private int GetGOIndex(int type)
    {
        int index = -1;

        switch (type)
        {
            case (int)ELimitSystemType.MYSTERY_VALLEY_LEVEL_1:
                index = 0;//加胄（孟德）
                break;
            case (int)ELimitSystemType.MYSTERY_VALLEY_LEVEL_2:
                index = 1;//吕布 
                break;
            case (int)ELimitSystemType.MYSTERY_VALLEY_LEVEL_3:
                index = 2;
                break;
            default:
                break;

        }
        return index;
    }


    /// <summary>
    /// Fills one card per frame after waiting a frame, reusing earlier cards and hiding surplus
    /// ones. itemsGo has only three slots, so further new cards are placed under the scene info panel.
    /// It signals the guide when done.
    /// </summary>
    IEnumerator addSceneInfos()
    {
        // The first yield returns control to SetScenePanelData, so no card is built until the next
        // frame.
        yield return 1;

        GameObject sceneInfoGo = TGCommonFunc.GetGameObjectByName(m_sceneGo, m_sceneInfoStr);
        if (m_dataList != null)
        {
            int i = 0;
            for (; i < m_dataList.Count; i++)
            {
                if (m_sceneInfoList.Count > i)//复用
                {
                    m_sceneInfoList[i].SetSceneInfoData(m_dataList[i].m_sceneID, m_dataList[i].m_role,m_dataList[i].m_openLabel,m_dataList[i].m_open);
                }
                else//新生成
                {
                    // Card i is parented to slot i while i is below 3; later cards go under the
                    // scene info panel. For example, with five scenes, cards 0 to 2 use the slots
                    // and cards 3 and 4 use the panel.
                    GameObject obj = PubMethod.GetInstanceGObyPath("MysteryValleySys/MysteryValleySceneInfo", i < itemsGo.Count ? itemsGo[i] : sceneInfoGo);

                    MysterySceneInfoUI infoUI = new MysterySceneInfoUI(obj, OnEnterScene);
                    
                    infoUI.SetSceneInfoData(m_dataList[i].m_sceneID, m_dataList[i].m_role, m_dataList[i].m_openLabel, m_dataList[i].m_open);
                    m_sceneInfoList.Add(infoUI);
                }
                // The grid is repositioned after each card so the layout grows frame by frame.
                sceneInfoGo.GetComponent<UIGrid>().Reposition();
           
                yield return 1;
            }
            // i continues from m_dataList.Count, so only the cards beyond the new list are hidden.
            // They stay in m_sceneInfoList and are reused when a longer list arrives.
            for (; i < m_sceneInfoList.Count; i++)
            {
                m_sceneInfoList[i].Hide();
            }
        }
        // Also runs when m_dataList is null, so the guide is released once the coroutine reaches
        // its end.
        GuideSys.GetInstance().AnsycFinish();
    }

    public void SetScenePanelData(List<MysterySceneInfoData> dataList, bool canChange, bool hideLeft, bool hideRight)
    {
        m_sceneGo.SetActive(true);
        m_leftBtn.SetActive(!hideLeft);
        m_rightBtn.SetActive(!hideRight);
        m_dataList = dataList;
        EldaRaCore.GetIntance().StopCoroutine(addSceneInfos());
        EldaRaCore.GetIntance().StartCoroutine(addSceneInfos());


        // The final arrow visibility depends only on the list size: both arrows show when there
        // are more than three scenes. This replaces the values from hideLeft and hideRight set
        // above.
        m_leftBtn.SetActive(dataList.Count>3);
        m_rightBtn.SetActive(dataList.Count > 3);
    }

    public void GetResidue_Degree(MysterySceneFieldPanelData data)
    {
        // Keeps the count text in the static field as well as showing it on the label.
        m_challegeCountVal = data.m_challegeCountVal;
        m_label_residue_Degree.text = m_challegeCountVal;        
    }
   

    public void HideScenePanel()
    {
        m_sceneGo.SetActive(false);
    }

    #region private

    /// <summary>
    /// The clicked scene is recorded in the data manager before the callback runs, so it is set
    /// even when the system then finds the scene closed.
    /// </summary>
    private void OnEnterScene(int sceneID)
    {
        EldaRaCore.GetIntance().GetDataMgr().m_currOtherSceneType = sceneID;
        m_callBack.OnEnterScene(sceneID);
    }

    //奇遇详情界面的左右按钮
    private void OnLeftRightBtn(GameObject go)
    {
        // The callback is notified before the bounds check, so it runs even when the panel does
        // not move.
        m_callBack.OnLeftRightBtn(go.name == "Button_Left");
        bool left = go.name == "Button_Left" ? true: false;
        Vector2 clipOffset =sceneInfoPanel.GetComponent<UIPanel>().clipOffset;
        Vector3 localPos = sceneInfoPanel.transform.localPosition;
        // Each move shifts the clip offset by shiftX and the panel position by the opposite
        // amount, which keeps the visible content aligned. For example, at x = -600 a left click
        // passes the check and moves the panel to -285, with the clip offset reduced by 315.
        float shiftX = left ? -315 : 315;

        // A left move is allowed only while x is at most -500, and a right move only while x is at
        // least -1100.
        if (left && localPos.x > -500) { return; }
        if (!left && localPos.x < -1100) { return; }


        sceneInfoPanel.GetComponent<UIPanel>().clipOffset = new Vector2(clipOffset.x + shiftX, clipOffset.y);
        sceneInfoPanel.transform.localPosition = new Vector3(localPos.x - shiftX, localPos.y, localPos.z);
    }

   #endregion

}
