/*
 * Runs a timed mini game whose screens are driven by server messages. Enter resets the countdown
 * and score and shows the start screen; HandleFromServer then starts play, counts a hit, or hands
 * the final result to the reward panel. Once play starts, repeating TimerHelper timers reveal one
 * arrow every two seconds and tick the countdown every 0.1 seconds, while OnUpdate does nothing.
 * Button clicks reach the callback as MiniGameEventType values, and a click on the play screen
 * also places a pooled wave effect where the pointer's ray hits.
 */
using System;
using System.Collections.Generic;
using Proto;
using UnityEngine;

public class ShipLendArrowSysUI : MiniGamesSysUIBase
{
	public GameObject gameObject;
	private Action<MiniGameEventType, object> callBack;
	/// <summary>
	/// Maps button object names to the event each button sends; the shared click handler looks up
	/// the clicked object's name here.
	/// </summary>
	private Dictionary<string, MiniGameEventType> BtnNameToTypeDic = new Dictionary<string, MiniGameEventType>
	{
		{ "Button_Back", MiniGameEventType.NormalBtnBack },
		{ "Btn_Start", MiniGameEventType.BtnStart },
	};
	private GameObject MainUI;
	private GameObject EnterUI;
	private GameObject LaterUI;
	private UILabel SurplusTimeLabel;
	private UILabel ResultsLabel;
	private GameObject arrowEffect1;
	private Animation anim1;
	private GameObject arrowEffect2;
	private Animation anim2;
	private GameObject FUX_Flag01;
	private GameObject arrows;
	private GameObject arrows2;
	private GameObject FUXParent;
	private int Results;
	private float timer;
	private float arrowShowTimer;
	private int arrowIndex;
	private List<FuxShipWave> FuxList;
	private MiniGameRewardUI rewardUI;
	private int timerID1;
	private int timerID2;

