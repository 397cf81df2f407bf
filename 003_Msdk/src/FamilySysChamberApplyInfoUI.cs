/*
 * One row in the applications list. The constructor instantiates the row prefab under the parent
 * and caches its labels and sprites. Depending on whether the viewing player's rank may handle
 * applications, it shows and wires the agree and reject buttons; the chat button is always wired.
 * SetAppliesData fills or hides the row and records the id that agree and reject send. The button
 * handlers read m_guid and m_data when clicked, so they act on whatever data the row was last
 * given.
 */
using UnityEngine;

/// <summary>
///申请信息
/// </summary>
public class FamilySysChamberApplyInfoUI
{
    private GameObject m_ui;
    /// <summary>
    /// 背景
    /// </summary>
    private UISprite m_background;

    /// <summary>
    /// 名字
    /// </summary>
    private UILabel m_name;

    /// <summary>
    /// 等级
    /// </summary>
    private UILabel m_level;

    /// <summary>
    /// 时间
    /// </summary>
    private UILabel m_time;

    /// <summary>
    /// vip
    /// </summary>
    private UISprite m_vip;

    /// <summary>
    /// 数据
    /// </summary>
    private Family.FamilySysChamber.FamilyMemberData m_data;

    /// <summary>
    /// guid
    /// </summary>
    private long m_guid;

    /// <summary>
    /// 名字
    /// </summary>
    private string m_playerName;
    /// <summary>
    /// 回调
    /// </summary>
    private Family.FamilySysChamber.IFamilySysChamber m_callBack;
    /// <summary>
    /// 构造申请信息
    /// </summary>
    /// <param name="parent">父容器</param>
    public FamilySysChamberApplyInfoUI(Object ui, GameObject parent, Family.FamilySysChamber.IFamilySysChamber callBack)
    {
        // Without a parent nothing is instantiated, so m_ui and every cached component stay null.
        if (parent == null)
        {
            EldaRaCore.LogError("parent is null !!");
            return;
        }

        m_callBack = callBack;

        m_ui = PubMethod.GetInstanceGobyPrefab((GameObject)ui, parent);
        m_background = TGCommonFunc.GetComponentByName<UISprite>(m_ui, FamilySysChamberAppliesUI.m_backgroundStr);
        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FamilySysChamberAppliesUI.m_nameStr);
        m_level = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FamilySysChamberAppliesUI.m_levelStr);
        m_time = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FamilySysChamberAppliesUI.m_timeStr);
        m_vip = TGCommonFunc.GetComponentByName<UISprite>(m_ui, "VipValue");

        // Permission comes from the local player's own rank, not from the applicant's.
        int t_rank = GameClient.game_client_.family_player_.rank_;
        FamilySysRankLimitData t_rankLimit = TGLocalDataManager.GetLocalDataMap<FamilySysRankLimitDataMap>().GetRankLimitData(t_rank);
        // For a rank missing from the table, the constructor returns before any button is bound,
        // so agree, reject and chat keep their prefab state and are not wired here.
        if(t_rankLimit == null)
        {
            return;
        }

        // One flag shows or hides both agree and reject; the chat button's visibility is left
        // unchanged.
        bool t_isPower = t_rankLimit.m_handleApply;
        GameObject agreeBtn = TGCommonFunc.GetGameObjectByName(m_ui, FamilySysChamberAppliesUI.m_agreeBtnStr);
        if (agreeBtn)
        {
            TGCommonFunc.AddBtnMsg(agreeBtn, delegate
            {
                // m_guid is read at click time, so the id is whatever SetAppliesData last stored.
                m_callBack.OnAcceptJoin(m_guid);
            });
            agreeBtn.SetActive(t_isPower);
        }

        GameObject cancelBtn = TGCommonFunc.GetGameObjectByName(m_ui, FamilySysChamberAppliesUI.m_cancelBtnStr);
        if (cancelBtn)
        {
            TGCommonFunc.AddBtnMsg(cancelBtn, delegate
            {
                m_callBack.OnRejectJoin(m_guid);
            });
            cancelBtn.SetActive(t_isPower);
        }

        GameObject chatBtn = TGCommonFunc.GetGameObjectByName(m_ui, FamilySysChamberAppliesUI.m_chatBtnStr);
        if (chatBtn)
        {
            TGCommonFunc.AddBtnMsg(chatBtn, delegate
            {
                m_callBack.OnChatWithPlayer(m_data);
            });
        }
    }

    /// <summary>
    /// 设置显示
    /// </summary>
    public void SetAppliesData(Family.FamilySysChamber.FamilyMemberData data, int index)
    {
        this.m_data = data;
        m_ui.SetActive(data != null);

        if (data == null)
        {
            return;
        }


        string t_path = string.Empty;
        // Odd indexes use "bar_astrology_1" and even indexes use "bar_astrology_2", so index 0
        // gets _2 and index 1 gets _1.
        if (index % 2 == 1)
        {
            t_path = "bar_astrology_1";
        }
        else
        {
            t_path = "bar_astrology_2";
        }

        m_background.spriteName = t_path;
        m_name.text = data.m_memberName;
        m_level.text = data.m_memberLevel.ToString();
        m_time.text = data.m_applyTimeStr;
        // The id sent by agree and reject is taken from the data's m_familyID field.
        m_guid = data.m_familyID;
        m_playerName = data.m_memberName;

        // The second VIP digit sprite is a child named "Sprite" under the VIP sprite, and it is
        // looked up again on each call.
        UISprite t_sprite2 = TGCommonFunc.GetComponentByName<UISprite>(m_vip.gameObject, "Sprite");

        // A VIP level below 10 uses one sprite, for example "vip_7". From 10 upward the level is
        // split into tens and units, so 12 gives "vip_1" plus a second sprite "vip_2".
        if (data.m_vip < 10)
        {
            m_vip.spriteName = "vip_" + data.m_vip;
            t_sprite2.gameObject.SetActive(false);
        }
        else
        {
            m_vip.spriteName = "vip_" + data.m_vip / 10;
            t_sprite2.gameObject.SetActive(true);
            t_sprite2.spriteName = "vip_" + data.m_vip % 10;
        }
    }

    //析构
    public void Destory()
    {
        // Only references are cleared; the instantiated row object is not destroyed here.
        m_ui = null;
        m_background = null;
        m_name = null;
        m_level = null;
        m_time = null;
        m_vip = null;
        m_data = null;
    }
}
