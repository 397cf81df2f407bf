/*
 * Runs the rock-paper-scissors mini-game screen. Each constructor places the prefab under the UI
 * camera, caches the main panel, the VS panel and its animation, and routes each mapped button
 * click to the owner's callback. Enter shows the cost and the possible rewards, with
 * press-and-hold tips. HandleFromServer reads the player's gesture and the outcome code, derives
 * the opponent's gesture from them and plays the VS animation. Chained timers then show both
 * gestures and load the shared reward panel through ShowResule and ShowResuleCallBack. OnDestroy
 * removes the instance and releases the reward panel once it exists.
 */
using Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 剪刀石头布小游戏
/// </summary>
public class RoshamboSysUI : MiniGamesSysUIBase
{
    public GameObject gameObject;
    private Action<MiniGameEventType, object> callBack;
    private Dictionary<string, MiniGameEventType> BtnNameToTypeDic;
    /// <summary>
    /// Gesture sprite names, indexed by gesture index 0 to 2. Both MineGestureIndex and
    /// TheirGestureIndex are used as indexes here, so they must stay in that range.
    /// </summary>
    private string[] VsSpriteNameArr;
    private UIGrid AllRewardList;
    private GameObject MainUI;
    private GameObject VsUI;
    private UISprite MineGestureSprite, TheirGestureSprite;
    private UILabel NeedCoinLabel;
    private UISprite NeedCoinIcon;
    /// <summary>
    /// MineGestureIndex comes from the server, and TheirGestureIndex is derived from it and the
    /// result. Both fields keep their values between rounds.
    /// </summary>
    private int MineGestureIndex, TheirGestureIndex;
    private int result, GameType;
    private Animation vsAnim;
    private MiniGameRewardUI rewardUI;
    private List<ItemNormalUI> rewardList;

