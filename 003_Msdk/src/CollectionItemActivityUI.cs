using System;
using System.Collections.Generic;
using UnityEngine;

public class CollectionItemActivitySys : IEventHandler
{
    public string[] pathList =
    {
        "CollectionItemActivitySys/CollectionItemActivityUI",
        "CollectionItemActivitySys/ExchangeInfo",
        "CollectionItemActivitySys/RankInfo",
        "CollectionItemActivitySys/RewardInfo",
        "SharePrefab/RewardItemPrefab"
    };

    public CollectionItemActivityUI m_ui;
    private Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic = null;
    public List<GameClient.SBillBoardData> m_billBoardData = null;
    public DropRankStateData m_DropRankStateData = null;
    public List<GameClient.PlayerReward> m_exchangeCellDataList = null;
    public GameClient.SDropRankItem m_rewardItem = null;
    private List<CollectionData> collectionDataList = new List<CollectionData>();
    private GameClient.EBillBoardType m_BillBoardType;
    public int haveItemCnt;
    public List<int> remainCountList;
    private double timer = 0;

    public Dictionary<int, int> m_remianCntDic = null;

    private int serverPartyOverTime;
    private float timeStamp;
    public bool isShow = false;
    private int m_loadCount;
    private CollectionItemActivitySys()
    {
        if (m_instance != null)
        {
            throw new System.Exception();
        }

        m_remianCntDic = new Dictionary<int, int>();
        m_rewardItem = new GameClient.SDropRankItem();
        m_DropRankStateData = new DropRankStateData();

        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"handleBillBoardTop", handleBillBoardTop},
            {"handleDropRankActivityInfo", handleDropRankActivityInfo},
            {"handleGetDropRankActivityReward", handleGetDropRankActivityReward},
            {"handleDropRankItemData", handleDropRankItemData},
            {"handleDropRankInfoChange", handleDropRankInfoChange},
        };

        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this,
            new EventMainType[] { EventMainType.FromServer});

        EldaRaCore.HandleGMCmd("getDropRankTop");
        EldaRaCore.HandleGMCmd("getDropRankActivityInfo");
    }

    private static CollectionItemActivitySys m_instance = null;
    private static bool isFrist = false;
    public static CollectionItemActivitySys GetInstance()
    {
        if (m_instance == null && !isFrist)
        {
            isFrist = true;
            m_instance = new CollectionItemActivitySys();
        }

        return m_instance;
    }

    public void Show()
    {
        EldaRaCore.HandleGMCmd("getDropRankActivityInfo");
        EldaRaCore.HandleGMCmd("handleBillBoardTop");
        EldaRaCore.HandleGMCmd("getSortTop " + 5);
        for (int i = 0; i < pathList.Length; i++)
        {
            EldaRaCore.GetIntance().GetResourceMgr()
                .AnsycGetResourceByPath(pathList[i], AssetType.AT_Ui, OverLoadBundle, i);
        }

        InShow();
    }
    public static Dictionary<string, UnityEngine.Object> m_ABDic = null;
    private void OverLoadBundle(UnityEngine.Object bundle, params object[] _params)
    {
        if (bundle == null)
            return;
        int index = (int)_params[0];
        if (m_ABDic == null)
            m_ABDic = new Dictionary<string, UnityEngine.Object>();
        if(m_ABDic.Count<pathList.Length)
        {
           m_ABDic.Add(pathList[index], bundle);
        }
    }
    private void InShow()
    {
        if (m_ui == null || m_ui.gameobject == null || !m_ui.gameobject.activeInHierarchy)
        {
            m_ui = new CollectionItemActivityUI();
        }

        if (m_billBoardData != null)
        {
            if (PreserveSetting.GetInstance().GetActivityNewMark(GameClient.ActivityType.SORT_ACTIVITY))
            {
            }
            else
            {
                PreserveSetting.GetInstance().SetActivityNewMark(GameClient.ActivityType.SORT_ACTIVITY);

                GameEvent evt2 = new GameEvent();
                evt2.EvtType = EventMainType.LobbyRefreshNewMark;

                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt2);
            }

            m_ui.intRankInfoUi(m_billBoardData.Count);

            m_ui.SetRankinfoData(m_billBoardData);
            if (m_DropRankStateData != null)
            {
                m_ui.SetRewardRankStateData(m_DropRankStateData);

                m_ui.SetColletItemCount(m_DropRankStateData);

                CollectionItemActivityAward.SetRightList(
                    m_DropRankStateData,
                    m_ui.m_exchangeScrollView.gameObject
                    );

                m_ui.SetGatherItemInfo(m_DropRankStateData);
            }
        }
    }

    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = evt.Para as FromServerData;
            if (serverData != null)
            {
                if (m_msgHandlerDic.ContainsKey(serverData.m_cmd))
                {
                    m_msgHandlerDic[serverData.m_cmd].Invoke(serverData);
                }
            }

        }
        return false;
    }
    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }

    private void handleBillBoardTop(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        if (m_billBoardData == null)
        {
            m_billBoardData = new List<GameClient.SBillBoardData>();
        }
#if true
        if (serverData.m_cmd == "handleBillBoardTop")
        {
            m_billBoardData = (List<GameClient.SBillBoardData>)serverData.m_paraList[0];
            m_billBoardData.Sort((GameClient.SBillBoardData l, GameClient.SBillBoardData r) =>
            {
                return l.sort_index.CompareTo(r.sort_index);
            });

            if (m_ui != null && m_ui.gameobject != null)
            {
                m_ui.SetRankinfoData(m_billBoardData);
            }
        }
#endif
    }

    public void ShowRankInfo()
    {
    }
    private void handleDropRankActivityInfo(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        if (m_DropRankStateData == null)
        {
            m_DropRankStateData = new DropRankStateData();
        }

        if (serverData.m_cmd == "handleDropRankActivityInfo")
        {
            m_DropRankStateData.state = (int)serverData.m_paraList[0];
            m_DropRankStateData.activityId = (int)serverData.m_paraList[1];
            m_DropRankStateData.begin_time = (long)serverData.m_paraList[2];
            m_DropRankStateData.expire_time = (long)serverData.m_paraList[3];
            m_DropRankStateData.end_time = (long)serverData.m_paraList[4];
            m_DropRankStateData.remain_time = (long)serverData.m_paraList[5];
            timeStamp = Time.unscaledTime;
            m_DropRankStateData.gather_item_sid = (int)serverData.m_paraList[6];
            m_DropRankStateData.cur_item_num = (int)serverData.m_paraList[7];
            m_DropRankStateData.items = (List<GameClient.SDropRankItem>)serverData.m_paraList[8];
            if (m_ui == null)
            {
                return;
            }
            m_ui.SetHaveleftItemCount(m_DropRankStateData.cur_item_num);

            if (m_ui.m_exchangeScrollView != null)
            {
                CollectionItemActivityAward.SetRightList(
                    m_DropRankStateData,
                    m_ui.m_exchangeScrollView.gameObject
                    );
            }
        }
    }

    private void handleGetDropRankActivityReward(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        if (m_exchangeCellDataList == null)
        {
            m_exchangeCellDataList = new List<GameClient.PlayerReward>();
        }
#if true
        if (serverData.m_cmd == "handleGetDropRankActivityReward")
        {
            int count = m_DropRankStateData.items.Count;
            for (int i = 0; i < count; ++i)
            {
            }
        }
#endif
    }
    private void handleDropRankItemData(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }
        if (m_rewardItem == null)
        {
            m_rewardItem = new GameClient.SDropRankItem();
        }
