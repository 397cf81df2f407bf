/*
 * Builds and drives one row per consume-gift activity inside an NGUI grid. The static InitItems
 * tears down the previous rows. For each activity id it then looks up the reward config and the
 * server progress record, instantiates a row prefab under the parent, and calls the constructor,
 * SetData and Open in that order. Open paints the row for its state (claimed, claimable or
 * unfinished) and draws its reward icons. The Get and Go buttons pass the config id or the jump
 * target on to ActivityMixSysManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsumeGiftSysUI
{
    GameObject m_Obj;
    GameObject m_FatherObj;
    UILabel m_DesLable;
    UILabel m_ProgressLabel;
    UIButton m_GetBtn;
    UIButton m_GOBtn;
    UISprite m_CompleteSprite;
    UISprite m_NotCompleteSprite;
    GameObject m_Con_Item;

    /// <summary>
    /// Config row for this activity. SetData stores it, and it is read when painting and again,
    /// later, when the Get or Go button is clicked.
    /// </summary>
    ConsumeGift_reward m_Data;
    /// <summary>
    /// Reward data in the same order as the icon children under m_Con_Item; ShowTips relies on that
    /// order to map a pressed child to its entry.
    /// </summary>
    List<ItemNormalData> m_Items = new List<ItemNormalData> ();
    public static int activityId = -1;
    int m_CurrentProgress;

    public ConsumeGiftSysUI (GameObject MObj, GameObject FObj)
    {
        // With a missing object or parent the constructor returns early and every UI reference
        // stays null.
        if (MObj == null || FObj == null)
        {
            return;
        }
        m_Obj = MObj;
        m_FatherObj = FObj;
        m_DesLable = TGCommonFunc.GetComponentByName<UILabel> (MObj, "Label_Description");
        m_ProgressLabel = TGCommonFunc.GetComponentByName<UILabel> (MObj, "Label_Progress");
        m_GetBtn = TGCommonFunc.GetComponentByName<UIButton> (MObj, "Button_Get");
        m_GOBtn = TGCommonFunc.GetComponentByName<UIButton> (MObj, "Button_Go");
        m_CompleteSprite = TGCommonFunc.GetComponentByName<UISprite> (MObj, "Sprite_Complete");
        m_NotCompleteSprite = TGCommonFunc.GetComponentByName<UISprite> (MObj, "Sprite_NotComplete");
        m_Con_Item = TGCommonFunc.GetGameObjectByName (MObj, "Con_Item");
        // Both handlers read m_Data at click time, so they act on whatever SetData last stored,
        // not on the data present at construction.
        TGCommonFunc.AddBtnMsg (m_GetBtn.gameObject, delegate(GameObject btn) {
            ActivityMixSysManager.getInstance ().ClickGetReward (m_Data.id);
        }
        , UIButtonMsg.Trigger.OnClick, AudioType.SFX_Button);
        TGCommonFunc.AddBtnMsg (m_GOBtn.gameObject, delegate(GameObject btn) {
            ActivityMixSysManager.getInstance ().ClickChangeSys (m_Data.jumpSys, m_Data.dialogType);
        }
        , UIButtonMsg.Trigger.OnClick, AudioType.SFX_Button);
    }

    #region 数据请求

    //设置数据
    public bool SetData (ConsumeGift_reward _data)
    {
        if (_data == null)
        {
            return false;
        }
        m_Data = _data;
        return true;
    }

    #endregion

    /// <summary>
    /// Needs a successful SetData first, because SetDisAndProgress reads m_Data without a null
    /// check.
    /// </summary>
    public void Open ()
    {
        SetDisAndProgress ();
        SetItems ();
    }

    #region

    void SetDisAndProgress ()
    {

        // Without a server record for this activity nothing is changed, including the description
        // text.
        ActivityMixServerData activity = ActivityMixSysManager.getInstance ().GetActivityData (m_Data.id);
        if (activity == null)
        {
            return;
        }
        // Hides everything first so each branch below only turns on what its state needs.
        m_CompleteSprite.gameObject.SetActive (false);
        m_GetBtn.gameObject.SetActive (false);
        m_GOBtn.gameObject.SetActive (false);
        m_ProgressLabel.gameObject.SetActive (false);
        // Relies on the enum order: ClickReward and any later state mean the reward was already
        // taken, so only the completed mark is shown.
        if (activity.state >= ActivityMixRewardState.ClickReward)
        {
            //不可点击
            m_CompleteSprite.gameObject.SetActive (true);
            m_NotCompleteSprite.gameObject.SetActive (false);
            
        }
        else if (activity.state == ActivityMixRewardState.Complete)
        {
            //可领取
            m_GetBtn.gameObject.SetActive (true);
            m_NotCompleteSprite.gameObject.SetActive (false);
        }
        else if(activity.state == ActivityMixRewardState.NotComplete )
        {
            //未完成
            if (!m_Data.showgoBt)
            {
                m_CompleteSprite.gameObject.SetActive (false);
            }
            else
            {
                m_NotCompleteSprite.gameObject.SetActive (false);

            }
            // The Go button appears only when the config asks for it. The progress label is shown
            // but left empty, because the progress is written into the description instead.
            m_GOBtn.gameObject.SetActive (m_Data.showgoBt);
            m_ProgressLabel.gameObject.SetActive (true);
            m_ProgressLabel.text = string.Empty;
           
        }
        // Example: describe "Spend gems", progress 3 and target 10 give "Spend gems (3/10)".
        m_DesLable.text = string.Format ("{0} ({1}/{2})", m_Data.describe, activity.progress, m_Data.target_num);
    }

    #endregion

    void SetItems ()
    {
        // With no reward list the container keeps whatever icons it already had.
        if (m_Con_Item == null || m_Data == null || m_Data.items == null || m_Data.items.Count <= 0)
        {
            return;
        }
        // Empties the container before rebuilding so repeated Open calls do not stack icons.
        while (m_Con_Item.transform.childCount > 0)
        {
            NGUITools.Destroy (m_Con_Item.transform.GetChild (0));
        }
        m_Items.Clear ();
        for (int i = 0; i < m_Data.items.Count; i++)
        {
            GameClient.PlayerReward itemData = m_Data.items [i];
            if (itemData == null)
            {
                continue;
            }
            GameObject itemObj = PubMethod.GetInstanceGObyPath ("SharePrefab/RewardItemPrefab", m_Con_Item.gameObject);
            if (itemObj == null)
            {
                continue;
            }
            ItemNormalUI itemUI = new ItemNormalUI (itemObj);

            ItemNormalData item = PubMethod.GetItemNormalData (m_Data.items [i]);
            m_Items.Add (item);
            itemUI.Show (item);
            itemUI.nameShow = false;
            // Icons are spaced 100 units apart by list index, so a skipped entry leaves a gap, and
            // drawn at 90% scale. A press shows the tip and a release hides it.
            itemObj.transform.localPosition = new Vector3 (100 * i, 0, 0);
            itemObj.transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
            TGCommonFunc.AddBtnMsg (itemObj, ShowTips, UIButtonMsg.Trigger.OnPress, AudioType.SFX_Button);
            TGCommonFunc.AddBtnMsg (itemObj, HideTips, UIButtonMsg.Trigger.OnRelease, AudioType.SFX_Button);
        }
    }

    void ShowTips (GameObject btn)
    {
        // Finds the pressed icon's child index and uses it as the index into m_Items.
        for (int i = 0; i < m_Con_Item.transform.childCount; i++)
        {
            if (m_Con_Item.transform.GetChild (i).gameObject == btn)
            {
                CommonTipsManager.getInstance ().showTips (EldaRaCore.GetIntance ().GetUICameraGO (),
                                                        m_Items [i],
                                                        btn.transform.position,
                                                        Vector3.zero, true);
                break;
            }
        }
    }

    /// <summary>
    /// Drops all UI and data references and calls Destroy on each reward data entry. m_Items ends
    /// up null, so the instance cannot be opened again.
    /// </summary>
    public void DestroyThis ()
    {
        m_DesLable = null;
        m_ProgressLabel = null;
        m_GetBtn = null;
        m_GOBtn = null;
        m_CompleteSprite = null;
        m_NotCompleteSprite = null;
        m_Con_Item = null;
        m_Data = null;
        if (m_Items != null && m_Items.Count > 0)
        {
            for (int i = 0; i < m_Items.Count; i++)
            {
                ItemNormalData item = m_Items [i];
                if (item == null)
                {
                    continue;
                }
                item.Destory ();
            }
            m_Items.Clear ();
            m_Items = null;
        }
    }

    void HideTips (GameObject btn)
    {
        CommonTipsManager.getInstance ().hideTips ();
    }

    #region static
    /// <summary>
    /// Rebuilds the caller's row list in place through the ref parameter and creates the list when
    /// it is null.
    /// </summary>
    public static void InitItems (List<int> activityIdList, GameObject fatherObj, ref List<ConsumeGiftSysUI> ConsumeGiftList)
    {
        if (activityIdList == null || activityIdList.Count < 0 || fatherObj == null)
        {
            return;
        }
        if (ConsumeGiftList == null)
        {
            ConsumeGiftList = new List<ConsumeGiftSysUI> ();
        }
        // Old rows release their data before the list is cleared.
        for (int i = 0; i < ConsumeGiftList.Count; i++)
        {
            ConsumeGiftList [i].DestroyThis ();
        }
        ConsumeGiftList.Clear ();

	for (int i = 0; i < activityIdList.Count; i++)
        {
            // An id is skipped when either its reward config or its server record is missing.
            ConsumeGift_reward controlData = ConsumeGift_rewardDataMap.GetDataById (activityIdList [i]);
            if (controlData == null)
            {
                continue;
            }
            ActivityMixServerData clientData = ActivityMixSysManager.getInstance ().GetActivityData (controlData.id);
            if (clientData == null)
            {
                continue;
            }
            GameObject activityObj = PubMethod.GetInstanceGObyPath ("ActivityMixSys/ActivityItem", fatherObj);
            ConsumeGiftSysUI consumeGift = new ConsumeGiftSysUI (activityObj, fatherObj);
            if (consumeGift.SetData (controlData))
            {
                consumeGift.Open ();
            }
            // The row is kept even when SetData fails; in that case it is never opened.
            ConsumeGiftList.Add (consumeGift);
        }
        // Layout runs once, after all rows exist. The parent must carry a UIGrid component.
        fatherObj.GetComponent<UIGrid> ().Reposition (); 

    }
    #endregion
}
