/*
 * Unity-side bridge to a Java class on Android: each instance method forwards to a similarly named
 * static Java method through AndroidJavaClass.CallStatic. The two getters receive JSON strings and
 * parse them with ZalmeviaBase.ParseJson, so a null or empty reply or bad JSON yields null rather
 * than an exception. Callers reach the wrapper through Instance, which is created lazily, and the
 * Java class handle is also created on first use and then kept.
 */
using LitJson;
using UnityEngine;
namespace Msdk
{
public class WGPlatform
{
    private static WGPlatform m_instance;
    private AndroidJavaClass m_sdkClass;
    /// <summary>
    /// Created on the first read and reused afterwards; nothing here resets it.
    /// </summary>
    public static WGPlatform Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new WGPlatform();
            }
            return m_instance;
        }
    }
    /// <summary>
    /// Built on the first call and cached, so every later call on this instance shares one
    /// AndroidJavaClass handle.
    /// </summary>
    public AndroidJavaClass GetSDKClass()
    {
        if (m_sdkClass == null)
        {
            m_sdkClass = new AndroidJavaClass("com.zalvalia.tthlxm.SDKPlatform");
        }
        return m_sdkClass;
    }
    public void ExitSDK()
    {
        GetSDKClass().CallStatic("ExitSDK");
    }
    public ZalmeviaUser GetLocalUserInfo()
    {
        string jsonlStr = GetSDKClass().CallStatic<string>("GetLocalUserInfo");
        return ZalmeviaBase.ParseJson<ZalmeviaUser>(jsonlStr);
    }
    public ZalmeviaServerInfo GetLocalServerInfo()
    {
        string jsonlStr = GetSDKClass().CallStatic<string>("GetLocalServerInfo");
        return ZalmeviaBase.ParseJson<ZalmeviaServerInfo>(jsonlStr);
    }
    public void Login()
    {
        GetSDKClass().CallStatic("LoginSDK");
    }
    public void LoginServer()
    {
        GetSDKClass().CallStatic("LoginServer");
    }
    public void BindGuestUser()
    {
        GetSDKClass().CallStatic("BindGuestUser");
    }
    /// <summary>
    /// The role name and role id are passed to the Java method in that order.
    /// </summary>
    public void CallPay(string roleName, string roleId)
    {
        GetSDKClass().CallStatic("CallPay", roleName, roleId);
    }
    public void CSCenter(string roleName)
    {
        GetSDKClass().CallStatic("CSCenter", roleName);
    }
    public void SwitchAccount()
    {
        GetSDKClass().CallStatic("SwitchAccount");
    }
    public void ChangeServer()
    {
        GetSDKClass().CallStatic("ChangeServer");
    }
    public void FBShare(string title,string description,string link,string pictureUrl)
    {
        GetSDKClass().CallStatic("FBShare", title, description, link, pictureUrl);
    }
    public static bool IsVisitor()
    {
        return true;
    }
}
}
