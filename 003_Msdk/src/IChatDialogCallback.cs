/*
 * Declares what a chat dialog forwards to its owner, from submitting text and switching channels
 * to voice recording and playback, faces, friends, unread messages, and clicks on links or heroes.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IChatDialogCallback
{
	void OnSetting();

	void OnVoice();

	void OnFace();

	void OnSubmit(string content);

	void OnLockScreen();

	void OnShowPlus();

	void OnClosePlus();

	void OnChannel(EChatType channel);

	void OnClickUrlInLabel(string url);

	void OnHeroClick(long dbId);

	void OnInput();

	/// <summary>
	/// Receives the whole list of chosen channels in one call instead of one channel at a time.
	/// </summary>
	void OnChannelSetting(List<EChatType> channels);

	void OnFriend();

	void OnUnRead();

	void OnDragStarted();

	void OnPlayVoiceFile(string fileId);

	void OnKeyBoard();

	void OnPressRecord();

	void OnReleaseRecord();
}
