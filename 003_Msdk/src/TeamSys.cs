/*
 * Builds the popup panels of the team screen. These are the actions on a member, the activity-goal
 * and auto-match setup, the choice of where to invite players from, the friend or family invite
 * lists and their rows, the accept/reject prompt for an applicant, and the rows for team invites
 * this player has received. Each panel wraps an instantiated GameObject, finds its children by
 * name in the constructor, and sends clicks to one handler that compares the sender by reference.
 * Team actions go out as text commands through EldaRaCore.HandleGMCmd, and the result is reported
 * with flash dialogs. Panels close by destroying or hiding their root, and some first notify the
 * item UI that opened them.
 */
using UnityEngine;
using static GameClient;
using ProtoBuf;
using System.Collections.Generic;

/// <summary>
/// Popup of actions on one team member. Show must run before any button closes the popup, because
/// OnDestroy calls itemUI, and itemUI is only assigned in Show.
/// </summary>
public class PlayerManagerPanel
{
	public GameObject gameObject;
	
	private GameObject Btn_bg;
	private GameObject Btn_SendMsg;
	private GameObject Btn_Friend;
	private GameObject Btn_Captain;
	private GameObject Btn_Kickteam;
	private GameObject Btn_LookLineup;
	
    /// <summary>
    /// The member the popup acts on. p_id_ is the id put into the leader-change, kick and lineup
    /// calls, and playerName_ is used for the friend check and the messages.
    /// </summary>
    private KTeamPartner_Pack data;
	
	private MyTeamItemUI itemUI;
	
	public PlayerManagerPanel(GameObject go, KTeamPartner_Pack data)
	{
		gameObject = go;
        this.data = data;
		
		Btn_bg = TGCommonFunc.GetGameObjectByName(gameObject, "bg");
		Btn_SendMsg = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_SendMsg");
		Btn_Friend = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_AskForFriend");
		Btn_Captain = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Captain");
		Btn_Kickteam = TGCommonFunc.GetGameObjectByName(gameObject, "btn_KickTeam");
		Btn_LookLineup = TGCommonFunc.GetGameObjectByName(gameObject, "btn_LookLineup");
		
		TGCommonFunc.AddBtnMsg(Btn_bg, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_SendMsg, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_Friend, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_Captain, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_Kickteam, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_LookLineup, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
	}
	
	public void Show(MyTeamItemUI itemUI)
	{
		this.itemUI = itemUI;
		// A leader gets the alternate sprite only when the chosen member is the local player. A
		// non-leader always gets it. Only sprites change here, so every button stays clickable.
		if (TeamSysMgr.GetInstance().IsLeader() )
		{
            if (data.p_id_ == ClientImport.getPlayerDBId(game_client_.local_client_id_))
			    BtnEnable();
		}
		else
		{
			BtnEnable();
		}
	}
	
	/// <summary>
	/// One handler serves all six buttons, matched by reference against the cached children.
	/// </summary>
	void buttonClick(GameObject senderObj)
	{
		if (senderObj == Btn_bg)
		{
			OnDestroy();
		}
		else if (senderObj == Btn_SendMsg)
		{
			// Copies the member's pack into a LobbyPlayerInfo and sends a ChangeSys event for the
			// ChatEquipList subsystem with that info as its optional parameter, then closes the
			// popup.
			LobbyPlayerInfo playerInfo = new LobbyPlayerInfo();
			playerInfo.m_dbPlayerID = data.p_id_;
			playerInfo.headIconId = data.head_icon_;
			playerInfo.m_playerLv = data.lev_;
			playerInfo.m_vipLevel = data.vip_;
			playerInfo.m_playerName = data.playerName_;
			playerInfo.faminlyName = data.familyName_;
			ChangeSysPara sysChangepara = new ChangeSysPara(ESubSys.ChatEquipList);
			sysChangepara.optionalParam = playerInfo;
			GameEvent gameEvent = new GameEvent{EvtType = EventMainType.ChangeSys, Para = sysChangepara};
			EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
			OnDestroy();
		}
		else if (senderObj == Btn_Friend)
		{
			// Existing friends are matched by name, not by id. On a match it shows a message and
			// returns early, so the popup stays open.
			var friends = game_client_.friend_sys_.friends_;
			for (int i = 0; i < friends.Count; i++)
			{
                if (friends[i].name_ == data.playerName_)
                {
					PublicDialogSys.GetInstance().ShowFlashDialog("对方已是你的好友");
					return;
				}
			}
            // The friend request is a text command with the raw name appended after a single
            // space.
            EldaRaCore.HandleGMCmd("applyAddFriend " + data.playerName_);
			
			OnDestroy();
		}
		else if (senderObj == Btn_Captain)
		{
            // Leadership is checked again at click time, because Show only restyles the buttons
            // and does not block clicks. A non-leader gets a message and the popup stays open.
            if (TeamSysMgr.GetInstance().IsLeader())
            {
                EldaRaCore.HandleGMCmd("team_change_leader " + data.p_id_);
                PublicDialogSys.GetInstance().ShowFlashDialog("队长转交给" + data.playerName_);
                OnDestroy();
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("只有队长可以执行此操作");
            }
		}
		else if (senderObj == Btn_Kickteam)
		{
            // Same leader check as the captain button. The kick command carries the member's
            // p_id_, and the popup closes only when the command was sent.
            if (TeamSysMgr.GetInstance().IsLeader())
            {
                EldaRaCore.HandleGMCmd("team_kick_partner " + data.p_id_);
                PublicDialogSys.GetInstance().ShowFlashDialog("踢出玩家" + data.playerName_);
                OnDestroy();
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("只有队长可以执行此操作");
            }
		}
		else if (senderObj == Btn_LookLineup)
		{
            // Opening the lineup dialog does not close this popup.
            PublicDialogSys.GetInstance().ShowLineupDialog(data.p_id_);
		}
	}

	/// <summary>
	/// Destroys the root, drops the reference, and then lets the owning item UI change its state.
	/// </summary>
	public void OnDestroy()
	{
		Object.Destroy(gameObject);
		gameObject = null;
		itemUI.ChangeItemType();
	}

	void BtnEnable()
	{
		Btn_Kickteam.GetComponent<UISprite>().spriteName="button_setting_tab_0";
		Btn_Captain.GetComponent<UISprite>().spriteName="button_setting_tab_0";
	}
}




/// <summary>
/// Panel for choosing the team's activity target, the allowed level range and whether auto-match is
/// on. It starts hidden. Show loads the range and rebuilds the scene buttons, and Ok sends the
/// auto-match command.
/// </summary>
public class SetUpGoalPanel
{
	private GameObject gameObject;
	
