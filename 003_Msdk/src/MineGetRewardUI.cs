/*
 * Drives the reward dialog shown after mining or plundering. The constructor binds the labels, the
 * reward grid and both buttons under a child of the parent named MineGetRewardUI.
 * SetGetRewardDialog fills the title, the text and one reward item per PlayerReward, then starts a
 * coroutine that repositions the grid one frame later. Closing through either button hides the
 * dialog and then calls AfterGetReward on the IMineSystem callback.
 */
using UnityEngine;
using System.Collections;
using static GameClient;
using System.Collections.Generic;

/** 
*@Description: 开采掠夺返回奖励UI
*/

public class MineGetRewardUI
{
    private GameObject gameObject;

    private UILabel Label_Title;
    private UILabel Label_Description;
    private GameObject Grid_Rewards;
    private IMineSystem m_callBack;
    
    public MineGetRewardUI(GameObject parent, IMineSystem callBack)
    {
        m_callBack = callBack;
        gameObject = TGCommonFunc.GetGameObjectByName(parent, "MineGetRewardUI");
        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Grid_Rewards = TGCommonFunc.GetGameObjectByName(gameObject, "Grid_Rewards");

        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Close");
        GameObject submitBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Submit");
        TGCommonFunc.AddBtnMsg(closeBtn, OnCloseDialog);
        TGCommonFunc.AddBtnMsg(submitBtn, OnCloseDialog);
    }

    public void SetGetRewardDialog(MineGetRewardDialogData data)
    {
        // When data is null, the dialog is hidden and the method returns before touching any label
        // or the grid.
        this.gameObject.SetActive(data != null);
        if (data == null)
        {
            return;
        }

        Label_Title.text = data.m_title;
        Label_Description.text = data.m_content;

        // Old reward items are removed first. Unity defers Destroy to the end of the frame, so
        // childCount stays stable while this loop runs.
        for (int i = 0; i < Grid_Rewards.transform.childCount; i++ )
        {
            GameObject.Destroy(Grid_Rewards.transform.GetChild(i).gameObject);
        }

        // m_infoList must be non-null here. Each new item is named by its index, such as "0" or
        // "1".
        for (int i = 0; i < data.m_infoList.Count; i++)
        {
            GameObject rewardGo = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Grid_Rewards);
            rewardGo.name = i.ToString();
            ItemNormalUI itemUI = new ItemNormalUI(rewardGo);
            ItemNormalData itemData = PubMethod.GetItemNormalData(data.m_infoList[i], false, string.Empty);
            itemUI.Show(itemData, string.Empty);
        }

        // Layout waits one frame so that the destroyed children are gone and UIGrid places only
        // the new items.
        EldaRaCore.GetIntance().StartCoroutine(rePosition());
    }

    IEnumerator rePosition()
    {
        yield return 0;

        Grid_Rewards.GetComponent<UIGrid>().Reposition();
    }

    public bool show
    {
        set { gameObject.SetActive(value); }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    private void OnCloseDialog(GameObject go)
    {
        show = false;

        // This runs for both the close and the submit button, and only after the dialog is already
        // hidden.
        m_callBack.AfterGetReward();

    }
}
