/*
 * Runs the conquest tournament panel. The constructor instantiates the panel prefab under the UI
 * camera, caches its child widgets by name and wires the button clicks. Show then picks a sub-view
 * (apply, fight, log, bet or diagram) from the current conquer stage in
 * GameClient.game_client_.conquer_system_ and the requested tab id. Sub-views are child objects
 * switched with SetActive, and their list rows are pooled in member lists and reused between
 * openings. Countdowns come from three computed properties that turn server remaining-time
 * snapshots into seconds left, refreshed by repeating timers whose ids live in fields. Destroy
 * kills those timers and releases every cached object and the panel root.
 */
using System.Collections.Generic;
using UnityEngine;
using Mathf = UnityEngine.Mathf;
using System;
using System.Collections;
using GameDefine;
using Games.ShareResource;
using UI.Task;
using GCGame;

/// <summary>
/// A plain class rather than a MonoBehaviour: it owns the instantiated panel through gameObject and
/// runs coroutines on EldaRaCore's host. Round numbers 1 to 10 map to green-tagged elimination
/// labels in m_RoundEliminationDic, and peak rounds continue at 11 to 13 in m_RoundPeakDic, so one
/// round counter covers both stages and the stage decides which table is consulted.
/// </summary>
public class ConquerSysUI
{

	/// <summary>
	/// 淘汰赛场次对应文字描述
	/// </summary>
	public static readonly Dictionary<int,string> m_RoundEliminationDic = new Dictionary<int, string>
	{
		{1,"[00ff00]第一场[-]"},
		{2,"[00ff00]第二场[-]"},
		{3,"[00ff00]第三场[-]"},
		{4,"[00ff00]第四场[-]"},
		{5,"[00ff00]第五场[-]"},
		{6,"[00ff00]第六场[-]"},
		{7,"[00ff00]第七场[-]"},
		{8,"[00ff00]第八场[-]"},
		{9,"[00ff00]第九场[-]"},
		{10,"[00ff00]第十场[-]"},
	};
	/// <summary>
	/// 巅峰赛场次对应文字描述
	/// </summary>
	public static readonly Dictionary<int, string> m_RoundPeakDic = new Dictionary<int, string>
	{
		{11,"[00ff00]四强赛[-]"},
		{12,"[00ff00]半决赛[-]"},
		{13,"[00ff00]总决赛[-]"},
	};
	/// <summary>
	/// Receives every user action this panel does not handle itself (back, apply, embattle, bet,
	/// exchange); Destroy sets it to null.
	/// </summary>
	private IConquerSys m_callBack;
	public GameObject gameObject;
	private UIButton m_Button_Back;
	private GameObject ConquerMainUI;
	private GameObject ConquerApplyUI;
	public GameObject ConquerFightUI;
	public GameObject ConquerDiagramUI;
	public GameObject ConquerLogUI;
	public GameObject ConquerBetUI;
	private GameObject Button_Rank;
	private GameObject Button_Exchange;
	private GameObject Button_Instruction;
	private GameObject Menus;
	/// <summary>
	/// One wrapper per child of Menus, with ids 0 upward; these ids are compared with the id passed
	/// to Show and SetSelectTabBtn.
	/// </summary>
	private List<ConquerSysTabBtnUI> conquerSysTabBtnUIList;
    //报名界面
	private GameObject  m_ConquerSysApplyCamera;
	private GameObject Sprite_renshu;
	private UILabel Label_Num;
	private GameObject Sprite_End;
	private GameObject Button_Apply;
	private GameObject Button_AlreadyApply;
    private GameObject Button_Bet;
	private UILabel Label_Time;
	/// <summary>
	/// TextureList, PlayerList and m_ControlerList are index-aligned: top-three slot i uses
	/// TextureList[i], the model PlayerList[i] and the animator controller m_ControlerList[i].
	/// </summary>
	private List<GameObject> TextureList;
	private List<GameObject> PlayerList;
	private List<TGAnimatorController> m_ControlerList;
    /// <summary>
    /// Factory that both creates the top-three models and, in Destroy, disposes of them.
    /// </summary>
    private CharacterFactory m_characterFactory;
    private PVPMatchingTextMap m_pvpMatchingTextMap;
	//战斗界面
	private GameObject FightList;
	private UIGrid FightList_UIGrid;
	private UILabel Label_State;
	private UILabel Label_ShengLv;
	private UILabel Label_ZhanKuang;
	private UILabel Label_JiFen;
	private GameObject BuZhenBtn_1;
	private GameObject BuZhenBtn_2;
	/// <summary>
	/// The code below treats -1 in a timer id field as no running timer, and each opener kills the
	/// stored id before starting a new repeat timer.
	/// </summary>
	private int m_FightUI_JoinMatchTimeTimeId;
	/// <summary>
	/// Row pools for the fight view: the apply pool holds the single pre-match row used during
	/// JOIN, and the fight pool holds one row per battle during ELIMINATION or PEAK.
	/// OpenConquerFightUI_Join destroys both pools, while OpenConquerFightUI destroys only the
	/// apply pool and reuses fight rows.
	/// </summary>
	private List<ConquerApplyFightInfo> m_ConquerApplyFightInfoList;
	private List<ConquerFightInfo> m_ConquerFightInfoList;
	private int m_FightUI_MatchTimeTimeId;
	//分享界面
	private GameObject ShareUI;
	private GameObject Btn_ShareCloseBg;
	private GameObject Btn_CloseShare;
	private GameObject BtnShare_1;
	private GameObject BtnShare_2;
	/// <summary>
	/// Set by ShowShareUI only for positive ids; both share handlers do nothing while it is 0 or
	/// below.
	/// </summary>
	private long m_record_id;
	//图表
	ConquerDiagramUIInfo m_ConquerDiagramUIInfo;
	//战斗日志
	private GameObject LogList;
	private UIGrid LogList_UIGrid;
	private UILabel Label_State_Log;
	private UILabel Label_Time_Log;
	/// <summary>
	/// m_LogUI_MatchTimeTimeId repaints the on-screen countdown. m_LogUI_MatchTimeTimeId_0 is the
	/// slower timer that re-requests log entries, and most tab and button handlers kill it when
	/// leaving the log view.
	/// </summary>
	private int m_LogUI_MatchTimeTimeId;
	private int m_LogUI_MatchTimeTimeId_0;
	/// <summary>
	/// Paging offset given to OpenConquerLogUI, resent with a page size of 20 whenever the log
	/// request timer fires.
	/// </summary>
	private int m_logIndex;
    //押注
    private GameObject BetList;
    private UIGrid BetList_UIGrid;
    private GameObject m_Button_Back_Bet;
    /// <summary>
    /// Pooled bet rows; OpenConquerBetUI trims, refills and extends this list to match the bet
    /// count.
    /// </summary>
    private List<ConquerBetInfo> m_ConquerBetInfoList;
    
	
	