	/// <summary>
	/// Builds the UI from the preloaded ShipLendArrowGame prefab and wires up the buttons.
	/// </summary>
	public ShipLendArrowSysUI(Action<MiniGameEventType, object> callBack)
	{
		this.callBack = callBack;
		GameObject uiCameraGO = EldaRaCore.GetIntance().GetUICameraGO();
		gameObject = PubMethod.GetInstanceGobyPrefab(MiniGamesSys.GetInstance().assetBundleDic["MiniGamesSys/ShipLendArrowGame"] as GameObject, uiCameraGO);

		MainUI = TGCommonFunc.GetGameObjectByName(gameObject, "MainUI");
		EnterUI = TGCommonFunc.GetGameObjectByName(gameObject, "Enter");
		LaterUI = TGCommonFunc.GetGameObjectByName(gameObject, "Later");
		SurplusTimeLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject,"SurplusTime");
		ResultsLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "ResultsLabel");
		arrowEffect1 = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_ArrowEffect");
		anim1 = TGCommonFunc.GetComponentByName<Animation>(gameObject, "Sprite");
		arrowEffect2 = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_Arrow11");
		anim2 = TGCommonFunc.GetComponentByName<Animation>(gameObject, "Later");
		FUX_Flag01 = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_Light");
		arrows = TGCommonFunc.GetGameObjectByName(gameObject, "Arroes");
		arrows2 = TGCommonFunc.GetGameObjectByName(gameObject, "Arroes2");
        FUXParent = TGCommonFunc.GetGameObjectByName(gameObject,"FUXParent");
        // A click on the play screen sends BtnDrum and shows a wave at the click point; FuxList is
        // created in Enter, so Enter has to run first.
        TGCommonFunc.AddBtnMsg(LaterUI.gameObject, btnGo =>
        {
            callBack.Invoke(MiniGameEventType.BtnDrum, null);
            ShowFuxWave();
        }, UIButtonMsg.Trigger.OnClick, AudioType.PopupWinSwitchBtnClick);

		SurplusTimeLabel.text = "0.0";
		foreach (var item in BtnNameToTypeDic)
		{
			GameObject go = TGCommonFunc.GetGameObjectByName(gameObject, item.Key);
			TGCommonFunc.AddBtnMsg(go, btn =>
			{
				// Only a clicked object whose name is a key dispatches an event.
				if (BtnNameToTypeDic.ContainsKey(btn.gameObject.name))
				{
					callBack.Invoke(BtnNameToTypeDic[btn.gameObject.name], null);
				}
			}, UIButtonMsg.Trigger.OnClick, AudioType.Max);
		}
	}

	/// <summary>
	/// Same setup, from a prefab passed in; a null prefab returns at once and leaves every field
	/// unset.
	/// </summary>
	public ShipLendArrowSysUI(UnityEngine.Object obj, Action<MiniGameEventType, object> callBack)
	{
		if (obj == null)
		{
			return;
		}
		this.callBack = callBack;
		GameObject uiCameraGO = EldaRaCore.GetIntance().GetUICameraGO();
		gameObject = PubMethod.GetInstanceGobyPrefab(obj as GameObject, uiCameraGO);

		MainUI = TGCommonFunc.GetGameObjectByName(gameObject, "MainUI");
		EnterUI = TGCommonFunc.GetGameObjectByName(gameObject, "Enter");
		LaterUI = TGCommonFunc.GetGameObjectByName(gameObject, "Later");
		SurplusTimeLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "SurplusTime");
		ResultsLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "ResultsLabel");
		arrowEffect1 = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_ArrowEffect");
		anim1 = TGCommonFunc.GetComponentByName<Animation>(gameObject, "Sprite");
		arrowEffect2 = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_Arrow11");
		anim2 = TGCommonFunc.GetComponentByName<Animation>(gameObject, "Later");
		FUX_Flag01 = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_Light");
		arrows = TGCommonFunc.GetGameObjectByName(gameObject, "Arroes");
		arrows2 = TGCommonFunc.GetGameObjectByName(gameObject, "Arroes2");
		FUXParent = TGCommonFunc.GetGameObjectByName(gameObject, "FUXParent");
        // Here a click on the play screen only sends BtnDrum; no wave is shown, and the countdown
        // label keeps its prefab text.
        TGCommonFunc.AddBtnMsg(LaterUI.gameObject, btnGo =>
        {
            callBack.Invoke(MiniGameEventType.BtnDrum, null);
        }, UIButtonMsg.Trigger.OnClick, AudioType.PopupWinSwitchBtnClick);

		foreach (var item in BtnNameToTypeDic)
		{
			GameObject go = TGCommonFunc.GetGameObjectByName(gameObject, item.Key);
			TGCommonFunc.AddBtnMsg(go, btn =>
			{
				if (BtnNameToTypeDic.ContainsKey(btn.gameObject.name))
				{
					callBack.Invoke(BtnNameToTypeDic[btn.gameObject.name], null);
				}
			}, UIButtonMsg.Trigger.OnClick, AudioType.Max);
		}
	}

	/// <summary>
	/// Resets per-round state: the first arrow is due after 2 seconds, the countdown starts from
	/// the data's duration, the score is 0 and the wave pool is empty.
	/// </summary>
	public override void Enter(int gameType, MiniGameData gameData)
	{
        arrowShowTimer = 2f;
        arrowIndex = 0;
		timer = gameData.m_duration;
		ShowEnterUI(true);
		Results = 0;
		ResultsLabel.text = Results.ToString();
		FuxList = new List<FuxShipWave>();
	}

	/// <summary>
	/// The start screen and the play screen are shown one at a time.
	/// </summary>
	private void ShowEnterUI(bool isShow)
	{
		EnterUI.SetActive(isShow);
		LaterUI.SetActive(!isShow);
	}

	/// <summary>
	/// Destroys the root object. Field references and the wave pool are cleared only when a reward
	/// panel exists.
	/// </summary>
	public override void OnDestroy()
	{
		UnityEngine.Object.Destroy(gameObject);
		gameObject = null;

		if (rewardUI != null)
		{
			rewardUI.OnDestroy();
			rewardUI = null;

            MainUI = null;
            EnterUI = null;
            LaterUI = null;
            SurplusTimeLabel = null;
            ResultsLabel = null;
            arrowEffect1 = null;
            anim1 = null;
            arrowEffect2 = null;
            anim2 = null;
            FUX_Flag01 = null;
            arrows = null;
            arrows2 = null;
            FUXParent = null;

			for (int i = 0; i < FuxList.Count; i++)
			{
				FuxList[i].FuxGo = null;
			}
			FuxList.Clear();
			FuxList = null;
		}
	}

	public override void OnUpdate()
	{

	}

	/// <summary>
	/// serverData holds the game type, a start value and a result as boxed ints. A negative start
	/// value starts play; otherwise a non-negative result ends the game, and anything else counts
	/// one hit.
	/// </summary>
	public override void HandleFromServer(List<object> serverData)
	{
		int gameType = (int)serverData[0];
		int isStart = (int)serverData[1];
		int results = (int)serverData[2];
		if (isStart < 0) //显示玩法界面
		{
			ShowEnterUI(false);
			anim1.Play();
			anim2.Play();
			arrowEffect1.SetActive(true);
			arrowEffect2.SetActive(true);
			FUX_Flag01.SetActive(true);
			// Ticks once a second and reveals the next arrow on every second tick: with three
			// arrow children they appear at about 2, 4 and 6 seconds, and then the timer stops
			// itself. The null check skips reveals once the fields are cleared.
			timerID2 = TimerHelper.SetRepeatTimer(delegate
														{
															arrowShowTimer--;
															if (arrowShowTimer <= 0 && arrows != null)
															{
																arrows.transform.GetChild(arrowIndex).gameObject.SetActive(true);
																arrowIndex++;
                                                                arrowShowTimer = 2f;
																if (arrowIndex >= arrows.transform.childCount)
																{
																	TimerHelper.KillTimer(timerID2);
																}
															}
														}, 1f);
			// The second arrow group appears after 2 seconds.
			TimerHelper.SetTimer(delegate
									{
										if (arrows2 != null)
										{
											arrows2.SetActive(true);
										}
									}, 2f);
			// Subtracts 0.1 every 0.1 seconds, so a 30-second duration takes 300 ticks; at zero or
			// below, the label is pinned to 0.0 and the timer stops.
			timerID1 = TimerHelper.SetRepeatTimer(delegate
			{
				timer = timer - 0.1f;
				string timerStr = timer.ToString("0.0");
				if (SurplusTimeLabel != null)
				{
					SurplusTimeLabel.text = timerStr;
				}
				if (timer <= 0.0f)
				{
					if (SurplusTimeLabel != null)
					{
						SurplusTimeLabel.text = "0.0";
					}
					TimerHelper.KillTimer(timerID1);
				}
			}, 0.1f);
		}
		else if (results >= 0) //显示结果
		{
			MainUI.SetActive(false);
			// gameType and results travel through the load's params and are read back in
			// InitRewardCallBack in that order.
			EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("MiniGamesSys/MiniGameRewardUI", AssetType.AT_Ui, new AssetBundleManager.BundleLoadedCallback(InitRewardCallBack), gameType, results);
		}
		else
		{
			Results += 1;
			ResultsLabel.text = Results.ToString();
		}
	}

	/// <summary>
	/// Ignores a failed load; otherwise shows the reward panel at once with the values passed
	/// through params.
	/// </summary>
	void InitRewardCallBack(UnityEngine.Object obj, params object[] _params)
	{
        if (obj == null)
        {
            return;
        }
        int gameType = (int)_params[0];
        int results = (int)_params[1];
        rewardUI = new MiniGameRewardUI(obj, callBack);
        rewardUI.Show(gameType, results, (int)PlatType.Renren);
	}

	/// <summary>
	/// Raycasts from the UI camera at the pointer. On a hit, the first idle wave is reused, and a
	/// new wave is made only when every wave is showing: with two waves both showing, the loop
	/// passes index 0, reaches the last index still showing and adds a third. With no hit, nothing
	/// is shown.
	/// </summary>
	private void ShowFuxWave()
	{
		Ray _ray =  UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit _hit;
		if (Physics.Raycast(_ray, out _hit))
		{
			if (FuxList.Count <= 0)
			{
				FuxShipWave fux = new FuxShipWave(FUXParent);
				fux.Show(_hit.point);
				FuxList.Add(fux);
			}
			else
			{
				for (int i = 0; i < FuxList.Count; i++)
				{
					if (!FuxList[i].ShowType())
					{
						FuxList[i].Show(_hit.point);
						break;
					}
					if (i == FuxList.Count - 1 && FuxList[i].ShowType())
					{
						FuxShipWave fux = new FuxShipWave(FUXParent);
						fux.Show(_hit.point);
						FuxList.Add(fux);
						break;
					}
				}
			}
		}
	}

    /// <summary>
    /// After a reconnect, sends a fixed scene-event command string.
    /// </summary>
    public override void ReconnectOK()
    {
        EldaRaCore.HandleGMCmd("sceneEventGame " + 3 + " 0 1");
    }

	/// <summary>
	/// One wave effect instance under the given parent; isShow marks it busy for one second after
	/// Show.
	/// </summary>
	public class FuxShipWave
	{
        public GameObject FuxGo;
		private bool isShow;

		public FuxShipWave(GameObject go)
		{
			FuxGo = PubMethod.GetInstanceGObyPath("MiniGamesSys/FXU_ScreenWave", go);
		}

		public bool ShowType()
		{
			return isShow;
		}

		/// <summary>
		/// Moves the effect to pos and shows it, then hides it and marks it idle one second later.
		/// </summary>
		public void Show(Vector3 pos)
		{
			isShow = true;
			FuxGo.transform.position = pos;
			FuxGo.SetActive(isShow);
			TimerHelper.SetTimer(delegate
			{
				isShow = false;
				FuxGo.SetActive(isShow);
			}, 1f);
		}
	}
}
