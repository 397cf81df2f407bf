/*
 * Builds and drives the chapter screen of the field map. It instantiates a panel prefab under the
 * UI camera, finds its widgets by child name, and sends every click through one handler,
 * buttonClick. The current chapter record in data is the state everything shares. setData or the
 * chapter arrows replace it and call refresh, which slides a new container of field items in and
 * the old one out, rebinds the item buttons, and redraws the stars, chest, letter button and
 * reward tips. Item clicks either open a reward panel or try to enter a field; the game client's
 * check result decides between changing system and flashing a message. A nested dialog class shows
 * one random mini-game event and its rewards.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// 关卡章节界面
public class UIFightFieldChapterPanelScript
{
    // public
    // prefab在资源管理器中的相对路径和名字
    public const string m_FightFieldChapterPanel = "FightFieldMapSys/FightFieldChapterPanel";
    // private
    public GameObject gameObject = null;                   	       ///< 此UI窗体
    private UIButton Button_Back = null;                           ///< 返回按钮
    private GameObject Button_BackLobby = null;                  ///< 返回主界面按钮
    private UISprite Button_Normal = null;                           ///< 普通按钮
    private UISprite Button_Elite = null;                            ///< 精英按钮
    private UIButton Button_LastChapter = null;                    ///< 上一章按钮	
    private UIButton Button_NextChapter = null;                   ///< 下一章按钮	
    /// <summary>
    /// Bound to the child named "Sprite_Gift"; refreshBox also uses its sprite to show the chapter
    /// chest state.
    /// </summary>
    private UIButton Button_Box = null;                                   ///< 领奖箱
    private UILabel Label_Name = null;                                   ///< 标题
    private UISprite Sprite_Map = null;                              ///< 简易地图
    private UISprite Sprite_NameBg = null;                              ///< 名字背景
    private UISprite Sprite_BottmBg = null;                              ///< BottmBg
    private UILabel Label_Star = null;                                   ///< 星数
    /// <summary>
    /// Bound to the child "BoxProgress" and filled with received/total stars in refreshBox.
    /// </summary>
    private UIProgressBar Star_Progress = null;
    private UIButton Button_Letter = null;                                   ///< 信件按钮
    private UITexture Texture_LetterTitle = null;                                   ///< 信件标题
    private UIFightFieldLetterScript letterPanel = null;        ///< 信件界面
    private UIFightFieldRewardScript rewardPanel = null;       ///< 奖励箱界面
    private UIFightFieldRewardTipsPanelScript rewardTipsPanel = null;       ///< 奖励提示界面
    /// <summary>
    /// Both finger hints are hidden in init and at the start of every refresh; only the setData
    /// overload that takes a node ID shows one of them again.
    /// </summary>
    private GameObject FXU_fingerUP = null;                        ///< 手指向上
    private GameObject FXU_fingerDown = null;                        ///< 手指向下

    /// <summary>
    /// Current chapter. Almost every method reads data.id, so setData must run before the arrows,
    /// item clicks, refreshBox or getCurrentChapterId are used.
    /// </summary>
    private FightFieldChapterData data = null;              ///< 章节数据	
    /// <summary>
    /// Container that is sliding out after a chapter change. It is destroyed by deleteOldItems
    /// after the tween, or by destroyCons(0) at the next refresh.
    /// </summary>
    private UIFightFieldConScript lastItemsCon = null;              ///< 上个关卡
    /// <summary>
    /// Created by the first refresh. buttonClick's fallback loop, refreshBox and the setData
    /// overload index its items directly.
    /// </summary>
    private UIFightFieldConScript currentItemsCon = null;              ///< 此关卡
    private FightFieldMapSys m_FightFieldMapSys = null;             ///< 隶属于该系统
    private GameObject Btn_EventList;               ///< 随机事件列表
    private UILabel EventListCount;               ///< 随机事件数量
    private RandomEventUI eventUI;
    /// <summary>
    /// Stored by SetMiniGamesList and handed to eventUI when Btn_EventList is clicked.
    /// </summary>
    private List<GameClient.SEventData> MiniGamesList;
    /// <summary>
    /// Read by CallBack0 to redo the normal/elite button art once the panel is built.
    /// </summary>
    private TGEnum.FightFieldMapType m_mapType;//当前选择的类型
    /// <summary>
    /// Set to true only at the end of CallBack0, after the loaded panel has been fully wired.
    /// </summary>
    public bool isCallBack = false;
    /// <summary>
    /// Static, so it is shared by every instance; set when the player enters a mini-game from
    /// randomEventDialogUI.
    /// </summary>
    public static bool isStartRandomEvent;
    /// <summary>
    /// At most one random-event dialog is kept. ShowRandomEvent destroys the old one before
    /// creating another, and Destory closes it.
    /// </summary>
    private randomEventDialogUI dialogUI;

    public UIFightFieldChapterPanelScript(FightFieldMapSys FightFieldMapSys)
    {
        m_FightFieldMapSys = FightFieldMapSys;
        
        // Builds the panel at once, so all widget fields are set by the time the constructor
        // returns.
        init();
    }

    /// <summary>
    /// Widget lookups go by child name, so the prefab must contain every named child.
    /// transform.Find returns null for a missing child, and reading .gameObject on that null
    /// throws.
    /// </summary>
    private void init()
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath(m_FightFieldChapterPanel, parent);
        Button_Back = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Back");
        Button_Normal = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Button_Normal");
        Button_Elite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Button_Elite");
        Button_LastChapter = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_LastChapter");
        Button_NextChapter = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_NextChapter");
        Button_Box = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Sprite_Gift");
        Button_Letter = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Letter");
        Button_BackLobby = TGCommonFunc.GetGameObjectByName(gameObject,"Button_Lobby");
        Texture_LetterTitle = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_LetterTitle");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Label_Star = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Star");
        Star_Progress = TGCommonFunc.GetComponentByName<UIProgressBar>(gameObject, "BoxProgress");
        Sprite_Map = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Map");
        Sprite_NameBg = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_NameBg");
        Sprite_BottmBg = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_BottomBg");
        
        rewardPanel = new UIFightFieldRewardScript(gameObject.transform.Find("RewardBoxPanel").gameObject);
        letterPanel = new UIFightFieldLetterScript(gameObject.transform.Find("LetterPanel").gameObject);
        rewardTipsPanel = new UIFightFieldRewardTipsPanelScript(gameObject.transform.Find("RewardTipsPanel").gameObject);

        FXU_fingerUP = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_fingerUP");
        FXU_fingerDown = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_fingerDown");
        Btn_EventList = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_EventList");
        // The count label is searched only under Btn_EventList, not across the whole panel.
        EventListCount = TGCommonFunc.GetComponentByName<UILabel>(Btn_EventList, "Label");
        
        // All buttons share one handler, which tells them apart by comparing the clicked
        // GameObject with each stored widget.
        TGCommonFunc.AddBtnMsg(Button_Back.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_Normal.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_Elite.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_LastChapter.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_NextChapter.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_Box.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_Letter.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Btn_EventList,buttonClick);
        TGCommonFunc.AddBtnMsg(Button_BackLobby, buttonClick);

        // HideUI is passed in so the event UI can show or hide the whole chapter panel.
        eventUI = new RandomEventUI(gameObject, HideUI);

        // Finger hints start hidden.
        FXU_fingerUP.SetActive(false);
        FXU_fingerDown.SetActive(false);
    }

    /// <summary>
    /// Callback form for asynchronous loading. It instantiates the loaded object, attaches it under
    /// the UI camera object, repeats most of init's lookups and bindings, and then restores the
    /// map-type button art.
    /// </summary>
    private void CallBack0(UnityEngine.Object obj, params System.Object[] _params)
    {
        // A null load result leaves the panel as it was.
        if (obj == null)
        {
            return;
        }
        gameObject = UnityEngine.Object.Instantiate(obj as UnityEngine.GameObject) as GameObject;
        if(gameObject==null)
        {
            return;
        }

        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        PubMethod.DefineChildPosition(gameObject, parent);
        
        Button_Back = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Back");
        Button_Normal = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Button_Normal");
        Button_Elite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Button_Elite");
        Button_LastChapter = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_LastChapter");
        Button_NextChapter = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_NextChapter");
        Button_Box = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Sprite_Gift");
        Button_Letter = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Letter");
        Button_BackLobby = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Lobby");
        Texture_LetterTitle = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_LetterTitle");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Label_Star = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Star");
        Sprite_NameBg = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_NameBg");
        rewardPanel = new UIFightFieldRewardScript(gameObject.transform.Find("RewardBoxPanel").gameObject);
        letterPanel = new UIFightFieldLetterScript(gameObject.transform.Find("LetterPanel").gameObject);
        rewardTipsPanel = new UIFightFieldRewardTipsPanelScript(gameObject.transform.Find("RewardTipsPanel").gameObject);

        FXU_fingerUP = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_fingerUP");
        FXU_fingerDown = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_fingerDown");
        Btn_EventList = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_EventList");
        EventListCount = TGCommonFunc.GetComponentByName<UILabel>(Btn_EventList, "Label");

        TGCommonFunc.AddBtnMsg(Button_Back.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_Normal.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_Elite.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_LastChapter.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_NextChapter.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_Box.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_Letter.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Btn_EventList, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_BackLobby, buttonClick);

        eventUI = new RandomEventUI(gameObject, HideUI);

        FXU_fingerUP.SetActive(false);
        FXU_fingerDown.SetActive(false);

        // Marks the panel as ready, then reapplies the highlight for the remembered map type.
        isCallBack = true;
        SetCurOpenBtn(m_mapType);
    }

    /// <summary>
    /// Each call with isShow true instantiates another tips prefab as a child of the panel; isShow
    /// false does nothing. Type 21 places it at (272, -374) and type 22 at (464, -374); any other
    /// type leaves the position it was instantiated with.
    /// </summary>
    public void ShowTips(bool isShow,int type)
    {
        if (isShow&&gameObject!=null)
        {
            var prefab = PubMethod.GetInstanceGObyPath("DoubleRevenueSysPrefab/DoubleRevenueTipsFB", gameObject);
            if (prefab!=null)
            {
                if (type == 21)
                {
                    prefab.transform.localPosition = new Vector3(272, -374, 0);
                }
                else if (type == 22)
                {
                    prefab.transform.localPosition = new Vector3(464, -374, 0);
                }
            }
        }
    }
    /// <summary>
    /// Callback given to RandomEventUI and randomEventDialogUI. After Destory clears gameObject it
    /// does nothing.
    /// </summary>
    private void HideUI(bool show)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(show);
        }
    }
	/// 设置当前开启的按钮
	public void SetCurOpenBtn(TGEnum.FightFieldMapType mapType){
		// The selected type gets the plain sprite and the other button gets the "_1" variant. For
		// example, Elite gives Normal "button_guanqia_1_1" and Elite "button_guanqia_2". Both
		// sprites must already be bound.
		Button_Normal.GetComponent<UISprite>().spriteName = mapType ==TGEnum.FightFieldMapType.Normal? "button_guanqia_1":"button_guanqia_1_1";
		Button_Elite.GetComponent<UISprite>().spriteName = mapType ==TGEnum.FightFieldMapType.Elite? "button_guanqia_2":"button_guanqia_2_1";
	}


	/// 按钮回调函数
	private void buttonClick(GameObject btn)
    {
        // Back and Lobby send the same ChangeSys event to the home-land sub-system.
        if (Button_Back != null && btn == Button_Back.gameObject)
        {
            GameEvent _evt = new GameEvent { 
										EvtType =EventMainType.ChangeSys, 
										Para =new ChangeSysPara(true,ESubSys.ESS_HomeLand)
										};
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(_evt);
        }
		else if (Button_Normal != null && btn == Button_Normal.gameObject)
		{
			GameEvent _evt = new GameEvent();
			_evt.EvtType = EventMainType.SystemMessageEvent;
			// The normal/elite tabs do not switch anything locally. They post a system message
			// carrying a FightFieldMapSys constant and leave the change to whoever handles it.
			_evt.Para = FightFieldMapSys.FORCE_JUMPNormal;
			EldaRaCore.GetIntance().GetEventMgr().SendEvent (_evt);
		}
		else if (Button_Elite != null && btn == Button_Elite.gameObject)
		{
			GameEvent _evt = new GameEvent();
			_evt.EvtType = EventMainType.SystemMessageEvent;
			_evt.Para = FightFieldMapSys.FORCE_JUMPEllite;
			EldaRaCore.GetIntance().GetEventMgr().SendEvent(_evt);
		}
		else if (Button_LastChapter != null && btn == Button_LastChapter.gameObject)
        {
            // Previous chapter is id - 1. If it has no record, data is unchanged, but the guide
            // step below still advances. refresh(true) slides the old container to +1280 and
            // brings the new one in from -1280.
            FightFieldChapterDataMap chapterDataMap = TGLocalDataManager.getInstance().GetDataMap<FightFieldChapterDataMap>();
            if (chapterDataMap != null)
            {
                FightFieldChapterData _data = chapterDataMap.getChapterById(data.id - 1);
                if (_data != null)
                {
					data = _data;
					refresh(true);
				}
            }
            GuideSys.GetInstance().ExcuteNextGuide();
        }
		else if (Button_NextChapter != null && btn == Button_NextChapter.gameObject)
        {
            // The chapter must list at least one field, because Enumerable.Last throws on an empty
            // list.
            List<FightFieldData> LstFFD = TGLocalDataManager.getInstance().GetDataMap<FightFieldDataMap>().getFieldsByChapterId(data.id);
            byte _star = 0;
            byte _boxState = 0;
            int _type = 0;
            int _openState = 0;

            GameClient.game_client_.getUserFieldData(Enumerable.Last(LstFFD).id, ref _star, ref _boxState, ref _type, ref _openState);
			// Unlike the previous-chapter branch, a locked next chapter returns before the guide
			// step advances.
			if(!FightFieldMapSys.chapterUnlocked(data.id + 1,data.id,true))
			{
				return;
			}

            FightFieldChapterDataMap chapterDataMap = TGLocalDataManager.getInstance().GetDataMap<FightFieldChapterDataMap>();
            if (chapterDataMap != null)
            {
                FightFieldChapterData _data = chapterDataMap.getChapterById(data.id + 1);
                if (_data != null)
                {
					data = _data;
					// refresh(false) mirrors the slide: the old container leaves to -1280 and the
					// new one enters from +1280.
					refresh(false);
				}
            }
            
            GuideSys.GetInstance().ExcuteNextGuide();
        }
        else if (Button_Box != null && btn == Button_Box.gameObject)
        {
            // Opens the chapter-level reward panel for the chapter currently shown.
            openRewardBox(data);
            GuideSys.GetInstance().ExcuteNextGuide();
        }
        else if (Button_Letter != null && btn == Button_Letter.gameObject)
        {
            showLetter();
        }
        else if(Button_BackLobby==btn)
        {
            GameEvent _evt = new GameEvent
            {
                EvtType = EventMainType.ChangeSys,
                Para = new ChangeSysPara(true, ESubSys.ESS_HomeLand)
            };
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(_evt);
        }
        else if (Btn_EventList == btn)
        {
            // Passes the list last stored by SetMiniGamesList, which is null if it was never
            // called.
            eventUI.Show(MiniGamesList);
        }
        else
        {
			// Any other button is treated as part of an item in the current container. The loop
			// matches either that item's chest or its field button, and items whose GameObject is
			// gone are skipped.
			for(int i=0;i<currentItemsCon.items.Count;i++)
			{
                if(currentItemsCon.items[i]==null || currentItemsCon.items[i].gameObject == null)
                {
                    continue;
                }
				if(btn == currentItemsCon.items[i].Button_Box.gameObject)
				{
					openRewardBox(currentItemsCon.items[i]);
					GuideSys.GetInstance().ExcuteNextGuide();
					break;
				}
				else if(btn == currentItemsCon.items[i].Button_Item.gameObject)
				{
					// A successful entry destroys both containers (type 2), so currentItemsCon
					// stays null until the next refresh.
					bool enterSuccess = enterFightField(currentItemsCon.items[i].data.id);
					if(enterSuccess)
					{
						destroyCons(2);
					}
					break;
				}
			}
        }
    }

    /// <summary>
    /// Replaces the chapter and refreshes using the left-hand slide. On the first call there is no
    /// container yet, so nothing is animated.
    /// </summary>
    public void setData(FightFieldChapterData _data)
    {
        data = _data;
        refresh(true);
    }
    /// <summary>
    /// After the refresh, looks for the item whose server field data has scene_node_id_ equal to
    /// nodeID and points a finger at it. If several items match, the last one wins; if none match,
    /// both hints stay hidden.
    /// </summary>
    public void setData(FightFieldChapterData _data, int nodeID)
    {
        data = _data;
        refresh(true);
        for (int i = 0; i < currentItemsCon.items.Count; i++)
        {
            var fdata = GameClient.game_client_.getFieldData(currentItemsCon.items[i].data.id);
            if (fdata == null)
            {
                continue;
            }
            if (fdata.scene_node_id_ == nodeID)
            {
                Vector3 pos = currentItemsCon.items[i].gameObject.transform.localPosition;
                FXU_fingerUP.SetActive(pos.y > 0);
                FXU_fingerDown.SetActive(pos.y <= 0);
                // The hint sits below-right of items in the upper half and above-left of the rest.
                // For example, an item at (200, 50) shows fingerUP at (290, -70), and one at
                // (-100, -40) shows fingerDown at (-170, 70).
                pos += (pos.y > 0) ? new Vector3(90, -120, 0) : new Vector3(-70, 110, 0);
                FXU_fingerUP.transform.localPosition = pos;
                FXU_fingerDown.transform.localPosition = pos;
            }
        }
    }

    private void refresh(bool left)
	{
        // Hides both hints first, so a plain refresh never leaves a hint pointing at the previous
        // chapter's items.
        FXU_fingerUP.SetActive(false);
        FXU_fingerDown.SetActive(false);
		
		GameEvent _evt = new GameEvent ();
		_evt.EvtType = EventMainType.SystemMessageEvent;
		// The CHANGE_CHAPTER message goes out before any widget is touched.
		_evt.Para = FightFieldMapSys.CHANGE_CHAPTER;
		EldaRaCore.GetIntance().GetEventMgr().SendEvent(_evt);
		
		gameObject.SetActive(true);
		// Closes any open reward panel whenever the chapter changes.
		rewardPanel.gameObject.SetActive(false);
		//有上章
		Button_LastChapter.gameObject.SetActive(FightFieldMapSys.chapterUnlocked(data.id - 1, data.id,false));
        //有下章
        FightFieldChapterData next_chapter_data = TGLocalDataManager.getInstance().GetDataMap<FightFieldChapterDataMap>().getChapterById(data.id + 1);
        // The next arrow shows whenever a next chapter record exists, even if that chapter is
        // locked; the lock is checked on click. The previous arrow instead depends on
        // chapterUnlocked with false as its last argument.
        Button_NextChapter.gameObject.SetActive(next_chapter_data != null);

		Label_Name.text = data.name;
		Sprite_Map.spriteName = data.background;
		/// 精英关
		FightFieldMapData mapData = TGLocalDataManager.getInstance().GetDataMap<FightFieldMapDataMap>().getMapDataByID(data.mapId);
		// An unknown mapId leaves both background sprites as they were.
		if(mapData != null)
		{
			// Normal maps use the chapterNameBg pair; any other type uses the BossStarBg pair.
			Sprite_NameBg.spriteName = mapData.type == TGEnum.FightFieldMapType.Normal ?"chapterNameBg":"BossStarBg";
			Sprite_BottmBg.spriteName = mapData.type == TGEnum.FightFieldMapType.Normal ?"chapterNameBg_1":"BossStarBg_1";
		}

        // On the first refresh the container is created without a tween.
        if (currentItemsCon == null)
        {
			currentItemsCon = new UIFightFieldConScript(gameObject);
			currentItemsCon.data = data;
		}
		else
		{
            // Removes any container still sliding out from an earlier change, so no more than two
            // containers exist at once.
            destroyCons(0);
			float tweenTime = 0.3f;
			lastItemsCon = currentItemsCon;
			// Linear 0.3 s tweens at the fixed height PosY. The old container moves from x 0 to
			// ±1280 while the new one comes in from the opposite side. The coroutine runs on
			// EldaRaCore because this class is not a MonoBehaviour.
			TweenPosition TP_Tween = UITweener.Begin<TweenPosition>(currentItemsCon.gameObject, tweenTime);
            TP_Tween.method = UITweener.Method.Linear;
			TP_Tween.from = new Vector3 (0, UIFightFieldConScript.PosY);
            TP_Tween.to = new Vector3(left ? 1280 : -1280, UIFightFieldConScript.PosY);
            EldaRaCore.GetIntance().StartCoroutine(deleteOldItems(tweenTime));
            
            currentItemsCon = new UIFightFieldConScript(gameObject);
            currentItemsCon.data = data;

            TP_Tween = UITweener.Begin<TweenPosition>(currentItemsCon.gameObject, tweenTime);
            TP_Tween.method = UITweener.Method.Linear;
            TP_Tween.from = new Vector3(left ? -1280 : 1280 , UIFightFieldConScript.PosY);
			TP_Tween.to = new Vector3 (0, UIFightFieldConScript.PosY);
		}
		
		// Item buttons are bound again on every refresh, because each refresh builds a new
		// container.
		for(int i=0;i<currentItemsCon.items.Count;i++)
		{
			TGCommonFunc.AddBtnMsg(currentItemsCon.items[i].Button_Box.gameObject,buttonClick );
			TGCommonFunc.AddBtnMsg(currentItemsCon.items[i].Button_Item.gameObject,buttonClick );
		}
		// Order matters: the chest and stars are redrawn first, then the letter button, which may
		// pop the letter open automatically, and then the reward tips.
		refreshBox();		
		refreshLetterButton();
		refreshRewardTips ();
	}

    /// <summary>
    /// 设置活动信息
    /// </summary>
    public void SetMiniGamesList(List<GameClient.SEventData> MiniGamesList, int count)
    {
		// Does nothing before the panel exists or after Destory. The label shows count as given,
		// not the list's size, and the button is visible only when count is positive.
		if (gameObject != null)
        {
            this.MiniGamesList = MiniGamesList;
            EventListCount.text = count.ToString();
            Btn_EventList.SetActive(count > 0);
        }
    }

    public void refreshBox()
    {
		
        // Each item's mini chest is set from the _openState value the client reports for its
        // field.
        for(int i=0;i < currentItemsCon.items.Count;i++)
		{
			byte _star = 0;
			byte _boxState = 0;
			int _type = 0;
			int _openState = 0;
			GameClient.game_client_.getUserFieldData(currentItemsCon.items[i].data.id, ref _star, ref _boxState, ref _type, ref _openState);
			currentItemsCon.items[i].setMiniBoxState(_openState);
		}
		
        byte _receivedStar = 0;
        byte _totalStar = 0;
		// Scene data is looked up by the chapter id as a string. If none is found, the stars stay
		// 0/0 and the chest state stays 0.
		GameClient.SSceneData sceneData = GameClient.game_client_.getSceneData(data.id.ToString());
		if(sceneData!=null)
		{
			GameClient.game_client_.getSceneTotalStar(sceneData.scene_data_id_,ref _receivedStar,ref _totalStar);
		}
		

        Label_Star.text = _receivedStar + "/" + _totalStar;
        // For example, 12 of 30 stars gives 0.4.
        Star_Progress.value = (float)_receivedStar / (float)_totalStar;

        byte sceneBoxState = 0;
		if(sceneData!=null)
		{
            sceneBoxState = GameClient.game_client_.getSceneChestState(sceneData.scene_data_id_);
		}

        // Chest state 0 gives "box3", any other state gives "box3_1", and "box3" with every star
        // collected becomes "box3_2". For example, 30/30 with state 0 gives box3_2 with the glow;
        // 30/30 with state 1 gives box3_1 with no glow. With no scene data, 0 >= 0 and state 0
        // also select box3_2 with the glow.
        string sprtieTemp = (sceneBoxState == 0) ? "box3" : "box3_1";
        bool showCircle = (_receivedStar >= _totalStar) && (sceneBoxState == 0);
        if (sprtieTemp == "box3" && _receivedStar == _totalStar)
		{
			sprtieTemp = "box3_2";
		}
		
        UISprite sprite = Button_Box.GetComponent<UISprite>();
        sprite.spriteName = sprtieTemp;
        Button_Box.normalSprite = sprtieTemp;
        
        // Both glow effects are found by name on each call. The chest clip "FXU_OpBox_Anim" plays
        // at speed 1 while glowing and is frozen at time 0 otherwise.
        ParticleSystem FXU_LIGHT = TGCommonFunc.GetComponentByName<ParticleSystem>(gameObject, "FXU_LIGHT");
        ParticleSystem FXU_LIGHT02 = TGCommonFunc.GetComponentByName<ParticleSystem>(gameObject, "FXU_LIGHT02");
        Animation animation = Button_Box.gameObject.GetComponent<Animation>();
        if (showCircle)
        {
            FXU_LIGHT.gameObject.SetActive(true);
            FXU_LIGHT02.gameObject.SetActive(true);
            animation["FXU_OpBox_Anim"].speed = 1f;
        }
        else
        {
            FXU_LIGHT.gameObject.SetActive(false);
            FXU_LIGHT02.gameObject.SetActive(false);
            animation["FXU_OpBox_Anim"].time = 0f;
            animation["FXU_OpBox_Anim"].speed = 0f;
        }
		
		refreshRewardTips ();
    }
	//刷新信件按钮
	private void refreshLetterButton() {
		// A letterShowFieldId of 0 means the chapter has no letter, so the button is hidden.
		if(data.letterShowFieldId == 0) {
			Button_Letter.gameObject.SetActive(false);
			return;
		}
		Texture_LetterTitle.mainTexture = null;
		// Clearing mainTexture first means the title is drawn only by the material loaded from the
		// chapter's letterTitleImg.
		Texture_LetterTitle.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>("FightFieldSysTexture/" + data.letterTitleImg);
		
		byte _star = 0;
		byte _boxState = 0;
		int _type = 0;
		int _openState = 0;
		GameClient.game_client_.getUserFieldData(data.letterShowFieldId, ref _star, ref _boxState, ref _type, ref _openState);
		// The _type value, not _openState, is what is cast to the open-state enum here.
		GameClient.EFieldOpenState state = (GameClient.EFieldOpenState)_type;
		// The button is always hidden on this path; the letter only appears automatically.
		Button_Letter.gameObject.SetActive(false);
		// The PlayerPrefs key joins getOnlyStr(), "LetterShow" and the field id. It is written
		// before showLetter, so the letter pops up only the first time that field is seen as
		// opened under that key.
		if (state == GameClient.EFieldOpenState.EFS_OPENED && !PlayerPrefs.HasKey(FightFieldMapSys.getOnlyStr() + "LetterShow" + data.letterShowFieldId)) {
			PlayerPrefs.SetInt(FightFieldMapSys.getOnlyStr() + "LetterShow" + data.letterShowFieldId,1);
			showLetter();	
		}
	}
	/// <summary>
	/// isGuide true only closes an open dialog. A type of -1 does nothing. Any other type replaces
	/// the dialog with a fresh one.
	/// </summary>
	public void ShowRandomEvent(int type, bool isGuide)
	{
        if (isGuide)
        {
            if (dialogUI != null)
            {
                dialogUI.Destroy();
                dialogUI = null;
            }
        }
        else if (type != -1)
		{
			// A new prefab instance is created on every call. Any existing dialog is destroyed
			// first, and the new instance replaces it.
            if (dialogUI != null)
			{
				dialogUI.Destroy();
			}
			// The dialog is a child of this panel and gets HideUI, so entering the mini-game hides
			// the chapter screen.
			var go = PubMethod.GetInstanceGObyPath("FightFieldMapSys/RandomEvent", gameObject);
			dialogUI = new randomEventDialogUI(go, HideUI);
            dialogUI.Show(type);
		}
	}
	
	//刷新章节奖励提示
	private void refreshRewardTips() {
		if(rewardTipsPanel != null) {
			// Tips are computed from the current chapter, so data must be set.
			rewardTipsPanel.checkShow(data);
		}
	}
	
	/// <summary>
	/// Enters the chapter's letter end field. On success it destroys both containers and hides the
	/// panel. Without a chapter or a panel it returns quietly.
	/// </summary>
	public void enterLetterFightField() {
		if(data == null || gameObject == null) {
			return;
		}
		
		bool enterSuccess = enterFightField(data.letterEndFieldId);
		if(enterSuccess) {
			destroyCons(2);
			gameObject.SetActive(false);
		}
	}
	
	///  进入关卡
	private bool enterFightField(int id)
	{
		// Needs both the chapter's scene data and the field's data. If either is missing, it
		// returns false with no message or guide call.
		GameClient.SSceneData sceneData = GameClient.game_client_.getSceneData(data.id.ToString());
		GameClient.SFightFieldData data1 = GameClient.game_client_.getFieldData(id);

        if (data1 != null && sceneData != null)
		{
            // Carries the scene, the field and the item id from FightFieldMapSys into the
            // ChangeSys event.
            PrepareSysPara para = new PrepareSysPara(true, sceneData, data1, FightFieldMapSys.paraData().m_getItemId);

            // The shared scene data is set before the check, so it is updated even when entry is
            // refused.
            EldaRaCore.GetIntance().GetDataMgr().m_sceneData = sceneData;
			int _return = GameClient.game_client_.checkNodeField(sceneData.scene_data_id_, data1.scene_node_id_);
			string str = string.Empty;
			// Check results 0, 1 and 2 all enter. The ChangeSys event is sent first, then the
			// scene is loaded by name, and the method returns true.
			if (_return == 0 || _return == 2 || _return == 1)
			{
				GameEvent _evt = new GameEvent{
											EvtType = EventMainType.ChangeSys, 
											Para = para
											};
				
				EldaRaCore.GetIntance().GetEventMgr().SendEvent(_evt);
                EldaRaCore.EnterScene(sceneData.sceneName_);
                return true;
			}
			else if (_return == 3)
			{
				/// 前置关卡未通关
				if (FightFieldMapSys.paraData().m_difficulty == TGEnum.FightFieldMapType.Elite)
				{
					/// 上一关卡通关没
					byte star = 0;
					byte boxState = 0;
					int type_ = 0;
					int openState = 0;

					/// 不是第一关的情况下
					bool bLastRefresh = false;
					// Elite only: find the nearest earlier normal field. Past the first node, this
					// is the last non-elite field in this chapter with an id below id; otherwise
					// it is the last non-elite field of the previous chapter. bLastRefresh is true
					// when that field has any stars.
					if (data1.scene_node_id_ > 1)
					{
						/// 查找本章关卡
						List<FightFieldData> childData = TGLocalDataManager.getInstance().GetDataMap<FightFieldDataMap>().getFieldsByChapterId(data.id);
						for (int i = childData.Count - 1; i >= 0; i--)
						{
							if (childData[i].type != TGEnum.FightFieldType.Elite && childData[i].id < id)
							{
								GameClient.game_client_.getUserFieldData(childData[i].id, ref star, ref boxState, ref type_, ref openState);
								bLastRefresh = star > 0;
								break;
							}
						}

					}
					else
					{
						/// 查找上章关卡
						List<FightFieldData> childData = TGLocalDataManager.getInstance().GetDataMap<FightFieldDataMap>().getFieldsByChapterId(data.id-1);
						for (int i = childData.Count - 1; i >= 0; i--)
						{
							if (childData[i].type != TGEnum.FightFieldType.Elite)
							{
								GameClient.game_client_.getUserFieldData(childData[i].id, ref star, ref boxState, ref type_, ref openState);
								bLastRefresh = star > 0;
								break;
							}
						}
					}

					// Reads the stars of the field whose id is 50 below id. If the earlier normal
					// field is cleared but this one has no stars, a message naming
					// data1.fieldName_ flashes and the method returns false without calling
					// WrongGuide.
					GameClient.game_client_.getUserFieldData(id - 50, ref star, ref boxState, ref type_, ref openState);
					if (bLastRefresh && star <= 0)
					{
						str = string.Format("前置关卡未通关,通关主线{0}可解锁当前精英关卡", data1.fieldName_);
						PublicDialogSys.GetInstance().ShowFlashDialog(str);
						return false;
					}
					
				}
				// Otherwise the refusal message depends on difficulty. Results other than 0 to 3
				// and 5 leave str empty but still reach the flash and WrongGuide below.
				str = (FightFieldMapSys.paraData().m_difficulty == TGEnum.FightFieldMapType.Normal) ?
					"当前关卡未开启哦！" :
					"通过前置关卡才可开启哦！";
				
			}
			else if (_return == 5)
			{
				/// 玩家等级不够
				str = "主角等级需达到" + data1.need_level_ + "级开启";
			}
			// Every refusal that reaches this point reports a wrong guide step and flashes str.
			GuideSys.GetInstance().WrongGuide();
			PublicDialogSys.GetInstance().ShowFlashDialog(str);
		}
		return false;
	}
	
	/// 箱子宝箱界面
	private void openRewardBox(UIFightFieldItemScript item)
	{
		// Hides the circles above all items, then opens the panel with the item's data and
		// mini-chest state.
		if(item == null)
			return;
		showBtnCircle(false);
		rewardPanel.setData(item.data, item.miniBoxState);
	}

    /// <summary>
    /// Needs both the current chapter and the argument; the scene is looked up from the current
    /// chapter's id.
    /// </summary>
    private void openRewardBox(FightFieldChapterData _data)
    {
		if(data == null || _data == null)
			return;
		showBtnCircle(false);

        byte starReceived = 0, Star = 0;
		GameClient.SSceneData sceneData = GameClient.game_client_.getSceneData(data.id.ToString());
		if(sceneData == null)
		{
			return;
		}

        GameClient.game_client_.getSceneTotalStar(sceneData.scene_data_id_, ref starReceived, ref Star);
        // Passes the stars still missing and whether the chest state is 1. For example, 30 total
        // with 18 received passes 12.
        rewardPanel.setData(_data, Star - starReceived, GameClient.game_client_.getSceneChestState(sceneData.scene_data_id_) == 1);
    }

    /// 藏头诗界面
    private void showLetter()
    {
        // The letter is marked complete only when its end field's state is opened and that field
        // has at least one star.
        if (data == null || letterPanel == null)
            return;
        showBtnCircle(false);

        byte _star = 0;
        byte _boxState = 0;
        int _type = 0;
        int _openState = 0;
        GameClient.game_client_.getUserFieldData(data.letterEndFieldId, ref _star, ref _boxState, ref _type, ref _openState);
        GameClient.EFieldOpenState state = (GameClient.EFieldOpenState)_type;
        letterPanel.setData(data, state == GameClient.EFieldOpenState.EFS_OPENED && _star > 0);
    }
	
	///显示/隐藏节点上方的圈圈
	public void showBtnCircle(bool show)
	{
		// Does nothing before the first refresh or after the containers have been destroyed.
		if(currentItemsCon == null || currentItemsCon.items == null)
			return;
		for(int i=0;i<currentItemsCon.items.Count;i++)
		{
			currentItemsCon.items[i].showCircle(show);
		}
	}
	
	/// 获取界面上当前显示的章节ID
	public int getCurrentChapterId()
	{
		// Requires data, which setData sets and Destory clears.
		return data.id;
	}
	
	/// <summary>
	/// Waits for the slide tween to finish, then destroys whatever container lastItemsCon holds at
	/// that moment.
	/// </summary>
	private IEnumerator deleteOldItems(float time)
    {
        yield return new WaitForSeconds(time);
        destroyCons(0);
    }
	
	/// <summary>
	/// Type 0 destroys the outgoing container, 1 the current one, and 2 both; any other value does
	/// nothing. Each reference is nulled even if it was already null.
	/// </summary>
	private void destroyCons(int type)
	{
		if(type == 0 || type == 2)
		{
			if(lastItemsCon != null)
			{
				lastItemsCon.destroySelf();
			}
			lastItemsCon = null;
		}
	 	if(type == 1 || type == 2)
		{
			if(currentItemsCon != null)
			{
				currentItemsCon.destroySelf();
			}
			currentItemsCon = null;
		}
	}
	
	/// <summary>
	/// Drops widget references, closes the dialog and the letter, reward and tips panels, and
	/// destroys the panel root. After this, HideUI and SetMiniGamesList do nothing and
	/// getCurrentChapterId throws.
	/// </summary>
	public void Destory()
	{
		Button_Back = null;
		Button_BackLobby = null;
		Button_Normal = null;
		Button_Elite = null;
		Button_LastChapter = null;
		Button_NextChapter = null;
		Button_Box = null;
		Label_Name = null;
		Sprite_NameBg = null;
		Label_Star = null;
		Button_Letter = null;
		Texture_LetterTitle = null;
        FXU_fingerUP = null;
        FXU_fingerDown = null;
		data = null;
        if (dialogUI != null)
        {
            dialogUI.Destroy();
            dialogUI = null;
        }
        if (letterPanel != null)
        {
            letterPanel.Destory();
        }
		letterPanel = null;
        if (rewardPanel != null)
        {
            rewardPanel.Destory();
        }
		rewardPanel = null;
        if (rewardTipsPanel != null)
        {
            rewardTipsPanel.Destory();
        }
		rewardPanel = null;
		if( null != gameObject)
		{
			GameObject.Destroy(gameObject);
		}

	    gameObject = null;
	}
    /// <summary>
    /// Wraps one instance of the RandomEvent prefab. Close and the background both destroy it.
    /// Enter hides it, leaves the check system, starts the mini-game chosen by the last Show, hides
    /// the chapter panel, destroys the dialog and sets the static flag.
    /// </summary>
    public class randomEventDialogUI
    {
        private GameObject RandomEvent;
        private UISprite MiniGameName;
        private UISprite MiniGameDesc;
        private UIGrid MiniGameGrid;
        private int MiniGameType;

        public randomEventDialogUI(GameObject go, System.Action<bool> hideFightUI)
        {
            RandomEvent = go;
            MiniGameName = TGCommonFunc.GetComponentByName<UISprite>(RandomEvent, "NameSprite");
            MiniGameDesc = TGCommonFunc.GetComponentByName<UISprite>(RandomEvent, "DescSprite");
            MiniGameGrid = TGCommonFunc.GetComponentByName<UIGrid>(RandomEvent, "Grid");

            var CloseBtn = TGCommonFunc.GetGameObjectByName(RandomEvent, "Btn_Close");
            TGCommonFunc.AddBtnMsg(CloseBtn, delegate (GameObject btn) {
                Destroy();
            });

            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(RandomEvent, "BG"), delegate (GameObject btn) {
                Destroy();
            });

            var Btn_Enter = TGCommonFunc.GetGameObjectByName(RandomEvent, "Btn_Enter");
            TGCommonFunc.AddBtnMsg(Btn_Enter, delegate (GameObject btn) {
                // The dialog is hidden before the mini-game system starts. EnterSys also receives
                // hideFightUI so it can show the chapter panel again later.
                RandomEvent.SetActive(false);
                EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.ELPST_TOMINIGAMES);
                MiniGamesSys.GetInstance().EnterSys(MiniGameType, hideFightUI);
                hideFightUI.Invoke(false);
                Destroy();
                isStartRandomEvent = true;
            });
        }

        /// <summary>
        /// Destroys the prefab instance and clears every widget reference, so Show must not be
        /// called afterwards.
        /// </summary>
        public void Destroy()
        {
            GameObject.Destroy(RandomEvent);
            RandomEvent = null;
            MiniGameName = null;
            MiniGameDesc = null;
            MiniGameGrid = null;
        }

        /// <summary>
        /// Remembers the type for the Enter button, then fills the name and description sprites
        /// from the game cell. Rewards are requested for the cell's m_type and the player's level.
        /// </summary>
        public void Show(int type)
        {
            MiniGameType = type;
            var gamecell = GameClient.game_client_.getSceneGameCell(type);
            var list = GameClient.game_client_.getSceneGameRewardCell(gamecell.m_type, GameClient.game_client_.player_.player_level_, 2);
            MiniGameName.spriteName = gamecell.game_name_img;
            MiniGameDesc.spriteName = gamecell.game_desc_img;

            // Every grid slot is hidden first, then one slot is shown per reward. The grid must
            // have at least list.Count children, because GetChild fails past the child count.
            for (int i = 0; i < MiniGameGrid.transform.childCount; i++)
            {
                MiniGameGrid.transform.GetChild(i).gameObject.SetActive(false);
            }

            for (int i = 0; i < list.Count; i++)
            {
                MiniGameGrid.transform.GetChild(i).gameObject.SetActive(true);
                var itemUI = new ItemNormalUI(MiniGameGrid.transform.GetChild(i).gameObject);
                var itemData = PubMethod.GetItemNormalData(list[i], false, "Plan1");
                itemUI.Show(itemData);
                // nameShow is set after Show has filled the item.
                itemUI.nameShow = false;
            }
        }
    }
}
