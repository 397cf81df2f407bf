/*
 * Drives the join-team panel: instantiates its prefab under the UI camera, builds one
 * ScenesSelected row per TeamDataMap entry, and lists the teams held by TeamSysMgr, filtered by
 * scene id and leader-level range. The filter lives in scenesId, MinLevel and MaxLevel. Callers
 * set them directly, through setLevelLimit, or via ScenesSelected and BtnLevelSelect, and then
 * call SetScenesId, which rebuilds the list and shows the auto-match button only for a specific
 * scene. Show ends with a simulated click on the all-activities button, so each opening starts at
 * scene 0 with levels 0–90.
 */
using UnityEngine;
using System.Collections.Generic;

public class joinTeamSysUI
{
	public GameObject gameObject;

	private GameObject Btn_Back;
	private GameObject Btn_InvitedTeam;
    private GameObject InvitedTeamHaveReward;
	public GameObject Btn_AllActivity;

	private GameObject TeamItemList;
	private GameObject Btn_CreatTeam;
	private GameObject Btn_Automatch;
	private GameObject Btn_Refresh;
	private UILabel CaptainCountLabel;
	private UILabel LiberoCountLabel;
    private GameObject RestActivityPack;

    private GameObject AutomatchType1;
    private GameObject AutomatchType2;

	private List<JoinTeamItemUI> JoinTeamItemList;
	private UITable BtnListTable;

    /// <summary>
    /// 0 means all activities; any other value is the base id of the selected scene, whose teams
    /// are matched from scenesId to scenesId + 9.
    /// </summary>
    public int scenesId;
    private int MinLevel;
    /// <summary>
    /// Inclusive leader-level range for the scene filter; the defaults match the reset values 0 and
    /// 90 used by the all-activities button.
    /// </summary>
    private int MaxLevel = 90;

    /// <summary>
    /// Init runs here, so the panel already exists, hidden, as soon as this object is built.
    /// </summary>
    public joinTeamSysUI()
    {
        Init();
    }
    /// <summary>
    /// Destroys the panel object and drops every cached reference; Show can rebuild the panel later
    /// because it calls Init when gameObject is null.
    /// </summary>
    public void OnDestroy()
    {
        ClearList();
        GameObject.Destroy( this.gameObject );
        this.gameObject = null;
        this.Btn_Back = null;
        this.Btn_InvitedTeam = null;
        this.InvitedTeamHaveReward = null;
        this.Btn_AllActivity = null;
        this.TeamItemList = null;
        this.Btn_CreatTeam = null;
        this.Btn_Automatch = null;
        this.Btn_Refresh = null;
        this.CaptainCountLabel = null;
        this.LiberoCountLabel = null;
        this.RestActivityPack = null;
        this.AutomatchType1 = null;
        this.AutomatchType2 = null;
        if( JoinTeamItemList != null )
        {
            for(int i = 0; i < JoinTeamItemList.Count; ++i)
            {
                JoinTeamItemList[i].OnDestroy();
            }
            JoinTeamItemList.Clear();
            JoinTeamItemList = null;
        }
        this.BtnListTable = null;
    }
	 
