/*
 * Runs a dice board game in which a player model and a chasing NPC model step along scene tiles
 * named TP_1 to TP_N, driven by server replies. Entering loads the scene asynchronously, counts
 * the tiles, asks the server for state and builds both models. HandleMessage then turns each roll
 * reply into either a dice throw or a resync of UI and positions. A throw runs ThrowDice and then
 * move, which advances one tile per second and checks for the last tile or a catch; a finished
 * player move pays the tile through StopReward and then hands the turn to NpcMove.
 */
using System;
using System.Collections.Generic;
using Network;
using Protocol;
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
using System.Collections;

public class TravelInChinaSys : SubSysBase, IEventHandler, IDialogCallBack
{
    #region 逻辑
    /// <summary>
    /// Scene requested by loadScene; OnLevelLoaded does all scene lookups once it has finished
    /// loading.
    /// </summary>
    private const string Scene_Name = "Scene_DaFuWeng";

    /// <summary>
    /// Resource path of the player model; CreatPlayer also passes this string as the animation clip
    /// name for both models.
    /// </summary>
    private const string PLAYERPATH = "TravelInChina_Player";

    private const string NPCPATH = "TravelInChina_Npc";

    /// <summary>
    /// Set in EnterSys by an as-cast, so it is null when the incoming parameter is another
    /// ChangeSysPara type.
    /// </summary>
    PracticedChangeSysPara changeSysPara;

    // 显示主体界面
    private UITravelInChinaPanel scenePanel;

    // 显示通关界面
    private UIResultWinPanel m_winPanel;

    // 显示失败界面
    private UIResultFailPanel m_failPanel;

    // 显示单个对话界面
    private UITextDialogPanel m_textDialogPanel;

    // Npc对话框
    private UINpcDialog m_npcDialog;

    // 失败人物动画特效
    private UIFailDialog m_failDialogPanel;
    
    // 是否有新手引导
    public bool isShowDialog = false;

    // 新手对话
    private DialogUIMgr m_dialogPanel;
    /// <summary>
    /// Created together with m_dialogPanel in OnLevelLoaded and released together with it in
    /// OnDialogFinish and Destory.
    /// </summary>
    private DialogMgr m_dialogMgr;
    #endregion

    /// <summary>
    /// Player model; CreatPlayer only instantiates it while this is null, so an existing model
    /// keeps its transform when positions are resynced from the server.
    /// </summary>
    public GameObject zhouYu;

    /// <summary>
    /// NPC model, handled the same way as zhouYu; NpcMove and ShowNpcDialog request it again when
    /// it is missing.
    /// </summary>
    public GameObject npcObj;

    /// <summary>
    /// Dice model, instantiated lazily by ThrowDice and destroyed at the end of every throw.
    /// </summary>
    GameObject dice;

    // 是否显示主界面
    private bool isShowUI = true;

    private float moveTime = 2f;

    // 玩家位置
    private int currentPoint = 1;

    // npc起始位置
    private int npcPoint = 1;

    // 包裹是否满了: -1表示默认状态
    public int packIsFill = -1;

    // 是否第一次进入
    static bool m_isFrist = false;

    // 所有的点的位置
    private List<Transform> posList = new List<Transform>();

    // 格子点数
    public int dataListCount = 0;

    // npc的运行状态: 是否开始运行
    private bool m_isNpcRun = false;

    // 其中一回合结束以后,是否有npc暂停的状态
    private int m_npcStopNum = 1;

    // npc暂停状态: 是否真的暂停
    private bool m_isLive = false;

    // 推送过来的数据集合
    public GameClient.CTravelChinaData m_travelData = new GameClient.CTravelChinaData();

    // 每个格子的表示
    private List<GameClient.CTravelChinaItems> allgridsDatas = new List<GameClient.CTravelChinaItems>();

    // 所有点的偏移
    private Vector3 offset = new Vector3(0, 690, 608);

    // 玩家的摄像机
    public GameObject m_cam;

    // 显示气泡点
    public GameObject m_bubblePoint;

    // npc是否可以移动
    private bool m_npcIsMove = false;

    /// <summary>
    /// Assigned in the constructor and returned by GetInstance, so it refers to whichever instance
    /// was constructed last.
    /// </summary>
    private static TravelInChinaSys m_instance;

    /// <summary>
    /// Set when the player reaches the last tile; while set, move skips the ordinary tile reward
    /// and the NPC turn. Reset clears it.
    /// </summary>
    private bool m_isWin = false;

    /// <summary>
    /// While set, move stops stepping at the top of its next iteration. It is set at the board end,
    /// on a win and on a catch, and cleared after each move and in Reset.
    /// </summary>
    private bool m_isEnd = false;

    /// <summary>
    /// First interval point of config row 0, read once in GetInstance and sent as the second
    /// argument of every rollTravelChinaDice command; stays 0 when that row has no interval points.
    /// </summary>
    private static int m_npcBeginNum = 0;

    // 游戏是否可以移动
    [HideInInspector]
    public bool isMove = false;

    #region 玩家起始位置和结束位置特效
    /// <summary>
    /// Teleport effects on TP_1 and on the last tile; OnLevelLoaded hides both and Reset plays them
    /// in turn while the player returns to the start.
    /// </summary>
    GameObject m_startEffect;

    GameObject m_endEffect;

    /// <summary>
    /// Halo under each model, hidden while it walks and shown on the last step of a move.
    /// </summary>
    GameObject m_haloEffect;

    GameObject m_npcHaloEffect;
    #endregion

    /// <summary>
    /// Whose turn is shown: UpdateSys follows this role with the camera, and it flips to RS_NPC
    /// when the NPC rolls and back to RS_PLAYER when the NPC's move ends.
    /// </summary>
    private RoleType m_roleType = RoleType.RS_PLAYER;

