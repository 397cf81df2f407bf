/*
 * Builds the team PvE battle HUD and the rows of the team screens, each class wrapping one scene
 * object whose child widgets it looks up by name once, in its constructor. TeamMatchPveSysUI holds
 * the boss health bar, the dungeon and revive countdowns, three item slots, three member boxes, a
 * stack of sliding notice labels and a warning box. It passes item and skip clicks to the callback
 * it is given. Its countdowns run as coroutines on the panel component, while each member box runs
 * its revive countdown on its own widget. The join, member and applicant row classes fill their
 * labels from a network data pack in Show, and react to clicks by sending a join command or by
 * opening a detail panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static GameClient;
using ProtoTable;
using UnityEngine;

/// <summary>
/// 组队Pve战斗UI
/// </summary>
public class TeamMatchPveSysUI
{
    /// <summary>
    /// Vertical spacing in local units between notice rows. Slot i tweens to y = -(i+1)*50, so slot
    /// 0 ends at -50 and slot 2 at -150. Each finished tween lifts the boxes still active by 50.
    /// </summary>
    const int PerMoveDelta = 50;
    private GameObject m_gameObject = null;
    private UIPanel m_panel = null;
    private UILabel m_remainTimeLabel = null;                               // 剩余时间
    private GameObject m_aliveBox = null;                                    // 复活倒计时
    private UILabel m_aliveRemainLabel = null;                              // 复活倒计时
    private BossHpUI m_bossHp = null;                                       // boss血条
    private List<ItemNormalUI> m_itemList = null;                           // 道具列表
    private List<TeamPvePersonBoxUI> m_teamList = null;                     // 队伍列表
    /// <summary>
    /// May be null; OnItemClick and OnSkipClick check it before calling.
    /// </summary>
    private ITeamMatchPveCallBack m_callBack = null;                        // 传递用道具的回调函数
    /// <summary>
    /// Kept so SetRemainTime can stop the running countdown before it starts a new one on the same
    /// label.
    /// </summary>
    private Coroutine m_remainTimeCoroutine = null;                         // 副本剩余倒计时协程
    private Coroutine m_aliveCoroutine = null;                              // 复活倒计时协程
    private List<LabelTweenPosBox> m_labelTweenList = null;                 // 信息提示
    private GameObject m_warnBox = null;                                    // 警告框
    private UILabel m_content = null;                                       // 警告框文本
    private GameObject m_skipGO = null;                                     // 是否跳过选中框

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="gameObject"> UI资源 </param>
    public TeamMatchPveSysUI(GameObject gameObject, ITeamMatchPveCallBack callBack)
    {
        m_gameObject = gameObject;
        m_callBack = callBack;

        // Both countdown coroutines are started on this panel component, so they end when its
        // object is destroyed or deactivated.
        m_panel = m_gameObject.GetComponent<UIPanel>();
        
        GameObject bossHpObj = TGCommonFunc.GetGameObjectByName(m_gameObject, "BossHP");
        m_remainTimeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_RemainTime");

        m_bossHp = new BossHpUI(bossHpObj);

        m_aliveBox = TGCommonFunc.GetGameObjectByName(m_gameObject, "Sprite_DeadBox");
        m_aliveRemainLabel = TGCommonFunc.GetComponentByName<UILabel>(m_aliveBox, "Label_AliveRemainTime");
        
        //道具列表
        //最多3个
        m_itemList = new List<ItemNormalUI>(); 
        // Slots are found as Button_Item0 to Button_Item2. Each gets a click handler that uses the
        // item, plus press and release handlers that show and hide its tips. Every handler maps
        // the sender back to its slot by comparing it with BoxGO.
        for (int i = 0; i < 3; ++i)
        {
            GameObject box = TGCommonFunc.GetGameObjectByName(m_gameObject, "Button_Item" + i);
            TGCommonFunc.AddBtnMsg(box, OnItemClick, UIButtonMsg.Trigger.OnClick);
            ItemNormalUI dataUI = new ItemNormalUI(box);
            TGCommonFunc.AddBtnMsg(box, ShowTips, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(box, HideTips, UIButtonMsg.Trigger.OnRelease);
            m_itemList.Add(dataUI);
        }

        //队伍列表
        // 最多3人
        m_teamList = new List<TeamPvePersonBoxUI>();
        // Member boxes are found as My_Team0 to My_Team2, and SetUpdateTeamInfo fills them in this
        // order.
        for (int i = 0; i < 3; ++i)
        {
            GameObject box = TGCommonFunc.GetGameObjectByName(m_gameObject, "My_Team" + i);
            TeamPvePersonBoxUI dataUI = new TeamPvePersonBoxUI(box);
            m_teamList.Add(dataUI);
        }
        
        //信息顶部提示 
        GameObject infoBox = TGCommonFunc.GetGameObjectByName(m_gameObject, "ShowLabelBox");
        m_labelTweenList = new List<LabelTweenPosBox>();
        // There is one notice label per child of ShowLabelBox, looked up as Label_Text0,
        // Label_Text1 and so on, so the children must be named by index. All of them start hidden,
        // and the list order is the top-to-bottom slot order that ShowWarningStr relies on.
        for (int i = 0; i < infoBox.transform.childCount; ++i)
        {
            GameObject warningBox = TGCommonFunc.GetGameObjectByName(infoBox, "Label_Text" + i);
            LabelTweenPosBox data = new LabelTweenPosBox(warningBox);
            data.Hide();
            m_labelTweenList.Add(data);
        }

        m_remainTimeCoroutine = null;
        m_aliveCoroutine = null;
        // m_aliveCoroutine was just set to null, so this only hides the revive box and stops
        // nothing.
        HideAliveBox();

        // 警告框
        m_warnBox = TGCommonFunc.GetGameObjectByName(m_gameObject, "WarnBox");
        m_content = TGCommonFunc.GetComponentByName<UILabel>(m_warnBox, "Label_Content");

        GameObject skipBtn = TGCommonFunc.GetGameObjectByName(m_warnBox, "Btn_Skip");
        TGCommonFunc.AddBtnMsg(skipBtn, OnSkipClick, UIButtonMsg.Trigger.OnClick);
        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_warnBox, "Sprite_CloseBtn");
        TGCommonFunc.AddBtnMsg(closeBtn, CloseWarningBox, UIButtonMsg.Trigger.OnClick);
        // SetSkipSelected toggles this check mark. The skip click itself only notifies the
        // callback, so the callback's owner sets the shown state.
        m_skipGO = TGCommonFunc.GetGameObjectByName(skipBtn, "Sprite_Check");
        m_warnBox.SetActive(false);
    }

    /// <summary>
    /// 是否跳过战斗回合选中反馈
    /// </summary>
    /// <param name="show"></param>
    public void SetSkipSelected(bool show)
    {
        m_skipGO.SetActive(show);
    }

    /// <summary>
    /// 警告框显示
    /// </summary>
    /// <param name="content"></param>
    public void ShowWarningBox(string content)
    {
        m_content.text = content;
        m_warnBox.SetActive(true);
    }

    /// <summary>
    /// 显示右上角提示
    /// </summary>
    /// <param name="content"></param>
    public void ShowWarningStr(string content)
    {
        //将下方的正在运动的字符串往上推
        for (int i = 0; i < m_labelTweenList.Count - 1; ++i)
        {
            // The first pass closes gaps. Wherever a slot is idle and the slot below it is active,
            // the lower text moves up with a fresh hold and the lower box hides. For example,
            // [idle, active, active] becomes [active, active, idle]: at i=0 slot 1's text goes to
            // slot 0, and at i=1 slot 2's text goes to the now idle slot 1.
            if (!m_labelTweenList[i].Active() && m_labelTweenList[i + 1].Active())
            {
                m_labelTweenList[i].SetNewContent(m_labelTweenList[i + 1].GetContent(), i + 1);
                m_labelTweenList[i + 1].Hide();
            }
        }

        //插入一个可以在第一位置插入一个新的值
        bool found = false;
        // The second pass starts the new text in the first idle slot. It tweens from local zero
        // down to that slot's row over four seconds, so with slot 1 free it goes to y = -100.
        for (int i = 0; i < m_labelTweenList.Count; ++i)
        {
            if (!m_labelTweenList[i].Active())
            {
                found = true;
                m_labelTweenList[i].Show(content, new Vector3(0, -(i + 1) * PerMoveDelta, 0), OnWarningMoveFinish);
                break;
            }
        }

        //如果没有找到一个就把最后一个移除，
        if (found == false)
        {
            //不刷新时间
            for (int i = 0; i < m_labelTweenList.Count - 1; ++i)
            {
                // When no slot is idle, each text moves up one slot, dropping slot 0's text, and
                // the new text takes the last slot. SetNewContent holds box i in place for 2 +
                // (i+1)*0.5 seconds, so slot 0 gets 2.5 s and the third slot 3.5 s.
                m_labelTweenList[i].SetNewContent(m_labelTweenList[i+1].GetContent(), i + 1);
            }
            m_labelTweenList[m_labelTweenList.Count - 1].SetNewContent(content, m_labelTweenList.Count);
        }
    }

    /// <summary>
    /// 右上角提示移动完成
    /// </summary>
    private void OnWarningMoveFinish()
    {
        // Runs after a notice tween completes, and by then that box has already hidden itself.
        // Every box still active has its target raised by PerMoveDelta, for example from -100 to
        // -50, so the stack closes upward.
        for (int i = 0; i < m_labelTweenList.Count; ++i)
        {
            if (m_labelTweenList[i].Active())
            {
                m_labelTweenList[i].SetNewPos(m_labelTweenList[i].GetTargetVector3() + new Vector3(0,PerMoveDelta, 0));
            }
        }
    }

    /// <summary>
    /// 显示道具Tips
    /// </summary>
    /// <param name="go"></param>
    public void ShowTips(GameObject go)
    {
        // Finds the pressed slot and opens the shared tips popup anchored to it, using that slot's
        // data and count. A press on a box that is not in the list opens nothing.
        for (int i = 0; i < m_itemList.Count; ++i)
        {
            if (m_itemList[i].BoxGO == go)
            {
                CommonTipsManager.getInstance().showTips(m_gameObject, m_itemList[i].DialogData,
                    go, m_itemList[i].DialogData.ItemCount);
            }
        }
    }

    /// <summary>
    /// 隐藏道具提示
    /// </summary>
    /// <param name="go"></param>
    public void HideTips(GameObject go)
    {
        // Closes the shared tips popup, whichever slot was released.
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// 设置boss头像和名字
    /// </summary>
    /// <param name="name"></param>
    /// <param name="useAtlas"></param>
    /// <param name="sprite"></param>
    public void SetBossBasicData(string name, UIAtlas useAtlas, string sprite)
    {
        m_bossHp.SetNameAndIcon(name, useAtlas, sprite);
    }

    /// <summary>
    /// 初始化boss的血条
    /// </summary>
    /// <param name="totalHp"></param>
    /// <param name="curHp"></param>
    /// <param name="level"></param>
    public void InitBossHpInfo(int totalHp, int curHp, int level)
    {
        m_bossHp.InitData(totalHp, curHp, level);
    }

    public void SetHeroHp(int curHP,int totalHP)
    {
        m_bossHp.SetHeroHp(curHP,totalHP);
    }

    /// <summary>
    /// 血量变化
    /// </summary>
    /// <param name="damage"></param>
    public void SetDamage(int damage)
    {
        m_bossHp.SetDamage(damage);
    }

    /// <summary>
    /// 设置队员信息
    /// </summary>
    /// <param name="teamDataList"></param>
    public void SetUpdateTeamInfo(List<TeamPvePersonBoxData> teamDataList)
    {
        // Box i shows member i and boxes past the list's end are hidden. An empty list hides all
        // three boxes, and members after the third are not shown.
        for (int i = 0; i < m_teamList.Count; ++i)
        {
            if (i < teamDataList.Count)
            {
                m_teamList[i].Show(teamDataList[i]);
            }
            else
            {
                m_teamList[i].Hide();
            }
        }
    }

    /// <summary>
    /// Boss血条增量变化
    /// </summary>
    /// <param name="time"></param>
    public void Update(double time)
    {
        // The boss bar's timed changes advance through this call, so the owner has to keep calling
        // it with the elapsed time.
        if (m_bossHp != null)
            m_bossHp.Update(time);
    }

    /// <summary>
    ///  组队pve剩余时间
    /// </summary>
    /// <param name="totalSeconds"></param>
    public void SetRemainTime(long totalSeconds)
    {
        // Replacing the running countdown keeps two coroutines from writing the same label.
        if (m_remainTimeCoroutine != null)
        {
            m_panel.StopCoroutine(m_remainTimeCoroutine);
        }
        m_remainTimeCoroutine = m_panel.StartCoroutine(SetActivityTimeDown(totalSeconds));
    }

    /// <summary>
    /// 设置副本倒计时
    /// </summary>
    private IEnumerator SetActivityTimeDown(long totalSeconds)
    {
        // Uses TimeSpan's default text, so 125 seconds shows as 00:02:05. The label is rewritten
        // each second from totalSeconds down to 1.
        m_remainTimeLabel.text = TimeSpan.FromSeconds(totalSeconds).ToString();
        //每秒减一次
        long i = totalSeconds;
        while (i > 0)
        {
            m_remainTimeLabel.text = TimeSpan.FromSeconds(i).ToString();
            yield return new WaitForSeconds(1.0f);
            i--;
        }
    }

    /// <summary>
    /// 设置复活倒计时
    /// </summary>
    /// <param name="totalSeconds"></param>
    public void SetAliveRemainTime(int totalSeconds)
    {
        // Shows the box first, then replaces any revive countdown already running.
        m_aliveBox.SetActive((true));
        if (m_aliveCoroutine != null)
        {
            m_panel.StopCoroutine(m_aliveCoroutine);
        }
        m_aliveCoroutine = m_panel.StartCoroutine(SetAliveTimeDown(totalSeconds));
    }

    /// <summary>
    /// 隐藏复活倒计时框
    /// </summary>
    public void HideAliveBox()
    {
        // Stops the revive countdown if one was started, then hides the box.
        if (m_aliveCoroutine != null)
        {
            m_panel.StopCoroutine(m_aliveCoroutine);
        }
        m_aliveBox.SetActive(false);
    }

    /// <summary>
    /// 复活时间倒计时
    /// </summary>
    /// <param name="totalSeconds"></param>
    /// <returns></returns>
    private IEnumerator SetAliveTimeDown(int totalSeconds)
    {
        // For a positive total, the loop at once replaces this TimeSpan text with per-second text:
        // a total of 5 shows the texts for 5, 4, 3, 2 and 1, one second apart. For zero or less
        // the loop does not run, and the TimeSpan text, such as 00:00:00, stays.
        m_aliveRemainLabel.text = TimeSpan.FromSeconds(totalSeconds).ToString();
        //每秒减一次
        long i = totalSeconds;
        while (i > 0)
        {
            m_aliveRemainLabel.text = i + "秒后复活";
            yield return new WaitForSeconds(1.0f);
            i--;
        }
    }

    /// <summary>
    /// 设置当前所拥有的道具列表
    /// </summary>
    /// <param name="itemDataList"></param>
    public void SetItemList(List<ItemNormalData> itemDataList)
    {
        // Every slot is hidden first, then slots 0 to n-1 are filled. The three slots therefore
        // mirror the first three items, any further items are ignored, and an empty list leaves
        // all slots hidden.
        for (int i = 0; i < m_itemList.Count; ++i)
        {
            m_itemList[i].Hide();
            if (i < itemDataList.Count)
            {
                m_itemList[i].Show(itemDataList[i], string.Empty);
            }
        }
    }

    /// <summary>
    /// 道具格子点击
    /// </summary>
    /// <param name="go"></param>
    private void OnItemClick(GameObject go)
    {
        // Maps the clicked box back to its slot, reports that slot's item id and count, and stops
        // at the first match.
        for (int i = 0; i < m_itemList.Count; ++i)
        {
            if (m_itemList[i].BoxGO == go)
            {
                if (m_callBack != null)
                    m_callBack.OnItemClick(m_itemList[i].DialogData.ItemId, m_itemList[i].DialogData.ItemCount);
                break;
            }
        }
    }

    /// <summary>
    /// 直接跳过战斗按钮
    /// </summary>
    /// <param name="go"></param>
    private void OnSkipClick(GameObject go)
    {
        if (m_callBack != null)
            m_callBack.OnSkipClick();
    }

    /// <summary>
    /// 关闭警告框
    /// </summary>
    /// <param name="go"></param>
    private void CloseWarningBox(GameObject go)
    {
        m_warnBox.SetActive(false);
    }

    /// <summary>
    /// Destroy释放
    /// </summary>
    public void Destroy()
    {
        // Destroying the HUD object also ends the countdowns running on its panel. The cleared
        // reference makes a second call do nothing.
        if (m_gameObject != null)
        {
            UnityEngine.Object.Destroy(m_gameObject);
            m_gameObject = null;
        }
    }
}


/// <summary>
/// 组队pve战斗队员数据
/// </summary>
public class TeamPvePersonBoxUI
{
    private GameObject m_boxGO = null;                      // 当前box的GO
    private UIWidget m_boxWidget = null;                    // 用于运行协程的widget
    private UITexture m_headTexture = null;                 // 队员的头像
    private UISprite m_headBg = null;                       // 队员的头像的背景
    private UILabel m_alvieRemainTime = null;               // 队员的复活倒计时
    private UILabel m_playerName = null;                    // 队员的名字
    private List<UISprite> m_itemIconList = null;           // 队员的道具icon背景表
    /// <summary>
    /// Set from the data in Show and read back through GetPlayerId.
    /// </summary>
    private long m_playerId = 0;                            // 玩家Id

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="boxGO"></param>
    public TeamPvePersonBoxUI(GameObject boxGO)
    {
        m_boxGO = boxGO;
        m_boxWidget = m_boxGO.GetComponent<UIWidget>();
        m_headTexture = TGCommonFunc.GetComponentByName<UITexture>(m_boxGO, "Sprite_HeadIcon");
        m_headBg = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, "Sprite_HeadBackground");
        m_alvieRemainTime = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_AliveRemainTime");
        m_playerName = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_UserName");

        m_itemIconList = new List<UISprite>();
        // Three icon sprites, Sprite_ItemIcon0 to Sprite_ItemIcon2. SetItemList shows one of them
        // for each item.
        for (int i = 0; i < 3; ++i)
        {
            UISprite itemBoxBg = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, "Sprite_ItemIcon" + i);
            m_itemIconList.Add(itemBoxBg);
        }
    }
    
    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="teamBoxData">队员界面信息</param>
    public void Show(TeamPvePersonBoxData teamBoxData)
    {
        m_boxGO.SetActive(true);
        // Stops any countdown left by earlier data, so a refresh does not leave an old countdown
        // running beside a new one.
        m_boxWidget.StopAllCoroutines();
        m_playerId = teamBoxData.PlayerId;
        m_playerName.text = teamBoxData.PlayerName;
        m_headTexture.mainTexture = null;
        m_headTexture.material = teamBoxData.Head;
        
        m_headBg.spriteName = teamBoxData.Alive ? "protagonist" : "protagonist_pve_1";
        // Alive members get the plain mask shader and one background sprite. Dead members get the
        // grayed shader variant and the other background.
        m_headTexture.material.shader = Shader.Find(teamBoxData.Alive ? "Unlit/Transparent ETC Mask" : "Unlit/Transparent ETC Mask Grayed");

        m_alvieRemainTime.text = string.Empty;
        SetItemList(teamBoxData.ItemList);
        // Only a value above zero starts a countdown. The default -1, or 0, leaves the label
        // empty.
        if (teamBoxData.RemainAliveTime > 0)
        {
            SetRemainTime(teamBoxData.RemainAliveTime);
        }
        else
        {
            m_alvieRemainTime.text = string.Empty;
        }
    }

    /// <summary>
    /// 获取玩家Id
    /// </summary>
    /// <returns></returns>
    public long GetPlayerId()
    {
        return m_playerId;
    }

    /// <summary>
    /// 设置复活倒计时
    /// </summary>
    /// <param name="remainTime"></param>
    public void SetRemainTime(int remainTime)
    {
        // Runs on this box's widget, so Hide and the next Show stop it through StopAllCoroutines.
        m_boxWidget.StartCoroutine(TimeDown(remainTime));
    }

    /// <summary>
    /// 复活倒计时
    /// </summary>
    /// <param name="totalTime"></param>
    /// <returns></returns>
    IEnumerator TimeDown(int totalTime)
    {
        // Counts down to zero inclusive. A total of 3 shows 3, 2, 1, 0, one second apart, and the
        // coroutine ends one second after 0 is written.
        int i = totalTime;
        while (i >= 0)
        {
            m_alvieRemainTime.text = i.ToString();
            yield return new WaitForSeconds(1.0f);
            i--;
        }
    }

    /// <summary>
    /// 设置队员的道具列表
    /// </summary>
    /// <param name="itemList"></param>
    public void SetItemList(List<ItemNormalData> itemList)
    {
        // Icons past the member's item count are hidden. Each shown icon takes its atlas and
        // sprite name from the item data, and an empty list hides all three.
        for (int i = 0; i < m_itemIconList.Count; ++i)
        {
            if (i < itemList.Count)
            {
                m_itemIconList[i].gameObject.SetActive(true);
                m_itemIconList[i].atlas = itemList[i].UseAtlas;
                m_itemIconList[i].spriteName = itemList[i].ItemIcon;
            }
            else
            {
                m_itemIconList[i].gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// 隐藏自己
    /// </summary>
    public void Hide()
    {
        // Stops the revive countdown before hiding the box.
        m_boxWidget.StopAllCoroutines();
        m_boxGO.SetActive(false);
    }
}

/// <summary>
/// 队员信息
/// </summary>
public class TeamPvePersonBoxData
{
    public long PlayerId;                           // 玩家Id
    public Material Head;                           // 玩家的头像
    public string PlayerName;                       // 玩家的名字
    /// <summary>
    /// Starts as an empty list, so SetItemList can read Count for a member with no items.
    /// </summary>
    public List<ItemNormalData> ItemList = new List<ItemNormalData>();
    /// <summary>
    /// -1 means no revive countdown, because only values above zero start one.
    /// </summary>
    public int RemainAliveTime = -1;                // 玩家剩余的复活时间
    public bool Alive;                              // 玩家是否存活
}

/// <summary>
/// 带Tween的positionBox，可以播放移动、改变值
/// </summary>
public class LabelTweenPosBox
{
    private GameObject m_boxGO = null;              // 当前box的GO
    private UILabel m_label = null;                 // 提示Label
    private TweenPosition m_tweenPos = null;        // 坐标差值
    private Action m_tweenFinishCall = null;        // 移动完毕时的回调函数
    /// <summary>
    /// The box's current destination. SetNewContent pins the box here, and OnWarningMoveFinish
    /// raises it through SetNewPos.
    /// </summary>
    private Vector3 m_targetPos = Vector3.zero;     // 目标地点
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="boxGO"></param>
    public LabelTweenPosBox(GameObject boxGO)
    {
        m_boxGO = boxGO;
        m_label = m_boxGO.GetComponent<UILabel>();
        m_tweenPos = m_boxGO.GetComponent<TweenPosition>();
        // Registered once. Each tween completion hides the box and then runs whatever finish
        // callback Show last stored.
        m_tweenPos.SetOnFinished(OnFinish);
    }
    
    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="content">显示的内容</param>
    /// <param name="pos">目标坐标</param>
    /// <param name="TweenFinish">移动完成后的回调函数</param>
    public void Show(string content, Vector3 pos, Action TweenFinish)
    {
        // Stores the callback that OnFinish will run, then restarts the tween so it moves from
        // local zero toward pos over four seconds.
        m_tweenFinishCall = TweenFinish;
        m_targetPos = pos;
        m_boxGO.SetActive(true);
        m_label.text = content;

        m_tweenPos.enabled = true;
        m_tweenPos.ResetToBeginning();
        m_tweenPos.from = Vector3.zero;
        m_tweenPos.to = pos;
        m_tweenPos.duration = 4f;
    }

    /// <summary>
    /// 设置新的坐标位置
    /// </summary>
    /// <param name="pos"></param>
    public void SetNewPos(Vector3 pos)
    {
        // Retargets the tween. A box already at or below the new y snaps there at once: a box at
        // -80 given -50 jumps to -50. A box above the new y, such as one at -30, keeps its
        // position and only its target changes.
        m_tweenPos.to = pos;
        if (m_boxGO.transform.localPosition.y <= pos.y)
        {
            m_boxGO.transform.localPosition = pos;
        }
        m_targetPos = pos;
    }

    /// <summary>
    /// 当前移动的终点
    /// </summary>
    /// <returns></returns>
    public Vector3 GetTargetVector3()
    {
        return m_targetPos;
    }

    /// <summary>
    /// 设置新的值
    /// </summary>
    /// <param name="content"></param>
    public void SetNewContent(string content,int index)
    {
        // Shows the text at the current target without any movement. Because from and to both
        // equal the target, the tween acts only as a timer of 2 + index*0.5 seconds (3 s for index
        // 2), after which OnFinish hides the box. The finish callback stored by Show is left
        // unchanged.
        m_boxGO.SetActive(true);
        m_tweenPos.enabled = false;
        m_tweenPos.enabled = true;
        m_tweenPos.ResetToBeginning();
        m_tweenPos.from = m_targetPos;
        m_tweenPos.to = m_targetPos;
        m_boxGO.transform.localPosition = m_targetPos;
        
        m_tweenPos.duration = 2f + index * 0.5f;
        m_tweenPos.PlayForward();
        m_label.text = content;
    }

    /// <summary>
    /// 获取当前显示的内容
    /// </summary>
    /// <returns></returns>
    public string GetContent()
    {
        return m_label.text;
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        // Places the box at the tween's end point and stops the tween. No finish callback is run
        // here.
        m_boxGO.transform.localPosition = m_tweenPos.to;
        m_tweenPos.enabled = false;
        m_boxGO.SetActive(false);
    }

    /// <summary>
    /// 当前自身是否active
    /// </summary>
    /// <returns></returns>
    public bool Active()
    {
        // Uses activeSelf, so a box counts as active even while a parent object is hidden.
        return m_boxGO.activeSelf;
    }

    /// <summary>
    /// 播放完成时的回调函数
    /// </summary>
    private void OnFinish()
    {
        // Hides the box before notifying, so the callback sees it as idle and does not raise it.
        m_boxGO.SetActive(false);
        if (m_tweenFinishCall != null)
            m_tweenFinishCall();
    }
}

/// <summary>
/// 加入队伍的UI
/// </summary>
public class JoinTeamItemUI
{
    private GameObject gameObject; 
    private UITexture IconTexture;
    private UILabel NameLabel;
    private UILabel Levellabel;
    private UISpriteLabel VipLavelLabel;
    private UILabel TeamCountLabel; 
    private UILabel Goallabel; 
    private GameObject Btn_JoinTeam;

    
    // 存储信息
    KTeamInfo_Pack data;
    /// <summary>
    /// Keeps the team pack and wires the join button. The row stays hidden until Show.
    /// </summary>
    public JoinTeamItemUI(GameObject go,KTeamInfo_Pack data)
    {
        this.data = data;
        gameObject = go;
        IconTexture = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "icon");
        NameLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "nameLabel");
        Levellabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "levelLabel");
        VipLavelLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "vipLabel");
        TeamCountLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "memberLabel");
        Goallabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "goalLabel");
        Btn_JoinTeam = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Entry");
        TGCommonFunc.AddBtnMsg(Btn_JoinTeam, JoinItemBtnClick, UIButtonMsg.Trigger.OnClick);

        gameObject.SetActive(false);
    }
    public void Show()
    {
        gameObject.SetActive(true);
        IconTexture.mainTexture = null;
        IconTexture.material = PubMethod.GetPlayerIconMaterialById(data.leader_head_icon_);
        NameLabel.text = data.leaderName_;
        Levellabel.text = data.leader_lev_.ToString();
        VipLavelLabel.text = data.leader_vip_.ToString();
        // The member count is shown against a fixed three, for example 2/3.
        TeamCountLabel.text = data.partner_count_.ToString() + "/3";

        TeamDataMap dataMap = TGLocalDataManager.getInstance().GetDataMap<TeamDataMap>();
        if (dataMap!=null)
        {
            int sceneId=0;
            // Any scene id whose integer division by 10 gives 2001, that is 20010 to 20019, looks
            // up its goal name under 20010; other ids are looked up as given. With no entry for
            // the id the goal reads 无, and with no table at all the goal label is left as it was.
            if (data.scene_id_ / 10 == 2001)
            {
                sceneId = 20010;
            }
            else
            {
                sceneId = data.scene_id_;
            }
            TeamData dataByScenesID = dataMap.GetDataByScenesID(sceneId);
            if (dataByScenesID != null)
            {
                Goallabel.text = dataByScenesID.scenesName;
            }
            else
            {
                Goallabel.text = "无";
            }
        }
    }


    void JoinItemBtnClick(GameObject senderObj)
    {
        // The sender check ignores clicks from any object other than this row's join button. On a
        // match, the request is sent as a team_join command carrying the team id.
        if (this.Btn_JoinTeam == senderObj)
        {
            Debug.Log("申请加入" + data.leaderName_ + "的队伍");
            EldaRaCore.HandleGMCmd("team_join " + data.id_);
        }
    }

    public void OnDestroy()
    {
            // Only drops the references. The scene object itself is not destroyed here.
            gameObject=null;
         IconTexture=null;
        NameLabel=null;
         Levellabel=null;
         VipLavelLabel=null;
         TeamCountLabel=null;
         Goallabel=null;
         Btn_JoinTeam=null;
        data=null;
    }
}

/// <summary>
/// 玩家队伍的UI
/// </summary>
public class MyTeamItemUI
{
    public GameObject gameObject;
    UITexture IconTexture;
    UILabel NameLabel;
    UILabel Levellabel;
    UISpriteLabel VipLabel;
    UISprite captainSprite;
    UISpriteLabel FightLabel;
    UISprite type1Sprite;
    UISprite type2Sprite;

    /// <summary>
    /// Replaced by a new PlayerManagerPanel each time a click brings the counter to an even value.
    /// </summary>
    public PlayerManagerPanel plyMsg;

    //存储数据
    KTeamPartner_Pack data;
    /// <summary>
    /// Click parity counter. It starts at 1, so the first click makes it 2 (even) and opens the
    /// detail panel, and the second makes it 3 and restores the normal look.
    /// </summary>
    int num=1;
    
    public MyTeamItemUI(GameObject go, KTeamPartner_Pack data)
    {
        gameObject=go;
        this.data=data;
        IconTexture = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "icon");
        NameLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "nameLabel");
        Levellabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "levelLabel");
        VipLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "vipLabel");
        captainSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "captain");
        type1Sprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject,"type1");
        type2Sprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "type2");
        FightLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "FightLabel");

        // The whole row acts as the button, and buttonClick checks the sender.
        TGCommonFunc.AddBtnMsg(gameObject, buttonClick);


        gameObject.SetActive(false);
    }
    public void Show()
    {
        gameObject.SetActive(true);
        IconTexture.mainTexture = null;
        IconTexture.material = PubMethod.GetPlayerIconMaterialById(data.head_icon_);
        NameLabel.text = data.playerName_;
        Levellabel.text = data.lev_.ToString();
        // The captain icon shows for any nonzero leader flag.
        if (data.leader_flag_ == 0)//非队长
        {
            captainSprite.gameObject.SetActive(false);
        }
        else//队长
        {
            captainSprite.gameObject.SetActive(true);
        }
        VipLabel.text = data.vip_.ToString();
        FightLabel.text = data.fight_ability_.ToString();
    }


    public void ChangeItemType()
    {
        // Even counts show type2 and open a new detail panel for this member under the UI camera
        // root, passing this row to it. Odd counts show type1 and leave any open panel alone. The
        // sprite swap is skipped when either sprite is missing.
        num += 1;
        if (num % 2 == 0)
        {
            if (type1Sprite != null && type2Sprite != null)
            {
                type1Sprite.gameObject.SetActive(false);
                type2Sprite.gameObject.SetActive(true);
            }

            GameObject UIRoot = EldaRaCore.GetIntance().GetUICameraGO();
            GameObject parent = PubMethod.GetInstanceGObyPath("TeamSys/PlayerManagerPanel", UIRoot);
            plyMsg = new PlayerManagerPanel(parent, data);
            plyMsg.Show(this);
        }
        else
        {
            if (type1Sprite != null && type2Sprite != null)
            {
                type1Sprite.gameObject.SetActive(true);
                type2Sprite.gameObject.SetActive(false);
            }
        }
    }

    void buttonClick(GameObject btn)
    {
        if (this.gameObject == btn)
        {
            //点击到自己，不处理
            if (data.p_id_ == ClientImport.getPlayerDBId(game_client_.local_client_id_))
            {
                return;
            }
            if (TeamSysMgr.GetInstance().MyTeamUI.gameObject != null)
            {
                ChangeItemType();
            }
            
        }

    }

}


/// <summary>
/// 玩家申请UI
/// </summary>
public class ApplicateItemUI
{
     GameObject gameObject;
     UISprite backGround;

     UITexture IconTexture;
     UILabel NameLabel;
     UILabel Levellabel;
     UISpriteLabel VipLavelLabel;
     UISpriteLabel FightLabel;
     UILabel Corporation;
     UISprite FriendSprite;
    KTeamPartner_Pack data;
    
    /// <summary>
    /// Keeps the applicant pack and makes the whole row a button. The row stays hidden until Show.
    /// </summary>
    public ApplicateItemUI(GameObject go, KTeamPartner_Pack data)
    {
        this.gameObject = go;
        this.data = data;
        IconTexture = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "icon");
        backGround = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "bg");
        NameLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "nameLabel");
        Levellabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "levelLabel");
        VipLavelLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "vipLabel");
        FightLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "FightLabel");
        Corporation = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "LegionnameLabel");
        FriendSprite=TGCommonFunc.GetComponentByName<UISprite>(gameObject, "friend");

        TGCommonFunc.AddBtnMsg(gameObject, buttonClick);
        gameObject.SetActive(false);
    }
    public void Show()
    {
        gameObject.SetActive(true);
        IconTexture.mainTexture = null;
        IconTexture.material = PubMethod.GetPlayerIconMaterialById(data.head_icon_);
        NameLabel.text = data.playerName_;
        Levellabel.text = data.lev_.ToString();
        VipLavelLabel.text = data.vip_.ToString();
        FightLabel.text = data.fight_ability_.ToString();
        Corporation.text = data.familyName_;

        // Applicants are matched against the friend list by name. The marker shows once any friend
        // has the same name, and it is hidden for a null or empty list or when no name matches.
        List<GameClient.SPlayerFriendInfo> friendsData = game_client_.friend_sys_.friends_;
        if (friendsData == null || friendsData.Count <= 0)
        {
            FriendSprite.gameObject.SetActive(false);
        }
        else
        {
            for (int i = 0; i < friendsData.Count; ++i)
            {
                if (friendsData[i].name_ == data.playerName_)
                {
                    FriendSprite.gameObject.SetActive(true);
                    break;
                }
                else
                {
                    FriendSprite.gameObject.SetActive(false);
                }

            }
        }
    
    }
    private void buttonClick(GameObject senderObj)
    {
        if (senderObj == this.gameObject)//点击到
        {
            // Only the team leader can act; for anyone else a click does nothing. The leader gets
            // an ApplicatePanel for this applicant, placed at the row's world position, and the
            // row switches to its selected background.
            if (TeamSysMgr.GetInstance().IsLeader() == false)
            {
                return;
            }
            else
            {
                GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
                GameObject panel = PubMethod.GetInstanceGObyPath("TeamSys/ApplicatePanel", parent);
                ApplicatePanel apply = new ApplicatePanel(panel, data.p_id_);
                apply.Show(this.gameObject.transform.position, this);

                ChangeItemType(true);
            }
        }
    }



    /// <summary>
    /// Swaps the background between the selected and normal sprites, and passing false restores the
    /// normal one.
    /// </summary>
    public void ChangeItemType(bool isSelected)
    {
        if (isSelected)
        {
            backGround.spriteName = "duiwu_setting_2";
        }
        else
        {
            backGround.spriteName = "duiwu_setting_1";
        }
    }

}
