/*
 * Runs the scene mini-games. EnterSys hides the main scene, starts async loads of the game and
 * reward prefabs, creates the UI class for the game type and starts it; ExitSys tears the UI down
 * and restores the scene. Player input arrives through buttonClick, which either records a choice
 * in RoshamboGesture or GuessCupGesture or sends a "sceneEventGame <type> <arg> <value>" command.
 * Results come back as FromServer events that HandleMessage passes to the active UI. sysUIBase is
 * the one UI shared by the update, input and server paths.
 */
using System;
using UnityEngine;
using Protocol;
using System.Collections.Generic;

public class MiniGamesSys : IEventHandler
{
    private int GameType;
    private MiniGamesSysUIBase sysUIBase;
    private int RoshamboGesture;
    private int GuessCupGesture;
    private GameObject scenes;
    private MiniGameData miniGameData;
    private Action<bool> callBack;
    private static MiniGamesSys instance;

    /// <summary>
    /// Index gameType - 1 holds that game's prefab path, so types 1 to 7 use the first seven
    /// entries. The last entry is the shared reward panel.
    /// </summary>
    public List<string> pathList;
    public Dictionary<string, UnityEngine.Object> assetBundleDic;

    public MiniGamesSys()
    {
        List<string> tempList = new List<string>();
        tempList.Add("MiniGamesSys/RoshamboGame");
        tempList.Add("MiniGamesSys/GuessCupGame");
        tempList.Add("MiniGamesSys/ShipLendArrowGame");
        tempList.Add("CatSys/CatPanel");
        tempList.Add("MiniGamesSys/EquipMasterGame");
        tempList.Add("MiniGamesSys/FAQGame");
        tempList.Add("MiniGamesSys/CookingWineGame");
        tempList.Add("MiniGamesSys/MiniGameRewardUI");

        pathList = tempList;
        // A second construction throws, so callers go through GetInstance.
        if (instance != null)
        {
            throw (new Exception("单例!!!!!"));
        }
        // Registers for both server and system message events, but HandleMessage only acts on
        // FromServer.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.SystemMessageEvent);
    }

    public static MiniGamesSys GetInstance()
    {
        if (instance == null)
        {
            instance = new MiniGamesSys();
        }
        return instance;
    }

    // 开始进入实现功能 生成UI 
    public void EnterSys(int gameType, Action<bool> hideFightUI )
    {
        // Types outside 1 to 7 return before anything changes, which keeps pathList[gameType - 1]
        // in range.
        if (gameType > 7 || gameType < 1 )
        { return; }
        
        callBack = hideFightUI;
        // 隐藏 Scene01
        scenes = GameObject.Find("Scene01");
        if( scenes != null)
        { scenes.SetActive(false); }

        GameType = gameType;
        // Both loads are asynchronous, and their callbacks only store the loaded objects in
        // assetBundleDic under their paths. For example, type 2 is stored under
        // MiniGamesSys/GuessCupGame.
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(pathList[gameType - 1], AssetType.AT_Ui, InitAssetBundleDic);
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(pathList[pathList.Count-1], AssetType.AT_Ui, InitRewardAssetBundle);
       
        // Works on a copy of the scene's game cell data for this type.
        miniGameData = GetMiniGameDataBysgItem(GameClient.game_client_.getSceneGameCell(GameType));
        switch (GameType)
        {
            case (int)GameClient.ESceneObjGameType.SOGameType_ScissorsAndBrick:
                // Scissors is the default pick, so BtnChoose without a prior gesture button sends
                // scissors.
                RoshamboGesture = (int)SealSiege.BoxData.ScissorsAndBrickGesture.SB_GESTURE_SCISSORS;
                sysUIBase = new RoshamboSysUI(buttonClick);
                break;
            case (int)GameClient.ESceneObjGameType.SOGameType_ShellGame:
                // Cup 0 is the default pick until a cup button is pressed.
                GuessCupGesture = 0;
                sysUIBase = new GuessCupSysUI(buttonClick);
                break;
            case (int)GameClient.ESceneObjGameType.SOGameType_ShipLendArrow:
                sysUIBase = new ShipLendArrowSysUI(buttonClick);
                break;
            case (int)GameClient.ESceneObjGameType.SOGameType_CatSeller:
                sysUIBase = new CatSysUI(buttonClick);
                break;
            case (int)GameClient.ESceneObjGameType.SOGameType_AForger:
                sysUIBase = new EquipMasterSysUI(buttonClick);
                break;
            case (int)GameClient.ESceneObjGameType.SOGameType_Quiz:
                sysUIBase = new FAQSysUI(buttonClick);
                break;
            case (int)GameClient.ESceneObjGameType.SOGameType_DrunkKing:
                sysUIBase = new CookingWineSysUI(buttonClick);
                break;
            default:
                sysUIBase = null;
                break;
        }
        if( sysUIBase != null )
        {
            if (GameType == (int)GameClient.ESceneObjGameType.SOGameType_CatSeller)
            {
                //Cat小游戏不用请求Open流程
                EldaRaCore.HandleGMCmd("sceneEventGame " + (int)GameClient.ESceneObjGameType.SOGameType_CatSeller +" 0 0");
            }
            else
            {
                sysUIBase.Enter(GameType, miniGameData);
            }
        }
		
		//通知后台在玩玩小游戏了
		EldaRaCore.EnterCheckSys (GameClient.ELimitSystemType.GameMiniInSys);
    }

