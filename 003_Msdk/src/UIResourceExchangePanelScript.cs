/*
 * Builds and fills the item-exchange panel. Construction starts an asset load; CallBack0
 * instantiates the panel under the UI camera object and loads the item template. CallBack1 then
 * creates one item per expected entry and hands the panel back through ABCall, after which show
 * fills the items. Later show calls reuse the items when the entry count is unchanged and rebuild
 * them otherwise. UpdateTime writes the countdown label.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;
using System.Collections;

public class UIResourceExchangePanelScript
{
    /// <summary>
    /// The last list passed to show. Items read their entries from it by position.
    /// </summary>
    private List<SItemExchange> data;
    public GameObject gameObject;

    UILabel Label_Title;
    UILabel Label_Time;
    UILabel Label_Description;
    UIScrollView m_rewardList;

    ResourceExchangeCall calls;


    private List<ResourceExchangeItemUI> items = new List<ResourceExchangeItemUI>();
    /// <summary>
    /// listCount travels through both loads as the only extra parameter, so the first items match
    /// the entry count known at creation.
    /// </summary>
    public UIResourceExchangePanelScript(int listCount, ResourceExchangeCall calls)
    {
        this.calls = calls;
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("ResourceExchangeSys/ResourceExchangePanel", CallBack0, listCount);

    }

    void init(ResourceExchangeCall calls)
    {
        this.calls = calls;
        GameObject goCanvas = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("ResourceExchangeSys/ResourceExchangePanel", goCanvas);


        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Label_Time = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Time");
        m_rewardList = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "RewardList");

    }

    /// <summary>
    /// Does nothing before CallBack0 has created the object. Title and description come from the
    /// activity index entry when one exists, and an empty or null list hides the panel.
    /// </summary>
    public void show(List<SItemExchange> data)
    {
        if (gameObject == null)
        {
            return;
        }
        gameObject.SetActive(true);

        this.data = data;
        SActivityIndexItem dataHash = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(ActivityType.ITEM_EXCHANGE);
        if (dataHash != null)
        {
			Label_Title.text=dataHash.title_;
			Label_Description.text=dataHash.description_;
        }

        if(data==null || data.Count<=0)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            // On a count mismatch, all items are destroyed and rebuilt with the by-path
            // constructor; going from 3 to 4 entries makes 4 new items.
            if (data.Count != items.Count)
            {
                if (items != null)
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        items[i].Destroy();
                        items[i] = null;
                    }
                    items.Clear();
                }
                for (int i = 0; i < data.Count; i++)
                {
                    items.Add(new ResourceExchangeItemUI(m_rewardList.gameObject,calls));
                }
            }
            for (int i = 0; i < items.Count; i++)
            {
                items[i].SetData(data[i]);
            }
        }

        // The layout is fixed a frame later through the coroutine.
        EldaRaCore.GetIntance().StartCoroutine(rePos());
    }
    /// <summary>
    /// A null asset stops the chain here, so no items are built and ABCall is never called.
    /// </summary>
    void CallBack0(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        int listCount = (int)_params[0];
        GameObject goCanvas = EldaRaCore.GetIntance().GetUICameraGO();
        GameObject temp = obj as GameObject;
        gameObject = UnityEngine.Object.Instantiate(temp) as GameObject;

        PubMethod.DefineChildPosition(gameObject, goCanvas);



        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Label_Time = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Time");
        m_rewardList = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "RewardList");


        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("ResourceExchangeSys/ResourceExchangeItem", CallBack1, listCount);
    }

    void CallBack1(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        int listCount = (int)_params[0];
        GameObject temp = obj as GameObject;

        for (int i = 0; i < listCount; i++)
        {
            items.Add(new ResourceExchangeItemUI(m_rewardList.gameObject, calls, temp));
        }

        calls.ABCall(this);
    }
    /// <summary>
    /// Waits one frame so new items are in the grid, then repositions the grid on the RewardList
    /// object and resets the scroll view.
    /// </summary>
    IEnumerator rePos()
    {
        yield return 0;

        if (m_rewardList != null)
        {
            m_rewardList.gameObject.GetComponent<UIGrid>().repositionNow=true;
            m_rewardList.gameObject.GetComponent<UIGrid>().Reposition();
            m_rewardList.ResetPosition();
        }

    }

    public void UpdateTime(TimeSpan times)
    {
        if(gameObject == null)
        {
            return;
        }
        // Days are unpadded and the other fields use two digits, all inside an NGUI colour tag.
        // For example, 90061 seconds shows 1 day and 01:01:01.
        Label_Time.text = string.Format("活动倒计时：[32ffd1]{0}天{1}:{2}:{3}[-]", times.Days.ToString(), times.Hours.ToString("00"), times.Minutes.ToString("00"), times.Seconds.ToString("00"));
    }

    public void hide()
    {
        if (gameObject == null)
        {
            return;
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Releases both asset paths and destroys the panel. Afterwards show, hide, UpdateTime and
    /// Enable return early because gameObject is null.
    /// </summary>
    public void destroy()
    {
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("ResourceExchangeSys/ResourceExchangePanel");
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("ResourceExchangeSys/ResourceExchangeItem");
        UnityEngine.Object.Destroy(gameObject);
        gameObject = null;
    }

    public void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }
}
