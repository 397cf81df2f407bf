/*
 * A confirmation popup created under the UI camera. SetData stores a payload, and OK raises
 * OnConfirmTellFriendButtonEvent with it without closing the popup. Cancel and Close both call
 * Close, which destroys the root, drops the icon references and raises OnCloseEvent.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using Object = UnityEngine.Object;
public class TellTaUi
{
	private object _data;
	private GameObject _root;
	private GameObject _qqIcon;
	private GameObject _weixinIcon;
	public OnConfirmTellFriendButtonUnityEvent OnConfirmTellFriendButtonEvent = new OnConfirmTellFriendButtonUnityEvent();
	public UnityEvent OnCloseEvent = new UnityEvent();
	public class OnConfirmTellFriendButtonUnityEvent : UnityEvent<object> { };
	public TellTaUi()
	{
		_root = PubMethod.GetInstanceGObyPath("NewFriendSystem/TellTAUI", EldaRaCore.GetIntance().GetUICameraGO());
		_qqIcon = TGCommonFunc.GetGameObjectByName(_root, "QQIcon");
		_weixinIcon = TGCommonFunc.GetGameObjectByName(_root, "WeXinIcon");
		UIButton okButton = TGCommonFunc.GetComponentByName<UIButton>(_root, "OKButton");
		TGCommonFunc.AddBtnMsg(okButton, OnOkButton, AudioType.common_click);
		UIButton cancelButton = TGCommonFunc.GetComponentByName<UIButton>(_root, "CancelButton");
		TGCommonFunc.AddBtnMsg(cancelButton, OnCancelButton, AudioType.common_click);
		UIButton closeButton = TGCommonFunc.GetComponentByName<UIButton>(_root, "CloseButton");
		TGCommonFunc.AddBtnMsg(closeButton, OnCancelButton, AudioType.common_click);
	}
	public void SetData(object data)
	{
		_data = data;
	}
	/// <summary>
	/// The QQ and WeChat icons are mutually exclusive: showing one hides the other.
	/// </summary>
	public void ShowQqIcon(bool show)
	{
		_qqIcon.SetActive(show);
		_weixinIcon.SetActive(!show);
	}
	private void OnOkButton()
	{
		OnConfirmTellFriendButtonEvent.Invoke(_data);
	}
	private void OnCancelButton()
	{
		Close();
	}
	/// <summary>
	/// A second call skips the destroy but still raises OnCloseEvent.
	/// </summary>
	public void Close()
	{
		if (null != _root)
		{
			Object.Destroy(_root);
			_root = null;
		}
		_qqIcon = null;
		_weixinIcon = null;
		OnCloseEvent.Invoke();
	}
}
