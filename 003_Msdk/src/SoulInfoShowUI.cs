/*
 * Manages the war soul info panel. It clones the cached SoulInfoCommonalityPanel prefab under the
 * parent and gives that instance to two sub-panels that share one callback. ChangeSoul switches
 * the two panels on and off in opposite directions. It fills the activation panel with the
 * checklist from SoulDataHelp for an inactive soul, and the commonality panel for an active one.
 * Exit destroys the sub-panels before the root object and clears their fields, after which the
 * effect methods do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class SoulInfoShowUI
{
    GameObject m_go;
    private SoulInfoCommonalityPanel m_commonalityUI;
    private ActivePanel m_activePanel;
    private GameObject m_shade;

    float x = 0;
    float y = 0;

    #region 外部方法
    public SoulInfoShowUI(GameObject parent, System.Action<int, bool> call)
    {
        // The prefab is taken from SoulSys.m_ObjDic under this path key; the as cast gives null if
        // that entry is not a GameObject.
        m_go = PubMethod.GetInstanceGobyPrefab(SoulSys.m_ObjDic["PlayerSys/SoulSys/SoulInfoCommonalityPanel"] as GameObject, parent);
        m_shade = TGCommonFunc.GetGameObjectByName(m_go, "Sprite_shade") as GameObject;
        m_commonalityUI = new SoulInfoCommonalityPanel(m_go, call);
        m_activePanel = new ActivePanel(m_go, call);
    }

    public void ChangeSoul(int type, EWarSoulAttriType attriType, bool isActive)
    {
        m_activePanel.SetActive(!isActive);  
        m_commonalityUI.SetActive(isActive);
        if(!isActive)
        {
            bool active = false;
            List<ActiveItemData> datas = SoulDataHelp.GetActiveDataBySoulId(type, out active);
            m_activePanel.SetData(datas, type);
        }
        else
        {
            ChangeInfoSoul(isActive?1:0, type, attriType);
        }
    }

    public void PlayStrengthenFxu()
    {
        if (m_commonalityUI != null)
        {
            m_commonalityUI.PlayStrengthenFxu();
        }
    }

    public void PlayUpStarFxu()
    {
        if (m_commonalityUI != null)
        {
            m_commonalityUI.PlayUpStarFxu();
        }
    }

    public void PlayAttriFxu()
    {
        if (m_commonalityUI != null)
        {
            m_commonalityUI.PlayAttrsUpFxu();
        }
    }

    public void PlayStarUp()
    {
        if (m_commonalityUI != null)
        {
            m_commonalityUI.playStarUp();
        }
    }

    public void ShadeActive(bool active)
    {
        if (m_shade != null)
        {
            m_shade.SetActive(active);
        }
    }
  #endregion

    void ChangeInfoSoul(int active, int type, EWarSoulAttriType operation)
    {
        List<SWarSoulActive> list;
        game_client_.getWarSoulActiveAll(out list);
        SWarSoulActive t = new SWarSoulActive();
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].id_ == type)
            {
                t = list[i];
            }
        }

        // type is the soul id, and only it and the operation reach the panel.
        m_commonalityUI.SetData(type, operation);
    }

    public void Exit()
    {
        if (m_commonalityUI != null)
        {
            m_commonalityUI.DestroyPanel();
            m_commonalityUI = null;
        }

        if (m_activePanel != null)
        {
            m_activePanel.DestroyPanel();
            m_activePanel = null;
        }

        if (m_go != null)
        {
            GameObject.Destroy(m_go);
            m_go = null;
        }
    }
}