	private GameObject Btn_Back;
	private GameObject Btn_Ok;
	private GameObject Btn_AllActivity;

	private GameObject Btn_IsSelected;
	private GameObject selecedObj;

	private GameObject Btn_MinAdd;
	private GameObject Btn_MinRem;
	private GameObject Btn_MaxAdd;
	private GameObject Btn_MaxRem;
	
	private UILabel MinInput;
	private UILabel MaxInput;

	private UITable TFDongZhuoTable;

	private UITable BtnsTable;
	
	private GameObject TFDongzhuoArrows;
	private GameObject TFDongZhuo1;
	private GameObject TFDongZhuo2;
	
	/// <summary>
	/// Counts clicks on the auto-match toggle, and its parity is the state: odd means on. It starts
	/// at 1 (on), so two clicks give 3, which is on again.
	/// </summary>
	private int isSelected = 1;
	/// <summary>
	/// Zero means no activity is chosen, and Ok refuses to send while it stays zero.
	/// </summary>
	private int sceneId = 0;
	private int minLv = 0;
	private int maxLv = 0;
	/// <summary>
	/// Bounds for the level steppers, set only by SetScenesIdAndLv and zero until then. Example:
	/// after Show loads 30..50 with no scene chosen, MinRem can step down to 0, while MaxAdd is
	/// refused because 51 &gt; 0.
	/// </summary>
	private int minLvLimit;
	private int maxLvLimit;

