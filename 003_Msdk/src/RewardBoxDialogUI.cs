/*
 * Shows a reward dialog under the UI camera. Item rewards are merged by item id and reward type,
 * then paged ten at a time into a scroll grid, while rune drops get a single page. Each Show ends
 * in EndCall, which shows the box and plays the first clip or skips it. AfterAnimation then runs
 * the hero and pet checks for item rewards. After that, AfterCheckHero plays the second clip and a
 * timer calls ShowRewards, which reveals the grid and enables the confirm button. The confirm
 * button pages through the rest and, on the last page, closes through OnHide and Hide, which
 * resets the title and runs the caller's callback.
 */
using static GameClient;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 宝箱和抽奖界面
/// </summary>
public class RewardBoxDialogUI
{
    /// <summary>
    /// 宝箱
    /// </summary>
    private const string m_boxName = "Box";
    /// <summary>
    /// 奖励背景
    /// </summary>
    private const string m_rewardsPanelName = "RewardsPanel";
    /// <summary>
    /// 奖励列表
    /// </summary>
    private const string m_scrollViewName = "RewardsList";
    /// <summary>
    /// 背景
    /// </summary>
    private const string m_bgName = "Btn_CloseBg";
    /// <summary>
    /// 确认按钮
    /// </summary>
    private const string m_confirmBtnName = "Button_Confirm";
    /// <summary>
    /// 宝箱prefab
    /// </summary>
    private const string m_rootPrefabName = "PublicDialog/RewardBoxDialog";
    private const string m_ItemPrefabName = "SharePrefab/RewardItemPrefab";
    private const string m_containerName = "Container";
    private GameObject m_root;
    /// <summary>
    /// Page size: the most reward slots shown at once, and the number of entries ShowOtherRewards
    /// drops from the front on each click.
    /// </summary>
    private const int m_maxCount = 10;
    /// <summary>
    /// Index 0 is the clip EndCall plays while the box shows; index 1 is the clip AfterCheckHero
    /// plays when the reward panel appears.
    /// </summary>
    private string[] m_animationName = new string[2] { "FXU_RewardBoxDialog_0", "FXU_RewardBoxDialog" };

    /// <summary>
    /// Title sprite names keyed by the integer value of ERewardBoxDialogTitleType; SetTitle logs an
    /// error for any value outside keys 0 to 9 and leaves the sprites as they were.
    /// </summary>
    private Dictionary<int, string> m_titleDict = new Dictionary<int, string>()
    {
        {0, "txt_gongxihuode" },
        {1, "txt_lianshengjiangli" },
        {2, "txt_zhongjieliansheng" },
        {3, "zuihouyiji" },
        {4, "shuchujiangli" },
        {5, "txt_hechengchenggong" },
        {6, "txt_hechengshibai" },
        {7, "txt_yixingjiangli" },
        {8, "txt_erxingjiangli" },
        {9, "txt_sanxingjiangli" }
    };

    /// <summary>
    /// 宝箱父物体
    /// </summary>
    private GameObject m_boxGo;
    /// <summary>
    /// 奖励包
    /// </summary>
    private GameObject m_rewardsPanelGo;
    /// <summary>
    /// 滚动层
    /// </summary>
    private GameObject m_scrollGO;
    /// <summary>
    /// 预设
    /// </summary>
    private GameObject m_itemPrefab;
    /// <summary>
    /// 滚动
    /// </summary>
    private UIScrollView m_scrollView;
    private UIGrid m_grid;
    /// <summary>
    /// 奖励
    /// </summary>
    private List<ItemNormalUI> m_boxUIList;
    /// <summary>
    /// Rune slots, filled only by the rune overload of Show; DestroyScollChid clears both slot
    /// lists together with the grid children.
    /// </summary>
    private List<FuWenSysItemUI> m_rewardFuWenList;

