/*
 * A lazily created singleton that runs the lobby's task and team tabs. InitData binds it to an
 * existing lobby object, wires both tab buttons to OnButtonClick and starts on the task tab.
 * Opening the team tab is gated by the system-open and server-close checks. The first team
 * selection after the task tab lists the current team members in Panel_Team, and each further
 * selection opens the full team screen through TeamSysMgr. MyTeamSysUI sets the reward badge and
 * switches back to the task tab.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;
using Games.Events;

public class UILobbyTeamPanel
{
    static private UILobbyTeamPanel Instance;

    public GameObject gameobject;
    private GameObject Btn_Task;
    private GameObject Btn_Team;
    private GameObject Panel_Task;
    private GameObject Panel_Team;

    private GameObject TaskbtnType1;
    private GameObject TaskbtnType2;
    private GameObject TeambtnType1;
    private GameObject TeambtnType2;

    private GameObject haveReward;

    public LobbyPanelType m_lobbyPanelType;
    /// <summary>
    /// Counts team-tab selections since the task tab was last shown. ShowPanel resets it to 0 on
    /// the task tab.
    /// </summary>
    private int Openteam;
    public int isShowPopp;

    private List<LobbyteamItemUI> itemList; 
    public UILobbyTeamPanel()
    {
    }
    /// <summary>
    /// Creates the instance on the first call. Its fields stay null until InitData is called.
    /// </summary>
    static public UILobbyTeamPanel GetInstance()
    {
        if (Instance == null)
        {
            Instance = new UILobbyTeamPanel();
        }
        return Instance;
    }
    public void InitData(GameObject gameobject)
    {
        this.gameobject = gameobject;
        Btn_Task = TGCommonFunc.GetGameObjectByName(this.gameobject, "Btn_Task");
        Btn_Team = TGCommonFunc.GetGameObjectByName(this.gameobject, "Btn_Team");
        Panel_Task = TGCommonFunc.GetGameObjectByName(this.gameobject, "Panel_Task");
        Panel_Team = TGCommonFunc.GetGameObjectByName(this.gameobject, "Panel_Team");

        TaskbtnType1 = TGCommonFunc.GetGameObjectByName(Btn_Task, "type1");
        TaskbtnType2 = TGCommonFunc.GetGameObjectByName(Btn_Task, "type2");
        
        TeambtnType1 = TGCommonFunc.GetGameObjectByName(Btn_Team, "type1");
        TeambtnType2 = TGCommonFunc.GetGameObjectByName(Btn_Team, "type2");

        haveReward = TGCommonFunc.GetGameObjectByName(Btn_Team, "haveReward");

        TGCommonFunc.AddBtnMsg(Btn_Task, OnButtonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button3);
        TGCommonFunc.AddBtnMsg(Btn_Team, OnButtonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button3);

        itemList = new List<LobbyteamItemUI>();
        // Starting on the task tab also resets Openteam and clears any member items.
        SwitchPanel(LobbyPanelType.task);

    }

    /// <summary>
    /// Goes through the click handler, so switching to the team tab from code passes the same open
    /// and server checks as a real click.
    /// </summary>
    public void SwitchPanel(LobbyPanelType type)
    {
        switch (type)
        {
            case LobbyPanelType.task:
                OnButtonClick(Btn_Task);
                break;
            case LobbyPanelType.team:
                OnButtonClick(Btn_Team);
                break;
        }
    }

    private void OnButtonClick(GameObject btn)
    {
        if (btn == Btn_Task)
        {
            if (Btn_Task != null)
            {
                
                m_lobbyPanelType = LobbyPanelType.task;
            }
            ShowPanel(m_lobbyPanelType);
        }
        else if (btn == Btn_Team)
        {
            if (Btn_Team != null)
            {
                bool CheckOpen = PubMethod.CheckSysOpen(GameClient.ELimitSystemType.TEAM, true);

                if (CheckOpen)
                {
                    string serverCloseInformation = PubMethod.IsServerCloseSys(GameClient.ELimitSystemType.TEAM, false);
                    // A non-empty string means the server has closed the team system. The message
                    // is shown and the current tab is kept.
                    if (serverCloseInformation != string.Empty)
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog(serverCloseInformation);
                        return;
                    }

                    m_lobbyPanelType = LobbyPanelType.team;
                    ShowPanel(m_lobbyPanelType);
                }
                else
                {
                    // The team system is not open yet, so a warning is shown and the tab stays
                    // unchanged.
                    string information = PubMethod.GetUnOpenWarningString(GameClient.ELimitSystemType.TEAM, true);
                    PublicDialogSys.GetInstance().ShowFlashDialog(information);
                }
            }
        }
    }
    private void ShowPanel(LobbyPanelType lobbyPanelType)
    {
        switch (lobbyPanelType)
        {
            case LobbyPanelType.task:
                Openteam = 0;
                ItemPoppDestroy();
                ShowTeamAndTask(false);
                break;
            case LobbyPanelType.team:
                // Going from task to team gives 1, which builds the member list. Selecting team
                // again gives 2 or more, which opens the full team screen instead.
                Openteam++;

                ShowTeamAndTask(true);
                if (Openteam > 1)
                {
                    TeamSysMgr.GetInstance().Show();
                }
                else
                {
                    ShowPanelUI();
                }
                break;
        }
    }

    public void ShowPanelUI()
    {
        // Old entries are removed first, so repeated calls do not stack member items.
        ClearTeamPanel();
        if (GameClient.game_client_.team_members_ != null)
        {
            if (GameClient.game_client_.team_members_.Count > 0)
            {
                // One lobby item is created per team member and added to itemList, so
                // ItemPoppDestroy can reach them later.
                for (int i = 0; i < GameClient.game_client_.team_members_.Count; i++)
                {
                    GameObject prefab = PubMethod.GetInstanceGObyPath("TeamSys/TeamLobbyItem", Panel_Team);
                    LobbyteamItemUI itemui = new LobbyteamItemUI(prefab);
                    itemui.Show(GameClient.game_client_.team_members_[i]);

                    itemList.Add(itemui);
                }
            }
            else
            {
                // An empty member list and a null one both get a single placeholder item.
                GameObject prefab = PubMethod.GetInstanceGObyPath("TeamSys/FormToTeamItem", Panel_Team);
                TeamLobbyItmeUI itemui = new TeamLobbyItmeUI(prefab);
            }
        }
        else
        {
            GameObject prefab = PubMethod.GetInstanceGObyPath("TeamSys/FormToTeamItem", Panel_Team);
            TeamLobbyItmeUI itemui = new TeamLobbyItmeUI(prefab);
        }
        // Asks the grid to lay out its children on its next update instead of right away.
        Panel_Team.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// The selected tab shows its type1 child and the other tab its type2 child, which is the
    /// reverse of the convention in MyTeamSysUI. Only Panel_Task is checked for null.
    /// </summary>
    private void ShowTeamAndTask(bool isShowTeam)
    {
        if (isShowTeam)
        {
            if (Panel_Task != null)
            {
                Panel_Task.SetActive(false);
                Panel_Team.SetActive(true);
                TaskbtnType2.SetActive(true);
                TaskbtnType1.SetActive(false);
                TeambtnType1.SetActive(true);
                TeambtnType2.SetActive(false);
            }
        }
        else
        {
            if (Panel_Task != null)
            {
                Panel_Task.SetActive(true);
                Panel_Team.SetActive(false);
                TaskbtnType2.SetActive(false);
                TaskbtnType1.SetActive(true);
                TeambtnType1.SetActive(false);
                TeambtnType2.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Calls made before InitData has found the badge are ignored.
    /// </summary>
    public void haveRewardShow(bool boo)
    {
        if (haveReward != null)
        {
            haveReward.SetActive(boo);
        }
    }

    private void ClearTeamPanel()
    {
        // Object.Destroy takes effect after the current frame, so childCount does not change
        // during the loop and the forward walk reaches every child.
        for (int i = 0; i < Panel_Team.transform.childCount; i++)
        {
            Object.Destroy(Panel_Team.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Calls OnDestroy on each stored item whose itemUI object still exists. The list itself is not
    /// emptied here.
    /// </summary>
    public void ItemPoppDestroy()
    {
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].itemUI != null && itemList[i].itemUI.gameObject != null)
                {
                    itemList[i].itemUI.OnDestroy();
                }
                
            }
        }
    }
}
