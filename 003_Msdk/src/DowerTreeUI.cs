/*
 * Builds and refreshes one talent tree page. resetUI instantiates the page prefab from stageQuick
 * under parent. It then walks the "Dower" node's children as lines and their children as
 * attributes, styling each node whose line and attribute index match an entry in the client's
 * level list. Clicking a node stores lineID and attrID and passes a SelectedDowerData built from
 * fresh client data to the IArtifactSys callback. lastValues keeps the previous level list so that
 * a later refresh can play the unlock effect. ShowUI must run before any refresh with isOnec
 * false, because that comparison reads lastValues.
 */
using System.Collections.Generic;
using UnityEngine;

public class DowerTreeUI
{
    /// <summary>
    /// Keyed by tree page index; holds the prefab for each page.
    /// </summary>
    private Dictionary<int, GameObject> stageQuick;  //天赋树的Go缓存
    public GameObject gameObject;

    private GameObject parent;   //天赋树的Parent  天赋二级界面
    private GameObject powerList;  //天赋树

    //天赋树的左边界面信息
    private int treePage = 0;  //第几类天赋树
    /// <summary>
    /// Reset to 0 on every rebuild, so node (0,0) is the default selection.
    /// </summary>
    private int lineID = 0;  //当前选择哪一条
    private int attrID = 0;  //当前选择哪个属性

    //天赋树信息
    private UIAtlas atlas_bright;
    /// <summary>
    /// Used for locked nodes, those with a level below zero.
    /// </summary>
    private UIAtlas atlas_gray;

    private IArtifactSys callBack;
    private GameObject FXU_Jiesuo;
    //天赋树Value信息
    private List<GameClient.SSpeWeaponTalentLevel> lastValues; //用于记录变化前的数值（已激活又没激活的需要播放特效）

    public DowerTreeUI(GameObject parent, Dictionary<int,GameObject> dic,IArtifactSys callBack,GameObject FXU_Jiesuo)
    {
        this.parent = parent;
        this.stageQuick = dic;
        this.atlas_bright = PubMethod.GetAtlasByAtlasName("Artifact_Atlas", false, false);
        this.atlas_gray = PubMethod.GetAtlasByAtlasName("Artifact_Atlas", false, true);
        this.callBack = callBack;
        this.FXU_Jiesuo = FXU_Jiesuo;
    }

    public void ShowUI(int page)  //page=0 默认第一个
    {
        treePage = page;
        resetUI(true,true, true);
    }

    /// <summary>
    /// isShow rebuilds the instance and resets the selection. isOnec false enables the
    /// unlock-effect comparison against lastValues. isSave stores the fetched list as lastValues
    /// for the next comparison.
    /// </summary>
    public void resetUI(bool isShow,bool isOnec,bool isSave) //第一个参数第一次调用为true，第二个参数判断是否是第一次的刷新
    {
        if (isShow)
        {
            Destroy();
            if (stageQuick.ContainsKey(treePage))
            {
                // If the page has no prefab, gameObject stays null after Destroy and the node walk
                // is skipped.
                gameObject = PubMethod.GetInstanceGobyPrefab(stageQuick[treePage], parent);
            }           

            lineID = 0;
            attrID = 0;
        }

        List<GameClient.SSpeWeaponTalentLevel> m_attrList = GameClient.game_client_.getWeaponTalentLevelAttr(treePage);
        if (gameObject != null)
        {
            powerList = TGCommonFunc.GetGameObjectByName(gameObject, "Dower");
            for (int i = 0; i < powerList.transform.childCount; i++)
            {
                for (int j = 0; j < powerList.transform.GetChild(i).transform.childCount; j++)
                {
                    if (m_attrList != null && m_attrList.Count > 0)
                    {
                        // Each node scans the whole list and stops at its first match; a node with
                        // no entry keeps its prefab look.
                        for (int k = 0; k < m_attrList.Count; k++)
                        {
                            if (m_attrList[k].m_lineIdx == i && m_attrList[k].m_attrIdx == j)
                            {
                                bool isFux = false;
                                if(!isOnec)
                                {
                                    // The old level is read by list position k, so lastValues must
                                    // list entries in the same order. Example: entry k was -1 and
                                    // is now 0, so the unlock effect plays on that node.
                                    if(m_attrList[k].m_level == 0 && lastValues[k].m_level < 0)
                                    {
                                        isFux = true;
                                    }
                                }
                                ShowDower(powerList.transform.GetChild(i).transform.GetChild(j).gameObject, m_attrList[k], isFux);
                                break;
                            }
                        }
                    }
                }
            }
        }

        if(!isShow)  //防止其他的天赋树的isopen不更新
        {
            // Only refreshes re-send the current selection, so the detail panel gets the updated
            // values.
            callBack.SelectedDower(GetSelectDowerData());
        }
    
        // When isSave is false, lastValues keeps the older snapshot for later comparisons.
        if(isSave)
        lastValues = m_attrList;
    }

