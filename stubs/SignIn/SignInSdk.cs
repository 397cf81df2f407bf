// Stand-in for the platform's sign-in SDK, the Java class "com.zalvalia.tthlxm.SDKPlatform" that
// Msdk.WGPlatform calls through AndroidJavaClass. Sign-in is not rebuilt: this answers as the SDK
// does, through AndroidJavaHost, and tells the game as the SDK tells it, by a message with JSON to
// the "MSDKMgr" object. LoginSDK waits for an account: the one a setting names (Register's
// argument; Player passes the SIGNIN_ACCOUNT environment variable), or one typed later (Login). A
// blank account is refused and the SDK keeps waiting. The SDK's server list holds one server, this
// machine at the server stand-in's port (stubs/GameServer); LoginServer lets a signed-in player onto
// the chosen server. SwitchAccount signs out.
// CallPay goes to the billing stand-in (BillingSdk.cs); the SDK's other calls answer nothing.
using UnityEngine;

public static class SignInSdk
{
    public const string SdkClass = "com.zalvalia.tthlxm.SDKPlatform";
    const string Receiver = "MSDKMgr";

    static string s_account;
    static string s_user;
    static string s_server;
    static bool s_waiting;

    public static void Register(string account)
    {
        s_account = account;
        s_user = s_server = null;
        s_waiting = false;
        AndroidJavaHost.Register(SdkClass, Answer);
    }

    // The account the player types into the SDK's sign-in; false when it is refused.
    public static bool Login(string account)
    {
        if (string.IsNullOrWhiteSpace(account))
        {
            Debug.LogWarning("sign-in refused: no account");
            return false;
        }
        s_account = account.Trim();
        if (s_waiting)
        {
            SignIn();
        }
        return true;
    }

    static void SignIn()
    {
        s_waiting = false;
        s_user = "{\"loginId\":\"" + s_account + "\",\"userType\":\"no\",\"value\":\"" + s_account + "\",\"sessionid\":\"" + s_account.GetHashCode().ToString("x") + "\",\"state\":\"0\"}";
        Send("OnLoginNotify", s_user);
    }

    static object Answer(AndroidJavaCall call)
    {
        switch (call.Member)
        {
            case "LoginSDK":
                s_waiting = true;
                if (!string.IsNullOrWhiteSpace(s_account))
                {
                    SignIn();
                }
                break;
            case "SwitchAccount":
                s_account = s_user = null;
                s_waiting = true;
                break;
            case "GetLocalUserInfo":
                return s_user;
            case "GetLocalServerInfo":
                return s_server;
            case "ChangeServer":
                s_server = "{\"serverid\":\"1\",\"name\":\"local\",\"address\":\"127.0.0.1:" + GameServer.Port + "\",\"status\":\"1\"}";
                Send("OnChangeServerNotify", s_server);
                break;
            case "CallPay":
                BillingSdk.CallPay(call);
                break;
            case "LoginServer":
                Send("OnLoginServerNotify", s_user != null && s_server != null ? "{\"resultCode\":0}" : "{\"resultCode\":1,\"message\":\"not signed in\"}");
                break;
        }
        return null;
    }

    internal static void Send(string method, string json)
    {
        GameObject receiver = GameObject.Find(Receiver);
        if (receiver != null)
        {
            receiver.SendMessage(method, json);
        }
    }
}
