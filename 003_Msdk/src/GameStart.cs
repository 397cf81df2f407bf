using UnityEngine;

/// <summary>
/// The start object's script: it creates EldaRaCore and its managers, checks the start-up tables
/// and the update, then starts the native core's environment and the client, creates the
/// sub-systems and switches to PreLoginSys, which leads on to the login. Each frame it ticks the
/// core, the sub-systems and the game's timers on one clock of seconds.
/// </summary>
public class GameStart : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // The platform SDK answers the object named after its receiver.
        DontDestroyOnLoad(new GameObject("MSDKMgr").AddComponent<MSDKMgr>().gameObject);
        new EldaRaCore(this).CreateManagers();
        ResourceUpdateManager.GetInstance().StartConfigLoadAndCheckUpdate(OnUpdateChecked);
    }

    void OnUpdateChecked()
    {
        GameClient.initGameClientEnv((text, level) => Debug.Log(text), ServerConfigLoader.m_localConfigDir, ServerConfigLoader.m_writeDir);
        EldaRaCore core = EldaRaCore.GetIntance();
        core.initGameClient();
        core.GetSubSysMgr().CreateSubSystems(Time.time);
        core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = new ChangeSysPara(ESubSys.PreLoginSys) });
    }

    void Update()
    {
        double time = Time.time;
        EldaRaCore.GetIntance().GetResourceMgr().Update();
        TimerHelper.Update(time);
        // The client and the screens exist once the update check is over.
        if (GameClient.game_client_ == null)
        {
            return;
        }
        GameClient.gameClientUpdate();
        EldaRaCore.GetIntance().GetSubSysMgr().Update(time);
        GuideSys.GetInstance().UpdateGuideSys(time);
        ChatDialogMgr.GetInstance().Update(time);
    }

    void LateUpdate()
    {
        if (GameClient.game_client_ == null)
        {
            return;
        }
        EldaRaCore.GetIntance().GetSubSysMgr().LateUpdate(Time.time);
        Singleton<Coroutiner>.Instance.LateUpdate();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        EldaRaCore.GetIntance().GetSubSysMgr().OnApplicationPause(pauseStatus);
        // Back from the real-name page that the dialog's button sent the player to.
        if (!pauseStatus)
        {
            RealNameAuthenticationDialog.getInstance().FinishAuthentication();
        }
    }

    void OnApplicationQuit()
    {
        GameClient.game_client_.closeGameClient();
        GameClient.closeGameWork();
    }
}
