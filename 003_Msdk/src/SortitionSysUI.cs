/*
 * Drives a draw-and-ranking screen built from a prefab instance. The constructor looks up every
 * widget by object name, wires the exit, help, restore and draw buttons and the press/release tips
 * on five reward labels, then fills the page through RefreshInfo, InitData (which also runs
 * RefreshLeftTime) and RefreshPartyLeftTime, in that order. All shown values come from the
 * SortitionSys object, and the draw and restore buttons only forward requests to it. The public
 * DisplayEffect, RefreshInfo and RefreshRankInfo methods re-read that object when called. The
 * class is not a MonoBehaviour, so its timed effects run as coroutines started through EldaRaCore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static GameClient;
using System;
using System.Text;

public class SortitionSysUI
{
    /// <summary>
    /// Every displayed value is read from this object, and the draw, restore and exit actions are
    /// forwarded to it.
    /// </summary>
    SortitionSys m_sortitionSys = null;

    /// <summary>
    /// Plays the draw animation. DisPlaySortitionEffect activates it, waits for the
    /// "FXU_Luckey_Anim" clip length plus 0.3 s, then hides it again.
    /// </summary>
    Animation m_effect = null;

    private GameObject m_sortitionPrefabIns = null;
    private GameObject m_SortitionGrid = null;

    //一对一
    private UILabel lb_notyetExtracts = null;
    private UISprite m_spt_unSortition = null;

    //右侧相关指标
    private UISprite spt_first = null;
    private UISprite spt_second = null; 
    private UISprite spt_third = null;

    private UILabel lb_rankNames = null;
    private UILabel lb_rankValus = null;

    private UILabel lb_rewardDes = null;
    private UILabel lb_reward_01 = null;
    private UILabel lb_reward_02 = null;
    private UILabel lb_reward_03 = null;
    private UILabel lb_reward_04 = null;
    private UILabel lb_reward_05 = null;
    private UILabel lb_currScore = null;

    /// <summary>
    /// These are the per-digit marker objects. Each one is shown only when its digit equals
    /// LuckNum, and its first child is revealed later by SetEffect.
    /// </summary>
    private GameObject spt_luck_01 = null;
    private GameObject spt_luck_02 = null;
    private GameObject spt_luck_03 = null;
    private GameObject spt_luck_04 = null;
    private GameObject spt_luck_05 = null;

    /// <summary>
    /// These are the five digit slots of Cur_num. Each sprite name is "cat_txt_" followed by one
    /// digit character.
    /// </summary>
    public UISprite spt_currNum_01 = null;
    public UISprite spt_currNum_02 = null;
    public UISprite spt_currNum_03 = null;
    public UISprite spt_currNum_04 = null;
    public UISprite spt_currNum_05 = null;

    private GameObject obj_leftTimeIsZero = null;
    private CutDownLeftTime lb_leftTime = null;
    private CutDownLeftTime lb_leftPartyTime = null;

    //底部参数
    private UILabel lb_restoreCost = null;
    private UILabel lb_rortitionCost = null;
    private UILabel lb_rankingNum = null;

    private UISpriteLabel lb_currNum = null;
    private UISpriteLabel lb_maxNum = null;
    private UISprite spt_luckNum = null;
    public UISpriteLabel spt_leftDay = null;

    public UIPanel m_panel = null;

    /// <summary>
    /// The list order must match the award list index, because ShowTips maps a pressed label to an
    /// award by its position here.
    /// </summary>
    private List<UILabel> lbTips = null;

    private GameObject m_ffect_restore = null;


    /// <summary>
    /// Every widget is found by name under Obj. The refresh calls at the end read fields assigned
    /// above, so they must stay last.
    /// </summary>
    public SortitionSysUI(UnityEngine.GameObject Obj,SortitionSys sortitionSys)
    {
        m_sortitionSys = sortitionSys;
        m_sortitionPrefabIns = Obj;

        GameObject btnExit = TGCommonFunc.GetGameObjectByName(m_sortitionPrefabIns, "Btn_Exit");
        TGCommonFunc.AddBtnMsg(btnExit, OnExit, UIButtonMsg.Trigger.OnClick , AudioType.SE_NORMAL_BUTTON);

        GameObject btnCHM = TGCommonFunc.GetGameObjectByName(m_sortitionPrefabIns, "Btn_CHM");
        TGCommonFunc.AddBtnMsg(btnCHM, OnCHM, UIButtonMsg.Trigger.OnClick, AudioType.SE_NORMAL_BUTTON);

        GameObject btnRestore = TGCommonFunc.GetGameObjectByName(m_sortitionPrefabIns, "Btn_Restore");
        TGCommonFunc.AddBtnMsg(btnRestore, OnRestore, UIButtonMsg.Trigger.OnClick, AudioType.SE_NORMAL_BUTTON);

        GameObject btnSortition = TGCommonFunc.GetGameObjectByName(m_sortitionPrefabIns, "Btn_Sortition");
        TGCommonFunc.AddBtnMsg(btnSortition, OnSortition, UIButtonMsg.Trigger.OnClick, AudioType.SE_NORMAL_BUTTON);

        spt_luck_01 = TGCommonFunc.GetGameObjectByName(m_sortitionPrefabIns, "spt_luck_01");
        spt_luck_02 = TGCommonFunc.GetGameObjectByName(m_sortitionPrefabIns, "spt_luck_02");
        spt_luck_03 = TGCommonFunc.GetGameObjectByName(m_sortitionPrefabIns, "spt_luck_03");
        spt_luck_04 = TGCommonFunc.GetGameObjectByName(m_sortitionPrefabIns, "spt_luck_04");
        spt_luck_05 = TGCommonFunc.GetGameObjectByName(m_sortitionPrefabIns, "spt_luck_05");

        spt_currNum_01 = TGCommonFunc.GetComponentByName<UISprite>(m_sortitionPrefabIns, "spt_currNum_01");
        spt_currNum_02 = TGCommonFunc.GetComponentByName<UISprite>(m_sortitionPrefabIns, "spt_currNum_02");
        spt_currNum_03 = TGCommonFunc.GetComponentByName<UISprite>(m_sortitionPrefabIns, "spt_currNum_03");
        spt_currNum_04 = TGCommonFunc.GetComponentByName<UISprite>(m_sortitionPrefabIns, "spt_currNum_04");
        spt_currNum_05 = TGCommonFunc.GetComponentByName<UISprite>(m_sortitionPrefabIns, "spt_currNum_05");

        m_ffect_restore = TGCommonFunc.GetGameObjectByName(m_sortitionPrefabIns, "Effect_restore");

        lb_reward_01 = TGCommonFunc.GetComponentByName<UILabel>(m_sortitionPrefabIns, "lb_reward_01");
        // Pressing a reward label opens an item tip and releasing it closes the tip. The same pair
        // of handlers is attached to all five labels.
        TGCommonFunc.AddBtnMsg(lb_reward_01.gameObject, ShowTips, UIButtonMsg.Trigger.OnPress, AudioType.SE_NORMAL_BUTTON);
        TGCommonFunc.AddBtnMsg(lb_reward_01.gameObject, HideTips, UIButtonMsg.Trigger.OnRelease, AudioType.SE_NORMAL_BUTTON);
        lb_reward_02 = TGCommonFunc.GetComponentByName<UILabel>(m_sortitionPrefabIns, "lb_reward_02");
        TGCommonFunc.AddBtnMsg(lb_reward_02.gameObject, ShowTips, UIButtonMsg.Trigger.OnPress, AudioType.SE_NORMAL_BUTTON);
        TGCommonFunc.AddBtnMsg(lb_reward_02.gameObject, HideTips, UIButtonMsg.Trigger.OnRelease, AudioType.SE_NORMAL_BUTTON);
        lb_reward_03 = TGCommonFunc.GetComponentByName<UILabel>(m_sortitionPrefabIns, "lb_reward_03");
        TGCommonFunc.AddBtnMsg(lb_reward_03.gameObject, ShowTips, UIButtonMsg.Trigger.OnPress, AudioType.SE_NORMAL_BUTTON);
        TGCommonFunc.AddBtnMsg(lb_reward_03.gameObject, HideTips, UIButtonMsg.Trigger.OnRelease, AudioType.SE_NORMAL_BUTTON);
        lb_reward_04 = TGCommonFunc.GetComponentByName<UILabel>(m_sortitionPrefabIns, "lb_reward_04");
        TGCommonFunc.AddBtnMsg(lb_reward_04.gameObject, ShowTips, UIButtonMsg.Trigger.OnPress, AudioType.SE_NORMAL_BUTTON);
        TGCommonFunc.AddBtnMsg(lb_reward_04.gameObject, HideTips, UIButtonMsg.Trigger.OnRelease, AudioType.SE_NORMAL_BUTTON);
        lb_reward_05 = TGCommonFunc.GetComponentByName<UILabel>(m_sortitionPrefabIns, "lb_reward_05");
        TGCommonFunc.AddBtnMsg(lb_reward_05.gameObject, ShowTips, UIButtonMsg.Trigger.OnPress, AudioType.SE_NORMAL_BUTTON);
        TGCommonFunc.AddBtnMsg(lb_reward_05.gameObject, HideTips, UIButtonMsg.Trigger.OnRelease, AudioType.SE_NORMAL_BUTTON);
        

        //父类panel
        m_panel = TGCommonFunc.GetComponentByName<UIPanel>(m_sortitionPrefabIns, "SortitionSys");
        m_effect = TGCommonFunc.GetComponentByName< Animation>(m_sortitionPrefabIns, "Effect");
        obj_leftTimeIsZero = TGCommonFunc.GetGameObjectByName(m_sortitionPrefabIns, "obj_leftTimeIsZero");
        m_SortitionGrid = TGCommonFunc.GetGameObjectByName(m_sortitionPrefabIns, "SortitionGrid");

        
        //一对一
        lb_notyetExtracts = TGCommonFunc.GetComponentByName<UILabel>(m_sortitionPrefabIns, "lb_notyetExtracts");
        m_spt_unSortition = TGCommonFunc.GetComponentByName<UISprite>(m_sortitionPrefabIns, "spt_unSortition");

        //右侧

        lb_rewardDes = TGCommonFunc.GetComponentByName<UILabel>(m_sortitionPrefabIns, "lb_rewardDes");
        lb_restoreCost = TGCommonFunc.GetComponentByName<UILabel>(m_sortitionPrefabIns, "lb_restoreCost");
        lb_rortitionCost = TGCommonFunc.GetComponentByName<UILabel>(m_sortitionPrefabIns, "lb_rortitionCost");
        lb_currScore = TGCommonFunc.GetComponentByName<UILabel>(m_sortitionPrefabIns, "lb_currScore");

        
        lb_leftPartyTime = TGCommonFunc.GetComponentByName<CutDownLeftTime>(m_sortitionPrefabIns, "lb_leftPartyTime");
        lb_leftTime = TGCommonFunc.GetComponentByName<CutDownLeftTime>(m_sortitionPrefabIns, "lb_leftTime");
        lb_rankingNum = TGCommonFunc.GetComponentByName<UILabel>(m_sortitionPrefabIns, "lb_rankingNum");

        lb_rankNames = TGCommonFunc.GetComponentByName<UILabel>(m_sortitionPrefabIns, "lb_rankNames");
        lb_rankValus = TGCommonFunc.GetComponentByName<UILabel>(m_sortitionPrefabIns, "lb_rankValus");
        lb_currNum = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_sortitionPrefabIns, "lb_currNum");
        lb_maxNum = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_sortitionPrefabIns, "lb_maxNum");
        spt_luckNum = TGCommonFunc.GetComponentByName<UISprite>(m_sortitionPrefabIns, "spt_luckNum");
        spt_leftDay = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_sortitionPrefabIns, "spt_leftDay");

        spt_first = TGCommonFunc.GetComponentByName<UISprite>(m_sortitionPrefabIns,"spt_first");
        spt_second = TGCommonFunc.GetComponentByName<UISprite>(m_sortitionPrefabIns, "spt_second");
        spt_third = TGCommonFunc.GetComponentByName<UISprite>(m_sortitionPrefabIns, "spt_third");

        // Keep this order as 01 to 05, so that index i lines up with award entry i in ShowTips and
        // with the switch in SetRewardLb.
        lbTips = new List<UILabel>() { lb_reward_01, lb_reward_02, lb_reward_03, lb_reward_04, lb_reward_05 };

        RefreshInfo();
        InitData();
        RefreshPartyLeftTime();        
    }

    //抽奖动画表现
    public void DisplayEffect()
    {
        // When NeedDisplayEffect is true, the full draw animation plays. Otherwise only the
        // shorter restore effect plays. Both paths end by calling RefreshInfo.
        if (m_sortitionSys.NeedDisplayEffect)
        {           
            EldaRaCore.GetIntance().StartMyCoroutine(DisPlaySortitionEffect()); //抽奖
        }
        else
        {
            EldaRaCore.GetIntance().StartMyCoroutine(DisplayRestoreEffect());
        }
    }


    IEnumerator DisPlaySortitionEffect()
    {
        // Cur_num is turned into its decimal characters. Character i picks the sprite for slot i,
        // so for 12345 the slots show cat_txt_1 through cat_txt_5.
        int curn_num = m_sortitionSys.Cur_num;
        char[] cur_num_chars = curn_num.ToString().ToCharArray();

        for(int i=0;i<5; i++)
        {
            switch(i)
            {
                case 0:
                    spt_currNum_01.spriteName = string.Format("cat_txt_{0}", cur_num_chars[i]);
                    break;
                case 1:
                    spt_currNum_02.spriteName = string.Format("cat_txt_{0}",cur_num_chars[i]);
                    break;
                case 2:
                    spt_currNum_03.spriteName = string.Format("cat_txt_{0}", cur_num_chars[i]);
                    break;
                case 3:
                    spt_currNum_04.spriteName = string.Format("cat_txt_{0}", cur_num_chars[i]);
                    break;
                case 4:
                    spt_currNum_05.spriteName = string.Format("cat_txt_{0}", cur_num_chars[i]);
                    break;

            }
        }

        // This second pass compares each digit with LuckNum. For Cur_num 12345 and LuckNum 3, only
        // index 2 matches, so only spt_luck_03 is shown.
        for (int i = 0; i < 5; i++)
        {
            string str_temp = cur_num_chars[i].ToString();
            int cc = m_sortitionSys.LuckNum;
            // The comparison is text against text, so a LuckNum with more than one digit never
            // equals a single digit character and no marker is shown.
            bool isDiaplay = string.Compare(str_temp, cc.ToString()) == 0;
            switch (i)
            {
                case 0:
                    NGUITools.SetActive(spt_luck_01, isDiaplay);
                    // Each slot gets its own coroutine with a delay that grows from slot 01 to
                    // slot 05, so matched markers light up left to right. SetEffect adds 0.5 s to
                    // each delay, making 2.57 s for the first slot.
                    EldaRaCore.GetIntance().StartMyCoroutine(SetEffect(isDiaplay, spt_luck_01, 2.07f)); 
                    break;
                case 1:
                    NGUITools.SetActive(spt_luck_02, isDiaplay);
                    EldaRaCore.GetIntance().StartMyCoroutine(SetEffect(isDiaplay, spt_luck_02, 2.16f));                           
                    break;
                case 2:
                    NGUITools.SetActive(spt_luck_03, isDiaplay);
                    EldaRaCore.GetIntance().StartMyCoroutine(SetEffect(isDiaplay, spt_luck_03, 2.29f));                
                    break;
                case 3:
                    NGUITools.SetActive(spt_luck_04, isDiaplay);
                    EldaRaCore.GetIntance().StartMyCoroutine(SetEffect(isDiaplay, spt_luck_04, 2.45f));  
                    break;
                case 4:
                    NGUITools.SetActive(spt_luck_05, isDiaplay);
                    EldaRaCore.GetIntance().StartMyCoroutine(SetEffect(isDiaplay, spt_luck_05, 2.55f));
                    break;

            }
        }

        // The animation object is switched on only for the wait and off afterwards, so the next
        // draw starts it again from inactive.
        NGUITools.SetActive(m_effect.gameObject, true);
        yield return new WaitForSeconds(m_effect.GetClip("FXU_Luckey_Anim").length + 0.3f);
        NGUITools.SetActive(m_effect.gameObject, false);

        // With a hit count, the matching reward is shown in a dialog that calls RefreshInfo when
        // it finishes. With no hit, the page is refreshed at once.
        if (m_sortitionSys.Hit_cnt > 0)
        {
            PlayerReward p_reward = EldaRaCore.GetIntance().getPrayLotsHitReward(m_sortitionSys.Hit_cnt);
            if (p_reward != null)
            {
                ItemNormalData data = PubMethod.GetItemNormalData(p_reward, false, "");
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(data,true, RefreshInfo);
            }
        }
        else
        {
            RefreshInfo();
        }
    }

    IEnumerator SetEffect(bool isDiaplay, GameObject spt_luck_num, float waitTime)
    {
        // The highlight child is hidden first on every slot, so a highlight from an earlier draw
        // does not stay on a slot that no longer matches.
        NGUITools.SetActive(spt_luck_num.transform.GetChild(0).gameObject, false);
        if (isDiaplay)
        {
            // Only matched slots wait and then show the child. Unmatched slots end immediately
            // with it hidden.
            yield return new WaitForSeconds(waitTime + 0.5f);
            NGUITools.SetActive(spt_luck_num.transform.GetChild(0).gameObject, true);
        }
     
    }


    IEnumerator DisplayRestoreEffect()
    {
        // The restore effect shows for a fixed 0.65 s. RefreshInfo runs just before it is hidden,
        // so the new numbers appear while the effect is still visible.
        NGUITools.SetActive(m_ffect_restore,true);
        yield return new WaitForSeconds(0.65f);
        RefreshInfo();
        NGUITools.SetActive(m_ffect_restore, false);
    }
    



    //刷新页面信息
    public void RefreshInfo()
    {
        // A Rank_idx of 0 or below shows a fixed placeholder text instead of a number.
        lb_rankingNum.text = m_sortitionSys.Rank_idx > 0 ? m_sortitionSys.Rank_idx.ToString() : "未上榜";
        lb_currNum.text = m_sortitionSys.Cur_num.ToString();
        lb_maxNum.text = m_sortitionSys.Max_num.ToString();
        lb_currScore.text = m_sortitionSys.Score.ToString();

        // Max_num decides which of two groups is visible. Above zero, the number grid and the
        // current and maximum labels show. At zero or below, only the not-drawn label and sprite
        // show.
        NGUITools.SetActive(m_SortitionGrid, m_sortitionSys.Max_num > 0);
        NGUITools.SetActive(lb_currNum.gameObject, m_sortitionSys.Max_num > 0);
        NGUITools.SetActive(lb_maxNum.gameObject, m_sortitionSys.Max_num > 0);

        NGUITools.SetActive(lb_notyetExtracts.gameObject, m_sortitionSys.Max_num <= 0);
        NGUITools.SetActive(m_spt_unSortition.gameObject, m_sortitionSys.Max_num <= 0);
    }

    //刷新排行榜
    public void RefreshRankInfo()
    {
        // The lucky digit sprite uses the same "cat_txt_" naming as the digit slots.
        spt_luckNum.spriteName = string.Format("cat_txt_{0}", m_sortitionSys.LuckNum);

        List<GameClient.SPrayLotsRankInfo> mm = m_sortitionSys.RankList;
        if (mm != null)
        {
            StringBuilder SB_lb_rankNames = new StringBuilder();
            StringBuilder Sb_lb_rankValus = new StringBuilder();
            for (int i = 0; i < mm.Count; i++)
            {
                // Only the first three entries are written, one line each, to match the three rank
                // sprites.
                if (i > 2) break;

                SB_lb_rankNames.Append(string.Format("{0}\n", SetLbColor(i, mm[i].m_PlayerName)));
                // A rank value of 0 or -1 is shown as the same placeholder text that RefreshInfo
                // uses. Both columns use the same color index, so each name and its value share a
                // color.
                Sb_lb_rankValus.Append(string.Format("{0}\n", SetLbColor(i,mm[i].m_RankValue == 0 || mm[i].m_RankValue == -1 ? "未上榜" : mm[i].m_RankValue.ToString())));
            }
            // Sprite visibility follows the full RankList count, not the three lines written
            // above.
            SetRankActive();
            lb_rankNames.text = SB_lb_rankNames.ToString();
            lb_rankValus.text = Sb_lb_rankValus.ToString();
        }
    }


    //刷新倒计时
    public void RefreshLeftTime()
    {
        // This is server_time as seconds since midnight. For example, 20:00:00 gives 72000.
        float currTime = GameClient.server_time.Hour * 60 * 60 + GameClient.server_time.Minute * 60 + GameClient.server_time.Second;
        // The global value is read as text in "hours.minutes" form. The part before the dot is the
        // hour and the part after it is the minute. int.Parse throws if either part is not
        // numeric, and a value without a dot has no index 1.
        string cost_varl = ClientImport.getGlobalVar("GV_PrayLotsDaily_EndTime").ToString();
        string[] da_time = cost_varl.Split('.');
        int cch= int.Parse(da_time[0]);
        int ccm = int.Parse(da_time[1]);

        // Worked example: a value of "21.30" gives 21*3600 + 30*60 = 77400 seconds.
        double endTime = cch* 60 * 60 + ccm* 60;

        // With the numbers above, 77400 - 72000 = 5400, so the countdown starts at 01:30:00. A
        // result of zero or less hides the countdown and shows obj_leftTimeIsZero instead.
        int ccTimer = (int)(endTime - currTime);
        if ((ccTimer) > 0)
        {
            NGUITools.SetActive(lb_leftTime.gameObject, true);
            NGUITools.SetActive(obj_leftTimeIsZero, false);
            // TimeSpan.ToString prints hh:mm:ss for spans under a day, so the label shows the
            // value right away.
            System.TimeSpan ts = new System.TimeSpan(0, 0, ccTimer);
            lb_leftTime.GetComponent<UILabel>().text = ts.ToString();
            lb_leftTime.InitLeftTime(ccTimer, EventMainType.Sortition_Distribution_CDTime, CutDownLeftTime.CDType.HHMMSS);
        }
        else
        {
            NGUITools.SetActive(lb_leftTime.gameObject, false);
            NGUITools.SetActive(obj_leftTimeIsZero, true);
        }
    }

    //刷新活动倒计时
    public void RefreshPartyLeftTime()
    {

        DateTime dateTime = System.DateTime.MinValue;
        // The epoch is Unspecified, so ToLocalTime treats it as UTC and shifts it to local time.
        // EndTime is then added to it as a count of seconds.
        DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        dateTime = startTime.AddSeconds((double)m_sortitionSys.EndTime);

        // Both moments are turned into spans of ticks, so their difference in seconds is the time
        // left until the event ends.
        System.TimeSpan currTime = new System.TimeSpan(GameClient.server_time.Ticks);
        System.TimeSpan g_endTime = new System.TimeSpan(dateTime.Ticks);
        double t_time = g_endTime.TotalSeconds - currTime.TotalSeconds;
        
        if (t_time > 0)
        {
            // The cast to int truncates. For example, 90000 s is 1.04 days and is shown as 1.
            int dashgh = (int)new TimeSpan(0, 0, (int)t_time).TotalDays;

            spt_leftDay.text = dashgh.ToString();
            System.TimeSpan ts = new System.TimeSpan(0, 0, (int)t_time);
            lb_leftTime.GetComponent<UILabel>().text = ts.ToString();

            // Whole days are removed, so this countdown covers only the part under one day. For
            // example, 90000 s gives 90000 - 86400 = 3600, which shows as 01:00:00, while
            // spt_leftDay shows 1.
            int cccTimer = (int)(ts.Days > 0 ? t_time - ts.Days*24*60*60 : t_time);
            lb_leftPartyTime.GetComponent<UILabel>().text =new System.TimeSpan(0, 0, cccTimer).ToString();
            lb_leftPartyTime.InitLeftTime(cccTimer, EventMainType.Sortition_Party_CDTime, CutDownLeftTime.CDType.HHMMSS);
        }
        else
        {
            // Once the event has ended, only the party countdown is hidden, and spt_leftDay keeps
            // its last text.
            NGUITools.SetActive(lb_leftPartyTime.gameObject, false);
        }
    }


    //初始化 奖励说明
    public void InitData()
    {

        // The same call is made in ShowTips, so award index i means the same entry in both places.
        List<SPrayLotsRankAward> mm = EldaRaCore.GetIntance().getPrayLotsRankCell(1);
        StringBuilder SB_lb_rewardCount = new StringBuilder();

        
        ItemData t_ItemData;

        for(int i =0;i<mm.Count;i++)
        {
            // At most five awards are shown, one for each reward label. Further entries are
            // ignored.
            if (i > 4) { break; }

            // A single-rank award is labelled through GetNumStr, which has text only for ranks 1
            // to 3. A range such as 4 to 10 is written as "4-10" followed by a fixed suffix.
            if (mm[i].m_RankBgn == mm[i].m_RankEnd)
            {
                SB_lb_rewardCount.Append(string.Format("{0} \n", SetLbColor(i, GetNumStr(mm[i].m_RankBgn))));
                // The reward ID is cast to ushort for the lookup. When no item data is found, that
                // reward label keeps its previous text.
                t_ItemData = GameClient.game_client_.getItemData((ushort)mm[i].m_RewardID);
                if (t_ItemData != null)
                {
                    SetRewardLb(i,mm[i], t_ItemData);
                }
            }
            else
            {
                string t_string = string.Format("{0}-{1}名", mm[i].m_RankBgn,mm[i].m_RankEnd);
                SB_lb_rewardCount.Append(string.Format("{0} \n", SetLbColor(i, t_string)));
                t_ItemData = GameClient.game_client_.getItemData((ushort)mm[i].m_RewardID);
                if (t_ItemData != null)
                {
                    SetRewardLb(i,mm[i], t_ItemData);
                }
            }
        }
        lb_rewardDes.text = SB_lb_rewardCount.ToString();

        // Both costs are shown exactly as the global values print, with no formatting.
        object obj_rortitionCost = ClientImport.getGlobalVar("GV_PrayLotsCostScore");
        lb_rortitionCost.text = obj_rortitionCost.ToString();

        object obj_restoreCost = ClientImport.getGlobalVar("GV_PrayLotsCostScore_Restore");
        lb_restoreCost.text = obj_restoreCost.ToString();

        // RefreshLeftTime is called here, so the constructor's call to InitData also starts the
        // daily countdown.
        RefreshLeftTime();
    }

    private void SetRewardLb(int i,SPrayLotsRankAward rankRewad, ItemData rewardItem)
    {
        switch (i)
        {
            case 0:
                // Each label shows the item name followed by "x" and the count, both in the color
                // for index i. For example, a count of 5 shows as "x5".
                lb_reward_01.text = string.Format("{0}{1} \n", SetLbColor(i, rewardItem.itemName_),SetLbColor(i,"x" +rankRewad.m_RewardCount.ToString()));
                break;
            case 1:
                lb_reward_02.text = string.Format("{0}{1} \n", SetLbColor(i, rewardItem.itemName_),SetLbColor(i,"x" +rankRewad.m_RewardCount.ToString()));
                break;
            case 2:
                lb_reward_03.text = string.Format("{0}{1} \n", SetLbColor(i,rewardItem.itemName_),SetLbColor(i,"x" +rankRewad.m_RewardCount.ToString()));
                break;
            case 3:
                lb_reward_04.text = string.Format("{0}{1} \n", SetLbColor(i,rewardItem.itemName_),SetLbColor(i,"x" +rankRewad.m_RewardCount.ToString()));
                break;
            case 4:
                lb_reward_05.text = string.Format("{0}{1} \n", SetLbColor(i,rewardItem.itemName_),SetLbColor(i,"x" +rankRewad.m_RewardCount.ToString()));
                break;
        }
    }


    private void OnExit(GameObject go)
    {
       
        // The prefab instance is destroyed first, and after that the fields of this object point
        // at destroyed widgets. Once the main subsystem is opened and the system is notified, no
        // other method of this instance should be called.
        NGUITools.Destroy(m_sortitionPrefabIns);
        PubMethod.ChangeSysCheckOpen(new ChangeSysPara(ESubSys.SubSys_Main));
        m_sortitionSys.Exit();
    }

    //CHM说明
    private void OnCHM(GameObject go)
    {
        Dictionary<string, string> npcinstmap = TGLocalDataManager.GetLocalDataMap<NPCWordInstruction>().m_npcInstructionDic;
        // The help text is shown only when the local instruction map has the "SortitionSysDes"
        // key. Otherwise the button does nothing.
        if (npcinstmap.ContainsKey("SortitionSysDes"))
        {
            (new NPCWordInstructionUI(HideExplain)).Show(npcinstmap["SortitionSysDes"]);
        }
    }

    /// <summary>
    /// This is passed as the close callback for the help window and does nothing on close.
    /// </summary>
    private void HideExplain()
    {

    }


    //清除
    private void OnRestore(GameObject go)
    {
        // This only sends the request. The page changes later, when DisplayEffect or a refresh
        // method is called.
        m_sortitionSys.ReqRestore();
    }



    //抽奖
    private void OnSortition(GameObject go)
    {
        m_sortitionSys.ReqSortition();
    }


   
    //设置颜色
    private string SetLbColor(int type,string sbtr)
    {
        // This wraps text in NGUI color markup, [RRGGBB]text[-]. Indices 0, 1 and 2 each get their
        // own color, and every higher index shares one color.
        switch (type)
        {
            case 0:
                return string.Format("[FBE657]{0}[-]", sbtr);
            case 1:
                return string.Format("[DB4FF8]{0}[-]", sbtr);
            case 2:
                return string.Format("[17C3FB]{0}[-]", sbtr);
            default:
                return string.Format("[C9EFFF]{0}[-]", sbtr);
        }
    }

    /// <summary>
    /// Ranks 1 to 3 map to fixed texts. Any other number returns an empty string, so that row shows
    /// only color markup.
    /// </summary>
    private string GetNumStr(int num)
    {
        switch(num)
        {
            case 1:
                return "第一名";
            case 2:
                return "第二名";
            case 3:
                return "第三名";
        }

        return string.Empty;
    }

    private void SetRankActive()
    {
        // Counts of 0, 1 and 2 set all three rank sprites. A count of 3 or more falls to the
        // default case and leaves them as they are.
        switch (m_sortitionSys.RankList.Count)
        {
            case 0:
                NGUITools.SetActive(spt_first.gameObject, false);
                NGUITools.SetActive(spt_second.gameObject, false);
                NGUITools.SetActive(spt_third.gameObject, false);
                break;
            case 1:
                NGUITools.SetActive(spt_first.gameObject, true);
                NGUITools.SetActive(spt_second.gameObject, false);
                NGUITools.SetActive(spt_third.gameObject, false);
                break;
            case 2:
                NGUITools.SetActive(spt_first.gameObject, true);
                NGUITools.SetActive(spt_second.gameObject, true);
                NGUITools.SetActive(spt_third.gameObject, false);
                break;
            default:
                break;
        }
    }

    private void ShowTips(GameObject go)
    {
        List<SPrayLotsRankAward> mm = EldaRaCore.GetIntance().getPrayLotsRankCell(1);
        // The loop stops at the shorter of the award list and the five labels, so a short award
        // list never reads past its end.
        for (int i = 0; i < mm.Count && i < lbTips.Count; i++)
        {
            // The pressed object is matched to a label by its object name. Its index then selects
            // the award whose reward ID fills the tip.
            if (lbTips[i].name.Equals(go.name))
            {
                ItemNormalData itemData = PubMethod.GetItemNormalData(mm[i].m_RewardID, false);
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), itemData, go.transform.position, Vector3.zero,true, "", 0);
            }
        }
    }

    private void HideTips(GameObject btn)
    {
        // The tip is hidden on release from any label, whichever tip is currently open.
        CommonTipsManager.getInstance().hideTips();
    }
}