	/// <summary>
	/// Builds the whole panel once. Every lookup goes by child name, so renaming a node in the
	/// ConquerSys/ConquerSysPanel prefab leaves the matching field unresolved.
	/// </summary>
	public ConquerSysUI(IConquerSys callBack)
	{
        
		m_callBack = callBack;
		GameObject uiroot = EldaRaCore.GetIntance().GetUICameraGO();
		gameObject = PubMethod.GetInstanceGObyPath("ConquerSys/ConquerSysPanel", uiroot);
		m_Button_Back = TGCommonFunc.GetComponentByName<UIButton>(gameObject,"Button_Back");
		ConquerMainUI = TGCommonFunc.GetGameObjectByName(gameObject, "ConquerMainUI");
		ConquerApplyUI = TGCommonFunc.GetGameObjectByName(gameObject, "ConquerApplyUI");
		ConquerFightUI = TGCommonFunc.GetGameObjectByName(gameObject, "ConquerFightUI");
		ConquerDiagramUI = TGCommonFunc.GetGameObjectByName(gameObject, "ConquerDiagramUI");
		ConquerLogUI = TGCommonFunc.GetGameObjectByName(gameObject, "ConquerLogUI");
		ConquerBetUI = TGCommonFunc.GetGameObjectByName(gameObject, "ConquerBetUI");
		// All six sub-views start hidden; Show decides which ones to turn on.
		ConquerMainUI.SetActive(false);
		ConquerApplyUI.SetActive(false);
		ConquerFightUI.SetActive(false);
		ConquerDiagramUI.SetActive(false);
		ConquerLogUI.SetActive(false);
        ConquerBetUI.SetActive(false);
		// The diagram sub-view is handled by its own helper object, which gets the same callback.
		m_ConquerDiagramUIInfo = new ConquerDiagramUIInfo(ConquerDiagramUI,m_callBack);
		//页签
		conquerSysTabBtnUIList = new List<ConquerSysTabBtnUI>();
		Menus = TGCommonFunc.GetGameObjectByName(ConquerMainUI,"Menus");
		// The tab count follows the child count of Menus, and tab i is looked up as TabBtn_i under
		// ConquerMainUI, so tabs are expected to be named consecutively from 0.
		for(int i = 0;i < Menus.transform.childCount; i++)
		{
			ConquerSysTabBtnUI conquerSysTabBtnUI = new ConquerSysTabBtnUI(TGCommonFunc.GetGameObjectByName(ConquerMainUI,"TabBtn_"+i),i,m_callBack);
			conquerSysTabBtnUIList.Add(conquerSysTabBtnUI);
		}
		//按钮
		Button_Rank = TGCommonFunc.GetGameObjectByName(ConquerMainUI,"Button_Rank");
		Button_Exchange = TGCommonFunc.GetGameObjectByName(ConquerMainUI,"Button_Exchange");
		Button_Instruction = TGCommonFunc.GetGameObjectByName(ConquerMainUI,"Button_Instruction");
		
		Sprite_renshu = TGCommonFunc.GetGameObjectByName(ConquerApplyUI,"Sprite_renshu");
		Label_Num = TGCommonFunc.GetComponentByName<UILabel>(Sprite_renshu,"Label_Num");
		Sprite_End = TGCommonFunc.GetGameObjectByName(ConquerApplyUI,"Sprite_End");
		Button_Apply = TGCommonFunc.GetGameObjectByName(ConquerApplyUI,"Button_Apply");
		Button_AlreadyApply = TGCommonFunc.GetGameObjectByName(ConquerApplyUI,"Button_AlreadyApply");
        Button_Bet = TGCommonFunc.GetGameObjectByName(ConquerApplyUI, "Button_Bet");
		Label_Time = TGCommonFunc.GetComponentByName<UILabel>(ConquerApplyUI,"Label_Time");

		m_ConquerApplyFightInfoList = new List<ConquerApplyFightInfo>();
		m_ConquerFightInfoList = new List<ConquerFightInfo>();
        m_ConquerBetInfoList = new List<ConquerBetInfo>();
		//模型图片
		TextureList = new List<GameObject>();
		// Three slots, Texture_0 to Texture_2, show the previous top three; ShowMode iterates over
		// exactly this list.
		for (int i = 0; i < 3; i++)
		{
			TextureList.Add(TGCommonFunc.GetGameObjectByName(ConquerApplyUI,"Texture_"+i));
		}
		PlayerList = new List<GameObject>();
		m_ControlerList = new List<TGAnimatorController>();
		m_characterFactory = EldaRaCore.GetIntance().GetCharacterFactory();
		//2.战斗界面
		FightList = TGCommonFunc.GetGameObjectByName(ConquerFightUI,"FightList");
		// The grid components let the rePos coroutines lay rows out again after they are added.
		FightList_UIGrid = (FightList.GetComponent<UIGrid>() as UIGrid);
		Label_State = TGCommonFunc.GetComponentByName<UILabel>(ConquerFightUI,"Label_State");
		Label_ShengLv = TGCommonFunc.GetComponentByName<UILabel>(ConquerFightUI,"Label_ShengLv");
		Label_ZhanKuang = TGCommonFunc.GetComponentByName<UILabel>(ConquerFightUI,"Label_ZhanKuang");
		Label_JiFen = TGCommonFunc.GetComponentByName<UILabel>(ConquerFightUI,"Label_JiFen");
		BuZhenBtn_1 = TGCommonFunc.GetGameObjectByName(ConquerFightUI,"Btn_1");
		BuZhenBtn_2 = TGCommonFunc.GetGameObjectByName(ConquerFightUI,"Btn_2");
		//3.分享界面
		ShareUI = TGCommonFunc.GetGameObjectByName(ConquerMainUI, "ShareUI");
		Btn_ShareCloseBg = TGCommonFunc.GetGameObjectByName(ShareUI, "Btn_ShareCloseBg");
		Btn_CloseShare = TGCommonFunc.GetGameObjectByName(ShareUI, "Btn_CloseShare");
		BtnShare_1 = TGCommonFunc.GetGameObjectByName(ShareUI, "BtnShare_1");
		BtnShare_2 = TGCommonFunc.GetGameObjectByName(ShareUI, "BtnShare_2");
		// Both the backdrop and the close button only hide the share popup.
		TGCommonFunc.AddBtnMsg(Btn_ShareCloseBg, Btn_ShareClose, UIButtonMsg.Trigger.OnClick,AudioType.AUDIO_TYPE_CLICK_EFFECT);
		TGCommonFunc.AddBtnMsg(Btn_CloseShare, Btn_ShareClose, UIButtonMsg.Trigger.OnClick,AudioType.AUDIO_TYPE_CLICK_EFFECT);
		TGCommonFunc.AddBtnMsg(BtnShare_1, Share_1, UIButtonMsg.Trigger.OnClick,AudioType.AUDIO_TYPE_CLICK_EFFECT);
		TGCommonFunc.AddBtnMsg(BtnShare_2, Share_2, UIButtonMsg.Trigger.OnClick,AudioType.AUDIO_TYPE_CLICK_EFFECT);
		//4.战斗回顾界面
		LogList = TGCommonFunc.GetGameObjectByName(ConquerLogUI,"LogList");
		Label_State_Log = TGCommonFunc.GetComponentByName<UILabel>(ConquerLogUI,"Label_State");
		Label_Time_Log = TGCommonFunc.GetComponentByName<UILabel>(ConquerLogUI,"Label_Time");
		LogList_UIGrid = (LogList.GetComponent<UIGrid>() as UIGrid);
        //5.押注
        BetList = TGCommonFunc.GetGameObjectByName(ConquerBetUI, "BetList");
        BetList_UIGrid = (BetList.GetComponent<UIGrid>() as UIGrid);
        m_Button_Back_Bet = TGCommonFunc.GetGameObjectByName(ConquerBetUI, "Button_Back");
        //逻辑调用
		TGCommonFunc.AddBtnMsg(m_Button_Back.gameObject, OnBackBtn, UIButtonMsg.Trigger.OnClick,AudioType.AUDIO_TYPE_CLICK_EFFECT);
		TGCommonFunc.AddBtnMsg(Button_Apply, OnApplyBtn, UIButtonMsg.Trigger.OnClick,AudioType.AUDIO_TYPE_CLICK_EFFECT);
		TGCommonFunc.AddBtnMsg(BuZhenBtn_1, ShowKnockoutEmbattle, UIButtonMsg.Trigger.OnClick,AudioType.AUDIO_TYPE_CLICK_EFFECT);
        TGCommonFunc.AddBtnMsg(Button_Bet, ShowConquerBetUI, UIButtonMsg.Trigger.OnClick, AudioType.AUDIO_TYPE_CLICK_EFFECT);
        TGCommonFunc.AddBtnMsg(m_Button_Back_Bet, BetBsck, UIButtonMsg.Trigger.OnClick, AudioType.AUDIO_TYPE_CLICK_EFFECT);
		TGCommonFunc.AddBtnMsg(Button_Rank, ShowRank, UIButtonMsg.Trigger.OnClick,AudioType.AUDIO_TYPE_CLICK_EFFECT);
		TGCommonFunc.AddBtnMsg(Button_Exchange, ShowExchange, UIButtonMsg.Trigger.OnClick,AudioType.AUDIO_TYPE_CLICK_EFFECT);
		TGCommonFunc.AddBtnMsg(Button_Instruction, ShowInstruction, UIButtonMsg.Trigger.OnClick,AudioType.AUDIO_TYPE_CLICK_EFFECT);
	
		

		// Source of the random sentence templates used for each battle log line.
		m_pvpMatchingTextMap = TGLocalDataManager.getInstance().GetDataMap<PVPMatchingTextMap>();

	}

