/*
 * Runs a timed pick-the-target mini-game on a prefab instance under the UI camera. Each round,
 * GetItemDatasList reads a config row and RefreshUI fills the item boxes, picks a random target
 * and restarts the countdown. OnUpdate drains the timer each frame and counts a timeout as a miss.
 * A click compares the box with the target and starts the next round. When enough rounds or misses
 * accumulate, or the back dialog is confirmed, the result is sent once through the event callback.
 * HandleFromServer then loads a reward panel asynchronously.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 炸酒小游戏UI
/// </summary>
public class CookingWineSysUI :MiniGamesSysUIBase
{
    #region UI变量
    private UILabel sceneLabel;
    private UILabel loseCountLabel;
    private UILabel greatIdentifyLabel;
    private UILabel normalIdentifyLabel;
    private UILabel fallIdentifyLabel;
    #endregion

    #region 游戏变量
    private int m_gameType;
    /// <summary>
    /// Copied from serverData[1]; the value 1 forces m_result to 0 before the reward panel is
    /// shown.
    /// </summary>
    private int isCloseBtnClick;
    private int refreshId = 0;
    /// <summary>
    /// Counts rounds loaded so far and is incremented in GetItemDatasList. OnUpdate ends the game
    /// once it passes subIdentifyCount.
    /// </summary>
    private int sceneCount = 0;
    private int canLoseCount = 0;
    private int subIdentifyCount = 0;
    private int greatIdetifyCount = 0;
    private int normalIdentifyCount = 0;
    private int fallIdentifyCount = 0;
    private int m_targetItemId = 0;
    /// <summary>
    /// Counts down from subTimer by Time.deltaTime each frame. timer / subTimer is the fraction of
    /// the round left, and it drives the scoring threshold and all the fill displays.
    /// </summary>
    private float timer;
    private int subTimer;
    private bool isQuitGame = false;
    private bool isQuitGameByBackButton = false;
    /// <summary>
    /// Once set, OnUpdate returns at its first check, so the quit or end event is raised only once.
    /// </summary>
    private bool isResultReported = false;
    /// <summary>
    /// Stays -1 until HandleFromServer sets it; a negative value skips the reward panel.
    /// </summary>
    private int m_result = -1;
    #endregion
    #region 组件
    private GameObject m_sysGO;

    private GameObject buttonBack;
    private GameObject m_itemList;
    private GameObject maskSprite;
    private UISprite scrollSprite;

    private ItemNormalUI m_targetItem;
    private MiniGameRewardUI rewardUI;
    private bool isCertainBtnClick = false;
    private List<ItemNormalUI> ItemList;

    /// <summary>
    /// Receives CookingWineItem with a null payload on every matched click, 0 on a confirmed
    /// back-button quit, and the quick-hit count when the game ends.
    /// </summary>
    private Action<MiniGameEventType, object> m_uiEventCall;
    #endregion

    #region 构造
    public CookingWineSysUI(Action<MiniGameEventType, object> uiEventCall)
    {
        m_uiEventCall = uiEventCall;
        GameObject fatherGo = EldaRaCore.GetIntance().GetUICameraGO();
        
        // The prefab comes from MiniGamesSys's asset bundle dictionary; the lookup result is cast
        // with "as", so a missing or non-GameObject entry gives null here.
        m_sysGO = PubMethod.GetInstanceGobyPrefab(MiniGamesSys.GetInstance().assetBundleDic["MiniGamesSys/CookingWineGame"] as GameObject, fatherGo);
        maskSprite = TGCommonFunc.GetGameObjectByName(m_sysGO, "Sprite_ScrollBottom");

        m_targetItem = new ItemNormalUI(TGCommonFunc.GetGameObjectByName(m_sysGO, "TargeItemBox"));
        buttonBack = TGCommonFunc.GetGameObjectByName(m_sysGO, "Button_Back");

        scrollSprite = TGCommonFunc.GetGameObjectByName(m_sysGO, "Sprite_Timer").GetComponent<UISprite>();
        sceneLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "Scene_Label").GetComponent<UILabel>();
        loseCountLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "LoseCountLabel").GetComponent<UILabel>();
        greatIdentifyLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "GreatIdentify_Label").GetComponent<UILabel>();
        normalIdentifyLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "NormalIdentify_Label").GetComponent<UILabel>();
        fallIdentifyLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "FallIdentify_Label").GetComponent<UILabel>();

        // Each child of ItemList_9 becomes one clickable box, in child order. RefreshUI maps that
        // order index-for-index onto the item data list.
        m_itemList = TGCommonFunc.GetGameObjectByName(m_sysGO, "ItemList_9");
        ItemList = new List<ItemNormalUI>();
        for (int i = 0; i < m_itemList.transform.childCount; i++)
        {
            var item = new ItemNormalUI(m_itemList.transform.GetChild(i).gameObject);
            ItemList.Add(item);
        }

        for (int i = 0; i < ItemList.Count; i++)
        {
            TGCommonFunc.AddBtnMsg(ItemList[i].BoxGO, OnItemClick);
        }
        // Confirming the dialog only sets flags; the quit itself is reported on the next OnUpdate.
        TGCommonFunc.AddBtnMsg(buttonBack, delegate(GameObject onBtnClick){
            PublicDialogSys.GetInstance().ShowTextDialog("是否确定退出游戏?",
                delegate(DialogEventType type, object o)
                {
                    if (type == DialogEventType.RightBtn)
                    {
                        isQuitGame = true;
                        isQuitGameByBackButton = true;
                    }
                }, TextDialogType.TwoBtn, 10000, false, false, false, false, "确定");
        });
        
    }
    /// <summary>
    /// 加载非配置的UI面板
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="uiEventCall"></param>
    public CookingWineSysUI(UnityEngine.Object obj, Action<MiniGameEventType, object> uiEventCall)
    {
        // A null obj leaves every field unset. OnUpdate then returns at once because m_sysGO is
        // null.
        if (obj == null)
        {
            return;
        }
        m_uiEventCall = uiEventCall;
        GameObject fatherGo = EldaRaCore.GetIntance().GetUICameraGO();
        this.m_sysGO = obj as GameObject;
        // The instance created from obj is kept. An instance is loaded by path only when none
        // was created from obj.
        m_sysGO = PubMethod.GetInstanceGobyPrefab(m_sysGO, fatherGo);
        if (m_sysGO == null)
        {
            m_sysGO = PubMethod.GetInstanceGObyPath("MiniGamesSys/CookingWineGame", fatherGo);
        }
        maskSprite = TGCommonFunc.GetGameObjectByName(m_sysGO, "Sprite_ScrollBottom");

        m_targetItem = new ItemNormalUI(TGCommonFunc.GetGameObjectByName(m_sysGO, "TargeItemBox"));
        buttonBack = TGCommonFunc.GetGameObjectByName(m_sysGO, "Button_Back");

        scrollSprite = TGCommonFunc.GetGameObjectByName(m_sysGO, "Sprite_Timer").GetComponent<UISprite>();
        sceneLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "Scene_Label").GetComponent<UILabel>();
        loseCountLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "LoseCountLabel").GetComponent<UILabel>();
        greatIdentifyLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "GreatIdentify_Label").GetComponent<UILabel>();
        normalIdentifyLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "NormalIdentify_Label").GetComponent<UILabel>();
        fallIdentifyLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "FallIdentify_Label").GetComponent<UILabel>();

        m_itemList = TGCommonFunc.GetGameObjectByName(m_sysGO, "ItemList_9");
        ItemList = new List<ItemNormalUI>();
        for (int i = 0; i < m_itemList.transform.childCount; i++)
        {
            var item = new ItemNormalUI(m_itemList.transform.GetChild(i).gameObject);
            ItemList.Add(item);
        }

        for (int i = 0; i < ItemList.Count; i++)
        {
            TGCommonFunc.AddBtnMsg(ItemList[i].BoxGO, OnItemClick);
        }
        TGCommonFunc.AddBtnMsg(buttonBack, delegate(GameObject onBtnClick)
        {
            PublicDialogSys.GetInstance().ShowTextDialog("是否确定退出游戏?", delegate(DialogEventType type, object o)
            {
                if (type == DialogEventType.RightBtn)
                {
                    isQuitGame = true;
                    isQuitGameByBackButton = true;
                }
            }, TextDialogType.TwoBtn, 10000, false, false, false, false, "确定");
        });

    }
    #endregion

    #region 界面函数
    /// <summary>
    /// Loads the first round's data, which also sets subTimer, and draws it.
    /// </summary>
    public override void Enter(int gameType, MiniGameData gameData)
    {
        RefreshUI(GetItemDatasList());
        timer = subTimer;
    }

    /// <summary>
    /// Destroys the root instance immediately and releases each item wrapper and the reward panel.
    /// Afterwards OnUpdate does nothing because m_sysGO is null.
    /// </summary>
    public override void OnDestroy()
    {
        sceneLabel = null;
        loseCountLabel = null;
        greatIdentifyLabel = null;
        normalIdentifyLabel = null;
        fallIdentifyLabel = null;
        GameObject.DestroyImmediate(m_sysGO);
        m_sysGO = null;
        buttonBack = null;
        m_itemList = null;
        maskSprite = null;
        scrollSprite = null;
        m_targetItem = null;
        if (ItemList != null)
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemList[i].Destory();

            }
            ItemList.Clear();
            ItemList = null;
        }
        if (rewardUI != null)
        {
            rewardUI.OnDestroy();
        }
    }

    public override void OnUpdate()
    {
        if (m_sysGO == null || isResultReported)
        {
            return;
        }
        // Both flags are set together only by the back-button dialog. The normal end sets
        // isQuitGame together with isResultReported, so it never reaches this branch.
        if (isQuitGame == true && isQuitGameByBackButton == true)
        {
            m_uiEventCall(MiniGameEventType.CookingWineItem, 0);
            isResultReported = true;
            UIFightFieldChapterPanelScript.isStartRandomEvent = false;
            return;
        }
        // Example: with subIdentifyCount 3, the fourth call to GetItemDatasList raises sceneCount
        // to 4, and the game ends here on the next frame. A separate check ends it once misses
        // reach canLoseCount.
        if (sceneCount >= subIdentifyCount + 1 || fallIdentifyCount >= canLoseCount
           )
        {
            GameObject targetItemBox = TGCommonFunc.GetGameObjectByName(m_sysGO, "TargeItemBox");
            if (targetItemBox != null)
            {
                // Turns off the colliders of the target and of every item box so no clicks land
                // after the end, then hides the target.
                targetItemBox.collider2D.enabled = false;
                SetItemColliderEnable();
                targetItemBox.SetActive(false);
            }
            if (sceneLabel != null)
            {
                // sceneCount was already advanced for a round that never starts, so the label
                // shows one less; in the example above it shows 3.
                sceneLabel.text = PubMethod.ConvertNumToChinese(sceneCount-1);
            }
            // isResultReported stops OnUpdate here, so the event is raised once. The payload is
            // the count of quick hits.
            m_uiEventCall(MiniGameEventType.CookingWineItem, greatIdetifyCount);
            isQuitGame = true;
            isResultReported = true;
            UIFightFieldChapterPanelScript.isStartRandomEvent = false;
            return;
        }
        // The timer can dip slightly below zero on the frame it is decremented. The next frame
        // takes the branch below, which counts a miss and loads a new round.
        if (timer >= 0f)
        {
            timer -= Time.deltaTime;
            scrollSprite.fillAmount = timer / subTimer;
            ShowTargetItem();
        }
        else if (timer < 0f)
        {
            fallIdentifyCount++;
            timer = subTimer;
            RefreshUI(GetItemDatasList());
        }
    }

    private void SetItemColliderEnable()
    {
        for (int i = 0; i < m_itemList.transform.childCount; i++)
        {
            GameObject itemBox = m_itemList.transform.GetChild(i).gameObject;
            itemBox.collider2D.enabled = false;
        }
    }
    #endregion

    /// <summary>
    /// Expects three boxed ints: game type, close flag and result. Any other boxed type makes the
    /// casts throw.
    /// </summary>
    public override void HandleFromServer(List<object> serverData)
    {
        m_gameType = (int)serverData[0];
        isCloseBtnClick = (int)serverData[1];
        m_result = (int)serverData[2];
        if (m_result>=0)
        {
            if (isCloseBtnClick==1)//特殊处理
            {
                m_result = 0;
            }
            // Loading is asynchronous; InitRewardCallBack decides whether the panel is actually
            // shown.
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("MiniGamesSys/MiniGameRewardUI", AssetType.AT_Ui, InitRewardCallBack);
        }
    }

    /// <summary>
    /// The panel is dropped if loading failed or if the game has not ended or quit by the time the
    /// asset arrives.
    /// </summary>
    private void InitRewardCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj==null)
        {
            return;
        }
        if (!isQuitGame)
        {
            return;
        }
        // Construction and Show are deferred through TimerHelper with the argument 2; the value 5
        // passed to Show is forwarded unchanged.
        TimerHelper.SetTimer(delegate()
        {
            rewardUI = new MiniGameRewardUI(obj, m_uiEventCall);
            rewardUI.Show(m_gameType, m_result, 5);
        }
        , 2);
    }
    #region 自定义函数
    /// <summary>
    /// 刷新界面显示,显示物品列表并随机目标物品
    /// </summary>
    /// <param name="itemDataList"></param>
    public void RefreshUI(List<ItemNormalData> itemDataList)
    {
        // The mask is reset to its full-time height before the label check, so it moves even when
        // labels are missing.
        maskSprite.transform.localPosition = new Vector3(0, 150, 0);
        if (loseCountLabel == null || greatIdentifyLabel == null || normalIdentifyLabel == null || fallIdentifyLabel == null || sceneLabel == null)
        {
            return;
        }
        // Remaining misses are clamped to [0, canLoseCount]. For example, canLoseCount 3 with 5
        // misses shows 0, not -2.
        loseCountLabel.text = Mathf.Clamp(canLoseCount - fallIdentifyCount, 0, canLoseCount).ToString();
        greatIdentifyLabel.text = Mathf.Clamp(greatIdetifyCount, 0, subIdentifyCount).ToString();
        normalIdentifyLabel.text = Mathf.Clamp(normalIdentifyCount, 0, subIdentifyCount).ToString();
        fallIdentifyLabel.text = Mathf.Clamp(fallIdentifyCount, 0, canLoseCount).ToString();
        sceneLabel.text = PubMethod.ConvertNumToChinese(sceneCount);

        // itemDataList must have at least as many entries as ItemList, because it is indexed by
        // box position.
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].BoxGO != null)
            {
                ItemList[i].Show(itemDataList[i]);
            }
        }
        // Integer Random.Range excludes the maximum, so the target index lies in 0..Count-1. The
        // target shows the data of one of the displayed boxes.
        m_targetItemId = UnityEngine.Random.Range(0, ItemList.Count);
        if (m_targetItem != null)
        {
            m_targetItem.Show(itemDataList[m_targetItemId]);
        }
        timer = subTimer;
    }
    /// <summary>
    /// A click on any registered box sends the null-payload event, scores the click, and then
    /// always loads a new round, which resets the timer.
    /// </summary>
    public void OnItemClick(GameObject item)
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].BoxGO == item)
            {
                m_uiEventCall(MiniGameEventType.CookingWineItem, null);
                ShowIdentifyResult(ItemList[i]);
                RefreshUI(GetItemDatasList());//重新显示
            }
        }
    }

    /// <summary>
    /// Matching compares ItemId values. If several boxes share the target's ItemId, clicking any of
    /// them counts as a hit. After the game has ended, every click counts as a failure.
    /// </summary>
    public void ShowIdentifyResult(ItemNormalUI clickItem)
    {
        
        if (clickItem.DialogData.ItemId == m_targetItem.DialogData.ItemId && isQuitGame == false)
        {
            // Example: with subTimer 10, a hit at timer 7.5 gives 0.75 and counts as quick; a hit
            // at timer 6 gives 0.6 and counts as normal.
            if ((timer / subTimer) >= 0.7)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("慧眼识人");
                greatIdetifyCount++;
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("一般识人");
                normalIdentifyCount++;
            }
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("识人失败");
            fallIdentifyCount++;
        }
    }
    /// <summary>
    /// 得到随机出来的物品列表
    /// </summary>
    /// <returns></returns>
    public List<ItemNormalData> GetItemDatasList()
    {
        List<ItemNormalData> itemDatasList = new List<ItemNormalData>();
        int firstId = TGLocalDataManager.getInstance().GetDataMap<CookingWineGameMap>().FirstId;
        int lastId = TGLocalDataManager.getInstance().GetDataMap<CookingWineGameMap>().LastId;
        // Integer Random.Range excludes its maximum, so lastId + 1 makes lastId itself possible.
        int randomId = UnityEngine.Random.Range(firstId, lastId + 1);
        subIdentifyCount = TGLocalDataManager.getInstance().GetDataMap<CookingWineGameMap>().GetDataById(randomId).subCount;
        canLoseCount = TGLocalDataManager.getInstance().GetDataMap<CookingWineGameMap>().GetDataById(randomId).canLoseCount;
        // The returned list is indexed by the current round number. From the last round on, the
        // index is held at subIdentifyCount - 1.
        if (sceneCount < subIdentifyCount)
        {
            refreshId = PubMethod.GetCertainNumFromRange(subIdentifyCount, firstId, lastId)[sceneCount];
        }
        else
        {
            refreshId = PubMethod.GetCertainNumFromRange(subIdentifyCount, firstId, lastId)[subIdentifyCount-1];
        }
        CookingWineGameData data = TGLocalDataManager.getInstance().GetDataMap<CookingWineGameMap>().GetDataById(refreshId);
        // With no row for refreshId, the list comes back empty, and sceneCount and subTimer keep
        // their previous values.
        if (data != null)
        {
            for (int i = 0; i < data.itemList.Count; i++)
            {
                itemDatasList.Add(PubMethod.GetItemNormalData(data.itemList[i]));
            }
            sceneCount++;
            subTimer = data.subTime;
        }
        return itemDatasList;
    }
    /// <summary>
    /// 移动遮罩并按剩余时间显示目标物品的填充进度
    /// </summary>
    public void ShowTargetItem()
    {
        GameObject targetItemBox = TGCommonFunc.GetGameObjectByName(m_sysGO, "TargeItemBox");
        if(targetItemBox == null){
            return;
        }
        // Example: half the time left gives Lerp(25, 150, 0.5) = 87.5, and the target sprites are
        // half filled.
        maskSprite.transform.localPosition = new Vector3(0,Mathf.Lerp(25, 150, timer/subTimer), 0);
        for (int i = 0; i < targetItemBox.transform.childCount; i++)
        {
            UISprite sprite = targetItemBox.transform.GetChild(i).gameObject.GetComponent<UISprite>();
            sprite.fillAmount = 1 - (timer / subTimer);
        }
    }
    #endregion
    /// <summary>
    /// bug处理－－－－保证断线重连上后 结结束游戏
    /// </summary>
    public override void ReconnectOK()
    {
        // Only the miss limit is checked here; reaching the round limit does not send the command.
        if (fallIdentifyCount >= canLoseCount)//结束游戏
        {
            // Concatenation builds the command text "sceneEventGame 7 1 0".
            EldaRaCore.HandleGMCmd("sceneEventGame " + 7 + " 1 " + 0);
            UIFightFieldChapterPanelScript.isStartRandomEvent = false;
        }
    }
}
