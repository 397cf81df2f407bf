/*
 * Builds one row of the member list. The constructor starts an asynchronous load of the row prefab
 * under the given parent. OverLoadBundle then instantiates it, caches its labels and sprites, and
 * makes the whole row clickable. SetData fills the row from a FamilyMemberData and starts a second
 * load for the head material; SetSelect recolours the background. Both use m_ui, so they must run
 * only after the load callback has fired.
 */
using UnityEngine;
using System;


public class FamilySysChamberMemberUI
{
    private GameObject m_ui;

    private UISprite m_background;
    private UISprite m_vip;
    private UITexture m_headIcon;
    private UILabel m_name;    
    private UILabel m_level;
    private UILabel m_rank;
    private UILabel m_week;
    private UILabel m_have;
    private UILabel m_onLineTiem;

    private Action<long> m_callBack;

    private int m_index;
    private long m_id;
    /// <summary>
    /// On a null parent or callback the constructor logs and returns without loading, leaving every
    /// field null.
    /// </summary>
    public FamilySysChamberMemberUI(GameObject parent, Action<long> callBack)
    {
        if(parent == null)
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
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("FamilySys/FamilySysChamber/MemberInfo",
                                                                        AssetType.AT_Ui, OverLoadBundle, parent);
    }

    private void OverLoadBundle(UnityEngine.Object bundle, params object[] _params)
    {
        // The load must carry exactly one extra argument, the parent passed in the constructor;
        // otherwise the row is never built.
        if(_params == null || _params.Length != 1)
        {
            return;
        }

        m_ui = PubMethod.GetInstanceGobyPrefab(bundle as GameObject, _params[0] as GameObject);

        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_Name");
        m_level = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_Level");
        m_rank = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_Rank");
        m_vip = TGCommonFunc.GetComponentByName<UISprite>(m_ui, "VipValue");
        m_onLineTiem = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_CurContribution");
        m_week  = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_WeekContribution");
        m_headIcon = TGCommonFunc.GetComponentByName<UITexture>(m_ui, "head");
        m_background = TGCommonFunc.GetComponentByName<UISprite>(m_ui, "Sprite_Background");
        m_have = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_HistroyContribution");
        // The click reads m_id when it happens, so it reports whichever member SetData assigned
        // last.
        TGCommonFunc.AddBtnMsg(m_ui, (go)=>
        {
            m_callBack(m_id);
        });
    }

    public void SetData(Family.FamilySysChamber.FamilyMemberData memberData,int index)
    {
        // Null data hides the row instead of clearing its fields.
        if (memberData == null)
        {
            m_ui.SetActive(false);
            return;
        }

        m_ui.SetActive(true);

        m_name.text = memberData.m_memberName;
        m_level.text = memberData.m_memberLevel.ToString() + "级";
        m_rank.text = memberData.m_post;
        m_id = memberData.m_playerID;

        UISprite vip_Two = TGCommonFunc.GetComponentByName<UISprite>(m_vip.gameObject, "Sprite");
        m_index = index;

        // VIP levels of 10 or more are drawn as two digit sprites. For example, 12 sets vip_1 on
        // m_vip and vip_2 on its child Sprite; below 10 the second sprite is hidden.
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

        // The lastLogin text is shown as given.
        m_onLineTiem.text = memberData.m_lastLogin;
        m_week.text = memberData.m_week.ToString();
        m_have.text = memberData.m_histroy.ToString();

        m_vip.gameObject.SetActive(false);
        m_vip.gameObject.SetActive(true);

        // The old head is cleared before loading, so the previous member's head disappears at
        // once. A head id of 0 leaves the head blank.
        m_headIcon.mainTexture = null;
        m_headIcon.material = null;
        if(memberData.m_head_id!=0)
        {
            string iconname = PubMethod.GetPlayerTextureIconById(memberData.m_head_id);
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(iconname, AssetType.AT_Material, OverLoadMaerial);
        }
    }

    private void OverLoadMaerial(UnityEngine.Object bundle, params object[] _params)
    {
        m_headIcon.material = bundle as UnityEngine.Material;
    }

    public void SetSelect(long selectID)
    {
        if (!m_ui.activeSelf)
        {
            return;
        }

        // The selected member gets bar_astrology_0. Other rows alternate by index parity: index 3
        // gets bar_astrology_1 and index 4 gets bar_astrology_2. Hidden rows are skipped.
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
