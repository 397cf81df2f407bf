  /*
   * Builds the scene rows of a team panel and the level-band button under each row, plus small
   * lobby widgets for creating, joining and managing a team. A ScenesSelected row reads the
   * scene's level table from GameClient.getTeamMatchCell, finds the band that holds the local
   * player's level and instantiates one BtnLevelSelect for it. Clicking that button sends the
   * scene id and band to a SetUpGoalPanel or to a joinTeamSysUI, whichever it was given. In join
   * mode a row creates its band button only when expanded; when collapsed it destroys the button
   * and resets the join panel to all activities. LobbyteamItemUI opens a SeekTeamItem popup for a
   * teammate, whose buttons send team commands through EldaRaCore.HandleGMCmd and then destroy the
   * popup.
   */
  using System;
  using UnityEngine;

  /// <summary>
  /// One collapsible scene row: Show fills it for the goal panel and builds the band button at
  /// once, while JoinTeamShou fills it for the join panel and leaves the band button to
  /// buttonClick.
  /// </summary>
  public class ScenesSelected
  {
      public GameObject gameObject;
      private UILabel scenesName1;
      private UITable table;
      private GameObject Selected;
      /// <summary>
      /// Click counter whose parity holds the open state: it is odd after an expanding click and
      /// even after a collapsing one.
      /// </summary>
      private int sele;
      private joinTeamSysUI sysUI;
      private TeamData data;
      /// <summary>
      /// Set only by JoinTeamShou; it decides whether buttonClick builds a band button on expand or
      /// only reveals the table.
      /// </summary>
      private bool isjoin = false;
      /// <summary>
      /// Toggle of the join panel's all-activities button, switched back on when a join-mode row
      /// collapses.
      /// </summary>
      private UIToggle Tog;

      /// <summary>
      /// Looks up the name label, the table that parents band buttons and the arrow sprite, and
      /// routes clicks on the row itself to buttonClick.
      /// </summary>
      public ScenesSelected(GameObject go)
      {
          this.gameObject = go;
          scenesName1 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label1");
          table = TGCommonFunc.GetComponentByName<UITable>(gameObject, "Table");
          Selected = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite");
          TGCommonFunc.AddBtnMsg(gameObject, buttonClick);
      }

      /// <summary>
      /// Expands or collapses the row on each click; the arrow sprite is rotated to 0 degrees when
      /// open and to 180 when closed.
      /// </summary>
      void buttonClick(GameObject btn)
      {
          if (gameObject == btn)
          {
              sele++;
              if (sele % 2 == 1)
              {
                  if (isjoin)
                  {
                      // Same band search as in Show. Zero entries of lev_ are skipped, the first
                      // band runs from min_lev_ to lev_[0] and band i from lev_[i-1]+1 to lev_[i].
                      // Example: min_lev_ 10, lev_ {30, 50, 70}, player level 42. At i=0 the test
                      // 42<=30 fails and there is no earlier entry; at i=1 30<42<=50 holds, so the
                      // button shows 31–50.
                      GameClient.TeamMatchCell team = GameClient.getTeamMatchCell(data.scenesID);
                      if (team != null)
                      {
                          for (int i = 0; i < team.lev_.Length; i++)
                          {
                              if (team.lev_[i] != 0)
                              {
                                  // When the player is below min_lev_, no band applies and the
                                  // else branch shows the scene's opening-level message instead.
                                  if (team.min_lev_ <= GameClient.game_client_.player_.player_level_)
                                  {
                                      if (GameClient.game_client_.player_.player_level_ <= team.lev_[0])
                                      {
                                          GameObject levGo = PubMethod.GetInstanceGObyPath("TeamSys/BtnLevelSelect", table.gameObject);
                                          if (levGo != null)
                                          {
                                              BtnLevelSelect btn1 = new BtnLevelSelect(levGo);
                                              if (btn1 != null)
                                              {
                                                  btn1.JoinShow(data.scenesID, team.min_lev_, team.lev_[0], sysUI);
                                                  table.gameObject.SetActive(true);
                                                  Selected.transform.rotation = Quaternion.Euler(0, 0, 0);
                                                  table.repositionNow = true;
                                                  // Returning after the first match leaves exactly one
                                                  // band button under the table.
                                                  return;
                                              }
                                          }
                                      }

                                      else if (i != 0 && team.lev_[i - 1] < GameClient.game_client_.player_.player_level_ && GameClient.game_client_.player_.player_level_ <= team.lev_[i])
                                      {
                                          GameObject levGo = PubMethod.GetInstanceGObyPath("TeamSys/BtnLevelSelect", table.gameObject);
                                          if (levGo != null)
                                          {
                                              BtnLevelSelect btn1 = new BtnLevelSelect(levGo);
                                              if (btn1 != null)
                                              {
                                                  btn1.JoinShow(data.scenesID, (team.lev_[i - 1] + 1), team.lev_[i], sysUI);
                                                  table.gameObject.SetActive(true);
                                                  Selected.transform.rotation = Quaternion.Euler(0, 0, 0);
                                                  table.repositionNow = true;
                                                  return;
                                              }
                                          }
                                      }
                                  }
                                  else
                                  {
                                      // This sits inside the loop, so it runs once for each
                                      // nonzero entry of lev_.
                                      PublicDialogSys.GetInstance().ShowFlashDialog(data.scenesName + team.min_lev_ + "级开启");
                                  }
                              }
                          }
                      }
                  }
                  else
                  {
                      // Outside join mode the band button was already built by Show, so expanding
                      // only reveals the table.
                      table.gameObject.SetActive(true);
                      Selected.transform.rotation = Quaternion.Euler(0, 0, 0);
                  }
              }
              else
              {
                  // Collapsing a join-mode row resets the join panel: Tog is switched on, the
                  // scene filter and level range go back to 0 and 0–90, and SetScenesId rebuilds
                  // the team list.
                  if (Tog != null && isjoin)
                  {
                      Tog.value = true;
                      if (sysUI != null)
                      {
                          sysUI.scenesId = 0;
                          sysUI.setLevelLimit(0, 90);
                          sysUI.SetScenesId();
                      }

                      // The band buttons are destroyed so that the next expand builds a fresh one;
                      // Object.Destroy takes effect at the end of the frame, so childCount does
                      // not change during the loop.
                      for (int i = 0; i < table.transform.childCount; i++)
                      {
                          GameObject.Destroy(table.transform.GetChild(i).gameObject);
                      }
                  }
                  table.gameObject.SetActive(false);
                  Selected.transform.rotation = Quaternion.Euler(0, 0, 180);
              }

          }
      }


      /// <summary>
      /// Goal-panel mode: stores data, shows the trimmed scene name and creates the player's band
      /// button at once, using the same search as buttonClick. Nothing is created when data or the
      /// match cell is null.
      /// </summary>
      public void Show(TeamData data, SetUpGoalPanel goal)
      {
          if (data != null)
          {
              this.data = data;
              scenesName1.text = data.scenesName.Trim();
              GameClient.TeamMatchCell team = GameClient.getTeamMatchCell(data.scenesID);
              if (team != null)
              {
                  for (int i = 0; i < team.lev_.Length; i++)
                  {
                      if (team.lev_[i] != 0)
                      {
                          if (team.min_lev_ <= GameClient.game_client_.player_.player_level_)
                          {
                              if (GameClient.game_client_.player_.player_level_ <= team.lev_[0])
                              {
                                  GameObject levGo = PubMethod.GetInstanceGObyPath("TeamSys/BtnLevelSelect", table.gameObject);
                                  if (levGo != null)
                                  {
                                      BtnLevelSelect btn = new BtnLevelSelect(levGo);
                                      if (btn != null)
                                      {
                                          btn.Show(data.scenesID, team.min_lev_, team.lev_[0], goal);
                                          return;
                                      }
                                  }
                              }
                              else if (i != 0 && team.lev_[i - 1] < GameClient.game_client_.player_.player_level_ && GameClient.game_client_.player_.player_level_ <= team.lev_[i])
                              {
                                  GameObject levGo = PubMethod.GetInstanceGObyPath("TeamSys/BtnLevelSelect", table.gameObject);
                                  if (levGo != null)
                                  {
                                      BtnLevelSelect btn = new BtnLevelSelect(levGo);
                                      if (btn != null)
                                      {
                                          btn.Show(data.scenesID, (team.lev_[i - 1] + 1), team.lev_[i], goal);
                                          return;
                                      }
                                  }
                              }
                          }
                          else
                          {
                              PublicDialogSys.GetInstance().ShowFlashDialog(data.scenesName + team.min_lev_ + "级开启");
                          }
                      }
                  }
                  // Reached only when no band button was created, because every created button
                  // returns early.
                  table.repositionNow = true;
              }
          }
      }

      /// <summary>
      /// Join mode records the panel and the data but builds no band button yet. Tog is read from
      /// sysUI before the data check, so sysUI must not be null even when data is.
      /// </summary>
      public void JoinTeamShou(TeamData data, joinTeamSysUI sysUI)
      {
          Tog = sysUI.Btn_AllActivity.GetComponent<UIToggle>();
          if (data != null)
          {
              this.data = data;
              scenesName1.text = data.scenesName.Trim();
              this.sysUI = sysUI;
              isjoin = true;
          }
      }
  }


  /// <summary>
  /// One level-band button: Show binds it to a SetUpGoalPanel, JoinShow binds it to a
  /// joinTeamSysUI, and buttonClick forwards the stored scene id and band to whichever target is
  /// set.
  /// </summary>
  public class BtnLevelSelect
  {
      public GameObject gameObject;
      private int scenedId;
      private int minlv;
      private int maxlv;
      private SetUpGoalPanel goal;
      private joinTeamSysUI sysui;
      private UILabel type1Label;
      private UILabel type2Label;
      public BtnLevelSelect(GameObject go)
      {
          this.gameObject = go;
          type1Label = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label1");
          type2Label = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label2");
          TGCommonFunc.AddBtnMsg(gameObject, buttonClick);
      }

      /// <summary>
      /// For the join panel, scenesId and the level range are written before SetScenesId, because
      /// that call rebuilds the list using those values.
      /// </summary>
      void buttonClick(GameObject btn)
      {
          if (btn == gameObject)
          {
              if (goal != null)
              {
                  goal.SetScenesIdAndLv(scenedId, minlv, maxlv);
              }
              if (sysui != null)
              {
                  sysui.scenesId = scenedId;
                  sysui.setLevelLimit(minlv, maxlv);
                  sysui.SetScenesId();
              }
          }
      }

      public void Show(int scenedId, int minLv, int maxLV, SetUpGoalPanel goal)
      {
          this.scenedId = scenedId;
          this.minlv = minLv;
          this.maxlv = maxLV;
          this.goal = goal;
          // Both labels get the same text; for example, minLv 31 and maxLV 50 give "31—50级".
          type1Label.text = minlv + "—" + maxlv + "级";
          type2Label.text = minlv + "—" + maxlv + "级";
      }


      public void JoinShow(int scenedId, int minLv, int maxLV, joinTeamSysUI sysui)
      {
          this.scenedId = scenedId;
          this.minlv = minLv;
          this.maxlv = maxLV;
          this.sysui = sysui;
          type1Label.text = minlv + "—" + maxlv + "级";
          type2Label.text = minlv + "—" + maxlv + "级";
      }
  }




  /// <summary>
  /// Lobby entry with two buttons: create sends the team_create command with argument 0, and join
  /// opens the team system through TeamSysMgr.
  /// </summary>
  public class TeamLobbyItmeUI
  {
      private GameObject SeekObject;

      private GameObject Btn_Creat;
      private GameObject Btn_join;
      public TeamLobbyItmeUI(GameObject go)
      {
          SeekObject = go;
          Btn_Creat = TGCommonFunc.GetGameObjectByName(SeekObject, "Btn_Creat");
          Btn_join = TGCommonFunc.GetGameObjectByName(SeekObject, "Btn_Join");

          TGCommonFunc.AddBtnMsg(Btn_Creat, buttonClick);
          TGCommonFunc.AddBtnMsg(Btn_join, buttonClick);
      }

      void buttonClick(GameObject btn)
      {
          if (Btn_Creat == btn)
          {
              EldaRaCore.HandleGMCmd("team_create 0");
          }
          else if (Btn_join == btn)
          {
              TeamSysMgr.GetInstance().Show();
          }
      }
  }


  /// <summary>
  /// Row for one team partner; clicking it can open a SeekTeamItem popup of leader actions for that
  /// partner.
  /// </summary>
  public class LobbyteamItemUI
  {
      private GameObject gameObject;
      private UITexture ItemIcon;
      private UILabel ItemNameLabel;
      private UILabel ItemLevelLabel;
      private UISpriteLabel ItemVipLabel;
      private GameClient.KTeamPartner_Pack data;
      public SeekTeamItem itemUI;
      public LobbyteamItemUI(GameObject go)
      {
          this.gameObject = go;
          ItemIcon = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "icon");
          ItemNameLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "nameLabel");
          ItemLevelLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "levelLabel");
          ItemVipLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "vipLabel");
          TGCommonFunc.AddBtnMsg(this.gameObject, buttonClick);
      }

      /// <summary>
      /// Fills the icon, name, level and VIP fields from the partner pack and keeps the pack for
      /// the click handler and the popup.
      /// </summary>
      public void Show(GameClient.KTeamPartner_Pack data)
      {
          this.data = data;
          ItemIcon.mainTexture = null;
          ItemIcon.material = PubMethod.GetPlayerIconMaterialById(data.head_icon_, false);
          ItemNameLabel.text = data.playerName_;
          ItemLevelLabel.text = data.lev_.ToString();
          ItemVipLabel.text = data.vip_.ToString();
      }

      /// <summary>
      /// Opens the popup only for a partner other than the local player, and only when the local
      /// player leads the team.
      /// </summary>
      void buttonClick(GameObject senderObj)
      {
          if (senderObj == gameObject &&
              data.p_id_ != ClientImport.getPlayerDBId(GameClient.game_client_.local_client_id_))
          {
              if (TeamSysMgr.GetInstance().IsLeader())
              {
                  GameObject UICameraGO = EldaRaCore.GetIntance().GetUICameraGO();
                  // The popup is parented to the UI camera object rather than to this row;
                  // SeekTeamItem.Show then places it next to the row using the row's world
                  // position.
                  GameObject poppGO = PubMethod.GetInstanceGObyPath("TeamSys/TeamLobbyPoppPanel", UICameraGO);
                  // itemUI is replaced on each click, and OnDestroy reaches only the most recent
                  // popup.
                  itemUI = new SeekTeamItem(poppGO);
                  itemUI.Show(gameObject.transform.position, data);
              }
          }
      }

      public void OnDestroy()
      {
          if (itemUI != null)
          {
              itemUI.OnDestroy();
          }
          this.itemUI = null;
      }
  }

  /// <summary>
  /// Popup of leader actions for one partner; each button performs its action and then the popup
  /// destroys itself, with the close button doing only the latter.
  /// </summary>
  public class SeekTeamItem
  {
      public GameObject gameObject;
      private GameObject PoppUpgradeBtn;
      private GameObject PoppLeaveBtn;
      private GameObject PoppPos;

      private GameObject Btn_Close;
      private GameObject PoppLookLineupBtn;
      private GameClient.KTeamPartner_Pack data;
      public SeekTeamItem(GameObject go)
      {
          if (go != null)
          {
              gameObject = go;
          }

          PoppUpgradeBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Upgrade");
          PoppLeaveBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Leave");
          PoppPos = TGCommonFunc.GetGameObjectByName(gameObject, "Pos");

          Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
          PoppLookLineupBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_LookLineup");
          TGCommonFunc.AddBtnMsg(PoppUpgradeBtn, buttonClick);
          TGCommonFunc.AddBtnMsg(PoppLeaveBtn, buttonClick);
          TGCommonFunc.AddBtnMsg(Btn_Close, buttonClick);
          TGCommonFunc.AddBtnMsg(PoppLookLineupBtn, buttonClick);
      }
      public void Show(Vector3 itemPos, GameClient.KTeamPartner_Pack data)
      {
          this.data = data;
          // Places the popup 0.5 world units to the right of the clicked row.
          PoppPos.transform.position = new Vector3(itemPos.x + 0.5f, itemPos.y, itemPos.z);
      }

      void buttonClick(GameObject btn)
      {
          if (PoppUpgradeBtn == btn)
          {
              // The partner's p_id_ is appended to the command text after a space.
              EldaRaCore.HandleGMCmd("team_change_leader " + data.p_id_);
              PublicDialogSys.GetInstance().ShowFlashDialog("队长转交给" + data.playerName_);
          }
          else if (PoppLeaveBtn == btn)
          {
              EldaRaCore.HandleGMCmd("team_kick_partner " + data.p_id_);
              PublicDialogSys.GetInstance().ShowFlashDialog("踢出玩家" + data.playerName_);
          }
          else if (PoppLookLineupBtn == btn)
          {
              PublicDialogSys.GetInstance().ShowLineupDialog(data.p_id_);
          }
          // Runs for every button, so after any action, and after a plain close, the popup is
          // gone.
          OnDestroy();
      }

      /// <summary>
      /// gameObject is set to null after destruction, so this instance no longer points at the
      /// destroyed popup.
      /// </summary>
      public void OnDestroy()
      {
              GameObject.Destroy(gameObject);
              gameObject = null;
      }
  }