	/// <summary>
	/// Returns early if the prefab cannot be instantiated, which leaves every reference null.
	/// </summary>
	private void Init()
	{
		GameObject go = EldaRaCore.GetIntance ().GetUICameraGO();
		this.gameObject = PubMethod.GetInstanceGObyPath ("TeamSys/JoinTeamSys", go );
        if ( this.gameObject == null )
        {
            return;
        }
		Btn_Back = TGCommonFunc.GetGameObjectByName( this.gameObject, "Btn_Back");
		Btn_InvitedTeam = TGCommonFunc.GetGameObjectByName( this.gameObject, "Btn_InvitedTeam");
        // Reward marker nested inside the invitation button, switched by haveReward.
        InvitedTeamHaveReward = TGCommonFunc.GetGameObjectByName( Btn_InvitedTeam, "HideSprite");
		Btn_AllActivity = TGCommonFunc.GetGameObjectByName( this.gameObject, "Btn_AllActivity");

		TeamItemList = TGCommonFunc.GetGameObjectByName( this.gameObject, "JoinTeamList");
		Btn_CreatTeam = TGCommonFunc.GetGameObjectByName( this.gameObject, "Btn_CreatTeam");
		Btn_Automatch = TGCommonFunc.GetGameObjectByName( this.gameObject, "Btn_Automatch");
		Btn_Refresh = TGCommonFunc.GetGameObjectByName( this.gameObject, "Btn_Refresh");
		CaptainCountLabel = TGCommonFunc.GetComponentByName<UILabel>( this.gameObject, "captainCountLabel");
		LiberoCountLabel = TGCommonFunc.GetComponentByName<UILabel>( this.gameObject, "liberoCountLabel");

		BtnListTable = TGCommonFunc.GetComponentByName<UITable>( this.gameObject, "BtnListTable");


        AutomatchType1 = TGCommonFunc.GetGameObjectByName( Btn_Automatch, "type1");
        AutomatchType2 = TGCommonFunc.GetGameObjectByName( Btn_Automatch, "type2");

		TGCommonFunc.AddBtnMsg( Btn_Back, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button);
		TGCommonFunc.AddBtnMsg( Btn_InvitedTeam, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button);
		TGCommonFunc.AddBtnMsg( Btn_AllActivity, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button);
		TGCommonFunc.AddBtnMsg( Btn_CreatTeam, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button);
		TGCommonFunc.AddBtnMsg( Btn_Automatch, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button);
		TGCommonFunc.AddBtnMsg( Btn_Refresh, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button);

		// Starts hidden; Show activates it.
		this.gameObject.SetActive(false);
	}


	public void Show()
	{
        if (this.gameObject == null)
		{
			Init();
		}
		if (this.gameObject)
		{
			this.gameObject.SetActive(true);
		}


        // Matches the auto-match button art to the shared PersonAutomatch flag held by TeamSysMgr.
        AutomatchType( TeamSysMgr.GetInstance().PersonAutomatch );
        UILobbyTeamPanel.GetInstance().haveRewardShow( this.haveReward(TeamSysMgr.GetInstance().JoinTeamHaveReward()) );
		// Requests fresh match info only when at least one of the count labels was found;
		// AutomatchLabelUpdate is the method that writes those labels.
		if( CaptainCountLabel != null || LiberoCountLabel != null )
		{
			EldaRaCore.HandleGMCmd("team_fresh_matchinfo");
		}

        TeamDataMap map = TGLocalDataManager.getInstance().GetDataMap<TeamDataMap>();
        if( map != null )
        {
            //销毁以前的按钮
            for( int i = 0; i < BtnListTable.transform.childCount; ++i)
            {
                    // Old scene rows are removed with Object.Destroy, which takes effect at the
                    // end of the frame, so childCount stays fixed during this loop.
                    GameObject.Destroy(BtnListTable.transform.GetChild(i).gameObject);
            }


            // TeamDataMap ids are read as 1 through GetCount, one ScenesSelected row each.
            for( int i = 1; i <= map.GetCount(); ++i)
            {
                TeamData data = map.GetDataByID(i);
                GameObject go = PubMethod.GetInstanceGObyPath("TeamSys/Btn_Scenes", BtnListTable.gameObject);
                if( go != null)
                {
                    ScenesSelected item = new ScenesSelected (go);
                    item.JoinTeamShou(data, this);
                }
            } 
        }

        // Simulated click: resets the filter to all activities and builds the team list, so the
        // panel always opens unfiltered.
        buttonClick( Btn_AllActivity );

	}

	//是否有奖励
	public bool haveReward( bool IsShow )
	{
		// Returns its argument, so Show can pass the same flag on to the lobby panel.
		InvitedTeamHaveReward.SetActive( IsShow );
		return IsShow;
	}

