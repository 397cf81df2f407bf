/*
 * Lazily creates a single handler that registers itself for FromServer events and logs the command
 * of each server message it receives. Messages are never consumed, because HandleMessage always
 * returns false.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetProtocolTest : IEventHandler
{
    static SetProtocolTest m_instance;
    public SetProtocolTest()
    {
        // Registration happens in the constructor, so each instance created registers once.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.FromServer });
    }

    public static List<string> Protocols = new List<string>
    {
        "requestUserData",
        "randomName",
        "createPlayer",
        "requestScene",
        "requestNode",
        "closeField",
        "accelerate",
        "start",
        "autoFight",
    };

    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
        
            FromServerData data = evt.Para as FromServerData;
            if (data != null)
            {
                // Logs only the command name, not the payload.
                EldaRaCore.Log("handle     " + data.m_cmd);
            }
            else
            {
                EldaRaCore.LogError("data == NULL");
            }
        }
        return false;
    }

    /// <summary>
    /// Claims every event, regardless of type.
    /// </summary>
    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        return true;
    }

    /// <summary>
    /// Created on the first call; the constructor's registration happens then.
    /// </summary>
    public static SetProtocolTest GetInstance()
    {
        if (m_instance == null)
            m_instance = new SetProtocolTest();
        return m_instance;
    }
}
