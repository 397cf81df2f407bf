/*
 * Reward page used in two modes by the dialog, which keeps a separate instance for activity
 * rewards and one for fight rewards. Each mode has its own lazily created pool of rows under
 * Panel_Rewards, grown on demand and with leftover rows hidden. Both modes set the page
 * description from config. Only fight-reward rows receive claim states, either from a full
 * dictionary or for one goal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FightRankRewardTab
{
    public GameObject gameObject;

    private UILabel Label_Desc;
    private GameObject Panel_Rewards;
    private UIScrollView Scroll_Panel_Rewards;
    private UIGrid Grid_Panel_Rewards;

    //活动
    private List<FightRankRewardActivity> fightRankRewardActivityList;
    //战力
    private List<FightRankRewardFight> fightRankRewardFightList;

    public FightRankRewardTab(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("FightRankDialog/Tab_Rewards", parent);
        Label_Desc = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Desc");
        Panel_Rewards = TGCommonFunc.GetGameObjectByName(gameObject, "Panel_Rewards");
        Scroll_Panel_Rewards = Panel_Rewards.GetComponent<UIScrollView>();
        Grid_Panel_Rewards = Panel_Rewards.GetComponent<UIGrid>();
    }

    public void Destroy()
    {
        Label_Desc = null;
        Panel_Rewards = null;
        Scroll_Panel_Rewards = null;
        Grid_Panel_Rewards = null;

        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            gameObject = null;
        }
    }

    /// <summary>
    /// The page is enabled even when an argument is null. In that case rows and description keep
    /// their earlier content.
    /// </summary>
    public void ShowActivityReward(FightRankConfigData configData, List<FightRankRewardData> rewardDatas)
    {
        Enable(true);
        if (configData != null && rewardDatas != null)
        {
            if (fightRankRewardActivityList == null)
                fightRankRewardActivityList = new List<FightRankRewardActivity>();
            Label_Desc.text = configData.desc;
            int i = 0;
            for (; i < rewardDatas.Count; i++)
            {
                if (i == fightRankRewardActivityList.Count)
                {
                    FightRankRewardActivity fightRankRewardActivity = new FightRankRewardActivity(Panel_Rewards);
                    fightRankRewardActivityList.Add(fightRankRewardActivity);
                }
                // A reused row may have been hidden by an earlier shorter list, so it is activated
                // again before it is filled.
                fightRankRewardActivityList[i].gameObject.SetActive(true);
                fightRankRewardActivityList[i].SetData(rewardDatas[i]);
            }

            for (; i < fightRankRewardActivityList.Count; i++)
            {
                fightRankRewardActivityList[i].gameObject.SetActive(false);
            }

            // The grid is laid out at once, and the scroll view is reset one frame later, after
            // the new layout exists.
            EldaRaCore.GetIntance().StartCoroutine(Reposition());
        }
    }

    public void ShowFightReward(FightRankConfigData configData, List<FightRankRewardData> rewardDatas)
    {
        Enable(true);
        if (configData != null && rewardDatas != null)
        {
            if (fightRankRewardFightList == null)
                fightRankRewardFightList = new List<FightRankRewardFight>();
            Label_Desc.text = configData.desc;
            int i = 0;
            for (; i < rewardDatas.Count; i++)
            {
                if (i == fightRankRewardFightList.Count)
                {
                    FightRankRewardFight fightRankRewardFight = new FightRankRewardFight(Panel_Rewards);
                    fightRankRewardFightList.Add(fightRankRewardFight);
                }
                fightRankRewardFightList[i].gameObject.SetActive(true);
                fightRankRewardFightList[i].SetData(rewardDatas[i]);
            }

            for (; i < fightRankRewardFightList.Count; i++)
            {
                fightRankRewardFightList[i].gameObject.SetActive(false);
            }
            // This mode asks the grid to reposition on its next update and resets the scroll in
            // onReposition. The callback is assigned, not added, so repeated calls keep a single
            // handler.
            Grid_Panel_Rewards.repositionNow = true;
            Grid_Panel_Rewards.onReposition = delegate()
            {
                Scroll_Panel_Rewards.ResetPosition();
            };
        }
    }

    /// <summary>
    /// Every pooled row is updated, hidden ones included. A goal missing from the dictionary gets
    /// state 0. Each row's Data must be non-null, because its goal is read.
    /// </summary>
    public void RefreshRewardState(Dictionary<int, byte> statesDict)
    {
        if (statesDict != null && fightRankRewardFightList != null)
        {
            for (int i = 0; i < fightRankRewardFightList.Count; i++)
            {
                byte state = statesDict.ContainsKey(fightRankRewardFightList[i].Data.goal) ? statesDict[fightRankRewardFightList[i].Data.goal] : (byte)0;
                fightRankRewardFightList[i].SetState(state);
            }
        }
    }

    /// <summary>
    /// All rows with a matching goal are updated. A goal that no row has changes nothing.
    /// </summary>
    public void RefreshRewardState(int goal, byte state)
    {
        if (fightRankRewardFightList != null)
        {
            for (int i = 0; i < fightRankRewardFightList.Count; i++)
            {
                if (fightRankRewardFightList[i].Data.goal == goal)
                {
                    fightRankRewardFightList[i].SetState(state);
                }
            }
        }
    }

    public void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    private IEnumerator Reposition()
    {
        Grid_Panel_Rewards.Reposition();
        yield return null;
        Scroll_Panel_Rewards.ResetPosition();
    }
}
