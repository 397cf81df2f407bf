/*
 * Builds and animates the lucky-day dialog from a shared prefab. The constructor instantiates it
 * under the UI camera object, finds the wash button and reward list, creates the card views
 * through LuckyDayRewardsUI and routes the wash button to the ILuckDayCall handler. Card and list
 * animations go through one UIPlayAnimation that is retargeted on each call, and callers count
 * finish callbacks to know when a group has finished. LuckDayRewardItemUI draws one card in one of
 * three model looks taken from LuckDayRewardItemData and shows an item tip on press.
 */
using System.Collections.Generic;
using UnityEngine;

public class LuckyDayDialogUI
{
    private const string m_PrefabPath = "LuckyDayDialog/LuckyDayDialog";

    /// <summary>
    /// Static, so the prefab is loaded once and shared by every dialog; Destroy removes only the
    /// instance.
    /// </summary>
    private static GameObject prefab;
    private GameObject m_parent;
    private GameObject m_root;

    private const string m_WashBtn = "WashBtn";
    private GameObject m_washBtn;

    private const string m_WashBtnLabel = "Label";
    private UILabel m_washBtnLabel;

    private const string m_RewardList = "RewardList";
    private GameObject m_rewardList;

    private LuckyDayRewardsUI rewards;
    private const string m_RewardTips = "RewardTips";


    /// <summary>
    /// Lives on the reward list. PlayAnim retargets it for each card, and PlayWash replaces it with
    /// a new component.
    /// </summary>
    private UIPlayAnimation m_animationPlayer;

    public LuckyDayDialogUI(ILuckDayCall calls)
    {
        m_parent = EldaRaCore.GetIntance().GetUICameraGO();
        if (prefab == null)
        {
            prefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>(m_PrefabPath);
        }
        m_root = PubMethod.GetInstanceGobyPrefab(prefab, m_parent);

        m_washBtn = TGCommonFunc.GetGameObjectByName(m_root, m_WashBtn);
        m_washBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_washBtn, m_WashBtnLabel);
        m_rewardList = TGCommonFunc.GetGameObjectByName(m_root, m_RewardList);
        m_animationPlayer = m_rewardList.GetComponent<UIPlayAnimation>();

        rewards = new LuckyDayRewardsUI(m_rewardList, calls);