	public SetUpGoalPanel(GameObject go)
	{
		gameObject = go;
		Btn_Back = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Back");
		Btn_AllActivity = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_AllActivity");
		Btn_Ok = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_ok");

		Btn_IsSelected = TGCommonFunc.GetGameObjectByName(gameObject, "IsAutomatch");
		selecedObj = TGCommonFunc.GetGameObjectByName(Btn_IsSelected, "Sprite");

		Btn_MinAdd = TGCommonFunc.GetGameObjectByName(gameObject, "minLvJia");
		Btn_MinRem = TGCommonFunc.GetGameObjectByName(gameObject, "minLvJian");
		Btn_MaxAdd = TGCommonFunc.GetGameObjectByName(gameObject, "maxLvJia");
		Btn_MaxRem = TGCommonFunc.GetGameObjectByName(gameObject, "maxLvJian");

		MinInput = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "minLabel");
		MaxInput = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "maxLabel");

		BtnsTable = TGCommonFunc.GetComponentByName<UITable>(gameObject, "BtnsTable");
		
		TGCommonFunc.AddBtnMsg(Btn_Back, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_AllActivity, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_Ok, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_IsSelected, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);

		TGCommonFunc.AddBtnMsg(Btn_MinAdd, LevelLimit, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_MinRem, LevelLimit, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_MaxAdd, LevelLimit, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_MaxRem, LevelLimit, UIButtonMsg.Trigger.OnClick, AudioType.None);

		// Set to on again before the panel is first shown, and the root is hidden until Show.
		isSelected = 1;
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Activates the panel, copies the current range from TeamSysMgr and shows it. The scene
	/// buttons are rebuilt only when the TeamDataMap loads.
	/// </summary>
	public void Show()
	{
		gameObject.SetActive(true);
		minLv = TeamSysMgr.GetInstance().minLv;
		maxLv = TeamSysMgr.GetInstance().maxLv;
		LevelLimitLabelShow();
		TeamDataMap map = TGLocalDataManager.getInstance().GetDataMap<TeamDataMap>();
		if (map != null) 
		{
			// Object.Destroy is deferred to the end of the frame, so childCount and the child
			// indices stay stable while this loop runs.
			for(int j=0;j<BtnsTable.transform.childCount;j++)
			{
				Object.Destroy(BtnsTable.transform.GetChild(j).gameObject);
			}
			// Looks up TeamData by ids 1 to GetCount() inclusive, so the map ids must run
			// contiguously from 1. Each new button receives its entry and this panel.
			for (int i = 1; i <= map.GetCount(); i++) 
			{
				TeamData data = map.GetDataByID(i);
				GameObject go = PubMethod.GetInstanceGObyPath("TeamSys/Btn_Scenes",BtnsTable.gameObject);
				if (go != null)
				{
					ScenesSelected scene = new ScenesSelected(go);
					if (scene != null)
					{
						scene.Show(data,this);
					}
				}
			}
			// Lays out the new buttons once, after all of them are created.
			BtnsTable.Reposition();
		}
		

	}
	
