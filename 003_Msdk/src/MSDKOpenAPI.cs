/*
 * Sends signed POST requests and reports each reply through a callback. Setup stores the openid
 * and access token that every request method reads, so it should run before them. Each request
 * method builds a JSON body with JsonContent, fills one of the Method_ URL templates through
 * GetProtocol, and starts the PostMsg coroutine on this component. GetProtocol and GenerateSig
 * each read the clock separately to get whole seconds. The signature is the MD5 of the app key
 * followed by those seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class MSDKOpenAPI : MonoBehaviour  
{  
    public const string PROTOCOL_PREFIX = "http://msdktest.qq.com";  
    public const string AppKey = "YOUR_APP_KEY";//appkey  
    public const string AppID = "YOUR_APP_ID"; //appid
    /// <summary>
    /// Each template takes four arguments, filled by GetProtocol: {0} the seconds count, {1} AppID,
    /// {2} the signature from GenerateSig and {3} the stored openid.
    /// </summary>
    public const string Method_GetGroupOpenid = "http://msdktest.qq.com/relation/get_groupopenid?timestamp={0}&appid={1}&sig={2}&openid={3}&encode=1";
    public const string Method_GetGroupInfo = "http://msdktest.qq.com/relation/get_groupinfo?timestamp={0}&appid={1}&sig={2}&openid={3}&encode=1";
    public const string Method_GetGroupInfoV2 = "http://msdktest.qq.com/relation/get_groupinfov2?timestamp={0}&appid={1}&sig={2}&openid={3}&encode=1";
    public const string Method_UnbindGroup = "http://msdktest.qq.com/relation/unbind_group?timestamp={0}&appid={1}&sig={2}&openid={3}&encode=1";
    public const string Method_UnLinkGroupV2 = "http://msdktest.qq.com/relation/unlink_groupv2?timestamp={0}&appid={1}&sig={2}&openid={3}&encode=1";
    public const string Method_VerifyLogin = "http://msdktest.qq.com/auth/verify_login?timestamp={0}&appid={1}&sig={2}&openid={3}&encode=1";
    public const string Method_GetGroupDetail = "http://msdktest.qq.com/relation/get_group_detail?timestamp={0}&appid={1}&sig={2}&openid={3}&encode=1";
    private static MSDKOpenAPI _instance = null;  
    /// <summary>
    /// On first access, creates a GameObject named after the class and marks it to survive scene
    /// loads, so coroutines started by the request methods keep running across scene changes.
    /// </summary>
    public static MSDKOpenAPI instance  
    {  
        get  
        {  
            if (null == _instance)  
            {  
                GameObject gameObj = new GameObject(typeof(MSDKOpenAPI).Name);  
                _instance = gameObj.AddComponent<MSDKOpenAPI>();  
 
                GameObject.DontDestroyOnLoad(_instance);  
            }  
 
 
            return _instance;  
        }  
    }
    private string _openid;
    private string _accessToken;
    /// <summary>
    /// Stores the credentials that every request method and GetProtocol read. Until Setup runs they
    /// are null, which string.Format and JsonContent turn into empty strings.
    /// </summary>
    public void Setup(string openid, string accessToken)  
    {  
        _openid = openid;  
        _accessToken = accessToken; 
        print(string.Format("KVT-MSDKOpenAPI-Setup openid:{0}",_openid));    
    }
    /// <summary>
    /// DateTime.Now.Ticks / TicksPerSecond is the whole number of seconds since the start of year 1
    /// in local time; it is appended to AppKey as decimal digits before hashing.
    /// </summary>
    public static string GenerateSig()  
    {  
        return GenerateMD5(AppKey + System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond); 
    }  
    /// <summary>
    /// Returns the lowercase hex of the MD5 digest, two characters per byte, so always 32
    /// characters; the input bytes come from Encoding.Default.
    /// </summary>
    public static string GenerateMD5(string content)  
    {  
        MD5 md5Hash = new MD5CryptoServiceProvider();  
        byte[] data = md5Hash.ComputeHash(System.Text.Encoding.Default.GetBytes(content));  
        System.Text.StringBuilder sb = new System.Text.StringBuilder();  
        for (int i = 0; i < data.Length; i++)  
        {  
            sb.Append(data[i].ToString("x2"));  
        }  
        return sb.ToString();  
    }
    /// <summary>
    /// isOk is true when the request had no error; content is then the response text, otherwise the
    /// error message.
    /// </summary>
    public delegate void OnResultHandle(bool isOk, string content);
    /// <summary>
    /// One request: target URL, POST body and callback; the string constructor encodes the body as
    /// UTF-8.
    /// </summary>
    public class MethodInfo
    {
        public string url;
        public byte[] data;
        public OnResultHandle onResult;
        public MethodInfo(string url, byte[] data, OnResultHandle onResult)
        {
            this.url = url;
            this.data = data;
            this.onResult = onResult;
        }
        public MethodInfo(string url, string data, OnResultHandle onResult)
        {
            this.url = url;
            this.data = System.Text.Encoding.UTF8.GetBytes(data);
            this.onResult = onResult;
        }
    }
    private IEnumerator PostMsg(MethodInfo info)  
    { 
        // Passing body bytes makes WWW send a POST; the coroutine resumes once the request
        // finishes or fails.
        WWW www = new WWW(info.url, info.data);
        print("kvt-MSDKOpenAPI-PostMsg , info.url =\n" + info.url);
        yield return www;  
        // With no callback, the reply is dropped after the download completes.
        if (info.onResult != null)  
        {  
            if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
            {  
                print("kvt-MSDKOpenAPI-PostMsg onResult \n" + www.text);
            } 

            // Exceptions thrown by the callback are caught and printed, so they do not end the
            // coroutine with an unhandled error.
            try  
            {  
                info.onResult(string.IsNullOrEmpty(www.error), string.IsNullOrEmpty(www.error) ? www.text : www.error);  
            }  
            catch (Exception ex)  
            {
                print("kvt-MSDKOpenAPI-PostMsg erro " + ex.Message);
            }  
        }  
    }  
    public string GetProtocol(string method)
    {
        // Example: at 63800000000 seconds since year 1 the URL gets timestamp=63800000000, the
        // AppID, a sig computed from its own clock read, and the stored openid.
        return string.Format(method, System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond, AppID, GenerateSig(), _openid);
    }

    public void VerifyLogin(OnResultHandle onResult)
    {
        // VerifyLogin sends the access token under the key openkey, while the group methods below
        // send it under accessToken.
        JsonContent content = new JsonContent();
        content.Add("appid", AppID);
        content.Add("openid", _openid);
        content.Add("openkey", _accessToken);
        // Network.player.ipAddress is the address Unity's legacy networking API reports for this
        // device; it is lowercased before sending.
        content.Add("userip", UnityEngine.Network.player.ipAddress.ToLower());
        MethodInfo methodInfo = new MethodInfo(GetProtocol(Method_VerifyLogin), content.GenrateString(), onResult);
        // StartCoroutine with a string looks PostMsg up by name on this component, so renaming
        // PostMsg breaks every request method without a compile error.
        StartCoroutine("PostMsg",methodInfo);
    }

    public void GetGroupOpenid(OnResultHandle onResult, string unionid, string zoneId)
    {
        JsonContent content = new JsonContent();
        content.Add("appid", AppID);
        content.Add("openid", _openid);
        content.Add("accessToken", _accessToken);
        content.Add("opt", "0");
        content.Add("unionid", unionid);
        content.Add("zoneid", zoneId);
        MethodInfo methodInfo = new MethodInfo(GetProtocol(Method_GetGroupOpenid), content.GenrateString(), onResult);
        StartCoroutine("PostMsg",methodInfo);
    }
    
    public void UnLinkGroupV2(OnResultHandle onResult, string guildId, string zoneId,string guildName)
    {
        JsonContent content = new JsonContent();
        content.Add("appid", AppID);
        content.Add("openid", _openid);
        content.Add("accessToken", _accessToken);
        content.Add("guild_id", guildId);
        content.Add("zone_id", zoneId);
        content.Add("guild_name", guildName);
        MethodInfo methodInfo = new MethodInfo(GetProtocol(Method_UnLinkGroupV2), content.GenrateString(), onResult);
        StartCoroutine("PostMsg",methodInfo);
    }
    
    public void UnBindGroup(OnResultHandle onResult, string groupOpenID,string unionID)
    {
        JsonContent content = new JsonContent();
        content.Add("appid", AppID);
        content.Add("openid", _openid);
        content.Add("accessToken", _accessToken);
        content.Add("groupOpenid", groupOpenID);
        content.Add("unionid", unionID);
        MethodInfo methodInfo = new MethodInfo(GetProtocol(Method_UnbindGroup), content.GenrateString(), onResult);
        StartCoroutine("PostMsg", methodInfo);
    }
    public void GetGroupInfo(OnResultHandle onResult, string groupOpenid)
    {
        JsonContent content = new JsonContent();
        content.Add("appid", AppID);
        content.Add("openid", _openid);
        content.Add("accessToken", _accessToken);
        content.Add("groupOpenid", groupOpenid);
        MethodInfo methodInfo = new MethodInfo(GetProtocol(Method_GetGroupInfo), content.GenrateString(), onResult);
        StartCoroutine("PostMsg", methodInfo);
    }
    
    public void GetGroupinfov2(OnResultHandle onResult, string gc)
    {
        JsonContent content = new JsonContent();
        content.Add("appid", AppID);
        content.Add("openid", _openid);
        content.Add("accessToken", _accessToken);
        content.Add("gc", gc);
        MethodInfo methodInfo = new MethodInfo(GetProtocol(Method_GetGroupInfoV2), content.GenrateString(), onResult);
        StartCoroutine("PostMsg", methodInfo);
    }
    
    public void GetGroupDetail(OnResultHandle onResult, string unionid, string zonid)
    {
        JsonContent content = new JsonContent();
        content.Add("appid", AppID);
        content.Add("openid", _openid);
        content.Add("accessToken", _accessToken);
        content.Add("unionid", unionid);
        content.Add("zoneid", zonid);
        MethodInfo methodInfo = new MethodInfo(GetProtocol(Method_GetGroupDetail), content.GenrateString(), onResult);
        StartCoroutine("PostMsg", methodInfo);
    }

    /// <summary>
    /// Builds a flat JSON object of string values. Add appends a comma and CRLF to the previous
    /// entry, so separators only sit between entries.
    /// </summary>
    public class JsonContent
    {
        private List<string> _list = new List<string>();
        public JsonContent()
        {
            _list = new List<string>();
        }
        /// <summary>
        /// Keys and values are inserted inside quotes exactly as given; a null value becomes an
        /// empty string through string.Format.
        /// </summary>
        public void Add(string key, string val)
        {
            if(_list.Count > 0)
            {
                _list[_list.Count - 1] += ",\r\n";
            }            
            _list.Add(string.Format("\"{0}\":\"{1}\"", key, val));
        }
        /// <summary>
        /// Example: Add("a","1") then Add("b","2") yields "{\r\n\"a\":\"1\",\r\n\"b\":\"2\"\r\n}";
        /// with no entries the result is "{\r\n\r\n}".
        /// </summary>
        public string GenrateString()
        {
            string str = string.Empty;
            str += "{\r\n";
            foreach (string t in _list)
            {
                str += t;
            }
            str += "\r\n}";
            return str;
        }
    }

    /// <summary>
    /// Data-only shapes with public fields. Nothing in this class fills them, so code decoding a
    /// response into them depends on the field names matching the response keys.
    /// </summary>
    public class RetGetGroupOpenid
    {
        public string is_lost;
        public string platCode;
        public string groupOpenid;
        public string msg;
        public int ret;
    }
	
    public class RetUnLinkGroupV2
	{
	    public int ret;
        public string success;
        public RetData data;
        public class RetData  
	    {
	        public string gc;
	    }
	}  

    public class RetUnBindGroup
    {
        public string is_lost;
        public string platCode;
        public string msg;
        public int ret;
    }

    public class RetGetGroupInfo
    {
        public int ret;
        public string is_lost;
        public string platCode;
        public string groupName;               //群名称
        public string fingerMemo;             //群简介
        public string memberNum;           //群成员人数
        public string maxNum;               //最大群成员人数             
        public string ownerOpenid;          //群主openid
        public string unionid;
        public string zoneid;
        public string adminOpenids;
        public string msg;
    }

    public class RetGetGroupInfoV2
    {
        public int ret;
        public string message;
        public RetRelation data;
        public class RetRelation
        {
            public int relation;
        } 
    }
    
    public class RetGetGroupDetail
    {
        public string groupName;
        public string groupOpenid;
        public string is_lost;
        public string joinGroupKey;
        public string msg;
        public string platCode;
        public int ret;
        public string unionid;
        public string zoneid;
    }
}