        TGCommonFunc.AddBtnMsg(m_washBtn, calls.OnWashBtn);
    }

    /// <summary>
    /// Runs in two stages. First all active cards play backwards. After the last one finishes, the
    /// player component is replaced and the list's own animation plays forward, ending with
    /// complete.
    /// </summary>
    public void PlayWash(EventDelegate complete)
    {
        AllItemsTurnBack(new EventDelegate(() =>
        {

                    Object.DestroyImmediate(m_animationPlayer);
                    if (m_rewardList != null)
                    {
                        m_animationPlayer = m_rewardList.AddComponent<UIPlayAnimation>();
                        PlayAnim(m_rewardList, complete, true, false);
                    }


        }));
    }

    /// <summary>
    /// Each index maps to holder LuckItemN. The holder's first child is the card instance, and that
    /// child's active state is toggled.
    /// </summary>
    public void SetItemVisable(List<int> items,bool visable)
    {
        for (int i = 0; i < items.Count; i++)
        {
            m_rewardList.transform.FindChild(@"LuckItem"+items[i].ToString()).GetChild(0).gameObject.SetActive(visable);
        }
    }

    /// <summary>
    /// Leaves model0 and model2 on and model1 off, which is the same look as model 2 in
    /// LuckDayRewardItemUI.SetData.
    /// </summary>
    public void ItemTurnFront(List<int> items)
    {
        for (int i = 0; i < items.Count; i++)
        {

            GameObject item = m_rewardList.transform.FindChild(@"LuckItem" + items[i].ToString()).GetChild(0).gameObject;
            item.transform.FindChild("model0").gameObject.SetActive(true);
            item.transform.FindChild("model1").gameObject.SetActive(false);
            item.transform.FindChild("model2").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The excluded index comes from the last character of item's name; if that is not a digit,
    /// nothing plays and complete never runs. Example: allItems 0 to 7 with item LuckItem3 plays
    /// seven cards, and complete runs when the seventh finish brings rtIndex to 7.
    /// </summary>
    public void PlyaListItemExceptOne(GameObject item, EventDelegate complete,List<int> allItems)
    {
        string indexStr = item.name.Substring(item.name.Length - 1, 1);
        int index;
        int rtIndex = 0;
        int totalCount = 0;
        if (int.TryParse(indexStr, out index))
        {

            for (int i = 0; i < allItems.Count; i++)
            {
                if(allItems[i]==index)
                {
                    continue;
                }
                totalCount += 1;
                // item is reused for each card being played; the excluded index was already parsed
                // from the original.
                item = m_rewardList.transform.FindChild(@"LuckItem" + allItems[i].ToString()).GetChild(0).gameObject;
                PlayAnim(item,new EventDelegate(()=>{
                rtIndex += 1;
                if (rtIndex==totalCount && complete!=null)
                {
                    complete.Execute();
                }
                }), true, false);
             
                
            }
        }
    }

    /// <summary>
    /// Parses the index the same way as PlyaListItemExceptOne; a name that doesn't end in a digit
    /// plays nothing.
    /// </summary>
    public void PlayItem(GameObject item, EventDelegate complete, bool playOthers=false)
    {
        string indexStr = item.name.Substring(item.name.Length - 1, 1);
        int index;
        if (int.TryParse(indexStr, out index))
        {
            PlayItem(index, complete, playOthers);
        }
    }
    /// <summary>
    /// With playOthers, every card except index plays and complete waits for MaxNum - 1 finishes,
    /// which is seven here. Otherwise only that card plays and complete is passed straight to it.
    /// </summary>
    public void PlayItem(int index, EventDelegate complete, bool playOthers=false)
    {

        int temp = 0;
        if (playOthers)
        {
            for (int i = 0; i < LuckyDayDialog.MaxNum; i++)
            {
                if (i == index)
                {
                    continue;
                }
                GameObject itemTemp = m_rewardList.transform.FindChild(@"LuckItem" + i.ToString()).GetChild(0).gameObject;
                PlayAnim(itemTemp,new EventDelegate(()=>{

                    temp += 1;
                    if (temp==LuckyDayDialog.MaxNum-1 && complete!=null)
                    {
                        complete.Execute();
                    }
                
                }), true, false);

            }

        }
        else
        {
            GameObject item = m_rewardList.transform.FindChild(@"LuckItem" + index.ToString()).GetChild(0).gameObject;
            PlayAnim(item,complete, true, false);
        }
        
    }

    /// <summary>
    /// complete runs when the finished count reaches the number of active cards; only active cards
    /// are played.
    /// </summary>
    private void AllItemsTurnBack(EventDelegate complete)
    {
        int temp = 0;
        int needPlayCount=0;
        for (int i = 0; i < LuckyDayDialog.MaxNum; i++)
        {
            GameObject item = m_rewardList.transform.FindChild(@"LuckItem" + i.ToString()).GetChild(0).gameObject;
            if(!item.activeSelf)
            {
                continue;
            }
            // The callbacks capture needPlayCount by reference, so each compares against its value
            // at the moment it runs. With no active cards, complete never runs.
            needPlayCount+=1;

            PlayAnim(item,
                new EventDelegate(() =>
                        {
                            temp += 1;
                            if (temp == needPlayCount && complete != null)
                            {
                                complete.Execute();
                            }
                        }),
                        false, false);

        }
    }

    /// <summary>
    /// Returns without running complete if the object is null, has no Animation or the player is
    /// missing, so a caller's finish count then falls short. Otherwise the shared player is
    /// retargeted and its finished list cleared, keeping only this call's callback.
    /// </summary>
    private void PlayAnim(GameObject obj, EventDelegate complete, bool forword, bool ifOnlyDiffrent)
    {
        if (obj == null)
        {
            return;
        }
        Animation ani = obj.GetComponent<Animation>();
        if (ani == null)
        {
            return;
        }

        if (m_animationPlayer == null)
        {
            return;
        }
        m_animationPlayer.target = ani;
        m_animationPlayer.onFinished.Clear();
        if (complete != null)
        {
            m_animationPlayer.onFinished.Add(complete);
        }
        m_animationPlayer.Play(forword, ifOnlyDiffrent);

    }

    /// <summary>
    /// Reads the received state from the LuckyDayDialog singleton, not from the calls object. If a
    /// reward was received today, the button uses the button1_0 sprite and the label colour
    /// (135,150,162)/255; otherwise it uses button1 with (245,245,245)/255.
    /// </summary>
    public void SetData(System.Collections.Generic.List<LuckDayRewardItemData> datas)
    {

        rewards.SetData(datas);

        if (LuckyDayDialog.Instance.HasRecievedTody)
        {
            m_washBtn.GetComponent<UISprite>().spriteName = "button1_0";
            m_washBtnLabel.color = new Color(135f / 255f, 150f / 255f, 162f / 255f);
        }
        else
        {
            m_washBtn.GetComponent<UISprite>().spriteName = "button1";
            m_washBtnLabel.color = new Color(245f / 255f, 245f / 255f, 245f / 255f);
        }
    }

    public void ClearCheck()
    {
        rewards.ClearCheck();
    }

    public void Enable(bool enable)
    {
        if (m_root != null)
        {
            m_root.SetActive(enable);
        }
    }

    public void Destroy()
    {
        GameObject.Destroy(m_root);
    }
}



public class LuckDayRewardItemUI
{
    private const string m_Model0 = "model0";
    private const string m_Model1 = "model1";
    private const string m_Model2 = "model2";

    private GameObject m_root;
    private GameObject m_model0;
    private GameObject m_model1;
    private GameObject m_model2;

    private ItemNormalUI m_itemNormalUI;

    private GameObject m_model0FxGo=null;

    /// <summary>
    /// Instantiates the shared reward-item prefab under RewardItemPrefabPos with its box collider
    /// off, and wires press to show the tip and release to hide it. All three models and the model0
    /// effect stay hidden until SetData picks a look.
    /// </summary>
    public LuckDayRewardItemUI(GameObject go)
    {
        m_root = go;

        GameObject pos = TGCommonFunc.GetGameObjectByName(m_root, "RewardItemPrefabPos");
        GameObject itemPrefab = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", pos);
        m_itemNormalUI = new ItemNormalUI(itemPrefab);

        m_itemNormalUI.EnableBoxCollider(false);
        m_model0 = TGCommonFunc.GetGameObjectByName(m_root, m_Model0);
        m_model1 = TGCommonFunc.GetGameObjectByName(m_root, m_Model1);
        m_model2 = TGCommonFunc.GetGameObjectByName(m_root, m_Model2);

        m_model0FxGo = TGCommonFunc.GetGameObjectByName(m_model0, "FXU_LuckItem0");
        m_model0FxGo.SetActive(false);

        TGCommonFunc.AddBtnMsg(m_root, UnShowTip, UIButtonMsg.Trigger.OnRelease);
        TGCommonFunc.AddBtnMsg(m_root, ShowTip, UIButtonMsg.Trigger.OnPress);

        m_model0.SetActive(false);
        m_model1.SetActive(false);
        m_model2.SetActive(false);
    }

    /// <summary>
    /// The tip shows only in the model 0 look, with model0 on and model2 off. go is the card root
    /// that sent the message.
    /// </summary>
    private void ShowTip(GameObject go)
    {
        if (go.transform.FindChild(m_Model0).gameObject.activeSelf && !go.transform.FindChild(m_Model2).gameObject.activeSelf)
        {
            CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_itemNormalUI.DialogData, go, 0);
        }
    }

    private void UnShowTip(GameObject go)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// Model 0 shows model0 with its effect, 1 shows model1 alone, and 2 shows model0 and model2
    /// with the effect and item particles off. Any other value changes no model, and input that
    /// isn't LuckDayRewardItemData is ignored.
    /// </summary>
    public void SetData(object data)
    {
        LuckDayRewardItemData d = data as LuckDayRewardItemData;
        if (d == null)
        {
            return;
        }

        m_itemNormalUI.Show(d.ItemNormalData, string.Empty);

        Debug.Log(d.model);

        if (d.model == 0)
        {
            m_model0.SetActive(true);
            m_model1.SetActive(false);
            m_model2.SetActive(false);
            m_model0FxGo.SetActive(true);
        }
        else if (d.model == 1)
        {
            m_model0.SetActive(false);
            m_model1.SetActive(true);
            m_model2.SetActive(false);
        }
        else if (d.model == 2)
        {
            m_model0.SetActive(true);
            m_model1.SetActive(false);
            m_model2.SetActive(true);
            m_model0FxGo.SetActive(false);
            m_itemNormalUI.HideParticleGo();
        }
    }

    /// <summary>
    /// Gives the same look as model 1. The effect isn't touched, but it sits under model0, which is
    /// hidden.
    /// </summary>
    public void ClearCheck()
    {
        m_model0.SetActive(false);
        m_model1.SetActive(true);
        m_model2.SetActive(false);
    }

}

/// <summary>
/// model selects card look 0, 1 or 2; recieved is true when the position's reveal flag is 1.
/// </summary>
public class LuckDayRewardItemData
{
    public int model=0;
    public int position=0;
    public bool recieved = false;
    public ItemNormalData ItemNormalData = null;
}