	void buttonClick(GameObject btn)
	{
		if (btn == Btn_Back)
		{
			OnDestroy();
		}
		else if (btn == Btn_AllActivity)
		{
			// Clears the target to scene 0 with range 0..0. This also sets both stepper bounds to
			// 0, and Ok then refuses until a scene is picked.
			SetScenesIdAndLv(0,0,0);
		}
		else if (btn == Btn_Ok)
		{
			if(sceneId == 0)
			{
                PublicDialogSys.GetInstance().ShowFlashDialog("请选择活动目标");
            }
			else
			{
				// Updates the local auto-match flag first, then sends it as 1 or 0 from the
				// parity. Example: isSelected 1, scene 5, range 20..40 sends "team_auto_match 1 1
				// 5 20 40".
				TeamSysMgr.GetInstance().ChangeAutomatch((isSelected % 2) == 1);
				var automatch = isSelected % 2;
				EldaRaCore.HandleGMCmd("team_auto_match 1 " + automatch + " " + sceneId + " " + minLv + " " + maxLv);
				OnDestroy();
			}
		}
		else if (btn == Btn_IsSelected)
		{
			// The checkmark child follows the new parity.
			isSelected++;
			if (isSelected % 2 != 0)
			{
				selecedObj.SetActive(true);
			}
			else
			{
				selecedObj.SetActive(false);
			}
		}
	}
	
	
	/// <summary>
	/// Steps one bound by 1 and refuses any step that would push min above max, min below
	/// minLvLimit, or max above maxLvLimit. Example: at 20..20, MinAdd is refused (21 &gt; 20) and
	/// MaxRem is refused (19 &lt; 20). The labels are refreshed either way.
	/// </summary>
	void LevelLimit(GameObject btn)
	{
		if (btn == Btn_MinAdd)
		{
			if (minLv + 1 > maxLv)
			{
                PublicDialogSys.GetInstance().ShowFlashDialog("最低等级不能高于最高等级");
			}
			else
			{
				minLv++;
			}
		}
		else if (btn == Btn_MinRem)
		{
			if (minLv - 1 < minLvLimit)
			{
                PublicDialogSys.GetInstance().ShowFlashDialog("已经最低");
            }
			else
			{
				minLv--;
			}
		}
		else if (btn == Btn_MaxAdd)
		{
			if (maxLv + 1 > maxLvLimit)
			{
                PublicDialogSys.GetInstance().ShowFlashDialog("已经最高");
            }
			else
			{
				maxLv++;
			}
		}
		else if (btn == Btn_MaxRem)
		{
			if (maxLv - 1 < minLv)
			{
                PublicDialogSys.GetInstance().ShowFlashDialog("最高等级不能低于最低等级");
            }
			else
			{
				maxLv--;
			}
		}
		LevelLimitLabelShow();
	}
	/// <summary>
	/// Writes the current range into the two labels. It does not validate them.
	/// </summary>
	public void LevelLimitLabelShow()
	{
		MinInput.text = minLv + "";
		MaxInput.text = maxLv + "";
	}

	public void OnDestroy()
	{
		Object.Destroy(gameObject);
	}
	/// <summary>
	/// Sets the scene and range, and stores that same range as the stepper bounds. Right after a
	/// selection the range is at its widest: min can rise and max can fall, each only back within
	/// these bounds.
	/// </summary>
	public void SetScenesIdAndLv(int scenesId,int minLv,int maxLv)
	{
		sceneId = scenesId;
		this.minLv = minLv;
		this.maxLv = maxLv;
		LevelLimitLabelShow();
		minLvLimit = minLv;
		maxLvLimit = maxLv;


	}
	
}

/// <summary>
/// Picker for the source of invitations. It is hidden in the constructor and reused rather than
/// destroyed. Show must receive the team UI before any click, because closing calls it.
/// </summary>
public class InvirationPanel
{
	private GameObject gameObject;
	
	private GameObject Btn_Friend;
	private GameObject Btn_Family;
	private GameObject Btn_Nearby;
	private GameObject bg;
	
	/// <summary>
	/// Holds the last picked source. A background click resets it to None, which closes the picker.
	/// </summary>
	private InvirationFriendType invirationType = InvirationFriendType.None;
	private MyTeamSysUI TeamUI;