    private void InitAssetBundleDic(UnityEngine.Object obj, object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        if (assetBundleDic == null)
        {
            assetBundleDic = new Dictionary<string, UnityEngine.Object>();
        }
        // GameType is read when the callback runs, not when the load was requested. An existing
        // key keeps the first object stored under it.
        if (!assetBundleDic.ContainsKey(pathList[GameType - 1]))
        {
            assetBundleDic.Add(pathList[GameType - 1],obj);
        }
    }

    private void InitRewardAssetBundle(UnityEngine.Object obj, object[] _params)
    {
        if (assetBundleDic == null)
        {
            assetBundleDic = new Dictionary<string, UnityEngine.Object>();
        }
        // The reward panel is stored once, and later loads for the same path are ignored.
        if (!assetBundleDic.ContainsKey(pathList[pathList.Count - 1]))
        {
            assetBundleDic.Add(pathList[pathList.Count -1],obj);
        }
    }

    public void UpdateSys( double time )
    {
        if( sysUIBase != null)
        {
            sysUIBase.OnUpdate();
        }
    }

    public void ExitSys()
    {
        if (sysUIBase != null)
        {
            // Runs only when a UI is active: it leaves the mini-game limit system, re-enters the
            // fight-field one and drops the UI reference, so later updates and server results are
            // ignored.
            sysUIBase.OnDestroy();

		    EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.GameMiniInSys);   
		    EldaRaCore.EnterCheckSys(GameClient.ELimitSystemType.GameFightFieldInSys);
            UIFightFieldChapterPanelScript.isStartRandomEvent = false;//防止小游戏小怪战斗返回再出现强制小游戏
            
            sysUIBase = null;
        }

