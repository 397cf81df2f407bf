/*
 * Builds and drives the main screen of the challenge ladder. The constructor instantiates the
 * prefab under the UI camera, finds each widget by name, and sends every button click through
 * OnBtnClick to the IHeroLegendSysCallback. The owner then fills the screen through the public
 * setters. Enemy entries live in a fixed-size array sized by enemyCount and are created lazily by
 * GenerateOrSetEnemyInfo, so most per-enemy setters do nothing for an index that is out of range
 * or not yet filled. A few single marker objects (current step, kill effect, selection highlight)
 * are shared and re-parented onto whichever enemy entry is addressed.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

///侠义挑战主界面
public class HeroLegendSysUI
{
    ///回调
    private IHeroLegendSysCallback m_callback;

    private GameObject m_root;

    ///按钮图片
    private GameObject Btn_Back;

    private GameObject BtnBox;

    ///奖励
    private GameObject RewardsParent;

    private TweenPosition TweenPosition_RewardsParent;

    private UIGrid Grid_RewardsParent;

    private UISprite Sprite_Receive;

    ///扫荡
    private GameObject Btn_MopUp;

    ///地图直接挑战
    private GameObject Btn_Challenge;

    ///进度
    private UISlider Slider_Degree;

    private UILabel Label_Degree;

    /// <summary>
    /// Pool of reward item views. SetRewardList grows it on demand and reuses it; entries are only
    /// added here and are cleared in Destroy.
    /// </summary>
    private List<ItemNormalUI> m_itemNormalUiList;

    private HeroLegendMyselfInfoUI m_myselfInfoUi;

    /// <summary>
    /// One slot per enemy, sized once in the constructor; slots stay null until
    /// GenerateOrSetEnemyInfo fills them.
    /// </summary>
    private HeroLegendEnemyInfoUI[] m_enemyInfoUiArray;

    private GameObject HeroLegendEnemyInfoParent;

    private HeroLegendBoxUI m_boxUi;

    /// <summary>
    /// Single step marker, moved onto the current enemy entry by SetEnemyCurStep.
    /// </summary>
    private GameObject EnemyCurStep;

    private GameObject Btn_BackToCurStep_Top;

    private GameObject Btn_BackToCurStep_Bottom;

    #region 当前敌人的状态
    private GameObject EnemyCurKilled;

    private Animation Animation_EnemyCurKilled;

    private GameObject EnemyCurSelect1;

    private GameObject EnemyCurSelect2;
    #endregion

    private UISprite Btn_MopUp_RedTips;

    #region public

    public HeroLegendSysUI(IHeroLegendSysCallback callback, int enemyCount)
    {
        m_callback = callback;

        // The screen root is instantiated as a child of the UI camera object, and every lookup
        // below searches under it.
        m_root = PubMethod.GetInstanceGObyPath("HeroLegendSys/HeroLegendSys", EldaRaCore.GetIntance().GetUICameraGO());

        Btn_Back = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Back");
        BtnBox = TGCommonFunc.GetGameObjectByName(m_root, "BtnBox");
        RewardsParent = TGCommonFunc.GetGameObjectByName(m_root, "RewardsParent");
        TweenPosition_RewardsParent = RewardsParent.GetComponent<TweenPosition>();
        Grid_RewardsParent = RewardsParent.GetComponent<UIGrid>();
        Sprite_Receive = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_Receive");

        Btn_MopUp = TGCommonFunc.GetGameObjectByName(m_root, "Btn_MopUp");
        // The red dot is looked up inside the mop-up button rather than across the whole screen.
        Btn_MopUp_RedTips = TGCommonFunc.GetComponentByName<UISprite>(Btn_MopUp, "Sprite_RedTips");
        Btn_Challenge = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Challenge");

        Slider_Degree = TGCommonFunc.GetComponentByName<UISlider>(m_root, "Slider_Degree");
        Label_Degree = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Degree");

        m_itemNormalUiList = new List<ItemNormalUI>();

        m_myselfInfoUi = new HeroLegendMyselfInfoUI(m_root, callback);

        // All slots start null; entries are created later by GenerateOrSetEnemyInfo, under
        // HeroLegendEnemyInfoParent.
        m_enemyInfoUiArray = new HeroLegendEnemyInfoUI[enemyCount];
        HeroLegendEnemyInfoParent = TGCommonFunc.GetGameObjectByName(m_root, "HeroLegendEnemyInfoParent");

        m_boxUi = new HeroLegendBoxUI(TGCommonFunc.GetGameObjectByName(m_root, "Sprite_Chest"));



        EnemyCurStep = TGCommonFunc.GetGameObjectByName(m_root, "EnemyCurStep");

        EnemyCurKilled = TGCommonFunc.GetGameObjectByName(m_root, "EnemyCurKilled");
        Animation_EnemyCurKilled = TGCommonFunc.GetComponentByName<Animation>(EnemyCurKilled, "Sprite_Killed");

        Btn_BackToCurStep_Top = TGCommonFunc.GetGameObjectByName(m_root, "Btn_BackToCurStep_Top");
        Btn_BackToCurStep_Bottom = TGCommonFunc.GetGameObjectByName(m_root, "Btn_BackToCurStep_Bottom");

        EnemyCurSelect1 = TGCommonFunc.GetGameObjectByName(m_root, "EnemyCurSelect1");
        EnemyCurSelect2 = TGCommonFunc.GetGameObjectByName(m_root, "EnemyCurSelect2");


        // Start with both return buttons and every marker hidden. Passing -1 takes the hide branch
        // of both setters, which only works because the array was allocated above.
        Btn_BackToCurStep_Top.SetActive(false);
        Btn_BackToCurStep_Bottom.SetActive(false);
        SetEnemyCurKilledShow(-1, false);
        SetSelectFx(-1);

        // All six buttons share one handler, which tells them apart by comparing the sender
        // object.
        TGCommonFunc.AddBtnMsg(Btn_Back, OnBtnClick);
        TGCommonFunc.AddBtnMsg(BtnBox, OnBtnClick);
        TGCommonFunc.AddBtnMsg(Btn_MopUp, OnBtnClick);
        TGCommonFunc.AddBtnMsg(Btn_Challenge, OnBtnClick);
        TGCommonFunc.AddBtnMsg(Btn_BackToCurStep_Top, OnBtnClick);
        TGCommonFunc.AddBtnMsg(Btn_BackToCurStep_Bottom, OnBtnClick);
    }

    public void Enable(bool enable)
    {
        if (m_root != null)
        {
            m_root.SetActive(enable);
        }
    }

    /// <summary>
    /// Child views are torn down before the root object and their fields are nulled, so this must
    /// be the last call; the setters dereference those fields without checking.
    /// </summary>
    public void Destroy()
    {
        if (m_myselfInfoUi!=null)
        {
            m_myselfInfoUi.Destroy();
            m_myselfInfoUi = null;
        }

        if (m_itemNormalUiList!=null)
        {
            for (int i=0;i< m_itemNormalUiList.Count;++i)
            {
                m_itemNormalUiList[i].Destory();
            }

            m_itemNormalUiList.Clear();
            m_itemNormalUiList = null;
        }

        if (m_enemyInfoUiArray != null)
        {
            for (int i = 0; i < m_enemyInfoUiArray.Length; ++i)
            {
                if (m_enemyInfoUiArray[i] != null)
                {
                    m_enemyInfoUiArray[i].Destroy();
                }
            }

            m_enemyInfoUiArray = null;
        }

        if (m_root != null)
        {
            GameObject.Destroy(m_root);
            m_root = null;
        }
    }

    public void ShowMopUpRedTips(bool show)
    {
        Btn_MopUp_RedTips.enabled = show;
    }

    public void ShowBoxRedTips(bool show)
    {
        m_boxUi.ShowRedTips(show);
    }
    #region 敌人状态相关
    ///设置选择特效  只能是-1或者index代表下标 -1代表隐藏
    public void SetSelectFx(int index)
    {
        // Valid only for 0 <= index < Length with a created entry; -1 or any other value falls to
        // the hide branch.
        if (m_enemyInfoUiArray.Length > index && index>=0 && m_enemyInfoUiArray[index] != null)
        {
            // Entries with a chest get the first (larger) highlight, others the second; only the
            // chosen one stays active.
            bool big = m_enemyInfoUiArray[index].HasChest;
            EnemyCurSelect1.SetActive(big);
            EnemyCurSelect2.SetActive(!big);
            GameObject go = big ? EnemyCurSelect1 : EnemyCurSelect2;
            // Passing false keeps the marker's local offset, so it sits at the same spot relative
            // to whichever entry it is attached to.
            go.transform.SetParent(m_enemyInfoUiArray[index].gameObject.transform, false);
        }
        else
        {
            EnemyCurSelect1.SetActive(false);
            EnemyCurSelect2.SetActive(false);
        }
    }

    ///设置返回当前进度按钮显示隐藏
    public void ShowBackToCurStepBtn(int direction)
    {
        // 1 shows the top button, -1 the bottom one, and any other value such as 0 hides both.
        Btn_BackToCurStep_Top.SetActive(direction == 1);
        Btn_BackToCurStep_Bottom.SetActive(direction == -1);
    }

    public void SetEnemyCurStep(int index)
    {
        if (m_enemyInfoUiArray.Length > index && index>=0 && m_enemyInfoUiArray[index] != null)
        {
            EnemyCurStep.transform.SetParent(m_enemyInfoUiArray[index].gameObject.transform, false);
        }
    }

    ///当前敌人击杀特效进入下一个敌人时候触发
    public void SetEnemyCurKilledShow(int index, bool show)
    {
        // The active state is applied before the index check, so show=true with a bad index
        // reveals the effect wherever it was last parented, without playing it.
        EnemyCurKilled.SetActive(show);

        if (show && m_enemyInfoUiArray.Length > index && index >= 0 && m_enemyInfoUiArray[index] != null)
        {
            EnemyCurKilled.transform.SetParent(m_enemyInfoUiArray[index].gameObject.transform, false);
            // Both the shared kill effect and the entry's own killed animation are started for the
            // same enemy.
            Animation_EnemyCurKilled.Play();
            m_enemyInfoUiArray[index].PlayKilledAnimation();
        }
    }

    public void SetEnemyBoxState(HeroLegendBoxUI.BoxState state, int index)
    {
        if (m_enemyInfoUiArray.Length > index && index >= 0 && m_enemyInfoUiArray[index] != null)
        {
            m_enemyInfoUiArray[index].SetBoxState(state);
        }
    }

    public void SetEnemyShowRedTips(bool show, int index)
    {
        if (m_enemyInfoUiArray.Length > index && index >= 0 && m_enemyInfoUiArray[index] != null)
        {
            m_enemyInfoUiArray[index].ShowRedTips(show);
        }
    }
    #endregion

    ///敌人头像位置
    public void SetEnemyInfoPos(Vector3 pos, int index)
    {
        if (m_enemyInfoUiArray.Length > index && index >= 0 && m_enemyInfoUiArray[index] != null)
        {
            m_enemyInfoUiArray[index].SetPos(pos);
        }
    }

    public void GenerateOrSetEnemyInfo(SGeneralStoryData storyData, int index)
    {
        // A null storyData or an out-of-range index is ignored.
        if (m_enemyInfoUiArray.Length > index && index >= 0 && storyData != null)
        {
            // This is the only place entries are created; an existing entry is reused and simply
            // refilled.
            if (m_enemyInfoUiArray[index] == null)
            {
                HeroLegendEnemyInfoUI enemyInfoUi = new HeroLegendEnemyInfoUI(HeroLegendEnemyInfoParent, m_callback);
                m_enemyInfoUiArray[index] = enemyInfoUi;
            }
            m_enemyInfoUiArray[index].SetData(storyData, index);
        }
    }

    public void SetEnemyInfoEnable(bool enable, int index)
    {
        if (m_enemyInfoUiArray.Length > index && index >= 0 && m_enemyInfoUiArray[index] != null)
        {
            m_enemyInfoUiArray[index].Enable(enable);
        }
    }

    ///设置自己头像位置
    public void SetMyselfInfoPos(Vector3 pos)
    {
        m_myselfInfoUi.SetPos(pos);
    }

    public void SetMyselfInfo(HeroLegendMyselfInfoData data)
    {
        m_myselfInfoUi.SetData(data);
    }

    ///设置成功奖励
    public void SetRewardList(List<PlayerReward> rewardsData, bool isDouble)
    {
        if (rewardsData != null)
        {
            int i = 0;
            for (; i < rewardsData.Count; ++i)
            {
                // The pool grows by one item only when it runs out. For example, with 2 pooled
                // items and 4 rewards, items 2 and 3 are created on the fly and items 0 and 1 are
                // reused.
                if (m_itemNormalUiList.Count == i)
                {
                    GameObject temp = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", RewardsParent);
                    ItemNormalUI itemNormalUi = new ItemNormalUI(temp);
                    m_itemNormalUiList.Add(itemNormalUi);

                    // Pressing a reward shows its tip and releasing hides it, so a tip is visible
                    // only while it is held.
                    TGCommonFunc.AddBtnMsg(temp, ShowTips, UIButtonMsg.Trigger.OnPress);
                    TGCommonFunc.AddBtnMsg(temp, HideTips, UIButtonMsg.Trigger.OnRelease);
                }

                m_itemNormalUiList[i].Show(PubMethod.GetItemNormalData(rewardsData[i]), string.Empty);
                m_itemNormalUiList[i].ShowDoubleTips(isDouble);
                m_itemNormalUiList[i].nameShow = false;
            }

            // Leftover pooled items are hidden, not destroyed. For example, with 5 pooled items
            // and 3 rewards, items 3 and 4 are hidden.
            for (; i < m_itemNormalUiList.Count; ++i)
            {
                m_itemNormalUiList[i].Hide();
            }

            // Asks the grid to lay out its children again, since the number of visible items may
            // have changed.
            Grid_RewardsParent.repositionNow = true;
        }



        // The slide-in tween restarts from its beginning even when rewardsData is null.
        TweenPosition_RewardsParent.ResetToBeginning();
        TweenPosition_RewardsParent.PlayForward();
    }

    public void SetReceive(bool receive)
    {
        Sprite_Receive.gameObject.SetActive(receive);
    }

    public void SetDegree(int curStep, int totalStep)
    {
        // Example: curStep 3 of totalStep 10 gives 0.3. A totalStep of 0 or less gives 0, and
        // curStep above totalStep is clamped to 1, while the label still shows the raw curStep.
        float value = totalStep > 0 ? ((float)curStep) / ((float)totalStep) : 0;
        Slider_Degree.value = Mathf.Clamp01(value);
        Label_Degree.text = curStep.ToString();
    }

    public void SetBoxState(HeroLegendBoxUI.BoxState state)
    {
        m_boxUi.SetData(state);
    }
    #endregion

    private void OnBtnClick(GameObject go)
    {
        // Dispatch by object identity. The two return buttons map to true for top and false for
        // bottom.
        if (go == Btn_Back)
        {
            m_callback.OnSysBack();
        }
        else if (go == BtnBox)
        {
            m_callback.OnShowAllBox();
        }
        else if (go == Btn_MopUp)
        {
            m_callback.OnMopUp();
        }
        else if (go == Btn_Challenge)
        {
            m_callback.OnChallenge();
        }
        else if (go == Btn_BackToCurStep_Top)
        {
            m_callback.OnBackToCurStep(true);
        }
        else if (go == Btn_BackToCurStep_Bottom)
        {
            m_callback.OnBackToCurStep(false);
        }
    }

    private void ShowTips(GameObject btn)
    {
        // Finds the pooled item whose BoxGO is the pressed object and shows that item's dialog
        // data anchored to it.
        for (int i = 0; i < m_itemNormalUiList.Count; ++i)
        {
            if (m_itemNormalUiList[i].BoxGO == btn)
            {
                CommonTipsManager.getInstance().showTips(m_root, m_itemNormalUiList[i].DialogData, m_itemNormalUiList[i].BoxGO);
            }
        }
    }

    private void HideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }
}