    /// <summary>
    /// Registers for server replies, alert windows and system messages, and publishes this instance
    /// for GetInstance.
    /// </summary>
    public TravelInChinaSys()
        : base(ESubSys.TravelChina)
    {
        m_instance = this;
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.CommonAlertWinEvent, EventMainType.SystemMessageEvent);
    }

    /// <summary>
    /// Matched by opreatesysyMessage: Exit must equal the whole message, Move only has to appear
    /// somewhere in it.
    /// </summary>
    public static string EXIT_SYSTEM = "Exit";

    public static string MOVE_PLAYER = "Move";

    /// <summary>
    /// Dispatches server replies by command name and passes system messages to opreatesysyMessage;
    /// every path returns false.
    /// </summary>
    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = evt.Para as FromServerData;

            // Roll reply: parameter 0 is a status code and parameter 1 the travel data. With no
            // parameters the status stays 999999 and reaches the default case, which does nothing.
            if (serverData.m_cmd == "handleRollTravelChinaDice")
            {
                int status = 999999;

                if (serverData.m_paraList.Count > 0)
                {
                    status = (int)serverData.m_paraList[0];
                    // Every roll status is kept here for GetPackStatus; Destory puts it back to
                    // -1.
                    packIsFill = status;
                }

                // Replaces the data only while some data is already held; the as-cast yields null
                // if parameter 1 is of another type, and the uses below test for null.
                if (m_travelData != null && serverData.m_paraList.Count > 1)
                    m_travelData = serverData.m_paraList[1] as GameClient.CTravelChinaData;

                switch (status)
                {
                    // Status -1 only refreshes the dice purchase counters; nothing moves.
                    case -1:
                        if (scenePanel == null)
                            return false;

                        if (m_travelData != null)
                            scenePanel.SetBuyDiceTimesData(m_travelData);

                        break;

                    // Status 11 resets the round: the confirm callback re-reads parameter 1 from
                    // this same reply and then does exactly what status 0 does.
                    case 11:
                        if (scenePanel == null)
                            return false;

                        PublicDialogSys.GetInstance().ShowTextDialog("主公，长坂坡之战需要重置，会回到起点重新开始哦！", (DialogEventType type, System.Object para) =>
                        {
                            if (serverData.m_paraList.Count > 1)
                                m_travelData = serverData.m_paraList[1] as GameClient.CTravelChinaData;

                            if (m_travelData != null)
                                scenePanel.SetBuyDiceTimesData(m_travelData);

                            // A nonzero current_dice_ is a roll to animate; zero means the board
                            // is only brought back in line with the server data.
                            if (m_travelData != null && m_travelData.current_dice_ != 0)
                            {
                                EldaRaCore.GetIntance().StartCoroutine(ThrowDice(RoleType.RS_PLAYER, zhouYu, m_travelData.current_dice_));
                            }
                            else
                            {
                                if (m_travelData != null)
                                {
                                    allgridsDatas = GameClient.getTravelChinaItems(m_travelData.current_round_);
                                }

                                m_roleType = RoleType.RS_PLAYER;
                                scenePanel.SetSpriteColor(true);

                                // The NPC joins once the player has reached the first interval
                                // point of config row 0; with 5 there, a player on tile 5 or later
                                // sets m_isNpcRun.
                                MillionaireData mdata = TGLocalDataManager.getInstance().GetDataMap<MillionaireDataMap>().getData(0);
                                if (mdata != null && mdata.intervalPoints.Count > 0)
                                {
                                    if (currentPoint >= mdata.intervalPoints[0])
                                    {
                                        m_isNpcRun = true;
                                    }
                                }
                                isMove = false;

                                if (m_textDialogPanel == null)
                                    m_textDialogPanel = new UITextDialogPanel();

                                m_textDialogPanel.Hide();

                                if (scenePanel != null && m_bubblePoint != null)
                                {
                                    if (m_travelData != null)
                                        scenePanel.rewardBubblePanels.FlashIconData(m_travelData, allgridsDatas);
                                }

                                if (m_travelData != null)
                                {
                                    scenePanel.SetTravelUIData(m_travelData);

                                    currentPoint = m_travelData.current_index_;
                                    npcPoint = m_travelData.current_index_npc_;
                                }

                                // A server index of 0 is drawn on tile 1. These calls only build
                                // missing models, so existing models are not moved to the new
                                // indices.
                                CreatPlayer(RoleType.RS_PLAYER, currentPoint == 0 ? 1 : currentPoint);
                                CreatPlayer(RoleType.RS_NPC, npcPoint == 0 ? 1 : npcPoint);
                            }
                        }, TextDialogType.TwoBtn, 100, false, false, false, false, "确定");

                        break;

                    // Status 0 is the normal reply to the player's roll; the data is taken before
                    // the panel check so it is kept even when no panel is open.
                    case 0:
                        if (m_travelData != null && serverData.m_paraList.Count > 1)
                            m_travelData = serverData.m_paraList[1] as GameClient.CTravelChinaData;

                        if (scenePanel == null)
                            return false;

                        if (m_travelData != null)
                            scenePanel.SetBuyDiceTimesData(m_travelData);

                        if (m_travelData != null && m_travelData.current_dice_ != 0)
                        {
                            m_roleType = RoleType.RS_PLAYER;
                            // The coroutine runs on the core object, and ThrowDice starts move
                            // itself when the dice animation ends.
                            EldaRaCore.GetIntance().StartCoroutine(ThrowDice(RoleType.RS_PLAYER, zhouYu, m_travelData.current_dice_));
                        }
                        else
                        {
                            if (m_travelData != null)
                            {
                                allgridsDatas = GameClient.getTravelChinaItems(m_travelData.current_round_);
                            }

                            m_roleType = RoleType.RS_PLAYER;
                            scenePanel.SetSpriteColor(true);

                            MillionaireData mdata = TGLocalDataManager.getInstance().GetDataMap<MillionaireDataMap>().getData(0);
                            if (mdata != null && mdata.intervalPoints.Count > 0)
                            {
                                if (currentPoint >= mdata.intervalPoints[0])
                                {
                                    m_isNpcRun = true;
                                }
                            }
                            isMove = false;

                            if (m_textDialogPanel == null)
                                m_textDialogPanel = new UITextDialogPanel();

                            m_textDialogPanel.Hide();

                            if (scenePanel != null && m_bubblePoint != null)
                            {
                                if (m_travelData != null)
                                    scenePanel.rewardBubblePanels.FlashIconData(m_travelData, allgridsDatas);
                            }

                            if (m_travelData != null)
                            {
                                scenePanel.SetTravelUIData(m_travelData);

                                currentPoint = m_travelData.current_index_;
                                npcPoint = m_travelData.current_index_npc_;
                            }

                            CreatPlayer(RoleType.RS_PLAYER, currentPoint == 0 ? 1 : currentPoint);
                            CreatPlayer(RoleType.RS_NPC, npcPoint == 0 ? 1 : npcPoint);
                        }

                        break;

                    // Status 12 gives the turn to the NPC: the same resync as status 0, but with
                    // the camera on the NPC, followed by NpcMove rolling for it.
                    case 12:
                        if (m_travelData != null && serverData.m_paraList.Count > 1)
                            m_travelData = serverData.m_paraList[1] as GameClient.CTravelChinaData;

                        if (scenePanel == null)
                            return false;

                        if (m_travelData != null)
                        {
                            scenePanel.SetBuyDiceTimesData(m_travelData);
                            allgridsDatas = GameClient.getTravelChinaItems(m_travelData.current_round_);
                        }

                        m_roleType = RoleType.RS_NPC;
                        scenePanel.SetSpriteColor(true);

                        MillionaireData _mdata = TGLocalDataManager.getInstance().GetDataMap<MillionaireDataMap>().getData(0);
                        if (_mdata != null && _mdata.intervalPoints.Count > 0)
                        {
                            if (currentPoint >= _mdata.intervalPoints[0])
                            {
                                m_isNpcRun = true;
                            }
                        }
                        isMove = false;

                        if (m_textDialogPanel == null)
                            m_textDialogPanel = new UITextDialogPanel();

                        m_textDialogPanel.Hide();

                        if (scenePanel != null && m_bubblePoint != null)
                        {
                            if (m_travelData != null)
                                scenePanel.rewardBubblePanels.FlashIconData(m_travelData, allgridsDatas);
                        }

                        if (m_travelData != null)
                        {
                            scenePanel.SetTravelUIData(m_travelData);

                            currentPoint = m_travelData.current_index_;
                            npcPoint = m_travelData.current_index_npc_;
                        }

                        CreatPlayer(RoleType.RS_PLAYER, currentPoint == 0 ? 1 : currentPoint);
                        CreatPlayer(RoleType.RS_NPC, npcPoint == 0 ? 1 : npcPoint);

                        NpcMove();
                        break;

                    // Statuses 1, 8, 9 and 10 only show a message, and only while the panel
                    // exists; 8 and 9 also clear isMove.
                    case 1:
                        if (scenePanel == null)
                            return false;

                        PublicDialogSys.GetInstance().ShowFlashDialog("等级不足");

                        break;

                    case 8:
                        if (scenePanel == null)
                            return false;

                        isMove = false;

                        PublicDialogSys.GetInstance().ShowFlashDialog("玩家已经死亡");
                        break;

                    case 9:
                        if (scenePanel == null)
                            return false;

                        isMove = false;

                        PublicDialogSys.GetInstance().ShowFlashDialog("游历次数不足");
                        break;

                    case 10:
                        if (scenePanel == null)
                            return false;

                        PublicDialogSys.GetInstance().ShowFlashDialog("还有通关奖励未领取，不能继续掷骰子");
                        break;

                    default:
                        break;
                }
            }

            else if (serverData.m_cmd == "handleChooseTravelChinaReward")
            {
                // Reward claim reply: parameter 0 is the status, parameter 1 the reward index and
                // parameter 2 the total rounds completed.
                int status = 99999;

                if (serverData.m_paraList.Count > 0)
                {
                    status = (int)serverData.m_paraList[0];
                }

                switch (status)
                {
                    case 0:
                        // With fewer than three parameters or no data the index stays 0, so the
                        // first reward of the list is shown.
                        int index = 0;
                        if (m_travelData != null && serverData.m_paraList.Count > 2)
                        {
                            index = (int)serverData.m_paraList[1];

                            m_travelData.total_round_ = (int)serverData.m_paraList[2];
                        }

                        // 点击获得奖励的时候推送
                        List<GameClient.PlayerReward> playerRewardtlist = new List<GameClient.PlayerReward>();
                        // The index selects from the global reward list of the travel data info,
                        // not from the reply; an index outside that list throws.
                        playerRewardtlist.Add(GameClient.getTravelChinaDataInfo().getPlayerReward()[index]);

                        RewardBoxDialogUIMgr.GetInstance().ShowDialog(playerRewardtlist);

                        // The round effect is shown only when the completed rounds equal
                        // reward_round_; e.g. 3 and 3 turn it on, 2 and 3 turn it off.
                        if (m_travelData != null && m_travelData.total_round_ == m_travelData.reward_round_)
                        {
                            scenePanel.SetRoundEffect(true);
                        }
                        else
                        {
                            scenePanel.SetRoundEffect(false);
                        }

                        scenePanel.threeRoundPanel.Show();
                        break;

                    case 1:
                        PublicDialogSys.GetInstance().ShowFlashDialog("等级不足");

                        break;

                    case 6:
                        PublicDialogSys.GetInstance().ShowFlashDialog("没有可领取奖励");
                        break;

                    case 7:
                        PublicDialogSys.GetInstance().ShowFlashDialog("参数错误");
                        break;
                }
            }

            else if (serverData.m_cmd == "handleBuyTravelChinaTimes")
            {
                // Purchase reply: parameter 0 is the result and parameter 1 the new purchase
                // count; both are copied only when at least two parameters arrive.
                BuyDiceTimesData buyData = new BuyDiceTimesData();

                if (serverData.m_paraList.Count > 1)
                {
                    buyData.result = (int)serverData.m_paraList[0];
                    buyData.buy_times = (int)serverData.m_paraList[1];
                }

                if (m_travelData != null)
                {
                    m_travelData.buy_times_ = buyData.buy_times;
                }

                // Result 0 is a successful revive: the turn goes back to the player and m_isLive
                // pauses the NPC for the countdown kept in NpcMove.
                if (buyData.result == 0)
                {
                    if (m_textDialogPanel == null)
                        m_textDialogPanel = new UITextDialogPanel();

                    m_roleType = RoleType.RS_PLAYER;
                    scenePanel.SetSpriteColor(true);

                    m_textDialogPanel.Hide();

                    m_isLive = true;
                    isMove = false;
                }
                else if (buyData.result == 1)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("等级不足");
                }
                else if (buyData.result == 4)//元宝或金币为扣除失败
                {
                    ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                }
                else if (buyData.result == 2)//VIP等级不够
                {
                    ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.VipLack, string.Empty, "取 消", "前 往");
                }
                else if (buyData.result == 3)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("玩家没有死亡");
                }
                else if (buyData.result == 5)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("支付失败");
                }
            }
        }

        else if (evt.EvtType == EventMainType.SystemMessageEvent)
        {
            opreatesysyMessage(evt.Para.ToString());
        }

        // Returning false here leaves the event to any other registered handler, whatever was done
        // above.
        return false;
    }

    /// <summary>
    /// Claims no event, so the event manager never learns that this system handles one.
    /// </summary>
    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        return false;
    }

    /// <summary>
    /// The first call in the process reads the NPC start point from config row 0 and sends the
    /// initial roll request; m_isFrist is static, so later calls, even after Destory, only return
    /// the instance.
    /// </summary>
    public static TravelInChinaSys GetInstance()
    {
        if (m_isFrist == false)
        {
            m_isFrist = true;

            MillionaireData mdata = TGLocalDataManager.getInstance().GetDataMap<MillionaireDataMap>().getData(0);
            if (mdata != null && mdata.intervalPoints.Count > 0)
            {
                m_npcBeginNum = mdata.intervalPoints[0];
            }
            EldaRaCore.HandleGMCmd(string.Format("rollTravelChinaDice {0} {1}", 0, m_npcBeginNum));
        }

        return m_instance;
    }
    
    /// <summary>
    /// Shows the loading screen at full progress, starts the async scene load, marks the system as
    /// entered, sends HideEndTopUI with false and then checks the guide. Destory sends the same
    /// event with true.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        LoadingUIMgr.GetInstance().ShowLoading(true, true);
        LoadingUIMgr.GetInstance().SetLoadingProgress(1f);

        base.EnterSys(time, changeSysPara);

        this.changeSysPara = changeSysPara as PracticedChangeSysPara;

        show();

        EldaRaCore.EnterCheckSys(GameClient.ELimitSystemType.ELS_TravelInChina);

        // 交换摄像机
        CommonEventData arg = new CommonEventData();
        arg.m_evtType = CommonEventType.HideEndTopUI;
        arg.m_evtParaList = new List<object>() { ESubSys.TravelChina, false };
        GameEvent evt = new GameEvent(EventMainType.CommonEvent, arg);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);

        GuideSys.GetInstance().CheckGuide(ESubSys.TravelChina);
    }

    /// <summary>
    /// Registers the same three event types as the constructor, after the base registration.
    /// </summary>
    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.CommonAlertWinEvent, EventMainType.SystemMessageEvent);
    }

    /// <summary>
    /// The red dot is shown while travel_times_ is nonzero; before any data arrives it is false.
    /// </summary>
    public bool IsRed()
    {
        if (m_travelData == null)
            return false;

        if (m_travelData.travel_times_ != 0)
            return true;

        return false;
    }

    /// <summary>
    /// 是否有需要升级或有新的激活
    /// </summary>
    /// <returns></returns>
    public int GetPackStatus()
    {
        // Stays -1 until a roll reply arrives and after Destory; otherwise it holds the last roll
        // status, e.g. 9 when the travel count ran out.
        return packIsFill;
    }

    public  void show()
    {
        loadScene();
    }

    private void loadScene()
    {
        EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(Scene_Name, OnLevelLoaded);
    }

    /// <summary>
    /// The tile count is the number of children under IconPoint; with 30 children the tiles are
    /// TP_1 to TP_30 and the end effect is looked up under TP_30.
    /// </summary>
    private void OnLevelLoaded(string levelName)
    {
        m_isWin = false;

        Transform obj = GameObject.Find("Scene01/IconPoint").transform;

        if (obj != null)
        {
            dataListCount = obj.childCount;
        }

        m_startEffect = GameObject.Find("Scene01/Transform_P/TP_1/FX_Transfer_Start");
        m_endEffect = GameObject.Find("Scene01/Transform_P/TP_" + dataListCount.ToString() + "/FX_Transfer_End");
        if (m_startEffect)
            m_startEffect.SetActive(false);
        if (m_endEffect)
            m_endEffect.SetActive(false);

        // Asks the server for fresh state; its reply may arrive before the models exist, and the
        // null checks in HandleMessage and CreatPlayer cover that case.
        EldaRaCore.HandleGMCmd(string.Format("rollTravelChinaDice {0} {1}", 0, m_npcBeginNum));

        if (scenePanel == null || scenePanel.gameObject == null)
        {
            scenePanel = new UITravelInChinaPanel();
        }

        // posList is filled with the tiles in board order, TP_1 first.
        for (int i = 0; i < dataListCount; i++)
        {
            Transform Transform = GameObject.Find("TP_" + (i + 1).ToString()).transform;
            posList.Add(Transform);
        }

        LoadingUIMgr.GetInstance().ShowLoading(false, true);

        // 如果第一次获取的玩家或者npc的回合次数比最大回合数大,则初始化从第一格开始,当然也有可能是客户端获取的值,也有可能之后没获取到,也有可能已经正最大回合
        if (m_travelData != null)
            currentPoint = m_travelData.current_index_;

        // NPC creation, camera lookup, result panels and the dialog all wait for the player
        // model's load callback. If zhouYu already exists, CreatPlayer does nothing, so none of
        // this runs on that entry.
        CreatPlayer(RoleType.RS_PLAYER, currentPoint == 0 ? 1 : currentPoint, () =>
        { 
            CreatPlayer(RoleType.RS_NPC, npcPoint == 0 ? 1 : npcPoint);

            m_cam = GameObject.Find("Camera2");
            m_bubblePoint = GameObject.Find("Scene01/Transform_P");

            //初始化牌子层次结构
            m_cam.transform.position = zhouYu.transform.position + offset;

            // 默认从周瑜开始运动
            m_isNpcRun = false;

            if (m_winPanel == null)
                m_winPanel = new UIResultWinPanel();

            if (m_failPanel == null)
                m_failPanel = new UIResultFailPanel();

            // The scripted dialog runs only while isShowDialog is false.
            if (!isShowDialog)
            {
                m_dialogMgr = new DialogMgr();
                m_dialogPanel = new DialogUIMgr(EldaRaCore.GetIntance().GetUICameraGO().GetComponent<UICamera>(),
                    new DialogUIMgr.m_dialogUIHandler(m_dialogMgr.OnCurDialogFinished));

                m_dialogMgr.SetDialogUI(m_dialogPanel, this);

                DialogMap DialogList = TGLocalDataManager.GetLocalDataMap<DialogMap>();
                MillionaireData mdata = TGLocalDataManager.getInstance().GetDataMap<MillionaireDataMap>().getData(0);

                if (mdata != null)
                {
                    // The dialog starts when its ID is in the dialog map or equals the literal
                    // "~"; any other unknown ID returns without starting it.
                    if (!DialogList.m_dialogs.ContainsKey(mdata.dialogID))
                    {
                        if (!mdata.dialogID.Equals("~"))
                        {
                            return;
                        }
                    }
                    string ID = mdata.dialogID;
                    m_dialogMgr.SetDialog(ID);
                }
            }
        });
    }

    /// <summary>
    /// Loads the model for _type asynchronously, places it on tile posIndex, hides its halo and
    /// plays its clip. Nothing happens when that model already exists, and _cb runs only after a
    /// load that returned an asset.
    /// </summary>
    private void CreatPlayer(RoleType _type, int posIndex, VoidDelegate _cb = null)
    {
        string _str = "Scene01/Transform_P/TP_" + posIndex.ToString();

        GameObject _root = GameObject.Find(_str);

        if (_type == RoleType.RS_PLAYER)
        {
            if (zhouYu == null)
            {
                EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(PLAYERPATH, AssetType.AT_Player, (UnityEngine.Object _asset, object[] _params) =>
                {
                    // A failed load returns here, so _cb is never called and any setup waiting on
                    // it does not run.
                    if (null == _asset)
                        return;

                    zhouYu = (GameObject)UnityEngine.Object.Instantiate(_asset);

                    if (null != zhouYu)
                    {
                        // The halo is looked up by the instance name, so it must be a direct child
                        // named FX_Transfer_Stop.
                        m_haloEffect = GameObject.Find(zhouYu.name + "/FX_Transfer_Stop");
                        ShowHaloEfeect(RoleType.RS_PLAYER, false);
                    }
                    if (null != _root && null != zhouYu)
                    {
                        zhouYu.transform.position = _root.transform.position;

                        zhouYu.transform.rotation = _root.transform.rotation;
                    }

                    if (null != zhouYu)
                    {
                        Animation anim = zhouYu.GetComponentInChildren<Animation>();
                        if (null != anim)
                        {
                            anim.Play(PLAYERPATH);
                        }
                    }

                    if (_cb != null) _cb();
                });
            }
        }
        else if (_type == RoleType.RS_NPC)
        {
            if (npcObj == null)
            {
                EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(NPCPATH, AssetType.AT_Player, (UnityEngine.Object _asset, object[] _params) =>
                {
                    if (null == _asset)
                        return;

                    npcObj = (GameObject)UnityEngine.Object.Instantiate(_asset);

                    if (null != npcObj)
                    {
                        m_npcHaloEffect = GameObject.Find(npcObj.name + "/FX_Transfer_Stop");
                        ShowHaloEfeect(RoleType.RS_NPC, false);
                    }

                    if (null != _root && null != npcObj)
                    {
                        npcObj.transform.position = GameObject.Find(_str).transform.position;

                        npcObj.transform.rotation = GameObject.Find(_str).transform.rotation;
                    }
                    if (null != npcObj)
                    {
                        Animation anim = npcObj.GetComponentInChildren<Animation>();
                        if (null != anim)
                        {
                            anim.Play(PLAYERPATH);
                        }
                    }
                    if (_cb != null) _cb();
                });
            }
        }
    }

    /// <summary>
    /// Exit tears the game down and returns to the previous system, but only while the panel
    /// exists.
    /// </summary>
    private void opreatesysyMessage(string message)
    {
        if (message == EXIT_SYSTEM)
        {
            if (scenePanel != null)
            {
                Destory();
                EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.ELS_TravelInChina);
                PubMethod.NormalBackToLastSysCall();
            }
        }
        else if (message.Contains(MOVE_PLAYER))
        {
            if (scenePanel != null)
            {
                // Move messages are split on '|' and the second field is parsed as an integer;
                // int.Parse throws when that field is missing or not a number.
                string[] result = message.Split('|');

                int num = int.Parse(result[1]);
            }
        }
    }

    /// <summary>
    /// Releases panels, models, dialog, scene objects, dice and the panel bundle, and stops every
    /// coroutine on the core object, including ThrowDice, move and Reset. currentPoint, npcPoint,
    /// m_isNpcRun, m_isLive and m_travelData keep their values.
    /// </summary>
    public void Destory()
    {
        packIsFill = -1;

        // 停止所有的协程
        EldaRaCore.GetIntance().StopAllCoroutine();

        // 销毁UITravelInChinaPanel界面
        if (scenePanel != null)
        {
            scenePanel.destroy();
        }
        scenePanel = null;

        // 销毁UIResultWinPanel界面
        if (m_winPanel != null)
        {
            m_winPanel.Destory();
        }
        m_winPanel = null;

        // 销毁UIResultFailPanel界面
        if (m_failPanel != null)
        {
            m_failPanel.Destory();
        }
        m_failPanel = null;

        // 销毁UITextDialogPanel界面
        if (m_textDialogPanel != null)
        {
            m_textDialogPanel.Destory();
        }
        m_textDialogPanel = null;

        // 销毁 UINpcDialog
        if (m_npcDialog != null)
        {
            m_npcDialog.Destory();
        }
        m_npcDialog = null;

        // 销毁 UIFailDialog
        if (m_failDialogPanel != null)
        {
            m_failDialogPanel.Destory();
        }
        m_failDialogPanel = null;

        // Both models are destroyed and nulled, so the next CreatPlayer loads them again from
        // resources.
        if (null != zhouYu)
        {
            UnityEngine.Object.Destroy(zhouYu);
        }
        zhouYu = null;

        if (null != npcObj)
        {
            UnityEngine.Object.Destroy(npcObj);
        }
        npcObj = null;

        if (m_dialogPanel != null)
        {
            m_dialogPanel.Uninitiate();
        }
        m_dialogPanel = null;

        if (m_dialogMgr != null)
        {
            m_dialogMgr.Uninititate();
        }
        m_dialogMgr = null;

        // The panel, tile root and the two scene cameras are found by name and destroyed if
        // present.
        GameObject go = GameObject.Find("EldaRaUI/Camera/TravelInChinaPanel");
        if (null != go)
        {
            GameObject.Destroy(go);
        }

        go = GameObject.Find("Scene01");
        if (null != go)
        {
            GameObject.Destroy(go);
        }
        go = GameObject.Find("Camera2");
        if (null != go)
        {
            GameObject.Destroy(go);
        }
        go = GameObject.Find("CameraNpc");
        if (null != go)
        {
            GameObject.Destroy(go);
        }
        go = null;

        if (dice != null)
        {
            GameObject.Destroy(dice.gameObject);
            dice = null;
        }

        // Drops the cached panel bundle so the next entry loads it again.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("TravelInChinaSys/TravelInChinaPanel");

        // Sends HideEndTopUI with true, undoing the false sent in EnterSys.
        CommonEventData arg = new CommonEventData();
        arg.m_evtType = CommonEventType.HideEndTopUI;
        arg.m_evtParaList = new List<object>() { ESubSys.TravelChina, true };
        GameEvent evt = new GameEvent(EventMainType.CommonEvent, arg);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    /// <summary>
    /// 玩家每次移动并判断路线的基本逻辑
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_obj"></param>
    /// <param name="transList"></param>
    /// <param name="times"></param>
    /// <returns></returns>
    private IEnumerator move(RoleType _type, GameObject _obj, List<Transform> transList, int times)
    {
        // 音效
        PubMethod.PlaySound(AudioType.Sound_RichRun);

        // Walks _obj along transList one tile per second and keeps the role's tile counter in
        // step; times is the rolled number and drives the countdown sprite. Ends with win, catch
        // or reward handling and closes the running sound.
        for (int i = 0; i < transList.Count; i++)
        {
            if (m_isEnd)
            {
                break;
            }

            // The halo stays off while walking and is turned back on only on the last step.
            ShowHaloEfeect(_type, false);

            // 判断是否是最终点,如果不是最后一个通过,不能给予奖励,到了通关也不增加数量
            if (currentPoint + 1 > dataListCount)
            {
                if (scenePanel != null && m_bubblePoint != null)
                {
                    if (m_travelData != null && scenePanel.rewardBubblePanels != null && allgridsDatas != null)
                        scenePanel.rewardBubblePanels.FlashIconData(m_travelData, allgridsDatas);
                }

                // Stepping past the last tile puts the position back to 1 and ends the move
                // without moving the model; with 30 tiles, currentPoint 30 gives 31 > 30. This
                // test reads currentPoint for either role.
                currentPoint = 1;

                m_isEnd = true;

                break;
            }

            if (null != _obj)
            {
                _obj.transform.LookAt(transList[i].position);

                // The tween lasts 1 second, matching the wait below, so each tile is reached
                // before the next step starts.
                iTween.MoveTo(_obj, iTween.Hash("x", transList[i].position.x, "y", transList[i].position.y, "z", transList[i].position.z, "time", 1f, "EaseType", "linear"));
            }

            // The counter advances when the tween starts, so the win and catch checks after the
            // wait see the new tile.
            switch (_type)
            {
                case RoleType.RS_PLAYER:
                    currentPoint++;
                    break;
                case RoleType.RS_NPC:
                    npcPoint++;
                    break;
            }
            
                
            if (scenePanel != null)
            {
                if (null != scenePanel.sprite_cutDown)
                {
                    scenePanel.sprite_cutDown.gameObject.SetActive(true);
                }
                // The countdown shows the steps left; with times 4 the sprites run time_4, time_3,
                // time_2, time_1.
                scenePanel.SetCutDownSpr("time_" + (times - i));
            }
            yield return new WaitForSeconds(1f);

            // Reaching the last tile is a win; the reward comes from allgridsDatas[currentPoint -
            // 1], which assumes the grid list is in tile order with tile 1 first.
            if (currentPoint == dataListCount)
            {
                m_isWin = true;
                m_isEnd = true;
                ShowHaloEfeect(_type, false);

                if (allgridsDatas != null && currentPoint <= allgridsDatas.Count)
                    StopReward(_type, allgridsDatas[currentPoint - 1].getPlayerReward(), () =>
                    {
                        EldaRaCore.GetIntance().GetAudioMgr().PlaySound("Sound_CBP_Win", -1f);
                        m_winPanel.Show(() =>
                        {
                            // 显示通关3轮的后续
                            if (scenePanel != null && scenePanel.threeRoundPanel != null)
                            {
                                scenePanel.threeRoundPanel.gameObject.SetActive(true);
                                scenePanel.threeRoundPanel.Show();
                            }

                            m_isWin = true;

                            // After the win panel closes, a fresh roll is requested and Reset
                            // brings the player back to tile 1 with effects.
                            EldaRaCore.HandleGMCmd(string.Format("rollTravelChinaDice {0} {1}", 0, m_npcBeginNum));

                            EldaRaCore.GetIntance().StartCoroutine(Reset());
                        });
                    });
            }
            else if (currentPoint == npcPoint)
            {
                // Landing on the NPC's tile is a catch: currentPoint is compared with npcPoint
                // whichever role is moving.
                m_isEnd = true;

                ShowHaloEfeect(_type, false);

                // 刘备到骰子走的终点
                if (m_failDialogPanel == null && scenePanel != null)
                    m_failDialogPanel = new UIFailDialog(scenePanel.gameObject);

                if (m_failDialogPanel != null)
                    m_failDialogPanel.Show();

                EldaRaCore.GetIntance().GetAudioMgr().PlaySound("Sound_RichPingPang", -1f);

                // Gives the catch animation 2 seconds before the fail panel opens.
                yield return new WaitForSeconds(2f);

                if (m_failDialogPanel != null)
                    m_failDialogPanel.Hide();

                EldaRaCore.GetIntance().GetAudioMgr().PlaySound("Sound_CBP_Lose", -1f);

                m_failPanel.Show(() =>
                {
                    if (m_textDialogPanel == null)
                        m_textDialogPanel = new UITextDialogPanel();

                    // After the fail panel, the revive offer confirms with buyTravelChinaTimes,
                    // answered in handleBuyTravelChinaTimes; cancel restarts both roles at tile 1
                    // and requests a fresh roll. Without data no offer appears.
                    if (m_travelData != null)
                        m_textDialogPanel.Show(m_travelData.buy_consume_type_, "购买复活", m_travelData.buy_consume_.ToString(), () =>
                            {
                                EldaRaCore.HandleGMCmd("buyTravelChinaTimes");
                            }, () =>
                            {
                                m_isNpcRun = false;
                                m_isLive = false;
                                isMove = true;

                                currentPoint = 1;
                                npcPoint = 1;

                                EldaRaCore.HandleGMCmd(string.Format("rollTravelChinaDice {0} {1}", 0, m_npcBeginNum));

                                // These build only missing models, so existing ones are placed on
                                // TP_1 explicitly below.
                                CreatPlayer(RoleType.RS_PLAYER, currentPoint == 0 ? 1 : currentPoint);
                                CreatPlayer(RoleType.RS_NPC, currentPoint == 0 ? 1 : currentPoint);

                                GameObject _startRoot = GameObject.Find("Scene01/Transform_P/TP_1");
                                if (null != _startRoot)
                                {
                                    if (null != zhouYu)
                                    {
                                        zhouYu.transform.position = _startRoot.transform.position;
                                        zhouYu.transform.rotation = _startRoot.transform.rotation;
                                    }
                                    if (null != npcObj)
                                    {
                                        npcObj.transform.position = _startRoot.transform.position;
                                        npcObj.transform.rotation = _startRoot.transform.rotation;
                                    }
                                }
                            });
                });
            }

            // On the last step the halo returns; the end of an NPC move gives the turn and the
            // camera back to the player.
            if (i == transList.Count - 1)
            {
                ShowHaloEfeect(_type, true);

                if (_type == RoleType.RS_NPC)
                {
                    isMove = false;

                    if (m_roleType == RoleType.RS_NPC)
                    {
                        if (scenePanel != null)
                            scenePanel.SetSpriteColor(true);

                        m_roleType = RoleType.RS_PLAYER;
                    }
                }
            }

        }
        // After a player move that is not a win, including a catch or board end, the tile is paid
        // and NpcMove runs as the callback, so the NPC rolls only after the reward dialog closes.
        switch (_type)
        {
            case RoleType.RS_PLAYER:
                if (!m_isWin)
                {
                    StopReward(_type, allgridsDatas[currentPoint - 1].getPlayerReward(), NpcMove);
                }
                break;
            case RoleType.RS_NPC:
                break;
        }

        // Cleared so the next move can run its steps.
        m_isEnd = false;

        if (scenePanel != null)
        {
            if (null != scenePanel.sprite_cutDown && null != scenePanel.sprite_cutDown.gameObject)
            {
                scenePanel.sprite_cutDown.gameObject.SetActive(false);
            }
        }

        // 音效
        PubMethod.CloseSound(AudioType.Sound_RichRun);
    }

    /// <summary>
    /// Win return: end effect at once, the player hidden and snapped to TP_1 after 1 second, start
    /// effect, the player shown at 2 seconds, halo at 3 seconds.
    /// </summary>
    public IEnumerator Reset()
    {
        m_isWin = false;
        m_isEnd = false;

        if (m_endEffect != null)
        {
            m_endEffect.SetActive(true);
        }

        yield return new WaitForSeconds(1f);

        if (null != zhouYu)
            zhouYu.gameObject.SetActive(false);

        currentPoint = 1;

        string _str = "Scene01/Transform_P/TP_1";
        Vector3 _position =  GameObject.Find(_str).transform.position;

        if (zhouYu != null && npcObj != null)
        {
            // iTween.Stop with no arguments stops every running tween, so a walk still in progress
            // cannot pull the model off TP_1.
            iTween.Stop();
        }

        // A tween of time 0 moves the hidden player straight onto tile 1.
        if (null != zhouYu)
            iTween.MoveTo(zhouYu, iTween.Hash("x", _position.x, "y", _position.y, "z", _position.z, "time", 0, "EaseType", "linear"));

        CreatPlayer(RoleType.RS_PLAYER, currentPoint == 0 ? 1 : currentPoint);

        if (m_endEffect != null)
        {
            m_endEffect.SetActive(false);
        }

        if (m_startEffect != null)
        {
            m_startEffect.SetActive(true);
        }

        yield return new WaitForSeconds(1f);

        if (zhouYu != null)
            zhouYu.gameObject.SetActive(true);

        yield return new WaitForSeconds(1f);

        if (m_startEffect != null)
        {
            m_startEffect.SetActive(false);
        }

        if (null != m_haloEffect)
        {
            m_haloEffect.SetActive(true);
        }

        // 可以移动
        isMove = false;
    }

    public override void ExitSys()
    {
        base.ExitSys();
        Destory();
    }

    /// <summary>
    /// 奖励的开始
    /// </summary>
    public void StopReward(RoleType _type, List<GameClient.PlayerReward> prData, System.Action callBack = null)
    {
        // Pays the tile under currentPoint for the player only; for the NPC it returns without
        // calling callBack. Normal tiles call back at once, lucky tiles after the reward box, trap
        // tiles after the fail box; any other tile type never calls back.
        System.Action _cb = callBack;
        switch (_type)
        {
            case RoleType.RS_PLAYER:
                if (m_travelData != null && scenePanel != null)
                {
                    scenePanel.SetTravelUIData(m_travelData);
                }
                
                // The tile type is taken by list position currentPoint - 1, so currentPoint must
                // be at least 1 and within the grid list.
                switch ((GameClient.ETravelChinaItemsType)allgridsDatas[currentPoint - 1].type_)
                {

                    case GameClient.ETravelChinaItemsType.ETCIT_Normal:// 普通点也要发送奖励
                        if (_cb != null)
                            _cb();
                        break;

                    case GameClient.ETravelChinaItemsType.ETCIT_Lucky:// 发送奖励
                        RewardBoxDialogUIMgr.GetInstance().ShowDialog(prData, false, () =>
                        {
                            if (_cb != null)
                                _cb();
                        }, "Plan1", false, false);

                        break;

                    // A trap looks up the last grid item whose index_ equals currentPoint and
                    // shows its rewards as losses; if none matches, no dialog opens and callBack
                    // never runs.
                    case GameClient.ETravelChinaItemsType.ETCIT_Trap:// 陷阱点处显示失败界面
                        GameClient.CTravelChinaItems _travelItem = null;

                        for (int i = 0; i < allgridsDatas.Count; i++)
                        {
                            if (allgridsDatas[i].index_ == currentPoint)
                                _travelItem = allgridsDatas[i];
                        }

                        List<GameClient.PlayerReward> _data = new List<GameClient.PlayerReward>();

                        for (int i = 0; i < prData.Count; i++)
                        {
                            GameClient.PlayerReward _player = new GameClient.PlayerReward();
                            // Counts are negated for display, so a reward of 50 is shown as -50.
                            _player.reward_count_ = -1 * prData[i].reward_count_;
                            _player.reward_id_ = prData[i].reward_id_;
                            _player.reward_type_ = prData[i].reward_type_;
                            _data.Add(_player);
                        }



                        if (_travelItem != null)
                        {
                            RewardBoxDialogUIMgr.GetInstance().ShowFailDialog(_data, _travelItem.desc_, false, () =>
                            {
                                if (_cb != null)
                                    _cb();
                            }
                            , "Plan1");
                        }

                        break;
                }

                break;
            case RoleType.RS_NPC:

                break;
        }
    }

    /// <summary>
    /// Each frame advances the scripted dialog, moves the camera, refreshes the reward bubbles and
    /// updates the NPC speech bubble.
    /// </summary>
    public override void UpdateSys(double time)
    {
        if (m_dialogMgr != null)
            m_dialogMgr.UpdateDialog(time);

        // The camera moves only while the camera and both models exist; its y and z always come
        // from offset, and only x follows the active role.
        if (null != m_cam && null != zhouYu && offset != Vector3.zero && null != npcObj)
        {
            switch (m_roleType)
            {
                case RoleType.RS_PLAYER:
                    m_cam.transform.position = new Vector3(zhouYu.transform.position.x, 0, 0) + offset;
                    break;
                case RoleType.RS_NPC:
                    m_cam.transform.position = new Vector3(npcObj.transform.position.x, 0, 0) + offset;
                    break;
            }

            // The x is clamped to the board; a role at x 800 gives 800 + 0, clamped to 639, and
            // one at -1700 is held at -1605.
            if (m_cam.transform.position.x > 639)
            {
                m_cam.transform.position = new Vector3(639, offset.y, offset.z);
            }
            else if (m_cam.transform.position.x < -1605)
            {
                m_cam.transform.position = new Vector3(-1605, offset.y, offset.z);
            }
        }

        // Bubbles are refreshed every frame with the current data and grid list.
        if (scenePanel != null && m_bubblePoint != null)
        {
            if (m_travelData != null)
                scenePanel.rewardBubblePanels.SetBubblesData(m_travelData, allgridsDatas, isShowUI);
        }

        if (m_npcDialog != null)
        {
            m_npcDialog.Update();
        }
    }

    /// <summary>
    /// Turns the halo of the given role on or off; a role whose halo was not found is ignored.
    /// </summary>
    public void ShowHaloEfeect(RoleType _type, bool _isShow)
    {
        switch (_type)
        {
            case RoleType.RS_PLAYER:
                if (null != m_haloEffect)
                {
                    m_haloEffect.SetActive(_isShow);
                }
                break;

            case RoleType.RS_NPC:
                if (null != m_npcHaloEffect)
                {
                    m_npcHaloEffect.SetActive(_isShow);
                }
                break;

            default:
                break;
        }
    }

    #region 掷骰子
    /// <summary>
    /// Plays the dice for 0.9 seconds, freezes it on the face for num, holds it 1.5 seconds,
    /// destroys it and starts move with the tiles ahead.
    /// </summary>
    private IEnumerator ThrowDice(RoleType _type, GameObject _obj, int num)
    {
        if (dice == null)
        {
            dice = (GameObject)UnityEngine.Object.Instantiate(EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>("TravelInChina_ShaiZi"));
        }
        dice.SetActive(true);

        EldaRaCore.GetIntance().GetAudioMgr().PlaySound("Sound_RichDice", -1f);

        dice.transform.localScale = Vector3.one * 20;

        dice.GetComponent<Animation>().enabled = true;
        dice.GetComponent<Animation>().Play("TravelInChina_ShaiZi");

        yield return new WaitForSeconds(0.9f);

        dice.GetComponent<Animation>().enabled = false;

        // The face shown depends only on num; values outside 1 to 6 leave the dice at zero
        // rotation.
        dice.transform.rotation = Quaternion.Euler(GetDiceRotation(num));

        yield return new WaitForSeconds(1.5f);

        // dice keeps its reference, but Unity's equality makes a destroyed object compare equal to
        // null, so the next throw builds a new dice.
        GameObject.Destroy(dice.gameObject);

        // A null list, from a num outside 1 to 6, ends the throw without any move.
        List<Transform> transList = GetTargetPosList(_type, num);

        if (transList != null)
        {
            EldaRaCore.GetIntance().StartCoroutine(move(_type, _obj, transList, num));
        }
    }

    /// <summary>
    /// Maps dice values 1 to 6 to Euler angles for the frozen dice; any other value returns
    /// Vector3.zero.
    /// </summary>
    private Vector3 GetDiceRotation(int num)
    {
        Vector3 temp = Vector3.zero;

        switch (num)
        {
            case 1:
                temp = new Vector3(0, 180, 90);
                break;
            case 2:
                temp = new Vector3(0, -90, 0);
                break;
            case 3:
                temp = new Vector3(-90, 0, 0);
                break;
            case 4:
                temp = new Vector3(90, 0, 0);
                break;
            case 5:
                temp = new Vector3(0, 90, 0);
                break;
            case 6:
                temp = new Vector3(0, 0, 90);
                break;
            default:
                break;
        }
        return temp;
    }

    // 默认向前走1格
    private List<Transform> GetTargetPosList(RoleType _type, int target)
    {
        // Collects the next target tiles after the role's position, wrapping past the last tile;
        // with 30 tiles, position 28 and target 4 it returns TP_29, TP_30, TP_1, TP_2.
        if (target >= 1 && target <= 6)
        {
            List<Transform> TransformList = new List<Transform>();

            for (int i = 1; i <= target; i++)
            {
                Transform Trans = null;
                GameObject obj = null;
                switch (_type)
                {
                    case RoleType.RS_PLAYER:
                        if (currentPoint + i > dataListCount)
                        {
                            obj = GameObject.Find("TP_" + ((currentPoint + i) % dataListCount).ToString());
                            if( obj != null )
                            {
							    Trans = obj.transform;
                            }
                        }
                        else
                        {
                            obj = GameObject.Find("TP_" + (currentPoint + i).ToString());
                            if( obj != null )
                            {
							    Trans = obj.transform;
                            }
                        }

                        break;
                    case RoleType.RS_NPC:
                        if (npcPoint + i > dataListCount)
                        {
                            obj = GameObject.Find("TP_" + ((npcPoint + i) % dataListCount).ToString());
                            if( obj != null )
                            {
							    Trans = obj.transform;
                            }
                        }
                        else
                        {
                            obj = GameObject.Find("TP_" + (npcPoint + i).ToString());
                            if( obj != null )
                            {
							    Trans = obj.transform;
                            }
                        }

                        break;
                }
                // Tiles not found are skipped, so the list can be shorter than target and the move
                // shorter than the roll.
                if (null != Trans)
                {
                    TransformList.Add(Trans);
                }
            }

            return TransformList;
        }

        return null;
    }
    #endregion

    /// <summary>
    /// Decides whether the NPC starts or stays paused, shows an NPC line chosen by the gap between
    /// the roles, then rolls for the NPC.
    /// </summary>
    public void NpcMove()
    {
        bool isBegin = false;
        // 取的整数的地点
        if (!m_isNpcRun && !m_isLive)
        {
            MillionaireData mdata = TGLocalDataManager.getInstance().GetDataMap<MillionaireDataMap>().getData(0);
            if (mdata != null)
            {
                // The NPC starts once the player has reached the first interval point of config
                // row 0; isBegin makes the line below come from that row.
                if (currentPoint >= mdata.intervalPoints[0])
                {
                    // npc开始走
                    m_isNpcRun = true;

                    isBegin = true;
                }
                else
                {
                    isMove = false;
                }
            }
            
        }

        // npc暂停状态
        if (m_isLive)
        {
            MillionaireData mdata = TGLocalDataManager.getInstance().GetDataMap<MillionaireDataMap>().getData(0);
            // After a revive the NPC sits out turns; with a second interval point of 3 the counter
            // goes 1 to 2 and 2 to 3 while paused, and the third call clears the pause and lets
            // the NPC roll.
            if (mdata != null && mdata.intervalPoints.Count > 1 && m_npcStopNum >= mdata.intervalPoints[1])
            {
                m_isLive = false;
                m_npcStopNum = 1;
            }
            else
            {
                m_npcStopNum++;
                isMove = false;
            }
        }

        // The config row is chosen by the gap between player and NPC; player on 12 and NPC on 7
        // looks up the row for 5.
        MillionaireData _data = TGLocalDataManager.getInstance().GetDataMap<MillionaireDataMap>().geTintervalPoints(currentPoint - npcPoint);

        if (_data != null && _data.desList.Count > 0)
        {
            string _str = string.Empty;
            if (isBegin)
            {
                MillionaireData mdata = TGLocalDataManager.getInstance().GetDataMap<MillionaireDataMap>().getData(0);
                if (mdata != null && mdata.desList.Count > 0)
                {
                    _str = mdata.desList[UnityEngine.Random.Range(0, mdata.desList.Count - 1)];
                    ShowNpcDialog(_str);
                }
            }
            else
            {
                if (_data.desList.Count > 0)
                {
                    _str = _data.desList[UnityEngine.Random.Range(0, _data.desList.Count - 1)];
                    ShowNpcDialog(_str);
                }
            }
        }

        // npc开始活动
        if (m_isNpcRun && !m_isLive)
        {
            int num = 0;
            // When the gap row gives exactly two interval points they bound the roll, otherwise a
            // fixed range is used; any result above 6 is capped at 6.
            if (_data != null && _data.intervalPoints.Count == 2)
            {
                num = UnityEngine.Random.Range(_data.intervalPoints[0], _data.intervalPoints[1]);
            }
            else
            {
                num = UnityEngine.Random.Range(1, 6);
            }

            if (num > 6)
                num = 6;

            // The server is told the NPC roll before the animation, and the turn indicator
            // switches to the NPC.
            EldaRaCore.HandleGMCmd(string.Format("npcTravelChinaDice {0}", num));
            m_roleType = RoleType.RS_NPC;
            if (scenePanel != null)
                scenePanel.SetSpriteColor(false);

            if (null == npcObj)
            {
                CreatPlayer(RoleType.RS_NPC, npcPoint == 0 ? 1 : npcPoint);
            }

            // npcObj is passed as it is now; if the model is still loading, null goes in, and move
            // then tweens nothing but still counts the NPC's steps.
            EldaRaCore.GetIntance().StartCoroutine(ThrowDice(RoleType.RS_NPC, npcObj, num));
        }
    }

    /// <summary>
    /// 显示npc对话
    /// </summary>
    /// <param name="_str"></param>
    public void ShowNpcDialog(string _str)
    {
        // A missing NPC starts loading, but loading is asynchronous, so this line is usually
        // dropped by the check below until the model exists.
        if (null == npcObj)
        {
            CreatPlayer(RoleType.RS_NPC, npcPoint == 0 ? 1 : npcPoint);
        }

        if (null == npcObj || scenePanel == null || null == scenePanel.gameObject)
        {
            return;
        }

        if (m_npcDialog == null)
        {
            m_npcDialog = new UINpcDialog(scenePanel.gameObject);
        }

        m_npcDialog.Show(_str, npcObj);
    }

    /// <summary>
    /// Called when the scripted dialog ends; releases its UI and manager so UpdateSys stops
    /// advancing them.
    /// </summary>
    public void OnDialogFinish()
    {
        if (m_dialogPanel != null)
        {
            m_dialogPanel.Uninitiate();
            m_dialogPanel = null;
        }

        if (m_dialogMgr != null)
        {
            m_dialogMgr.Uninititate();
            m_dialogMgr = null;
        }
    }
}