        // The hide callback and the scene restore run even when no UI was active, so calling
        // ExitSys twice calls callBack(true) twice.
        if (callBack != null)
        {
            callBack(true);
        }
        if( scenes != null)
        { scenes.SetActive(true); }
    }


    #region   Btn Callback
    
    /// <summary>
    /// Selection buttons only store the pick, and confirm buttons send it as the command value.
    /// </summary>
    public void buttonClick(MiniGameEventType type, System.Object obj)
    {
        switch ((MiniGameEventType)type)
        {
            case MiniGameEventType.NormalBtnBack:
                ExitSys();
                break;
            case MiniGameEventType.TimeLimitBtnBack:
                break;
            // The gesture buttons only record the pick, and BtnChoose sends it.
            case MiniGameEventType.BtnScissors:
                RoshamboGesture = (int)SealSiege.BoxData.ScissorsAndBrickGesture.SB_GESTURE_SCISSORS;
                break;
            case MiniGameEventType.BtnStone:
                RoshamboGesture = (int)SealSiege.BoxData.ScissorsAndBrickGesture.SB_GESTURE_BRICK;
                break;
            case MiniGameEventType.BtnFabric:
                RoshamboGesture = (int)SealSiege.BoxData.ScissorsAndBrickGesture.SB_GESTURE_FABRIC;
                break;
            case MiniGameEventType.BtnChoose:
                EldaRaCore.HandleGMCmd("sceneEventGame " + GameType + " 0 " + RoshamboGesture );

                break;
            case MiniGameEventType.BtnMustWin:
                // Must-win is handled only for m_moneyType 0 and needs money_ of at least
                // m_moneyCount; otherwise the diamond-lack window opens. Any other money type does
                // nothing.
                if (miniGameData != null && miniGameData.m_moneyType == 0)
                {
                    if (GameClient.game_client_.player_.money_ >= miniGameData.m_moneyCount)
                    {
                        EldaRaCore.HandleGMCmd("sceneEventGame " + GameType + " 0 " + (int)SealSiege.BoxData.ScissorsAndBrickSysUIType.SBSU_MUST_WIN);
                    }
                    else
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack);
                    }
                }
                 
                break;
            case MiniGameEventType.BtnCup1:
                GuessCupGesture = 0;
                break;
            case MiniGameEventType.BtnCup2:
                GuessCupGesture = 1;
                break;
            case MiniGameEventType.BtnCup3:
                GuessCupGesture = 2;
                break;
            case MiniGameEventType.BtnCupOk:
                EldaRaCore.HandleGMCmd("sceneEventGame " + GameType + " 0 " + GuessCupGesture);
                break;
            case MiniGameEventType.BtnCupAll:
                // Uses the same money rule as BtnMustWin, with an extra null check on the player.
                if (miniGameData != null && miniGameData.m_moneyType == 0)
                {
                    if (  GameClient.game_client_.player_ != null && GameClient.game_client_.player_.money_ >= miniGameData.m_moneyCount)
                    {
                        EldaRaCore.HandleGMCmd("sceneEventGame " + GameType + " 0 " + (int)SealSiege.BoxData.GuessInCirclesSysUIType.GSBU_MUST_WIN);
                    }
                    else
                    {
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack);
                    }
                }
               
                break;
            case MiniGameEventType.BtnStart:
                // Feeds the UI [GameType, -1, -1] locally, as if it came from the server, before
                // sending the command with value 1.
                List<System.Object> serverData = new List<object>();
                serverData.Add(GameType);
                serverData.Add(-1);
                serverData.Add(-1);
                sysUIBase.HandleFromServer(serverData);
                EldaRaCore.HandleGMCmd("sceneEventGame " + GameType + " 0 1");
                break;
            case MiniGameEventType.BtnDrum:
                List<System.Object> serverData2 = new List<object>();
                serverData2.Add(GameType);
                // Feeds a ship-success result to the UI locally before sending the same start
                // command.
                serverData2.Add((int)SealSiege.BoxData.ShipLendArrowType.SLAT_SHIPSUCCESS);
                serverData2.Add(-1);
                sysUIBase.HandleFromServer(serverData2);
                EldaRaCore.HandleGMCmd("sceneEventGame " + GameType + " 0 1");
                break;
            case MiniGameEventType.CatBuy:
                // The cat commands put buy or want in the second argument and the current
                // GuessCupGesture in the value.
                EldaRaCore.HandleGMCmd("sceneEventGame " + (int)GameClient.ESceneObjGameType.SOGameType_CatSeller + " " + (int)SealSiege.BoxData.CatSellerSysUIType.CSLST_BUY + " " + GuessCupGesture);
                break;
            case MiniGameEventType.CatWant:
                EldaRaCore.HandleGMCmd("sceneEventGame " + (int)GameClient.ESceneObjGameType.SOGameType_CatSeller + " " + (int)SealSiege.BoxData.CatSellerSysUIType.CSLST_WANT + " " + GuessCupGesture);
                break;
			case MiniGameEventType.EquipItem:
                if (obj != null)
                {
                    // obj must be a boxed int. Index 0 sends second argument 1 and any other index
                    // sends 0, so index 2 gives "sceneEventGame <type> 0 2" and index 0 gives
                    // "sceneEventGame <type> 1 0".
                    int idx = (int)obj;
                    if ( idx == 0 )
                    {
                        EldaRaCore.HandleGMCmd("sceneEventGame " + GameType + " 1 " + idx );
                    }
                    else
                    {
                        EldaRaCore.HandleGMCmd("sceneEventGame " + GameType + " 0 " + idx);
                    }
                }
				break;
            case MiniGameEventType.AnswerBtn:
                if (obj != null)
                {
                    // Uses the same index rule as EquipItem.
                    int idx = (int)obj;
                    if (idx == 0)
                    {
                        EldaRaCore.HandleGMCmd("sceneEventGame " + GameType + " 1 " + idx);
                    }
                    else
                    {
                        EldaRaCore.HandleGMCmd("sceneEventGame " + GameType + " 0 " + idx);
                    }
                }
				break;
            case MiniGameEventType.CookingWineItem:
                if (obj != null )
                {
                    // Uses the same index rule as EquipItem.
                    int idx = (int)obj;
                    if (idx == 0)
                    {
                        EldaRaCore.HandleGMCmd("sceneEventGame " + GameType + " 1 " + idx);
                    }
                    else
                    {
                        EldaRaCore.HandleGMCmd("sceneEventGame " + GameType + " 0 " + idx);
                    }
                }
                break;
            default:
                break;
        }
    }

    #endregion

    void HandleSceneGameResultStatus(List<System.Object> serverData )
    {
        // Results that arrive with no active UI are dropped.
        if (sysUIBase != null)
        {
            sysUIBase.HandleFromServer(serverData);
        }
    }

    //通过sgItem 得到miniGameData
    private MiniGameData GetMiniGameDataBysgItem( MiniGameData sgItem)
    {
        // Copies field by field, so changes to the returned object leave the scene cell's object
        // untouched. sgItem must not be null.
        MiniGameData miniGameData = new MiniGameData
        {
            m_type = sgItem.m_type,
            m_duration = sgItem.m_duration,
            m_moneyType = sgItem.m_moneyType,
            m_moneyCount = sgItem.m_moneyCount,
            game_name = sgItem.game_name,
            game_icon = sgItem.game_icon,
            game_desc = sgItem.game_desc,
            game_name_img = sgItem.game_name_img,
            game_desc_img = sgItem.game_desc_img,
        };
        return miniGameData;
    }

    public bool HandleMessage(GameEvent evt)
    {
        // Only two FromServer commands are handled, and both return true even when no UI is
        // active. Every other event returns false.
        if (evt.EvtType == EventMainType.FromServer)
        {
            // Para is expected to be FromServerData for FromServer events.
            FromServerData fromServerdata = evt.Para as FromServerData;

            if (fromServerdata.m_cmd == "handleSceneGameResult")
            {
                HandleSceneGameResultStatus(fromServerdata.m_paraList);
                return true;
            }else if( fromServerdata.m_cmd == "handleNetReconnectOK")
            {
                if( sysUIBase != null)
                {
                    sysUIBase.ReconnectOK();
                }
                return true;
            }
        }
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }
}