    private void ShowDower(GameObject go, GameClient.SSpeWeaponTalentLevel power,bool isShowFux)
    {
        // The icon is the child named the same as the node itself.
        UISprite icon = TGCommonFunc.GetComponentByName<UISprite>(go, go.name);
        UISprite lineArrows = TGCommonFunc.GetComponentByName<UISprite>(go, "line");
        // "line2" is optional, hence the null checks below.
        UISprite lineArrows_2 = TGCommonFunc.GetComponentByName<UISprite>(go, "line2");
        UISprite levelBG = TGCommonFunc.GetComponentByName<UISprite>(go, "levelBG");
        UILabel levelBgLabel = TGCommonFunc.GetComponentByName<UILabel>(levelBG.gameObject, "Label");
        GameObject openFlag = TGCommonFunc.GetGameObjectByName(go, "isOpen");
        if(isShowFux)
        {
            // The effect is instantiated under the node, uses the node icon for its particle
            // renderer, and is destroyed by a timer after 2 seconds.
            GameObject fuxGo = PubMethod.GetInstanceGobyPrefab(FXU_Jiesuo,go);
            TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(fuxGo, fuxGo.name).m_useSprite = icon;
            TimerHelper.SetTimer(()=> 
            { 
                if(fuxGo != null)
                {
                    UnityEngine.Object.Destroy(fuxGo);
                    fuxGo = null;
                }
            }, 2f);
        }
        //未开启
        if (power.m_level < 0)
        {
            // Locked node: plain arrows, level badge hidden, lock flag shown and grey icon.
            lineArrows.spriteName = "shenqi_arrow_1_0";
            if (lineArrows_2 != null)
                lineArrows_2.spriteName = "shenqi_arrow_2_0";
            levelBG.gameObject.SetActive(false);
            openFlag.SetActive(true);
            icon.atlas = atlas_gray;
        }
        //开启了 ，第一次隐藏遮罩
        else
        {
            lineArrows.spriteName = "shenqi_arrow_1";
            if (lineArrows_2 != null)
                lineArrows_2.spriteName = "shenqi_arrow_2";
            levelBG.gameObject.SetActive(true);
            openFlag.SetActive(false);
            icon.atlas = atlas_bright;
            // The displayed level is m_level+1 out of 10. m_level 3 shows "4/10", and 9 or above
            // shows the full badge with no text.
            if (power.m_level + 1 >= 10)
            {
                levelBG.spriteName = "shenqi_quantity_3";
                levelBgLabel.text = string.Empty;
            }
            else
            {
                levelBG.spriteName = "shenqi_quantity_2";
                levelBgLabel.text = power.m_level + 1 + "/10";
            }
        }

        // The handler captures this node's entry, so a click selects that entry's line and
        // attribute index.
        TGCommonFunc.AddBtnMsg(go, delegate(GameObject btn)
        {
            lineID = power.m_lineIdx;
            attrID = power.m_attrIdx;
            callBack.SelectedDower(GetSelectDowerData());
        });
    }

    private SelectedDowerData GetSelectDowerData()
    {
        // Built from a fresh fetch rather than lastValues, so it reflects the current server-side
        // state held by the client.
        SelectedDowerData data = new SelectedDowerData();

        List<GameClient.SSpeWeaponTalentLevel> m_attrList = GameClient.game_client_.getWeaponTalentLevelAttr(treePage);
        GameClient.WeaponTalentAttr m_rightList = GameClient.game_client_.getWeaponTalentCell(treePage, lineID, attrID);

        data.Treepage = treePage;
        data.TreeLine = lineID;
        data.LineCount = attrID;
        // Stays -1 when no entry matches the selection, which is then treated as locked.
        int level = -1;

        if (m_attrList != null && m_attrList.Count > 0)
        {
            for (int i = 0; i < m_attrList.Count; i++)
            {
                if (m_attrList[i].m_lineIdx == lineID && m_attrList[i].m_attrIdx == attrID)
                {
                    level = m_attrList[i].m_level;
                    data.nowValue = m_attrList[i].m_curexp;
                }
            }
        }

        if (m_rightList != null)
        {
            if (level >= 0)
            {
                // Unlocked: the values come from the entry at index level. When m_attr_oper is
                // nonzero the value is multiplied by 100 before formatting, so 0.05 is shown as 5.
                data.Level = level;
                data.maxValue = m_rightList.m_attr_list[level].m_attr_maxexp;
                if (m_rightList.m_attr_oper == 0)
                {
                    data.desc = string.Format(m_rightList.m_attr_desc, m_rightList.m_attr_list[level].m_attr_value);
                }
                else
                {
                    data.desc = string.Format(m_rightList.m_attr_desc, m_rightList.m_attr_list[level].m_attr_value * 100);
                }
            }
            else
            {
                // Locked: maxValue is 0, and the description uses entry level+1, which is 0, the
                // first level's bonus.
                data.Level = level;
                data.maxValue = 0;
                if (m_rightList.m_attr_oper == 0)
                {
                    data.desc = string.Format(m_rightList.m_attr_desc, m_rightList.m_attr_list[level + 1].m_attr_value);
                }
                else
                {
                    data.desc = string.Format(m_rightList.m_attr_desc, m_rightList.m_attr_list[level + 1].m_attr_value * 100);
                }
            }
        }

        if (powerList != null)
            data.Icon = powerList.transform.GetChild(lineID).GetChild(attrID).GetComponent<UISprite>().spriteName;

        return data;
    }

    /// <summary>
    /// Removes only the page instance. OnDestroy also drops parent, the atlases and the callback
    /// for full teardown.
    /// </summary>
    public void Destroy()
    {
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
            powerList = null;
        }
    }

    public void OnDestroy()
    {
        Destroy();
        parent = null;
        powerList = null;
        atlas_bright = null;
        atlas_gray = null;
        callBack = null;
    }
}