	private List<GameClient.SPlayerFriendInfo> friendList;
	private List<GameClient.SFamilyPlayer_Pack> familyList;
	public InvirationPanel(GameObject go)
	{
		gameObject = go;
		bg = TGCommonFunc.GetGameObjectByName(gameObject, "bg");
		Btn_Friend = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Friend");
		Btn_Family = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Family");
		Btn_Nearby = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Nearby");
		
		TGCommonFunc.AddBtnMsg(bg, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_Friend, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_Family, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_Nearby, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
		gameObject.SetActive(false);
	}
	
	public void Show(MyTeamSysUI UI)
	{
		gameObject.SetActive(true);
		TeamUI = UI;
		// Marks the team UI's invite button as active while the picker is open. OnDestyoy reverses
		// this.
		TeamUI.ChangeInvirationBtnType(true);
	}
	
	void buttonClick(GameObject btn)
	{
		if (btn == bg)
		{
			invirationType = InvirationFriendType.None;
		}
		else if (btn == Btn_Friend)
		{
			invirationType = InvirationFriendType.Friend;
		}
		else if (btn == Btn_Family)
		{
			invirationType = InvirationFriendType.family;
		}
		else if (btn == Btn_Nearby)
		{
			invirationType = InvirationFriendType.Nearby;
		}
		ChangeInvirationType(invirationType);
	}

	private void ChangeInvirationType(InvirationFriendType type)
	{
		if (type == InvirationFriendType.None)
		{
			// Only None closes the picker. Picking Friend or Family opens a list panel and leaves
			// the picker open.
			OnDestyoy();
			return;
		}
		switch (type) {
			case InvirationFriendType.Friend:
				if (game_client_.friend_sys_.friends_ != null)
				{
					// Keeps a reference to the client's friend list itself, not a copy.
					friendList = game_client_.friend_sys_.friends_;
					FriendList();
				}
				break;
			case InvirationFriendType.family:
				SFamilyPlayer_Pack player = game_client_.family_player_;
				// The family branch runs only when the local family record exists with a nonzero
				// player_id_. Otherwise nothing happens. A null member list shows a message
				// instead.
				if (player != null && player.player_id_ != 0) 
				{
					if(game_client_.family_members_ != null)
					{
						// Works on a copy, so removing the local player does not change
						// game_client_.family_members_.
						familyList = new List<GameClient.SFamilyPlayer_Pack>(game_client_.family_members_);
						for(int i = 0;i < familyList.Count;i++)
						{
							if(familyList[i].player_id_ == ClientImport.getPlayerDBId(game_client_.local_client_id_))
							{
								familyList.Remove(familyList[i]);
							}
						}
						FamilyList ();
					}
					else
					{
						PublicDialogSys.GetInstance().ShowFlashDialog("你还没有军团");
                    }
				}
				
				break;
			case InvirationFriendType.Nearby:
				// Nearby is accepted but does nothing yet.
				break;
			case InvirationFriendType.None:
				break;
		}
	}

	/// <summary>
	/// Each call instantiates a new list panel under the UI camera object and fills it with
	/// friends.
	/// </summary>
	private void FriendList()
	{
		GameObject go = EldaRaCore.GetIntance().GetUICameraGO();
		GameObject InstanceGo = PubMethod.GetInstanceGObyPath("TeamSys/InvirationFriendPanel",go);
		InvirationFriendPanel panel = new InvirationFriendPanel(InstanceGo);
		panel.ShowFriendItem(friendList);
	}

	/// <summary>
	/// Same as FriendList, filled with the filtered family members instead.
	/// </summary>
	private void FamilyList()
	{
		GameObject go = EldaRaCore.GetIntance().GetUICameraGO();
		GameObject InstanceGo = PubMethod.GetInstanceGObyPath("TeamSys/InvirationFriendPanel",go);
		InvirationFriendPanel panel = new InvirationFriendPanel(InstanceGo);
		panel.ShowFamilyItem(familyList);
	}

	/// <summary>
	/// Hides the picker rather than destroying it, after resetting the team UI's invite button.
	/// </summary>
	void OnDestyoy()
	{
		TeamUI.ChangeInvirationBtnType(false);
		gameObject.SetActive(false);
	}
}

/// <summary>
/// Accept/reject prompt for one applicant, identified by p_id. Show must run before any click,
/// because closing notifies itemUI.
/// </summary>
public class ApplicatePanel
{
	private GameObject gameObject;
	
	private GameObject Btn_ok;
	private GameObject Btn_no;
	private GameObject bg;
	private GameObject pos;

	private ApplicateItemUI itemUI;
	
