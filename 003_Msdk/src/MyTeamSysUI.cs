/*
 * Builds and drives a team screen created under the UI camera. Init loads the prefab, finds
 * buttons, panels, labels and each button's type1/type2 children by name, and sends every click to
 * buttonClick. Show resets the page to the member tab and reads the reward, auto-match and goal
 * state from TeamSysMgr. Each tab rebuilds its grid by destroying all children and instantiating
 * one item prefab per entry in TeamSysMgr's lists. Actions send text commands through
 * EldaRaCore.HandleGMCmd and update TeamSysMgr, and OnDestroy tears the screen down and puts the
 * lobby back on its task tab.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.Events;

public class MyTeamSysUI
{
    /// <summary>
    /// Root of the instantiated screen. OnDestroy sets it to null, and Show, ShowMyTeamItem and
    /// ShowApplicate call Init again when they find it null.
    /// </summary>
    public GameObject gameObject;
    private GameObject Btn_myTeam;
    private GameObject Btn_Applicate;
    
    private GameObject Btn_ExitTeam;
    private GameObject Btn_Back;
    /// <summary>
    /// Indicator under the applicant button, kept hidden for anyone who is not the team leader (see
    /// haveReward).
    /// </summary>
    private UISprite haveSprite;

    private GameObject MyTeamPanel;
    private GameObject ApplicatePanel;
    private GameObject Btn_InvirationPlayer;
    private GameObject Btn_MyTeamAutomatch;
    private GameObject Btn_OneKeySub;
    private GameObject Btn_GoalSetUp;
    private GameObject MyTeamListGrid;
    private UILabel GoalLabel;
    private UILabel levelImitLabel;
    private GameObject Btn_Clear;

    private UILabel CaptainCount;
    private UILabel Liberoabel;

    private UIGrid ApplicateItemGrid;

    /// <summary>
    /// Each type1/type2 pair is a two-state look for one button, with only one child of the pair
    /// active at a time. In ButtonType and AutomatchType, type2 marks the selected or switched-on
    /// state.
    /// </summary>
    private GameObject MyTeamType1;
    private GameObject MyTeamType2;
    private GameObject ApplicateType1;
    private GameObject ApplicateType2;

    private GameObject InvirationType1;
    private GameObject InvirationType2;
    private GameObject AutomatchType1;
    private GameObject AutomatchType2;

    /// <summary>
    /// Wrappers for the member rows. Their GameObjects are children of MyTeamListGrid, so
    /// ClearMyTeamList removes them even though the list itself is only emptied on the next rebuild
    /// or in OnDestroy.
    /// </summary>
    private List<MyTeamItemUI> MyTeamItemList;
    private List<ApplicateItemUI> ApplicateList;

    private GameObject InvirationBtnPanel;
    /// <summary>
    /// Rebuilt on every Show over the same InvirationBtnPanel object, so it stays null until Show
    /// has run once.
    /// </summary>
    private InvirationPanel InvirationBtnsUI;

    private MyTeamBtnType myTeamBtnType;
    

    private int SceneId;
    private int minLv;
    private int maxLv;

    public MyTeamSysUI()
    {
        // Constructing the object already instantiates the prefab, which Init leaves hidden.
        Init();
    }

    /// <summary>
    /// Writes both counts as plain integers into the captain and libero labels. Nothing is written
    /// once OnDestroy has nulled the root.
    /// </summary>
    public void WaitAutomatch(int leaderCount, int PlayerCount)
    {
        if (this.gameObject != null && CaptainCount.gameObject != null && Liberoabel.gameObject != null)
        {
            CaptainCount.text = leaderCount.ToString();
            Liberoabel.text = PlayerCount.ToString();
        }
    }

    private void Init()
    {
        // The prefab "TeamSys/MyTeamSys" is instantiated as a child of the UI camera object. All
        // later name lookups search inside this instance.
        GameObject ParentObj = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("TeamSys/MyTeamSys", ParentObj);

        Btn_myTeam = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_MyTeam");
        Btn_Applicate = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Application");
        Btn_ExitTeam = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_ExitTeam");
        Btn_Back = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Back");

        MyTeamPanel = TGCommonFunc.GetGameObjectByName(gameObject, "MyTeampanel");
        ApplicatePanel = TGCommonFunc.GetGameObjectByName(gameObject, "Applicatepanel");
        Btn_InvirationPlayer = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_InvirationPlayer");
        Btn_MyTeamAutomatch = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_MyTeamAuto");
        Btn_OneKeySub = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_OneKeySub");
        Btn_GoalSetUp = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_GoalSetUp");
        MyTeamListGrid = TGCommonFunc.GetGameObjectByName(gameObject, "MyTeamList");
        GoalLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "GoalLabel");
        levelImitLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "LevelImitLabel");
        ApplicateItemGrid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "ApplicateList");
        Btn_Clear = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Clear");

        // The search is scoped to Btn_Applicate, so only that button's own "haveSprite" child is
        // found.
        haveSprite = TGCommonFunc.GetComponentByName<UISprite>(Btn_Applicate, "haveSprite");
        CaptainCount = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "captainCountLabel");
        Liberoabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "liberoCountLabel");

        InvirationBtnPanel = TGCommonFunc.GetGameObjectByName(gameObject, "InvirationPanel");

        // Every button has children named "type1" and "type2", so each lookup is scoped to its own
        // button to get the right pair.
        MyTeamType1 = TGCommonFunc.GetGameObjectByName(Btn_myTeam, "type1");
        MyTeamType2 = TGCommonFunc.GetGameObjectByName(Btn_myTeam, "type2");
        ApplicateType1 = TGCommonFunc.GetGameObjectByName(Btn_Applicate, "type1");
        ApplicateType2 = TGCommonFunc.GetGameObjectByName(Btn_Applicate, "type2");
        InvirationType1 = TGCommonFunc.GetGameObjectByName(Btn_InvirationPlayer, "type1");
        InvirationType2 = TGCommonFunc.GetGameObjectByName(Btn_InvirationPlayer, "type2");
        AutomatchType1 = TGCommonFunc.GetGameObjectByName(Btn_MyTeamAutomatch, "type1");
        AutomatchType2 = TGCommonFunc.GetGameObjectByName(Btn_MyTeamAutomatch, "type2");

        // All nine buttons share one handler, and buttonClick tells them apart by comparing the
        // clicked object with these stored references.
        TGCommonFunc.AddBtnMsg(Btn_myTeam, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button2);
        TGCommonFunc.AddBtnMsg(Btn_Applicate, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button2);
        TGCommonFunc.AddBtnMsg(Btn_ExitTeam, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button2);
        TGCommonFunc.AddBtnMsg(Btn_Back, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button2);
        TGCommonFunc.AddBtnMsg(Btn_InvirationPlayer, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button2);
        TGCommonFunc.AddBtnMsg(Btn_MyTeamAutomatch, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button2);
        TGCommonFunc.AddBtnMsg(Btn_OneKeySub, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button2);
        TGCommonFunc.AddBtnMsg(Btn_GoalSetUp, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button2);
        TGCommonFunc.AddBtnMsg(Btn_Clear, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button2);
        // The screen starts hidden. ShowMyTeamItem and ShowApplicate make it visible.
        gameObject.SetActive(false);
    }

    public void Show()
    {
        // Rebuilds the screen if an earlier OnDestroy removed it.
        if (this.gameObject == null)
            Init();
        // Selecting the member tab also rebuilds the member grid through ButtonType and
        // ShowMyTeamItem.
        ChangeMyTeamBtnType(MyTeamBtnType.myTeam);
        ChangeInvirationBtnType(false);
        // haveReward returns its argument unchanged. The lobby badge therefore gets the raw
        // MyTeamHaveReward value, while the sprite inside this screen shows it only for leaders.
        UILobbyTeamPanel.GetInstance().haveRewardShow(haveReward(TeamSysMgr.GetInstance().MyTeamHaveReward()));
        AutomatchType(TeamSysMgr.GetInstance().TeamAutomatch);
        if (this.gameObject != null && CaptainCount.gameObject != null && Liberoabel.gameObject != null)
        {
            EldaRaCore.HandleGMCmd("team_fresh_matchinfo");
        }
        ChangeGoalAndlevelimit(TeamSysMgr.GetInstance().sceneID, TeamSysMgr.GetInstance().minLv, TeamSysMgr.GetInstance().maxLv);
        InvirationBtnsUI = new InvirationPanel(InvirationBtnPanel);
    }
    /// <summary>
    /// Shows the applicant-button sprite only when the local player leads the team and isShow is
    /// true. Non-leaders always get it hidden. The input is returned so the call can be nested
    /// inside haveRewardShow.
    /// </summary>
    public bool haveReward(bool isShow)
    {
        if (TeamSysMgr.GetInstance().IsLeader())
        {
            haveSprite.gameObject.SetActive(isShow);
        }
        else
        {
            haveSprite.gameObject.SetActive(false);
        }
        return isShow;
    }

    /// <summary>
    /// The parameters hide the fields of the same names, so those fields are left unchanged. A
    /// SceneId of 0 means no goal is set: both labels get fixed placeholder text and the auto-match
    /// button is hidden.
    /// </summary>
    public void ChangeGoalAndlevelimit(int SceneId, int minLv, int maxLv)
    {
        if (SceneId == 0)
        {
            GoalLabel.text = "无";
            levelImitLabel.text = "无限制";
            Btn_MyTeamAutomatch.SetActive(false);
        }
        else
        {
            TeamDataMap dataMap = TGLocalDataManager.getInstance().GetDataMap<TeamDataMap>();
            if (dataMap != null)
            {
                TeamData teamData = dataMap.GetDataByScenesID(SceneId);
                if (teamData != null)
                {
                    // For example, minLv 10 and maxLv 40 produce "10—40".
                    string Limit = minLv + "—" + maxLv;
                    // Any minLv of 0 or less together with a non-negative maxLv shows the
                    // unrestricted text instead. For example, 0 and 50 become unrestricted, while
                    // 5 and 0 still show "5—0".
                    if (minLv <= 0 && maxLv >= 0)
                    {
                        Limit = "无限制";
                    }
                    GoalLabel.text = teamData.scenesName;
                    levelImitLabel.text = Limit;
                }
            }
            // Any nonzero scene shows the auto-match button, even when the data lookup failed and
            // the labels kept their earlier text.
            Btn_MyTeamAutomatch.SetActive(true);
        }
    }

    /// <summary>
    /// true shows type2 and false shows type1, so exactly one of the two is visible.
    /// </summary>
    public void ChangeInvirationBtnType(bool type)
    {
        InvirationType1.SetActive(!type);
        InvirationType2.SetActive(type);
    }

    /// <summary>
    /// 切换页面
    /// </summary>
    public void ChangeMyTeamBtnType(MyTeamBtnType type)
    {
        myTeamBtnType = type;
        ButtonType(myTeamBtnType);
    }

    /// <summary>
    /// 根据类型显示相应按钮
    /// </summary>
    private void ButtonType(MyTeamBtnType type)
    {
        // Both tabs are first reset to their unselected look, and then the matching case selects
        // one. A type with no case leaves both tabs unselected and the panels unchanged.
        MyTeamType1.SetActive(true);
        MyTeamType2.SetActive(false);
        ApplicateType1.SetActive(true);
        ApplicateType2.SetActive(false);
        switch (type)
        {
            case MyTeamBtnType.myTeam:
                // ShowMyTeamItem clears the grid again itself, but only when the partner list is
                // non-null. This call makes sure the old rows go away in either case.
                ClearMyTeamList();
                MyTeamType1.SetActive(false);
                MyTeamType2.SetActive(true);
                MyTeamPanel.SetActive(true);
                ApplicatePanel.SetActive(false);
                ShowMyTeamItem();
                break;

            case MyTeamBtnType.Applicate:

                ClearApplicateList();
                ApplicateType1.SetActive(false);
                ApplicateType2.SetActive(true);
                MyTeamPanel.SetActive(false);
                ApplicatePanel.SetActive(true);
         
                ShowApplicate();
                break;

        }
    }

    /// <summary>
    /// 显示我的战队成员
    /// </summary>
    public void ShowMyTeamItem()
    {
        if(this.gameObject == null)
            Init();

        // A null partner list returns early, so whatever rows are already in the grid stay there.
        if (TeamSysMgr.GetInstance().TeamPartnweList == null) return;
        else ClearMyTeamList();

        // Activating the root is what makes the screen visible, for example after Show or a
        // member-list refresh.
        if (this.gameObject != null) this.gameObject.SetActive(true);
        if(this.gameObject == null)
            Init();
        if(MyTeamItemList == null) MyTeamItemList = new List<MyTeamItemUI>();
        MyTeamItemList.Clear();

        

        for (int i = 0; i < TeamSysMgr.GetInstance().TeamPartnweList.Count; i++)
        {
            // One row prefab is created per partner and parented to the grid, in list order.
            GameObject TeamItemObj = PubMethod.GetInstanceGObyPath("TeamSys/MyTeamItem", MyTeamListGrid);
            MyTeamItemUI TeamItem = new MyTeamItemUI(TeamItemObj, TeamSysMgr.GetInstance().TeamPartnweList[i]);
            TeamItem.Show();
            MyTeamItemList.Add(TeamItem);

        }

        // Pads the grid to three slots. With one member, i runs over 1 and 2 and adds two empty
        // slots. With three or more members, none are added.
        if (TeamSysMgr.GetInstance().TeamPartnweList.Count < 3)
        {
            List<GameObject> NullTeamItemObjs = new List<GameObject>();
            for (int i = TeamSysMgr.GetInstance().TeamPartnweList.Count; i < 3; i++)
            {
                GameObject NullTeamItemObj = PubMethod.GetInstanceGObyPath("TeamSys/MyTeamNullItem", MyTeamListGrid);
                NullTeamItemObjs.Add(NullTeamItemObj);
            }
            for (int i = 0; i < NullTeamItemObjs.Count; i++)
            {
                // Clicking an empty slot goes to NullItemBtnClick, which opens the invite flow for
                // leaders.
                TGCommonFunc.AddBtnMsg(NullTeamItemObjs[i].gameObject, NullItemBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.Button2);
            }
        }
        // Lays out the newly created rows, which were only parented and not yet arranged.
        MyTeamListGrid.GetComponent<UIGrid>().Reposition();

    }

    /// <summary>
    /// 显示申请队员
    /// </summary>
    public void ShowApplicate()
    {
        // Clears the grid before the null check, so a null applicant list leaves the grid empty.
        // The member tab behaves differently and keeps its old rows.
        ClearApplicateList();
        if (TeamSysMgr.GetInstance().ApplicateDataList == null) return;
        
        if(this.gameObject != null) this.gameObject.SetActive(true);
        if(this.gameObject == null)
            Init();
        if(ApplicateList == null) ApplicateList = new List<ApplicateItemUI>();
        ApplicateList.Clear();
        for (int i = 0; i < TeamSysMgr.GetInstance().ApplicateDataList.Count; i++)
        {
            // One applicant row is created per entry in ApplicateDataList.
            GameObject ApplicateItemObj = PubMethod.GetInstanceGObyPath("TeamSys/ApplicateItem", ApplicateItemGrid.gameObject);
            ApplicateItemUI ApplicateItem = new ApplicateItemUI(ApplicateItemObj, TeamSysMgr.GetInstance().ApplicateDataList[i]);
            if (ApplicateItem != null)
            {
                ApplicateItem.Show();
                ApplicateList.Add(ApplicateItem);
            }
            
        }
        ApplicateItemGrid.GetComponent<UIGrid>().Reposition();
        // Scrolls the view back to its start after the rebuild. This relies on a UIScrollView on
        // the same object as the grid.
        ApplicateItemGrid.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// 事件
    /// </summary>
    private void buttonClick(GameObject btn)
    {
        if (btn == Btn_myTeam)
        {
        ChangeMyTeamBtnType(MyTeamBtnType.myTeam);
        }
        else if (btn == Btn_Applicate)
        {
        ChangeMyTeamBtnType(MyTeamBtnType.Applicate);
        }
        else if (btn == Btn_ExitTeam)
        {
                // The local auto-match flag and visuals are switched off before the leave command
                // is sent.
                ChangeAutomatchType(false);
                EldaRaCore.HandleGMCmd("team_leave");
                // Sends the auto-match command in the cancel form (second field 0, as in the
                // cancel branch below), with fixed values in place of the team's scene and level
                // range.
                EldaRaCore.HandleGMCmd("team_auto_match 1 0 1 0 0");
        }
        else if (btn == Btn_Back)
        {
            // Back removes the whole screen and returns the lobby to its task tab.
            OnDestroy();
        }
        else if (btn == Btn_InvirationPlayer)
        {
            if (TeamSysMgr.GetInstance().IsLeader())
            {
                if (InvirationBtnsUI != null)
                    InvirationBtnsUI.Show(this);
                // The family member list is requested only when the client has none cached.
                if (GameClient.game_client_.family_members_ == null)
                {
                    EldaRaCore.HandleGMCmd("familyBrowseMembersRequest 0 0");
                }
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("只有队长可以执行此操作");
            }
        }
        else if (btn == Btn_MyTeamAutomatch)
        {
            if (TeamSysMgr.GetInstance().IsLeader())
            {
                // Toggles the shared flag before the command is sent. For example, starting with
                // scene 12 and levels 20–40 sends "team_auto_match 1 1 12 20 40". Cancelling sends
                // the same command with 0 in the second field.
                if (TeamSysMgr.GetInstance().TeamAutomatch)
                {
                    ChangeAutomatchType(false);
                    PublicDialogSys.GetInstance().ShowFlashDialog("取消自动匹配");
                    EldaRaCore.HandleGMCmd("team_auto_match" + " " + 1 + " " + 0 + " " + TeamSysMgr.GetInstance().sceneID + " " + TeamSysMgr.GetInstance().minLv + " " + TeamSysMgr.GetInstance().maxLv);
                }
                else
                {
                    ChangeAutomatchType(true);
                    PublicDialogSys.GetInstance().ShowFlashDialog("开始自动匹配");
                    EldaRaCore.HandleGMCmd("team_auto_match" + " " + 1 + " " + 1 + " " + TeamSysMgr.GetInstance().sceneID + " " + TeamSysMgr.GetInstance().minLv + " " + TeamSysMgr.GetInstance().maxLv);
                }
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("只有队长可以执行此操作");
            }

        }
        else if (btn == Btn_OneKeySub)
        {
            if (TeamSysMgr.GetInstance().IsLeader())
            {
                // A broadcast needs a goal to be set, which means a nonzero sceneID.
                if (TeamSysMgr.GetInstance().sceneID == 0)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("请选择活动目标和等级限制");
                }
                else
                {
                    if (!TeamSysMgr.GetInstance().OnKeyIsCd)
                    {
                        EldaRaCore.HandleGMCmd("team_broadcast_invite");
                        PublicDialogSys.GetInstance().ShowFlashDialog("喊话成功");
                        // This screen only ever sets the cooldown flag, so any later broadcast is
                        // refused until it is cleared elsewhere.
                        TeamSysMgr.GetInstance().OnKeyIsCd = true;
                    }
                    else
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog("一键喊话冷却中...");
                    }
                }
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("只有队长可以执行此操作");
            }
  
        }
        else if (btn == Btn_GoalSetUp)
        {
            if (TeamSysMgr.GetInstance().IsLeader())
            {
                // A new goal-setup panel is instantiated under this screen on every click.
                GameObject SetUpPanelObj = PubMethod.GetInstanceGObyPath("TeamSys/ChangeGoalPanel", gameObject);
                if (SetUpPanelObj != null)
                {
                    SetUpGoalPanel SetUpGoalPanelUI = new SetUpGoalPanel(SetUpPanelObj);
                    if (SetUpGoalPanelUI != null) SetUpGoalPanelUI.Show();
                }
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("只有队长可以执行此操作");
            }
        }
        else if (btn == Btn_Clear)
        {
            // For leaders, clears the rows on screen and the shared applicant data, recomputes
            // both reward indicators, and then tells the server. Non-leaders get no effect and no
            // message.
            if (TeamSysMgr.GetInstance().IsLeader())
            {
                ClearApplicateList();
                TeamSysMgr.GetInstance().ApplicateDataList.Clear();
                UILobbyTeamPanel.GetInstance().haveRewardShow(haveReward(TeamSysMgr.GetInstance().MyTeamHaveReward()));
                EldaRaCore.HandleGMCmd("team_clearApplies");
            }
        }
    }

    /// <summary>
    /// Empty member slots reuse the invite button's path. Non-leaders get no message here, unlike a
    /// direct click on the invite button.
    /// </summary>
    private void NullItemBtnClick(GameObject btn)
    {
        if (TeamSysMgr.GetInstance().IsLeader()) buttonClick(Btn_InvirationPlayer);
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void OnDestroy()
    {
        // Clears the member grid, then destroys each remaining item's plyMsg object if it still
        // exists.
        ClearMyTeamList();
        if (MyTeamItemList != null)
        {
            for (int i = 0; i < MyTeamItemList.Count; i++)
            {
                if (MyTeamItemList[i].plyMsg != null && MyTeamItemList[i].plyMsg.gameObject != null)
                {
                    Object.Destroy(MyTeamItemList[i].plyMsg.gameObject);
                }
            }
            MyTeamItemList.Clear();
        }
        // Nulling the reference after destroying the root is what lets a later Show rebuild the
        // screen through Init.
        Object.Destroy(this.gameObject);
        gameObject = null;
        // The lobby badge is reset from the raw reward state, and the lobby goes back to its task
        // tab.
        UILobbyTeamPanel.GetInstance().haveRewardShow(TeamSysMgr.GetInstance().MyTeamHaveReward());
        UILobbyTeamPanel.GetInstance().SwitchPanel(LobbyPanelType.task);
    }

    private void ClearMyTeamList()
    {
        for (int i = MyTeamListGrid.transform.childCount - 1; i >= 0; i--)
        {
            NGUITools.Destroy(MyTeamListGrid.transform.GetChild(i).gameObject);
        }
    }
    private void ClearApplicateList()
    {
        for (int i = ApplicateItemGrid.transform.childCount - 1; i >= 0; i--)
        {
            NGUITools.Destroy(ApplicateItemGrid.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// type2 is shown while auto-match is on, and type1 while it is off.
    /// </summary>
    private void AutomatchType(bool isAutomatch)
    {
        if (isAutomatch)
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

    /// <summary>
    /// Stores the flag in TeamSysMgr so that the next Show can restore the button state, then
    /// updates the visuals.
    /// </summary>
    public void ChangeAutomatchType(bool isAuto)
    {
        TeamSysMgr.GetInstance().TeamAutomatch = isAuto;
        AutomatchType(isAuto);
    }
}
