/*
 * One row in the friend search results. It is instantiated under the UI camera, then moved into
 * the given grid with AddChild and hooked to the scroll view for dragging. SetData stores the
 * player's database ID. The add button asks the NewFriendSystem subsystem to show its confirm-add
 * dialog for that ID, passing true. The other setters fill the icon, level, name and VIP digits.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class SearchedPlayerItem
{
	private readonly GameObject _root;
	private readonly UITexture _playerIcon;
	private readonly UILabel _playerLevel;
	private readonly UILabel _playerName;
	private readonly UISprite[] _vipLevelSprites = new UISprite[2];
	/// <summary>
	/// The player ID given to SetData. It stays 0 until SetData is called.
	/// </summary>
	private long _data;
	public readonly OnAddSearchedPlayerAsFriendButtonUnityEvent OnAddSearchedPlayerAsFriendButtonEvent = new OnAddSearchedPlayerAsFriendButtonUnityEvent();
	public class OnAddSearchedPlayerAsFriendButtonUnityEvent : UnityEvent<object> { };
	public SearchedPlayerItem(UIGrid parent, UIScrollView scrollView)
	{
		var root = PubMethod.GetInstanceGObyPath("NewFriendSystem/SearchedPlayerItem", EldaRaCore.GetIntance().GetUICameraGO());
		_root = root;
		_playerIcon = TGCommonFunc.GetComponentByName<UITexture>(_root, "PlayerIcon");
		_playerLevel = TGCommonFunc.GetComponentByName<UILabel>(_root, "LevelLabel");
		_playerName = TGCommonFunc.GetComponentByName<UILabel>(_root, "PlayerNameLabel");
		_vipLevelSprites[0] = TGCommonFunc.GetComponentByName<UISprite>(_root, "VipDigit1");
		_vipLevelSprites[1] = TGCommonFunc.GetComponentByName<UISprite>(_root, "VipDigit2");
		UIButton addFriendButton = TGCommonFunc.GetComponentByName<UIButton>(_root, "RequestAddFriendButton");
		EventDelegate.Add(addFriendButton.onClick, OnAddFriendButton);
		// The prefab root must carry a UIDragScrollView so that dragging this row scrolls the
		// list.
		_root.GetComponent<UIDragScrollView>().scrollView = scrollView;
		parent.AddChild(_root.transform);
	}
	public void SetData(long data)
	{
		_data = data;
	}
	private void OnAddFriendButton()
	{
		// If the subsystem is not available, the click does nothing.
		var sys = EldaRaCore.GetIntance().GetSubSys<NewFriendSystem>(ESubSys.NewFriendSystem);
		
		if (sys!=null)
		{
			sys.ShowConfirmAddFriendUi(_data, true);
		}
	}
	public void SetPlayerIcon(string spriteName)
	{
		// The texture is cleared so that the looked-up material supplies the icon.
		_playerIcon.mainTexture = null;
		_playerIcon.material = PubMethod.GetPlayerIconMaterialByName(spriteName);
	}
	public void SetPlayerLevel(int level)
	{
		_playerLevel.text = level.ToString();
	}
	public void SetPlayerName(string name)
	{
		_playerName.text = name;
	}
	public void SetPlayerVipLevel(int level)
	{
		SetVipLevel.Execute(level, _vipLevelSprites);
	}
}