    public void ShowJoinTeamItem()
    {

		ClearList();

		if (this.gameObject == null)
		{
			Init();
		}
		
		if (JoinTeamItemList == null)
		{
			JoinTeamItemList = new List<JoinTeamItemUI>();
		}
		// Only the list's references are dropped here; ClearList has already destroyed the item
		// objects under TeamItemList.
		JoinTeamItemList.Clear ();


        //当前选择的是所有活动
        if (scenesId == 0)
        {
            if (TeamSysMgr.GetInstance().JoinTeamInfoList != null)
            {
                for (int i = 0; i < TeamSysMgr.GetInstance().JoinTeamInfoList.Count; ++i)
                {
                    GameObject go = PubMethod.GetInstanceGObyPath("TeamSys/JoinTeamItem", TeamItemList);
                    JoinTeamItemUI team = new JoinTeamItemUI(go, TeamSysMgr.GetInstance().JoinTeamInfoList[i]);
                    team.Show();
                    JoinTeamItemList.Add(team);
                }
            }
        }
        else
        {
            TeamDataMap map = TGLocalDataManager.getInstance().GetDataMap<TeamDataMap>();
            if (map != null)
            {
                for (int i = 1; i <= map.GetCount(); ++i)
                {
                    TeamData data = map.GetDataByID(i);
                    if( scenesId == data.scenesID)
                    {
                        // A team is listed when its scene_id_ lies between scenesId and scenesId +
                        // 9 and its leader level lies between MinLevel and MaxLevel. Example: with
                        // scenesId 100 and band 31–50, a team in scene 105 led at level 40 is
                        // kept, while one in scene 110 or one led at level 55 is dropped.
                        int SceneMax = data.scenesID + 9;
                        // This checks JoinTeamInfoList for null, as the branch for all activities
                        // does.
                        for (int j = 0; TeamSysMgr.GetInstance().JoinTeamInfoList != null && j < TeamSysMgr.GetInstance().JoinTeamInfoList.Count; ++j)
                        {
                            if (MinLevel <= TeamSysMgr.GetInstance().JoinTeamInfoList[j].leader_lev_ && TeamSysMgr.GetInstance().JoinTeamInfoList[j].leader_lev_ <= MaxLevel &&
                                TeamSysMgr.GetInstance().JoinTeamInfoList[j].scene_id_ >= scenesId && TeamSysMgr.GetInstance().JoinTeamInfoList[j].scene_id_ <= SceneMax)
                            {
                                GameObject go = PubMethod.GetInstanceGObyPath("TeamSys/JoinTeamItem", TeamItemList);
                                JoinTeamItemUI team = new JoinTeamItemUI(go, TeamSysMgr.GetInstance().JoinTeamInfoList[j]);
                                team.Show();
                                JoinTeamItemList.Add(team);
                            }
                        }
                    }
                }
            }
        }
        // The grid is repositioned and the scroll view reset after the rebuild, so the new items
        // are laid out from the start.
        TeamItemList.GetComponent<UIGrid>().repositionNow = true;
        TeamItemList.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Lists invitations from TeamSysMgr.InviteTeamList; the created items are not kept in
    /// JoinTeamItemList, and the layout is refreshed only when the invitation list exists.
    /// </summary>
    public void ShowInvirationItem()
    {
		ClearList();
        if (TeamSysMgr.GetInstance().InviteTeamList != null)
        {
            for (int i = 0; i < TeamSysMgr.GetInstance().InviteTeamList.Count; ++i)
            {
                GameObject go = PubMethod.GetInstanceGObyPath("TeamSys/InvirationTeamItem", TeamItemList);
				InvirationTeamItemUI InviteItem = new InvirationTeamItemUI(go);
				InviteItem.Show( TeamSysMgr.GetInstance().InviteTeamList[i] );
            }
            TeamItemList.GetComponent<UIGrid>().Reposition();
            TeamItemList.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    void buttonClick(GameObject btn)
    {
        //返回
        if (btn == Btn_Back)
        {
            TeamSysMgr.GetInstance().JoinTeamDestroy();
            UILobbyTeamPanel.GetInstance().SwitchPanel(LobbyPanelType.task);
        }
        //邀请加入
        else if (btn == Btn_InvitedTeam)
        {
            // The auto-match button is hidden while invitations are listed.
            this.Btn_Automatch.SetActive(false);
            this.ShowInvirationItem();
        }
        //所有活动
        else if (btn == Btn_AllActivity)
        {
            this.scenesId = 0;
            setLevelLimit(0, 90);
            SetScenesId();
        }
        //创建队伍
        else if (btn == Btn_CreatTeam)
        {
            EldaRaCore.HandleGMCmd("team_create 0");
            // After requesting a new team, the join panel destroys itself.
            OnDestroy();
        }
        //自动匹配
        else if (btn == Btn_Automatch)
        {
            // Toggles on the shared PersonAutomatch flag. The two commands differ only in their
            // second number, 0 on the cancel path and 1 on the start path, and both carry the
            // current scenesId.
            if (TeamSysMgr.GetInstance().PersonAutomatch)
            {
                EldaRaCore.HandleGMCmd("team_auto_match 0 0 " + this.scenesId + " 0 0");
                ChangeAutomatchType( false );
                PublicDialogSys.GetInstance().ShowFlashDialog( "取消自动匹配" );
            }
            else
            {
				EldaRaCore.HandleGMCmd("team_auto_match 0 1 "+ this.scenesId +" 0 0");
                ChangeAutomatchType( true );
                PublicDialogSys.GetInstance().ShowFlashDialog( "开始自动匹配" );
            }
        }
        //刷新
        else if (btn == Btn_Refresh)
        {
            // Requests a fresh team list and immediately rebuilds from the TeamSysMgr data already
            // held.
            EldaRaCore.HandleGMCmd("team_browse_teams 0");
            ShowJoinTeamItem();
        }
    }

    void ClearList()
    {
        if (TeamItemList != null)
        {
            // Walks from the last child down, so the indices still to be visited do not shift if a
            // destroyed child leaves its parent right away.
            for(int i = TeamItemList.transform.childCount - 1; i >= 0; --i)
            {
                NGUITools.Destroy(TeamItemList.transform.GetChild(i).gameObject);
            }
        }
    }

    private void AutomatchType( bool isAutomatch)
    {
        if(isAutomatch)
        {
            AutomatchType1.SetActive(false);
            AutomatchType2.SetActive(true);
        }
        else
        {
            AutomatchType1.SetActive(true);
            AutomatchType2.SetActive(false);
        }
    }

    public void ChangeAutomatchType(bool isAuto)
    {
        // The flag is written to TeamSysMgr first, so the button art and the next auto-match click
        // read the same state.
        TeamSysMgr.GetInstance().PersonAutomatch = isAuto;
        AutomatchType( TeamSysMgr.GetInstance().PersonAutomatch );
    }

    public void AutomatchLabelUpdate(int leaderCount, int liberCount)
    {
        CaptainCountLabel.text = leaderCount.ToString();
        LiberoCountLabel.text = liberCount.ToString();
    }

    /// <summary>
    /// Callers set scenesId and the level range before this call, as BtnLevelSelect and the
    /// all-activities button do.
    /// </summary>
    public void SetScenesId()
    {
        ShowJoinTeamItem();
        if(scenesId == 0)
        {
            Btn_Automatch.SetActive(false);
        }
        else
        {
            Btn_Automatch.SetActive(true);
        }

    }

    /// <summary>
    /// Both bounds are inclusive in the ShowJoinTeamItem filter.
    /// </summary>
    public void setLevelLimit(int minLv, int maxLv)
    {
        this.MinLevel = minLv;
        this.MaxLevel = maxLv;  
    }



}
