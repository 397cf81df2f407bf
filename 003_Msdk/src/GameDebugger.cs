/*
 * Turns debug-panel input into text GM commands and local scene toggles. The On* handlers build
 * command strings from field values and lookup tables, and can chain several with '|'. HandleGMCmd
 * splits them, logs each piece through writeLine to a per-process file, and forwards it to
 * EldaRaCore.HandleGMCmd. Other actions run in-process: they set auto-fight modes, cycle pet
 * models, or show and hide scene, UI, NPC and field-player objects. Found GameObjects are cached
 * so they can be reactivated. A second append-mode log stream is opened on demand by
 * otherWriteline and stays open until CloseOtherLogFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using System.Diagnostics;
using static GameClient;

public class GameDebugger : IGameDebuggerEvent
{
    /// <summary>
    /// Currency and time-step kinds chosen by number in the cost field. Numbering starts at 1, so
    /// an input of 0 matches no member. Each name is also a key in m_cmdDict, so renaming a member
    /// changes which command it finds.
    /// </summary>
    private enum ECostType : byte
    {
        Coin = 1,
        Money,
        Credit,
        RiskCoin,
        Soul,
        PVPCoin,
        AppearanceTicket,
        TreasureKeyGold,
        TreasureKeySilver,
        /// <summary>
        /// The four Time4 kinds send gm settime with a unit code instead of adding a currency.
        /// OnSelectCostName presets their count to 1 rather than 9999999.
        /// </summary>
        Time4Second,
        Time4Hour,
        Time4Day,
        Time4Month,
    }

    /// <summary>
    /// One-click debug actions. Their names act as button keys in OnButtonLazy and m_cmdDict, and
    /// the two label dictionaries decide which list each one appears in.
    /// </summary>
    public enum ELazyType : byte
    {
        CloseField,
        TongGuan,
        AllCard,
        TestRune,
        ResetDaily,
        ClearBag,
        ClearRuneBag,
        SkipGuide,
        AutoFightNormal,
        AutoFightHart,
        OneMao,
        SwitchPayTest,
        SwitchPayRelease,
        HideScene,
        ToggleUI,
        ToggleNpc,
        SwearingPKSys,
        TogglePlayer,
        AddPet,
        ShowBeauty,
        Help,
        ShowGameResourceMgrInfo,
        ShowHide,

        /// <summary>
        /// The explicit 23 equals the next implicit value after ShowHide (22), so numbering runs
        /// unbroken. The twelve ShowFieldPlayer members must stay contiguous, own team first,
        /// because ShowFieldPlayer derives team and slot by arithmetic on their values
        /// (OPPONENT_TEAM_1 is 29).
        /// </summary>
        ShowFieldPlayer_MY_TEAM_1 = 23,
        ShowFieldPlayer_MY_TEAM_2 = 24,
        ShowFieldPlayer_MY_TEAM_3 = 25,
        ShowFieldPlayer_MY_TEAM_4 = 26,
        ShowFieldPlayer_MY_TEAM_5,
        ShowFieldPlayer_MY_TEAM_6,
        ShowFieldPlayer_OPPONENT_TEAM_1,
        ShowFieldPlayer_OPPONENT_TEAM_2,
        ShowFieldPlayer_OPPONENT_TEAM_3,
        ShowFieldPlayer_OPPONENT_TEAM_4,
        ShowFieldPlayer_OPPONENT_TEAM_5,
        ShowFieldPlayer_OPPONENT_TEAM_6,

        YULINZHUANYONG,

        /// <summary>
        /// Serves as the not-found sentinel in OnPopButtonLazy.
        /// </summary>
        MAX
    }

    GameDebuggerUi4NGUI m_gameDebuggerUi;
    /// <summary>
    /// Per-process command log written by writeLine and write. It is flushed after every write so
    /// the file stays current.
    /// </summary>
    public FileStream file_stream_;

     /// <summary>
     /// Builds all lookup tables and opens the command log. Putting the process id in the file name
     /// gives clients running side by side separate logs. FileMode.Create empties any leftover file
     /// with the same name.
     /// </summary>
     public GameDebugger()
     {
          m_log = string.Empty;
          m_logs = string.Empty;
          // '|' separates several GM commands in one string. OnButtonLead appends it after each
          // command, and HandleGMCmd splits on it.
          cmdStrSplit = '|';

          m_costNameDict = new Dictionary<ECostType, string>() {
              {ECostType.Coin, "金币"},
              {ECostType.Money, "钻石"},
              {ECostType.Credit, "荣誉"},
              {ECostType.RiskCoin, "将军令"},
              {ECostType.Soul, "魂石"},
              {ECostType.PVPCoin, "武勋"},
              {ECostType.AppearanceTicket, "颜值币" },
              {ECostType.TreasureKeyGold, "金探索令"},
              {ECostType.TreasureKeySilver, "银探索令"},
              {ECostType.Time4Second, "秒"},
              {ECostType.Time4Hour, "小时"},
              {ECostType.Time4Day, "天"},
              {ECostType.Time4Month, "月"},
          };
          // Labels for the first group of lazy actions. The show/hide and toggle actions are kept
          // in m_lazyButtonNameDict2 instead.
          m_lazyButtonNameDict = new Dictionary<ELazyType, string>() {
              {ELazyType.Help, "Help"},
              { ELazyType.TongGuan, "跳过开场" },
              { ELazyType.CloseField, "副本通关" },
              { ELazyType.AllCard, "全部武将" },
              { ELazyType.TestRune, "添加符文" },
              { ELazyType.ResetDaily, "ResetDaily" },
              { ELazyType.ClearBag, "清空背包" },
              { ELazyType.ClearRuneBag, "清空符文背包" },
              { ELazyType.SkipGuide, "跳过新手" },
              { ELazyType.AutoFightNormal, "打普通" },
              { ELazyType.AutoFightHart, "打精英" },
              { ELazyType.OneMao, "充一毛" },
              { ELazyType.SwitchPayTest, "支付沙箱环境" },
              { ELazyType.SwitchPayRelease, "支付现网环境" },
              { ELazyType.ShowHide, "显隐something"},
              { ELazyType.SwearingPKSys,"文斗系统"},
              { ELazyType.AddPet, "喵喵喵" },
              { ELazyType.ShowBeauty, "美女"},
              { ELazyType.ShowGameResourceMgrInfo, "ResourceMgr" },
              { ELazyType.YULINZHUANYONG,"YLZY"},
          };
          // Labels for the show/hide actions. ShowHide lists these values in a popup, and
          // OnPopButtonLazy maps a chosen label back to its key, so each label must be unique.
          m_lazyButtonNameDict2 = new Dictionary<ELazyType, string>(){
              { ELazyType.ShowFieldPlayer_MY_TEAM_1, "己方角色1" },
              { ELazyType.ShowFieldPlayer_MY_TEAM_2, "己方角色2" },
              { ELazyType.ShowFieldPlayer_MY_TEAM_3, "己方角色3" },
              { ELazyType.ShowFieldPlayer_MY_TEAM_4, "己方角色4" },
              { ELazyType.ShowFieldPlayer_MY_TEAM_5, "己方角色5" },
              { ELazyType.ShowFieldPlayer_MY_TEAM_6, "己方角色6" },
              { ELazyType.ShowFieldPlayer_OPPONENT_TEAM_1, "敌方角色1" },
              { ELazyType.ShowFieldPlayer_OPPONENT_TEAM_2, "敌方角色2" },
              { ELazyType.ShowFieldPlayer_OPPONENT_TEAM_3, "敌方角色3" },
              { ELazyType.ShowFieldPlayer_OPPONENT_TEAM_4, "敌方角色4" },
              { ELazyType.ShowFieldPlayer_OPPONENT_TEAM_5, "敌方角色5" },
              { ELazyType.ShowFieldPlayer_OPPONENT_TEAM_6, "敌方角色6" },
              { ELazyType.HideScene, "隐显场景"},
              { ELazyType.ToggleUI, "隐显UI"},
              { ELazyType.ToggleNpc, "隐显NPC" },
              { ELazyType.TogglePlayer, "隐显玩家" },
          };
          // One string-keyed table holds the defaults, the cost commands and the lazy commands.
          // OnButtonCost appends a count to cost entries, while lazy entries are sent as they
          // stand. ECostType and ELazyType names share this key space, so a name used in both
          // enums would make the initializer throw on a duplicate key.
          m_cmdDict = new Dictionary<string, string>() {
              {"ButtonCardDefault", "gm addCard 1025"},
              {"ButtonItemDefault", "gm addItem 30017 1"},
              {"ButtonCostDefault", "gm addCoin 10000"},
              {ECostType.Coin.ToString(), "gm addCoin"},
              {ECostType.Money.ToString(), "gm addMoney"},
              {ECostType.Credit.ToString(), "gm addCredit"},
              {ECostType.RiskCoin.ToString(), "gm addRiskCoin"},
              {ECostType.Soul.ToString(), "gm addSoul"},
              {ECostType.PVPCoin.ToString(), "gm addPvpCoin"},
              {ECostType.AppearanceTicket.ToString(), "addAppearanceTicket"},
              {ECostType.TreasureKeyGold.ToString(), "gm addTreasureKey 1"},
              {ECostType.TreasureKeySilver.ToString(), "gm addTreasureKey 2"},
              {ECostType.Time4Second.ToString(), "gm settime 0"},
              {ECostType.Time4Hour.ToString(), "gm settime 5"},
              {ECostType.Time4Day.ToString(), "gm settime 1"},
              {ECostType.Time4Month.ToString(), "gm settime 3"},
             
              //程序处理
              {ELazyType.TongGuan.ToString(), "gm tongguan"},
              {ELazyType.CloseField.ToString(), "gm closeField"},
              {ELazyType.AllCard.ToString(), "gm initcard 50 11 5" },
              {ELazyType.TestRune.ToString(),"gm test_rune"},//符文测试
              {ELazyType.ResetDaily.ToString(),"gm resetDialy"},//操作重置
              { ELazyType.ClearBag.ToString(), "gm clearItemBags" },
              { ELazyType.ClearRuneBag.ToString(), "gm clearRuneBag" },
              { ELazyType.ShowBeauty.ToString(),"gm shakeBegin"},


          };
          m_helpInfoPath = Application.dataPath + "/GameDebugger/GameDebuggerHelp.txt";
          // m_helpInfo has no initializer and is still null here, so the built-in text from
          // GameDebuggerPreDefine becomes the help dialog content.
          if (m_helpInfo == null) {
               m_helpInfo = GameDebuggerPreDefine.helpInfo;
          }


          m_curPetIndex = 1;
          m_goDict = new Dictionary<string, GameObject>();
          file_stream_ = new FileStream(StreamingAssetUrl.m_writeUrl + "game_log" + Process.GetCurrentProcess().Id + ".txt", FileMode.Create);
          
     }

    private string m_log;
	/// <summary>
	/// Rolling text of recent log lines. writeLine trims it to at most 100 newline-ended lines,
	/// using m_log_count.
	/// </summary>
	private string m_logs;
    /// <summary>
    /// Number of newlines counted into m_logs by writeLine. write adds text without changing this
    /// count.
    /// </summary>
    private int m_log_count;
	private char cmdStrSplit;
    private Dictionary<ECostType, string> m_costNameDict;
    public Dictionary<ELazyType, string> m_lazyButtonNameDict;
    public Dictionary<ELazyType, string> m_lazyButtonNameDict2;
    private Dictionary<string, string> m_cmdDict;
    private string m_helpInfo;
    private string m_helpInfoPath;
    /// <summary>
    /// Card names cached by OnCardName on first use.
    /// </summary>
    private List<string> m_cardNameList;
    public static int ComputerCount = 0;

    /// <summary>
    /// Folder one level above the Unity data path, where otherWriteline files are created.
    /// </summary>
    private static string DEFAULTLOGPATH = Application.dataPath + "/../";
    private FileStream otherLogFile = null;
    /// <summary>
    /// Keeps one extra log stream at a time. A different path closes the current stream first,
    /// while the same path reuses it. Append mode keeps earlier content, and FileShare.ReadWrite
    /// lets other handles open the file meanwhile.
    /// </summary>
    private void OpenFile(string fileName)
    {
        string filePath = DEFAULTLOGPATH + fileName;
        if (otherLogFile != null && otherLogFile.Name != filePath)
        {
            otherLogFile.Close();
            otherLogFile = null;
        }
        if (otherLogFile == null)
        {
            otherLogFile = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        }
    }

    public void CloseOtherLogFile()
    {
        if (otherLogFile != null)
        {
            otherLogFile.Close();
            otherLogFile = null;
        }
    }

    /// <summary>
    /// Writes one timestamped, CRLF-terminated line to the named file, switching the shared stream
    /// when the name differs from the previous call. Alternating between two files therefore
    /// reopens a stream on every call. Flushing after each line keeps the file up to date.
    /// </summary>
    public void otherWriteline(string fileName, string msg)
    {
        msg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:") + msg + "\r\n";
        OpenFile(fileName);
        if (otherLogFile != null)
        {
            byte[] bytes = System.Text.Encoding.Default.GetBytes(msg);
            otherLogFile.Write(bytes, 0, bytes.Length);
            otherLogFile.Flush();
        }
    }

    /// <summary>
    /// Shows the device name and the latest server_time as the last heartbeat. Nothing is shown
    /// until a UI is attached.
    /// </summary>
    public void RefreshPingRspTime()
    {
        if (m_gameDebuggerUi != null)
        {
            m_gameDebuggerUi.SetDeviceInfo(string.Format("设备名称：{0}\r\n最后心跳时间：\r\n{1}", UnityEngine.SystemInfo.deviceName, GameClient.server_time.ToString("yyyy-MM-dd HH:mm:ss")));
        }
    }

    /// <summary>
    /// Delegates to ClientAddPlayer.Excute. Because it is static, it can be called without an
    /// instance.
    /// </summary>
    public static void ExcuteAddComputerPerson()
    {
        ClientAddPlayer.Excute();
    }

    public void EnableGM(bool enable)
    {
        if (m_gameDebuggerUi != null)
        {
            m_gameDebuggerUi.EnableGM(enable);
        }
    }

    public void ShowMsgDialog(string msg)
    {
        if (m_gameDebuggerUi != null)
        {
            m_gameDebuggerUi.ShowMsg(msg);
        }
    }

	/// <summary>
	/// Passes the raw text through unchanged, so the user can chain commands with '|'.
	/// </summary>
	public void OnButtonSpecialCmd(string cmd)
	{
		HandleGMCmd (cmd);
	}

    /// <summary>
    /// Builds up to two commands, each followed by '|'. For example, level 50 and VIP 10 give 'gm
    /// addPlayerexp 50|gm setVipLevel 10|', and HandleGMCmd drops the trailing empty piece. If both
    /// fields are empty, nothing is sent.
    /// </summary>
    public void OnButtonLead(string level, string vipLevel)
    {
        string cmd = string.Empty;
        if (!string.IsNullOrEmpty(level))
        {
            cmd += string.Format("gm addPlayerexp {0}{1}", level, cmdStrSplit);
        }
        if (!string.IsNullOrEmpty(vipLevel))
        {
            cmd += string.Format("gm setVipLevel {0}{1}", vipLevel, cmdStrSplit);
        }

        HandleGMCmd(cmd);
    }

    /// <summary>
    /// With an id, blank fields fall back to star 25, rank 23 and level 90, and the command lists
    /// level, rank and star in that order. Id 1001 with blank fields sends 'gm addCard 1001 90 23
    /// 25'. Without an id, the 'ButtonCardDefault' command is sent and the other fields are
    /// ignored.
    /// </summary>
    public void OnButtonCard(
        string cardId, 
        string cardStar, 
        string cardRank, 
        string cardLevel)
    {
        string cmd = string.Empty;
        if (!string.IsNullOrEmpty(cardId))
        {
            cardStar = string.IsNullOrEmpty(cardStar) ? "25" : cardStar;
            cardRank = string.IsNullOrEmpty(cardRank) ? "23" : cardRank;
            cardLevel = string.IsNullOrEmpty(cardLevel) ? "90" : cardLevel;
            cmd += string.Format("gm addCard {0} {1} {2} {3}", cardId, cardLevel, cardRank, cardStar);
        } 
        else
        {
            cmd = m_cmdDict["ButtonCardDefault"];
        }
        HandleGMCmd(cmd);
    }

    /// <summary>
    /// Shows the name for a typed card id. Non-numeric text leaves the name field unchanged.
    /// </summary>
    public void OnEndEditCardId(string cardId)
    {
        int cardIdInt = 0;
        if (int.TryParse(cardId, out cardIdInt))
        {
            GameCard gameCard = GameClient.game_client_.card_bag_.getGameCard(cardIdInt);
            string cardName = (gameCard == null ? "无此武将" : gameCard.cardName_);
            m_gameDebuggerUi.SetCardName(cardName);
        }
    }

    /// <summary>
    /// Reverse lookup: spaces are stripped, then the first card whose name equals the text exactly
    /// fills the id field. If no card matches, the id is cleared and the typed name stays.
    /// </summary>
    public void OnEndEditCardName(string cardName)
    {
        if (string.IsNullOrEmpty(cardName))
        {
            return;
        }

        cardName = cardName.Replace(" ", string.Empty);
        foreach (int cardId in GameClient.game_client_.card_bag_.sid_cards_.Keys)
        {
            if (string.Equals(cardName, GameClient.game_client_.card_bag_.sid_cards_[cardId].cardName_))
            {
                m_gameDebuggerUi.SetCardID(cardId.ToString());
                m_gameDebuggerUi.SetCardName(cardName);
                return;
            }
        }
        m_gameDebuggerUi.SetCardID(string.Empty);
    }

    /// <summary>
    /// An empty id builds an empty command, which HandleGMCmd ignores.
    /// </summary>
    public void OnButtonGetEquipment(string cardId)
    {
        string cmd = string.Empty;
        if (!string.IsNullOrEmpty(cardId))
        {
            cmd += String.Format("gm initCardItem {0}", cardId);
        }

        HandleGMCmd(cmd);
    }

    /// <summary>
    /// A blank or unparseable count becomes 999, so id 30017 with a blank count sends 'gm addItem
    /// 30017 999'. An empty id sends the 'ButtonItemDefault' command instead.
    /// </summary>
    public void OnButtonItem(string itemId, string itemCount)
    {
        string cmd = string.Empty;
        if (!string.IsNullOrEmpty(itemId))
        {
            int count = 0;
            if (!int.TryParse(itemCount, out count))
            {
                count = 999;
            }

            cmd += String.Format("gm addItem {0} {1}", itemId, count.ToString());
        }
        else
        {
            cmd = m_cmdDict["ButtonItemDefault"];
        }

        HandleGMCmd(cmd);
    }

    /// <summary>
    /// On each call, refreshes the server time and the current gate's name, id and ip. Each gate
    /// field falls back to empty text when no gate is selected.
    /// </summary>
    public void Update(double time)
    {
        if (m_gameDebuggerUi != null)
        {
            m_gameDebuggerUi.SetSeverTime(
                string.Format(
                    "系统时间：{0}\r\n服务器名：{1}(id={2})\r\nip={3}",
                    GameClient.server_time.ToString("yyyy-MM-dd HH:mm:ss"),
                    EldaRaCore.GetIntance().GetDataMgr().cur_gate_ != null ? EldaRaCore.GetIntance().GetDataMgr().cur_gate_.server_name_ : string.Empty,
                    EldaRaCore.GetIntance().GetDataMgr().cur_gate_ != null ? EldaRaCore.GetIntance().GetDataMgr().cur_gate_.server_id_.ToString() : string.Empty,
                    EldaRaCore.GetIntance().GetDataMgr().cur_gate_ != null ? EldaRaCore.GetIntance().GetDataMgr().cur_gate_.ip_str_ : string.Empty
                )
            );
        }
    }

    /// <summary>
    /// The id is cast to ushort before the lookup. An id with no item data clears the name field.
    /// </summary>
    public void OnEndEditItemId(string itemId)
    {
        int itemIdInt;
        if (!string.IsNullOrEmpty(itemId) && int.TryParse(itemId, out itemIdInt))
        {
            GameClient.ItemData itemData = GameClient.game_client_.getItemData((ushort)itemIdInt);
            string itemName = (itemData == null ? string.Empty : itemData.itemName_);
            m_gameDebuggerUi.SetItemName(itemName);
        }
    }

    /// <summary>
    /// Both names are trimmed before comparing. The loop doesn't stop at a match, so if several bag
    /// items share a name, the last one enumerated sets the id. If nothing matches, the id field is
    /// left unchanged. Only items already in the bag are searched.
    /// </summary>
    public void OnEndEditItemName(string itemName)
    {
        if (!string.IsNullOrEmpty(itemName))
        {
            Dictionary<int, GameItem> items = GameClient.game_client_.item_bag_.items_;
            foreach (var item in items)
            {
                if (itemName.Trim().Equals(item.Value.item_data_.itemName_.Trim()))
                {
                    m_gameDebuggerUi.SetItemId(item.Value.item_data_.sitem_data_.item_sid_.ToString());
                }
            }
        }
    }

    /// <summary>
    /// The type field holds the enum number, which is turned back into its name to find the
    /// command. Type '3' with a blank count becomes Credit and sends 'gm addCredit 9999999'. A type
    /// of 0, or unparseable text, gives a numeric name with no entry, so nothing is sent. Only an
    /// empty type falls back to the default.
    /// </summary>
    public void OnButtonCost(string costType, string costCount)
    {
        string cmd = string.Empty;

        if (!string.IsNullOrEmpty(costType))
        {
            int type = 0;
            int.TryParse(costType, out type);
            string cmdKey = ((ECostType)type).ToString();
            if (m_cmdDict.ContainsKey(cmdKey))
            {
                int count = 0;
                if (!int.TryParse(costCount, out count))
                {
                    count = 9999999;
                }

                cmd += string.Format("{0} {1}", m_cmdDict[cmdKey], count.ToString());
            }
        }
        else
        {
            cmd = m_cmdDict["ButtonCostDefault"];
        }

        HandleGMCmd(cmd);
    }

    /// <summary>
    /// A number with no entry shows the not-found label. Non-numeric text changes nothing.
    /// </summary>
    public void OnEndEditCostType(string costType)
    {
        int costTypeInt;
        if (!string.IsNullOrEmpty(costType) && int.TryParse(costType, out costTypeInt))
        {
            string costName = m_costNameDict.ContainsKey((ECostType)costTypeInt) ? m_costNameDict[(ECostType)costTypeInt] : "无此货币";
            m_gameDebuggerUi.SetCostName(costName);
        }
    }

    /// <summary>
    /// m_cmdDict is checked first, so an action with a command there, such as ShowBeauty, is sent
    /// as a GM command and never reaches the branches below. All other actions are handled
    /// in-process.
    /// </summary>
    public void OnButtonLazy(string buttonName)
    {
        if (!string.IsNullOrEmpty(buttonName))
        {
            if (m_cmdDict.ContainsKey(buttonName))
            {
                HandleGMCmd(m_cmdDict[buttonName]);
            }
            else if (buttonName == ELazyType.SkipGuide.ToString())
            {
                GuideSys.GetInstance().SetSkip(true);
            }
            else if (buttonName == ELazyType.AutoFightNormal.ToString())
            {
                // The mode flag is set first so that it is already in place when SetRandomState
                // runs.
                AutoFightScript.GetInstance().m_isNormal = true;
                AutoFightScript.GetInstance().SetRandomState();
            }
            else if (buttonName == ELazyType.AutoFightHart.ToString())
            {
                AutoFightScript.GetInstance().m_isNormal = false;
                AutoFightScript.GetInstance().SetRandomState();
            }
            else if (buttonName == ELazyType.OneMao.ToString())
            {
            }
            else if (buttonName == ELazyType.SwitchPayTest.ToString())
            {
            }
            else if (buttonName == ELazyType.SwitchPayRelease.ToString())
            {
            }
            else if (buttonName == ELazyType.SwearingPKSys.ToString())
            {
                ChangeSysPara changeSysPara = new ChangeSysPara(true, ESubSys.SwearingPK);
                GameEvent gameEvent = new GameEvent { EvtType = EventMainType.ChangeSys, Para = changeSysPara };
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
            }
            else if (buttonName == ELazyType.AddPet.ToString())
            {
                // Cycles through pet models in the order Pet_Animal01, Pet_Human01, Pet_Animal02 …
                // Pet_Human06, then back to Pet_Animal01. The counters advance even when there is
                // no player, so a click without a player skips a model.
                PetCharacterInfo petInfo = new PetCharacterInfo();
                string petActionType = m_curPetAorH == 0 ? "Animal" : "Human";
                string petIndex = m_curPetIndex.ToString("D2");
                petInfo.resName = string.Format("Pet_{0}{1}", petActionType, petIndex);
                if (CommonBuildingsMgr.getInstance().getMyPlayer() != null)
                {                    
                    CommonBuildingsMgr.getInstance().getMyPlayer().SetPetInfo(petInfo);
                }
                m_curPetAorH ++;
                if ( m_curPetAorH == 2){
                    m_curPetAorH = 0;
                    m_curPetIndex ++;
                    if (m_curPetIndex == 7) {
                        m_curPetIndex = 1;
                    }
                }
            }
            else if (buttonName == ELazyType.Help.ToString())
            {
                ShowMsgDialog(m_helpInfo);
            }
            else if (buttonName == ELazyType.ShowHide.ToString())
            {
                if (m_gameDebuggerUi != null)
                {
                    // Shows the second label group as a popup. The chosen label comes back through
                    // OnPopButtonLazy.
                    List<string> btnNames = m_lazyButtonNameDict2.Values.ToList();
                    m_gameDebuggerUi.ShowPopList(btnNames, OnPopButtonLazy, false);
                }
            }
            else if (buttonName == ELazyType.ShowGameResourceMgrInfo.ToString())
            {
                if (m_gameDebuggerUi != null)
                {
                }
            }
            else if (buttonName == ELazyType.YULINZHUANYONG.ToString())
            {
                // Sends the same command twelve times, and each send is logged separately.
                for (int idx = 0; idx != 12; idx ++)
                {
                    HandleGMCmd(string.Format("unlockAddUnit"));
                }
            }
        }
    }

    GameObject _uiRoot;
    GameObject _sceneRoot;

    /// <summary>
    /// These are the values passed on the next NPC or player toggle. Both start false, so the first
    /// click calls ShowNpc(false), and later clicks alternate.
    /// </summary>
    bool _showNpc = false;
    bool _showPlayer = false;
    bool _enableAllLobbyNpcAndPlayerAnimation = false;

    /// <summary>
    /// Maps a popup label back to its action by scanning the values. If nothing matches, layzType
    /// stays MAX, and no branch handles it.
    /// </summary>
    private void OnPopButtonLazy(string btnName)
    {
        if (m_lazyButtonNameDict2.ContainsValue(btnName))
        {
            ELazyType layzType = ELazyType.MAX;
            foreach (var btn in m_lazyButtonNameDict2)
            {
                if (btn.Value == btnName)
                {
                    layzType = btn.Key;
                }
            }

            if (layzType == ELazyType.HideScene)
            {
                if (_sceneRoot == null)
                {
                    // Tries the first name, then the second. The result is cached because
                    // GameObject.Find cannot return an inactive object, so a hidden root can only
                    // be reactivated through this reference.
                    _sceneRoot = GameObject.Find("Scene_Dating") ?? GameObject.Find("Scene01");//加马超时会变名字
                }

                if (_sceneRoot != null)
                {
                    _sceneRoot.SetActive(!_sceneRoot.activeSelf);
                }

            }
            else if (layzType == ELazyType.ToggleNpc)
            {
                LobbySceneMgr.GetInstance().ShowNpc(_showNpc);
                _showNpc = !_showNpc;
            }
            else if (layzType == ELazyType.TogglePlayer)
            {
                LobbySceneMgr.GetInstance().ShowPlayer(_showPlayer);
                _showPlayer = !_showPlayer;
            }
            else if (layzType == ELazyType.ToggleUI)
            {
                if (_uiRoot == null)
                {
                    // Cached for the same reason as the scene root: once hidden, it can no longer
                    // be found by name.
                    _uiRoot = GameObject.Find("EldaRaUI");
                }

                _uiRoot.SetActive(!_uiRoot.activeSelf);

            }
            else if (layzType >= ELazyType.ShowFieldPlayer_MY_TEAM_1 && layzType <= ELazyType.ShowFieldPlayer_OPPONENT_TEAM_6)
            {
                ShowFieldPlayer(layzType);
            }

        }
    }

    /// <summary>
    /// Field-player objects keyed by search name, kept so that a hidden hero can be shown again.
    /// </summary>
    Dictionary<string, GameObject> m_goDict;

    /// <summary>
    /// Converts an action into a team and a slot. Values 23–28 are the own team and 29–34 the
    /// enemy. The offset within a team is 0–5: offsets 0–2 map to POSITION_IDX 1–3, and 3–5 map to
    /// 11–13. For example, OPPONENT_TEAM_5 is 33, its offset is (33-23)%6=4, giving position
    /// 11+4%3=12 on ENEMY_TEAM.
    /// </summary>
    private void ShowFieldPlayer(ELazyType layzType)
    {
       
        if (layzType >= ELazyType.ShowFieldPlayer_MY_TEAM_1 && layzType <= ELazyType.ShowFieldPlayer_OPPONENT_TEAM_6)
        {
            POSITION_IDX posIdx = POSITION_IDX.Count;
            TEAM_IDX teamIdx = TEAM_IDX.NULL;

            teamIdx = layzType >= ELazyType.ShowFieldPlayer_MY_TEAM_1 && layzType <= ELazyType.ShowFieldPlayer_MY_TEAM_6 ? TEAM_IDX.My_TEAM : TEAM_IDX.ENEMY_TEAM;
            int posOffset = ((byte)layzType - (byte)ELazyType.ShowFieldPlayer_MY_TEAM_1) % 6;
            posIdx = posOffset >= 0 && posOffset <= 2 ? (POSITION_IDX)(1 + posOffset) : (POSITION_IDX)(11 + posOffset % 3);

            ShowFieldPlayer(posIdx, teamIdx);
        }
    }

    /// <summary>
    /// Builds the search name from the two enum names and toggles the matching Animator's object.
    /// FindObjectsOfType returns only active objects, so a hero hidden by the previous call is
    /// reached through m_goDict instead. A newly found object that differs from the cached one
    /// replaces it before the toggle.
    /// </summary>
    private void ShowFieldPlayer(POSITION_IDX positionIdx,TEAM_IDX teamIdx)
    {
        
        string name = "hero_" + positionIdx + "_" + teamIdx;

        Animator[] animators = GameObject.FindObjectsOfType<Animator>();
        for (int idx = 0; idx != animators.Length; idx ++)
        {
            if (animators[idx].name.Contains(name))
            {
                // Only an object not already cached ends the search; the cached object itself is
                // passed over.
                if (!m_goDict.ContainsKey(name) || (m_goDict.ContainsKey(name) && m_goDict[name] != animators[idx].gameObject))
                {
                    m_goDict[name] = animators[idx].gameObject;
                    break;
                }
            }
        }

        if (m_goDict.ContainsKey (name) && m_goDict [name] != null)
        {
            m_goDict[name].SetActive(!m_goDict[name].activeSelf);
        }
    }

    /// <summary>
    /// Empty input sends nothing.
    /// </summary>
    public void OnGuideIndex(string index)
    {
        if (!string.IsNullOrEmpty(index))
        {
            HandleGMCmd("updatePlayerGuideIndex " + index);
        }
    }

    /// <summary>
    /// int.TryParse writes 0 when it fails, so the starting values are replaced. A bad scene or
    /// field id fails the greater-than-zero check and logs an error. A bad difficulty reaches
    /// SetSpecialState as 0.
    /// </summary>
    public void OnSpecialBattle(string sceneDataId, string fieldDataId, string diffcultStr)
    {
        int tempSceneId = -1;
        int tempFieldId = -1;
        int tempDiffcut = 1;
        int.TryParse(sceneDataId, out tempSceneId);
        int.TryParse(fieldDataId, out tempFieldId);
        int.TryParse(diffcultStr, out tempDiffcut);

        if (tempSceneId > 0 && tempFieldId > 0)
        {
            AutoFightScript.GetInstance().SetSpecialState(tempSceneId, tempFieldId, tempDiffcut);            
        }
        else
        {
            UnityEngine.Debug.LogError("输入章节错误");
        }
    }

    public void OnAddPlayer()
    {
        ExcuteAddComputerPerson();
    }

    /// <summary>
    /// The name list is built once from the card bag and reused while it is non-empty. Picking a
    /// name fills only the name field, not the id.
    /// </summary>
    public void OnCardName()
    {
        if (m_cardNameList == null || m_cardNameList.Count == 0)
        {
            m_cardNameList = new List<string>();
            Dictionary<int, GameCard> cards = GameClient.game_client_.card_bag_.sid_cards_;
            foreach (var item in cards)
            {
                m_cardNameList.Add(item.Value.cardName_);
            }
        }

        m_gameDebuggerUi.ShowPopList(m_cardNameList, value =>
        {
            m_gameDebuggerUi.SetCardName(value);
        }, true);
    }

    public void OnCostName()
    {
        m_gameDebuggerUi.ShowPopList(m_costNameDict.Values.ToList(), OnSelectCostName, true);
    }

    /// <summary>
    /// Reverse lookup from a label; an unmatched label keeps Coin. Time kinds preset the count to 1
    /// and currencies to 9999999. The type number and label are then written back, so picking
    /// Time4Day's label sets the type to 12.
    /// </summary>
    private void OnSelectCostName(string costName)
    {
        ECostType costType = ECostType.Coin;
        foreach (var item in m_costNameDict)
        {
            if (item.Value == costName)
            {
                costType = item.Key;
            }
        }
        if (costType == ECostType.Time4Second 
            || costType == ECostType.Time4Hour
            || costType == ECostType.Time4Day ||
            costType == ECostType.Time4Month
            )
        {
            m_gameDebuggerUi.SetCostCount(1);
        }
        else
        {
            m_gameDebuggerUi.SetCostCount(9999999);
        }
        m_gameDebuggerUi.SetCostType(((int)costType).ToString());
        m_gameDebuggerUi.SetCostName(costName);
    }

    /// <summary>
    /// Single path for all server commands. It splits on '|', skips empty pieces, and in order
    /// writes each piece to the log before forwarding it to EldaRaCore.HandleGMCmd.
    /// </summary>
    private void HandleGMCmd(string cmdStr)
    {
        if (!string.IsNullOrEmpty(cmdStr))
        {
            String[] cmdStrList = cmdStr.Split(cmdStrSplit);
            foreach (string str in cmdStrList)
            {
                if (!string.IsNullOrEmpty(str))
                {
                    this.writeLine(str);
                    EldaRaCore.HandleGMCmd(str);
                }
            }
        }
    }

    private void ShowLog()
    {
    }

    /// <summary>
    /// Appends a newline, then writes and flushes the bytes using Encoding.Default, which depends
    /// on the runtime. It counts the newlines in the new text and trims m_logs from the front one
    /// line at a time until at most 100 remain. The 101st line raises the count to 101 and drops
    /// the oldest line. Text added by write carries no counted newline, so it joins the next
    /// writeLine's line.
    /// </summary>
    public void writeLine(string logStr)
    {
        logStr += "\n";
        byte[] bytes = System.Text.Encoding.Default.GetBytes(logStr);
        file_stream_.Write(bytes, 0, bytes.Length);
        file_stream_.Flush();
        for (int pos = logStr.IndexOf('\n', 0); pos >= 0; pos = logStr.IndexOf('\n', pos + 1))
            ++m_log_count;

        m_logs += logStr;
        while (m_log_count > 100)
        {
            int pos = m_logs.IndexOf('\n');
            if (pos >= 0)
            {
                if (m_logs.Length > pos + 1)
                    m_logs = m_logs.Substring(pos + 1);
                else
                    m_logs = string.Empty;
            }
            --m_log_count;
        }

        m_log = m_logs;
        ShowLog();
    }

    /// <summary>
    /// Logs text without adding a newline, and without touching m_log_count or trimming.
    /// </summary>
    public void write(string logStr)
    {
        this.m_logs += logStr;
        byte[] bytes = System.Text.Encoding.Default.GetBytes(logStr);
        file_stream_.Write(bytes, 0, bytes.Length);
        file_stream_.Flush();
    }

    /// <summary>
    /// Pet cycle state: 0 selects Animal and 1 selects Human, while the index runs from 1 to 6.
    /// </summary>
    int m_curPetAorH = 0;
    int m_curPetIndex = 1;
}

/// <summary>
/// Fixed help text shown by the Help action. The verbatim string keeps its line breaks for the
/// dialog.
/// </summary>
class GameDebuggerPreDefine
{
    public const string helpInfo = @"
gm setTime 1 3 过三天
gm setTime 3 1 过1月
gm setTime 5 1 过1小时
gm setTime 0 1 过1秒
gm family_full  加满军团仓库
family_active_reset  重置活动
gm family_coin  增加个人军团币
gm family_reset 军团恢复初始等级
gm rechargemoney   调节天天有礼充值
gm dungeon_coin 增加组队PVE积分
gm addplayerpoint -100 减少体力值

------------------------------------
时装：gm addFashion 7 20
颜值币：addAppearanceTicket 2000
洗练石：30165,30166,30167,30168
精炼石：30163

对应的羽翼ID为：
绿品质：1001
蓝品质：1007
紫品质：1004
橙品质：1010

对应的时装ID为：
绿品质：2,4
蓝品质：3,6
紫品质：7,9
橙品质：5,8
------------------------------------
宠物相关gm命令
gm addpet 宠物id 等级 星级 阶
相关id
宠物id：2001~2005
宠物碎片id：55001~55005
经验药id：30027~30030
战宠升星丹：30019
战宠觉醒丹：30020~30021
兽魂：30031
------------------------------------
";
}