	private long p_id;
	public ApplicatePanel(GameObject go,long p_id)
	{
		gameObject = go;
		this.p_id = p_id;
		Btn_ok = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Ok");
		Btn_no = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_No");
		bg = TGCommonFunc.GetGameObjectByName(gameObject, "Collider");
		pos = TGCommonFunc.GetGameObjectByName(gameObject, "Pos");
		
		TGCommonFunc.AddBtnMsg(Btn_ok, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_no, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(bg, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
	}
	
	public void Show(Vector3 pos,ApplicateItemUI itemUI)
	{
		this.itemUI = itemUI;
		// Places the Pos child 0.4 world units to the right of the given point and keeps y and z.
		this.pos.transform.position = new Vector3(pos.x + 0.4f,pos.y,pos.z);
	}

	void buttonClick(GameObject btn)
	{
		if (btn == bg)
		{
			OnDestroy();
		}
		else if (btn == Btn_no)
		{
            // Rejecting sends the applicant's id and closes the prompt.
            EldaRaCore.HandleGMCmd("team_reject_applier " + p_id);
            OnDestroy();
		}
		else if(btn == Btn_ok)
		{
            // Accepts only while the local member count is 3 or fewer. Example: 3 members sends
            // the accept, and 4 shows the full-team message. The prompt closes in both cases.
            if (game_client_.team_members_.Count <= 3)
            {
                EldaRaCore.HandleGMCmd("team_join_accept " + p_id);
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("队伍已满");
            }
            OnDestroy();
		}
	}

	void OnDestroy()
	{
		// Resets the item UI's state before the root is destroyed.
		itemUI.ChangeItemType(false);
		Object.Destroy(gameObject);
	}
	
}

/// <summary>
/// List of players who can be invited. It makes one InvirationItemUI row per entry under Grid, or
/// shows the "none" child when the list is empty. Back destroys the whole panel.
/// </summary>
public class InvirationFriendPanel
{
	private GameObject gameObject;
	
	private GameObject Btn_Back;

	private GameObject itemList;

	private GameObject none;
	
	public InvirationFriendPanel(GameObject go)
	{
		gameObject = go;
		Btn_Back = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Back");
		itemList = TGCommonFunc.GetGameObjectByName(gameObject, "Grid");
		none = TGCommonFunc.GetGameObjectByName(gameObject, "none");
		
		TGCommonFunc.AddBtnMsg(Btn_Back, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
	}
	
	void buttonClick(GameObject senderObj)
	{
		if (senderObj == Btn_Back)
		{
			Object.Destroy(gameObject);
		}
	}
	/// <summary>
	/// Rows are appended without clearing Grid, which relies on a new panel being built for each
	/// list.
	/// </summary>
	public void ShowFriendItem(List<SPlayerFriendInfo> FriendList)
	{
		if (FriendList.Count == 0)
		{
			ShowNone();
		}
		else
		{
			for (int i = 0; i < FriendList.Count; i++) {
				GameObject go = PubMethod.GetInstanceGObyPath("TeamSys/InvirationFriendItem",itemList);
				InvirationItemUI item = new InvirationItemUI(go);
				item.ShowFriend(FriendList[i]);
			}
		}
	}
	
	public void ShowFamilyItem(List<SFamilyPlayer_Pack> FamilyList)
	{
		if (FamilyList.Count == 0)
		{
			ShowNone();
		}
		else 
		{
			for (int i = 0; i < FamilyList.Count; i++) {
				GameObject go = PubMethod.GetInstanceGObyPath("TeamSys/InvirationFriendItem",itemList);
				InvirationItemUI item = new InvirationItemUI(go);
				item.ShowFamily(FamilyList[i]);
			}
		}
	}

	void ShowNone()
	{
		none.SetActive(true);
	}
	
}

/// <summary>
/// One invitable row, bound to either a friend or a family member. Its click handler is registered
/// only in ShowFriend or ShowFamily, so the row does nothing until one of them runs.
/// </summary>
public class InvirationItemUI
{
	private GameObject gameObject;
	
	private UITexture icon;
	
	private UILabel levelLabel;
	
	private UILabel nameLabel;
	
	private UISpriteLabel vipLabel;
	
	private GameObject Btn_Entry;
	
	private SPlayerFriendInfo FriendInfo;
	
	private SFamilyPlayer_Pack FamilyInfo;
	
	public InvirationItemUI(GameObject go)
	{
		gameObject = go;
		icon = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "icon");
		levelLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "levelLabel");
		nameLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "nameLabel");
		vipLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "vipLabel");
		Btn_Entry = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Entry");

	}
	
	public void ShowFriend(SPlayerFriendInfo info)
	{
		FriendInfo = info;
		
		icon.mainTexture = null;
		icon.material = PubMethod.GetPlayerIconMaterialById(info.headIcon_id_, false);
		
		levelLabel.text = info.level_.ToString();
		vipLabel.text = info.vip_level_.ToString();
		nameLabel.text = info.name_;
		TGCommonFunc.AddBtnMsg(Btn_Entry, ClickFriend, UIButtonMsg.Trigger.OnClick, AudioType.None);
	}
	void ClickFriend(GameObject senderObj)
	{
		if (senderObj == Btn_Entry)
		{
            // Invites by name in the command "team_invite 0 <name>" and confirms with a flash
            // message.
            EldaRaCore.HandleGMCmd("team_invite 0 " + FriendInfo.name_);
            PublicDialogSys.GetInstance().ShowFlashDialog("邀请了玩家" + FriendInfo.name_);
		}
	}

