///======================================
///==========宝箱预览信息请求============
/// 为宝箱界面添加中间代码 
///======================================

using ClientServerCommon;
using static GameClient;
using Protocol;
using ProtoTable;
using UnityEngine;


class JewelBoxMgr : IEventHandler
{
    /// <summary>
    /// Because of this registration, the first GetInstance call subscribes the manager to
    /// FromServer events.
    /// </summary>
    public JewelBoxMgr()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this,
        EventMainType.FromServer);
    }


    private static JewelBoxMgr _instance = null;
    public static JewelBoxMgr GetInstance()
    {
        if (_instance == null)
        {
            _instance = new JewelBoxMgr();
        }
        return _instance;
    }



    public bool IsHasHandler(GameEvent evt)
    {
        // Claims a FromServer event only when its command is HandleDropItmeInfoCmd. evt.Para is
        // cast directly to FromServerData.
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData Data = (FromServerData)evt.Para;

            if (Data.m_cmd == "HandleDropItmeInfoCmd")
            {
                return true;
            }
        }
        return false;
    }

    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData newdata = evt.Para as FromServerData;
            if (newdata.m_cmd == "HandleDropItmeInfoCmd")
            {
                // The reply is only logged. HandleMessage returns false for every event.
                UnityEngine.Debug.LogError("-------------->HandleDropItmeInfoCmd  返回");
            }
        }
        return false;
    }
}
