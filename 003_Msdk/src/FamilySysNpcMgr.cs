/*
 * Sets up the family lobby's NPCs and loads the table of family permissions for each member rank.
 * FamilySysNpcMgr attaches a LobbyNpc to each child of the scene's NPC object that has a config
 * entry, and keys it by that NPC's health-bar anchor so the anchors can be shown or hidden
 * together. FamilySysRankLimitDataMap parses table rows into FamilySysRankLimitData. Each row
 * holds simple yes/no flags plus five nested FamilySysLimitData rules.
 */
using UnityEngine;
using System.Collections.Generic;

public class FamilySysNpcMgr
{
    /// <summary>
    /// 主界面上除了地面建筑以外有血量 NPC Dictionary<血量显示位置物体， 数据> 
    /// </summary>
    private Dictionary<GameObject, LobbyNpc> m_lobbyNpcDic;
   
    /// <summary>
    /// Needs a scene object named NPC. Children whose names have no FamilySysInfo entry are left
    /// alone. Dictionary.Add throws if two NPCs resolve to the same POSITION_BLOOD object.
    /// </summary>
    public FamilySysNpcMgr(Camera camera)
    {
        m_lobbyNpcDic = new Dictionary<GameObject, LobbyNpc>();
        GameObject npcParentGo = GameObject.Find("NPC");
        int npcCount = npcParentGo.transform.childCount;
        FamilySysInfoConfig config = TGLocalDataManager.GetLocalDataMap<FamilySysInfoConfig>();

        for (int i = 0; i < npcCount; i++)
        {
            GameObject go = npcParentGo.transform.GetChild(i).gameObject;

            FamilySysInfo info = config.GetFamilySysInfo(go.name);
            if (info != null)
            {
                LobbyNpc lobbyNpc = go.AddComponent<LobbyNpc>();
                lobbyNpc.Init(info.m_headIcon, camera, info.m_headName);

                GameObject nameGo = TGCommonFunc.GetGameObjectByName(go, "POSITION_BLOOD");
                m_lobbyNpcDic.Add(nameGo, lobbyNpc);
            }
        }
    }

    /// <summary>
    /// Toggles only the health-bar anchor objects; the NPCs themselves stay active.
    /// </summary>
    public void SetAllNpcActive(bool active) 
    {
        foreach (KeyValuePair<GameObject, LobbyNpc> keyValue in m_lobbyNpcDic)
        {
            keyValue.Key.SetActive(active);
        }
    }

    /// <summary>
    /// Sets the dictionary to null only when it held entries, so SetAllNpcActive will throw after a
    /// Destroy that cleared something.
    /// </summary>
    public void Destroy()
    {
        if (m_lobbyNpcDic != null && m_lobbyNpcDic.Count > 0)
        {
            foreach (KeyValuePair<GameObject, LobbyNpc> keyValue in m_lobbyNpcDic)
            {
                if (keyValue.Value != null)
                {
                    keyValue.Value.DestroyAll();
                }
            }
            m_lobbyNpcDic.Clear();
            m_lobbyNpcDic = null;
        }
    }
}

[System.Serializable]
public class FamilySysLimitData : LocalDataBase
{
    public Family.FamilySysChamber.MemberLevel m_fromRank;
    public Family.FamilySysChamber.MemberLevel m_toRank;
    public bool m_open = false;
    public FamilySysLimitData()
    { }

    /// <summary>
    /// Always splits on '|' and ignores the separator argument, because these sub-records sit
    /// inside a comma-separated rank row. Only ids 0 and 1 carry data, and any other id keeps the
    /// defaults. For example, "0|1" turns the rule on, and "1|2|4" allows ranks from 2 to 4 as
    /// MemberLevel values.
    /// </summary>
    public override void initWithStr(string strData, char splitChar = ',')
    {
        splitChar = '|';
        string[] strArray = strData.Split(splitChar);
        id = getInt(strArray[0]);
        if (id == 0)
        {
            //  是否可以
            m_open = TGCommonFunc.RemoveBlankChar(strArray[1]) == "1";
        }
        else if (id == 1)
        {
            // 官阶
             m_fromRank = (Family.FamilySysChamber.MemberLevel)(byte)getInt(strArray[1]);
             m_toRank = (Family.FamilySysChamber.MemberLevel)(byte)getInt(strArray[2]);
        }
    }
}