#if true
        if (serverData.m_cmd == "handleDropRankItemData")
        {
            m_rewardItem = (GameClient.SDropRankItem)serverData.m_paraList[0];
            if (m_DropRankStateData != null)
            {
                if (m_DropRankStateData.items != null)
                {
                    for (int i = 0; i < m_DropRankStateData.items.Count; i++)
                    {
                        GameClient.SDropRankItem item = m_DropRankStateData.items[i];
                        if (item == null)
                            continue;
                        if (item.item_sid_ == m_rewardItem.item_sid_)
                        {
                            GameClient.SDropRankItem temp = m_DropRankStateData.items[i];
                            m_DropRankStateData.items[i] = m_rewardItem;

                            if (m_rewardItem.remain_times_ == temp.remain_times_ - 1)
                            {
                                if (!(m_DropRankStateData.expire_time > GameClient.getDateSec()))
                                {
                                    return;
                                }
                                if (m_ui != null)
                                {
                                    m_ui.setCount(m_rewardItem.item_sid_);
                                }
                                m_itemSid = m_rewardItem.item_sid_;
                            }
                        }
                    }
                    if (m_ui != null)
                    {
                        CollectionItemActivityAward.SetRightList(
                            m_DropRankStateData,
                            m_ui.m_exchangeScrollView.gameObject
                        );
                    }
                }
            }
        }
