/*
 * Connects the game to an Android helper class and turns its string callbacks into game events.
 * The static helpers call Java static methods through one cached AndroidJavaClass. Each private
 * Notify method logs its string, parses it where needed and passes the result to SendSDKEvent.
 * SendSDKEvent wraps each call in an MSDKPara and raises a GameEvent of main type MSDKEvent, so
 * listeners branch on EventType and cast Para. A null bind or change-server result, or a share
 * result other than "1", shows a flash dialog instead of raising an event.
 */
using System;
using Msdk;
using UnityEngine;



/// <summary>
/// Payload of an MSDKEvent game event. In this class, LoginRet and BindUser carry a ZalmeviaUser,
/// CheckServer a ZalmeviaServerRet, ChangeServer a ZalmeviaServerInfo, PayFinsh the raw code string
/// and ShareRet null.
/// </summary>
public class MSDKPara
{
    public MSDKEvent EventType;
    public object Para;
}


public class MSDKMgr : MonoBehaviour
{


    const string m_customClassName = "com.zalvalia.tthlxm.CustomUse";
    /// <summary>
    /// GetCustomUse creates this on first use and reuses it afterwards, so all Java calls in this
    /// class go through one wrapper.
    /// </summary>
    static AndroidJavaClass m_customUseClass;
    static AndroidJavaClass m_logClass;

    public static void EnableInput()
    {
        GetCustomUse().CallStatic("EnableInput");
    }


    static Action<DialogEventType, object> acn;

    /// <summary>
    /// Always logs at Android debug priority; the level only changes the tag, so level 2 logs under
    /// "tthl_2".
    /// </summary>
    public static void Log(int logLevel, string msg)
    {
        if (m_logClass == null)
        {
            m_logClass = new AndroidJavaClass("android.util.Log");
        }
        if (m_logClass != null)
        {
            m_logClass.CallStatic<int>("d", "tthl_" + logLevel, msg);
        }
    }

    public string GetSimOperatorName()
    {
        string str = string.Empty;
        str = GetCustomUse().CallStatic<string>("getNetworkOperatorName");
        // Turns a null return from the Java side into an empty string, so callers never receive
        // null.
        if (string.IsNullOrEmpty(str))
            str = string.Empty;
        return str;
    }

    public static AndroidJavaClass GetCustomUse()
    {
        if (m_customUseClass == null)
        {
            m_customUseClass = new AndroidJavaClass(m_customClassName);
        }
        return m_customUseClass;
    }



    /// <summary>
    /// Application quit warning dialog
    /// </summary>
    /// <param name="warning">Hit Content</param>
    public void ApplicationQuitWarning(string warning)
    {
        // The dialog callback ignores its arguments and quits the application whenever it fires.
        PublicDialogSys.GetInstance().ShowTextDialog(warning, (type, para) => { Application.Quit(); },
            TextDialogType.OneBtn, 0x64, false, false, false, false, "确定");
    }

    public void SendSDKEvent(MSDKEvent msdkEvent, object para)
    {
        EldaRaCore.Log(msdkEvent.ToString());
        var msdkPara = new MSDKPara { EventType = msdkEvent, Para = para };
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(new GameEvent
        {
            EvtType = EventMainType.MSDKEvent,
            Para = msdkPara
        });
    }

    private void OnLoginNotify(string jsonStr)
    {
        EldaRaCore.Log("OnLoginNotify    " + jsonStr);
        var user = ZalmeviaBase.ParseJson<ZalmeviaUser>(jsonStr);
        SendSDKEvent(MSDKEvent.LoginRet, user);
    }

    private void OnLoginServerNotify(string jsonStr)

    {
        EldaRaCore.Log("OnLoginServerNotify    " + jsonStr);
        var ret = ZalmeviaBase.ParseJson<ZalmeviaServerRet>(jsonStr);
        SendSDKEvent(MSDKEvent.CheckServer, ret);
    }

    private void OnBindNotify(string jsonStr)
    {
        EldaRaCore.Log("OnBindNotify    " + jsonStr);
        ZalmeviaUser user = ZalmeviaBase.ParseJson<ZalmeviaUser>(jsonStr);
        if (user == null)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("已经绑定过账号");
            return;
        }
        SendSDKEvent(MSDKEvent.BindUser, user);
    }

    private void OnPayPageCloseNotify(string code)
    {
        EldaRaCore.Log("OnPayPageCloseNotify    " + code);
        SendSDKEvent(MSDKEvent.PayFinsh, code);
    }


    //切换到某个服务器(SDK内部打开服务器列表在用户选择后回调)
    private void OnChangeServerNotify(string jsonStr)
    {
        EldaRaCore.Log("OnChangeServerNotify    " + jsonStr);
        var serInfo = ZalmeviaBase.ParseJson<ZalmeviaServerInfo>(jsonStr);
        if (serInfo != null)
        {
            SendSDKEvent(MSDKEvent.ChangeServer, serInfo);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("数据异常，无法切换服务器");
        }
    }

    private void ShareFinishNotify(string result)
    {
        EldaRaCore.Log("ShareFinishNotify    " + result);
        // Only the exact string "1" counts as success; any other value, including null, shows the
        // failure message and raises no event.
        if (result == "1")
        {
            //分享成功
            EldaRaCore.HandleGMCmd("serReceiveSharedStatus 1");
            PublicDialogSys.GetInstance().ShowFlashDialog("分享成功");
            SendSDKEvent(MSDKEvent.ShareRet, null);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("分享失败");
        }
    }
}
