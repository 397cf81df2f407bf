/*
 * Builds and drives the mini-game result popup. A constructor instantiates the prefab under the UI
 * camera, caches its parts, and wires press and release tips on the reward grid cells. It also
 * wires a background button that forwards a MiniGameEventType to the caller's callback. Show picks
 * the result sprite and animation, fetches rewards from GameClient, fills one grid cell per reward
 * and, two seconds later, unlocks closing. ShowTips relies on the rewardList built by Show, and
 * OnDestroy tears down the instance and the reward wrappers.
 */
using UnityEngine;
using System.Collections.Generic;
using static TGEnum;
/// <summary>
/// 迷你游戏结算UI
/// </summary>
public class MiniGameRewardUI
{
    private GameObject gameObject;
    private UISprite ResuleSprite;  //旧的为1-9 新的为单个数字
    private UIGrid ResuleListGrid;  //旧的为空，新的为就1-3档单元格 最大是3
    private List<ItemNormalUI> rewardList;  //显示结算奖励
    private Animation animation;    //背景渐进展示
    private GameObject Showlabel;
    /// <summary>
    /// Background close button. Its 2D collider and Showlabel both start disabled, so the popup
    /// cannot be dismissed until Show's two-second timer turns them on.
    /// </summary>
    private GameObject CloseBg;
    //需要管理的所有按钮
    private Dictionary<string, MiniGameEventType> BtnNameToTypeDic = new Dictionary<string, MiniGameEventType>() 
    { 
        {"Btn_CloseBG", MiniGameEventType.NormalBtnBack}
    };
    #region Init UI
    /// <summary>
    /// 创建界面
    /// </summary>
    /// <param name="callBack"></param>
    public MiniGameRewardUI(System.Action<MiniGameEventType, object> callBack)
    {
        GameObject cameraObj = EldaRaCore.GetIntance().GetUICameraGO();
        // Takes the prefab from the MiniGamesSys bundle dictionary, which must already hold this
        // key, and parents the instance to the UI camera object.
        gameObject = PubMethod.GetInstanceGobyPrefab(MiniGamesSys.GetInstance().assetBundleDic["MiniGamesSys/MiniGameRewardUI"] as GameObject, cameraObj);

        animation = gameObject.GetComponent<Animation>();
        ResuleSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Icon");
        ResuleListGrid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Grid");
        Showlabel = TGCommonFunc.GetGameObjectByName(gameObject, "Label1");
        CloseBg = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_CloseBG");
        CloseBg.collider2D.enabled = false;
        Showlabel.SetActive(false);

        //为奖励预制物体添加按下事件
        for (int i = 0; i < ResuleListGrid.transform.childCount; i++)
        {
            // Each grid cell gets a press handler that opens the item tip and a release handler
            // that hides it, so a tip is visible only while the cell is held down.
            TGCommonFunc.AddBtnMsg(ResuleListGrid.transform.GetChild(i).gameObject, ShowTips, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(ResuleListGrid.transform.GetChild(i).gameObject, CloseTips, UIButtonMsg.Trigger.OnRelease);
        }

        //点击背景关闭
        foreach (var item in BtnNameToTypeDic)
        {
            GameObject btn = TGCommonFunc.GetGameObjectByName(gameObject, item.Key);
            TGCommonFunc.AddBtnMsg(btn, (GameObject btnObj) =>
            {
                // Lookup is by the clicked object's name, so only objects named as dictionary keys
                // raise the callback, which is always given a null argument.
                if (BtnNameToTypeDic.ContainsKey(btnObj.name))
                {
                    callBack(BtnNameToTypeDic[btnObj.name], null);
                }
            });
        }
    }
    /// <summary>
    /// 创建私有的界面，外部直接调用了
    /// </summary>
    /// <param name="obj"></param>
    public MiniGameRewardUI(Object obj, System.Action<MiniGameEventType, object> callBack)
    {
        // With a null asset the constructor returns before instantiating anything, leaving every
        // UI field null.
        if (obj == null)
        {
            return;
        }

        GameObject cameraObj = EldaRaCore.GetIntance().GetUICameraGO();
        // Same setup as the other constructor, but the asset is handed in by the caller instead of
        // being read from the MiniGamesSys bundle dictionary.
        gameObject = PubMethod.GetInstanceGobyPrefab(obj as GameObject, cameraObj);

        animation = gameObject.GetComponent<Animation>();
        ResuleSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Icon");
        ResuleListGrid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Grid");
        Showlabel = TGCommonFunc.GetGameObjectByName(gameObject, "Label1");
        CloseBg = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_CloseBG");
        CloseBg.collider2D.enabled = false;
        Showlabel.SetActive(false);

        //为奖励预制物体添加按下事件
        for (int i = 0; i < ResuleListGrid.transform.childCount; i++)
        {
            TGCommonFunc.AddBtnMsg(ResuleListGrid.transform.GetChild(i).gameObject, ShowTips, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(ResuleListGrid.transform.GetChild(i).gameObject, CloseTips, UIButtonMsg.Trigger.OnRelease);
        }

        foreach (var item in BtnNameToTypeDic)
        {
            GameObject btn = TGCommonFunc.GetGameObjectByName(gameObject, item.Key);
            TGCommonFunc.AddBtnMsg(btn, (GameObject btnObj) =>
            {
                if (BtnNameToTypeDic.ContainsKey(btnObj.name))
                {
                    callBack(BtnNameToTypeDic[btnObj.name], null);
                }
            });
        }
    }
    /// <summary>
    /// 按下奖励物体显示Tips
    /// </summary>
    /// <param name="btn"></param>
    private void ShowTips(GameObject btn)
    {
        if (rewardList != null && btn != null)
        {
            for (int i = 0; i < rewardList.Count; i++)
            {
                // Grid cells are matched by reference against each wrapper's BoxGO. Before Show
                // has run, rewardList is null and a press does nothing.
                if (btn == rewardList[i].BoxGO)
                {
                    CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), rewardList[i].DialogData, btn.transform.position, Vector3.zero, true, string.Empty);
                }
            }
        }
    }
    /// <summary>
    /// 释放按下关闭Tips
    /// </summary>
    /// <param name="btn"></param>
    private void CloseTips(GameObject btn)
    {
        // Hides whatever tip is open, regardless of which cell was released.
        CommonTipsManager.getInstance().hideTips();
    }
    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="gameType">游戏类型</param>
    /// <param name="result">结算奖励档次 0-5（新表）</param>
    public void Show(int gameType, int result, int index = 5)
    {
        PubMethod.PlaySound(AudioType.oldRegressUlock);
        // Big_Small uses the old sprite set and every other game type uses the new one. For
        // example, Big_Small with result 3 gives sprite "old3", while any other type with result 3
        // gives "new3".
        if (gameType == (int)MiniGameType.Big_Small)   //旧的版本根据结果
        {
            ResuleSprite.spriteName = "old" + result;
        }
        else
        {
            ResuleSprite.spriteName = "new" + result;
        }
        // Results above game_result_null play the reward animation; all others play the failure
        // animation.
        if (result > (int)MiniGameResult.game_result_null)
        {
            animation.Play("FXU_MiniGameReward");
        }
        else
        {
            animation.Play("FXU_MiniGameRewardFail");
        }
        List<GameClient.PlayerReward> dataList = new List<GameClient.PlayerReward>();
        // When index equals game_result_multiple_times, the whole reward list for this result tier
        // is shown. Otherwise the list for the game_result_cry tier is fetched and only its entry
        // at position result is shown, so result then serves as a list index and must lie within
        // that list.
        if (index == (int)MiniGameResult.game_result_multiple_times)
        {
            dataList = GameClient.game_client_.getSceneGameRewardCell(gameType, GameClient.game_client_.player_.player_level_, result);
        }
        else
        {
            dataList.Add(GameClient.game_client_.getSceneGameRewardCell(gameType, GameClient.game_client_.player_.player_level_, (int)MiniGameResult.game_result_cry)[result]);
        }

        // All cells are hidden first, so cells filled by an earlier Show with more rewards do not
        // stay visible.
        for (int i = 0; i < ResuleListGrid.transform.childCount; i++)
        {
            //暂时隐藏
            ResuleListGrid.transform.GetChild(i).gameObject.SetActive(false);
        }
        rewardList = new List<ItemNormalUI>();
        // Cells are filled in order, so dataList must not have more entries than the grid has
        // children. Each filled cell gets a fresh ItemNormalUI, kept in rewardList for tip lookup
        // and for OnDestroy.
        for (int i = 0; i < dataList.Count; i++)
        {
            ResuleListGrid.transform.GetChild(i).gameObject.SetActive(true);
            ItemNormalUI item = new ItemNormalUI(ResuleListGrid.transform.GetChild(i).gameObject);
            ItemNormalData data = PubMethod.GetItemNormalData(dataList[i], false, "Plan1");
            item.Show(data, string.Empty);
            item.nameShow = false;
            rewardList.Add(item);
        }
        // After two seconds the background becomes clickable and the label appears. OnDestroy sets
        // gameObject and these fields to null, so the checks skip the work if the popup was
        // destroyed before the timer fired.
        TimerHelper.SetTimer(() =>
        {
            if (gameObject != null)
            {
                if (CloseBg != null)
                {
                    CloseBg.collider2D.enabled = true;
                }
                if (Showlabel != null)
                {
                    Showlabel.SetActive(true);
                }
            }
        }, 2f);
    }
    #endregion

    public void OnDestroy()
    {
        // Destroys the instance at once, then releases each reward wrapper. The fields are nulled
        // so the pending timer from Show finds nothing to update.
        Object.DestroyImmediate(gameObject);
        gameObject = null;
        ResuleSprite = null;
        ResuleListGrid = null;
        if (rewardList != null)
        {
            for (int i = 0; i < rewardList.Count; i++)
            {
                rewardList[i].Destory();
            }
            rewardList.Clear();
            rewardList = null;
        }
        animation = null;
        Showlabel = null;
        CloseBg = null;
    }
}