#endif
    }
    private void handleDropRankInfoChange(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }
#if true
        if (serverData.m_cmd == "handleDropRankInfoChange")
        {
            haveItemCnt = (int)serverData.m_paraList[0];
            m_DropRankStateData.cur_item_num = haveItemCnt;
            if (m_ui == null)
            {
                return;
            }
            m_ui.SetHaveGatherItemCount(haveItemCnt);
            EldaRaCore.HandleGMCmd("getDropRankTop");
            
        }
#endif
    }

    public void UpdateSys(double time)
    {
        timer += Time.deltaTime;
        if (timer >= 1)
        {
            timer = 0;
            updateUI();
        }
    }
    private void updateUI()
    {
        if (m_ui == null || m_ui.gameobject == null)
            return;
        m_ui.update();
    }
    public int partyOverTime
    {
        get
        {
            serverPartyOverTime = (int)m_DropRankStateData.remain_time;
            int value = serverPartyOverTime - (int)(Time.unscaledTime - timeStamp);
            return value >= 0 ? value : 0;
        }
    }

    public void DestroySelf()
    {
        if (m_ui != null)
        {
            m_ui.Destroy();
            m_ui = null;
        }
        for (int i = 0; i < pathList.Length; i++)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(pathList[i]);
        }
    }


    private int m_itemSid = 0;
    public CollectionData GetCollectionData(GameClient.SCollectMasterData serverData)
    {
        CollectionData collectData = new CollectionData()
        {
            id = serverData.id_,
            level = serverData.c_level_,
            rewardInfo = serverData.c_info_
        };
        return collectData;
    }

    public List<CollectionData> GetCollectionDataList()
    {
        List<CollectionData> collectionList = new List<CollectionData>();
        List<GameClient.SCollectMasterData> sCollectMasterDataList = new List<GameClient.SCollectMasterData>();
        sCollectMasterDataList = GameClient.getCollectMasterDatas();
        for (int i = 0; i < sCollectMasterDataList.Count; i++)
        {
            collectionList.Add(GetCollectionData(sCollectMasterDataList[i]));
        }
        return collectionList;
    }

    public CollectionData GetCollectionDataById(int _id)
    {
        collectionDataList = GetCollectionDataList();
        for (int i = 0; i < collectionDataList.Count; i++)
        {
            if (collectionDataList[i].id == _id)
            {
                return collectionDataList[i];
            }
        }
        return null;
    }

    private DropRankItemData GetDropRankItemData(GameClient.SDropRankItemData serverData)
    {
        DropRankItemData dataRankData = new DropRankItemData()
        {
            guid = serverData.guid_,
            activity_id = serverData.activity_id_,
            exchange_times = serverData.exchange_times_,
            cost_item_id = serverData.cost_id_,
            cost_num = serverData.cost_num_,
            rewards = serverData.getRewards(),
        };
        return dataRankData;
    }

    public List<int> GetDropRankItemIds()
    {
        List<int> rankItemIds = new List<int>();
        rankItemIds = GameClient.getDropRankItemIds();
        return rankItemIds;
    }

    public DropRankItemData GetDropRankItemById(int guid)
    {
        DropRankItemData dropRankItemData = new DropRankItemData();
        GameClient.SDropRankItemData sDropRankItemData = new GameClient.SDropRankItemData();
        sDropRankItemData = GameClient.getDropRankItem(guid + 1);
        dropRankItemData = GetDropRankItemData(sDropRankItemData);
        return dropRankItemData;
    }


    public bool HotUpdate()
    {
        bool _ish = false;
        if (m_ui != null && m_ui.gameobject != null && m_ui.gameobject.activeSelf)
        {
            InShow();
            m_ui.SetExchangeRewardData();
            m_ui.setCount(m_itemSid);
            CollectionItemActivityAward.SetRightList(
                            m_DropRankStateData,
                            m_ui.m_exchangeScrollView.gameObject
                        );
                _ish = true;
        }
        return _ish;
    }
}
public class CollectionData
{
    public int id;
    public string level;
    public string rewardInfo;
}