    public RoshamboSysUI(Action<MiniGameEventType, object> callBack)
    {
        BtnNameToTypeDic = new Dictionary<string, MiniGameEventType>() { { "Button_Back", MiniGameEventType.NormalBtnBack }, { "Btn_Scissors", MiniGameEventType.BtnScissors }, { "Btn_Stone", MiniGameEventType.BtnStone }, { "Btn_Fabric", MiniGameEventType.BtnFabric }, { "Btn_Choose", MiniGameEventType.BtnChoose }, { "Btn_MustWin", MiniGameEventType.BtnMustWin } };
        VsSpriteNameArr = new string[3] { "caidingke_jiandao", "caidingke_shitou", "caidingke_bu" };
        this.callBack = callBack;
        GameObject root = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGobyPrefab(MiniGamesSys.GetInstance().assetBundleDic["MiniGamesSys/RoshamboGame"] as GameObject, root);


        AllRewardList = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "AllRewardGrid");
        MainUI = TGCommonFunc.GetGameObjectByName(gameObject, "MainUI");
        NeedCoinLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "NeedLabel");
        NeedCoinIcon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "NeedIcon");
        VsUI = TGCommonFunc.GetGameObjectByName(gameObject, "VS");
        // "VS" is looked up twice: once as the panel object that gets toggled, and once for its
        // Animation component, which HandleFromServer plays and whose clip length it reads.
        vsAnim = TGCommonFunc.GetComponentByName<Animation>(gameObject, "VS");
        MineGestureSprite = TGCommonFunc.GetComponentByName<UISprite>(VsUI, "Mine");
        TheirGestureSprite = TGCommonFunc.GetComponentByName<UISprite>(VsUI, "Their");
        // The screen starts on the main panel, with the VS panel hidden until a server result
        // arrives.
        MainUI.SetActive(true);
        VsUI.SetActive(false);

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

    public RoshamboSysUI(UnityEngine.Object obj, Action<MiniGameEventType, object> callBack)
    {
        BtnNameToTypeDic = new Dictionary<string, MiniGameEventType>() { { "Button_Back", MiniGameEventType.NormalBtnBack }, { "Btn_Scissors", MiniGameEventType.BtnScissors }, { "Btn_Stone", MiniGameEventType.BtnStone }, { "Btn_Fabric", MiniGameEventType.BtnFabric }, { "Btn_Choose", MiniGameEventType.BtnChoose }, { "Btn_MustWin", MiniGameEventType.BtnMustWin } };
        VsSpriteNameArr = new string[3] { "caidingke_jiandao", "caidingke_shitou", "caidingke_bu" };
        // With no asset, the constructor returns after setting only the dictionary and the sprite
        // array. The root object, the UI references and callBack all stay null.
        if (obj == null)
        {
            return;
        }
        this.callBack = callBack;
        GameObject root = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGobyPrefab(obj as GameObject, root);

        AllRewardList = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "AllRewardGrid");
        MainUI = TGCommonFunc.GetGameObjectByName(gameObject, "MainUI");
        NeedCoinLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "NeedLabel");
        NeedCoinIcon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "NeedIcon");
        VsUI = TGCommonFunc.GetGameObjectByName(gameObject, "VS");
        vsAnim = TGCommonFunc.GetComponentByName<Animation>(gameObject, "VS");
        MineGestureSprite = TGCommonFunc.GetComponentByName<UISprite>(VsUI, "Mine");
        TheirGestureSprite = TGCommonFunc.GetComponentByName<UISprite>(VsUI, "Their");
        MainUI.SetActive(true);
        VsUI.SetActive(false);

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
    public override void Enter(int gameType, MiniGameData gameData)
    {
        // Unlike the cup game, this game type is not stored here. GameType is set from
        // serverData[0] in HandleFromServer.
        if (gameData != null)
        {
            if (gameData.m_moneyType == 0)
            {
                NeedCoinIcon.spriteName = "diamond";  //改图标
                NeedCoinLabel.text = gameData.m_moneyCount.ToString();
            }
            else if (gameData.m_moneyType == 1)
            {
                NeedCoinIcon.spriteName = "coin";
                NeedCoinLabel.text = gameData.m_moneyCount.ToString();
            }
        }
        List<GameClient.PlayerReward> list = GameClient.game_client_.getSceneGameRewardCell(gameType, GameClient.game_client_.player_.player_level_, 2);
        // Hides every reward slot, then binds the first list.Count slots, which must not exceed
        // the grid's child count.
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
    }
    private void ShowTips(GameObject btn)
    {
        for (int i = 0; i < rewardList.Count; i++)
        {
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

    public override void OnDestroy()
    {
        UnityEngine.Object.Destroy(gameObject);
        gameObject = null;
        // Reference cleanup only happens once ShowResuleCallBack has created a reward panel. The
        // reward items in rewardList are not destroyed here.
        if (rewardUI != null)
        {
            rewardUI.OnDestroy();
            AllRewardList = null;
            MainUI = null;
            VsUI = null;
            MineGestureSprite = null;
            TheirGestureSprite = null;
            NeedCoinLabel = null;
            NeedCoinIcon = null;
            rewardUI = null;
        }
    }

    public override void HandleFromServer(List<object> serverData)
    {
        // Layout of serverData: index 0 is the game type, index 1 is the player's gesture index
        // and index 2 is the outcome code.
        GameType = (int)serverData[0];
        result = (int)serverData[2];
        MineGestureIndex = (int)serverData[1];

        MainUI.SetActive(false);
        VsUI.SetActive(true);

        vsAnim.Play("FXU_RoshamboGameAnim_01");
        // The first timer fires 0.3 before the VS clip ends and reads TheirGestureIndex, so the
        // derivation further down has to have run by then. One second after the first timer fires,
        // ShowResule is called.
        TimerHelper.SetTimer(() =>
        {
            MineGestureSprite.spriteName = VsSpriteNameArr[MineGestureIndex];
            TheirGestureSprite.spriteName = VsSpriteNameArr[TheirGestureIndex];

            TimerHelper.SetTimer(() =>
            {
                ShowResule();
            }, 1.0f);
        }, vsAnim.GetClip("FXU_RoshamboGameAnim_01").length - 0.3f);


        // Code 0 makes the opponent one step ahead, 1 makes it the same and 2 makes it one step
        // behind, wrapping inside 0 to 2. For example, mine 2 with code 0 gives 3, which wraps to
        // 0, and mine 0 with code 2 gives -1, which wraps to 2. Any other code leaves the previous
        // round's value.
        if (result == 0)
        {
            TheirGestureIndex = MineGestureIndex + 1;
            if (TheirGestureIndex > 2)
            {
                TheirGestureIndex = 0;
            }
        }
        else if (result == 1)
        {
            TheirGestureIndex = MineGestureIndex;
        }
        else if (result == 2)
        {
            TheirGestureIndex = MineGestureIndex - 1;
            if (TheirGestureIndex < 0)
            {
                TheirGestureIndex = 2;
            }
        }
    }

    public override void OnUpdate()
    {

    }

    private void ShowResule()
    {
        // Hides both panels before the reward panel asset is requested. If the load fails,
        // ShowResuleCallBack returns early and no panel is shown.
        MainUI.SetActive(false);
        VsUI.SetActive(false);
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("MiniGamesSys/MiniGameRewardUI", AssetType.AT_Ui, ShowResuleCallBack, null);
    }

    private void ShowResuleCallBack(UnityEngine.Object obj, params System.Object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        rewardUI = new MiniGameRewardUI(obj, callBack);
        // Passes GameType, the outcome code and a fixed 5 as the third argument. The cup game
        // passes its cup answer in that position.
        rewardUI.Show(GameType, result, 5);
    }

    /// <summary>
    /// 切换手势
    /// </summary>
    /// <param name="now">当前手势</param>
    private int ChangeGesture(int now, int isMine)
    {
        // Adds the step and wraps once, so a step of -1 or +1 keeps the index within 0 to 2. For
        // example, now 2 with step 1 gives 3, which becomes 0, and now 0 with step -1 gives -1,
        // which becomes 2. A step larger than one is still clamped to just one end.
        int index = now + isMine;
        if (index < 0)
        {
            index = 2;
        }
        if (index > 2)
        {
            index = 0;
        }

        return index;
    }

    public override void ReconnectOK()
    {
    }
}
