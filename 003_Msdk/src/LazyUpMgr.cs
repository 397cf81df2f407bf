/*
 * Singleton that refreshes the lazy-up event list, shows the dialog and acts on the player's
 * choice. CheckLazyUpEvent refills m_lazyUpEvents through LazyUpChecker.GetLazyUpEvents. It runs
 * on the server's player level-up message, every REFRESHTIME seconds in UpdateSys while the list
 * is empty, and from NeedShow. Show requests the dialog asset bundle, and its callback creates
 * LazyUpEventUI and shows event 0. ShowLeft and ShowRight cycle the index and mark each shown
 * event in m_indexHasShow. CloseLazyUpEvent clears the list and broadcasts HideLazyUpIcon only
 * once every event has been shown, then releases the dialog's resources. m_showing stops re-checks
 * while the dialog is considered open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using static GameClient;
using ProtoTable;

public class LazyUpMgr : IEventHandler,ILazyUpDialogCallBack
{
    /// <summary>
    /// Seconds of Time.deltaTime that UpdateSys accumulates before it re-checks an empty event
    /// list.
    /// </summary>
    private const float REFRESHTIME = 30f;
    private static LazyUpMgr m_instance = null;
    private List<ELazyUpEvent> m_lazyUpEvents = new List<ELazyUpEvent>();

    private int m_timerId = -1;
    private LazyUpEventUI m_lazyUpEventUI;
    private float m_time = 0f;
    /// <summary>
    /// m_curShowIndex indexes m_lazyUpEvents, and m_maxShowIndex is the event count minus 1, fixed
    /// when the dialog bundle finishes loading.
    /// </summary>
    private int m_curShowIndex;
    private int m_maxShowIndex;
    /// <summary>
    /// One flag per event captured at load, set by RefreshData as each event is displayed; Hide and
    /// DestoryRes reset it to null.
    /// </summary>
    private bool[] m_indexHasShow;
    /// <summary>
    /// Keys are ELazyUpEvent values cast to int; DoLazyUpEvent uses them to pick the system to open
    /// for events that carry no parameters.
    /// </summary>
    private Dictionary<int,ELimitSystemType> m_eventType2limitType = new Dictionary<int, ELimitSystemType>(){
        {0,ELimitSystemType.ELST_CARDSYS},
        {6,ELimitSystemType.ELST_SINGLESTAR_RESET}, 
        {7,ELimitSystemType.ELST_General496},
        {8,ELimitSystemType.ELST_SCHEDULE},
        {9,ELimitSystemType.ELST_MINE},
        {10,ELimitSystemType.ELST_HALL_PLAYERSOUL},
        {11,ELimitSystemType.ELST_FIELD_MAP_RANDON_EVENT},
    };
    // 只能有1个界面打开
    private bool m_showing = false;
    private LazyUpMgr()
    {
        
    }

    #region Interface Implement of IEventHandler
    /// <summary>
    /// Only FromServer messages whose command is HandlePlayerLevelUpCmd are handled, by re-checking
    /// events; everything else returns false. A Para that is not a FromServerData makes the cast
    /// throw InvalidCastException.
    /// </summary>
    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        bool handled = false;

         if (evt.EvtType == EventMainType.FromServer)
        {
            
            FromServerData msgContent;
            msgContent = (FromServerData)evt.Para;
                switch (msgContent.m_cmd)
                {
                case "HandlePlayerLevelUpCmd":
                        {
                            CheckLazyUpEvent();
                            handled = true;
                        }
                        break;
                    default: break;
                }
 
        }

        return handled;
    }

    /// <summary>
    /// Reports interest in exactly the message that HandleMessage handles, so the two switches must
    /// stay in step.
    /// </summary>
    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        bool has = false;
        if (evt.EvtType == EventMainType.FromServer)
        {
 
            FromServerData msgContent;
            msgContent = (FromServerData)evt.Para;
            switch (msgContent.m_cmd)
            {

                case "HandlePlayerLevelUpCmd":
                    {
                        has = true;
                    }
                    break;
                default:
                    break;
            }
        }
        return has;
    }
    #endregion

    
	public static LazyUpMgr GetInstance()
	{
        // Created on first call; later calls return the same instance.
        if (m_instance == null)
        {
            m_instance = new LazyUpMgr();
        }
		return m_instance;
	}

    // 场景载入后调用
    public bool Show()
    {
        var show = true;

        // The count is taken now and passed through the bundle callback, which fixes the dialog's
        // index range at load time.
        int eventCountlocal = m_lazyUpEvents.Count;

        BundleShow(ref show, eventCountlocal);

        return show;
    }

    private void BundleShow(ref bool show, int eventCount)
    {
        if (eventCount == 0)
        {
            show = false;
        }

        // The bundle is requested even when the count is 0; m_showing is then set to false, so
        // re-checks stay allowed.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("LobbySys/LazyUpEventDialog", ShowCallBack, new object[] { eventCount });
        m_showing = show;
    }

    void ShowCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            // If the asset failed to load, nothing is shown and the index state is left as it was.
            return;
        }

        if (m_lazyUpEventUI == null)
        {
            m_lazyUpEventUI = new LazyUpEventUI(this);
        }

        // 设置第几个index
        m_curShowIndex = 0;
        int eventCountlocal = (int)_params[0];
        // For example, 3 events give m_maxShowIndex 2, arrows enabled, and three flags all
        // starting false.
        m_maxShowIndex = eventCountlocal - 1;
        m_lazyUpEventUI.EnableArrows(eventCountlocal > 1);
        m_indexHasShow = new bool[eventCountlocal];

        // init to false
        for (int i = 0; i < m_indexHasShow.Count(); i++)
        {
            m_indexHasShow[i] = false;
        }


        RefreshData(m_curShowIndex);
    }

    private void RefreshData(int index)
    {
        // Guards against an index that no longer fits m_lazyUpEvents or the flags; the index is
        // logged instead of shown.
        if (index < m_indexHasShow.Length && index >=0 && index < m_lazyUpEvents.Count)
        {
            m_indexHasShow[index] = true;

            LazyUpConfigMap lazyUpConfigAsset = TGLocalDataManager.getInstance().GetDataMap<LazyUpConfigMap>() as LazyUpConfigMap;
            if(lazyUpConfigAsset != null)
            {
                LazyUpConfigData data = lazyUpConfigAsset.GetDataByEventType(m_lazyUpEvents[index]);
                if (data != null)
                {
                    m_lazyUpEventUI.Show(data);
                }
                else
                {
                    EldaRaCore.LogWarning("need LazyUpConfigData, type is " + m_lazyUpEvents[index]);
                }
            }
            else
            {
                EldaRaCore.LogWarning("TGLocalDataManager.getInstance().GetDataMap<LazyUpConfigMap>() is null");
            }
        }
        else
        {
            EldaRaCore.LogWarning("Index out of range,index is " + index + ",m_maxShowIndex is " + m_maxShowIndex + ",m_lazyUpEvents.count:" + m_lazyUpEvents.Count);
        }
    }
    
    public void UpdateSys(double time)
    {
        m_time += Time.deltaTime;
        if (m_time >= REFRESHTIME)
        {
            m_time = 0.0f;
            // Re-checks only while the list is empty, so a pending list is kept until
            // CloseLazyUpEvent clears it. Finding events broadcasts ShowLazyUpIcon.
            if (m_lazyUpEvents.Count == 0)
            {
                CheckLazyUpEvent();
                if (m_lazyUpEvents.Count > 0)
                {
                    GameEvent evt = new GameEvent();
                    evt.EvtType = EventMainType.SystemMessageEvent;
                    evt.Para = "ShowLazyUpIcon";
                    EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
                }
            }
        }
    }

    public void CheckLazyUpEvent()
    {
        // Skipped while the dialog is showing so that the list it indexes is not replaced, and
        // skipped while the lazy-up system is locked.
        if (!m_showing && LazyUpHasOpen())
        {
            LazyUpChecker.GetLazyUpEvents(m_lazyUpEvents);
        }
    }

    private void ResetFinish()
    { 
        GuideSys.GetInstance().ExcuteNextGuide();
    }


    public void Hide()
    {
        TimerHelper.KillTimer(m_timerId);
        m_timerId = -1;

        if (m_lazyUpEventUI != null)
        {
            m_lazyUpEventUI.Hide();
        }

        m_indexHasShow = null;

        // Clearing m_showing lets CheckLazyUpEvent refill the list again.
        m_showing = false;
    }

    public void DestoryRes()
    {
        TimerHelper.KillTimer(m_timerId);
        m_timerId = -1;

        if (m_lazyUpEventUI != null)
        {
            m_lazyUpEventUI.Destory();
            m_lazyUpEventUI = null;
            // Resources are cleared only when a UI existed, whereas the bundle below is cleared
            // unconditionally, so the next Show reloads it.
            EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
        }

        m_indexHasShow = null;

        m_showing = false;

        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("LobbySys/LazyUpEventDialog");
    }
    // 只能在LoadMainScenceComplet和点击肉的时候调用
    public bool NeedShow()
    {
        CheckLazyUpEvent();
        // Re-checks first, then requires both pending events and an open lazy-up system.
        return m_lazyUpEvents.Count > 0 && LazyUpHasOpen();
    }


    public bool LazyUpHasOpen()
    {
        return NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.ELST_LAZY) == null;
    }

    public void DoLazyUpEvent(ELazyUpEvent eventType)
    {
        // The dialog is hidden before acting; the parameters come from LazyUpChecker's most recent
        // GetLazyUpEvents run.
        Hide();

        List<object> paraList = LazyUpChecker.GetEventPara(eventType);

        switch (eventType)
        {
            case ELazyUpEvent.NewCard:
            case ELazyUpEvent.LeaderStar:
            case ELazyUpEvent.General:
            case ELazyUpEvent.Schedule:
            case ELazyUpEvent.MineSys:
            case ELazyUpEvent.PlayerSoul:
            case ELazyUpEvent.FieldMapRandonEvent:
                if (m_eventType2limitType.ContainsKey((int)eventType))
                {
                    // Opens the system mapped to the event; a non-empty returned string is shown
                    // to the player as a flash dialog.
                    string result = PubMethod.ChangeSysCheckOpen(m_eventType2limitType[(int)eventType], null,null);
                    if (!string.IsNullOrEmpty(result))
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog(result);
                    }
                }
                else
                {
                    EldaRaCore.LogWarning("m_eventType2limitType need data for ELazyUpEvent:" + eventType);
                }
                break;
            case ELazyUpEvent.CardLevel:
            case ELazyUpEvent.CardEquip:
            case ELazyUpEvent.CardRank:
            case ELazyUpEvent.CardStar:
                List<int> cards = null;
                if (paraList != null && paraList.Count > 0)
                {
                    cards = (List<int>)paraList[0];
                    if (cards != null && cards.Count > 0)
                    {
                        // The recorded ids are re-sorted by power with noCheat false, so a leader
                        // card among them comes first, and the card system opens on cards[0].
                        LazyUpChecker.SortCard(cards);
                        CardInfoSysPara para = new CardInfoSysPara(true,cards[0],0);
						PubMethod.ChangeSysCheckOpen (ELimitSystemType.ELST_CARDSYS, para, null);
                    }
                }
                
                break;
             case ELazyUpEvent.CardSkill:
                List<int> cards2 = null;
                if (paraList != null && paraList.Count > 0)
                {
                    cards2 = (List<int>)paraList[0];
                    if (cards2 != null && cards2.Count > 0)
                    {
                        // Same selection as the card events above, but opens the skill system with
                        // 1 as the third CardInfoSysPara argument.
                        LazyUpChecker.SortCard(cards2);
                        CardInfoSysPara para = new CardInfoSysPara(true,cards2[0],1);
                        PubMethod.ChangeSysCheckOpen(ELimitSystemType.ELST_SKILL,para,null);
                    }
                } 
                break;
             
            default:
                break;

        }
    }


    public void CloseLazyUpEvent(ELazyUpEvent eventType)
    {

        // 判断是否所有event都已经点击过
        bool hasAllClicked = true;

        // An empty flag array counts as all shown. For example, with three events and only indices
        // 0 and 1 shown, the list is kept and the icon stays.
        for (int i = 0; i < m_indexHasShow.Count(); i++)
        {
            if (!m_indexHasShow[i])
            {
                hasAllClicked = false;
                break;
            }
        }

        if (hasAllClicked)
        {
            m_lazyUpEvents.Clear();
            // 已完成肉的需求，通知隐藏肉图标
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.SystemMessageEvent;
            evt.Para = "HideLazyUpIcon";
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }

        // Resources are released whether or not the list was cleared.
        DestoryRes();
    }

    public void ShowLeft()
    {
        Debug.Log("when ShowLeft m_curShowIndex is " + m_curShowIndex);
        // Wraps around: with 3 events, moving left from index 0 goes to index 2.
        if (m_curShowIndex <= 0)
        {
            m_curShowIndex = m_maxShowIndex;
        }
        else
        {
            m_curShowIndex--;
        }

        RefreshData(m_curShowIndex);
    }

    public void ShowRight()
    {
        Debug.Log("when ShowRight m_curShowIndex is " + m_curShowIndex);
        // Wraps around: moving right from m_maxShowIndex returns to index 0.
        if (m_curShowIndex >= m_maxShowIndex)
        {
            m_curShowIndex = 0;
        }
        else
        {
            m_curShowIndex ++;
        }

        RefreshData(m_curShowIndex);
    }

}