public class DropRankItemData
{
    public int guid;
    public int activity_id;
    public int exchange_times;
    public int cost_item_id;
    public int cost_num;
    public List<GameClient.PlayerReward> rewards;

    public DropRankItemData()
    {
        rewards = new List<GameClient.PlayerReward>();
    }
}

#region UI
public class CollectionItemActivityUI
{
    private const string m_collectionItemUIPath = "CollectionItemActivitySys/CollectionItemActivityUI";
    private const string m_rewardInfoPath = "CollectionItemActivitySys/RewardInfo";

    private const string m_sortIndexStr = "Label_SortIndex";
    private const string m_haveItemCountStr = "Label_HaveItemCount";
    private const string m_colletItemSprStr = "Sprite";
    private const string m_exchangeRewardInfoStr = "ExchangeRewardInfo";
    private const string m_collectionRankInfoStr = "CollectionRankInfo";
    private const string m_gridStr = "Grid";

    private const string m_daySpriteStr = "Sprite_Day";

    private const string m_endTimeStr = "Label_EndTime";
    private const string m_gatherTimeStr = "Label_GatherTime";
    private const string m_exchangeTimeStr = "Label_ExchangeTime";
    private const string m_exchagneScrollViewStr = "ExchangeScrollView";
    public GameObject gameobject = null;
    DateTime lastRefreshTime = DateTime.Now;
    GameObject m_exchangeRewardInfo = null;
    GameObject m_collectionRankInfo = null;
    GameObject m_haveGather = null;
    UILabel m_sortIndex;
    UILabel m_haveItemCount;
    UILabel m_endTime;
    UILabel m_gatherTime;
    UILabel m_exchagneTime;
    UISprite m_daySprite;
    UILabel m_dayLabel;
    UISprite m_collectItemSpr;
    public UIScrollView m_exchangeScrollView;
    UIGrid m_exchangeRewardGrid;
    UIGrid m_collectionRankGrid;
    UIButtonScale m_closeBtn;
    ICollectionItemActivity m_callBack;
    Dictionary<string, UIMsgDelegate> m_btnCallBackDic;
    public string[] pathList = { m_collectionItemUIPath, m_rewardInfoPath };
    Dictionary<int, int> m_remainCntDic;
    int remainCnt;
    CollectItemUI m_haveItem;

    GameObject m_helpBtn;
    GameObject m_refreshBtn;

    CollectionItemActivitySys m_CollectionItemActivitySys = null;

