/*
 * Builds one row of the online-member list, showing only name, level, post, VIP and a background.
 * The constructor starts an asynchronous prefab load. OverLoadBundle instantiates the prefab under
 * the parent and caches its widgets. SetData fills the row and SetSelect colours it. Both
 * dereference m_ui, so they need the load to have finished.
 */
using UnityEngine;
using System;

public class FamilySysChamberOnLineUI
{

    private GameObject m_ui;

    private UISprite m_background;
    private UILabel m_name;
    private UILabel m_level;
    private UILabel m_rank;
    private UISprite m_vip;

    private long m_id;

    private Action<long> m_callBack;

    private int m_index;

    /// <summary>
    /// A null parent or callback logs an error and skips loading, so no widgets are ever cached.
    /// </summary>
    public FamilySysChamberOnLineUI(GameObject parent, Action<long> callBack)
    {
        if (parent == null)
        {
            EldaRaCore.LogError("parent is null !!");
            return;
        }

        if (callBack == null)
        {
            EldaRaCore.LogError("callBack is null!!");
            return;
        }

        m_callBack = callBack;
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("FamilySys/FamilySysChamber/OnLinePlayerInfo",
    AssetType.AT_Ui, OverLoadBundle, parent);
    }

    private void OverLoadBundle(UnityEngine.Object bundle, params object[] _params)
    {
        // Exactly one extra argument, the parent, must arrive with the loaded bundle; otherwise
        // the row is not built.
        if (_params == null || _params.Length != 1)
        {
            return;
        }

        m_ui = PubMethod.GetInstanceGobyPrefab(bundle as GameObject, _params[0] as GameObject);

        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_Name");
        m_level = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_Level");
        m_rank = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_Rank");
        m_vip = TGCommonFunc.GetComponentByName<UISprite>(m_ui, "VipValue");
        m_background = TGCommonFunc.GetComponentByName<UISprite>(m_ui, "Sprite_Background");

        // The handler reads m_id when the click happens, so it reports the member from the latest
        // SetData.
        TGCommonFunc.AddBtnMsg(m_ui, (go)=>
        {
            m_callBack(m_id);
        });
    }

    public void SetData(Family.FamilySysChamber.FamilyMemberData memberData, int index)
    {
        // Null data hides the row and leaves its previous values in place.
        if (memberData == null)
        {
            m_ui.SetActive(false);
            return;
        }

        m_ui.SetActive(true);

        m_name.text = memberData.m_memberName;
        m_level.text = memberData.m_memberLevel + "级";
        m_rank.text = memberData.m_post;
        m_id = memberData.m_playerID;

        UISprite vip_Two = TGCommonFunc.GetComponentByName<UISprite>(m_vip.gameObject, "Sprite");
        m_index = index;

        // Same two-digit VIP scheme: 25 shows vip_2 and vip_5. Levels under 10 hide the second
        // sprite.
        if (memberData.m_vip < 10)
        {
            m_vip.spriteName = ("vip_" + memberData.m_vip).ToString();
            vip_Two.gameObject.SetActive(false);
        }
        else
        {
            m_vip.spriteName = ("vip_" + memberData.m_vip / 10).ToString();
            vip_Two.gameObject.SetActive(true);
            vip_Two.spriteName = ("vip_" + memberData.m_vip % 10).ToString();
        }
        m_index = index;
    }
    public void SetSelect(long selectID)
    {
        if (!m_ui.activeSelf)
        {
            return;
        }

        // The selected row uses bar_astrology_0. Others alternate by index, so odd indexes get
        // bar_astrology_1 and even ones get bar_astrology_2.
        string name = string.Empty;
        if (m_id == selectID)
        {
            name = "bar_astrology_0";
        }
        else if (m_index % 2 == 1)
        {
            name = "bar_astrology_1";
        }
        else
        {
            name = "bar_astrology_2";
        }

        m_background.spriteName = name;
    }
}
