/*
 * A pop-up panel of actions for one family member, with a submenu for appointing them to a rank.
 * The constructor starts an async load of the appoint-item prefab, and OverBundle wires every
 * control only after that load arrives, so SetShowBtns and ShowBtns need the load to have finished
 * first. SetShowBtns fills the panel for one player, sizes the backgrounds and requests the head
 * material. ShowBtns opens the submenu. Function buttons call m_handles by button type, and
 * appoint items call m_appoints with the chosen rank id, both using the player id stored by the
 * latest SetShowBtns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Family.FamilySysChamber;

public class FamilyChamberFuncBtns
{
    public const string m_funcGroupStr = "FamilySys/FamilySysChamber/FuncGroup";
    const string m_spriteBgStr = "Sprite_Bg";
    const string m_timeStr = "Label_Time";
    const string m_stateStr = "Label_State";
    const string m_levStr = "Label_Level";
    const string m_headSprStr = "Sprite_Head";
    const string m_chatBtnStr = "Button_Chat";
    const string m_appointBtnStr = "Button_Appoint";
    const string m_addFriendBtnStr = "Button_AddFriend";
    const string m_kickOutBtnStr = "Button_DisMiss";
    const string m_dismissBtnStr = "Button_KickOut";
    const string m_btnsStr = "Btns";
    const string m_leaderBtnStr = "Button_Leader";
    const string m_assistBtnStr = "Button_Assist";
    const string m_elderBtnStr = "Button_Elder";
    const string m_eliteBtnStr = "Button_Elite";
    const string m_baseBtnStr = "Button_Base";
    /// <summary>
    /// The "Container" child is both the click-to-close area and the parent in which the
    /// background, labels, head texture and Btns submenu are looked up.
    /// </summary>
    const string m_closeBtnStr = "Container";
    public const string m_buttonPanelStr = "ButtonPanel";
    public const string m_gridStr = "Grid";

    /// <summary>
    /// Height added to the background per visible function button, for example 3 functions add 25 +
    /// 3 * 87 = 286 to the base height.
    /// </summary>
    const int m_gridHight = 87;
    /// <summary>
    /// Height per rank entry in the appoint submenu background: 15 + count * 75, capped at 520.
    /// </summary>
    const int m_btnsgridHight = 75;

    GameObject m_ui;
    UISprite m_bgSpr;
    UILabel m_time;
    UILabel m_state;
    UILabel m_lev;
    UITexture m_head;
    GameObject m_btns;
    UISprite m_btnsSprBg;
    UIGrid m_btnsGrid;
    UIGrid m_appointGrid;

    UISprite  m_vipLeft;
    UISprite m_vipRight;

    /// <summary>
    /// Height of m_bgSpr as loaded, captured once so each resize starts from the same base instead
    /// of adding to the previous result.
    /// </summary>
    int m_bgSprHight;
    /// <summary>
    /// Player the panel currently acts on; callbacks read it at click time, so they use the value
    /// from the most recent SetShowBtns.
    /// </summary>
    long m_playerID;

    /// <summary>
    /// Function buttons keyed by FamilyMemberBtnType as int; the click handlers also search it to
    /// map a clicked GameObject back to its type.
    /// </summary>
    Dictionary<int,GameObject> m_btnsDic;

    /// <summary>
    /// Appoint items created so far, keyed by rank id; entries are added across calls and only
    /// hidden later, never removed until Destory.
    /// </summary>
    Dictionary<int, GameObject> m_memberLevelDic;

    Dictionary<int, FamilyMemberFuncDelegate> m_handles;
    FamilyMemberFuncDelegate m_appoints;

    /// <summary>
    /// Set by ShowBtns and cleared by SetShowBtns; the grid's onReposition handler acts only while
    /// it is true.
    /// </summary>
    bool m_showBtns;

    UnityEngine.Object m_btnItemObj;

    /// <summary>
    /// Initializes a new instance of the <see cref="FamilyChamberFuncBtns"/> class.
    /// </summary>
    /// <param name="ui">U.</param>
    /// <param name="handles">Handles.</param>
    public FamilyChamberFuncBtns(GameObject ui,Dictionary<int,FamilyMemberFuncDelegate> handles, FamilyMemberFuncDelegate appoints)
    {
        m_ui = ui;
        m_handles = handles;
        m_appoints = appoints;

        // OverBundle receives the loaded prefab; until it runs, most fields stay null.
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("FamilySys/FamilySysChamber/AppointBtn", AssetType.AT_Ui, OverBundle);
    }

    void OverBundle(UnityEngine.Object bundle, object[] _params)
    {
        if (bundle == null)
        {
            // A failed load leaves every control unwired and the dictionaries null.
            return;
        }
        m_btnItemObj = bundle;

        GameObject closeGo = TGCommonFunc.GetGameObjectByName(m_ui, m_closeBtnStr);
        TGCommonFunc.AddBtnMsg(closeGo, delegate(GameObject go)
        {
            SetActive(false);
        });

        m_bgSpr = TGCommonFunc.GetComponentByName<UISprite>(closeGo, m_spriteBgStr);
        m_time = TGCommonFunc.GetComponentByName<UILabel>(closeGo, m_timeStr);
        m_state = TGCommonFunc.GetComponentByName<UILabel>(closeGo, m_stateStr);
        m_lev = TGCommonFunc.GetComponentByName<UILabel>(closeGo, m_levStr);
        m_head = TGCommonFunc.GetComponentByName<UITexture>(closeGo, m_headSprStr);

        m_btns = TGCommonFunc.GetGameObjectByName(closeGo, m_btnsStr);
        // m_btns is the appoint submenu, and its own Sprite_Bg is resized by rank count in
        // SetShowBtns.
        m_btnsSprBg = TGCommonFunc.GetComponentByName<UISprite>(this.m_btns, m_spriteBgStr);

        m_btnsGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_ui, m_buttonPanelStr);

        m_appointGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_ui, m_gridStr);

        m_vipLeft = TGCommonFunc.GetComponentByName<UISprite>(m_ui,"Sprite_Left");
        m_vipRight = TGCommonFunc.GetComponentByName<UISprite>(m_ui, "Sprite_Right");

        m_btnsDic = new Dictionary<int, GameObject>()
        {
            {(int)FamilyMemberBtnType.AddFriend,TGCommonFunc.GetGameObjectByName(m_ui,m_addFriendBtnStr)},
            {(int)FamilyMemberBtnType.Chat,TGCommonFunc.GetGameObjectByName(m_ui,m_chatBtnStr)},
            {(int)FamilyMemberBtnType.Appoint,TGCommonFunc.GetGameObjectByName(m_ui,m_appointBtnStr)},
            {(int)FamilyMemberBtnType.KickOut,TGCommonFunc.GetGameObjectByName(m_ui,m_kickOutBtnStr)},
            {(int)FamilyMemberBtnType.Dismiss,TGCommonFunc.GetGameObjectByName(m_ui,m_dismissBtnStr)},
            {(int)FamilyMemberBtnType.CheckTeam,TGCommonFunc.GetGameObjectByName(m_ui,"Button_CheckTeam")}
        };
        foreach (var item in m_btnsDic)
        {
            // Every button shares this handler, which finds its type by searching m_btnsDic for
            // the clicked object.
            TGCommonFunc.AddBtnMsg(item.Value, delegate(GameObject go)
           {
               int type = -1;

               foreach (var sub in m_btnsDic)
               {
                   if (sub.Value == go)
                   {
                       type = sub.Key;
                       break;
                   }
               }
               if (type != -1 && m_handles != null)
               {
                   // m_handles needs an entry for each type that can become visible, because the
                   // indexer throws on a missing key.
                   m_handles[type](m_playerID);
               }
           });

        }

        m_memberLevelDic = new Dictionary<int, GameObject>();

        // The panel starts hidden and is shown by SetShowBtns.
        m_ui.SetActive(false);

        if (m_btns)
            m_btns.SetActive(false);

        // The background height is recorded only when the sprite exists; otherwise the base stays
        // 0.
        if (m_bgSpr)
            m_bgSprHight = m_bgSpr.height;

    }

    public void SetActive(bool active)
    {
        // Opening or closing always collapses the submenu; it reopens only through ShowBtns.
        m_ui.SetActive(active);

        if (m_btns)
            m_btns.SetActive(false);
    }


    /// <summary>
    /// Sets the show btns.
    /// </summary>
    /// <param name="funcList">Func list.</param>
    public void SetShowBtns(List<int> funcList, List<int> memberList, string time, string state, int head, long playerID, int lev,int vipLev)
    {
        // Clearing the flag stops an onReposition handler left by ShowBtns from reopening the
        // submenu during this refresh.
        m_showBtns = false;

        SetActive(true);

        m_playerID = playerID;

        foreach (var item in m_btnsDic)
        {
            // Only buttons whose type is in funcList stay visible, for example funcList {Chat,
            // AddFriend} hides Appoint, KickOut, Dismiss and CheckTeam.
            item.Value.SetActive(funcList.Contains(item.Key));
        }

        m_btnsGrid.repositionNow = true;

        for (var i = 0; i < memberList.Count; i++)
        {
            // Items are cached by rank id, so a rank seen in an earlier call reuses its existing
            // object.
            if (!m_memberLevelDic.ContainsKey(memberList[i]))
            {
                GameObject go = PubMethod.GetInstanceGobyPrefab((GameObject)m_btnItemObj, m_appointGrid.gameObject);
                TGCommonFunc.AddBtnMsg(go, delegate(GameObject obj)
                {
                    // The clicked item's rank is found by searching m_memberLevelDic for the
                    // object; it falls back to 0 if no entry matches.
                    int level = 0;
                    foreach (var item in m_memberLevelDic)
                    {
                        if (item.Value == obj)
                        {
                            level = item.Key;
                            break;
                        }
                    }
                    // The rank id is passed as the single element of the parameter list.
                    m_appoints(m_playerID, new List<object>() { level });
                });

                FamilySysRankLimitData rankLimitData = TGLocalDataManager.GetLocalDataMap<FamilySysRankLimitDataMap>().GetRankLimitData(memberList[i]);
                if (rankLimitData == null)
                {
                    return;
                }
                TGCommonFunc.GetComponentByName<UILabel>(go, "Label").text = rankLimitData.m_rankName;
                m_memberLevelDic.Add(memberList[i], go);
            }
        }


        m_appointGrid.repositionNow = true;

        foreach (var item in m_memberLevelDic)
        {
            // Cached items for ranks absent from this member's list are hidden.
            item.Value.SetActive(memberList.Contains(item.Key));
        }
        m_appointGrid.repositionNow = true;


        // Background grows from its base by 25 plus 87 per function in funcList.
        if (m_bgSpr) m_bgSpr.height = m_bgSprHight + 25 + funcList.Count * m_gridHight;
        m_btnsSprBg.height = 15 + memberList.Count * m_btnsgridHight;
        // With 8 ranks the height would be 15 + 8 * 75 = 615, which is capped to 520.
        m_btnsSprBg.height = m_btnsSprBg.height > 520 ? 520 : m_btnsSprBg.height;

        m_time.text = time;
        m_state.text = state;
        // The old texture is cleared before the new head material loads.
        m_head.mainTexture = null;
        int iconId = 1;
        // A head of 0 falls back to icon id 1.
        if (head != 0)
        {
            iconId = head;
        }

        // Two-digit VIP levels are split into tens and ones digits, for example 12 shows vip_1 on
        // the left and vip_2 on the right, while 7 shows only vip_7 on the left.
        m_vipRight.gameObject.SetActive(vipLev >= 10);
        if (vipLev >= 10)
        {
            m_vipLeft.spriteName=string.Format("{0}{1}","vip_",vipLev/10);
            m_vipRight.spriteName = string.Format("{0}{1}", "vip_", vipLev%10);
        }
        else
        {
            m_vipLeft.spriteName = string.Format("{0}{1}", "vip_", vipLev);
        }
        m_lev.text = lev.ToString();
        string path = PubMethod.GetPlayerTextureIconById(iconId);
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(path,
            AssetType.AT_Material, OverLoadMaerial);
    }

    void OverLoadMaerial(UnityEngine.Object bundle, object[] _params)
    {
        // The loaded material is used for the head texture without a null check.
        m_head.material = (Material)bundle;
        // The submenu is collapsed again when the material arrives.
        if (m_btns)
            m_btns.SetActive(false);

    }
    public void ShowBtns()
    {
        m_showBtns = true;
        if (m_btns)
            m_btns.SetActive(true);

        m_btnsGrid.repositionNow = true;
        // Assigning the handler replaces the previous one instead of adding another.
        m_btnsGrid.onReposition = delegate()
        {
            // The submenu is toggled off and on after the grid repositions, but only while
            // m_showBtns is still set.
            if (m_showBtns && m_btns)
            {
                m_btns.SetActive(false);
                m_btns.SetActive(true);
            }
        };
    }
    /// <summary>
    /// Destory this instance.
    /// </summary>
    public void Destory()
    {
        m_ui = null;
        m_bgSpr = null;
        m_time = null;
        m_state = null;
        m_lev = null;
        m_head = null;
        m_btns = null;
        m_btnsSprBg = null;
        m_btnsGrid = null;
        m_appointGrid=null;
        // Both dictionaries are cleared only if both exist.
        if (m_btnsDic != null && m_memberLevelDic != null)
        {
            m_btnsDic.Clear();
            m_btnsDic = null;
            m_memberLevelDic.Clear();
            m_memberLevelDic = null;
        }
        m_btnItemObj = null;
        // The pooled bundle for the appoint-item prefab is released by its load path.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("FamilySys/FamilySysChamber/AppointBtn");
    }
}
