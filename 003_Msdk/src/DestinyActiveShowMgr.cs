/*
 * Singleton that queues destiny activation results and shows them on request in a
 * DestinyActiveShowUI window. The first GetInstance call registers it for server and guide events.
 * Each HandleFateActiveCmd server message adds the matching CardDestinyData to the queue, except
 * while the current subsystem is LOGIN. Show filters the queue by card or pet, drops duplicate
 * destiny names, hands the rest to the window and empties the queue. The close action passed to
 * Show runs when the window closes, or straight away when nothing is shown; while a guide is
 * running, Show discards the queue instead.
 */
using System;
using System.Collections.Generic;
using Proto;
using UnityEngine;
/// <summary>
/// 宿命激活与提升展示窗口
/// </summary>
public class DestinyActiveShowMgr : IEventHandler, IDestinyActiveShowCallback
{
    private static DestinyActiveShowMgr instance;
    private List<CardDestinyData> dataList;
    DestinyActiveShowUI destinyActiveShowUI;
    private bool GuideEventIng;
    /// <summary>
    /// Close action from the latest Show call, invoked either by OnClose or directly by Show.
    /// </summary>
    Action m_closeCall;

    private DestinyActiveShowMgr()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.GuideEvent);
        dataList = new List<CardDestinyData>();
        GuideEventIng = false;
    }

    void IDestinyActiveShowCallback.OnClose()
    {
        // Closing destroys the window, so the next Show that has data creates a new one.
        DestroyRes();
        if (m_closeCall != null)
        {
            m_closeCall();
        }
    }

    public static DestinyActiveShowMgr GetInstance()
    {
        if (instance == null)
        {
            instance = new DestinyActiveShowMgr();
        }
        return instance;
    }

    public void ClearData()
    {
        if (dataList != null)
        {
            dataList.Clear();
        }
    }

    public void Show(Action closeCall = null, int cardId = -1,int petSid = -1)
    {
        m_closeCall = closeCall;
        if (GuideEventIng && dataList != null)
        {
            dataList.Clear();
        }
        if (dataList != null && dataList.Count > 0)
        {
            if (destinyActiveShowUI == null || destinyActiveShowUI.gameObject == null)
            {
                destinyActiveShowUI = new DestinyActiveShowUI(this);
            }
            List<CardDestinyData> realDataList = new List<CardDestinyData>();
            for (int i = 0; i < dataList.Count; i++)
            {
                // With a card ID given, an entry is kept when it belongs to that card or lists the
                // card among its destiny IDs. With a pet as well, the entry must also belong to
                // that card and list the pet. E.g. cardId 5 with petSid 7 keeps only entries whose
                // cardId is 5 and whose petIds contain 7.
                if (cardId != -1)
                {
                    if(cardId != dataList[i].cardId && !dataList[i].destinyIds.Contains(cardId)){
                        continue;
                    }
                }if (cardId != -1 && petSid != -1)
                {
                    if(cardId != dataList[i].cardId || !dataList[i].petIds.Contains(petSid)){
                        continue;
                    }
                }
                // Keeps only the first entry for each destiny name.
                if (!realDataList.Exists(data => data.destinyName.Equals(dataList[i].destinyName)))
                {
                    realDataList.Add(dataList[i]);
                }
            }
            if (realDataList.Count > 0)
            {
                destinyActiveShowUI.SetData(realDataList);
            }else{
                // Nothing matched: the window is hidden and the close action runs without OnClose,
                // so the window object is not destroyed.
                destinyActiveShowUI.Enable(false);
                if (m_closeCall != null)
                {
                    m_closeCall();
                }
            }
            // The queue is emptied whether or not anything matched, so filtered-out entries are
            // lost.
            dataList.Clear();
        }
        else
        {
            if (m_closeCall != null)
            {
                m_closeCall();
            }
        }
    }

    public void DestroyRes()
    {
        if (destinyActiveShowUI != null)
        {
            destinyActiveShowUI.Destroy();
            destinyActiveShowUI = null;
        }
    }

    private void HandleFateActiveCmd(int card_id, int index, int level)
    {
        if (EldaRaCore.GetIntance().CurSubSys != ESubSys.LOGIN)
        {
            CardDestinyData data = CardDestinyDataMap.GetDataByIdAndLevel(card_id, index, level);
            if (data != null)
            {
                dataList.Add(data);
            }
        }
    }

    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData cmd_data = evt.Para as FromServerData;
            if (cmd_data.m_cmd == "HandleFateActiveCmd")
            {
                // The payload carries card ID, index and level in its first three slots.
                int card_id = (int)cmd_data.m_paraList[0];
                int index = (int)cmd_data.m_paraList[1];
                int level = (int)cmd_data.m_paraList[2];
                HandleFateActiveCmd(card_id, index, level);
            }
        }else if (evt.EvtType == EventMainType.GuideEvent)
        {
            GuideEventData guideEventData = evt.Para as GuideEventData;
            if (guideEventData.Type == EGuideState.StartGuide)
            {
                GuideEventIng = true;
            }
            else if (guideEventData.Type == EGuideState.FinishGuide)
            {
                GuideEventIng = false;
            }
        }
        // Returns false for every event.
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return true;
    }
 
}