	/// <summary>
	/// Dispatches on the current conquer stage and the tab id: 0 shows that stage's main view, 1
	/// the fight view, and any other value the review. Refused combinations show a flash message
	/// and return before the tab selection and root activation at the end, so the panel keeps its
	/// earlier state. logList, logIndex and logRound matter only for tab 0 during ELIMINATION.
	/// </summary>
	public void Show(int id,List<SConquerLogInfo> logList = null,int logIndex = 0,byte logRound = 0)
	{
        
		// Nothing can be shown once Destroy has cleared the root.
		if (gameObject == null)
		{
			return;
		}
		// Stops any log request timer left from an earlier view, so a timer still stored at the
		// end of this call was started by OpenConquerLogUI during this call.
		if (m_LogUI_MatchTimeTimeId_0 != -1)
		{
			TimerHelper.KillTimer(m_LogUI_MatchTimeTimeId_0);
			m_LogUI_MatchTimeTimeId_0 = -1;
		}
        // IDLE: no event is running, so tab 0 shows the empty apply view, tab 1 is refused and
        // other tabs need a recorded battle.
        if(GameClient.game_client_.conquer_system_.getStage() == EConquerStage.EConquerStage_IDLE)
        {
            if (id == 0)
            {
                OpenConquerApplyUI_Idle();
            }
            else if (id == 1)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("赛程已结束");
                return;
            }
            else
            {
                // The review needs at least one battle recorded from the last event.
                if (GameClient.game_client_.conquer_system_.battles_.Count > 0)
                {
                    ShowReview();
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("没有上次比赛，不能查看");
                    return;
                }
                
            }
        }
        else if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.EConquerStage_JOIN)
        {
            // JOIN: registration phase, in which the fight tab is open only to players who have
            // signed up.
            if (id == 0)
            {
                OpenConquerApplyUI_Join();
            }
            else if (id == 1)
            {
                if (GameClient.game_client_.conquer_system_.getSelfJoined() == false)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("请先报名");
                    return;
                }
                OpenConquerFightUI_Join();
            }
            else
            {
                if (GameClient.game_client_.conquer_system_.battles_.Count > 0)
                {
                     ShowReview();
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("没有上次比赛，不能查看");
                    return;
                }
                 
            }
        }
        else if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.EConquerStage_ELIMINATION)
        {
            // ELIMINATION: tab 0 becomes the live battle log, and the review of the previous day
            // is refused.
            if (id == 0)
            {
                OpenConquerLogUI(logList,logIndex,logRound);
            }
            else if (id == 1)
            {
                if (GameClient.game_client_.conquer_system_.getSelfJoined() == false)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("请先报名");
                    return;
                }
                OpenConquerFightUI();
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("今日已开赛，无法查看昨日回顾");
                return;
            }
        }
        else if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.EConquerStage_PEAK)
        {
            // PEAK: tab 0 fills the bracket diagram and hides the apply, fight, log and bet views.
            if (id == 0)
            {
                m_ConquerDiagramUIInfo.SetInfo();
                ConquerMainUI.SetActive(true);
                ConquerApplyUI.SetActive(false);
                ConquerFightUI.SetActive(false);
                ConquerLogUI.SetActive(false);
                ConquerBetUI.SetActive(false);
            }
            else if (id == 1)
            {
                if (GameClient.game_client_.conquer_system_.getSelfJoined() == false)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("请先报名");
                    return;
                }
                OpenConquerFightUI();
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("今日已开赛，无法查看昨日回顾");
                return;
            }
        }
        else if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.EConquerStage_NONE ||
                 GameClient.game_client_.conquer_system_.getStage() == EConquerStage.EConquerStage_CLOSE)
        {
            ConquerMainUI.SetActive(true);
            ConquerApplyUI.SetActive(false);
            ConquerFightUI.SetActive(false);
            ConquerLogUI.SetActive(false);
            ConquerBetUI.SetActive(false);
            Button_Rank.SetActive(false);
            PublicDialogSys.GetInstance().ShowFlashDialog("系统准备数据中");
            return;
        }
		// SetSelectTabBtn kills m_LogUI_MatchTimeTimeId_0 whenever it is not -1, which would stop
		// the log request timer that OpenConquerLogUI just started. Hiding the id as -1 around the
		// call and restoring it afterwards keeps that timer running.
		int logTimerId = m_LogUI_MatchTimeTimeId_0;
		m_LogUI_MatchTimeTimeId_0 = -1;
		SetSelectTabBtn(id);
		m_LogUI_MatchTimeTimeId_0 = logTimerId;
		// The root is activated last, after the chosen sub-view has been prepared.
		gameObject.SetActive(true);
	}
    /// <summary>
    /// 展示对战图表 回顾
    /// </summary>
    void ShowReview()
    {
        // Used by IDLE and JOIN for any tab id other than 0 and 1, once a previous battle is known
        // to exist.
        m_ConquerDiagramUIInfo.SetInfoDiagram_Review();
        ConquerMainUI.SetActive(true);
        ConquerApplyUI.SetActive(false);
        ConquerFightUI.SetActive(false);
        ConquerLogUI.SetActive(false);
        ConquerBetUI.SetActive(false);
    }
    /// <summary>
    /// 打开分享界面
    /// </summary>
    public void ShowShareUI(long record_id_)
    {
		// Non-positive record ids leave the popup closed and m_record_id unchanged.
		if (record_id_ <= 0)
			return;
		m_record_id = record_id_;
        ShareUI.SetActive(true);
    }
	/// <summary>
	/// 关闭分享界面
	/// </summary>
	public void CloseShareUI()
	{
        ShareUI.SetActive(false);
	}
    /// <summary>
    /// 展示主界面的报名界面
    /// </summary>
    void OpenConquerApplyUI_Join()
    {
        // The guard makes this a no-op outside JOIN, even when it is called directly.
        if (GameClient.game_client_.conquer_system_.getStage() !=  EConquerStage.EConquerStage_JOIN)
        {
            return;
        }
        ConquerMainUI.SetActive(true);
        ConquerApplyUI.SetActive(true);
        ConquerFightUI.SetActive(false);
        ConquerDiagramUI.SetActive(false);
        ConquerLogUI.SetActive(false);
        // The bet button appears only when a previous top three exists with at least one ranked
        // entry.
        Button_Bet.SetActive(GameClient.game_client_.conquer_system_.peak_top3_ != null && GameClient.game_client_.conquer_system_.peak_top3_.rank_top3_.Count > 0);
        ConquerBetUI.SetActive(false);
        // Not signed up: shows the sign-up count as current/max, the apply button and the
        // registration window. The window is built from the config's join begin and expire
        // timestamps as HH:mm-HH:mm, so timestamps at 20:00 and 20:30 local time give 20:00-20:30.
        if (GameClient.game_client_.conquer_system_.getSelfJoined() == false)
        {
            Sprite_renshu.SetActive(true);
            Label_Num.text = GameClient.game_client_.conquer_system_.getConquerorCount().ToString() + "/" + GameClient.game_client_.conquer_system_.getConquerConf().max_conqueror_;
            Button_Apply.SetActive(true);
            Sprite_End.SetActive(false);
            Button_AlreadyApply.SetActive(false);
            DateTime beginTime = GameClient.getDateTime((double)GameClient.game_client_.conquer_system_.getConquerConf().join_begin_time_);
            DateTime endTime = GameClient.getDateTime((double)GameClient.game_client_.conquer_system_.getConquerConf().join_expire_time_);
            Label_Time.text = string.Format("{0}:{1}-{2}:{3}", beginTime.Hour.ToString("00"),
                beginTime.Minute.ToString("00"), endTime.Hour.ToString("00"), endTime.Minute.ToString("00"));          
        }
        else
        {
            // Signed up: the apply button is swapped for the already-applied marker, and the time
            // label shows only when the matches begin.
            Sprite_renshu.SetActive(true);
            Label_Num.text = GameClient.game_client_.conquer_system_.getConquerorCount().ToString() + "/" + GameClient.game_client_.conquer_system_.getConquerConf().max_conqueror_;
            Button_Apply.SetActive(false);
            Sprite_End.SetActive(false);
			Button_AlreadyApply.SetActive(true);
            DateTime startTime = GameClient.getDateTime((double)GameClient.game_client_.conquer_system_.getConquerConf().conquer_begin_time_);
            Label_Time.text = "[85d8ff]开始时间:[-]"+ startTime.Hour.ToString("00") + ":" + startTime.Minute.ToString("00");
        }
        //显示上届前三
        List<PlayerVSDialogData> dataList = new List<PlayerVSDialogData>();
        // Entries that GetVSDialogData turns into null are skipped, so dataList can hold fewer
        // than three; ShowMode fills the remaining slots with placeholders.
        if (GameClient.game_client_.conquer_system_.peak_top3_ != null && GameClient.game_client_.conquer_system_.peak_top3_.getTop3()!=null)
        {
            for (int i = 0;i<GameClient.game_client_.conquer_system_.peak_top3_.getTop3().Count;i++)
            {
                PlayerVSDialogData vsData = PubMethod.GetVSDialogData(GameClient.game_client_.conquer_system_.peak_top3_.getTop3()[i]);
                if (vsData != null)
                {
                    dataList.Add(vsData);
                }
            }
        }
        ShowMode(dataList);

    }
    /// <summary>
    /// 展示主界面的报名空的UI
    /// </summary>
    void OpenConquerApplyUI_Idle()
    {
        // Same layout as the JOIN view, but the count, apply, already-applied and bet controls are
        // hidden and the ended marker is shown.
        if (GameClient.game_client_.conquer_system_.getStage() != EConquerStage.EConquerStage_IDLE)
        {
            return;
        }
        ConquerMainUI.SetActive(true);
        ConquerApplyUI.SetActive(true);
        ConquerFightUI.SetActive(false);
        Sprite_renshu.SetActive(false);
        ConquerDiagramUI.SetActive(false);
        ConquerLogUI.SetActive(false);
        ConquerBetUI.SetActive(false);
        Button_Apply.SetActive(false);
        Sprite_End.SetActive(true);
		Button_AlreadyApply.SetActive(false);
        Label_Time.text = string.Empty;
        Button_Bet.SetActive(false);
        //显示上届前三
        List<PlayerVSDialogData> dataList = new List<PlayerVSDialogData>();
        if (GameClient.game_client_.conquer_system_.peak_top3_ != null && GameClient.game_client_.conquer_system_.peak_top3_.getTop3() != null)
        {
            for (int i = 0; i < GameClient.game_client_.conquer_system_.peak_top3_.getTop3().Count; i++)
            {
                PlayerVSDialogData vsData = PubMethod.GetVSDialogData(GameClient.game_client_.conquer_system_.peak_top3_.getTop3()[i]);
                if (vsData != null)
                {
                    dataList.Add(vsData);
                }
            }
        }
        ShowMode(dataList);
    }
    /// <summary>
    /// 展示主界面的战斗界面
    /// </summary>
    void OpenConquerFightUI_Join()
    {
        // Only for a signed-up player during JOIN.
        if (GameClient.game_client_.conquer_system_.getStage()!=EConquerStage.EConquerStage_JOIN ||
            GameClient.game_client_.conquer_system_.getSelfJoined() == false)
            return;
        // Rows from both pools are destroyed, so no earlier battle rows remain under FightList
        // next to the single pre-match row.
        if (m_ConquerApplyFightInfoList != null)
        {
            for (int i = 0; i < m_ConquerApplyFightInfoList.Count; i++)
            {
                if (m_ConquerApplyFightInfoList[i] != null)
                {
                    m_ConquerApplyFightInfoList[i].Destroy();
                }
            }
            m_ConquerApplyFightInfoList.Clear();
        }
		if (m_ConquerFightInfoList != null)
		{
			for (int i = 0; i < m_ConquerFightInfoList.Count; i++)
			{
				if (m_ConquerFightInfoList[i] != null)
				{
					m_ConquerFightInfoList[i].Destroy();
				}
			}
			m_ConquerFightInfoList.Clear();
		}
        DateTime startTime = GameClient.getDateTime((double)GameClient.game_client_.conquer_system_.getConquerConf().conquer_begin_time_);
        Label_State.text ="[ffff00]比赛将在"+ startTime.Hour.ToString("00") + ":" + startTime.Minute.ToString("00") + "准时开始,工作人员正在努力准备中[-]";
        Label_ShengLv.text = "胜率:暂无";
        Label_ZhanKuang.text = "战况:暂无";
        Label_JiFen.text = "积分:暂无";
        // The embattle button is active while partyOverTime is above zero; once it reaches zero,
        // the second button takes its place.
        if (partyOverTime > 0)
        {
            BuZhenBtn_1.SetActive(true);
            BuZhenBtn_2.SetActive(false);
        }
        else
        {
            BuZhenBtn_1.SetActive(false);
            BuZhenBtn_2.SetActive(true);
        }
		if (m_ConquerApplyFightInfoList != null)
		{
            m_ConquerApplyFightInfoList.Clear();
            // Only the first card of the player's formation is shown, in a single row at index 0.
            // With an empty formation no row and no timer are created.
            if (GameClient.game_client_.conquer_system_.getMyFormation().cards_.Count > 0)
            {
                GameObject go = PubMethod.GetInstanceGObyPath("ConquerSys/ConquerSysFighrItem", FightList);
                ConquerApplyFightInfo c = new ConquerApplyFightInfo(go, m_callBack);
                m_ConquerApplyFightInfoList.Add(c);
                m_ConquerApplyFightInfoList[0].SetCardInfo(GameClient.game_client_.conquer_system_.getMyFormation().cards_[0], 0);
                // Stops any earlier join countdown and paints the time once straight away. After
                // that a repeat timer with interval 1 is started only while partyOverTime_0 is
                // still positive.
                if (m_FightUI_JoinMatchTimeTimeId != -1)
                {
                    TimerHelper.KillTimer(m_FightUI_JoinMatchTimeTimeId);
                    m_FightUI_JoinMatchTimeTimeId = -1;
                }
                RefreshMatchTime();
                if (partyOverTime_0 > 0)
                {
                    if (m_FightUI_JoinMatchTimeTimeId != -1)
                    {
                        TimerHelper.KillTimer(m_FightUI_JoinMatchTimeTimeId);
                        m_FightUI_JoinMatchTimeTimeId = -1;
                    }
                    m_FightUI_JoinMatchTimeTimeId = TimerHelper.SetRepeatTimer(RefreshMatchTime, (int)(1));
                }
                else
                {
                    TimerHelper.KillTimer(m_FightUI_JoinMatchTimeTimeId);
                    m_FightUI_JoinMatchTimeTimeId = -1;
                }
            }
			
		}
		// Repositioning waits a frame in the coroutine because the row was only just instantiated.
		EldaRaCore.GetIntance().StartCoroutine(rePos());
		ConquerMainUI.SetActive(true);
		ConquerApplyUI.SetActive(false);
		ConquerFightUI.SetActive(true);
        ConquerBetUI.SetActive(false);
		ConquerDiagramUI.SetActive(false);
		ConquerLogUI.SetActive(false);

    }
	/// <summary>
	/// 刷新比赛时间
	/// </summary>
	void RefreshMatchTime()
	{
		// Timer callback that stops itself when the fight view is no longer active in the
		// hierarchy or the start countdown has run out. Otherwise it writes the remaining seconds
		// into the single pre-match row.
		if (ConquerFightUI.activeInHierarchy == false)
		{
			TimerHelper.KillTimer(m_FightUI_JoinMatchTimeTimeId);
			m_FightUI_JoinMatchTimeTimeId = -1;
			return;
		}
		if (partyOverTime_0 <= 0)
		{
			TimerHelper.KillTimer(m_FightUI_JoinMatchTimeTimeId);
			m_FightUI_JoinMatchTimeTimeId = -1;
			return;
		}
		if (m_ConquerApplyFightInfoList == null)
			return;
		
		if (m_ConquerApplyFightInfoList.Count>0 && m_ConquerApplyFightInfoList != null && m_ConquerApplyFightInfoList.Count>0)
		{
			m_ConquerApplyFightInfoList[0].SetTime(partyOverTime_0);
		}
	}
	/// <summary>
	/// 刷新比赛时间
	/// </summary>
	void RefreshMatchTime_Fight()
	{
        // The eliminated text written by OpenConquerFightUI takes priority: once it is shown, the
        // embattle button stays swapped out even while the embattle countdown still runs. The
        // comparison works only while both strings stay identical.
        if(Label_State.text == "您已被淘汰,很遗憾离场")
        {
            BuZhenBtn_1.SetActive(false);
            BuZhenBtn_2.SetActive(true);
        }
        else if (partyOverTime > 0)
        {
            BuZhenBtn_1.SetActive(true);
            BuZhenBtn_2.SetActive(false);
        }
        else
        {
            BuZhenBtn_1.SetActive(false);
            BuZhenBtn_2.SetActive(true);
        }

		// The timer stops itself once the fight view is hidden.
		if (ConquerFightUI.activeInHierarchy == false)
		{
			TimerHelper.KillTimer(m_FightUI_MatchTimeTimeId);
			m_FightUI_MatchTimeTimeId = -1;
			return;
		}
		// When the prepare countdown reaches zero the timer is killed, but this last tick still
		// falls through and writes 0 into the first row.
		if (partyOverTime_Fight <= 0)
		{
			TimerHelper.KillTimer(m_FightUI_MatchTimeTimeId);
			m_FightUI_MatchTimeTimeId = -1;
		}
		if (m_ConquerFightInfoList != null && m_ConquerFightInfoList.Count > 0)
		{
			m_ConquerFightInfoList[0].SetTime(partyOverTime_Fight);
		}
	}
	/// <summary>
	/// 展示主界面的战斗界面
	/// </summary>
	void OpenConquerFightUI()
	{
        // Builds the fight view during ELIMINATION or PEAK. The state label comes from the current
        // round's battle, and each battle gets one pooled row: peak battles first, then
        // elimination battles, each list walked from its last index to its first. Wins, losses and
        // score are totalled over finished battles, and a countdown timer starts at the end.
        if (GameClient.game_client_.conquer_system_.getSelfJoined() == false)
        {
            return;
        }
		if (GameClient.game_client_.conquer_system_.getStage()!=EConquerStage.EConquerStage_ELIMINATION 
			&& GameClient.game_client_.conquer_system_.getStage() != EConquerStage.EConquerStage_PEAK)
		{
			return;
		}
		if (m_ConquerApplyFightInfoList != null)
		{
			for (int i = 0; i < m_ConquerApplyFightInfoList.Count; i++)
			{
				if (m_ConquerApplyFightInfoList[i] != null)
				{
					m_ConquerApplyFightInfoList[i].Destroy();
				}
			}
			m_ConquerApplyFightInfoList.Clear();
		}
		// The label starts empty and stays empty when no battle matches the current round; the
		// elimination checks further down rely on that.
		Label_State.text = string.Empty;
		if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.EConquerStage_ELIMINATION)
		{
			Label_State.text = string.Empty;
			if(GameClient.game_client_.conquer_system_.getElimBattles()!=null)
			{
				for (int i = 0; i < GameClient.game_client_.conquer_system_.getElimBattles().Count; i++)
				{
					if (GameClient.game_client_.conquer_system_.getElimBattles()[i].base_info_.round_ == GameClient.game_client_.conquer_system_.round_)
					{
						SetStateText(Label_State, GameClient.game_client_.conquer_system_.getStage(),
                                     GameClient.game_client_.conquer_system_.round_,
                                     GameClient.game_client_.conquer_system_.getElimBattles()[i].base_info_.status_);
						break;
					}
				}
			}
		}
		else if(GameClient.game_client_.conquer_system_.getStage() == EConquerStage.EConquerStage_PEAK)
		{
			Label_State.text = string.Empty;
			if (GameClient.game_client_.conquer_system_.getPeakBattles() != null)
			{
				for(int i = 0;i < GameClient.game_client_.conquer_system_.getPeakBattles().Count;i++)
				{
					if (GameClient.game_client_.conquer_system_.getPeakBattles()[i].base_info_.round_ ==GameClient.game_client_.conquer_system_.round_)
					{
						SetStateText(Label_State, GameClient.game_client_.conquer_system_.getStage(),
                                     GameClient.game_client_.conquer_system_.round_, 
                                     GameClient.game_client_.conquer_system_.getPeakBattles()[i].base_info_.status_);
						break;
					}
				}
			}
		}    
        if (partyOverTime > 0)
        {
            BuZhenBtn_1.SetActive(true);
            BuZhenBtn_2.SetActive(false);
        }
        else
        {
            BuZhenBtn_1.SetActive(false);
            BuZhenBtn_2.SetActive(true);
        }
		int score=0;
		int victory=0;
		int lost=0;
		// All pooled rows are hidden before refilling. validIndex hands them out again in order,
		// and new rows are instantiated only when the pool runs out.
		for (int i = 0; i < m_ConquerFightInfoList.Count; i++)
		{
			m_ConquerFightInfoList[i].gameObject.SetActive(false);
		}
        // validCount records the pool size before refilling, so a grid reposition is scheduled
        // only when new rows were added.
        int validCount = m_ConquerFightInfoList.Count;
        int validIndex = 0;;
        if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.EConquerStage_PEAK)
        {
            List<ConquerBattleInfo> list = GameClient.game_client_.conquer_system_.getPeakBattles();
            if (list != null)
            {
                if (list.Count > 0)
                {
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
						ConquerFightInfo c = null;
                        if(validIndex < m_ConquerFightInfoList.Count)
                        {
							c = m_ConquerFightInfoList[validIndex];
                        }
                        else
                        {
                            GameObject go = PubMethod.GetInstanceGObyPath("ConquerSys/ConquerSysFighrItem", FightList);
							c = new ConquerFightInfo(go, m_callBack);
							m_ConquerFightInfoList.Add(c);
                        }
						validIndex++;
                        if (c != null)
                        {
                            c.SetCardInfo(list[i], i);
                        }
                        // Only finished battles count. The status of unit1_ decides the outcome
                        // (WIN adds a victory, LOSE a loss, any other status neither), and every
                        // finished battle adds its score.
                        if (list[i].base_info_.status_ == EConquerBattleStatus.EConquerBattleStatus_END)
                        {
                            if (list[i].unit1_.status_ == EConquerUnitStatus.EConquerUnitStatus_WIN)
                            {
                                victory++;
                            }
                            else if (list[i].unit1_.status_ == EConquerUnitStatus.EConquerUnitStatus_LOSE)
                            {
                                lost++;
                            }
                            score+=list[i].result_.score_;
                        }
                    }
                }
            }
        }
        if (GameClient.game_client_.conquer_system_.getElimBattles() != null)
        {
            if (GameClient.game_client_.conquer_system_.getElimBattles().Count > 0)
            {
                List<ConquerBattleInfo> list = GameClient.game_client_.conquer_system_.getElimBattles();
                if (list != null)
                {

                    for (int i = list.Count - 1; i >= 0; i--)
                    {
						ConquerFightInfo c = null;
						if (validIndex < m_ConquerFightInfoList.Count)
						{
							c = m_ConquerFightInfoList[validIndex];
						}
						else
						{
							GameObject go = PubMethod.GetInstanceGObyPath("ConquerSys/ConquerSysFighrItem", FightList);
							c = new ConquerFightInfo(go, m_callBack);
							m_ConquerFightInfoList.Add(c);
						}
						validIndex++;
                        if (c != null)
                        {
                            c.SetCardInfo(list[i], i);
                        }
                        if (list[i].base_info_.status_ == EConquerBattleStatus.EConquerBattleStatus_END)
                        {
                            if (list[i].unit1_.status_ == EConquerUnitStatus.EConquerUnitStatus_WIN)
                            {
                                victory++;
                            }
                            else if (list[i].unit1_.status_ == EConquerUnitStatus.EConquerUnitStatus_LOSE)
                            {
                                lost++;
                            }
                            score += list[i].result_.score_;
                        }
                    }

                }
            }
        }
        // No battle matched the current round. During ELIMINATION, three or more losses show the
        // eliminated message and swap the embattle button; fewer losses say the player's
        // elimination matches are over and the top-eight result is pending. During PEAK an empty
        // label always shows the eliminated message.
        if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.EConquerStage_ELIMINATION
            && Label_State.text == string.Empty)
        {
            if (lost >= 3)
            {
                BuZhenBtn_1.SetActive(false);
                BuZhenBtn_2.SetActive(true);
                Label_State.text = "您已被淘汰,很遗憾离场";
            }
            else
            {
                Label_State.text = "您的淘汰赛程已结束，请等待8强赛晋级结果";
            }
            
        }
        else if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.EConquerStage_PEAK
            && Label_State.text == string.Empty)
        {
            BuZhenBtn_1.SetActive(false);
            BuZhenBtn_2.SetActive(true);
            Label_State.text = "您已被淘汰,很遗憾离场";
        }
		Label_ZhanKuang.text = string.Format("[ffff00]战况:[ffff00]{0}胜{1}负[-]",victory,lost);
		Label_JiFen.text = string.Format("积分:[ffff00]{0}[-]",score);
		// The win rate is a whole percent, truncated: 3 wins and 1 loss give 3/4*100 = 75, and 2
		// wins and 1 loss give 66.67, shown as 66. With no wins the division is skipped, which
		// also avoids 0/0 when no battle has finished.
		float sl = 0.0f;
		if (victory <= 0)
		{
			sl = 0.0f;
		}
		else
		{
			sl = (float)victory / (float)(victory + lost) * 100;
		}
		Label_ShengLv.text = "胜率:[ffff00]" + ((int)sl).ToString() + "%[-]";
		// A reposition is needed only when rows were appended, because reused rows keep their grid
		// positions.
		if(validCount != m_ConquerFightInfoList.Count)
		{
			EldaRaCore.GetIntance().StartCoroutine(rePos());
		}
		
		ConquerMainUI.SetActive(true);
		ConquerApplyUI.SetActive(false);
		ConquerFightUI.SetActive(true);
		ConquerLogUI.SetActive(false);
        ConquerBetUI.SetActive(false);
		ConquerDiagramUI.SetActive(false);
		ConquerLogUI.SetActive(false);
		// With no rows no timer starts. Otherwise the countdown is painted once and then repeated
		// every interval of 1 while partyOverTime_Fight is positive; each tick also re-evaluates
		// the embattle buttons.
		if (m_ConquerFightInfoList.Count > 0)
		{
			if (m_FightUI_MatchTimeTimeId != -1)
			{
				TimerHelper.KillTimer(m_FightUI_MatchTimeTimeId);
				m_FightUI_MatchTimeTimeId = -1;
			}
			RefreshMatchTime_Fight();
			if (partyOverTime_Fight > 0)
			{
				if (m_FightUI_MatchTimeTimeId != -1)
				{
					TimerHelper.KillTimer(m_FightUI_MatchTimeTimeId);
					m_FightUI_MatchTimeTimeId = -1;
				}
				m_FightUI_MatchTimeTimeId = TimerHelper.SetRepeatTimer(RefreshMatchTime_Fight, (int)(1));
			}
			else
			{
				TimerHelper.KillTimer(m_FightUI_MatchTimeTimeId);
				m_FightUI_MatchTimeTimeId = -1;
			}
		}

	

	}

	/// <summary>
	/// Waits one frame so newly instantiated rows belong to the grid before Reposition lays them
	/// out.
	/// </summary>
	IEnumerator rePos()
	{
		yield return 0;
		if (FightList_UIGrid != null)
		{
			FightList_UIGrid.repositionNow = true;
			FightList_UIGrid.Reposition();
		}
	}
    /// <summary>
    /// Same one-frame delay as rePos, for the bet grid.
    /// </summary>
    IEnumerator rePos_Bet()
    {
        yield return 0;
        if (BetList_UIGrid != null)
        {
            BetList_UIGrid.repositionNow = true;
            BetList_UIGrid.Reposition();
        }
    }
	/// <summary>
	/// Builds the round status line from a fixed prefix, the round label and a status suffix for
	/// IMMINENT, FIGHT or END. The elimination table is used when the stage is ELIMINATION and the
	/// peak table for any other stage. Unknown rounds or statuses add nothing, so ELIMINATION round
	/// 3 in FIGHT gives prefix + third-round label + in-progress text, while round 12 in
	/// ELIMINATION gives the prefix and status only.
	/// </summary>
	void SetStateText(UILabel label,EConquerStage stage_,byte round_,EConquerBattleStatus status_)
	{
		string content = "[ffff00]当前:[-]三国争霸";
		if (stage_ == EConquerStage.EConquerStage_ELIMINATION)
		{
			if (m_RoundEliminationDic.ContainsKey(round_))
			{
				content += m_RoundEliminationDic[round_];
			}
		}
		else
		{
			if (m_RoundPeakDic.ContainsKey(round_))
			{
				content += m_RoundPeakDic[round_];
			}
		}
		if (status_ == EConquerBattleStatus.EConquerBattleStatus_IMMINENT)
		{
			content += "比赛正在准备中...";
		}
		else if (status_ == EConquerBattleStatus.EConquerBattleStatus_FIGHT)
		{
			content += "比赛正在进行中...";
		}
		else if (status_ == EConquerBattleStatus.EConquerBattleStatus_END)
		{

			content += "比赛已结束";
		}
		label.text = content;
	}

	/// <summary>
	/// 展示主界面的战斗回顾界
	/// </summary>
	/// <param name="logList"></param>
	/// <param name="logRound"></param>
	void OpenConquerLogUI(List<SConquerLogInfo> logList = null, int logIndex = 0,byte logRound = 0)
	{
		// The offset is stored before the stage check, so it is kept even when the method returns
		// early.
		m_logIndex = logIndex;
		EConquerBattleStatus status = EConquerBattleStatus.EConquerBattleStatus_IMMINENT;
		if (GameClient.game_client_.conquer_system_.getStage() != EConquerStage.EConquerStage_ELIMINATION)
		{
			return;
		}
		//1.赛外时间
		Label_Time_Log.text = string.Empty;
		Label_State_Log.text = string.Empty;
		//战斗状态
		if(GameClient.game_client_.conquer_system_.getElimBattles()!=null)
		{
			// The status line follows the battle of the current round. When there is none, it
			// falls back to IMMINENT while the prepare countdown runs and to FIGHT once it is 0.
			for (int i = 0; i < GameClient.game_client_.conquer_system_.getElimBattles().Count; i++)
			{
				if (GameClient.game_client_.conquer_system_.getElimBattles()[i].base_info_.round_ == GameClient.game_client_.conquer_system_.round_)
				{
					SetStateText(Label_State_Log, GameClient.game_client_.conquer_system_.getStage(), GameClient.game_client_.conquer_system_.round_, GameClient.game_client_.conquer_system_.getElimBattles()[i].base_info_.status_);
					status = GameClient.game_client_.conquer_system_.getElimBattles()[i].base_info_.status_;
					break;
				}
			}
		}
		if (Label_State_Log.text == string.Empty)
		{
			if (partyOverTime_Fight > 0)
			{

				SetStateText(Label_State_Log, GameClient.game_client_.conquer_system_.getStage(),
				                  GameClient.game_client_.conquer_system_.round_,
				                  EConquerBattleStatus.EConquerBattleStatus_IMMINENT);
			}
			else
			{
				SetStateText(Label_State_Log, GameClient.game_client_.conquer_system_.getStage(),
				                  GameClient.game_client_.conquer_system_.round_,
				                  EConquerBattleStatus.EConquerBattleStatus_FIGHT);
			}
			
		}
		//偏移淘汰赛时清除
		if (logIndex <= 20)
		{
			//清除
			for (int i = 0; i < LogList.transform.childCount; i++)
			{
				// Offsets up to 20 count as the first page: existing rows are destroyed and a
				// title row for logRound is added, while larger offsets append to the current
				// list. Object.Destroy takes effect only at the end of the frame, so childCount
				// and GetChild(i) stay stable through this loop, and SetActive(false) hides each
				// child at once.
				GameObject go = LogList.transform.GetChild(i).gameObject;
				go.SetActive(false);
				UnityEngine.Component.Destroy(LogList.transform.GetChild(i).gameObject);
			}
			//UI
			GameObject goTitle = PubMethod.GetInstanceGObyPath("ConquerSys/ConquerSysLogTitleItem", LogList);
			UILabel titleDescribe = TGCommonFunc.GetComponentByName<UILabel>(goTitle, "Label_Description");
			if (m_RoundEliminationDic.ContainsKey(logRound))
			{
				titleDescribe.text = m_RoundEliminationDic[logRound];
			}
			else
			{
				titleDescribe.text = string.Empty;
			}
		}
		// Each entry gets a randomly picked CONQUER_SYS template, filled with name1_ as {0},
		// name2_ as {1} and score_ as {2}.
		if (logList != null && logList.Count > 0)
		{
			int r = 0;
			string str = string.Empty;
			for (int i = 0; i < logList.Count; i++)
			{
				GameObject go = PubMethod.GetInstanceGObyPath("ConquerSys/ConquerSysLogItem", LogList);
				UILabel describe = TGCommonFunc.GetComponentByName<UILabel>(go, "Label_Description");
				r = UnityEngine.Random.Range(0, m_pvpMatchingTextMap.GetMatchingTextCount((int)MatchingTextType.CONQUER_SYS) - 1);
				str = m_pvpMatchingTextMap.GetMatchingText((int)MatchingTextType.CONQUER_SYS, r);
				// 每次刷取一个随机字符串
				describe.text = string.Format(str, logList[i].name1_, logList[i].name2_, logList[i].score_);
			}
		}
		
		// Only the round being played gets the log request timer, repeating with interval 10;
		// viewing an older round stops it.
		if(logRound == GameClient.game_client_.conquer_system_.round_)
		 {
			 if (m_LogUI_MatchTimeTimeId_0 != -1)
			 {
				TimerHelper.KillTimer(m_LogUI_MatchTimeTimeId_0);              
			 }
			 m_LogUI_MatchTimeTimeId_0 = TimerHelper.SetRepeatTimer(RefreshMatchTime_LogUI_0, (int)(10));
		 }
		else
		{
			TimerHelper.KillTimer(m_LogUI_MatchTimeTimeId_0);
			m_LogUI_MatchTimeTimeId_0 = -1;
		}
		ConquerMainUI.SetActive(true);
		ConquerApplyUI.SetActive(false);
		ConquerFightUI.SetActive(false);
		ConquerDiagramUI.SetActive(false);
		ConquerLogUI.SetActive(true);
        ConquerBetUI.SetActive(false);
		//3.刷新时间
		RefreshMatchTime_LogUI();
		if (partyOverTime_Fight > 0)
		{
			if (m_LogUI_MatchTimeTimeId != -1)
			{
				TimerHelper.KillTimer(m_LogUI_MatchTimeTimeId);
			}
			m_LogUI_MatchTimeTimeId = TimerHelper.SetRepeatTimer(RefreshMatchTime_LogUI, (int)(1));
		}
		else
		{
			TimerHelper.KillTimer(m_LogUI_MatchTimeTimeId);
			m_LogUI_MatchTimeTimeId = -1;
		}

		EldaRaCore.GetIntance().StartCoroutine(rePos_LogUI());
	}
	IEnumerator rePos_LogUI()
	{
		yield return 0;
		if (LogList_UIGrid != null)
		{
			LogList_UIGrid.repositionNow = true;
			LogList_UIGrid.Reposition();
		}
	}
	/// <summary>
	/// Tick of the log request timer. Once the prepare countdown is over, it asks for 20 entries
	/// starting at m_logIndex. It never stops itself; only the handlers that kill
	/// m_LogUI_MatchTimeTimeId_0 end it.
	/// </summary>
	void RefreshMatchTime_LogUI_0()
	{
		//刷新日志数据
		if (partyOverTime_Fight <= 0)
		{
            ConquerSystem.sendConquerLogMessage(m_logIndex, 20);
		}
	}
	/// <summary>
	/// 刷新比赛时间
	/// </summary>
	void RefreshMatchTime_LogUI()
	{
		// Stops itself when the log view is hidden. When the countdown reaches 0 it also stops,
		// and it rebuilds the status line once in the same way as OpenConquerLogUI.
		if (ConquerLogUI.activeInHierarchy == false)
		{
			TimerHelper.KillTimer(m_LogUI_MatchTimeTimeId);
			m_LogUI_MatchTimeTimeId = -1;
			return;
		}
		if (partyOverTime_Fight <= 0)
		{
			TimerHelper.KillTimer(m_LogUI_MatchTimeTimeId);
			m_LogUI_MatchTimeTimeId = -1;

			Label_State_Log.text = string.Empty;
			if (GameClient.game_client_.conquer_system_.getElimBattles() != null)
			{
				for (int i = 0; i < GameClient.game_client_.conquer_system_.getElimBattles().Count; i++)
				{
					if (GameClient.game_client_.conquer_system_.getElimBattles()[i].base_info_.round_ == GameClient.game_client_.conquer_system_.round_)
					{
						SetStateText(Label_State_Log, GameClient.game_client_.conquer_system_.getStage(), GameClient.game_client_.conquer_system_.round_, GameClient.game_client_.conquer_system_.getElimBattles()[i].base_info_.status_);
						break;
					}
				}
			}
			if (Label_State_Log.text == string.Empty)
			{
				if (partyOverTime_Fight > 0)
				{

					SetStateText(Label_State_Log, GameClient.game_client_.conquer_system_.getStage(),
									  GameClient.game_client_.conquer_system_.round_,
									  EConquerBattleStatus.EConquerBattleStatus_IMMINENT);
				}
				else
				{
					SetStateText(Label_State_Log, GameClient.game_client_.conquer_system_.getStage(),
									  GameClient.game_client_.conquer_system_.round_,
									  EConquerBattleStatus.EConquerBattleStatus_FIGHT);
				}

			}
		}
		// The label shows minutes:seconds. TimeSpan.Minutes drops whole hours, so 3725 seconds (1
		// h 2 min 5 s) is shown as 02:05.
		TimeSpan timeSpan = TimeSpan.FromSeconds(partyOverTime_Fight);
		Label_Time_Log.text = string.Format("{0}:{1}", timeSpan.Minutes.ToString("00"),
			timeSpan.Seconds.ToString("00"));
	}
	/// <summary>
	/// Fills the three top-three slots. A slot whose data exists and has a non-empty resource name
	/// gets a character model under the camera's Pos_i anchor, playing its panel idle clip. Other
	/// slots show the placeholder sprite with empty labels. Models are kept across calls and
	/// rebuilt only when the player name in that slot changes.
	/// </summary>
	void ShowMode(List<PlayerVSDialogData> dataList)
    {
        // The preview camera is instantiated once and kept; its Pos_i children are the model
        // anchors.
        if (m_ConquerSysApplyCamera == null)
        {
            GameResourceMgr resourceMgr = EldaRaCore.GetIntance().GetResourceMgr();
            if (resourceMgr != null)
            {
                m_ConquerSysApplyCamera = UnityEngine.GameObject.Instantiate(resourceMgr.GetResourceByPath<GameObject>("ConquerSys/ConquerSysApplyCamera")) as GameObject;

            }
        }
		//取前三名
            for (int i = 0; i < TextureList.Count; i++)
            {
                UILabel labelName = TGCommonFunc.GetComponentByName<UILabel>(TextureList[i], "Label_Name");
                UILabel labelUnionName = TGCommonFunc.GetComponentByName<UILabel>(TextureList[i], "Label_UnionName");
                GameObject modeRole = TGCommonFunc.GetGameObjectByName(TextureList[i], "Texture_Role_" + i);
                GameObject modeNull = TGCommonFunc.GetGameObjectByName(TextureList[i], "Sprite_bg_xu");
                // A slot counts as filled only when dataList reaches index i and that entry names
                // a resource.
                if (dataList != null && i < dataList.Count && dataList[i].resName != string.Empty)
                {
                    TextureList[i].SetActive(true);
                    labelName.text = dataList[i].name;
                    labelUnionName.text = dataList[i].family_name_;
                    modeRole.SetActive(true);
                    modeNull.SetActive(false);
                    string newRes = PubMethod.GetRealModelRes(dataList[i].resName);
                    GameObject PosGo = TGCommonFunc.GetGameObjectByName(m_ConquerSysApplyCamera, "Pos_" + i);
                    if (i < PlayerList.Count)
                    {
                        // GameObject.name serves as the cache key: models are named after their
                        // player, so an unchanged name keeps the existing model.
                        if (PlayerList[i].name.Equals(dataList[i].name) == false)
                        {
							UnityEngine.Object.Destroy(PlayerList[i]);
							GameObject Role = m_characterFactory.CreateCharacter(newRes, dataList[i].fashion, dataList[i].wingId, (int)dataList[i].proId, dataList[i].showFashion, dataList[i].artifactLv, true, true);
							Role.name = dataList[i].name;
							PlayerList[i] = Role;
                        }
                    }
                    else
                    {
						GameObject Role = m_characterFactory.CreateCharacter(newRes, dataList[i].fashion, dataList[i].wingId, (int)dataList[i].proId, dataList[i].showFashion, dataList[i].artifactLv, true, true);
						Role.name = dataList[i].name;
						PlayerList.Add(Role);
                    }

                    // SetParent resets local position, rotation and scale, so the model sits
                    // exactly on the anchor.
                    SetParent(PlayerList[i], PosGo);

                    List<AnimationClip> animlist;
                    animlist = new List<AnimationClip> { 
                    PubMethod.GetSystemCommonAnimClip(newRes, "_Panel_Idle"),            
                };
                    // A new animator controller is built on every call, even for a kept model, and
                    // replaces that slot's previous controller.
                    if (i < m_ControlerList.Count)
                    {
                        m_ControlerList[i] = new TGAnimatorController(PlayerList[i].GetComponent<Animator>(), animlist, "TemplateController");
                    }
                    else
                    {
						m_ControlerList.Add(new TGAnimatorController(PlayerList[i].GetComponent<Animator>(), animlist, "TemplateController"));
                    }
                    m_ControlerList[i].play(newRes + "_Panel_Idle");
                }
                else
                {
                    // The slot frame stays visible in both cases; only the model and the
                    // placeholder are swapped.
                    TextureList[i].SetActive(true);
                    modeRole.SetActive(false);
                    labelName.text = string.Empty;
                    labelUnionName.text = string.Empty;
                    modeNull.SetActive(true);
                }
            }
    }
    /// <summary>
    /// 打开押注界面
    /// </summary>
    public void OpenConquerBetUI()
    {
        // Pools bet rows in the same way as fight rows, and does nothing outside JOIN. Unlike the
        // other views it hides ConquerMainUI as well, leaving only ConquerBetUI visible.
        if(m_ConquerBetInfoList == null)
        {
            m_ConquerBetInfoList = new List<ConquerBetInfo>();
        }
        if (GameClient.game_client_.conquer_system_.getStage()!= EConquerStage.EConquerStage_JOIN)
        {
            return;
        }
        //移除非法数据
        for (int i = 0; i < m_ConquerBetInfoList.Count; i++)
        {
          // Rows beyond the new bet count are destroyed and removed from the list.
          if (i>=GameClient.game_client_.conquer_system_.bet_infos_.Count)
            {
                m_ConquerBetInfoList[i].Destroy();
                // Decrementing i after RemoveAt keeps the loop on the element that shifted into
                // slot i. With 5 rows and 3 bets, index 3 is removed, then the row that moved into
                // index 3 is removed too, leaving 3 rows.
                m_ConquerBetInfoList.RemoveAt(i);
                i--;
            }  
        }
        //初始化数据
        if (GameClient.game_client_.conquer_system_.bet_infos_ != null)
        {
            // Existing rows are refilled in place, and rows beyond the pool are instantiated under
            // BetList and then filled with the same index.
            for(int i = 0;i< GameClient.game_client_.conquer_system_.bet_infos_.Count;i++)
            {
                if (i < m_ConquerBetInfoList.Count)
                {
                    m_ConquerBetInfoList[i].SetBetInfo(GameClient.game_client_.conquer_system_.bet_infos_[i], i);
                }
                else
                {
                    GameObject go = PubMethod.GetInstanceGObyPath("ConquerSys/ConquerSysBetItem", BetList);
                    ConquerBetInfo info = new ConquerBetInfo(go, m_callBack);
                    m_ConquerBetInfoList.Add(info);
                    m_ConquerBetInfoList[i].SetBetInfo(GameClient.game_client_.conquer_system_.bet_infos_[i], i);
                }
            }
        }
        EldaRaCore.GetIntance().StartCoroutine(rePos_Bet());
        ConquerMainUI.SetActive(false);
        ConquerApplyUI.SetActive(false);
        ConquerFightUI.SetActive(false);
        ConquerDiagramUI.SetActive(false);
        ConquerLogUI.SetActive(false);
        ConquerBetUI.SetActive(true);
    }

    /// <summary>
    /// 设置父节点
    /// </summary>
    /// <param name="go"></param>
    /// <param name="parent"></param>
    void SetParent(GameObject go, GameObject parent)
    {
        // With a null parent the object keeps its current parent, and only its local transform is
        // reset.
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// 设置页签选中
    /// </summary>
    /// <param name="id"></param>
	public void SetSelectTabBtn(int id)
	{
		// Also stops the log request timer, so any tab change turns the live log refresh off; Show
		// works around this when it has just started that timer.
		if (m_LogUI_MatchTimeTimeId_0 != -1)
		{
			TimerHelper.KillTimer(m_LogUI_MatchTimeTimeId_0);
			m_LogUI_MatchTimeTimeId_0 = -1;
		}
		for (int i = 0; i < conquerSysTabBtnUIList.Count; i++)
		{
			// Each tab is told whether its id equals the argument, so at most one tab is
			// highlighted and an unmatched id clears them all.
			conquerSysTabBtnUIList[i].Select(id == conquerSysTabBtnUIList[i].id);
		}
	}

	/// <summary>
	/// Tears the panel down. It destroys pooled rows, the top-three models (through the character
	/// factory), the preview camera and the root, kills all four timers and the diagram helper's
	/// timer, and nulls the references. Show returns early afterwards because gameObject is null.
	/// </summary>
	public void Destroy()
	{
        Button_Rank = null;
        Button_Instruction = null;
        m_pvpMatchingTextMap = null;
		//分享内容
		ShareUI = null;
		Btn_ShareCloseBg = null;
		Btn_CloseShare = null;
		BtnShare_1 = null;
		BtnShare_2 = null;
        //押注
        BetList = null;
        BetList_UIGrid = null;
        m_Button_Back_Bet = null;
        //主界面
        m_callBack = null;
		m_Button_Back = null;
		ConquerMainUI = null;
		ConquerApplyUI = null;
		ConquerFightUI = null;
		ConquerDiagramUI = null;
		ConquerLogUI = null;
		ConquerBetUI = null;
		Menus = null;
        //报名相关
        Sprite_renshu = null;
        Label_Num = null;
        Sprite_End = null;
        Button_Apply = null;
        Button_AlreadyApply = null;
        Button_Bet = null;
        Label_Time = null;
        if (TextureList != null)
        {
            for (int i = 0;i < TextureList.Count;i++)
            {
                TextureList[i] = null;
            }
            TextureList.Clear();
            TextureList = null;
        }
        if (PlayerList != null)
        {
            for (int i = 0; i < PlayerList.Count; i++)
            {
                if (m_characterFactory != null)
                {
                    // Models are disposed of through the factory that created them rather than
                    // with Object.Destroy.
                    m_characterFactory.DestroyGameObject(PlayerList[i]);
                }
                PlayerList[i] = null;
            }
            PlayerList.Clear();
            PlayerList = null;
        }
        if (m_ConquerBetInfoList != null)
        {
            for (int i = 0; i < m_ConquerBetInfoList.Count; i++)
            {
                m_ConquerBetInfoList[i].Destroy();
                m_ConquerBetInfoList[i] = null;
            }
            m_ConquerBetInfoList.Clear();
            m_ConquerBetInfoList = null;
        }
        if (m_ControlerList != null)
        {
            for (int i = 0; i < m_ControlerList.Count; i++)
            {
                m_ControlerList[i] = null;
            }
            m_ControlerList.Clear();
            m_ControlerList = null;
        }
        //战斗
        FightList = null;
        FightList_UIGrid = null;
        Label_State = null;
        Label_ShengLv = null;
        Label_ZhanKuang = null;
        Label_JiFen = null;
        BuZhenBtn_1 = null;
        BuZhenBtn_2 = null;
		//战斗回顾
		LogList = null;
		LogList_UIGrid = null;
		Label_State_Log = null;
		Label_Time_Log = null;
		if (conquerSysTabBtnUIList != null)
		{
			for (int i = 0; i < conquerSysTabBtnUIList.Count; i++)
			{
				if (conquerSysTabBtnUIList[i] != null)
				{
					conquerSysTabBtnUIList[i].Destroy();
				}
			}
			conquerSysTabBtnUIList.Clear();
			conquerSysTabBtnUIList = null;
		}
		if (m_ConquerApplyFightInfoList != null)
		{
			for (int i = 0; i < m_ConquerApplyFightInfoList.Count; i++)
			{
				if (m_ConquerApplyFightInfoList[i] != null)
				{
					m_ConquerApplyFightInfoList[i].Destroy();
				}
			}
			m_ConquerApplyFightInfoList.Clear();
			m_ConquerApplyFightInfoList = null; 
		}
		if (m_ConquerFightInfoList != null)
		{
			for (int i = 0; i < m_ConquerFightInfoList.Count; i++)
			{
				if (m_ConquerFightInfoList[i] != null)
				{
					m_ConquerFightInfoList[i].Destroy();
				}
			}
			m_ConquerFightInfoList.Clear();
			m_ConquerFightInfoList = null;
		}
        if (m_ConquerSysApplyCamera != null)
        {
			// DestroyImmediate removes the camera right away rather than at the end of the frame.
			UnityEngine.GameObject.DestroyImmediate(m_ConquerSysApplyCamera);
			m_ConquerSysApplyCamera = null;
		}
        if (m_characterFactory != null)
        {
            m_characterFactory = null;
        }
		// Each timer is killed whatever its stored id is, and the field is then reset to -1.
		TimerHelper.KillTimer(m_FightUI_JoinMatchTimeTimeId);
		TimerHelper.KillTimer(m_FightUI_MatchTimeTimeId);
		TimerHelper.KillTimer(m_LogUI_MatchTimeTimeId);
		TimerHelper.KillTimer(m_LogUI_MatchTimeTimeId_0);
		m_FightUI_MatchTimeTimeId = -1;
		m_FightUI_JoinMatchTimeTimeId = -1;
		m_LogUI_MatchTimeTimeId = -1;
		m_LogUI_MatchTimeTimeId_0 = -1;
		if (m_ConquerDiagramUIInfo != null)
		{
			m_ConquerDiagramUIInfo.KillTimer_Diagram();
			m_ConquerDiagramUIInfo.Destroy();
		}
		if (gameObject != null)
		{
			UnityEngine.Object.Destroy(gameObject);
			gameObject = null;

		}
	}

	/// <summary>
	/// Seconds left in the embattle countdown. The server sends the remaining seconds together with
	/// the Unix timestamp they were valid at, and the client subtracts the seconds elapsed since
	/// then. Both DateTime.Now and the epoch are local times, so their difference gives Unix
	/// seconds.
	/// </summary>
	long partyOverTime
	{
		get
		{	
			//客户端需要每秒读取倒计时，自己还要减去和服务器的时间差
			DateTime dt1 = DateTime.Now; //获得当前系统时间
			
			DateTime dt2 = new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime(); //将其更新成1970年1月1日0时0分0分0秒0微秒
			TimeSpan span = dt1 - dt2; //计算时间差
			long t = GameClient.game_client_.conquer_system_.getEmbattleTime().remain_time_ - ((long)span.TotalSeconds - GameClient.game_client_.conquer_system_.getEmbattleTime().time_stamp_);
			// Example: remain_time_ 300, time_stamp_ 1000 and now 1120 give 300 - 120 = 180.
			// Negative results are clamped to 0, so callers test for > 0 rather than for sign.
			return t >= 0 ? t : 0;
		}
	}
	/// <summary>
	/// Seconds until the matches start, used during JOIN. While the embattle countdown (computed as
	/// in partyOverTime) is positive, the gap between conquer_begin_time_ and join_expire_time_ is
	/// added to it; otherwise it counts down directly to conquer_begin_time_.
	/// </summary>
	long partyOverTime_0
	{
		get
		{	
			//客户端需要每秒读取倒计时，自己还要减去和服务器的时间差
			DateTime dt1 = DateTime.Now; //获得当前系统时间
			
			DateTime dt2 = new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime(); //将其更新成1970年1月1日0时0分0分0秒0微秒
			TimeSpan span = dt1 - dt2; //计算时间差
			long t = GameClient.game_client_.conquer_system_.getEmbattleTime().remain_time_ - ((long)span.TotalSeconds - GameClient.game_client_.conquer_system_.getEmbattleTime().time_stamp_);
			if(t > 0)
			{
				// Example: 200 s of embattle left and a 600 s gap between join expiry and match
				// start give 800. After the embattle countdown ends, a begin time of 5000 with now
				// at 4700 gives 300.
				t += GameClient.game_client_.conquer_system_.getConquerConf().conquer_begin_time_ - GameClient.game_client_.conquer_system_.getConquerConf().join_expire_time_;
			}
			else
			{
				t = GameClient.game_client_.conquer_system_.getConquerConf().conquer_begin_time_ - (long)span.TotalSeconds;
			}
			return t >= 0 ? t : 0;
		}
	}

	/// <summary>
	/// Same computation as partyOverTime but fed by getPrepareTime(); this countdown drives the
	/// fight and log views and the log request timer.
	/// </summary>
	long partyOverTime_Fight
	{
		get
		{	
			//客户端需要每秒读取倒计时，自己还要减去和服务器的时间差
			DateTime dt1 = DateTime.Now; //获得当前系统时间
			
			DateTime dt2 = new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime(); //将其更新成1970年1月1日0时0分0分0秒0微秒
			TimeSpan span = dt1 - dt2; //计算时间差
			long t = GameClient.game_client_.conquer_system_.getPrepareTime().remain_time_ - ((long)span.TotalSeconds - GameClient.game_client_.conquer_system_.getPrepareTime().time_stamp_);
			return t >= 0 ? t : 0;
		}
	}
    /// <summary>
    /// 返回按钮
    /// </summary>
    /// <param name="go"></param>
	void OnBackBtn(GameObject go)
	{
		// Forwards to the callback and ignores the clicked object; the apply and embattle handlers
		// below do the same.
		m_callBack.OnBackBtn();
	}
	void OnApplyBtn(GameObject go)
	{
		m_callBack.OnApplyBtn();
	}

	void ShowKnockoutEmbattle(GameObject go)
	{
		m_callBack.ShowKnockoutEmbattle();
	}
    /// <summary>
    /// Stops the log request timer before handing off to the callback, as ShowRank and ShowExchange
    /// also do.
    /// </summary>
    void ShowConquerBetUI(GameObject go)
    {
		if (m_LogUI_MatchTimeTimeId_0 != -1)
		{
			TimerHelper.KillTimer(m_LogUI_MatchTimeTimeId_0);
			m_LogUI_MatchTimeTimeId_0 = -1;
		}
        m_callBack.ShowConquerBetUI();
    }
    void BetBsck(GameObject go)
    {
        m_callBack.BetBsck();
    }
    void ShowRank(GameObject go)
    {
		if (m_LogUI_MatchTimeTimeId_0 != -1)
		{
			TimerHelper.KillTimer(m_LogUI_MatchTimeTimeId_0);
			m_LogUI_MatchTimeTimeId_0 = -1;
		}
        // This button sends a ranking sync request instead of calling the callback.
        ConquerSystem.sendSyncRankingList();
    }
    void ShowExchange(GameObject go)
    {
		if (m_LogUI_MatchTimeTimeId_0 != -1)
		{
			TimerHelper.KillTimer(m_LogUI_MatchTimeTimeId_0);
			m_LogUI_MatchTimeTimeId_0 = -1;
		}
        m_callBack.ShowExchangeUI();
    }
    /// <summary>
    /// 玩法帮助
    /// </summary>
    /// <param name="go"></param>
    void ShowInstruction(GameObject go)
    {
        // The key Conquer selects which help text the instruction dialog shows.
        string url = "Conquer";
            NPCWordInstructionDialog.GetInstance().ShowExplain(url, null);
    }

    void Btn_ShareClose(GameObject go)
    {
        // Only hides the popup; m_record_id keeps its last value until the next ShowShareUI.
        ShareUI.SetActive(false);
    }
    /// <summary>
    /// 分享到聊天
    /// </summary>
    /// <param name="go"></param>
    void Share_1(GameObject go)
    {
		// Sharing to the family channel needs a family: missing family data or family id 0 shows a
		// prompt instead of sending.
		if (m_record_id > 0 )
		{
			if (GameClient.game_client_.family_data_ == null || GameClient.game_client_.family_data_.family_id_ == 0)
			{
                PublicDialogSys.GetInstance().ShowFlashDialog("您还没有军团，快去加入一个吧。");
				return;
			} 

			// The record id is narrowed to int for the request.
			ConquerSystem.sendConquerShareVideo((int)m_record_id,(int)EChatType.EChatType_Family);
		}
    }
    /// <summary>
    /// 分享到世界聊天
    /// </summary>
    /// <param name="go"></param>
    void Share_2(GameObject go)
    {
		// The world channel has no family check; only the positive record id guard applies.
		if (m_record_id > 0 )
		{
			ConquerSystem.sendConquerShareVideo((int)m_record_id,(int)EChatType.EChatType_World);
		}
    }
}
