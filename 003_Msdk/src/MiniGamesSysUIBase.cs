/*
 * Defines the data each mini-game receives and the contract every mini-game UI implements: Enter
 * with the type and data, OnUpdate each frame, server result handling, a reconnect notice and
 * OnDestroy on exit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MiniGameData
{
    public int m_type;
    public int m_duration;
    public int m_moneyType;
    public int m_moneyCount;

    public string game_name;
    public string game_icon;
    public string game_desc;
    public string game_name_img;
    public string game_desc_img;
        
}

public abstract class MiniGamesSysUIBase
{
    public abstract void Enter(int gameType, MiniGameData gameData);
    public abstract void OnDestroy();
    public abstract void OnUpdate();
    public abstract void HandleFromServer(List<System.Object> serverData);
    public abstract void ReconnectOK();
}