    private UnityEngine.Animation m_animation;
    /// <summary>
    /// Holds one pending timer at a time: first the box clip timer from EndCall, then the reward
    /// clip timer from AfterCheckHero; -1 until a timer is set.
    /// </summary>
    private int m_timerId = -1;
    /// <summary>
    /// 确认按钮
    /// </summary>
    private UnityEngine.Collider2D m_confirmCollider;
    /// <summary>
    /// Whole merged list from the item overload of Show, kept unpaged for the hero and pet checks
    /// in AfterAnimation.
    /// </summary>
    private List<ItemNormalData> m_rewardDialogDatas;  // 掉落数据
    private List<FuWenSysItemData> m_fuwenSysItemDatas;  // 符文掉落数据
    private int m_nextIndex;
    private System.Action m_callBack;
    /// <summary>
    /// True after the item overload of Show, false after the rune overload; AfterAnimation runs the
    /// hero and pet checks only when true.
    /// </summary>
    private bool m_normal;
    /// <summary>
    /// True from BeforeAnimation until AfterAnimation, the only window in which a background click
    /// through SkipBoxAnimation does anything.
    /// </summary>
    private bool hasBox = false;
    private UILabel m_tipsLabel;

    private GameObject m_btnList;

    private UIWidget m_widget;

    /// <summary>
    /// Last title passed to SetTitle; Hide resets it to Default only when it differs.
    /// </summary>
    private ERewardBoxDialogTitleType title;

    private UISprite spriteTitle;
    private UISprite spriteBanner;
    private UISprite spriteShine;
    private GameObject m_sucessParticle;

    /// <summary>
    /// Rewards not yet paged past: the slots show its first m_maxCount entries and ShowOtherRewards
    /// removes that many from the front.
    /// </summary>
    private List<ItemNormalData> m_showRewardsList;

    private UISprite PrivilegeIcon;
    private UILabel PrivilegeLabel;
    private UISprite coinSprite;
    private UILabel coinNumber;

    /// <summary>
    /// 星星容器
    /// </summary>
    private BattleResultStarBox m_starBox;

    private bool isCallback;
    /// <summary>
    /// CallBack1 reads these fields, not parameters, when it calls Show after the loaded prefabs
    /// are set up.
    /// </summary>
    private List<ItemNormalData> m_dialogDataList;
    private bool m_showAnimation = true;
    private System.Action m_vcallBack;

