/*
 * One clickable badge cell in the badge list. The constructor starts an asynchronous load of the
 * cell prefab. When the prefab arrives, OverLoadBundle instantiates it under the parent, binds the
 * click to report the badge id and applies the most recently set data. SetBadgeData may be called
 * before the load finishes, in which case it only stores the data until the UI exists.
 */
using System;
using EVDEFEN.Data;
using UnityEngine;
using UObject = UnityEngine.Object;

public class FamilyBadgeInfo
{
    GameObject m_ui;
    UISprite m_badge;
    private Action<int> m_callBack = null;
    private int m_badgeID;
    private FamilySysBadgeData m_data;

    public FamilyBadgeInfo(GameObject parent, FamilySysBadgeData data, Action<int> callBack)
    {
        m_callBack = callBack;
        m_data = data;
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(
            FamilyBadgeUI.m_badgeInfoPath, AssetType.AT_Ui, OverLoadBundle, parent, data);
    }

    private void OverLoadBundle(UObject bundle, params object[] _params)
    {
        // The parameters arrive in the order the constructor passed them, parent first and data
        // second. m_data is applied rather than this value, so data set during the load wins.
        FamilySysBadgeData data = (FamilySysBadgeData)_params[1];
        GameObject parent = (GameObject)_params[0];

        m_ui = PubMethod.GetInstanceGobyPrefab((GameObject)bundle, parent);

        TGCommonFunc.AddBtnMsg(m_ui,
        delegate (GameObject obj)
        {
            // m_badgeID is read at click time, so it reflects the latest SetBadgeData.
            if (m_callBack != null)
            {
                m_callBack(m_badgeID);
            }
        });

        m_badge = TGCommonFunc.GetComponentByName<UISprite>(m_ui, FamilyBadgeUI.m_badgeSprStr);

        SetBadgeData(m_data);
    }

    public void SetBadgeData(FamilySysBadgeData data)
    {
        m_data = data;
        if (m_ui == null)
        {
            return;
        }

        // Null data hides the cell; FamilyBadgeUI uses this to hide cells beyond the end of a
        // shorter list.
        SetActive((data != null));
        if (data == null)
        {
            return;
        }

        m_badgeID = data.id;

        // The atlas is reloaded only when its name differs, and the old one is kept if the load
        // returns null. The sprite name is then set with blank characters removed.
        if (m_badge.atlas.name != data.AtlasName)
        {
            GameResourceMgr rescMgr = EldaRaCore.GetIntance().GetResourceMgr();
            UIAtlas atlas = rescMgr.GetResourceByPath<UIAtlas>(data.AtlasPath);
            if (atlas != null)
            {
                m_badge.atlas = atlas;
            }
        }
        m_badge.spriteName = TGCommonFunc.RemoveBlankChar(data.SpriteName);
    }

    public void SetActive(bool active)
    {
        m_ui.SetActive(active);
    }
}
