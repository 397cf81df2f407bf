/*
 * Runs the friend search popup, which is created under the UI camera. It holds a grid of
 * SearchedPlayerItem rows inside the PeopleList scroll view. The search button raises an event
 * with the typed text. The other-recommendation button raises its own event. InitRecommendFriends
 * rebuilds the grid from a friend-info list and keeps that list for apply-all. Close drops the
 * widget references, destroys the popup and raises OnCloseEvent, so other methods must not be used
 * after it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using static GameClient;
public class SearchFriendUi
{
	private UIScrollView _scrollView;
	private UIGrid _grid;
	private GameObject _root;
	private UIInput _inputField;
	private UIButton _anotherSearchButton;
	UIButton btn_applyAll;
	public UnityEvent OnTryAnotherRecommendationButtonEvent = new UnityEvent();
	public OnSearchFriendButtonUnityEvent OnSearchFriendButtonEvent = new OnSearchFriendButtonUnityEvent();
	public UnityEvent OnCloseEvent = new UnityEvent();
	public class OnSearchFriendButtonUnityEvent : UnityEvent<object> { };
	public SearchFriendUi()
	{
		_root = PubMethod.GetInstanceGObyPath("NewFriendSystem/SearchFriendUI", EldaRaCore.GetIntance().GetUICameraGO());
		_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(_root, "PeopleList");
		// The UIGrid sits on the same GameObject as the scroll view.
		_grid = _scrollView.GetComponent<UIGrid>();
		_inputField = TGCommonFunc.GetComponentByName<UIInput>(_root, "InputField");
		UIButton closeButton = TGCommonFunc.GetComponentByName<UIButton>(_root, "CloseButton");
		TGCommonFunc.AddBtnMsg(closeButton, OnCloseButton, AudioType.common_click);
		_anotherSearchButton = TGCommonFunc.GetComponentByName<UIButton>(_root, "AnotherSearchButton");
		TGCommonFunc.AddBtnMsg(_anotherSearchButton, OnAnotherSearchButton, AudioType.common_click);
		UIButton searchButton = TGCommonFunc.GetComponentByName<UIButton>(_root, "SearchButton");
		TGCommonFunc.AddBtnMsg(searchButton, OnSearchButton, AudioType.common_click);
		btn_applyAll = TGCommonFunc.GetComponentByName<UIButton>(_root, "BtnApplyAll");
		TGCommonFunc.AddBtnMsg(btn_applyAll, OnApplyAll, AudioType.common_click);
	}
	/// <summary>
	/// The new row is already parented to the grid. Callers fill it, then call RefreshScrollView to
	/// lay it out.
	/// </summary>
	public SearchedPlayerItem AddItem()
	{
		return new SearchedPlayerItem(_grid, _scrollView);
	}
	public void ClearSearchResult()
	{
		// Each child is removed from the grid before it is destroyed immediately, so the next
		// Reposition no longer lays it out.
		List<Transform> list = _grid.GetChildList();
		for (int i = 0; i < list.Count; ++i)
		{
			_grid.RemoveChild(list[i]);
			Object.DestroyImmediate(list[i].gameObject);
		}
	}
	public void RefreshScrollView()
	{
		_grid.Reposition();
		_scrollView.ResetPosition();
	}
	private void OnCloseButton()
	{
		Close();
	}
	private void OnAnotherSearchButton()
	{
		OnTryAnotherRecommendationButtonEvent.Invoke();
	}
	public bool IsAnotherSearchButtonEnabled
	{
		get { return _anotherSearchButton.isEnabled; }
		set { _anotherSearchButton.isEnabled = value; }
	}
	public void SetAnotherSearchButtonText(string text)
	{
		// The button's child "Label" is looked up again on every call.
		UILabel label = TGCommonFunc.GetComponentByName<UILabel>(_anotherSearchButton.gameObject, "Label");
		label.text = text;
	}
	public void Close()
	{
		// These fields are nulled here, so any later call that uses the grid, input or button
		// would hit null.
		_scrollView = null;
		_grid = null;
		_inputField = null;
		_anotherSearchButton = null;
		if (null != _root)
		{
			Object.Destroy(_root);
			_root = null;
		}
		OnCloseEvent.Invoke();
	}
	private List<GameClient.SPlayerFriendInfo> m_searchedPlayers;
	public void InitRecommendFriends(List<GameClient.SPlayerFriendInfo> searchedPlayers)
	{
		// DestroyImmediate detaches the child at once, so childCount drops on each pass and child
		// 0 is always the next remaining one.
		while (_grid.transform.childCount > 0)
		{
			UnityEngine.Object.DestroyImmediate(_grid.transform.GetChild(0).gameObject);
		}

		// The list is kept for OnApplyAll.
		m_searchedPlayers = searchedPlayers;
		for (int i = 0; i < searchedPlayers.Count; i++)
		{
			SearchedPlayerItem spItem = new SearchedPlayerItem(_grid, _scrollView);
			// A null entry returns at once. Entries after it are not shown, and the grid is not
			// repositioned.
			if (null == searchedPlayers[i])
			{
				return;
			}
			spItem.SetData(searchedPlayers[i].friend_db_id_);
			spItem.SetPlayerIcon(PubMethod.GetPlayerTextureIconById(searchedPlayers[i].headIcon_id_));
			spItem.SetPlayerLevel(searchedPlayers[i].level_);
			spItem.SetPlayerName(searchedPlayers[i].name_);
			spItem.SetPlayerVipLevel(searchedPlayers[i].vip_level_);

		}
		_grid.Reposition();
		_scrollView.ResetPosition();
	}

	/// <summary>
	/// Opens a confirm-add dialog through the friend system for every kept player, with the flag
	/// false. A single row passes true. Nothing happens if the subsystem is not available.
	/// </summary>
	void OnApplyAll()
	{
		var sys = EldaRaCore.GetIntance().GetSubSys<NewFriendSystem>(ESubSys.NewFriendSystem);
		
		if (sys!=null)
		{
			for (int i = 0; i < m_searchedPlayers.Count; i++)
			{
				sys.ShowConfirmAddFriendUi(m_searchedPlayers[i].friend_db_id_, false);
			}
		}
	}

	void OnSearchButton()
	{
		// The typed text goes out before the field is cleared for the next search.
		OnSearchFriendButtonEvent.Invoke(_inputField.value);
		_inputField.value = string.Empty;
	}

	private List<SearchedPlayerItem> searchedList = new List<SearchedPlayerItem>();

}
