/*
 * Builds and runs a modal reward dialog made from a resource prefab under the UI camera. One Show
 * overload takes item rewards, merges duplicates and pages them ten at a time; each Confirm click
 * advances a page, and the last one closes the dialog. The other overload takes rune items, fills
 * them once and plays an opening box animation that ends in AfterAnimation. Both overloads share
 * one scroll grid, so each first destroys its children. Hide restores the title and then invokes
 * the stored callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnRewardBoxDialogUI
{
    const string m_boxName = "Box";
    const string m_rewardsPanelName = "RewardsPanel";
    const string m_scrollViewName = "RewardsList";
    const string m_bgName = "Btn_CloseBg";
    const string m_confirmBtnName = "Button_Confirm";
    const string m_rootPrefabName = "PublicDialog/UnRewordBoxDialog";
    const string m_ItemPrefabName = "SharePrefab/RewardItemPrefab";
    const string m_containerName = "Container";
    /// <summary>
    /// Page size: at most this many rewards are shown at once, and ShowOtherRewards drops this many
    /// per Confirm click.
    /// </summary>
    const int m_maxCount = 10;

    GameObject m_root;
    string[] m_animationName = {
        "FXU_RewardBoxDialog_0",
        "FXU_RewardBoxDialog"
    };
    /// <summary>
    /// Keyed by the integer value of ERewardBoxDialogTitleType, with each value naming a title
    /// sprite.
    /// </summary>
    Dictionary<int, string> m_titleDict = new Dictionary<int, string>()
    {
        {0,"txt_gongxihuode" },
        {1,"txt_lianshengjiangli" },
        {2,"txt_zhongjieliansheng" },
        {3,"zuihouyiji" },
        {4,"shuchujiangli" },
        {5,"txt_hechengchenggong" },
        {6,"txt_hechengshibai" },
        {7,"txt_yixingjiangli" },
        {8,"txt_erxingjiangli" },
        {9,"txt_sanxingjiangli"}
    };
    GameObject m_boxGo;
    GameObject m_rewardsPanelGo;
    GameObject m_scrollGO;
    GameObject m_itemPrefab;

    UIScrollView m_scrollView;
    UIGrid m_grid;
    List<ItemNormalUI> m_boxUIList;
    List<FuWenSysItemUI> m_rewardFuWenList;
    Animation m_animation;
    /// <summary>
    /// Stays -1 until EndCall stores the animation timer here, so later steps can cancel it.
    /// </summary>
    int m_timerId = -1;
    Collider2D m_confirmCollider;
    List<ItemNormalData> m_rewardDialogDatas;
    List<FuWenSysItemData> m_fuwenSysItemDatas;
    int m_nextIndex;
    Action m_callBack;
    /// <summary>
    /// True on the item-reward path and false on the rune path; AfterAnimation uses it to choose
    /// whether to run the hero check.
    /// </summary>
    bool m_normal;
    bool hasBox = false;
    UILabel m_tipsLabel;
    GameObject m_btnList;
    UIWidget m_widget;
    ERewardBoxDialogTitleType title;
    UISprite spriteTitle;
    UISprite spriteBanner;
    UISprite spriteShine;
    GameObject m_sucessParticle;
    /// <summary>
    /// Working copy of the merged rewards, which shrinks from the front as pages are confirmed.
    /// </summary>
    List<ItemNormalData> m_showRewardsList;
    UILabel DesLabel;
    BattleResultStarBox m_starBox;
    public UnRewardBoxDialogUI()
    {
        GameResourceMgr mgr = EldaRaCore.GetIntance().GetResourceMgr();
        // Without the resource manager the constructor returns early, leaving the dialog unbuilt.
        if (mgr == null)
        {
            EldaRaCore.LogError("EldaRaCore.GetIntance().GetResourceMgr() is null !!!");
            return;
        }
        GameObject Root = EldaRaCore.GetIntance().GetUICameraGO();
        GameObject rootPrefab = mgr.GetResourceByPath<GameObject>(m_rootPrefabName);
        m_itemPrefab = mgr.GetResourceByPath<GameObject>(m_ItemPrefabName);
        m_root = PubMethod.GetInstanceGobyPrefab(rootPrefab, Root);
        m_animation = m_root.GetComponent<Animation>();
        m_boxGo = TGCommonFunc.GetGameObjectByName(m_root, m_boxName);
        m_rewardsPanelGo = TGCommonFunc.GetGameObjectByName(m_root, m_rewardsPanelName);
        m_scrollGO = TGCommonFunc.GetGameObjectByName(m_root, m_scrollViewName);
        m_scrollView = m_scrollGO.GetComponent<UIScrollView>();
        m_grid = m_scrollGO.GetComponent<UIGrid>();
        m_boxUIList = new List<ItemNormalUI>();
        m_rewardFuWenList = new List<FuWenSysItemUI>();
        GameObject btn_CloseBg = TGCommonFunc.GetGameObjectByName(m_root, m_bgName);
        TGCommonFunc.AddBtnMsg(btn_CloseBg, OnCloseBgClick, UIButtonMsg.Trigger.OnClick);
        GameObject btn_confirm = TGCommonFunc.GetGameObjectByName(m_root, m_confirmBtnName);
        TGCommonFunc.AddBtnMsg(btn_confirm, OnConfirmBtnClick, UIButtonMsg.Trigger.OnClick);
        m_confirmCollider = btn_confirm.GetComponent<Collider2D>();
        spriteTitle = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite01");
        spriteBanner = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite00");
        spriteShine = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite02");
        m_sucessParticle = TGCommonFunc.GetGameObjectByName(m_root, "FXU_Sucess");
        DesLabel = TGCommonFunc.GetComponentByName<UILabel>(m_root, "NewDesLabel");
        m_showRewardsList = new List<ItemNormalData>();
        m_tipsLabel = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Tips");
        m_btnList = TGCommonFunc.GetGameObjectByName(m_root, "BtnList");
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_btnList, "Btn_Confirm"), OnBtnListConfirmClick, UIButtonMsg.Trigger.OnClick);
        m_widget = TGCommonFunc.GetComponentByName<UIWidget>(m_rewardsPanelGo, m_containerName);
        GameObject objstarpanel = TGCommonFunc.GetGameObjectByName(m_root, "StarsParent");
        m_starBox = new BattleResultStarBox(objstarpanel);
        m_starBox.Hide();

        m_root.gameObject.SetActive(false);
    }
    public void SetTitle(ERewardBoxDialogTitleType type)
    {
        title = type;
        if (m_titleDict.ContainsKey((int)title))
        {
            spriteTitle.spriteName = m_titleDict[(int)title];
            // Synthesis failure gets the alternate banner and shine and no success particle, while
            // every other mapped title uses the first set.
            if (title == ERewardBoxDialogTitleType.SynthesisFailure)
            {
                m_sucessParticle.SetActive(false);
                spriteBanner.spriteName = "banners2_2";
                spriteShine.spriteName = "shine2";
            }
            else
            {
                m_sucessParticle.SetActive(true);
                spriteBanner.spriteName = "banners2_1";
                spriteShine.spriteName = "shine1";
            }
        }
        else
        {
            EldaRaCore.LogError("error ERewardBoxDialogTitleType");
        }

    }
    public void SetTips(string tips)
    {
        // Tips replace the button list rather than appearing beside it.
        m_tipsLabel.gameObject.SetActive(true);
        m_btnList.SetActive(false);
        m_tipsLabel.text = tips;

    }
    private void DestroyScollChid()
    {
        // Unity destroys objects at the end of the frame, so the child count and the indices stay
        // stable while this loop runs.
        int childCount = m_scrollGO.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            UnityEngine.Object.Destroy(m_scrollGO.transform.GetChild(i).gameObject);
        }
        // Both UI lists are cleared because their boxes were among the destroyed children, which
        // makes the fill steps create new ones.
        m_boxUIList.Clear();
        m_rewardFuWenList.Clear();
    }

    public void Show(List<ItemNormalData> dialogDataList, string _des, bool showAnimation = true, Action callBack = null)
    {
        m_root.SetActive(true);
        DesLabel.text = _des;
        if (dialogDataList != null)
        {

            // Entries with the same ItemId and RewardType merge into the first occurrence by
            // adding counts, keeping first-seen order. For example, counts 3 and 2 of one item
            // become one entry with count 5.
            List<ItemNormalData> datalist = new List<ItemNormalData>();
            for (int i = 0; i < dialogDataList.Count; i++)
            {
                ItemNormalData item = dialogDataList[i];
                bool hasItem = false;
                for (int j = 0; j < datalist.Count; j++)
                {
                    if (datalist[j].ItemId == item.ItemId && datalist[j].RewardType == item.RewardType)
                    {
                        datalist[j].ItemCount += item.ItemCount;
                        hasItem = true;
                        break;
                    }
                }
                if (!hasItem)
                {
                    datalist.Add(item);
                }
            }
            dialogDataList = datalist;




            DestroyScollChid();
            m_normal = true;
            m_rewardDialogDatas = dialogDataList;
            m_showRewardsList.Clear();
            // Paging shrinks only this copy, so m_rewardDialogDatas keeps the full merged list
            // that AfterAnimation passes to the hero check.
            m_showRewardsList.AddRange(m_rewardDialogDatas);
            m_callBack = callBack;
            RefreshRewardData();
            m_tipsLabel.gameObject.SetActive(false);
            m_btnList.SetActive(false);
            int height = 100;
            // Up to five merged entries use a container height of 100, and more use 224.
            if (dialogDataList.Count >= 0 && dialogDataList.Count <= 5)
            {
                height = 100;
            }
            else
            {
                height = 224;
            }
            m_widget.height = height;
        }
    }
    void ShowOtherRewards()
    {
        // With 23 rewards the pages hold 10, 10 and 3; the third Confirm finds 3 left and closes
        // the dialog.
        if (m_showRewardsList.Count > m_maxCount)
        {
            m_showRewardsList.RemoveRange(0, m_maxCount);
            RefreshRewardData();
        }
        else
        {
            OnHide();
        }
    }
    void RefreshRewardData()
    {
        int i = 0;
        int max = Math.Min(m_maxCount, m_showRewardsList.Count);
        // Boxes are only added to reach the page size and never removed, so later pages reuse
        // them.
        if (m_boxUIList.Count < max)
        {
            for (int count = max - m_boxUIList.Count; i < count; i++)
            {
                GameObject itemGo = PubMethod.GetInstanceGobyPrefab(m_itemPrefab, m_scrollGO);
                ItemNormalUI ui = new ItemNormalUI(itemGo);
                m_boxUIList.Add(ui);
                // Each new box shows item tips while pressed and hides them on release.
                TGCommonFunc.AddBtnMsg(itemGo, new UIMsgDelegate(ShowTips), UIButtonMsg.Trigger.OnPress);
                TGCommonFunc.AddBtnMsg(itemGo, new UIMsgDelegate(HideTips), UIButtonMsg.Trigger.OnRelease);
            }
        }
        i = 0;
        for (; i < m_boxUIList.Count; i++)
        {
            ItemNormalData data = null;
            // Every box is hidden first, and then only those with data for this page are shown
            // again.
            m_boxUIList[i].Hide();
            if (i < m_showRewardsList.Count)
            {
                data = m_showRewardsList[i];
                m_boxUIList[i].Show(data, string.Empty);
            }
        }
        Reposition();
    }
    public void ShowTips(GameObject go)
    {
        for (int i = 0; i < m_boxUIList.Count; i++)
        {
            // Finds the pressed box to get its data, and anchors the tip at the pressed object's
            // world position.
            if (m_boxUIList[i].BoxGO == go)
            {
                CommonTipsManager.getInstance().showTips(m_root, m_boxUIList[i].DialogData, go.transform.position, Vector3.zero);
                break;
            }
        }
    }
    public void HideTips(GameObject go)
    {
        CommonTipsManager.getInstance().hideTips();
    }
    public void Show(List<FuWenSysItemData> dialogDataList, string _des, bool showAnimation = true, Action callBack = null)
    {
        DesLabel.text = _des;
        DestroyScollChid();
        m_normal = false;
        m_fuwenSysItemDatas = dialogDataList;
        m_callBack = callBack;
        int i = 0;
        int max = Math.Min(m_maxCount, m_fuwenSysItemDatas.Count);
        if (m_rewardFuWenList.Count < max)
        {
            for (int count = max - m_rewardFuWenList.Count; i < count; i++)
            {
                // Rune boxes are loaded by resource path instead of from m_itemPrefab.
                GameObject itemGo = PubMethod.GetInstanceGObyPath("FuWenSys/FuWenItem", m_scrollGO);
                FuWenSysItemUI ui = new FuWenSysItemUI(itemGo);
                m_rewardFuWenList.Add(ui);
            }
        }
        i = 0;
        for (; i < m_rewardFuWenList.Count; i++)
        {
            FuWenSysItemData data = null;
            m_rewardFuWenList[i].SetActive(false, false, false);
            if (i < m_fuwenSysItemDatas.Count)
            {
                data = m_fuwenSysItemDatas[i];
                // Makes each rune item show its name.
                data.m_showName = true;
                m_rewardFuWenList[i].SetData(data);
            }
        }
        m_tipsLabel.gameObject.SetActive(false);
        m_btnList.SetActive(false);
        // Unlike the item overload, this path activates the root and starts the box animation
        // through EndCall.
        EndCall(showAnimation);
        int height = 100;
        if (dialogDataList.Count >= 0 && dialogDataList.Count <= 5)
        {
            height = 100;
        }
        else
        {
            height = 224;
        }
        m_widget.height = height;
    }
    void EndCall(bool showAnim)
    {
        m_root.SetActive(true);
        m_scrollGO.SetActive(true);
        Reposition();

        if (showAnim)
        {
            m_animation.enabled = false;
            m_animation.enabled = true;

            // The clip is rewound to time 0 at normal speed before it plays, and a timer set to
            // the clip's length calls AfterAnimation when it ends.
            m_animation[m_animationName[0]].speed = 1;
            m_animation[m_animationName[0]].time = 0;
            m_animation.Play(m_animationName[0]);
            m_timerId = TimerHelper.SetTimer(new TimerFunctionDelegate(AfterAnimation), m_animation[m_animationName[0]].clip.length);
        }
        else
        {
            // Without animation, the post-animation steps run at once.
            AfterAnimation();
        }
    }
    void Reposition()
    {
        m_grid.repositionNow = true;
        // Assigning replaces any earlier callback, so only one scroll reset runs after each layout
        // pass.
        m_grid.onReposition = delegate ()
        {
            m_scrollView.ResetPosition();
        };
    }
    public void BeforeAnimation()
    {
        m_confirmCollider.enabled = false;
        m_boxGo.SetActive(true);
        m_rewardsPanelGo.SetActive(false);
    }

    public void AfterAnimation()
    {
        m_boxGo.SetActive(false);
        // Only the item path runs the hero check on the merged list, and AfterCheckHero then
        // reveals the rewards panel.
        if (m_normal)
        {
            PubMethod.CheckHeroInRewards(m_rewardDialogDatas, AfterCheckHero);
        }
        else
        {
            AfterCheckHero();
        }
    }
    public void SkipBoxAnimation()
    {
        if (m_boxGo != null && hasBox)
        {
            AfterAnimation();
        }
    }
    public void JustHide()
    {
        if (m_root != null)
        {
            m_starBox.Hide();
            m_root.SetActive(false);
            m_animation.Stop();
        }
    }
    /// <summary>
    /// Advances the guide sequence before hiding; Hide on its own, as called from outside, does
    /// not.
    /// </summary>
    void OnHide()
    {
        GuideSys.GetInstance().ExcuteNextGuide();
        Hide();
    }
    public void Hide()
    {
        JustHide();
        // Restores the default title so the next caller does not inherit this one's sprites.
        if (title != ERewardBoxDialogTitleType.Default)
        {
            SetTitle(ERewardBoxDialogTitleType.Default);
        }
        if (m_callBack != null)
        {
            m_callBack();
        }
    }
    public void Destory()
    {
        // The timer is cancelled first because its callback touches objects under the root.
        TimerHelper.KillTimer(m_timerId);
        if (m_root != null)
        {
            UnityEngine.Object.Destroy(m_root);
            m_root = null;
        }
    }

    void AfterCheckHero()
    {
        m_rewardsPanelGo.SetActive(true);
        // Also cancels the animation timer, which covers the case where this step was reached
        // without the timer firing.
        TimerHelper.KillTimer(m_timerId);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.GetReward));
    }
    void ShowRewards()
    {
        TimerHelper.KillTimer(m_timerId);
        m_scrollGO.SetActive(true);
        m_confirmCollider.enabled = true;
    }
    void OnCloseBgClick(GameObject go)
    {
        SkipBoxAnimation();
    }

    void OnConfirmBtnClick(GameObject go)
    {
        ShowOtherRewards();
    }

    void OnBtnListConfirmClick(GameObject obj)
    {
        OnHide();
    }
}
