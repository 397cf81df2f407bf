/*
 * Runs a slot-machine screen. SlotsSysUI instantiates the panel prefab, wires its buttons and
 * keeps one SlotsLine per reel column. SlotsRulePanel and SlotReward build a rule popup with one
 * reward row for each count from 0 to 6. Clicks mark lines as started and send "playSlot",
 * "resetSlot" or "rewardSlot" commands. The results (rewards, isHaveDC, isShowFux, isStart and the
 * targets passed to ChangeSpeed) arrive through public members set from outside. UpdateSysUI must
 * be called every frame: it moves the lines while isStart holds and, once the last line stops,
 * fills the reward grid and switches to the after-spin panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using U3D_Render.Common;

public class SlotsSysUI
{
    /// <summary>
    /// Set false only when a reset is requested with an even isSelected; Enter, GetReward and an
    /// animated reset all set it true.
    /// </summary>
    public bool IsPlayAni = true;
    /// <summary>
    /// Stops PlayerLove from restarting the love clip until the Reset coroutine has cross-faded
    /// back to idle.
    /// </summary>
    private bool isIdle = true;

    public SlotsSysUI()
    {
        Init();
    }

    /// <summary>
    /// Destroys the render camera and the panel root, then drops every reference. Show sees the
    /// null gameObject and runs Init again, so the screen can be reopened after this.
    /// </summary>
    public void OnDestroy()
    {
        UnityEngine.Object.Destroy(m_camera);
        m_camera = null;

        m_player = null;

        UnityEngine.Object.Destroy(gameObject);
        gameObject = null;

        Btn_Enter = null;
        btn_Back = null;
        NumberLabel = null;
        ResetLabel = null;
        Btn_Rule = null;

        // Each line first drops its own item references, then the list is cleared and nulled. Init
        // builds a new list.
        if (Lines != null)
        {
            for (int i = 0; i < Lines.Count; i++)
            {
                Lines[i].OnDestroy();
            }
            Lines.Clear();
            Lines = null;
        }

        EnterLaber = null;

        Btn_GetReward = null;
        Btn_Reset = null;
        Btn_IsSelected = null;
        Selected = null;
        ResetBtnLabel = null;
        CoinBtnLabel = null;
        Grid = null;

        FuxObj = null;
        DiamondLabel = null;

        PlayerObj = null;
    }

    /// <summary>
    /// Instantiates the panel under the UI camera, caches its widgets, builds the lines and hooks
    /// every button to buttonClick. It leaves the panel hidden until Show.
    /// </summary>
    private void Init()
    {
        if(Lines == null)
            Lines = new List<SlotsLine>();

        m_clipList = new List<AnimationClip>();

        GameObject uiRoot = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("SlotsSys/SlotsSys", uiRoot);

        Btn_Enter = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Enter");
        btn_Back = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Back");
        NumberLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "NumberLabel");
        ResetLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "resetLabel");

        GameObject temp = TGCommonFunc.GetGameObjectByName(gameObject, "rewards");
        // One SlotsLine per child of "rewards", in child order. That order is the index used by
        // ChangeSpeed's array and by UpdateSysUI's last-line check.
        Lines.Clear();
        for (int i = 0; i < temp.transform.childCount; i++)
        {
            SlotsLine line = new SlotsLine(temp.transform.GetChild(i).gameObject);
            Lines.Add(line);
        }

        Btn_Rule = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Rule");

        EnterLaber = TGCommonFunc.GetGameObjectByName(gameObject, "EnterLater");
        Btn_GetReward = TGCommonFunc.GetGameObjectByName(EnterLaber, "Btn_GetReward");
        Btn_Reset = TGCommonFunc.GetGameObjectByName(EnterLaber, "Btn_Reset");
        Btn_IsSelected = TGCommonFunc.GetGameObjectByName(EnterLaber, "IsAutomatch");
        Selected = TGCommonFunc.GetGameObjectByName(Btn_IsSelected, "Sprite");
        ResetBtnLabel=TGCommonFunc.GetComponentByName<UILabel>(EnterLaber, "resetLabel");
        CoinBtnLabel=TGCommonFunc.GetComponentByName<UILabel>(EnterLaber,"CoinLabel");
        Grid = TGCommonFunc.GetGameObjectByName(EnterLaber, "Grid");

        FuxObj = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_SlotsSys");
        DiamondLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_DiamondCount");

        JiSiCoinLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "JiSiCoinLabel");

        favorableGo = TGCommonFunc.GetGameObjectByName(gameObject, "favorableLabel");

        isStart = false;

        // Starts at 0, so the first Reset click counts as even and resets without animation until
        // the toggle is pressed.
        isSelected = 0;

        TGCommonFunc.AddBtnMsg(btn_Back, buttonClick);
        TGCommonFunc.AddBtnMsg(Btn_Enter, buttonClick);
        TGCommonFunc.AddBtnMsg(Btn_GetReward,buttonClick);
        TGCommonFunc.AddBtnMsg(Btn_Reset, buttonClick);
        TGCommonFunc.AddBtnMsg(Btn_IsSelected, buttonClick);
        TGCommonFunc.AddBtnMsg(Btn_Rule, buttonClick);

        // Hidden so that the constructor alone does not display the screen.
        gameObject.SetActive(false);
    }

    public void Show()
    {
        // gameObject is only null after OnDestroy, so this rebuilds everything that was released
        // there.
        if (gameObject == null)
        {
            Init();
        }

        gameObject.SetActive(true);

        // Fills PlayNum and ResetNum by reference. CoinNum is not refreshed here and keeps the
        // value from the last SetLeftNum call, which is 0 on a fresh instance.
        GameClient.game_client_.getSlotNum(ref PlayNum, ref ResetNum);
        SetLeftNum(PlayNum, ResetNum, CoinNum);

        // A new camera and character are created on every Show call. OnDestroy destroys the
        // camera.
        m_camera = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera", null);
        string resPath = "Texture_Role";

        // The clip order is relied on: index 0 is idle and index 1 is love, as used by PlayerLove
        // and Reset.
        m_clipList.Clear();
        var idle = PubMethod.GetSystemCommonAnimClip(string.Empty, "System_LBLoveDC_Idle");
        m_clipList.Add(idle);
        var love = PubMethod.GetSystemCommonAnimClip(string.Empty, "System_LBLoveDC_Love");
        m_clipList.Add(love);

        var asset = AssetBundleManager.getRoleBuildAssetName(3);

        m_player = new CharacterAnimPlayer(asset, m_clipList, null, 0, 0, 0,   resPath);
        m_player.SetAvatarPos(Vector3.zero, Vector3.zero, m_camera);
        m_player.Play(m_clipList[0]);

        PlayerObj=m_player.GetAvatar();
        if(PlayerObj!=null)
        {
            PlayerObj.transform.localPosition=new Vector3(0.1f,0,2.2f);
        }

        ChangeHaveDiamond();

        // The favorable label shows only when backflow info exists, is open, and the logout days
        // reach level2Days. For example, 7 days against a level2Days of 7 shows it.
        if (GameClient.game_client_.backflow_info != null && GameClient.game_client_.backflow_info.is_open == 1 && GameClient.game_client_.backflow_info.logout_days_ >= GameClient.game_client_.backflow_info.level2Days)
        {
            favorableGo.SetActive(true);
        }
        else
        {
            favorableGo.SetActive(false);
        }
    }

    /// <summary>
    /// Per-frame driver. While a spin is running it advances the lines; otherwise it re-enables the
    /// Reset, GetReward and Rule colliders that a spin disabled.
    /// </summary>
    public void UpdateSysUI()
    {
        if (isStart)
        {
            // Completion is judged by the last line alone. ChangeSpeed gives each later moving
            // line one more ring, so the last line is expected to stop last. rewards must already
            // be set by this point.
            if (!Lines[Lines.Count - 1].isStart)
            {
                IsClickEnter(false);
                ClearGrid();

                for (int i = 0; i < rewards.Count; i++)
                {
                    GameObject go = PubMethod.GetInstanceGObyPath("SlotsSys/RewardSlotsItemPrtfab", Grid);
                    var item = new ItemNormalUI(go);
                    ItemNormalData data = PubMethod.GetItemNormalData(rewards[i],false,string.Empty);
                    item.Show(data, "");
                    item.nameShow=false;
                }
                Grid.GetComponent<UIGrid>().repositionNow = true;

                PlayerLove();

                if (isShowFux)
                {
                    FuxObj.SetActive(true);
                }

                // Clearing isStart makes this completion block run once per spin.
                isStart = false;
            }
            for (int i = 0; i < Lines.Count; i++)
            {
                Lines[i].OnUpdate();
            }
        }
        else
        {
            // Each collider is written only when it is disabled, so idle frames change nothing.
            if (!Btn_Reset.collider2D.enabled)
            {
                Btn_Reset.collider2D.enabled = true;
            }
            if(!Btn_GetReward.gameObject.collider2D.enabled)
            {
                Btn_GetReward.gameObject.collider2D.enabled = true;
            }
            if(!Btn_Rule.collider2D.enabled)
            {
                Btn_Rule.collider2D.enabled=true;
            }
        }
    }

    /// <summary>
    /// Snaps every line straight to its RollCount position, as if the spin had finished, and shows
    /// the effect when isShowFux is set.
    /// </summary>
    public void SkipAni()
    {
        for (int i = 0; i < Lines.Count; i++)
        {
            Lines[i].ShowResult();
        }
        if(isShowFux)
        {
            FuxObj.SetActive(true);
        }
    }

    /// <summary>
    /// Single handler for every panel button, told apart by reference comparison with the cached
    /// objects.
    /// </summary>
    private void buttonClick(GameObject btn)
    {
        if (btn == Btn_Enter)
        {
            IsPlayAni = true;

            // Each line restarts its wrap count from zero before the play command is sent. Without
            // free plays, only a flash dialog is shown.
            if (PlayNum > 0)
            {
                for (int i = 0; i < Lines.Count; i++)
                {
                    Lines[i].isStart = true;
                    Lines[i].number = 0;
                }
                EldaRaCore.HandleGMCmd("playSlot");
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("今日抽奖次数已达上限");
            }
            // Rule is re-enabled by UpdateSysUI once isStart is false, and Enter is re-enabled on
            // GetReward.
            Btn_Enter.gameObject.collider2D.enabled=false;
            Btn_Rule.gameObject.collider2D.enabled=false;
        }
        else if (btn == Btn_Reset)
        {
            double org = EldaRaCore.GetIntance().player_.money_;
            // A reset is allowed if the money, truncated to int, covers CoinNum or if a free reset
            // remains. For example, money 100 with CoinNum 50 passes; money 30 with CoinNum 50 and
            // ResetNum 0 opens the resource-lack window.
            if ((int)org - CoinNum >= 0 || ResetNum > 0 )
            {
                int count = 0;
                for (int i = 0; i < Lines.Count; i++)
                {
                    if (Lines[i].IsDiaoChan)
                    {
                        count++;
                    }
                }
                // Counts the held lines. With all six held, the reset is refused with a dialog
                // instead of a command.
                if (count < 6)
                {
                    // An odd toggle count animates the reset: buttons are locked and only lines
                    // that are not held restart. An even count only clears IsPlayAni before
                    // sending the command.
                    if (isSelected % 2 == 1)
                    {
                        IsPlayAni = true;

                        isStart = true;
                        Btn_Reset.collider2D.enabled = false;
                        Btn_GetReward.gameObject.collider2D.enabled = false;
                        Btn_Rule.collider2D.enabled=false;
                        for (int i = 0; i < Lines.Count; i++)
                        {
                            if (!Lines[i].IsDiaoChan)
                            {
                                Lines[i].isStart = true;
                                Lines[i].number = 0;
                            }
                        }
                    }
                    else
                    {
                        IsPlayAni = false;
                    }

                    EldaRaCore.HandleGMCmd("resetSlot");
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("已达到最高奖励");
                }
            }
            else
            {
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
            }
        }
        else if (btn == btn_Back)
        {
            // Leaves the screen by sending a ChangeSys event to the lobby subsystem. The panel
            // itself is not torn down here.
            var evt = new GameEvent();
            evt.EvtType = EventMainType.ChangeSys;
            evt.Para = new ChangeSysPara(ESubSys.KingDomLobbySys);
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }
        else if (btn == Btn_GetReward)
        {
            IsPlayAni = true;

            // Puts the toggle back to 0 and shows its sprite, the same state an even count gives
            // in the Btn_IsSelected branch.
            if (isSelected % 2 == 1)
            {
                isSelected = 0;
                Selected.SetActive(true);
            }
            EldaRaCore.HandleGMCmd("rewardSlot");
            FuxObj.SetActive(false);
            if (rewards != null)
            {
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewards, false, null, "Plan1", false);
            }
            // Every line returns to its numeric name order and loses its held flag, so the next
            // spin starts with all lines free.
            for (int i = 0; i < Lines.Count; i++)
            {
                Lines[i].RestPoseState();
                Lines[i].IsDiaoChan=false;
            }
            ClearGrid();
            IsClickEnter(true);
            if(!Btn_Enter.collider2D.enabled)
            {
                Btn_Enter.collider2D.enabled=true;
            }
        }
        else if (btn == Btn_IsSelected)
        {
            // Each click flips the parity. The sprite is visible when the count is even: 0 shows
            // it, 1 hides it, 2 shows it again.
            isSelected++;
            Selected.SetActive(isSelected % 2 == 0);
        }
        else if(btn==Btn_Rule)
        {
            // Spawns a new rule panel under this screen on every click. The panel destroys itself
            // from its close button.
            GameObject go = PubMethod.GetInstanceGObyPath("SlotsSys/SlotsRulePanel", gameObject);
            SlotsRulePanel rule = new SlotsRulePanel(go);
            rule.Show();
        }
    }

    /// <summary>
    /// Clears only the held flags and leaves the line positions as they are, unlike the GetReward
    /// button branch.
    /// </summary>
    public void GetReward()
    {
        for(int j=0;j<Lines.Count;j++)
        {
            Lines[j].IsDiaoChan=false;
        }
    }

    public void ChangeSpeed(int[] arr)
    {
        int number = 2;
        for (int i = 0; i < Lines.Count; i++)
        {
            if(!Lines[i].IsDiaoChan)
            {
                Lines[i].SetSpeed(number, arr[i]);
               number += 1;

            }

        }
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so childCount stays constant during
    /// this loop.
    /// </summary>
    private void ClearGrid()
    {
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(Grid.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Zeros fill the first count slots and the rest are random values from 1 to 5, since Range's
    /// int upper bound is exclusive. For example, count 2 gives [0,0,r,r,r,r]. count must be
    /// between 0 and 6.
    /// </summary>
    public int[] RandomArray(int count)
    {
        int[] array=new int[6];
        for(int i=0;i<count;i++)
        {
            array[i]=0;
        }
        for(int i=count;i<6;i++)
        {
            array[i]=UnityEngine.Random.Range(1,6);
        }
        return array;
    }

    /// <summary>
    /// Switches between the Enter button and the after-spin panel; exactly one of the two is
    /// active.
    /// </summary>
    public void IsClickEnter(bool isEnter)
    {
        Btn_Enter.SetActive(isEnter);
        EnterLaber.SetActive(!isEnter);
    }

    /// <summary>
    /// Only fires when isHaveDC is set and the character is idle. The coroutine runs on the core
    /// object because this class cannot start coroutines itself.
    /// </summary>
    public void PlayerLove()
    {
        if(isHaveDC&&isIdle)
        {
            m_player.CrossFade(m_clipList[1].name, 0.2f);
            EldaRaCore.GetIntance().StartCoroutine(Reset());
            isIdle=false;
        }
    }

    /// <summary>
    /// Same grid rebuild as in UpdateSysUI's completion block, but it clears the grid first and
    /// does not touch animation or panels.
    /// </summary>
    public void SetRewardLst()
    {
        ClearGrid();
        for (int i = 0; i < rewards.Count; i++)
        {
            GameObject go = PubMethod.GetInstanceGObyPath("SlotsSys/RewardSlotsItemPrtfab", Grid);
            var item = new ItemNormalUI(go);
            ItemNormalData data = PubMethod.GetItemNormalData(rewards[i],false,string.Empty);
            item.Show(data, "");
            item.nameShow = false;
        }
        Grid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Stores the counts and writes the labels. Negative counts display as "0".
    /// </summary>
    public void SetLeftNum(int playNum, int resetNum, int coinNum)
    {
        PlayNum = playNum;
        ResetNum = resetNum;
        CoinNum = coinNum;
        NumberLabel.text = playNum.ToString();
        ResetLabel.text = resetNum.ToString();
        ResetBtnLabel.text = resetNum.ToString();
        CoinBtnLabel.text = coinNum.ToString();

        if (PlayNum <= 0)
        {
            NumberLabel.text = "0";
        }
        // With no free resets left, the reset button shows the coin cost instead of the free-reset
        // count.
        if (ResetNum <= 0)
        {
            ResetLabel.text = "0";
            ResetBtnLabel.gameObject.SetActive(false);
            CoinBtnLabel.gameObject.SetActive(true);
        }
        else
        {
            ResetBtnLabel.gameObject.SetActive(true);
            CoinBtnLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Copies the player's money and family pray coin into the two labels; call it again after
    /// either value changes.
    /// </summary>
    public void ChangeHaveDiamond()
    {
        DiamondLabel.text = EldaRaCore.GetIntance().player_.money_.ToString();
        JiSiCoinLabel.text = EldaRaCore.GetIntance().player_.family_pray_coin_.ToString();
    }

    /// <summary>
    /// Waits one love clip length, then cross-fades back to idle. If the clip is missing, or
    /// m_player is null after the wait, nothing is done and isIdle is not restored.
    /// </summary>
    IEnumerator Reset()
    {
        if(m_clipList.Count>1&&m_clipList[1]!=null)
        {
            yield return new WaitForSeconds(m_clipList[1].length);
            if (m_player!=null)
            {
                m_player.CrossFade(m_clipList[0].name, 0.1f);
                isIdle=true;
            }

        }

    }

    public GameObject gameObject;

    //开始摇奖
    private GameObject Btn_Enter;
    //返回
    private GameObject btn_Back;
    //免费次数
    private UILabel NumberLabel;
    //重置钻石消耗
    private UILabel ResetLabel;
    //规则
    private GameObject Btn_Rule;

    //奖池
    private List<SlotsLine> Lines;

    //结束后的面板
    private GameObject EnterLaber;
    //领取
    private GameObject Btn_GetReward;
    //重置
    private GameObject Btn_Reset;
    //自动领取
    private GameObject Btn_IsSelected;
    /// <summary>
    /// Sprite of the toggle, shown when isSelected is even.
    /// </summary>
    private GameObject Selected;
    //重置免费次数
    private UILabel ResetBtnLabel;
    //重置金币消耗
    private UILabel CoinBtnLabel;

    /// <summary>
    /// Parent of the reward icons. UIGrid.repositionNow lays them out after each rebuild.
    /// </summary>
    private GameObject Grid;
    //特效
    private GameObject FuxObj;
    //钻石数量
    private UILabel DiamondLabel;

    //基思币数量
    private UILabel JiSiCoinLabel;

    //优惠显示
    private GameObject favorableGo;

    //是否开始
    public bool isStart;
    //是否自动领取
    public int isSelected;
    //暂时储存结果的数列
    public List<GameClient.PlayerReward> rewards;
    //免费页数
    private int PlayNum;
    //免费重置次数
    private int ResetNum;
    /// <summary>
    /// Coin cost of a reset, compared with the player's money in buttonClick.
    /// </summary>
    private int CoinNum;

    /// <summary>
    /// Render camera for the character, created in Show.
    /// </summary>
    private GameObject m_camera;
    //摇奖器角色
    private CharacterAnimPlayer m_player;
    //游戏对象
    private GameObject PlayerObj;
    //集合动画资源
    private List<AnimationClip> m_clipList;
    //摇出钻石时
    public bool isHaveDC;
    //是否显示领取所有
    public bool isShowFux;
}

/// <summary>
/// One reel column: it moves its child items downward and wraps them until a target number of wraps
/// is reached, then snaps them into six fixed rows.
/// </summary>
public class SlotsLine
{
    public SlotsLine(GameObject go)
    {
        gameObject = go;
        if (PlayAniLineItems == null)
            PlayAniLineItems=new List<GameObject>();
        for(int i=0;i<gameObject.transform.childCount;i++)
        {
            PlayAniLineItems.Add(gameObject.transform.GetChild(i).gameObject);
        }

        // Rest heights of the six rows, 128 apart from -64 down to -704, top first. The list index
        // is the row slot.
        itemY.Add(-64);
        itemY.Add(-192);
        itemY.Add(-320);
        itemY.Add(-448);
        itemY.Add(-576);
        itemY.Add(-704);
    }

    /// <summary>
    /// While started, it moves the items and counts wraps; once stopped, it snaps each item to the
    /// nearest row slot by height order.
    /// </summary>
    public void OnUpdate()
    {
        if (isStart)
        {
            for (int i = 0; i < PlayAniLineItems.Count; i++)
            {
                PlayAniLineItems[i].transform.Translate(0, -speed * Time.deltaTime, 0);
                // An item below -832 is moved to 100 above the next item in the list, with the
                // last item wrapping to the first.
                if (PlayAniLineItems[i].transform.localPosition.y <= -832)
                {
                    // Wraps are only counted after the item named "5" has wrapped once, so the
                    // count starts from a fixed point in the reel.
                    if (PlayAniLineItems[i].name == "5")
                    {
                        StartCalculate = true;
                    }
                    int j = 0;
                    if (i == PlayAniLineItems.Count - 1)
                    {
                        j = 0;
                    }
                    else
                    {
                        j = i + 1;
                    }
                    PlayAniLineItems[i].transform.localPosition = new Vector3(
                        PlayAniLineItems[i].transform.localPosition.x, PlayAniLineItems[j].transform.localPosition.y + 100, PlayAniLineItems[i].transform.localPosition.z);

                    if (StartCalculate)
                    {
                        number++;
                    }

                    // The line slows to 0.3 for the final wraps. For example, with RewardIndex 15
                    // it slows once number reaches 14.
                    if (RewardIndex - number < 2)
                    {
                        speed = 0.3f;
                    }
                    if (number == RewardIndex)
                    {
                        ShowResult();
                        isStart = false;
                    }
                }
            }
        }
        else
        {
            // Orders the items from top to bottom, then gives each one the matching rest height.
            PlayAniLineItems.Sort((a, b) => { return b.transform.localPosition.y.CompareTo(a.transform.localPosition.y); });
            for(int j=0;j<PlayAniLineItems.Count;j++)
            {
                Vector3 pos = PlayAniLineItems[j].transform.localPosition;
                pos.y = itemY[j];
                PlayAniLineItems[j].transform.localPosition = pos;
            }
        }
    }

    /// <summary>
    /// Target wraps = rings × item count + RollCount. For example, 2 rings, 6 items and RollCount 3
    /// give 15. A RollCount of 0 marks the line as held.
    /// </summary>
    public void SetSpeed(int ringCount, int RollCount)
    {
        speed = 2.5f;
        RewardIndex = ringCount * PlayAniLineItems.Count + RollCount;
        if (RollCount == 0)
            IsDiaoChan = true;
        this.RollCount = RollCount;
        StartCalculate = false;
    }

    /// <summary>
    /// Lays the items out by name order, then shifts each one down by RollCount rows, wrapping past
    /// the bottom. For example, with RollCount 2 the first item goes to -320 and the fifth goes to
    /// row 0 (-64). The final sort puts the list back in top-to-bottom order, which OnUpdate's wrap
    /// logic relies on.
    /// </summary>
    public void ShowResult()
    {
        PlayAniLineItems.Sort((a, b) => { return a.gameObject.name.CompareTo(b.gameObject.name); });
        for(int i=0;i<PlayAniLineItems.Count;i++)
        {
            Vector3 pos = PlayAniLineItems[i].transform.localPosition;
            pos.y = itemY[i];
            PlayAniLineItems[i].transform.localPosition = pos;
        }
        for(int j=0;j<PlayAniLineItems.Count;j++)
        {
            int index = 0;
            // Subtracting once is enough while j and RollCount are both below six.
            if (j + RollCount >= itemY.Count)
            {
                index = j + RollCount - itemY.Count;
            }
            else
            {
                index = j + RollCount;
            }

            Vector3 pos = PlayAniLineItems[j].transform.localPosition;
            pos.y = itemY[index];
            PlayAniLineItems[j].transform.localPosition = pos;
        }

        PlayAniLineItems.Sort((a, b) => { return b.transform.localPosition.y.CompareTo(a.transform.localPosition.y); });
    }

    //重置到领取前的状态
    public void RestPoseState()
    {
        // Item names must parse as integers, or int.Parse throws.
        PlayAniLineItems.Sort((a,b)=>{return  int.Parse(a.name).CompareTo(int.Parse(b.name));});
        for (int j = 0; j < PlayAniLineItems.Count; j++)
        {
            Vector3 pos = PlayAniLineItems[j].transform.localPosition;
            pos.y = itemY[j];
            PlayAniLineItems[j].transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Releases references only; the item objects belong to the panel, which SlotsSysUI.OnDestroy
    /// destroys.
    /// </summary>
    public void OnDestroy()
    {
        gameObject = null;

        if (PlayAniLineItems != null)
        {
            for (int i = 0; i < PlayAniLineItems.Count; i++)
            {
                PlayAniLineItems[i] = null;
            }
            PlayAniLineItems.Clear();
            PlayAniLineItems = null;
        }
    }


    public GameObject gameObject;

    //每一行的图片
    private List<GameObject> PlayAniLineItems;
    //初始坐标
    private List<float> itemY = new List<float>();
    //是否开始
    public bool isStart;
    //移动速度
    private float speed;
    //索引
    private int RewardIndex;
    //计数
    public int number;
    //滚动值
    private int RollCount;
    //是否开始计数
    private bool StartCalculate;
    //是否要停止的排
    public bool IsDiaoChan;
}

/// <summary>
/// Popup listing the rewards for each count from 0 to 6, each row built by SlotReward.
/// </summary>
public class SlotsRulePanel
{
    public SlotsRulePanel(GameObject go)
    {
        gameObject = go;
        RewardList = TGCommonFunc.GetGameObjectByName(gameObject, "RewardList");
        btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_CloseBtn");
        TGCommonFunc.AddBtnMsg(btn_Close, buttonclick);
    }

    private void buttonclick(GameObject btn)
    {
        if (btn_Close == btn)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    /// <summary>
    /// One row per count 0 to 6, each filled from GameClient.getSlotReward for that count.
    /// </summary>
    public void Show()
    {
        for (int i = 0; i < 7; i++)
        {
            var rewards = GameClient.getSlotReward(i);
            GameObject go = PubMethod.GetInstanceGObyPath("SlotsSys/SlotsReward", RewardList);
            SlotReward item = new SlotReward(go);
            item.Show(rewards, i);
        }
    }

    private GameObject gameObject;
    private GameObject RewardList;
    private GameObject btn_Close;
    private int rewardCount;
}

/// <summary>
/// One rule row: it shows reward icons with a press-and-hold tooltip.
/// </summary>
public class SlotReward
{
    public SlotReward(GameObject go)
    {
        gameObject = go;
        NumLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "numLabel");
        rewards = TGCommonFunc.GetGameObjectByName(gameObject, "rewards");
        rewardList = new List<ItemNormalUI>();

        camera = EldaRaCore.GetIntance().GetUICameraGO();
    }

    public void Show(List<GameClient.PlayerReward> rewards, int num)
    {
        for (int i = 0; i < rewards.Count; i++)
        {
            // The label is set inside the loop, so an empty reward list leaves it unchanged.
            NumLabel.text = num.ToString() + "个貂蝉";
            GameObject go = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", this.rewards);
            go.name = i.ToString();
            var item = new ItemNormalUI(go);
            ItemNormalData data = PubMethod.GetItemNormalData(rewards[i],false,"Plan1");
            item.Show(data, "");
            item.nameShow = false;
            rewardList.Add(item);
        }

        for (int j = 0; j < rewardList.Count; j++)
        {
            // Pressing an item shows its tooltip, and releasing hides it.
            TGCommonFunc.AddBtnMsg(rewardList[j].BoxGO, ShowTips, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(rewardList[j].BoxGO, CloseTips, UIButtonMsg.Trigger.OnRelease);
        }
    }

    /// <summary>
    /// Finds the item whose box was pressed and shows its data at that box's position. An unmatched
    /// box shows nothing.
    /// </summary>
    private void ShowTips(GameObject btn)
    {
        ItemNormalData data = null;
        for (int i = 0; i < rewardList.Count; i++)
        {
            if (btn == rewardList[i].BoxGO)
            {
                data = rewardList[i].DialogData;
                break;
            }
        }
        if (data != null)
        {
            CommonTipsManager.getInstance().showTips(camera, data, btn.transform.position,Vector3.zero, true,"");
        }
    }
    private void CloseTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    private GameObject gameObject;
    private UILabel NumLabel;
    private GameObject rewards;
    private GameObject camera;

    private List<ItemNormalUI> rewardList;
}