    /// <summary>
    /// Loads both prefabs synchronously and builds the dialog hidden. It wires the background click
    /// to skip the box phase, the confirm button to page or close, and the BtnList confirm to
    /// close.
    /// </summary>
    public RewardBoxDialogUI()
    {
        GameResourceMgr gameresourceMgr = EldaRaCore.GetIntance().GetResourceMgr();
        GameObject guicamera = EldaRaCore.GetIntance().GetUICameraGO();
        GameObject prefab = gameresourceMgr.GetResourceByPath<GameObject>(m_rootPrefabName);
        // 测试的时候发现如果1个大宝箱时，即active为true，动画没有播放
        // 调用SetActive(false)->SetActive(true),就可以做到回到最初，重新播放动画
        // 同时如果带有Animation组件，一定要设置enable为false,才能让clip从头播放
        m_itemPrefab = gameresourceMgr.GetResourceByPath<GameObject>(m_ItemPrefabName);
        m_root = PubMethod.GetInstanceGobyPrefab(prefab, guicamera);
        m_animation = m_root.GetComponent<Animation>();

        m_boxGo = TGCommonFunc.GetGameObjectByName(m_root, m_boxName);
        m_rewardsPanelGo = TGCommonFunc.GetGameObjectByName(m_root, m_rewardsPanelName);
        m_scrollGO = TGCommonFunc.GetGameObjectByName(m_root, m_scrollViewName);
        m_scrollView = m_scrollGO.GetComponent<UIScrollView>();
        m_grid = m_scrollGO.GetComponent<UIGrid>();
        m_boxUIList = new List<ItemNormalUI>();
        m_rewardFuWenList = new List<FuWenSysItemUI>();

        GameObject bgObject = TGCommonFunc.GetGameObjectByName(m_root, m_bgName);
        TGCommonFunc.AddBtnMsg(bgObject, (GameObject go) =>
        {
            SkipBoxAnimation();
        }, UIButtonMsg.Trigger.OnClick, AudioType.XX);
        GameObject confirmObject = TGCommonFunc.GetGameObjectByName(m_root, m_confirmBtnName);
        TGCommonFunc.AddBtnMsg(confirmObject, (GameObject go) =>
        {
            ShowOtherRewards();
        }, UIButtonMsg.Trigger.OnClick, AudioType.XX);

        m_confirmCollider = confirmObject.GetComponent<UnityEngine.Collider2D>();
        // Clicks on confirm do nothing until ShowRewards enables this collider after the reward
        // clip ends.
        m_confirmCollider.enabled = false;

        // Stays hidden until EndCall activates it.
        m_root.SetActive(false);

        spriteTitle = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite01");
        spriteBanner = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite00");
        spriteShine = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite02");
        m_sucessParticle = TGCommonFunc.GetGameObjectByName(m_root, "FXU_Sucess");

        PrivilegeIcon = TGCommonFunc.GetComponentByName<UISprite>(m_root, "PrivilegeIcon");
        PrivilegeLabel = TGCommonFunc.GetComponentByName<UILabel>(PrivilegeIcon.gameObject, "DesLabel");
        coinSprite = TGCommonFunc.GetComponentByName<UISprite>(PrivilegeIcon.gameObject, "CoinSprite");
        coinNumber = TGCommonFunc.GetComponentByName<UILabel>(PrivilegeIcon.gameObject, "CoinLabel");
        // Hidden by default; ShowQQVipPrivelege is the only method here that turns it on.
        PrivilegeIcon.gameObject.SetActive(false);

        // SetTitle writes to spriteTitle, spriteBanner, spriteShine and the particle, so it has to
        // follow those lookups.
        SetTitle(ERewardBoxDialogTitleType.Default);

        m_showRewardsList = new List<ItemNormalData>();

        m_tipsLabel = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Tips");
        m_tipsLabel.gameObject.SetActive(false);

        m_btnList = TGCommonFunc.GetGameObjectByName(m_root, "BtnList");
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_btnList, "Btn_Confirm"), (GameObject obj) => { OnHide(); });
        m_btnList.SetActive(false);
        m_widget = TGCommonFunc.GetComponentByName<UIWidget>(m_rewardsPanelGo, m_containerName);

        GameObject starsParent = TGCommonFunc.GetGameObjectByName(m_root, "StarsParent");
        m_starBox = new BattleResultStarBox(starsParent);
        // The stars stay hidden until ShowStar is called, and JustHide hides them again.
        m_starBox.Hide();
    }

    /// <summary>
    /// First step of the asynchronous setup: it receives the dialog prefab and requests the item
    /// prefab from the asset bundle pool, passing the dialog prefab on so CallBack1 gets it as
    /// _params[0]. A null asset ends the chain with nothing built.
    /// </summary>
    private void CallBack0(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        GameObject prefab = obj as GameObject;
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(m_ItemPrefabName, new AssetBundlePool.AssetBundlePoolCallback(CallBack1), prefab);
    }

    private void CallBack1(UnityEngine.Object objq, params object[] _params)
    {
        if (objq == null)
        {
            return;
        }

        // Repeats the constructor's setup, but with the pooled item prefab and a plain Instantiate
        // placed under the UI camera by DefineChildPosition.
        m_itemPrefab = objq as GameObject;

        // 实例化物体
        GameObject prefab = _params[0] as GameObject;
        GameObject guicamera = EldaRaCore.GetIntance().GetUICameraGO();

        m_root = UnityEngine.GameObject.Instantiate(prefab) as GameObject;
        PubMethod.DefineChildPosition(m_root, guicamera);

        m_animation = m_root.GetComponent<Animation>();

        m_boxGo = TGCommonFunc.GetGameObjectByName(m_root, m_boxName);
        m_rewardsPanelGo = TGCommonFunc.GetGameObjectByName(m_root, m_rewardsPanelName);
        m_scrollGO = TGCommonFunc.GetGameObjectByName(m_root, m_scrollViewName);
        m_scrollView = m_scrollGO.GetComponent<UIScrollView>();
        m_grid = m_scrollGO.GetComponent<UIGrid>();
        m_boxUIList = new List<ItemNormalUI>();
        m_rewardFuWenList = new List<FuWenSysItemUI>();
        GameObject bgObject = TGCommonFunc.GetGameObjectByName(m_root, m_bgName);
        TGCommonFunc.AddBtnMsg(bgObject, (GameObject go) =>
        {
            SkipBoxAnimation();
        }, UIButtonMsg.Trigger.OnClick, AudioType.XX);
        GameObject confirmObject = TGCommonFunc.GetGameObjectByName(m_root, m_confirmBtnName);
        TGCommonFunc.AddBtnMsg(confirmObject, (GameObject go) =>
        {
            ShowOtherRewards();
        }, UIButtonMsg.Trigger.OnClick, AudioType.XX);

        m_confirmCollider = confirmObject.GetComponent<UnityEngine.Collider2D>();
        m_confirmCollider.enabled = false;

        m_root.SetActive(false);

        spriteTitle = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite01");
        spriteBanner = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite00");
        spriteShine = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite02");
        m_sucessParticle = TGCommonFunc.GetGameObjectByName(m_root, "FXU_Sucess");
        PrivilegeIcon = TGCommonFunc.GetComponentByName<UISprite>(m_root, "PrivilegeIcon");
        PrivilegeLabel = TGCommonFunc.GetComponentByName<UILabel>(PrivilegeIcon.gameObject, "DesLabel");
        coinSprite = TGCommonFunc.GetComponentByName<UISprite>(PrivilegeIcon.gameObject, "CoinSprite");
        coinNumber = TGCommonFunc.GetComponentByName<UILabel>(PrivilegeIcon.gameObject, "CoinLabel");
        PrivilegeIcon.gameObject.SetActive(false);
        SetTitle(ERewardBoxDialogTitleType.Default);

        m_showRewardsList = new List<ItemNormalData>();

        m_tipsLabel = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Tips");
        m_tipsLabel.gameObject.SetActive(false);
        m_btnList = TGCommonFunc.GetGameObjectByName(m_root, "BtnList");
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_btnList, "Btn_Confirm"), (GameObject obj) => { OnHide(); });
        m_btnList.SetActive(false);
        m_widget = TGCommonFunc.GetComponentByName<UIWidget>(m_rewardsPanelGo, m_containerName);

        GameObject starsParent = TGCommonFunc.GetGameObjectByName(m_root, "StarsParent");
        m_starBox = new BattleResultStarBox(starsParent);
        m_starBox.Hide();
        isCallback = true;
        // A null m_dialogDataList makes Show only hide the privilege icon, so the dialog appears
        // only if the list was set before loading finished.
        this.Show(m_dialogDataList, m_showAnimation, m_vcallBack);
    }

    /// <summary>
    /// Call after Show, because both Show overloads hide the privilege icon first; null data hides
    /// it.
    /// </summary>
    public void ShowQQVipPrivelege(SignPrivilegeData data)
    {
        if (data != null)
        {
            PrivilegeIcon.gameObject.SetActive(true);
            PrivilegeIcon.spriteName = data.PrivilegeIcon;
            PrivilegeLabel.text = data.PrivilegeDesc;
            coinSprite.spriteName = data.CoinICon;
            coinNumber.text = data.CoinDesc;
        }
        else
        {
            PrivilegeIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置标题
    /// </summary>
    public void SetTitle(ERewardBoxDialogTitleType type)
    {
        // The title is stored before the key check, so an unknown value still counts as
        // non-Default and Hide will reset it.
        this.title = type;
        if (m_titleDict.ContainsKey((int)title))
        {
            spriteTitle.spriteName = m_titleDict[(int)title];
            // Only the failure title swaps in the second banner and shine and turns the success
            // particle off; every other known title restores the first set and turns the particle
            // on.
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

    public void ShowStar(int starCount)
    {
        m_starBox.ShowStar(starCount);
    }

    /// <summary>
    /// Call after Show: Show hides the tips label and BtnList, so tips set earlier are hidden
    /// again.
    /// </summary>
    public void SetTips(string tips)
    {
        m_tipsLabel.gameObject.SetActive(true);
        m_btnList.SetActive(false);
        m_tipsLabel.text = tips;
    }

    /// <summary>
    /// 删除上次消除の子物体
    /// </summary>
    private void DestroyScollChid()
    {
        // Object.Destroy removes each child at the end of the frame, so reading the count once
        // keeps the indices valid through the loop.
        int childCount = m_scrollGO.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            UnityEngine.Object.Destroy(m_scrollGO.transform.GetChild(i).gameObject);
        }
        m_boxUIList.Clear();
        m_rewardFuWenList.Clear();
    }

    private void SetFinalReward(bool showFinalReward)
    {
        // The grand-prize effect goes on the first reward slot of the list, so it marks the first merged
        // reward. Nothing happens when showFinalReward is false or the effect cannot be created.
        if (showFinalReward)
        {
            // Reads slot 0, so the merged list needs at least one entry for RefreshRewardData to
            // have created a slot.
            GameObject go = m_boxUIList[0].BoxGO;
            GameObject go_DaJiang = PubMethod.GetInstanceGObyPath("IndianaSys/FXU_DaJiang", go);
            if (go_DaJiang == null)
            {
                return;
            }
            go_DaJiang.transform.localPosition = Vector3.zero;
            go_DaJiang.transform.localScale = new Vector3(1, 1, 1);

            GameObject iconObject = TGCommonFunc.GetGameObjectByName(go, "Sprite_ItemIcon");
            ParticleRenderQSetter particleObj = go_DaJiang.GetComponent<ParticleRenderQSetter>();
            particleObj.m_useSprite = iconObject.GetComponent<UISprite>();
            
            go_DaJiang.SetActive(showFinalReward);
            return;
        }
    }

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="dialogDataList"></param>
    /// <param name="showAnimation"></param>
    /// <param name="callBack"></param>
    public void Show(List<ItemNormalData> dialogDataList, bool showAnimation = true, System.Action callBack = null, bool doubleReward = false, bool showFinalReward = false)
    {
        // For a null list only the privilege icon is hidden. Otherwise duplicates are merged, old
        // slots destroyed, the first page filled, and EndCall starts the box phase.
        PrivilegeIcon.gameObject.SetActive(false);

        if (dialogDataList != null)
        {
            // 将空格中数据合并
            List<ItemNormalData> combinData = new List<ItemNormalData>();
            // Each incoming entry is compared with every merged entry, so first-seen order is
            // kept. Entries with the same ItemId but a different RewardType stay separate.
            for (int curIndex = 0; curIndex < dialogDataList.Count; ++curIndex)
            {
                ItemNormalData nomelaData = dialogDataList[curIndex];
                bool isCombine = false;
                for (int combinIndex = 0; combinIndex < combinData.Count; ++combinIndex)
                {
                    if (combinData[combinIndex].ItemId == nomelaData.ItemId && combinData[combinIndex].RewardType == nomelaData.RewardType)
                    {
                        // The stored entry is copied before the counts are summed, so the caller's
                        // items keep their own counts. Example: counts 3 and 2 of the same item leave
                        // one entry with 5. The copy takes the cost type and stars too, which the
                        // copy constructor leaves out and the slot and its tip read.
                        ItemNormalData first = combinData[combinIndex];
                        combinData[combinIndex] = new ItemNormalData(first) { Costype = first.Costype, m_starIcon = first.m_starIcon, m_starIconCount = first.m_starIconCount };
                        combinData[combinIndex].ItemCount += nomelaData.ItemCount;
                        isCombine = true;
                        break;
                    }
                }
                if (!isCombine)
                {
                    // The caller's own object is added here; it is only replaced by a copy if a
                    // later duplicate merges into it.
                    combinData.Add(nomelaData);
                }
            }
            dialogDataList = combinData;
            DestroyScollChid();
            m_normal = true;
            m_rewardDialogDatas = dialogDataList;
            m_showRewardsList.Clear();
            // Copied so that paging can remove entries from the front without touching
            // m_rewardDialogDatas.
            m_showRewardsList.AddRange(m_rewardDialogDatas);
            // Replaced on every Show, null included, so Hide runs only the callback of the latest
            // Show.
            m_callBack = callBack;
            RefreshRewardData(doubleReward);
            m_tipsLabel.gameObject.SetActive(false);
            m_btnList.SetActive(false);
            // EndCall runs after the slots are filled, so the grid reposition it requests lays
            // them out.
            EndCall(showAnimation);
            int height = 100;
            // A count is never negative, so this test means up to five merged entries: 5 gives
            // height 100 and 6 gives 224. The merged count is used, not the page count.
            if (dialogDataList.Count >= 0 && dialogDataList.Count <= 5)
            {
                height = 100;
            }
            else
            {
                height = 224;
            }
            m_widget.height = height;

            // Runs last because it attaches the effect to slot 0, which must exist by now.
            SetFinalReward(showFinalReward);
        }
    }

    /// <summary>
    /// Example with 23 merged rewards. The first page shows entries 0 to 9. A click leaves 13 and
    /// shows the next 10, and another leaves 3 and hides the other 7 slots. The next click closes
    /// through OnHide.
    /// </summary>
    private void ShowOtherRewards()
    {
        if (m_showRewardsList.Count > m_maxCount)
        {
            m_showRewardsList.RemoveRange(0, m_maxCount);
            // Later pages pass false, so the double mark comes from the scene check, which now
            // reads the scene type the previous refresh reset.
            RefreshRewardData(false);
        }
        else
        {
            OnHide();
        }
    }

    /// <summary>
    /// 刷新show的物品数据
    /// </summary>
    private void RefreshRewardData(bool doubleReward = false)
    {
        // 如果需要增加或者减少列表格子数量
        int index = 0;
        // Slots only grow, up to the page size; slots beyond the current page are hidden in the
        // loop below.
        int count = Math.Min(m_maxCount, m_showRewardsList.Count);

        if (m_boxUIList.Count < count)
        {
            for (int putCount = count - m_boxUIList.Count; index < putCount; index++)
            {
                // 创建并添加组件
                GameObject reward = PubMethod.GetInstanceGobyPrefab(m_itemPrefab, m_scrollGO);
                ItemNormalUI boxUI = new ItemNormalUI(reward);
                m_boxUIList.Add(boxUI);
                // Pressing a slot shows its tip and releasing it hides the tip.
                TGCommonFunc.AddBtnMsg(reward, ShowTips, UIButtonMsg.Trigger.OnPress);
                TGCommonFunc.AddBtnMsg(reward, HideTips, UIButtonMsg.Trigger.OnRelease);
            }
        }
        // The double mark comes from the current scene only when the caller did not pass
        // doubleReward. When doubleReward is true, every item shows the mark.
        bool isDouble = doubleReward;
        if (!doubleReward)
        {
            isDouble = EldaRaCore.GetIntance().GetDataMgr().CheckSetDouble((byte)EldaRaCore.GetIntance().GetDataMgr().m_currSceneType, EldaRaCore.GetIntance().GetDataMgr().m_currSceneDataId);
        }
        index = 0;
        // Every slot is hidden first and only those with an entry are shown again, so a short last
        // page shows no stale items.
        for (; index < m_boxUIList.Count; index++)
        {
            ItemNormalData boxData = null;
            m_boxUIList[index].Hide();
            if (index < m_showRewardsList.Count)
            {
                boxData = m_showRewardsList[index];
                m_boxUIList[index].Show(boxData);
                m_boxUIList[index].ShowDoubleTips(isDouble);
            }
        }
        // Once the double check has used them, the activity type and scene type in the data
        // manager are reset, so later checks see the reset values.
        EldaRaCore.GetIntance().GetDataMgr().type = ActivitySceneType.MaxType;
        Reposition();
        EldaRaCore.GetIntance().GetDataMgr().m_currSceneType = ESceneType.SCENE_NULLTYPE;
    }
    /// <summary>
    /// 长按展示物品详细信息
    /// </summary>
    /// <param name="go"></param>
    public void ShowTips(GameObject go)
    {
        // Finds the slot whose BoxGO is the pressed object and shows its data under m_root at that
        // object's position; if no slot matches, no tip appears.
        for (int i = 0; i < m_boxUIList.Count; i++)
        {
            if (m_boxUIList[i].BoxGO == go)
            {
                CommonTipsManager.getInstance().showTips(m_root, m_boxUIList[i].DialogData, go.transform.position);
                break;
            }
        }


    }

    /// <summary>
    /// 长按物品结束，隐藏提示
    /// </summary>
    /// <param name="go"></param>
    public void HideTips(GameObject go)
    {


        //hide tips
        CommonTipsManager.getInstance().hideTips();


    }

    /// <summary>
    /// 符文掉落
    /// </summary>
    /// <param name="dialogDataList"></param>
    /// <param name="showAnimation"></param>
    /// <param name="callBack"></param>
    public void Show(List<FuWenSysItemData> dialogDataList, bool showAnimation = true, System.Action callBack = null)
    {
        // Rune drops are neither merged nor paged: only the first m_maxCount entries get slots.
        // The m_showName flag below is set on the caller's own objects.
        PrivilegeIcon.gameObject.SetActive(false);
        DestroyScollChid();
        m_normal = false;
        m_fuwenSysItemDatas = dialogDataList;
        m_callBack = callBack;
        // 如果需要增加或者减少列表格子数量
        int index = 0;
        int count = Math.Min(m_maxCount, m_fuwenSysItemDatas.Count);

        if (m_rewardFuWenList.Count < count)
        {
            for (int putCount = count - m_rewardFuWenList.Count; index < putCount; index++)
            {
                // 创建并添加组件
                GameObject reward = PubMethod.GetInstanceGObyPath("FuWenSys/FuWenItem", m_scrollGO);
                FuWenSysItemUI boxUI = new FuWenSysItemUI(reward);
                m_rewardFuWenList.Add(boxUI);
            }
        }

        index = 0;
        for (; index < m_rewardFuWenList.Count; index++)
        {
            FuWenSysItemData boxData = null;
            // Every rune slot is hidden and then filled again. After DestroyScollChid, the slot
            // count equals the entries shown.
            m_rewardFuWenList[index].SetActive(false);
            if (index < m_fuwenSysItemDatas.Count)
            {
                boxData = m_fuwenSysItemDatas[index];
                boxData.m_showName = true;
                m_rewardFuWenList[index].SetData(boxData, true, false);
            }
        }

        m_tipsLabel.gameObject.SetActive(false);
        m_btnList.SetActive(false);
        EndCall(showAnimation);
        int height = 100;
        // Same rule as the item overload: up to 5 runes give height 100, more give 224.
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

    // 最终结算
    private void EndCall(bool showAnim)
    {
        // The root and grid are activated and a reposition requested. BeforeAnimation then hides
        // the grid again until ShowRewards.
        m_root.SetActive(true);
        m_scrollGO.SetActive(true);
        Reposition();
        BeforeAnimation();
        if (showAnim)
        {
            m_animation.enabled = false;
            m_animation.enabled = true;
            // Speed and time are reset so that a clip stopped partway by an earlier dialog
            // restarts at its start.
            m_animation[m_animationName[0]].speed = 1f;
            m_animation[m_animationName[0]].time = 0;
            m_animation.Play(m_animationName[0]);

            // AfterAnimation fires once the clip length has passed. With showAnim false it runs at
            // once, so the box phase ends before it can be skipped.
            m_timerId = TimerHelper.SetTimer(AfterAnimation, m_animation[m_animationName[0]].clip.length);
        }
        else
        {
            AfterAnimation();
        }
    }

    /// <summary>
    /// Asks the grid to lay out its children on its next update and resets the scroll view
    /// afterwards. The handler is assigned, not added, so repeated calls keep a single handler.
    /// </summary>
    void Reposition()
    {
        m_grid.repositionNow = true;
        m_grid.onReposition = () =>
        {
            m_scrollView.ResetPosition();
        };
    }

    /// <summary>
    /// Opens the box phase: the box is visible, the reward panel and grid are hidden, and confirm
    /// is disabled until ShowRewards.
    /// </summary>
    public void BeforeAnimation()
    {
        m_confirmCollider.enabled = false;

        m_boxGo.SetActive(true);
        m_rewardsPanelGo.SetActive(false);
        m_scrollGO.SetActive(false);
        hasBox = true;
    }

    /// <summary>
    /// Clearing hasBox first makes later background clicks do nothing. Item rewards pass through
    /// the hero check and then the pet check before AfterCheckHero, while rune rewards go there
    /// directly.
    /// </summary>
    public void AfterAnimation()
    {
        hasBox = false;
        m_boxGo.SetActive(false);
        if (m_normal)
        {
            PubMethod.CheckHeroInRewards(m_rewardDialogDatas, () =>
            {
                PubMethod.CheckPetInRewards(m_rewardDialogDatas, AfterCheckHero);
            });
        }
        else
        {
            AfterCheckHero();
        }
    }
    /// <summary>
    /// 跳过宝箱动画，直接进入奖励列表动画
    /// </summary>
    public void SkipBoxAnimation()
    {
        // After a skip, the timer from EndCall is still pending; AfterCheckHero kills it through
        // m_timerId.
        if (m_boxGo != null && hasBox)
        {
            AfterAnimation();
        }
    }


    /// <summary>
    /// 隐藏宝箱和奖品
    /// </summary>
    public void JustHide()
    {
        // Hides without running the callback. The null check also covers a call after Destory, so
        // Hide still runs the callback then.
        if (m_root != null)
        {
            m_starBox.Hide();
            m_root.SetActive(false);
            m_animation.Stop();
        }

    }

    private void OnHide()
    {
        // Reached from the last page's confirm and from the BtnList confirm; the guide step runs
        // before the dialog closes.
        GuideSys.GetInstance().ExcuteNextGuide();
        Hide();
    }
    /// <summary>
    /// 隐藏宝箱和奖品并执行回调
    /// </summary>
    public void Hide()
    {
        JustHide();

        if (title != ERewardBoxDialogTitleType.Default)
        {
            SetTitle(ERewardBoxDialogTitleType.Default);
        }

        // m_callBack is not cleared, so calling Hide again runs it again unless a later Show has
        // replaced it.
        if (m_callBack != null)
        {
            m_callBack();
        }
    }

    public void Destory()
    {
        // Killing the pending timer first keeps AfterAnimation or ShowRewards from firing on a
        // destroyed root.
        TimerHelper.KillTimer(m_timerId);

        if (m_root != null)
        {
            UnityEngine.Object.Destroy(m_root);
            m_root = null;
        }
    }

    /// <summary>
    /// Kills whichever timer m_timerId holds, which also cancels the box timer when the box phase
    /// was skipped. It then plays the second clip from its start and schedules ShowRewards after
    /// its length.
    /// </summary>
    private void AfterCheckHero()
    {
        m_rewardsPanelGo.SetActive(true);
        TimerHelper.KillTimer(m_timerId);
        // 重复播放一次animation
        m_animation.enabled = false;
        m_animation.enabled = true;
        m_animation[m_animationName[1]].speed = 1f;
        m_animation[m_animationName[1]].time = 0;
        m_animation.Play(m_animationName[1]);

        m_timerId = TimerHelper.SetTimer(ShowRewards, m_animation[m_animationName[1]].clip.length);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.GetReward));
    }

    /// <summary>
    /// 显示奖品，之后可点击关闭按钮关闭
    /// </summary>
    private void ShowRewards()
    {
        // Only after the reward clip does the grid appear and confirm accept clicks, so the player
        // cannot page or close before then.
        TimerHelper.KillTimer(m_timerId);
        m_scrollGO.SetActive(true);

        m_confirmCollider.enabled = true;
    }
}
