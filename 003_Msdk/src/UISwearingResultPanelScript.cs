/*
 * Shows the PK result and rewards one page per background click. setData stores the outcome and
 * rewards, sets step to 2 and runs it at once, so the step 1 branch is only reached if step is 1
 * at some later changeStep. Step 2 shows the win/fail reward view with normal rewards. Step 3
 * shows extra rewards, or closes when there are none, and step 4 closes. Reward icons are built
 * one second later by a coroutine run on EldaRaCore, each with press/release tips. Closing sends
 * EXIT_GAME and destroys the panel.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using static GameClient;

public class UISwearingResultPanelScript
{
    public GameObject gameObject;

    private UIButton Button_Bg;

    private GameObject Con_ResultText;
    private GameObject Con_Reward;

    private UILabel Label_Tips;
    private GameObject Con_Items;
    private UITexture Texture_Body;

    /// <summary>
    /// Branch that the next changeStep runs; changeStep increments it after every call, whichever
    /// branch ran.
    /// </summary>
    private int step;//1显示PK结果
                     //2显示奖励1
                     //3显示奖励2
                     //4退出

    private bool isWin;
    private List<PlayerReward> rewards;
    private List<PlayerReward> extraRewards;

    /// <summary>
    /// Parallel to Con_Items' children. showTips maps the pressed child's index to items[index].
    /// </summary>
    private List<ItemNormalData> items;

    public UISwearingResultPanelScript()
    {
        init();
    }

    private void init()
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("SwearingPKSys/SwearingResultPanel", parent);
        Button_Bg = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Bg");
        Con_ResultText = TGCommonFunc.GetGameObjectByName(gameObject, "Con_ResultText");

        Con_Reward = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Reward");
        Label_Tips = TGCommonFunc.GetComponentByName<UILabel>(Con_Reward, "Label_Tips");
        Con_Items = TGCommonFunc.GetGameObjectByName(Con_Reward, "Con_Items");
        Texture_Body = TGCommonFunc.GetComponentByName<UITexture>(Con_Reward, "Texture_Body");

        TGCommonFunc.AddBtnMsg(Button_Bg.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Click);

    }

    private void buttonClick(GameObject btn)
    {
        if (btn == Button_Bg.gameObject)
        {
            changeStep();
        }
    }

    /// <summary>
    /// 显示战斗结果
    /// </summary>
    public void setData(bool win,List<PlayerReward> normal_rewards, List<PlayerReward> extra_rewards)
    {
        this.isWin = win;
        this.rewards = normal_rewards;
        this.extraRewards = extra_rewards;

        // Trace: step 2 runs now and step becomes 3. The first click shows the extras or closes,
        // leaving step at 4. The next click closes.
        step = 2;
        changeStep();
    }

    private void showTips(GameObject btn)
    {
        for (int i = 0; i < Con_Items.transform.childCount; i++)
        {
            if (Con_Items.transform.GetChild(i).gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), items[i], btn, 0);
                break;
            }
        }
    }

    private void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    private void changeStep()
    {
        if (step == 1)
        {
            Con_Reward.SetActive(false);
            Con_ResultText.SetActive(true);

            TGCommonFunc.GetGameObjectByName(Con_ResultText, "Con_Win").SetActive(isWin);
            TGCommonFunc.GetGameObjectByName(Con_ResultText, "Con_Fail").SetActive(!isWin);

            Label_Tips.text = "当漫天的口水渐渐散去，主人从人群中搜索到了一些战力品";
        }
        else if (step == 2)
        {
            // The body art comes from the local player's profession id.
            Texture_Body.material = PubMethod.GetPlayerFullTexture((EPlayerProfession)game_client_.player_.player_pro_id_);

            Con_Reward.SetActive(true);
            Con_ResultText.SetActive(false);

            TGCommonFunc.GetGameObjectByName(Con_Reward, "Con_Win").SetActive(isWin);
            TGCommonFunc.GetGameObjectByName(Con_Reward, "Con_Fail").SetActive(!isWin);
            TGCommonFunc.GetGameObjectByName(Con_Reward, "Con_Extra").SetActive(false);

            Label_Tips.text = "当漫天的口水渐渐散去，主人从人群中搜索到了一些战力品";

            EldaRaCore.GetIntance().StartCoroutine(showItems(rewards));
        }
        else if (step == 3)
        {
            // A null or empty extra list closes the panel on this click instead of showing an
            // empty page.
            if (extraRewards == null|| extraRewards.Count == 0)
            {
                destroy();
            }
            else
            {
                TGCommonFunc.GetGameObjectByName(Con_Reward, "Con_Win").SetActive(false);
                TGCommonFunc.GetGameObjectByName(Con_Reward, "Con_Fail").SetActive(false);
                TGCommonFunc.GetGameObjectByName(Con_Reward, "Con_Extra").SetActive(true);

                Label_Tips.text = "阁下不费吹灰之力就将对手喷的体无完肤，特此发放额外奖励以资鼓励";

                EldaRaCore.GetIntance().StartCoroutine(showItems(extraRewards));
            }
        }
        else if (step == 4)
        {
            destroy();
        }

        step++;
    }

    private IEnumerator showItems(List<PlayerReward> _rewards)
    {
        // The item list is rebuilt only after a one-second delay.
        yield return new WaitForSeconds(1);

        if (null != Con_Items)
        {
            // Previous reward items are removed before new ones are added. Object.Destroy takes
            // effect at end of frame, so childCount stays stable during this loop.
            for (int i = 0; i < Con_Items.transform.childCount; i++)
                UnityEngine.Object.Destroy(Con_Items.transform.GetChild(i).gameObject);

            // Replaced on each run, so tips always index the most recent reward list.
            items = new List<ItemNormalData>();
            for (int i = 0; i < _rewards.Count; ++i)
            {
                GameObject itemObj = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Con_Items.gameObject);
                ItemNormalUI item = new ItemNormalUI(itemObj);
                ItemNormalData itemData = PubMethod.GetItemNormalData(_rewards[i], false, "Plan1");

                items.Add(itemData);

                item.Show(itemData, string.Empty);

                itemObj.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

                TGCommonFunc.AddBtnMsg(itemObj, showTips, UIButtonMsg.Trigger.OnPress, AudioType.Click);
                TGCommonFunc.AddBtnMsg(itemObj, hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.Click);
            }
            // The grid lays out the new children on its next update.
            Con_Items.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    /// <summary>
    /// The EXIT_GAME event is sent before the panel is destroyed. step and the stored rewards are
    /// left as they are.
    /// </summary>
    private void destroy()
    {
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.SystemMessageEvent;
        evt.Para = SwearingPkSys.EXIT_GAME;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);

        UnityEngine.Object.Destroy(gameObject);
    }
}
