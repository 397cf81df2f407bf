/*
 * Lists the player's plunder logs. setRecordData clears the scroll view, creates one
 * MineRecordItem per log and converts each log into a MineRecordDialogInfo. A coroutine then
 * repositions the grid and resets the scroll view one frame later. Closing notifies the
 * IMineSystem callback before hiding the panel.
 */
using UnityEngine;
using System.Collections;
using static GameClient;
using System.Collections.Generic;

public class MineRecordUI
{
    private GameObject gameObject;
    private GameObject ScrollView_Items;
    private IMineSystem m_callBack;
    public const int m_count = 2;

    public MineRecordUI(GameObject parent, IMineSystem callBack)
    {
        m_callBack = callBack;
        gameObject = TGCommonFunc.GetGameObjectByName(parent, "MineRecordUI");
        ScrollView_Items = TGCommonFunc.GetGameObjectByName(gameObject, "ScrollView_Items");

        GameObject closeBg = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_CloseBg");
        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Close");
        TGCommonFunc.AddBtnMsg(closeBtn, OnCloseUI);
        TGCommonFunc.AddBtnMsg(closeBg, OnCloseUI);
    
    }

    public void setRecordData(List<SMineRobbedLog_Pack> logs)
    {
        gameObject.SetActive(true);
        // Old rows are destroyed at the end of the frame, so childCount does not shrink during
        // this loop.
        for (int i = 0; i < ScrollView_Items.transform.childCount; ++i)
        {
            GameObject.Destroy(ScrollView_Items.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < logs.Count; ++i)
        {
            // Only the first 20 logs get rows. The loop still walks the rest but skips them.
            if (i >= 20)
            {
                continue;
            }

            GameObject itemGo = PubMethod.GetInstanceGObyPath("MineSystem/RecordItem", ScrollView_Items);
            MineRecordItem itemUI = new MineRecordItem(itemGo, m_callBack);

            addItemData(itemUI, logs[i]);
        }

        EldaRaCore.GetIntance().StartCoroutine(resetPosition());
    }

    IEnumerator resetPosition()
    {
        // Waiting one frame lets the destroyed rows disappear before the grid and the scroll view
        // are laid out again.
        yield return 0;

        if (ScrollView_Items != null)
        {
            if (ScrollView_Items.GetComponentInChildren<UIGrid>() != null)
            {
                ScrollView_Items.GetComponentInChildren<UIGrid>().Reposition();
            }

            if (ScrollView_Items.GetComponentInChildren<UIScrollView>() != null)
            {
                ScrollView_Items.GetComponentInChildren<UIScrollView>().ResetPosition();
            }
        }
    }

    private void addItemData(MineRecordItem item, SMineRobbedLog_Pack data)
    {
        // A result_ of 1 selects the "judge2" sprite, and any other value selects "judge1".
        MineRecordDialogInfo tData = new MineRecordDialogInfo()
        {
            m_playerID = data.s_p_id,
            revangeId = data.log_id_,
            m_result = (data.result_ == 1) ? "judge2" : "judge1",
            m_playerIcon = PubMethod.GetPlayerIconByProfession((EPlayerProfession)data.s_prof_),
            m_circleIcon = PubMethod.GetCirclePlayerIconByProfession((EPlayerProfession)data.s_prof_),
            m_playerLevel = data.s_lev_.ToString(),
            m_playerName = data.robber_name_,
            headId = data.headIcon_id_,
        };

        // The age of the log decides the text. For example, 2 days 5 hours gives "2天前" with the
        // hours dropped, 3h20m gives "3个小时前", and 0 days 45 minutes gives "45分钟前".
        System.TimeSpan timeSpan = GameClient.server_time - GameClient.getDateTime(data.log_time_);
        int hour =  timeSpan.Hours;
        string time = hour +  "个小时前";

        if (timeSpan.Days > 0)
        {
            time = timeSpan.Days + "天前";
        }
        else if (timeSpan.Days <= 0 && hour < 1)
        {
            time = timeSpan.Minutes + "分钟前";
        }
        // m_realResult is true only when result_ is 0, so 1 and every other value give false.
        tData.m_realResult=(data.result_== 0) ? true : false;
        tData.revenge_flag = data.revenge_flag;
        tData.m_info = time;
        tData.m_rewardInfoBox = new List<ItemNormalData>();
        PlayerReward tinfo = GameClient.getMiningReward((int)data.mineral_type_);

        // When no reward is configured for this mineral type, SetRecordItem is never called and
        // the new row keeps its prefab contents.
        if (tinfo==null)
        {
            return;
        }
        // The count on the returned PlayerReward is overwritten with this log's profit before it
        // is turned into item data.
        tinfo.reward_count_ = data.profit_num_;
        ItemNormalData itemData = PubMethod.GetItemNormalData(tinfo, false, "Plan1");
        tData.m_rewardInfoBox.Add(itemData);
        item.SetRecordItem(tData);
    }

	private void OnCloseUI(GameObject go)
	{
        // The callback runs before the panel is hidden.
        if (m_callBack != null)
        {
            m_callBack.OnCloseRobList();
        }
        gameObject.SetActive(false);
	}
}