[System.Serializable]
public class FamilySysRankLimitData : LocalDataBase
{
    public Family.FamilySysChamber.MemberLevel m_rank;
    public string m_rankName;
    // 修改家族名
    public bool m_modifyFamilyName = false;
    // 修改家族公告
    public bool m_modifyFamilyNotice = false;
    // 厅堂升级
    public bool m_chamberLevUp = false;
    // 仓库升级
    public bool m_warehouseLevUp = false;
    // 作坊升级
    public bool m_workShopLevUp = false;
    // 兽栏升级
    public bool m_beastiaryLevUp = false;
    // 商店升级
    public bool m_shopLevUp = false;
    // 处理申请
    public bool m_handleApply = false;

    // 会话
    public FamilySysLimitData m_chat;

    // 任命
    public FamilySysLimitData m_appoint;

    // 添加好友
    public FamilySysLimitData m_addfriend;

    // 踢人
    public FamilySysLimitData m_kickOut;

    // 转让家主
    public FamilySysLimitData m_trans;
    // 焚香祭拜
    public bool m_feteSys = false;
    public FamilySysRankLimitData()
    { }

    public override void initWithStr(string strData, char splitChar = ',')
    {
        // Expects at least 17 fields, otherwise indexing throws. A flag is true only when the
        // field is exactly "1" after blank characters are removed. Fields 11 to 15 are parsed
        // again as '|'-separated FamilySysLimitData records.
        string[] strArray = strData.Split(splitChar);
        id = getInt(strArray[0]);
        m_rank = (Family.FamilySysChamber.MemberLevel)(byte)getInt(strArray[1]);
        m_rankName = strArray[2];
        m_modifyFamilyName = TGCommonFunc.RemoveBlankChar(strArray[3]) == "1";
        m_modifyFamilyNotice = TGCommonFunc.RemoveBlankChar(strArray[4]) == "1";
        m_chamberLevUp = TGCommonFunc.RemoveBlankChar(strArray[5]) == "1";
        m_warehouseLevUp = TGCommonFunc.RemoveBlankChar(strArray[6]) == "1";
        m_workShopLevUp = TGCommonFunc.RemoveBlankChar(strArray[7]) == "1";
        m_beastiaryLevUp = TGCommonFunc.RemoveBlankChar(strArray[8]) == "1";
        m_shopLevUp = TGCommonFunc.RemoveBlankChar(strArray[9]) == "1";
        m_handleApply = TGCommonFunc.RemoveBlankChar(strArray[10]) == "1";

        m_chat = new FamilySysLimitData();
        m_chat.initWithStr(strArray[11]);

        m_appoint = new FamilySysLimitData();
        m_appoint.initWithStr(strArray[12]);

        m_addfriend = new FamilySysLimitData();
        m_addfriend.initWithStr(strArray[13]);

        m_kickOut = new FamilySysLimitData();
        m_kickOut.initWithStr(strArray[14]);

        m_trans = new FamilySysLimitData();
        m_trans.initWithStr(strArray[15]);

        m_feteSys = TGCommonFunc.RemoveBlankChar(strArray[16]) == "1";
    }
}

public class FamilySysRankLimitDataMap : SerializableDictionary<int, FamilySysRankLimitData>, LocalDataMapBase, ISerializationCallbackReceiver
{
    // 家族相关信息 表map
    private Dictionary<int, FamilySysRankLimitData> m_dic;

    /// <summary>
    /// Skips row 0 as a header and keys each record by its first-column id. A duplicate id throws
    /// from Dictionary.Add.
    /// </summary>
    void LocalDataMapBase.SetMapCsv(string[] rows)
    {
        m_dic = new Dictionary<int, FamilySysRankLimitData>();
        for (int i = 1; i < rows.Length; i++)
        {
            FamilySysRankLimitData cell = new FamilySysRankLimitData();
            cell.initWithStr(rows[i]);
            m_dic.Add(cell.id, cell);
        }
    }

    /// <summary>
    /// The private dictionary is filled from the serialized base data after loading and copied back
    /// into it before saving, so both load paths leave m_dic ready for lookups.
    /// </summary>
    void ISerializationCallbackReceiver.OnAfterDeserialize()
    {
        this.DeserializeDictionary(ref m_dic);
    }
    void ISerializationCallbackReceiver.OnBeforeSerialize()
    {
        this.SerializeDictionary(m_dic);
    }

    /// <summary>
    /// 根据家主等级获取对应数据
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public FamilySysRankLimitData GetRankLimitData(int level)
    {
        if(m_dic.ContainsKey(level))
            return m_dic[level];
        return null;
    }
}
