/*
 * Shows one fortune gift reward entry: its description, its progress or completion state, its
 * reward items, and Get and Go buttons. InitItems destroys the entries in a caller-owned list and
 * asynchronously loads a new entry prefab into the parent grid for each activity id. Each loaded
 * entry is bound to its table row through SetData, then Open fills the state from
 * ActivityMixSysManager's server data and builds the item icons. Get and Go clicks report this
 * entry's id or jump target back to ActivityMixSysManager. DestroyThis destroys the entry's object
 * and releases its item data.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;
using ProtoTable;

public class FortuneGiftSysUI
{
    private GameObject m_Obj;
    private GameObject m_FatherObj;

    #region 基础设置
    private UILabel m_DesLable;
    private UILabel m_ProgressLabel;
    private UIButton m_GetBtn;
    private UIButton m_GOBtn;
    private UISprite m_CompleteSprite;
    private UISprite m_NotCompleteSprite;
    private GameObject m_Con_Item;
    #endregion

    private Fortunegift_reward m_Data;
    /// <summary>
    /// Static, so one value is shared by every entry.
    /// </summary>
    public static int activityId = -1;                      //选中的算命活动Id
    private int m_CurrentProgress;
    private List<ItemNormalData> m_Items = new List<ItemNormalData>();

    public FortuneGiftSysUI(GameObject MObj, GameObject FObj)
    {
        // With a null object or parent, every field stays null and no buttons are wired.
        if (MObj == null || FObj == null)
        {
            return;
        }

        m_Obj = MObj;
        m_FatherObj = FObj;

        m_DesLable = TGCommonFunc.GetComponentByName<UILabel>(MObj, "Label_Description");
        m_ProgressLabel = TGCommonFunc.GetComponentByName<UILabel>(MObj, "Label_Progress");
        m_GetBtn = TGCommonFunc.GetComponentByName<UIButton>(MObj, "Button_Get");
        m_GOBtn = TGCommonFunc.GetComponentByName<UIButton>(MObj, "Button_Go");
        m_CompleteSprite = TGCommonFunc.GetComponentByName<UISprite>(MObj, "Sprite_Complete");
        m_NotCompleteSprite = TGCommonFunc.GetComponentByName<UISprite>(MObj, "Sprite_NotComplete");
        m_Con_Item = TGCommonFunc.GetGameObjectByName(MObj, "Con_Item");

        // Both handlers read m_Data when clicked, so SetData must succeed before either button is
        // pressed.
        TGCommonFunc.AddBtnMsg(m_GetBtn.gameObject, (GameObject btn) =>
        {
            ActivityMixSysManager.getInstance().ClickGetReward(m_Data.id);
        }, UIButtonMsg.Trigger.OnClick);
        TGCommonFunc.AddBtnMsg(m_GOBtn.gameObject, (GameObject btn) =>
        {
            ActivityMixSysManager.getInstance().ClickChangeSys(m_Data.jumpSys, m_Data.dialogType);
        }, UIButtonMsg.Trigger.OnClick);
    }
    public bool SetData(Fortunegift_reward _data)
    {
        if (_data == null)
        {
            return false;
        }
        m_Data = _data;

        return true;
    }

    public void Open()
    {
        SetDisAndProgress();
        SetItems();
    }

    /// <summary>
    /// The description is always written. Without server data, the buttons and sprites keep
    /// whatever visibility they had.
    /// </summary>
    private void SetDisAndProgress()
    {
        m_DesLable.text = m_Data.describe;

        ActivityMixServerData dataByID = ActivityMixSysManager.getInstance().GetActivityData(m_Data.id);
        if (dataByID == null)
        {
            return;
        }

        // All four widgets are hidden first; the not-complete sprite is left as it is and handled
        // per state below.
        m_CompleteSprite.gameObject.SetActive(false);
        m_GetBtn.gameObject.SetActive(false);
        m_GOBtn.gameObject.SetActive(false);
        m_ProgressLabel.gameObject.SetActive(false);
        // Any state at or above ReceiveReward shows the completed sprite.
        if (dataByID.state >= ActivityMixRewardState.ReceiveReward)
        {
            m_CompleteSprite.gameObject.SetActive(true);
            m_NotCompleteSprite.gameObject.SetActive(false);
        }
        else
        {
            if (dataByID.state == ActivityMixRewardState.Complete)
            {
                m_GetBtn.gameObject.SetActive(true);
                m_NotCompleteSprite.gameObject.SetActive(false);
            }
            else
            {
                // In the uncompleted state, the Go button and the not-complete sprite are shown as
                // alternatives chosen by showgoBt. The progress text reads like 3/10 for progress
                // 3 and target_num 10.
                if (dataByID.state == ActivityMixRewardState.UnComplete)
                {
                    if (m_Data.showgoBt == false)
                    {
                        m_CompleteSprite.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_NotCompleteSprite.gameObject.SetActive(false);
                    }
                    m_GOBtn.gameObject.SetActive(m_Data.showgoBt);
                    m_ProgressLabel.gameObject.SetActive(true);
                    m_ProgressLabel.text = dataByID.progress + "/" + m_Data.target_num;
                }
            }
        }
    }

    private void SetItems()
    {
        // A null or empty item list returns before the container is cleared, so old icons stay.
        if (m_Con_Item == null || m_Data == null || m_Data.items == null || m_Data.items.Count <= 0)
        {
            return;
        }

        // The loop always takes child 0, so it relies on each destroy dropping childCount right
        // away.
        while (m_Con_Item.transform.childCount > 0)
        {
            NGUITools.Destroy(m_Con_Item.transform.GetChild(0));
        }
        m_Items.Clear();
        for (int i = 0; i < m_Data.items.Count; i++)
        {
            GameClient.PlayerReward itemData = m_Data.items[i];
            if (itemData == null)
            {
                continue;
            }
            GameObject gb = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", m_Con_Item.gameObject);
            if (gb == null)
            {
                continue;
            }
            ItemNormalUI UI = new ItemNormalUI(gb);
            ItemNormalData data = PubMethod.GetItemNormalData(m_Data.items[i]);
            m_Items.Add(data);
            UI.Show(data);
            UI.nameShow = false;
            // Icons are spaced 100 units apart by list index, so a skipped entry leaves a gap.
            gb.transform.localPosition = new Vector3(100 * i, 0, 0);
            gb.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

            TGCommonFunc.AddBtnMsg(gb, ShowTips, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(gb, HideTips, UIButtonMsg.Trigger.OnRelease);
        }
    }

    private void ShowTips(GameObject btn)
    {
        // Matches the pressed icon by its child index and uses the same index into m_Items, so
        // container children and m_Items must stay in the same order.
        for (int i = 0; i < m_Con_Item.transform.childCount; i++)
        {
            if (m_Con_Item.transform.GetChild(i).gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_Items[i], btn.transform.position
                    , Vector3.zero, true);
                break;
            }
        }
    }

    private void HideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    public void DestroyThis()
    {
        if (m_Obj != null)
        {
            NGUITools.Destroy(m_Obj);
            m_Obj = null;
        }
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
                var item = m_Items[i];
                if (item == null)
                {
                    continue;
                }
                item.Destory();
            }
            m_Items.Clear();
            m_Items = null;
        }
    }

    /// <summary>
    /// Takes the list by ref so a null list can be replaced with a new one. Every existing entry is
    /// destroyed and the list is emptied before new entries are created.
    /// </summary>
    public static void InitItems(List<int> activityIdList, GameObject fatherObj, ref List<FortuneGiftSysUI> FortuneGiftList)
    {
        if (activityIdList == null || activityIdList.Count < 0 || fatherObj == null)
        {
            return;
        }

        if (FortuneGiftList == null)
        {
            FortuneGiftList = new List<FortuneGiftSysUI>();
        }
        for (int i = 0; i < FortuneGiftList.Count; i++)
        {
            FortuneGiftList[i].DestroyThis();
        }
        FortuneGiftList.Clear();
        //生成
        Inits(activityIdList, fatherObj, ref FortuneGiftList);
    }

    private static void Inits(List<int> activityIdList, GameObject fatherObj, ref List<FortuneGiftSysUI> FortuneGiftList)
    {
        // Copied into a local because an anonymous method cannot capture a ref parameter. The
        // callbacks add to the same list object.
        List<FortuneGiftSysUI> TempList = FortuneGiftList;

        for (int i = 0; i < activityIdList.Count; i++)
        {
            // Ids with no table row or no server data are skipped silently.
            Fortunegift_reward itemData = Fortunegift_rewardDataMap.GetDataById(activityIdList[i]);
            if (itemData == null)
            {
                continue;
            }

            ActivityMixServerData dataByID = ActivityMixSysManager.getInstance().GetActivityData(itemData.id);
            if (dataByID == null)
            {
                continue;
            }

            // Loads are asynchronous, so entries join the list and the grid in completion order,
            // not id order. A failed load adds nothing.
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("ActivityMixSys/ActivityItem", AssetType.AT_Ui, 
                delegate(UnityEngine.Object uiPrefab, object[] _params) 
            {
                if (uiPrefab != null)
                {
                    GameObject tempGo = PubMethod.GetInstanceGobyPrefab(uiPrefab as GameObject, fatherObj);
                    FortuneGiftSysUI temp = new FortuneGiftSysUI(tempGo, fatherObj);
                    if (temp.SetData(itemData))
                    {
                        temp.Open();
                    }
                    TempList.Add(temp);
                    // The grid is repositioned after each load and once below, because entries
                    // arrive after this method returns.
                    fatherObj.GetComponent<UIGrid>().Reposition();
                }
            });
        }

        fatherObj.GetComponent<UIGrid>().Reposition();
    }
}
