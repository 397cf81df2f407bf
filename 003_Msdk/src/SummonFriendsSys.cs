/*
 * Singleton controller for the friend recall window. OpenUI registers for server events and, if no
 * UI exists, loads the window prefab and then the row prefab, building SummonFriendsSysUI from
 * both. ReqCBFriends sends the recall command. Each handleFriendCallback reply stores its returned
 * key per open id in a dictionary exposed through CbFriendsCDK. OnExitSys clears the UI reference,
 * so the next OpenUI loads the prefabs again.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;
using Msdk;
using ProtoTable;

public class SummonFriendsSys : IEventHandler
{
    private static SummonFriendsSys m_instance;
    private const string m_summFriendsUI = "BackflowShopSys/SummonFriendsSys";//写死的召回界面资源路径
    private const string m_summFriendsItem = "BackflowShopSys/SummonFriendsItem";//召回玩家表
    private SummonFriendsSysUI m_summonFridsSysUI;
    private GameObject m_dialogGO;
    private SummonFriendsSys()
    { }

    public static SummonFriendsSys GetIns()
    {
        if (m_instance == null)
        {
            m_instance = new SummonFriendsSys();
        }
        return m_instance;
    }

    /// <summary>
    /// Keyed by open id. The first successful key for an id is kept and later ones are ignored, and
    /// the singleton holds the entries across window closes.
    /// </summary>
    private Dictionary<string, string> cbFriendsCDK = new Dictionary<string, string>();
    public Dictionary<string,string> CbFriendsCDK
    {
        get
        {
            return cbFriendsCDK;
        }
    }

    public void OpenUI()
    {
        RegisterEvent();
        if (m_summonFridsSysUI == null)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(m_summFriendsUI, LoadAssetBundleCallBack);
        }
    }

    void LoadAssetBundleCallBack(Object obj, params object[] _params)
    {
        var parent = EldaRaCore.GetIntance().GetUICameraGO();
        m_dialogGO = GameObject.Instantiate(obj as GameObject) as GameObject;
        PubMethod.DefineChildPosition(m_dialogGO, parent);
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(m_summFriendsItem,LoadABItemCb);
    }

    void LoadABItemCb(Object obj, params object[] _params)
    {
        // The row prefab is passed as loaded, without instantiating it; SummonFriendsSysUI clones
        // it once per row.
        m_summonFridsSysUI = new SummonFriendsSysUI(m_dialogGO, obj as GameObject);
    }

    //注册协议
    void RegisterEvent()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
        var serverCallbackHandlers = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"HandleShopItemsRefreshedCmd",(serverData)=> { AckCBFriends((int)serverData.m_paraList[0],(string)serverData.m_paraList[1],serverData.m_paraList[2].ToString()); } },
        };
    }

    void UnRegisterEvent()
    {
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
    }

    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData tmpData = evt.Para as FromServerData;
            if (tmpData.m_cmd == "handleFriendCallback")
            {
                // Parameters are read in the order result, open id, key; the key is converted with
                // ToString.
                AckCBFriends((int)tmpData.m_paraList[0],(string)tmpData.m_paraList[1],tmpData.m_paraList[2].ToString());
            }
        }
        return true;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }

    //请求召回好友
    public void ReqCBFriends(string openId)
    {
        // The open id is appended after a single space.
        EldaRaCore.HandleGMCmd("friendCallback " + openId);
    }

    //回调召回好友cdk
    void AckCBFriends(int result,string openId,string key)
    {
        // Only result 1 counts as success. For example, result 1 for an id that is already stored
        // leaves the earlier key in place.
        if (result == 1 && !cbFriendsCDK.ContainsKey(openId))
        {
            cbFriendsCDK[openId] = key;
        }
    }

    //获取好友
    SPlayerFriendInfo GetFriend(long friend_id)
    {
        // Linear scan of the client's friend list that returns the first entry whose friend_db_id_
        // matches, or null if none does.
        var info = GameClient.game_client_.friend_sys_.friends_;
        for (int i = 0; i < info.Count; ++i)
        {
            if (info[i].friend_db_id_ == friend_id)
            {
                return info[i];
            }
        }
        return null;
    }

    //退出系统
    public void OnExitSys()
    {
        m_summonFridsSysUI = null;
    }
}
