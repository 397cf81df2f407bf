/*
 * Builds and drives a confirmation popup for adding a friend. The constructor instantiates the
 * popup under the UI camera, finds its icon, level, name and two VIP digit widgets, and wires the
 * Yes and No buttons. Callers fill the widgets through the setters and attach an opaque payload
 * with SetData. Yes raises OnConfirmAddFriendButtonEvent with that payload and then closes; No
 * only closes. Closing destroys the popup object and raises OnCloseEvent.
 */
using UnityEngine;
using ProtoTable;

public class AddFriendMessageBox
{
    /// <summary>
    /// Opaque payload handed back unchanged to confirm listeners; it stays null if SetData is never
    /// called.
    /// </summary>
    private object _data;
    public class OnConfirmAddFriendButtonUnityEvent : UnityEngine.Events.UnityEvent<object> { }
    public OnConfirmAddFriendButtonUnityEvent OnConfirmAddFriendButtonEvent = new OnConfirmAddFriendButtonUnityEvent();
    public UnityEngine.Events.UnityEvent OnCloseEvent = new UnityEngine.Events.UnityEvent();

    private UITexture _playerIcon = null;
    private UILabel _playerLevel = null;
    private UILabel _playerName = null;
    private UISprite[] _vipLevelSprites = null;

    private GameObject _root = null;

    public AddFriendMessageBox()
    {
        _root = PubMethod.GetInstanceGObyPath("NewFriendSystem/AddFriendMessageBox", EldaRaCore.GetIntance().GetUICameraGO());
        _playerIcon = TGCommonFunc.GetComponentByName<UITexture>(_root, "PlayerIcon");
        _playerLevel = TGCommonFunc.GetComponentByName<UILabel>(_root, "LevelLabel");
        _playerName = TGCommonFunc.GetComponentByName<UILabel>(_root, "PlayerNameLabel");
        // Two sprites: the VIP level is drawn digit by digit, and SetVipLevel.Execute fills both.
        _vipLevelSprites = new UISprite[2];
        _vipLevelSprites[0] = TGCommonFunc.GetComponentByName<UISprite>(_root, "VipDigit1");
        _vipLevelSprites[1] = TGCommonFunc.GetComponentByName<UISprite>(_root, "VipDigit2");
        UIButton yesButton = TGCommonFunc.GetComponentByName<UIButton>(_root, "YesButton");
        TGCommonFunc.AddBtnMsg(yesButton, OnOkButton);
        UIButton noButton = TGCommonFunc.GetComponentByName<UIButton>(_root, "NoButton");
        TGCommonFunc.AddBtnMsg(noButton, OnCancelButton);
    }

    public void SetData(object data)
    {
        _data = data;
    }

    /// <summary>
    /// Drops every widget reference and destroys the root once, because _root is nulled after
    /// destruction. A second call skips the destroy but still raises OnCloseEvent.
    /// </summary>
    public void Close()
    {
        _playerIcon = null;
        _playerLevel = null;
        _playerName = null;
        if (_vipLevelSprites != null)
        {
            _vipLevelSprites = null;
        }
        if (null != _root)
        {
            Object.Destroy(_root);
            _root = null;
        }
        OnCloseEvent.Invoke();
    }

    private void OnOkButton()
    {
        // The confirm event fires before Close, so listeners get _data before OnCloseEvent runs
        // and the widgets are released.
        OnConfirmAddFriendButtonEvent.Invoke(_data);
        Close();
    }

    private void OnCancelButton()
    {
        Close();
    }

    public void SetPlayerIcon(string spriteName)
    {
        // The texture is cleared so the icon is drawn from the material alone.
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
