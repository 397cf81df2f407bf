/*
 * Builds the in-battle settings panel under the UI camera and wires its quit, sound, music and
 * continue buttons to the battle UI callback. The buttons only report to the callback. The owner
 * must call EnableSound and EnableMusic to update the labels and off icons. The panel starts
 * hidden; Enable or EnableSetting show it.
 */
using System;
using UnityEngine;
public class BattleSettingUIMgr : IInteractedSysUiCallback
{
	private GameObject m_settingPanel;
	private UISprite m_soundOffSprite;
	private UILabel m_soundLabel;
	private UILabel m_quitLabel;
	private UILabel m_continueLabel;
	private IBattleUICallBack m_callBack;
	private UICamera m_uiCamera;
	private UISprite m_musicOffSprite;
	private UILabel m_musicLabel;
	/// <summary>
	/// Finds children by name, so the prefab must contain QuitBtn, SoundBtn, MusicBtn and
	/// ContinueBtn, along with the named labels and sprites.
	/// </summary>
	public BattleSettingUIMgr(UICamera uiCamera, IBattleUICallBack callBack)
	{
		this.m_uiCamera = uiCamera;
		this.m_callBack = callBack;
		GameResourceMgr resourceMgr = EldaRaCore.GetIntance().GetResourceMgr();
		GameObject resourceByPath = resourceMgr.GetResourceByPath<GameObject>("FieldSys/BattleSetting");
		this.m_settingPanel = (UnityEngine.Object.Instantiate(resourceByPath, Vector3.zero, Quaternion.identity) as GameObject);
		this.m_settingPanel.name = "BattleSetting";
		// Parented first, then local position and scale are reset, so the panel sits at the camera
		// origin at unit scale.
		this.m_settingPanel.transform.parent = this.m_uiCamera.transform;
		this.m_settingPanel.transform.localPosition = Vector3.zero;
		this.m_settingPanel.transform.localScale = Vector3.one;
		GameObject quitBtn = TGCommonFunc.GetGameObjectByName(this.m_settingPanel, "QuitBtn");
		TGCommonFunc.AddBtnMsg(quitBtn, new UIMsgDelegate(this.OnQuitBtnHandler), UIButtonMsg.Trigger.OnClick, AudioType.BTN_CLICK);
		GameObject soundBtn = TGCommonFunc.GetGameObjectByName(this.m_settingPanel, "SoundBtn");
		this.m_soundOffSprite = TGCommonFunc.GetComponentByName<UISprite>(soundBtn, "SoundOffSprite");
		this.m_soundOffSprite.gameObject.SetActive(false);
		this.m_soundLabel = TGCommonFunc.GetComponentByName<UILabel>(soundBtn, "SoundLabel");
		GameObject musicBtn = TGCommonFunc.GetGameObjectByName(this.m_settingPanel, "MusicBtn");
		this.m_musicOffSprite = TGCommonFunc.GetComponentByName<UISprite>(musicBtn, "MusicOffSprite");
		this.m_musicOffSprite.gameObject.SetActive(false);
		this.m_musicLabel = TGCommonFunc.GetComponentByName<UILabel>(musicBtn, "MusicLabel");
		this.m_quitLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_settingPanel, "QuitLabel");
		this.m_continueLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_settingPanel, "ContinueLabel");
		LanguageMap localDataMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
		// The sound label starts with its translated text; EnableSound later replaces it with
		// fixed strings.
		this.m_soundLabel.text = localDataMap.Translate("BattleSoundOn", true);
		this.m_quitLabel.text = localDataMap.Translate("BattleQuit", true);
		this.m_continueLabel.text = localDataMap.Translate("BattleContinue", true);
		TGCommonFunc.AddBtnMsg(soundBtn, new UIMsgDelegate(this.OnSoundBtnHandler), UIButtonMsg.Trigger.OnClick, AudioType.BTN_CLICK);
		TGCommonFunc.AddBtnMsg(musicBtn, new UIMsgDelegate(this.OnMusicBtnHandler), UIButtonMsg.Trigger.OnClick, AudioType.BTN_CLICK);
		GameObject continueBtn = TGCommonFunc.GetGameObjectByName(this.m_settingPanel, "ContinueBtn");
		TGCommonFunc.AddBtnMsg(continueBtn, new UIMsgDelegate(this.OnContinueBtnHandler), UIButtonMsg.Trigger.OnClick, AudioType.BTN_CLICK);
		// Hidden only after all buttons are wired.
		this.m_settingPanel.SetActive(false);
	}
	/// <summary>
	/// Does nothing once Uninitiate has cleared the panel, whereas EnableSetting would throw
	/// NullReferenceException then.
	/// </summary>
	public void Enable(bool enable)
	{
		if (this.m_settingPanel != null)
		{
			this.m_settingPanel.SetActive(enable);
		}
	}
	/// <summary>
	/// The interface's Destroy forwards to Uninitiate.
	/// </summary>
	void IInteractedSysUiCallback.Destroy()
	{
		this.Uninitiate();
	}
	public void Uninitiate()
	{
		UnityEngine.Object.Destroy(this.m_settingPanel);
		this.m_settingPanel = null;
	}
	public void EnableSetting(bool enable)
	{
		this.m_settingPanel.SetActive(enable);
	}
	public void EnableSound(bool on)
	{
		// Sets fixed strings, not translated ones, and shows the off icon only when sound is off.
		this.m_soundLabel.text = (on ? "音效：开" : "音效：关");
		this.m_soundOffSprite.gameObject.SetActive(!on);
	}
	public void EnableMusic(bool on)
	{
		this.m_musicLabel.text = (on ? "音乐：开" : "音乐：关");
		this.m_musicOffSprite.gameObject.SetActive(!on);
	}
	/// <summary>
	/// Unpauses first, then hides the panel, then asks the callback to leave the scene.
	/// </summary>
	private void OnQuitBtnHandler(GameObject go)
	{
		this.m_callBack.OnPause(false);
		this.m_settingPanel.SetActive(false);
		this.m_callBack.OnQuitScene();
	}
	private void OnSoundBtnHandler(GameObject go)
	{
		this.m_callBack.OnSound();
	}
	private void OnMusicBtnHandler(GameObject go)
	{
		this.m_callBack.OnMusic();
	}
	/// <summary>
	/// Same as quit without the request to leave the scene.
	/// </summary>
	private void OnContinueBtnHandler(GameObject go)
	{
		this.m_callBack.OnPause(false);
		this.m_settingPanel.SetActive(false);
	}
}