    public CollectionItemActivityUI()
    {
        m_remainCntDic = new Dictionary<int, int>();
        GameObject rootObjet = EldaRaCore.GetIntance().GetUICameraGO();
        GameObject bundleObj = CollectionItemActivitySys.m_ABDic[CollectionItemActivitySys.GetInstance().pathList[0]] as GameObject;
        gameobject = PubMethod.GetInstanceGobyPrefab(bundleObj, rootObjet);

        m_closeBtn = TGCommonFunc.GetComponentByName<UIButtonScale>(gameobject, "Button_Close");
        TGCommonFunc.AddBtnMsg(m_closeBtn.gameObject, closeBtnClick);
        m_exchangeRewardInfo = TGCommonFunc.GetGameObjectByName(gameobject, m_exchangeRewardInfoStr);
        m_collectionRankInfo = TGCommonFunc.GetGameObjectByName(gameobject, m_collectionRankInfoStr);
        m_sortIndex = TGCommonFunc.GetComponentByName<UILabel>(gameobject, m_sortIndexStr);
        m_haveItemCount = TGCommonFunc.GetComponentByName<UILabel>(gameobject, m_haveItemCountStr);
        m_endTime = TGCommonFunc.GetComponentByName<UILabel>(gameobject, m_endTimeStr);
        m_daySprite = TGCommonFunc.GetComponentByName<UISprite>(gameobject, m_daySpriteStr);

        m_exchangeScrollView = TGCommonFunc.GetComponentByName<UIScrollView>(gameobject, m_exchagneScrollViewStr);
        m_exchangeRewardGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_exchangeRewardInfo, m_gridStr);
        m_collectionRankGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_collectionRankInfo, m_gridStr);
        m_collectItemSpr = TGCommonFunc.GetComponentByName<UISprite>(gameobject, m_colletItemSprStr);
        m_haveGather = TGCommonFunc.GetGameObjectByName(gameobject, "HaveGather");

        m_helpBtn = TGCommonFunc.GetGameObjectByName(gameobject, "Btn_Help");
        TGCommonFunc.AddBtnMsg(m_helpBtn, Introduce);

        m_refreshBtn = TGCommonFunc.GetGameObjectByName(gameobject, "Btn_Help");
        TGCommonFunc.AddBtnMsg(m_refreshBtn, Refresh);

        SetExchangeRewardData();
    }

    public void SetExchangeRewardData()
    {
        for (int i = 0; i < 5; i++)
        {
            if (m_exchangeRewardGrid != null && m_exchangeRewardGrid.gameObject != null)
            {
                GameObject obj = PubMethod.GetInstanceGobyPrefab(CollectionItemActivitySys.m_ABDic[CollectionItemActivitySys.GetInstance().pathList[3]] as GameObject, m_exchangeRewardGrid.gameObject);
                if (obj == null)
                {
                    return;
                }
                obj.name = string.Format("RewardInfo{0}", i);
                CollectionData collectionData = CollectionItemActivitySys.GetInstance().GetCollectionDataById(i + 1);
                if (collectionData == null)
                {
                    return;
                }
                UILabel labIndex = TGCommonFunc.GetComponentByName<UILabel>(obj, "Label_Index");
                UILabel labReward = TGCommonFunc.GetComponentByName<UILabel>(obj, "Label_RewardInfo");
                if (i < 3)
                {
                    labIndex.text = string.Format("{0}{1}[-]", GetColorByid(i), collectionData.level);
                    labReward.text = string.Format("{0}{1}[-]", GetColorByid(i), collectionData.rewardInfo);
                }
                else
                {
                    labIndex.text = collectionData.level;
                    labReward.text = collectionData.rewardInfo;
                }
            }
        }
        if (m_exchangeRewardGrid != null)
        {
                    while (m_exchangeRewardGrid.transform.childCount > 5)
                    {
                        GameObject.DestroyImmediate(m_exchangeRewardGrid.transform.GetChild(0).gameObject);
                    }
            m_exchangeRewardGrid.Reposition();
        }
    }

    private string GetColorByid(int id)
    {
        string color = string.Empty;
        switch (id)
        {
            case 0:
                color = "[ffac4b]";
                break;
            case 1:
                color = "[e052fe]";
                break;
            case 2:
                color = "[17c6ff]";
                break;
            default:
                break;
        }
        return color;
    }

    public void intRankInfoUi(int cellCnt)
    {
        if (cellCnt <= 0)
            return;
        if (cellCnt > 10)
            cellCnt = 10;
        while (m_collectionRankGrid.transform.childCount > 0)
        {
            GameObject.DestroyImmediate(m_collectionRankGrid.transform.GetChild(0).gameObject);
        }
        for (int i = 0; i < cellCnt; i++)
        {
            CollectRankUI collectRank = new CollectRankUI(m_collectionRankGrid.gameObject);
            collectRank.gameObject.name = string.Format("RankInfo{0}", i);
        }
        m_collectionRankGrid.Reposition();
        m_collectionRankGrid.GetComponent<UIScrollView>().enabled = cellCnt < 4 ? false : true;
    }

    public void SetRankinfoData(List<GameClient.SBillBoardData> data)
    {
        int count = data.Count;
        if (data.Count > 10)
            count = 10;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = GameObject.Find(string.Format("RankInfo{0}", i));
            if (obj == null)
            {
                continue;
            }
            UILabel labRankName = TGCommonFunc.GetComponentByName<UILabel>(obj, "Label_RankName");
            UILabel labCollectionCount = TGCommonFunc.GetComponentByName<UILabel>(obj, "Label_CollectionCount");
            UISprite sprRankNum = TGCommonFunc.GetComponentByName<UISprite>(obj, "Sprite_RankNum");
            UILabel labRankNum = TGCommonFunc.GetComponentByName<UILabel>(obj, "Label_RankNum");
            if (data[i].sort_index < 4)
            {
                labRankNum.gameObject.SetActive(false);
                sprRankNum.gameObject.SetActive(true);
                sprRankNum.spriteName = string.Format("ranking_no{0}", data[i].sort_index.ToString());
                labRankName.text = string.Format("{0}{1}[-]", GetColorByid(i), data[i].playerName_);
                labCollectionCount.text = string.Format("{0}{1}[-]", GetColorByid(i), data[i].billboard_prop1_.ToString());
            }
            else
            {
                labRankNum.gameObject.SetActive(true);
                sprRankNum.gameObject.SetActive(false);
                labRankNum.text = data[i].sort_index.ToString();
                labRankName.text = data[i].playerName_;
                labCollectionCount.text = data[i].billboard_prop1_.ToString();
            }
        }
    }

    public void SetRewardRankStateData(DropRankStateData data)
    {
        string beginTime = PubMethod.GetTimeForCollectionMaster(
            GameClient.getDateTime((double)(data.begin_time)));
        string endTime = PubMethod.GetTimeForCollectionMaster(
            GameClient.getDateTime((double)(data.expire_time)));
    }

    void closeBtnClick(GameObject go)
    {
        GameObject.DestroyImmediate(gameobject);
        gameobject = null;
    }

    public void SetColletItemCount(DropRankStateData data)
    {
        int colletCount = data.cur_item_num;
        m_haveItemCount.text = colletCount.ToString();
        int index = GameClient.game_client_.player_.drop_rank_sort_;
        if (index < 0)
            index = 0;

        m_sortIndex.text = index.ToString();
        if ((index > 10) || (colletCount == 0))
        {
            m_sortIndex.text = "未上榜";
        }
    }

    public void SetGatherItemInfo(DropRankStateData data)
    {
        ItemNormalData dataGather = new ItemNormalData();
        dataGather = PubMethod.GetItemNormalData2(new GameClient.PlayerReward()
        {
            reward_id_ = data.gather_item_sid,
            reward_count_ = data.cur_item_num,
            reward_type_ = 4
        }, false, string.Empty);
        m_haveItem = new CollectItemUI(m_haveGather);
        m_haveItem.SetDataForGather(dataGather);
        m_haveGather.transform.localScale = Vector3.one * 0.5f;
    }

    public void setCount(int clickIndex)
    {
        m_remainCntDic[clickIndex - 1] = CollectionItemActivitySys.GetInstance().m_rewardItem.remain_times_;
        List<GameClient.PlayerReward> rewardItemList = new List<GameClient.PlayerReward>();
        GameClient.PlayerReward rewardItems = new GameClient.PlayerReward();
        rewardItems = CollectionItemActivitySys.GetInstance().GetDropRankItemById(clickIndex).rewards[0];
        rewardItemList.Add(rewardItems);
        RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewardItemList, false, null, "Plan1", false, false);
    }

    public void SetHaveleftItemCount(int cnt)
    {
        m_haveItemCount.text = cnt.ToString();
    }

    public void SetHaveGatherItemCount(int cnt)
    {
        m_haveItemCount.text = cnt.ToString();
        EldaRaCore.HandleGMCmd("getDropRankTop");
    }

    public void Destroy()
    {
        if (gameobject != null)
        {
            GameObject.Destroy(gameobject);
        }
    }

    public void update()
    {
        int _day;
        m_endTime.text = PubMethod.GetTimeDesBySecondsWithoutDay(CollectionItemActivitySys.GetInstance().partyOverTime, out _day);
        _day = _day > 9 ? 9 : _day;
        m_daySprite.spriteName = _day.ToString();
    }

    void Introduce(GameObject obj)
    {
        string type = "CollectionItem";
        NPCWordInstructionDialog.GetInstance().ShowExplain(type, null);
    }

    public void Refresh(GameObject obj)
    {
        if ((DateTime.Now - lastRefreshTime).TotalMinutes > 1)
        {
            m_collectionRankGrid.Reposition();
            CollectionItemActivitySys.GetInstance().Show();
        }
        lastRefreshTime = DateTime.Now;
    }
}




