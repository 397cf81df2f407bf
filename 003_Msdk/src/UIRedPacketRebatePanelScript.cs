/*
 * Builds and updates the red-packet rebate panel. Either constructor instantiates the prefab,
 * finds its named widgets and collects the widgets of seven day slots named "0" to "6". Each slot
 * and the back and explanation buttons are wired to a RedPacketRebateCall. show() reads every
 * value from RedPacketRebateSysManager.getInstance(), so the manager's fields must be filled
 * first. UpdateTime renders the countdown, Reward plays a two-second animation before a reward
 * dialog, and destroy releases the widgets, the timer, the GameObject and the panel's bundle.
 */
using Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRedPacketRebatePanelScript
{
    public GameObject gameObject;
    private UIButton Button_Back;
    private UISprite Sprite_day;
    private UILabel Label_Time;
    private UILabel Label_Description_0;
    private UILabel Label_leiji_num;
    private UILabel Label_Description_1;
    private GameObject Obj_Rebate;

    private UIButton Button_ShuoMing;

    /// <summary>
    /// These lists run in parallel: one loop fills them all, so index i always refers to the same
    /// day slot.
    /// </summary>
    List<GameObject> list_Obj = new List<GameObject>();
    List<GameObject> list_Sprite_yuan = new List<GameObject>();
    List<GameObject> list_Sprite_yiling = new List<GameObject>();
    List<GameObject> list_Label_yicun = new List<GameObject>();
    List<GameObject> list_Sprite_yicun_zuan = new List<GameObject>();
    List<UILabel> list_Label_yicunNum = new List<UILabel>();
    List<GameObject> list_Label_weikai = new List<GameObject>();

    /// <summary>
    /// Sum of saved amounts over the slots shown; reset on each show.
    /// </summary>
    long totalNum;

    /// <summary>
    /// Loads the prefab by path through init instead of from an already loaded object.
    /// </summary>
    public UIRedPacketRebatePanelScript(RedPacketRebateCall calls)
    {
        init(calls);
    }

    public UIRedPacketRebatePanelScript(UnityEngine.Object obj, RedPacketRebateCall calls)
    {
        // Clones the loaded object and places it under the UI camera.
        gameObject = GameObject.Instantiate(obj) as UnityEngine.GameObject;
        PubMethod.DefineChildPosition(this.gameObject, EldaRaCore.GetIntance().GetUICameraGO());
        Button_Back = TGCommonFunc.GetComponentByName<UIButton>(this.gameObject, "Button_Back");
        Button_ShuoMing = TGCommonFunc.GetComponentByName<UIButton>(this.gameObject, "Button_ShuoMing");
        Sprite_day = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_day");
        Label_Time = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Time");
        Label_Description_0 = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Description_0");
        Label_leiji_num = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_leiji_num");
        Label_Description_1 = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Description_1");
        Obj_Rebate = TGCommonFunc.GetGameObjectByName(this.gameObject, "Obj_Rebate");
        // The reward animation object stays hidden until Reward is called.
        Obj_Rebate.SetActive(false);
        list_Obj.Clear();
        list_Sprite_yuan.Clear();
        list_Sprite_yiling.Clear();
        list_Label_yicun.Clear();
        list_Sprite_yicun_zuan.Clear();
        list_Label_yicunNum.Clear();
        list_Label_weikai.Clear();
        // Exactly seven slots. Each child's name is its index, which lets OnClickRedPackeBtn parse
        // the clicked object's name back into a day.
        for (int i = 0; i < 7; i++)
        {
            list_Obj.Add(TGCommonFunc.GetGameObjectByName(this.gameObject, i.ToString()));
            list_Sprite_yuan.Add(TGCommonFunc.GetGameObjectByName(list_Obj[i], "Sprite_yuan_0"));
            list_Sprite_yiling.Add(TGCommonFunc.GetGameObjectByName(list_Obj[i], "Sprite_yiling"));
            list_Label_yicun.Add(TGCommonFunc.GetGameObjectByName(list_Obj[i], "Label_yicun"));
            list_Sprite_yicun_zuan.Add(TGCommonFunc.GetGameObjectByName(list_Obj[i], "Sprite_yicun_zuan"));
            list_Label_yicunNum.Add(TGCommonFunc.GetComponentByName<UILabel>(list_Obj[i], "Label_yicunNum"));
            list_Label_weikai.Add(TGCommonFunc.GetGameObjectByName(list_Obj[i], "Label_weikai"));
            TGCommonFunc.AddBtnMsg(list_Obj[i], calls.OnClickRedPackeBtn, UIButtonMsg.Trigger.OnClick, AudioType.SFX_UI_Button_Click_Small);
        }
        TGCommonFunc.AddBtnMsg(Button_Back.gameObject, calls.OnClickBackBtn, UIButtonMsg.Trigger.OnClick, AudioType.SFX_UI_Button_Click_Small);
        TGCommonFunc.AddBtnMsg(Button_ShuoMing.gameObject, calls.OnClickShuoMingBtn, UIButtonMsg.Trigger.OnClick, AudioType.SFX_UI_Button_Click_Small);
    }

    /// <summary>
    /// Does the same widget lookup as the object constructor, but the panel instance comes from
    /// PubMethod.GetInstanceGObyPath.
    /// </summary>
    void init(RedPacketRebateCall calls)
    {
        gameObject = PubMethod.GetInstanceGObyPath("RedPacketRebateSys/RedPacketRebateSysPanel", EldaRaCore.GetIntance().GetUICameraGO());
        Button_Back = TGCommonFunc.GetComponentByName<UIButton>(this.gameObject, "Button_Back");
        Button_ShuoMing = TGCommonFunc.GetComponentByName<UIButton>(this.gameObject, "Button_ShuoMing");
        Sprite_day = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_day");
        Label_Time = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Time");
        Label_Description_0 = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Description_0");
        Label_leiji_num = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_leiji_num");
        Label_Description_1 = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Description_1");
        Obj_Rebate = TGCommonFunc.GetGameObjectByName(this.gameObject, "Obj_Rebate");
        Obj_Rebate.SetActive(false);
        list_Obj.Clear();
        list_Sprite_yuan.Clear();
        list_Sprite_yiling.Clear();
        list_Label_yicun.Clear();
        list_Sprite_yicun_zuan.Clear();
        list_Label_yicunNum.Clear();
        list_Label_weikai.Clear();
        for (int i = 0; i < 7; i++)
        {
            list_Obj.Add(TGCommonFunc.GetGameObjectByName(this.gameObject, i.ToString()));
            list_Sprite_yuan.Add(TGCommonFunc.GetGameObjectByName(list_Obj[i], "Sprite_yuan_0"));
            list_Sprite_yiling.Add(TGCommonFunc.GetGameObjectByName(list_Obj[i], "Sprite_yiling"));
            list_Label_yicun.Add(TGCommonFunc.GetGameObjectByName(list_Obj[i], "Label_yicun"));
            list_Sprite_yicun_zuan.Add(TGCommonFunc.GetGameObjectByName(list_Obj[i], "Sprite_yicun_zuan"));
            list_Label_yicunNum.Add(TGCommonFunc.GetComponentByName<UILabel>(list_Obj[i], "Label_yicunNum"));
            list_Label_weikai.Add(TGCommonFunc.GetGameObjectByName(list_Obj[i], "Label_weikai"));
            TGCommonFunc.AddBtnMsg(list_Obj[i], calls.OnClickRedPackeBtn, UIButtonMsg.Trigger.OnClick, AudioType.SFX_UI_Button_Click_Small);
        }
        TGCommonFunc.AddBtnMsg(Button_Back.gameObject, calls.OnClickBackBtn, UIButtonMsg.Trigger.OnClick, AudioType.SFX_UI_Button_Click_Small);
        TGCommonFunc.AddBtnMsg(Button_ShuoMing.gameObject, calls.OnClickShuoMingBtn, UIButtonMsg.Trigger.OnClick, AudioType.SFX_UI_Button_Click_Small);
    }

    public void show()
    {
        // Does nothing after destroy, which sets gameObject to null.
        if (gameObject == null)
        {
            return;
        }
        gameObject.SetActive(true);
        // The rebate config row is chosen by the manager's subID; if there is none, the
        // description is cleared.
        RedPacketRebatConfigData rebateInfo = TGLocalDataManager.getInstance().GetDataMap<RedPacketRebatConfigDataMap>().getDataByType(RedPacketRebateSysManager.getInstance().subID);
        if (rebateInfo != null)
        {
            // The rebate fraction is scaled to a percent, e.g. 0.3 shows 30. The claim day is
            // rebates.Count + 1, e.g. day 8 for seven entries.
            Label_Description_0.text = string.Format("的[ffdc5a]{0}%[-]会帮你存入红包，第[ffdc5a]{1}[-]天可来领取哦！", (rebateInfo.rebate * 100.0f).ToString(), (RedPacketRebateSysManager.getInstance().rebates.Count + 1).ToString());
        }
        else
        {
            Label_Description_0.text = string.Empty;
        }
        if (RedPacketRebateSysManager.getInstance().stage == 1)
        {
            // Days left is Count + 1 - cur_day; seven entries on day 3 show 5.
            Label_Description_1.text = string.Format("当前天数：第[ffdc5a]{0}[-]天        距离领取还有[ffdc5a]{1}[-]天", RedPacketRebateSysManager.getInstance().cur_day, RedPacketRebateSysManager.getInstance().rebates.Count + 1 - RedPacketRebateSysManager.getInstance().cur_day);
        }
        else if(RedPacketRebateSysManager.getInstance().stage == 2)
        {
            // Any stage other than 1 or 2 leaves the previous text in place.
            Label_Description_1.text = string.Empty;
        }

        totalNum = 0;

        // Slots at or beyond rebates.Count are hidden, and entries past the seventh are neither
        // shown nor added to totalNum.
        for (int i = 0; i < list_Obj.Count; i++)
        {
            if (i < RedPacketRebateSysManager.getInstance().rebates.Count)
            {
                totalNum += RedPacketRebateSysManager.getInstance().rebates[i].money_saved_;
                list_Obj[i].SetActive(true);

                if (RedPacketRebateSysManager.getInstance().stage == 1)
                {
                    list_Sprite_yiling[i].SetActive(false);
                    list_Sprite_yuan[i].SetActive(true);
                    // cur_day is 1-based: on day 3, slots 0 to 2 show their saved amounts and the
                    // rest show the not-yet-open label.
                    if (i <= RedPacketRebateSysManager.getInstance().cur_day - 1)
                    {
                        list_Label_yicun[i].SetActive(true);
                        list_Sprite_yicun_zuan[i].SetActive(true);
                        list_Label_yicunNum[i].text = RedPacketRebateSysManager.getInstance().rebates[i].money_saved_.ToString();
                        list_Label_weikai[i].SetActive(false);
                    }
                    else
                    {
                        list_Label_yicun[i].SetActive(false);
                        list_Sprite_yicun_zuan[i].SetActive(false);
                        list_Label_yicunNum[i].text = string.Empty;
                        list_Label_weikai[i].SetActive(true);
                    }
                }
                else if (RedPacketRebateSysManager.getInstance().stage == 2)
                {
                    // In stage 2 every shown slot displays its amount, and drawed_ picks between
                    // the claimed sprite and the packet sprite.
                    list_Label_yicunNum[i].text = RedPacketRebateSysManager.getInstance().rebates[i].money_saved_.ToString();
                    list_Label_weikai[i].SetActive(false);
                    list_Label_yicun[i].SetActive(true);
                    list_Sprite_yicun_zuan[i].SetActive(true);

                    if (RedPacketRebateSysManager.getInstance().rebates[i].drawed_ == 0)
                    {
                        list_Sprite_yiling[i].SetActive(false);
                        list_Sprite_yuan[i].SetActive(true);
                    }
                    else
                    {
                        list_Sprite_yiling[i].SetActive(true);
                        list_Sprite_yuan[i].SetActive(false);
                    }
                }
                
            }
            else
            {
                list_Obj[i].SetActive(false);
            }
        }
        Label_leiji_num.text = totalNum.ToString();
    }

    public void UpdateTime(TimeSpan times)
    {
        if (gameObject == null)
        {
            return;
        }

        // Days pick a digit sprite; a value above 7 gets an empty sprite name. Hours is the part
        // within the day, so 1 day 2 hours shows sprite 1 and "02:..".
        Sprite_day.spriteName = GetNameByNum(times.Days);
        Label_Time.text = string.Format("{0}:{1}:{2}", times.Hours.ToString("00"), times.Minutes.ToString("00"), times.Seconds.ToString("00"));
    }

    /// <summary>
    /// Maps 0 to 7 onto the matching digit sprite name; any other value returns an empty string.
    /// </summary>
    string GetNameByNum(int num)
    {
        string ret = string.Empty;
        switch (num)
        {
            case 0:
                ret = "shuzi_0";
                break;
            case 1:
                ret = "shuzi_1";
                break;
            case 2:
                ret = "shuzi_2";
                break;
            case 3:
                ret = "shuzi_3";
                break;
            case 4:
                ret = "shuzi_4";
                break;
            case 5:
                ret = "shuzi_5";
                break;
            case 6:
                ret = "shuzi_6";
                break;
            case 7:
                ret = "shuzi_7";
                break;
            default:
                break;
        }
        return ret;
    }

    int m_timerID;
    long tempNum;
    /// <summary>
    /// Stores the amount, shows the animation object and schedules ShowReward after 2 seconds. The
    /// timer id is kept so destroy can cancel it.
    /// </summary>
    public void Reward(long num)
    {
        tempNum = num;
        Obj_Rebate.SetActive(true);
        m_timerID = TimerHelper.SetTimer(this.ShowReward, 2f);
    }

    /// <summary>
    /// Hides the animation and shows a single reward of type 0 whose count is the amount stored by
    /// Reward.
    /// </summary>
    public void ShowReward()
    {
        Obj_Rebate.SetActive(false);
        List<GameClient.PlayerReward> itemid = new List<GameClient.PlayerReward>();
        GameClient.PlayerReward item = new GameClient.PlayerReward();
        item.reward_type_ = 0;
        item.reward_count_ = tempNum;
        itemid.Add(item);
        if(itemid != null)
        {
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(itemid, false, null, "Plan1");
        }
    }

    /// <summary>
    /// Only deactivates the object; the widget references and bundle stay in place.
    /// </summary>
    public void hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Nulls the widget references and lists, so after this only show and UpdateTime, which check
    /// gameObject, can be called without throwing.
    /// </summary>
    public void destroy()
    {
        Button_Back = null;
        Sprite_day = null;
        Label_Time = null;
        Label_Description_0 = null;
        Label_leiji_num = null;
        Label_Description_1 = null;
        Obj_Rebate = null;
        list_Obj.Clear(); list_Obj = null;
        list_Sprite_yuan.Clear(); list_Sprite_yuan = null;
        list_Sprite_yiling.Clear(); list_Sprite_yiling = null;
        list_Label_yicun.Clear(); list_Label_yicun = null;
        list_Sprite_yicun_zuan.Clear(); list_Sprite_yicun_zuan = null;
        list_Label_yicunNum.Clear(); list_Label_yicunNum = null;
        list_Label_weikai.Clear(); list_Label_weikai = null;

        // Cancels a pending ShowReward so it cannot run against the destroyed panel.
        TimerHelper.KillTimer(m_timerID);
        GameObject.Destroy(this.gameObject);
        gameObject = null;

        // Releases the same bundle path that the manager loads the panel from.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("RedPacketRebateSys/RedPacketRebateSysPanel");
    }
}
