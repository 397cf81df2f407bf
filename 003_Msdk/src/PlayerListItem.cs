/*
 * Builds one row of a player list from a prefab placed in a UIGrid. It looks up the row's widgets
 * by child name and wires the buttons and the root toggle to public UnityEvents. It attaches a
 * UIData component that points from the root GameObject back to this wrapper. The detail and send
 * events carry the Data payload, while the receive event carries the ReciverData filled by
 * SetPlayerID. Optional widgets are null-checked at setup. Most setters use their widget directly,
 * so the prefab must contain those children.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static GameClient;
using Module.Log;
public class ReciverData
{
	public int type;
	public string id;
	public ReciverData()
	{

	}
}
public class PlayerListItem
{
	private readonly GameObject _redDot;
	private readonly UISprite _rankSprite;
	private readonly UILabel _rankLabel;
	private readonly UILabel _playerName;
	private readonly UITexture _playerIcon;
	private readonly UILabel _playerLevel;
	private readonly UILabel _lastPlayerdServer;
	/// <summary>
	/// Two digit sprites for the VIP level, filled by SetVipLevel.Execute.
	/// </summary>
	private readonly UISprite[] _vipLevelSprites = new UISprite[2];
	private readonly UIButton _sendStaminaButton;
	private readonly UIButton _receiveStaminaButton;
	private readonly UIButton _viewPlayerDetailButton;
	private readonly UIToggle _viewChatMessageButton;
	private readonly UISprite _onlineBackGround;
	private readonly GameObject _me;
	private readonly UILabel _playerNameHighlighted;
	private readonly UISprite privilegeIcon;
	private readonly UISprite privilageLobby;
	private readonly GameObject _tips;
	private readonly UILabel _lastPlayedTime;
	/// <summary>
	/// There is one instance per row, which SetPlayerID overwrites in place. Every receive event
	/// passes this same object reference.
	/// </summary>
	private ReciverData _reciverData = new ReciverData();
	public readonly UnityEvent OnViewChatMessageButtonEvent = new UnityEvent();
	public readonly OnViewPlayerDetailButtonUnityEvent OnViewPlayerDetailButtonEvent = new OnViewPlayerDetailButtonUnityEvent();
	public readonly OnSendStaminaButtonUnityEvent OnSendStaminaButtonEvent = new OnSendStaminaButtonUnityEvent();
	public readonly OnReceiveStaminaButtonUnityEvent OnReceiveStaminaButtonEvent = new OnReceiveStaminaButtonUnityEvent();
	public class OnViewPlayerDetailButtonUnityEvent : UnityEvent<object> { };
	public class OnSendStaminaButtonUnityEvent : UnityEvent<object> { };
	public class OnReceiveStaminaButtonUnityEvent : UnityEvent<object> { };
	public PlayerListItem(UIGrid parent, string prefabPath, UIScrollView scrollView)
	{
		var root = PubMethod.GetInstanceGObyPath(prefabPath, parent.gameObject);
		_onlineBackGround = TGCommonFunc.GetComponentByName<UISprite>(root, "OnlineBackground");
		_redDot = TGCommonFunc.GetGameObjectByName(root, "RedDot");
		_rankSprite = TGCommonFunc.GetComponentByName<UISprite>(root, "RankIcon");
		_rankLabel = TGCommonFunc.GetComponentByName<UILabel>(root, "RankLabel");
		_playerName = TGCommonFunc.GetComponentByName<UILabel>(root, "NameLabel");
		_playerNameHighlighted = TGCommonFunc.GetComponentByName<UILabel>(root, "NameLabelHighlighted");
		_playerIcon = TGCommonFunc.GetComponentByName<UITexture>(root, "Icon");
		_playerLevel = TGCommonFunc.GetComponentByName<UILabel>(root, "LevelLabel");
		_lastPlayerdServer = TGCommonFunc.GetComponentByName<UILabel>(root, "ServerNameLabel");
		// The server label starts hidden. SetLastPlayedServerName only changes its text, not its
		// visibility.
		if (null != _lastPlayerdServer)
		{
			_lastPlayerdServer.gameObject.SetActive(false);
		}
		_me = TGCommonFunc.GetGameObjectByName(root, "Me");
		_vipLevelSprites[0] = TGCommonFunc.GetComponentByName<UISprite>(root, "VipFirstDigit");
		_vipLevelSprites[1] = TGCommonFunc.GetComponentByName<UISprite>(root, "VipSecondDigit");
		privilegeIcon = TGCommonFunc.GetComponentByName<UISprite>(root, "Privilege");
		privilageLobby = TGCommonFunc.GetComponentByName<UISprite>(root, "CenterFrom");
		if (null != privilageLobby)
		{
			TGCommonFunc.AddBtnMsg(privilageLobby.gameObject, delegate (GameObject btn)
			{
			}, UIButtonMsg.Trigger.OnClick, AudioType.common_click);
		}
		_sendStaminaButton = TGCommonFunc.GetComponentByName<UIButton>(root, "SendStaminaButton");
		if (null != _sendStaminaButton)
		{
			EventDelegate.Add(_sendStaminaButton.onClick, OnSendStaminaButton);
		}
		_receiveStaminaButton = TGCommonFunc.GetComponentByName<UIButton>(root, "ReceiveStaminaButton");
		if (null != _receiveStaminaButton)
		{
			EventDelegate.Add(_receiveStaminaButton.onClick, OnReceiveStaminaButton);
		}
		// The toggle sits on the row root itself, so clicking anywhere on the row flips it and
		// runs OnViewChatMessageButton.
		_viewChatMessageButton = root.GetComponent<UIToggle>();
		if (null != _viewChatMessageButton)
		{
			EventDelegate.Add(_viewChatMessageButton.onChange, OnViewChatMessageButton);
		}
		_viewPlayerDetailButton = TGCommonFunc.GetComponentByName<UIButton>(root, "ViewPeopleInformationButton");
		if (null != _viewPlayerDetailButton)
		{
			EventDelegate.Add(_viewPlayerDetailButton.onClick, OnViewPlayerDetailButton);
		}
		_tips = TGCommonFunc.GetGameObjectByName(root, "Tips");
		_lastPlayedTime = TGCommonFunc.GetComponentByName<UILabel>(root, "LastTimeLoginLabel");
		// The prefab root must carry a UIDragScrollView, so that dragging a row scrolls the list.
		root.GetComponent<UIDragScrollView>().scrollView = scrollView;
		parent.AddChild(root.transform);
		// UIData lets code holding only the GameObject get back to this PlayerListItem.
		root.AddComponent<UIData>().Data = this;
		Root = root;
	}
	public object Data { get; set; }
	public GameObject Root { get; set; }
	/// <summary>
	/// DestroyImmediate removes the row at once. The grid is not repositioned here, so callers must
	/// do that.
	/// </summary>
	public void Destroy()
	{
		Object.DestroyImmediate(Root);
	}
	/// <summary>
	/// UIToggle.current is the toggle raising onChange. The chat event fires only when the toggle
	/// turns on, but the name labels are swapped in both directions.
	/// </summary>
	private void OnViewChatMessageButton()
	{
		if (UIToggle.current.value)
		{
			{
				OnViewChatMessageButtonEvent.Invoke();
			}
		}
		SetToggled(UIToggle.current.value);
	}
	private void OnViewPlayerDetailButton()
	{
		OnViewPlayerDetailButtonEvent.Invoke(Data);
	}
	private void OnSendStaminaButton()
	{
		OnSendStaminaButtonEvent.Invoke(Data);
	}
	private void OnReceiveStaminaButton()
	{
		OnReceiveStaminaButtonEvent.Invoke(_reciverData);
	}
	/// <summary>
	/// Exactly one of the two name labels is visible: the plain one when off and the highlighted
	/// one when on.
	/// </summary>
	public void SetToggled(bool toggled)
	{
		_viewChatMessageButton.value = toggled;
		if (null != _playerName)
		{
			_playerName.gameObject.SetActive(!toggled);
		}
		if (null != _playerNameHighlighted)
		{
			_playerNameHighlighted.gameObject.SetActive(toggled);
		}
	}
	public void ShowTips(bool show)
	{
		_tips.SetActive(show);
	}
	/// <summary>
	/// With (0, 0) the button is disabled and shows presented_2. With at least 1 and 0 it is
	/// enabled. With is_receive_power_ equal to 1 it is disabled and shows presented_3. Any other
	/// combination leaves the button unchanged.
	/// </summary>
	public void SetReceiveStaminaButtonEnabled(int power_num_, int is_receive_power_)
	{

		if (power_num_ == 0 && is_receive_power_ == 0)
		{
			_receiveStaminaButton.disabledSprite = "presented_2";
			_receiveStaminaButton.isEnabled = false;
		}
		else if (power_num_ >= 1 && is_receive_power_ == 0)
		{
			_receiveStaminaButton.disabledSprite = "presented_2";
			_receiveStaminaButton.isEnabled = true;
		}
		else if (is_receive_power_ == 1)
		{
			_receiveStaminaButton.disabledSprite = "presented_3";
			_receiveStaminaButton.isEnabled = false;
		}
	}
	public void ShowReceiveStaminaButton(bool show)
	{
		_receiveStaminaButton.gameObject.SetActive(show);
	}
	public void SetLastLoginTime(string text, Color color)
	{
		if (null != _lastPlayedTime)
		{
			_lastPlayedTime.text = text;
			_lastPlayedTime.color = color;
		}
	}
	public void ShowMe(bool show)
	{
		_me.SetActive(show);
	}
	/// <summary>
	/// The online and offline states are shown only by swapping the background sprite name.
	/// </summary>
	public void SetOnlineStatus(bool online)
	{
		_onlineBackGround.spriteName = online ? "friends_button_1" : "friends_button_0";
	}
	public void ShowSendStaminaButton(bool show)
	{
		_sendStaminaButton.gameObject.SetActive(show);
	}
	public void SetSendStaminaButtonEnabled(bool enable)
	{
		_sendStaminaButton.isEnabled = enable;
	}
	public void ShowViewPlayerDetailButton(bool show)
	{
		_viewPlayerDetailButton.gameObject.SetActive(show);
	}
	public void SetPlayerVipLevel(int level)
	{
		SetVipLevel.Execute(level, _vipLevelSprites);
	}
	public void SetPlayerIcon(string spriteName)
	{
		// The texture is cleared so that the material returned for the name supplies the icon
		// image.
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
		if (null != _playerNameHighlighted)
		{
			_playerNameHighlighted.text = name;
		}
	}
	/// <summary>
	/// Stores the ID and type that the receive stamina event reports for this row.
	/// </summary>
	public void SetPlayerID(int _type, string _id)
	{
		_reciverData.id = _id;
		_reciverData.type = _type;
	}
	public void ShowRedDot(bool show)
	{
		_redDot.SetActive(show);
	}
	public void SetLastPlayedServerName(string name)
	{
		_lastPlayerdServer.text = name;
	}
	/// <summary>
	/// Ranks 1 to 3 use a sprite, so rank 2 shows "ranking_no2". Rank 4 and above show the number
	/// in the label, so rank 7 shows "7". Only one of the two is visible.
	/// </summary>
	public void SetPlayerRank(int rank)
	{
		_rankSprite.gameObject.SetActive(rank < 4);
		_rankLabel.gameObject.SetActive(rank >= 4);
		if (rank >= 4)
		{
			_rankLabel.text = rank.ToString();
		}
		else
		{
			_rankSprite.spriteName = string.Format("ranking_no{0}", rank);
		}
	}
	/// <summary>
	/// Both privilege widgets are hidden, but only when both were found in the prefab.
	/// </summary>
	public void StartPrivilege(int platlobby, int platvip, int lobbyTrace)
	{
		if (null != privilegeIcon && null != privilageLobby)
		{
			privilegeIcon.gameObject.SetActive(false);
			privilageLobby.gameObject.SetActive(false);
		}
	}
}
