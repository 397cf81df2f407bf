/*
 * Keeps the shared state of the title screen: the list of owned titles, the title picked in the
 * panel, the chosen id, its active type and whether the title is hidden. Show gets the list and
 * active type from game_client_ and opens TitleManagerSysUI, whose buttons call back into
 * SelectedTitle, SelectedTitleID and ChangeTitleType here. HandleMessage accepts four server
 * command names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
public class TitleManagerSys : IEventHandler
{
    static TitleManagerSys instance = null;
    #region properties
    public List<SSmartNameData> dataList;
    public SSmartNameData data = null;

    public int TitleID = 0;
    public bool isHideTitle = false;
    #endregion

    private TitleManagerSysUI titlemanagerSysUI;

    public NameActiveType TitleType;

    public TitleManagerSys()
    {
        if (instance != null)
        {
            throw new Exception("单例!!!!!");
        }

        // Registration runs in the constructor, so the first GetInstance call subscribes the
        // singleton to server and system message events.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this
            , new EventMainType[] {EventMainType.FromServer 
                                    , EventMainType.SystemMessageEvent});
    }


    public static TitleManagerSys GetInstance()
    {
        if (instance == null)
        {
            instance = new TitleManagerSys();
        }
        return instance;
    }

    public void Show()
    {


        if (dataList == null)
        {
            dataList = new List<SSmartNameData>();
        }
        // dataList must be filled before the panel opens, because TitleManagerSysUI.Show reads its
        // Count and entries.
        game_client_.getSmartNameList(out dataList);
        TitleType = game_client_.getSmartNameActiveType(TitleID);
        if (titlemanagerSysUI == null)
        {
            titlemanagerSysUI = new TitleManagerSysUI();
        }
        titlemanagerSysUI.Show();

    }

    /// <summary>
    /// Commits the pick made in the panel. TitleID and TitleType take the picked title's name_id_
    /// and active state. With no pick, TitleID becomes -1 and TitleType is left unchanged.
    /// </summary>
    public void SelectedTitleID()
    {
        if (data != null)
        {
            TitleID = data.name_id_;
            TitleType = game_client_.getSmartNameActiveType(data.name_id_);
        }
        else TitleID = -1;
    }
    public void ChangeTitleType(NameActiveType type)
    {
        TitleType = type;
    }
    /// <summary>
    /// Needs Show to have run first, since it writes the title's description and how-to-get text
    /// into the panel Show created.
    /// </summary>
    public void SelectedTitle(SSmartNameData data)
    {
        this.data = data;
        titlemanagerSysUI.ChangeDesAndHave(data.name_desc_, data.name_get_desc_);
    }

    public string GetTitleName()
    {
        if (data == null)
        {
            return string.Empty;
        }
        return data.smart_name_;
    }
    #region 处理服务器消息




    /// <summary>
    /// Returns true only for the four named server commands and false for anything else, including
    /// every system message. The parameter casts unbox values, so each boxed value must be exactly
    /// a byte or an int, or the cast throws InvalidCastException.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {

        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData data = evt.Para as FromServerData;
            if (data.m_cmd == "HandleAddSmartName")
            {
                HandleAddSmartNameStatus();
                return true;
            }
            else if (data.m_cmd == "HandleRemoveSmartName")
            {
                HandleRemoveSmartNameStatus((byte)data.m_paraList[0]);
                return true;
            }
            else if (data.m_cmd == "HandleChangeActiveState")
            {
                HandleChangeActiveState((int)data.m_paraList[0], (byte)data.m_paraList[1]);
                return true;
            }
            else if (data.m_cmd == "HandleEuipSmartName")
            {
                HandleEuipSmartName((int)data.m_paraList[0]);
                return true;
            }
        }


        return false;
    }


    private void HandleAddSmartNameStatus()
    {
       


    }

    private void HandleRemoveSmartNameStatus(byte type)
    {
       
        
    }

    /// <summary>
    /// 激活
    /// </summary>
    /// <param name="nameId"></param>
    /// <param name="type"></param>
    private void HandleChangeActiveState(int nameId, byte type)
    {
       

    }
    /// <summary>
    /// 称号装备成功
    /// </summary>
    /// <param name="nameId"></param>
    private void HandleEuipSmartName(int nameId)
    {
      
        
    }

    #endregion




    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }
}
