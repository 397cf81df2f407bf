/*
 * Singleton controller for the backflow credit shop window. OpenUI registers for server events,
 * sends an opening command and, if no window exists, loads the window prefab and then the item
 * prefab asynchronously. BackflowShopSysUI is built only after both have arrived. Server replies
 * for item refresh, credit balance and roll tips can come earlier, so each is parked in a pending
 * field and replayed in LoadItemCB. The m_isBought and m_isRefresh flags, set by ReqBuy and
 * ReqRefresh, decide whether a refresh reply redraws the existing items or builds them from
 * scratch.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoTable;
using static GameClient;

public class BackflowShopSys : IEventHandler
{
    private const string m_backflowShopSysPrefabPath = "BackflowShopSys/BackflowShopSys";//回流界面
    private const string m_backflowItemPrefabPath = "BackflowShopSys/FlowShopItem";//回流商品件
    /// <summary>
    /// Null until both prefabs are loaded and again after OnExitUI; every Ack method checks it.
    /// </summary>
    private BackflowShopSysUI m_backflowShop;
    /// <summary>
    /// The request methods set at most one of the two flags; with neither set, a refresh reply
    /// counts as the first load.
    /// </summary>
    private bool m_isBought = false;//是否是购买物品请求并响应
    private bool m_isRefresh = false;//是否是刷新请求并响应
    private ELimitSystemType m_backType;
    private static BackflowShopSys m_instance;
    private GameObject m_dialogGO;
    /// <summary>
    /// Replies received before the UI exists are held here and applied and cleared by LoadItemCB;
    /// only the latest score and tips are kept.
    /// </summary>
    private bool m_pendingRefresh = false;
    private int? m_pendingScore = null;
    private List<string> m_pendingTips = null;
    private BackflowShopSys()
    { }

    public static BackflowShopSys GetIns()
    {
        if (m_instance == null)
        {
            m_instance = new BackflowShopSys();
        }
        return m_instance;
    }


    public void OpenUI()
    {
        RegisterEvent();
        // Sent on every open, even when the window already exists.
        EldaRaCore.HandleGMCmd("commerceAct_singleoperate 57 1");
        if (m_backflowShop == null)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(m_backflowShopSysPrefabPath, LoadAssetBundleCallBack);
        }
    }

    void LoadAssetBundleCallBack(Object obj, params object[] _params)
    {
        var parent = EldaRaCore.GetIntance().GetUICameraGO();
        m_dialogGO = GameObject.Instantiate(obj as GameObject) as GameObject;
        PubMethod.DefineChildPosition(m_dialogGO, parent);
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(m_backflowItemPrefabPath, LoadItemCB);
    }

    void LoadItemCB(Object obj, params object[] _params)
    {
        // The item prefab is used only if the window instance was created; the item instance is
        // handed to BackflowShopSysUI together with the window.
        if (m_dialogGO != null)
        {
            GameObject itemIns = GameObject.Instantiate(obj as GameObject) as GameObject;
            m_backflowShop = new BackflowShopSysUI(m_dialogGO, itemIns);
            // Deferred replies are replayed in order: items first, then the score, then the tips.
            if (m_pendingRefresh)
            {
                m_pendingRefresh = false;
                AckRefresh();
            }
            if (m_pendingScore.HasValue)
            {
                m_backflowShop.RefreshScore(m_pendingScore.Value);
                m_pendingScore = null;
            }
            if (m_pendingTips != null)
            {
                m_backflowShop.InitRollLabel(m_pendingTips);
                m_pendingTips = null;
            }
        }
    }

    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData tmpData = evt.Para as FromServerData;
            // Refresh replies for other shop types are ignored by comparing the first parameter
            // with the backflow shop type.
            if (tmpData.m_cmd == "HandleShopItemsRefreshedCmd" && (byte)tmpData.m_paraList[0] == (byte)GameClient.EShopType.EShopType_Backflow)
            {
                AckRefresh();
            }

            if (tmpData.m_cmd == "handleBackflowCreditChange")
            {
                AckRefreshScore((int)tmpData.m_paraList[0]);
            }
            if (tmpData.m_cmd == "handleBackflowShopTips")
            {
                AckInitTopTips(tmpData.m_paraList[0]);
            }
        }
        // Returns true for every event, whatever its type.
        return true;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }

    public void RegisterEvent()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
        var serverCallbackHandlers = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"HandleShopItemsRefreshedCmd",(serverData)=> { AckRefresh(); } },
            {"handleBackflowCreditChange",(serverData)=> { AckRefreshScore((int)serverData.m_paraList[0]); } },
            {"handleBackflowShopTips",(serverData)=> { AckInitTopTips(serverData.m_paraList); } },
        };
    }

    public void UnRegisterEvent()
    {
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
    }

    /// <summary>
    /// 请求购买
    /// </summary>
    public void ReqBuy(int guid, int itemID)
    {
        // Command format: buy_shop_item, the shop type, the refreshed-item guid and the item id,
        // separated by spaces.
        EldaRaCore.HandleGMCmd("buy_shop_item " + (byte)GameClient.EShopType.EShopType_Backflow + " " + guid + " " + itemID);
        m_isBought = true;
        m_isRefresh = false;
    }

    /// <summary>
    /// 请求刷新
    /// </summary>
    public void ReqRefresh()
    {
        EldaRaCore.HandleGMCmd("refresh_shop " + (byte)GameClient.EShopType.EShopType_Backflow);
        m_isRefresh = true;
        m_isBought = false;
    }

    //响应刷新积分
    private void AckRefreshScore(int leftScore)
    {
        // A credit reply before loading finishes is kept and applied once the UI exists.
        if (m_backflowShop == null)
        {
            m_pendingScore = leftScore;
            return;
        }
        m_backflowShop.RefreshScore(leftScore);
    }

    //响应刷新
    void AckRefresh()
    {
        if (m_backflowShop == null)
        {
            m_pendingRefresh = true;
            return;
        }
        // After a buy or a manual refresh the existing items are redrawn; otherwise they are built
        // from scratch. The flags are not cleared here, so later refresh replies keep the same
        // mode until the next request.
        if (m_isRefresh || m_isBought)
        {
            m_backflowShop.RefreshItems();
        }
        else
        {
            m_backflowShop.InitItems();
        }
        if (m_isRefresh)
        {
            // The success flash appears only for replies that follow ReqRefresh.
            PublicDialogSys.GetInstance().ShowFlashDialog("刷新成功");
        }

    }

    void AckInitTopTips(object tips)
    {
        // The parameter must be a List<string>; the cast throws for any other type.
        List<string> paras = (List<string>)tips;
        if (m_backflowShop == null)
        {
            m_pendingTips = paras;
            return;
        }
        m_backflowShop.InitRollLabel(paras);
    }

    public void OnExitUI()
    {
        UnRegisterEvent();
        // Dropping the reference makes later replies wait in the pending fields again.
        m_backflowShop = null;
    }
}
