/*
 * Runs the cup-guessing mini-game screen. Each constructor places the game prefab under the UI
 * camera, caches its named parts and routes each mapped button click to the owner's callback as a
 * MiniGameEventType with null data. Enter fills in the cost icon and label, the player's money and
 * two reward grids from one reward list. HandleFromServer then takes the round outcome, animates
 * one cup or all cups, and loads the shared reward panel asynchronously. InitRewardCallBack shows
 * that panel after a delay and hides MainUI. OnDestroy removes the instance and, once the reward
 * panel exists, releases it and the cached references.
 */
using Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 变杯小游戏
/// </summary>
public class GuessCupSysUI : MiniGamesSysUIBase
{
    /// <summary>
    /// Root instance of the prefab, parented under the UI camera object; OnDestroy destroys it and
    /// sets it to null.
    /// </summary>
    public GameObject gameObject;
    private Action<MiniGameEventType, object> callBack;
    /// <summary>
    /// Maps child object names to the event sent when that child is clicked. The click handler
    /// looks up the clicked object's own name again, so each button must be named exactly as its
    /// key or its clicks are ignored.
    /// </summary>
    private Dictionary<string, MiniGameEventType> BtnNameToTypeDic;
    private GameObject cups;
    private UIGrid AllRewardList;
    private UIGrid GridList;
    private UILabel haveCoin;
    private UISprite NeedCoinSprite;
    private UILabel NeedCoinLabel;
    /// <summary>
    /// Item views bound by Enter to the AllReward grid, in reward-list order. ShowTips compares
    /// pressed objects against their BoxGO, so tips depend on Enter having filled this list.
    /// </summary>
    private List<ItemNormalUI> rewardList;
    /// <summary>
    /// Children of the "Cup" object in hierarchy order. HandleFromServer indexes this list with the
    /// answer value, so child order decides which cup animates.
    /// </summary>
    private List<GameObject> CupList;
    private GameObject MainUI;
    private GameObject Btn_Back;
    private int GameType;
    /// <summary>
    /// Index into the reward list returned by getSceneGameRewardCell; it picks the item shown under
    /// the chosen cup and is passed on to the reward panel.
    /// </summary>
    private int Result;
    /// <summary>
    /// Cup index from the server. Values 0 to 2 select one cup; anything above 2 animates every cup
    /// instead.
    /// </summary>
    private int Answer;
    private MiniGameRewardUI rewardUI;
    public GuessCupSysUI(Action<MiniGameEventType, object> callBack)
    {
        BtnNameToTypeDic = new Dictionary<string, MiniGameEventType>() { { "Button_Back", MiniGameEventType.NormalBtnBack }, { "Cup1", MiniGameEventType.BtnCup1 }, { "Cup2", MiniGameEventType.BtnCup2 }, { "Cup3", MiniGameEventType.BtnCup3 },
            { "Btn_OK",MiniGameEventType.BtnCupOk}, { "Btn_AllGet",MiniGameEventType.BtnCupAll}};
        this.callBack = callBack;
        GameObject root = EldaRaCore.GetIntance().GetUICameraGO();
        // The prefab has to be loaded already into MiniGamesSys' assetBundleDic under this key
        // before this constructor runs.
        gameObject = PubMethod.GetInstanceGobyPrefab(MiniGamesSys.GetInstance().assetBundleDic["MiniGamesSys/GuessCupGame"] as GameObject, root);

        cups = TGCommonFunc.GetGameObjectByName(gameObject, "Cup");
        AllRewardList = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "AllReward");
        GridList = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "RewardShow");
        haveCoin = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "haveLabel");
        NeedCoinLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "NeedLabel");
        NeedCoinSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "NeedCoin");
        MainUI = TGCommonFunc.GetGameObjectByName(gameObject, "MainUI");
        Btn_Back = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Back");
        CupList = new List<GameObject>();
        for (int i = 0; i < cups.transform.childCount; i++)
        {
            CupList.Add(cups.transform.GetChild(i).gameObject);
        }
        foreach (KeyValuePair<string, MiniGameEventType> kv in BtnNameToTypeDic)
        {
            GameObject go = TGCommonFunc.GetGameObjectByName(gameObject, kv.Key);
            // The lambda captures the constructor's callBack parameter, which is the same delegate
            // stored in the field. The clicked object's name is resolved through the dictionary on
            // each click.
            TGCommonFunc.AddBtnMsg(go, (btn) => { if (BtnNameToTypeDic.ContainsKey(btn.name)) { callBack(BtnNameToTypeDic[btn.name], null); } }, UIButtonMsg.Trigger.OnClick, AudioType.AT_CommonButton);
        }
        for (int i = 0; i < AllRewardList.transform.childCount; i++)
        {
            // Pressing a reward slot shows its tip, and releasing it hides the tip again.
            TGCommonFunc.AddBtnMsg(AllRewardList.transform.GetChild(i).gameObject, new UIMsgDelegate(ShowTips), UIButtonMsg.Trigger.OnPress, AudioType.AT_CommonButton);
            TGCommonFunc.AddBtnMsg(AllRewardList.transform.GetChild(i).gameObject, new UIMsgDelegate(CloseTips), UIButtonMsg.Trigger.OnRelease, AudioType.AT_CommonButton);
        }
    }
    public GuessCupSysUI(UnityEngine.Object obj, Action<MiniGameEventType, object> callBack)
    {
        BtnNameToTypeDic = new Dictionary<string, MiniGameEventType>() { { "Button_Back", MiniGameEventType.NormalBtnBack }, { "Cup1", MiniGameEventType.BtnCup1 }, { "Cup2", MiniGameEventType.BtnCup2 }, { "Cup3", MiniGameEventType.BtnCup3 },
            { "Btn_OK",MiniGameEventType.BtnCupOk}, { "Btn_AllGet",MiniGameEventType.BtnCupAll}};
        this.callBack = callBack;
        GameObject root = EldaRaCore.GetIntance().GetUICameraGO();
        // Does the same setup as the other constructor, but from an asset object the caller
        // supplies instead of the shared dictionary.
        gameObject = PubMethod.GetInstanceGobyPrefab(obj as GameObject, root);

        cups = TGCommonFunc.GetGameObjectByName(gameObject, "Cup");
        AllRewardList = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "AllReward");
        GridList = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "RewardShow");
        haveCoin = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "haveLabel");
        NeedCoinLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "NeedLabel");
        NeedCoinSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "NeedCoin");
        MainUI = TGCommonFunc.GetGameObjectByName(gameObject, "MainUI");
        Btn_Back = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Back");
        CupList = new List<GameObject>();
        for (int i = 0; i < cups.transform.childCount; i++)
        {
            CupList.Add(cups.transform.GetChild(i).gameObject);
        }
        foreach (KeyValuePair<string, MiniGameEventType> kv in BtnNameToTypeDic)
        {
            GameObject go = TGCommonFunc.GetGameObjectByName(gameObject, kv.Key);
            TGCommonFunc.AddBtnMsg(go, (btn) => { if (BtnNameToTypeDic.ContainsKey(btn.name)) { callBack(BtnNameToTypeDic[btn.name], null); } }, UIButtonMsg.Trigger.OnClick, AudioType.AT_CommonButton);
        }
        for (int i = 0; i < AllRewardList.transform.childCount; i++)
        {
            TGCommonFunc.AddBtnMsg(AllRewardList.transform.GetChild(i).gameObject, new UIMsgDelegate(ShowTips), UIButtonMsg.Trigger.OnPress, AudioType.AT_CommonButton);
            TGCommonFunc.AddBtnMsg(AllRewardList.transform.GetChild(i).gameObject, new UIMsgDelegate(CloseTips), UIButtonMsg.Trigger.OnRelease, AudioType.AT_CommonButton);
        }
    }

    private void ShowTips(GameObject btn)
    {
        for (int i = 0; i < rewardList.Count; i++)
        {
            // The pressed object is matched by reference against each bound item's BoxGO. Only a
            // match produces a tip, so presses on slots Enter left unbound show nothing.
            if (btn == rewardList[i].BoxGO)
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), rewardList[i].DialogData, btn.transform.position, Vector3.zero, true, string.Empty, 0);
            }
        }
    }
    private void CloseTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }


    public override void Enter(int gameType, MiniGameData gameData)
    {
        GameType = gameType;
        if (gameData != null)
        {
            // Money type 0 selects the diamond icon and 1 the coin icon. Any other type leaves the
            // icon and label as the prefab set them.
            if (gameData.m_moneyType == 0)
            {
                NeedCoinSprite.spriteName = "diamond";
                NeedCoinLabel.text = gameData.m_moneyCount.ToString();
            }
            else if (gameData.m_moneyType == 1)
            {
                NeedCoinSprite.spriteName = "coin";
                NeedCoinLabel.text = gameData.m_moneyCount.ToString();
            }
        }
        haveCoin.text = GameClient.game_client_.player_.money_.ToString();
        // Fetches the rewards for this game type at the player's level, with 2 as the third
        // argument. HandleFromServer repeats the same call, so the list order must match between
        // the two calls.
        List<GameClient.PlayerReward> list = GameClient.game_client_.getSceneGameRewardCell(gameType, GameClient.game_client_.player_.player_level_, 2);
        // Hides every slot, then activates the first list.Count slots. The list must not have more
        // entries than the grid has children, or GetChild goes out of range.
        for (int i = 0; i < AllRewardList.transform.childCount; i++)
        {
            AllRewardList.transform.GetChild(i).gameObject.SetActive(false);
        }
        rewardList = new List<ItemNormalUI>();
        for (int i = 0; i < list.Count; i++)
        {
            AllRewardList.transform.GetChild(i).gameObject.SetActive(true);
            ItemNormalUI itemNormal = new ItemNormalUI(AllRewardList.transform.GetChild(i).gameObject);
            ItemNormalData data = PubMethod.GetItemNormalData(list[i], false, "Plan1");
            itemNormal.Show(data, string.Empty);
            itemNormal.nameShow = false;
            rewardList.Add(itemNormal);
        }

        // The RewardShow grid gets the same rewards in the same order but is not added to
        // rewardList, so it has no tips. HandleFromServer later rebinds one of its slots.
        for (int i = 0; i < GridList.transform.childCount; i++)
        {
            GridList.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < list.Count; i++)
        {
            GridList.transform.GetChild(i).gameObject.SetActive(true);
            ItemNormalUI ItemNormal = new ItemNormalUI(GridList.transform.GetChild(i).gameObject);
            ItemNormalData data = PubMethod.GetItemNormalData(list[i], false, "Plan1");
            ItemNormal.Show(data, string.Empty);
            ItemNormal.nameShow = false;
        }
    }

    public override void OnDestroy()
    {
        UnityEngine.Object.Destroy(gameObject);
        gameObject = null;
        // The references and the reward items are released only after a reward panel was created,
        // which happens after HandleFromServer's asset load succeeds. Before that, only the root
        // object is destroyed.
        if (rewardUI != null)
        {
            rewardUI.OnDestroy();
            rewardUI = null;
            cups = null;
            AllRewardList = null;
            GridList = null;
            haveCoin = null;
            NeedCoinSprite = null;
            NeedCoinLabel = null;
            MainUI = null;
            Btn_Back = null;
            for (int i = 0; i < CupList.Count; i++)
            {
                CupList[i] = null;
            }
            CupList.Clear();
            CupList = null;
            for (int i = 0; i < rewardList.Count; i++)
            {
                rewardList[i].Destory();
            }
            rewardList.Clear();
            rewardList = null;
        }
    }

    public override void OnUpdate()
    {

    }

    public override void HandleFromServer(List<object> serverData)
    {
        // Layout of serverData: index 0 is the game type used for the reward lookup, index 1 is
        // the cup answer and index 2 is the reward index. Each entry is unboxed as an int.
        Result = (int)serverData[2];
        Answer = (int)serverData[1];
        GridList.gameObject.SetActive(true);
        Btn_Back.SetActive(false);
        // Example: with Answer 1 and Result 3, only cup 1 replays its tweens, and RewardShow slot
        // 1 is rebound to list[3] in place of the reward Enter placed there.
        if (Answer > 2)
        {
            for (int i = 0; i < CupList.Count; i++)
            {
                UITweener[] arr = CupList[i].GetComponents<UITweener>();
                for (int j = 0; j < arr.Length; j++)
                {
                    // ResetToBeginning followed by Play(true) restarts each tween forward from its
                    // start, even if it already played in an earlier round.
                    arr[j].ResetToBeginning();
                    arr[j].Play(true);
                }
            }
        }
        else
        {
            UITweener[] arr = CupList[Answer].GetComponents<UITweener>();
            List<GameClient.PlayerReward> list = GameClient.game_client_.getSceneGameRewardCell((int)serverData[0], GameClient.game_client_.player_.player_level_, 2);
            ItemNormalUI ItemNormal = new ItemNormalUI(GridList.transform.GetChild(Answer).gameObject);
            ItemNormalData data = PubMethod.GetItemNormalData(list[Result], false, "Plan1");
            ItemNormal.Show(data, string.Empty);
            ItemNormal.nameShow = false;
            for (int j = 0; j < arr.Length; j++)
            {
                arr[j].ResetToBeginning();
                arr[j].Play(true);
            }
        }

        // The reward panel loads asynchronously. Result and Answer are stored in fields so that
        // InitRewardCallBack can pass them on later.
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("MiniGamesSys/MiniGameRewardUI", AssetType.AT_Ui, InitRewardCallBack, null);
    }

    private void InitRewardCallBack(UnityEngine.Object obj, params System.Object[] _params)
    {
        // If the asset did not load, no reward panel is created, MainUI stays visible and
        // OnDestroy skips the reference cleanup.
        if (obj == null)
        {
            return;
        }

        // The 1.0 delay gives the cup tweens time to play before MainUI is hidden and the reward
        // panel is shown with GameType, Result and Answer.
        TimerHelper.SetTimer(() =>
        {
            MainUI.SetActive(false);
            rewardUI = new MiniGameRewardUI(obj, callBack);
            rewardUI.Show(GameType, Result, Answer);
        }, 1.0f);
    }

    public override void ReconnectOK()
    {
    }
}