	void ClickFamily(GameObject btn)
	{
		if (btn == Btn_Entry)
		{
            EldaRaCore.HandleGMCmd("team_invite 0 " + FamilyInfo.name_);
            PublicDialogSys.GetInstance().ShowFlashDialog("邀请了玩家" + FamilyInfo.name_);
		}
	}

	public void ShowFamily(SFamilyPlayer_Pack info)
	{
		FamilyInfo = info;
		// For an offline member (online_ == 0) the entry button's collider is disabled and its
		// sprite swapped, so clicks never reach ClickFamily even though the handler is still added
		// below.
		if(info.online_ == 0)
		{
			ChangeBtnType();
		}
		icon.mainTexture = null;
		// Here the icon material is chosen by prof_, not by a head-icon field.
		icon.material = PubMethod.GetPlayerIconMaterialById(info.prof_, false);
		levelLabel.text = info.lev_.ToString();
		vipLabel.text = info.vip_.ToString();
		nameLabel.text = info.name_;
		TGCommonFunc.AddBtnMsg(Btn_Entry, ClickFamily, UIButtonMsg.Trigger.OnClick, AudioType.None);
	}

	void ChangeBtnType()
	{
		Btn_Entry.collider2D.enabled = false;
		Btn_Entry.GetComponent<UISprite>().spriteName = "button1_0";
	}

}

/// <summary>
/// Row for a team invitation this player received. It shows the leader's icon, level, VIP and name,
/// and handles accepting or dismissing the invite.
/// </summary>
public class InvirationTeamItemUI
{
	private GameObject gameObject;
	
	private UITexture icon;
	
	private UILabel levelLabel;
	
	private UILabel nameLabel;
	
	private UISpriteLabel vipLabel;
	
	private GameObject Btn_Entry;
	
	private GameObject Btn_No;
	
	private KTeamInfo_Pack info;
	
	public InvirationTeamItemUI(GameObject go)
	{
		gameObject = go;
		icon = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "icon");
		levelLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "levelLabel");
		nameLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "nameLabel");
		vipLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "vipLabel");
		Btn_Entry = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Entry");
		Btn_No = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_no");

		TGCommonFunc.AddBtnMsg(Btn_Entry, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
		TGCommonFunc.AddBtnMsg(Btn_No, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.None);
	}
	
	public void Show(KTeamInfo_Pack info)
	{
		this.info = info;
		
		icon.mainTexture = null;
		icon.material = PubMethod.GetPlayerIconMaterialById(info.leader_head_icon_, false);
		
		levelLabel.text = info.leader_lev_.ToString();
		vipLabel.text = info.leader_vip_.ToString();
		nameLabel.text = info.leaderName_;
	}

	void buttonClick(GameObject senderObj)
	{
		if (senderObj == Btn_Entry)
		{
            // Accepting sends the leader id and the team id, then lets TeamSysMgr close the
            // join-team UI.
            EldaRaCore.HandleGMCmd("team_accept_invite " + info.leader_id_ + " " +info.id_);
			TeamSysMgr.GetInstance().JoinTeamDestroy();
		}
		// This is a separate if, not an else-if, but a sender matches at most one button.
		if (senderObj == Btn_No)
		{
			// Finds this invite in TeamSysMgr's list by reference and removes it there.
			for (int i = 0; i < TeamSysMgr.GetInstance().InviteTeamList.Count; i++) 
			{
				if(TeamSysMgr.GetInstance().InviteTeamList[i] == info)
				{
					TeamSysMgr.GetInstance().InviteTeamList.Remove(TeamSysMgr.GetInstance().InviteTeamList[i]);
				}
			}
			// Refreshes the invite list, then sets the lobby indicator to true while any invites
			// remain.
			TeamSysMgr.GetInstance().updateInviteTeamList();
			UILobbyTeamPanel.GetInstance().haveRewardShow(TeamSysMgr.GetInstance().InviteTeamList.Count==0?false:true);
		}
	}
	
	
}
