/*
 * Runs the training-platform subsystem. Entering loads Scene_EXP asynchronously, asks the server
 * for platform info and shows the platform panel. UpdateSys ticks that panel and turns short taps
 * on a role avatar into a replace-card alert. Server updates for each platform go into a static
 * dictionary that the static helpers and the red-tip check also read. Panels and alerts report
 * back through events: alert answers and string messages of the form name_id switch between the
 * platform panel and the card bag and send setCard or unlock commands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class PracticedProgressData
{
	public int tableIndex;
	public int cardId;
	public int currentExp;
	public int addExpSpeed;
}

public class PracticedSys : SubSysBase, IEventHandler
{
	#region Fields

	private	const	string	Scene_Name = "Scene_EXP";
	/// <summary>
	/// Message names handled by opreatesysyMessage; all except EXIT_SYSTEM carry an id after an
	/// underscore, e.g. ShowPracticedCard_3.
	/// </summary>
	public static string EXIT_SYSTEM = "Exit";
	public static string SHOW_PRACTICED_INFO = "ShowPracticedInfo";
	public static string SHOW_PRACTICED_SCENE = "ShowPracticedScene";
	public static string SHOW_PRACTICED_CARD = "ShowPracticedCard";



	private UIPracticedPanelScript scenePanel;
	private UIPracticedCardBagPanelScript bagPanel;
	private PracticedChangeSysPara changeSysPara;
	/// <summary>
	/// Platform chosen through the card-bag message; the setCard sent after a card is picked uses
	/// it.
	/// </summary>
	private	int	selectPlantformId	=	0;
	/// <summary>
	/// Server platform states keyed by platform_id_. The field is static so GetItemState and
	/// GetHadAddCard work without an instance, and it stays null until the first update or the
	/// first GetHadAddCard call.
	/// </summary>
	private static Dictionary<int, GameClient.SRolePlatform> items = null;

	#endregion	//Fields


	private double timer = 0;
	private Vector3 startMousePosition;
	/// <summary>
	/// Set while the replace alert is open so further taps don't open another; cleared 0.5 seconds
	/// after the alert reports back.
	/// </summary>
	private bool alertShowed = false;

	public PracticedSys() : base(ESubSys.PracticedSys)
	{
		RegisterHandler();
	}

	#region Accessors
	/// <summary>
	/// Guards RequestDataFromServer so its request is sent only once; show() sends the same request
	/// on every entry regardless.
	/// </summary>
	public bool requestedOnLogin
	{
		get;
		set;
	}
	#endregion	//Accessors

	#region Implements of SubSysBase
	
	public void RequestDataFromServer()
	{
		if (!requestedOnLogin)
		{
			EldaRaCore.HandleGMCmd("getPracticedSysInfo");
			requestedOnLogin = true;
		}
	}

	public bool CheckShowRedTips()
	{
		// An empty warning string means the system is open. Platforms are scanned from index 1
		// until getPracticedData returns null, keeping those the player's money and level already
		// allow.
		if (string.IsNullOrEmpty(PubMethod.CheckSysOpenWithWarningString(GameClient.ELimitSystemType.ELST_PRACTICED_SYSTEM, true)))
		{
			List<int> plantformIndexList = new List<int>();
			for (int index = 1;; index++)
			{
				GameClient.SPracticedData practicedData = EldaRaCore.GetIntance().getPracticedData(index);

				if (null == practicedData)
					break;
				if (EldaRaCore.GetIntance().player_.money_ < practicedData.unlcok_money_)
					continue;
				if(EldaRaCore.GetIntance().player_.player_level_ < practicedData.unlcok_level_)
					continue;

				plantformIndexList.Add(index);
			}
			// Without server data, any affordable platform triggers the tip; otherwise one of them
			// must have card_sid_ 0 and state_ 2.
			if (items == null)
			{
				return plantformIndexList.Count > 0;
			}
			else
			{
				foreach (var plantformIndex in plantformIndexList)
				{
					if (items.ContainsKey(plantformIndex) && items[plantformIndex].card_sid_ == 0 && items[plantformIndex].state_ == 2)
					{
						return true;
					}
				}
			}
			
		}

		return false;
	}
	public override void EnterSys(double time, ChangeSysPara _changeSysPara)
	{
		// The loading screen stays up until OnLevelLoaded hides it. The cast yields null for other
		// parameter types, and OnLevelLoaded checks for that.
		LoadingUIMgr.GetInstance().ShowLoading(true, true);
		LoadingUIMgr.GetInstance().SetLoadingProgress(1);
		m_enterTime = m_stateTime = time;
		Time.timeScale = 1;
		changeSysPara = _changeSysPara as PracticedChangeSysPara;
		show();
		EldaRaCore.EnterCheckSys(GameClient.ELimitSystemType.ELST_PRACTICED_SYSTEM);
		GuideSys.GetInstance().CheckGuide(ESubSys.PracticedSys);
	}

	public override void UpdateSys(double time)
	{
		// While the card bag or a tips or info popup is open, nothing ticks and taps are ignored.
		if (bagPanel != null && bagPanel.gameObject != null && bagPanel.gameObject.activeSelf)
		{
			return;
		}
		if (scenePanel != null && scenePanel.gameObject != null && scenePanel.gameObject.activeSelf)
		{
			if (scenePanel.tipsPanel != null && scenePanel.tipsPanel.gameObject.activeSelf)
			{
				return;
			}
			if (scenePanel.infoPanel != null && scenePanel.infoPanel.gameObject.activeSelf)
			{
				return;
			}
			scenePanel.update();
			// Uses Time.deltaTime rather than the time argument, so updateByMinutes runs about
			// once per second of accumulated frame time.
			timer += Time.deltaTime;
			if (timer >= 1)
			{
				timer = 0;
				scenePanel.updateByMinutes();
			}

			// The press records where the touch started; on release, checkHitChapterItem decides
			// whether it was a tap.
			if (Camera.main != null && Input.GetMouseButtonDown(0))
			{
				startMousePosition = Input.mousePosition;
			}
			else if (Input.GetMouseButtonUp(0))
			{
				checkHitChapterItem();
			}



		}



	}

	public override void ExitSys()
	{

		EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.ELST_PRACTICED_SYSTEM);
	
		// The panels are destroyed but the references are kept; show() and the message handler
		// rebuild a panel when its gameObject is null.
		if (scenePanel != null)
		{
			scenePanel.destroy();
		}
		if (bagPanel != null)
		{
			bagPanel.destroy();
		}
	}
	#endregion



	#region Private Methods
	void show()
	{

		EldaRaCore.HandleGMCmd("getPracticedSysInfo");
		timer = 0;
		if (scenePanel == null ||  scenePanel.gameObject == null)
		{
			scenePanel = new UIPracticedPanelScript();
		}


		loadScene();
	}
	protected override void RegisterHandler()
	{
		base.RegisterHandler();

		EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new[]
			{
				EventMainType.FromServer,
				EventMainType.CommonAlertWinEvent,
				EventMainType.SystemMessageEvent,
			});
	}
	/// <summary>
	/// Returns false in every branch.
	/// </summary>
	public bool HandleMessage(GameEvent evt)
	{
		if (evt.EvtType == EventMainType.FromServer)
		{
			FromServerData serverData = evt.Para as FromServerData;
			if (serverData.m_cmd == "HandleSendRolePlatformInfoCmd")
			{
				refreshOneItemState((GameClient.SRolePlatform)serverData.m_paraList[0]);
			}
		}
		else if (evt.EvtType == EventMainType.SystemMessageEvent)
		{
			opreatesysyMessage(evt.Para.ToString());
		}
		else if (evt.EvtType == EventMainType.CommonAlertWinEvent)
		{
			List<object> paraList = evt.Para as List<object>;
			// paraList[0] is the confirm result and paraList[1] the tag given when the alert
			// opened; example: unLockPlantform_4 sends unlcokPlatform 4.
			if (paraList[0].ToString() == "True" && paraList[1].ToString().Contains("unLockPlantform"))
			{
				EldaRaCore.HandleGMCmd("unlcokPlatform " + paraList[1].ToString().Split('_')[1]);
			}
			else if (paraList[0].ToString() == "True" && paraList[1].ToString().Contains("changePlantformPlayer"))
			{
				// Confirming a replace reopens the card bag for that platform by sending the
				// ShowPracticedCard message through the event manager.
				int id = int.Parse(paraList[1].ToString().Split('_')[1]);
				GameEvent abc = new GameEvent();
				abc.EvtType = EventMainType.SystemMessageEvent;
				abc.Para = SHOW_PRACTICED_CARD + "_" + id;
				EldaRaCore.GetIntance().GetEventMgr().SendEvent(abc);
			}
			// Runs whether or not the alert was confirmed, so taps work again after any answer.
			if (paraList[1].ToString().Contains("changePlantformPlayer"))
			{
				EldaRaCore.GetIntance().StartCoroutine(canShowAlertAgain());
			}
		}
		return false;
	}



	private	IEnumerator canShowAlertAgain()
	{
		yield return new WaitForSeconds(0.5f);
		alertShowed = false;
	}
	public	bool	IsHasHandler(GameEvent evt)
	{
		return	false;
	}

	void loadScene()
	{
		EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(Scene_Name, this.OnLevelLoaded);
	}

	void OnLevelLoaded(string levelName)
	{
		// Coming back from the card bag with a chosen card places it on the stored table and shows
		// that table's page.
		if (changeSysPara != null && changeSysPara.m_lastSys == ESubSys.CARDSBAG)
		{
			EldaRaCore.HandleGMCmd("setCard " + changeSysPara.floatTableIndex + " " + changeSysPara.selectCardId);
			GameClient.SPracticedData	practicedData	=	EldaRaCore.GetIntance().getPracticedData(changeSysPara.floatTableIndex);
			if(scenePanel != null && practicedData != null)
			{
				scenePanel.showItemsByPage(practicedData.page_);
			}
			LoadingUIMgr.GetInstance().ShowLoading(false, true);
		}
		if (scenePanel != null)
		{
			scenePanel.showItemsByPage(scenePanel.currentPage);
		}
		//加载完了 
		LoadingUIMgr.GetInstance().ShowLoading(false, true);
	}

	void refreshOneItemState(GameClient.SRolePlatform platformInfo)
	{
		if (platformInfo == null)
			return;

		if (items == null)
		{
			items = new Dictionary<int, GameClient.SRolePlatform>();
		}
		// Overwrites any earlier state for the same platform id, then refreshes the panel items
		// with that guid.
		items[platformInfo.platform_id_] = platformInfo;

		if (scenePanel == null)
			return;

		for (int i = 0; i < scenePanel.items.Count; i++)
		{
			if (scenePanel.items[i].getLocalData().guid_ == platformInfo.platform_id_)
			{
				scenePanel.items[i].refreshServerData();
			}
		}
	}

	public static GameClient.SRolePlatform GetItemState(int itemId)
	{
		if (items == null)
			return null;

		return items.ContainsKey(itemId) ? items[itemId] : null;
	}

	/// <summary>
	/// Lists the cards placed on platforms plus the player's own card; creates an empty dictionary
	/// if no server update has arrived yet.
	/// </summary>
	public static List<int> GetHadAddCard()
	{
		List<int> cardList = new List<int>();
		if (items == null)
		{
			items = new Dictionary<int, GameClient.SRolePlatform>();
		}
		foreach(var item in items.Keys)
		{
			if (items[item].card_sid_ != 0)
			{
				cardList.Add(items[item].card_sid_);
			}
		}
		cardList.Add(GameClient.game_client_.getPlayerCardSid());
		return cardList;
	}
	void checkHitChapterItem()
	{
		if (Camera.main == null || alertShowed)
		{
			return;
		}

		// A release within 5 pixels of the press counts as a tap; larger moves are treated as
		// drags and ignored.
		if (Vector3.Distance(Input.mousePosition, startMousePosition) < 5)
		{
			Ray	ray	=	Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit		hitInfo;

			if (Physics.Raycast(ray, out hitInfo))
			{
				for (int i = 0; i < scenePanel.items.Count; i++)
				{
					if (scenePanel.items[i].role == null)
						continue;
					// Compares the hit object with each platform's role avatar; the first match
					// opens the replace alert tagged changePlantformPlayer_ plus the platform
					// guid.
					if (scenePanel.items[i].role.GetAvatar() == hitInfo.transform.gameObject)
					{
						int platformId = scenePanel.items[i].getLocalData().guid_;
						ResourcesLackSys.GetInstance().ShowFunctionWindow(15, new List<string>() { "当前位置有训练中的武将\n替换会重置已积累的经验" }, null, "提换武将", "changePlantformPlayer_" + platformId);
						alertShowed = true;
						break;
					}
				}
				return;
			}
		}
	}
	///弹出框返回的消息处理
	void opreatesysyMessage(string message)
	{
		// EXIT_SYSTEM needs an exact match; the other messages are matched with Contains and parse
		// the number after the first underscore.
		if (message == EXIT_SYSTEM && scenePanel != null)
		{
			///退出所有界面
			scenePanel.destroy();
			PubMethod.NormalBackToLastSysCall();

		}
		else if (message.Contains(SHOW_PRACTICED_INFO) && scenePanel != null)
		{
			int tableIndex = int.Parse(message.Split('_')[1]);
			scenePanel.showTipsPanel(tableIndex);
		}
		else if (message.Contains(SHOW_PRACTICED_SCENE))
		{
			if (scenePanel == null || scenePanel.gameObject == null)
			{
				scenePanel = new UIPracticedPanelScript();
			}
			if (scenePanel != null && scenePanel.gameObject != null)
			{
				scenePanel.gameObject.SetActive(true);
			}
			if (bagPanel != null && bagPanel.gameObject != null)
			{
				bagPanel.gameObject.SetActive(false);
			}
			// Card id 0 only switches back to the scene and sends no command.
			int cardId = int.Parse(message.Split('_')[1]);
			if (cardId == 0)
			{
				return;
			}
			var gameCard = GameClient.game_client_.card_bag_.getGameCard(cardId);
			if (gameCard == null)
			{
				return;
			}
			GameClient.SUserPlayer userPlayer = EldaRaCore.GetIntance().player_;
			if (userPlayer == null)
			{
				return;
			}
			var expData = EldaRaCore.GetIntance().getPlayerExpData(userPlayer.player_level_);
			if (expData != null)
			{
				// The card is placed only while its level is below the cap for the player's level;
				// otherwise a flash message appears.
				if (gameCard.game_card_.card_level_ < expData.card_level_max_)
				{
					EldaRaCore.HandleGMCmd("setCard " + selectPlantformId + " " + cardId);
				}
				else
				{
					PublicDialogSys.GetInstance().ShowFlashDialog("武将已满级");
				}
			}
			

		}
		else if (message.Contains(SHOW_PRACTICED_CARD))
		{
			if (bagPanel == null || bagPanel.gameObject == null)
			{
				bagPanel = new UIPracticedCardBagPanelScript();
			}
			if (scenePanel != null && scenePanel.gameObject != null)
			{
				scenePanel.gameObject.SetActive(false);
			}
			if (bagPanel != null && bagPanel.gameObject != null)
			{
				bagPanel.gameObject.SetActive(true);
				bagPanel.showCardsByType(GameClient.ECardAttackType.ECAT_EXP);
			}
			// Remembered for the setCard sent when a card is picked.
			selectPlantformId = int.Parse(message.Split('_')[1]);




		}
	}
	#endregion	//Private Methods
}

public class PracticedChangeSysPara : ChangeSysPara
{
	/// <summary>
	/// -1 means no table or card was chosen; OnLevelLoaded uses these values when returning from
	/// the card bag.
	/// </summary>
	public	int	floatTableIndex	=	-1;
	public	int	selectCardId	=	-1;
	public PracticedChangeSysPara(bool forward) : base(forward, ESubSys.PracticedSys){}



	public PracticedChangeSysPara(bool forward, int _floatTableIndex, int _selectCardId) : base(forward, ESubSys.PracticedSys)
	{
		floatTableIndex	=	_floatTableIndex;
		selectCardId	=	_selectCardId;
	}
}

public class UIPracticedBagButtonScript
{
	public GameObject gameObject;

	

	public UIButton btn;
	GameObject Sprite_Enable;
	GameObject Sprite_UnEnable;


	public UIPracticedBagButtonScript(GameObject _obj)
	{
		gameObject = _obj;

		btn = gameObject.GetComponent<UIButton>();

		// Both named children must exist under the button object.
		Sprite_Enable = gameObject.transform.FindChild("Sprite_Enable").gameObject;
		Sprite_UnEnable = gameObject.transform.FindChild("Sprite_UnEnable").gameObject;
	}


	/// <summary>
	/// Toggles the button and swaps the sprites so exactly one of the two shows.
	/// </summary>
	public void setEnabled(bool b)
	{
		btn.isEnabled = b;
		Sprite_Enable.SetActive(b);
		Sprite_UnEnable.SetActive(!b);
	}
}
