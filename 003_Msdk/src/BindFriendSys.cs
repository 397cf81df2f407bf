/*
 * A singleton for binding a friend by code. OpenUI registers for server events and, if no UI
 * exists, loads the asset bundle asynchronously; the UI is built when the bundle arrives. Requests
 * go out as GM command strings with whitespace stripped. Replies come back as FromServer events,
 * and HandleMessage sends them by command name to the Ack methods, which update the UI. OnExitSys
 * destroys the instance and clears the UI, so the next OpenUI loads it again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static GameClient;
using UnityEngine;

public class BindFriendSys : IEventHandler
{
	private const string m_bindFriendSysUIPath = "BackflowShopSys/BindFriendSys";

	private static BindFriendSys m_instance;

	private BindFriendSysUI m_bindFriendSysUI;

	public GameObject m_bindFriendIns;

	private BindFriendSys()
	{
	}

	public static BindFriendSys GetIns()
	{
		if (BindFriendSys.m_instance == null)
		{
			BindFriendSys.m_instance = new BindFriendSys();
		}
		return BindFriendSys.m_instance;
	}

	public void OpenUI()
	{
		this.RegisterEvent();
		if (this.m_bindFriendSysUI == null)
		{
			EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("BackflowShopSys/BindFriendSys", new AssetBundlePool.AssetBundlePoolCallback(this.LoadAssetBundleCallBack), new object[]
			{
				new ChangeSysPara(ESubSys.ESubSys_BindFriend)
			});
		}
	}

	private void LoadAssetBundleCallBack(UnityEngine.Object obj, params object[] _params)
	{
		GameObject uICameraGO = EldaRaCore.GetIntance().GetUICameraGO();
		// Instantiates the loaded prefab and parents it under the UI camera.
		this.m_bindFriendIns = (UnityEngine.Object.Instantiate(obj as GameObject) as GameObject);
		PubMethod.DefineChildPosition(this.m_bindFriendIns, uICameraGO);
		this.m_bindFriendSysUI = new BindFriendSysUI(this.m_bindFriendIns);
	}

	private void RegisterEvent()
	{
		EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[]
		{
			EventMainType.FromServer
		});
		Dictionary<string, ServerMsgHandlerDelegate> dictionary = new Dictionary<string, ServerMsgHandlerDelegate>();
		dictionary.Add("handleFriendBindQueryResult", delegate(FromServerData serverData)
		{
			this.AckFindFriend((string)serverData.m_paraList[0]);
		});
		dictionary.Add("handleFriendBind", delegate(FromServerData serverData)
		{
			this.AckBindFriend((int)serverData.m_paraList[0], (string)serverData.m_paraList[1]);
		});
	}

	private void UnRegisterEvent()
	{
		EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
	}

	/// <summary>
	/// Reads a handleFriendBind payload as (int result, string openId) and a
	/// handleFriendBindQueryResult payload as (string openID). It returns true for every event.
	/// </summary>
	public bool HandleMessage(GameEvent evt)
	{
		if (evt.EvtType == EventMainType.FromServer)
		{
			FromServerData fromServerData = evt.Para as FromServerData;
			if (fromServerData.m_cmd == "handleFriendBind")
			{
				this.AckBindFriend((int)fromServerData.m_paraList[0], (string)fromServerData.m_paraList[1]);
			}
			if (fromServerData.m_cmd == "handleFriendBindQueryResult")
			{
				this.AckFindFriend((string)fromServerData.m_paraList[0]);
			}
		}
		return true;
	}

	public bool IsHasHandler(GameEvent evt)
	{
		return false;
	}

	public void ReqFindFriend(string cdk)
	{
		EldaRaCore.HandleGMCmd("friendBindQuery " + BindFriendSys.StripWhiteSpace(cdk));
	}

	private void AckFindFriend(string openID)
	{
		this.m_bindFriendSysUI.OnDisplayFriendInfo(openID);
	}

	public void ReqBindFriend(string cdk, string openID)
	{
		// Stripping both arguments keeps the spaces in the format as the only separators, so each
		// value stays one token.
		EldaRaCore.HandleGMCmd(string.Format("friendBind {0} {1}", BindFriendSys.StripWhiteSpace(cdk), BindFriendSys.StripWhiteSpace(openID)));
	}

	/// <summary>
	/// Removes every whitespace character, not just those at the ends; for example "ab c\t1"
	/// becomes "abc1". Null and empty input are returned unchanged.
	/// </summary>
	private static string StripWhiteSpace(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return value;
		}
		StringBuilder builder = new StringBuilder(value.Length);
		foreach (char c in value)
		{
			if (!char.IsWhiteSpace(c))
			{
				builder.Append(c);
			}
		}
		return builder.ToString();
	}

	/// <summary>
	/// Only a successful result (1, as the friend call-back's reply counts it) shows openId as bound;
	/// a failure leaves the bind step on screen.
	/// </summary>
	private void AckBindFriend(int result, string openId)
	{
		if (result == 1)
		{
			this.m_bindFriendSysUI.DisplayBindInfo(openId);
		}
	}

	public void OnExitSys()
	{
		NGUITools.Destroy(this.m_bindFriendIns);
		this.m_bindFriendSysUI = null;
	}

	/// <summary>
	/// Linear search of the friend list for the first entry whose name_ equals friend_openId;
	/// returns null if none matches.
	/// </summary>
	public SPlayerFriendInfo GetFriend(string friend_openId)
	{
		List<SPlayerFriendInfo> qq_friends_ = GameClient.game_client_.friend_sys_.qq_friends_;
		for (int i = 0; i < qq_friends_.Count; i++)
		{
			if (qq_friends_[i].name_ == friend_openId)
			{
				return qq_friends_[i];
			}
		}
		return null;
	}
}