public class CollectRankUI
{
    private const string m_GOPath = "CollectionItemActivitySys/RankInfo";
    private const string m_Lab_RankNameStr = "Label_RankName";
    private const string m_Lab_CollectionCountStr = "Label_CollectionCount";
    private const string m_Spr_RankNumStr = "Sprite_RankNum";
    private const string m_Lab_RankNymStr = "Label_RankNum";

    public GameObject gameObject;
    UILabel m_Label_RankName;
    UILabel m_Label_CollectionCount;
    UISprite m_Sprite_RankNum;
    UILabel m_Label_RankNum;

    public CollectRankUI(GameObject parentGo)
    {
        Init(parentGo);
    }

    private void Init(GameObject parentGo)
    {
        gameObject = PubMethod.GetInstanceGobyPrefab(CollectionItemActivitySys.m_ABDic[CollectionItemActivitySys.GetInstance().pathList[2]] as GameObject, parentGo);
        m_Label_RankName = TGCommonFunc.GetComponentByName<UILabel>(gameObject, m_Lab_RankNameStr);
        m_Label_CollectionCount = TGCommonFunc.GetComponentByName<UILabel>(gameObject, m_Lab_CollectionCountStr);
        m_Sprite_RankNum = TGCommonFunc.GetComponentByName<UISprite>(gameObject, m_Spr_RankNumStr);
        m_Label_RankNum = TGCommonFunc.GetComponentByName<UILabel>(gameObject, m_Lab_RankNymStr);
    }

}


public class CollectItemUI
{
    private GameObject root;
    private ItemNormalUI m_itemNormalUI;

    public CollectItemUI(GameObject parent)
    {
        if (this.root == null)
        {
            root = PubMethod.GetInstanceGobyPrefab(CollectionItemActivitySys.m_ABDic[CollectionItemActivitySys.GetInstance().pathList[4]] as GameObject, parent);
        }
        m_itemNormalUI = new ItemNormalUI(root);
        TGCommonFunc.AddBtnMsg(root, UnShowTip, UIButtonMsg.Trigger.OnRelease);
        TGCommonFunc.AddBtnMsg(root, ShowTip, UIButtonMsg.Trigger.OnPress);
    }

    void ShowTip(GameObject go)
    {
        CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_itemNormalUI.DialogData, go, 0);
    }

    void UnShowTip(GameObject go)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    public void SetData(ItemNormalData profile)
    {
        m_itemNormalUI.Show(profile, string.Empty);
    }

    public void SetDataForGather(ItemNormalData profile)
    {
        m_itemNormalUI.ShowByTenkin(profile, string.Empty);
    }
}

public class ColoringCostData
{
    public int Num;
    public int Price;
}
#endregion
