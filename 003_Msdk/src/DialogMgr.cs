/*
 * Runs a scripted dialog. It looks up a dialog by ID in local data and loads a half-body model for
 * each actor in the dialog. Once every model load has reported back, it queues all the lines and
 * shows the first one through DialogUIMgr. NextDialog pulls each later line, hides all actors and
 * shows only the speaker. When the queue is empty, IDialogCallBack.OnDialogFinish is raised.
 * SetDialogUI must be called before SetDialog. Uninititate releases the actor models and the
 * shared render camera.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DialogMgr
{
	/// <summary>
	/// Prefab names that stand for the local player. Actors with these names are rendered with the
	/// player's own card model, fashion and wing, and DialogUIMgr shows the player's name for them.
	/// The list is public and static, so DialogUIMgr reads the same list.
	/// </summary>
	public static List<string> m_mainRolePrefabs;

	private Dictionary<string, DialogHero> m_actors;

	private CharacterFactory m_factory;

	private Queue<DialogContent> m_dialogs;

	private GameObject m_actorCamera;

	private DialogUIMgr m_dialogUIMgr;

	private IDialogCallBack m_dialogCallBack;

	static DialogMgr()
	{
		List<string> list = new List<string>();
		list.Add("Player_Boy01");
		list.Add("Player_Boy02");
		list.Add("Player_Girl01");
		list.Add("Player_Girl02");
		m_mainRolePrefabs = list;
	}

	public DialogMgr()
	{
		m_actors = new Dictionary<string, DialogHero>();
		m_factory = EldaRaCore.GetIntance().GetCharacterFactory();
		m_dialogs = new Queue<DialogContent>();
		m_actorCamera = null;
		m_dialogCallBack = null;
	}

	/// <summary>
	/// For player actors with a game card, appends "_" and the card resource to the animation name.
	/// For example, "Talk" for Player_Boy01 with card resource C becomes "Talk_C". Other actors, or
	/// a missing card, keep the name unchanged.
	/// </summary>
	public static string GetRealAnimationName(string animation, string actorName)
	{
		string result = animation;
		if (m_mainRolePrefabs.Contains(actorName) && EldaRaCore.GetIntance().getPlayerGameCard() != null)
		{
			result = animation + "_" + EldaRaCore.GetIntance().getPlayerGameCard().card_data_.cardRes_;
		}
		return result;
	}

	/// <summary>
	/// Both arguments must be non-null. Otherwise neither is stored, an error is logged, and any
	/// earlier pair stays in place.
	/// </summary>
	public void SetDialogUI(DialogUIMgr dialogUIMgr, IDialogCallBack callBack)
	{
		if (dialogUIMgr != null && callBack != null)
		{
			m_dialogUIMgr = dialogUIMgr;
			m_dialogCallBack = callBack;
		}
		else
		{
			EldaRaCore.LogError("Debug  :dialogUIMgr != null && callBack != null");
		}
	}

	public void SetDialog(string dialogID)
	{
		// Destroys the models left from a previous dialog before the new one loads.
		Dictionary<string, DialogHero>.Enumerator enumerator = m_actors.GetEnumerator();
		while (enumerator.MoveNext())
		{
			m_factory.DestroyGameObject(enumerator.Current.Value.GetGameObject());
		}
		m_actors.Clear();
		m_dialogs.Clear();
		// The render camera is created once and reused across dialogs until Uninititate destroys
		// it.
		if (m_actorCamera == null)
		{
			m_actorCamera = PubMethod.GetInstanceGObyPath("SharePrefab/HalfBodyRenderCamera", null);
		}
		DialogMap localDataMap = TGLocalDataManager.GetLocalDataMap<DialogMap>();
		// An unknown ID returns here, after the old actors are cleared, so nothing is shown and no
		// finish callback fires.
		if (!localDataMap.m_dialogs.ContainsKey(dialogID))
		{
			return;
		}
		Dialog dialog = localDataMap.m_dialogs[dialogID];
		int _index = 0;
		for (int i = 0; i < dialog.m_actors.Count; i++)
		{
			string actorName = dialog.m_actors[i];
			string realModelRes = PubMethod.GetRealModelRes(actorName);
			// Collects each distinct animation this actor uses across its lines for the loader.
			// For example, lines using Talk, Talk and Wave give [Talk, Wave].
			List<string> list = new List<string>();
			if (dialog.m_dialogs != null)
			{
				for (int j = 0; j < dialog.m_dialogs.Count; j++)
				{
					if (dialog.m_dialogs[j].m_actor.Equals(actorName))
					{
						string realAnimationName = GetRealAnimationName(dialog.m_dialogs[j].m_animation, dialog.m_dialogs[j].m_actor);
						if (!list.Contains(realAnimationName))
						{
							list.Add(realAnimationName);
						}
					}
				}
			}
			else
			{
				EldaRaCore.LogError("Debug :  dialog.m_dialogs ==null   id :" + dialogID);
			}
			PlayerFashion playerFashion = null;
			int wingId = 0;
			int profId = 0;
			byte showFashion = 0;
			// Player actors swap in the local player's card model, fashion, wing, profession and
			// appearance flag.
			if (DialogMgr.m_mainRolePrefabs.Contains(actorName))
			{
				realModelRes = PubMethod.GetRealModelRes(EldaRaCore.GetIntance().getPlayerGameCard().card_data_.cardRes_);
				playerFashion = PubMethod.GetLocalPlayerFashionData();
				wingId = PubMethod.GetLocalPlayerWingId();
				profId = EldaRaCore.GetIntance().player_.player_pro_id_;
				showFashion = EldaRaCore.GetIntance().player_.show_appearace_;
			}
			// Loading reports back through this callback. _index is a single variable shared by
			// every actor's callback and counts completions, successful or not. So the queue is
			// filled and the first line shown only after the last actor has reported.
			CharacterAnimPlayer cp = new CharacterAnimPlayer(realModelRes, list, playerFashion, wingId, showFashion, profId, string.Empty, "TemplateController", delegate(object[] _obj)
			{
				_index++;
				// An empty result still counts toward completion but adds no actor. NextDialog
				// then logs an error for that actor's lines.
				if (_obj != null && _obj.Length > 0)
				{
					CharacterAnimPlayer characterAnimPlayer = _obj[0] as CharacterAnimPlayer;
					PlayerModelInfoData playerModelInfoData = _obj[1] as PlayerModelInfoData;
					List<string> animationList = _obj[2] as List<string>;
					characterAnimPlayer.SetAvatarPos(Vector3.zero, Vector3.zero, m_actorCamera);
					DialogHero dialogHero = new DialogHero(characterAnimPlayer, playerModelInfoData.PlayerRes, playerModelInfoData.PlayerFashionData, playerModelInfoData.WingId, playerModelInfoData.ProfId, (byte)(playerModelInfoData.ShowFashion ? 1 : 0), animationList);
					// Models start hidden; NextDialog reveals the current speaker.
					dialogHero.Appear(false);
					m_actors.Add(actorName, dialogHero);
				}
				if (_index == dialog.m_actors.Count)
				{
					if (dialog.m_dialogs != null)
					{
						for (int k = 0; k < dialog.m_dialogs.Count; k++)
						{
							m_dialogs.Enqueue(dialog.m_dialogs[k]);
						}
					}
					// A dialog with no lines skips the UI and goes straight to the finish
					// callback.
					DialogContent dialogContent = NextDialog();
					if (dialogContent != null)
					{
						m_dialogUIMgr.SetEnable(true);
						m_dialogUIMgr.SetDialogContent(dialogContent);
					}
					else
					{
						m_dialogCallBack.OnDialogFinish();
					}
				}
			});
		}
	}

	/// <summary>
	/// Advances every loaded actor by the given time.
	/// </summary>
	public void UpdateDialog(double time)
	{
		Dictionary<string, DialogHero>.Enumerator enumerator = m_actors.GetEnumerator();
		while (enumerator.MoveNext())
		{
			DialogHero value = enumerator.Current.Value;
			value.UpdateEntity(time);
		}
	}

	/// <summary>
	/// Returns null when no lines remain and leaves actor visibility unchanged in that case.
	/// Otherwise it hides every actor before showing the speaker, so only one model is visible at a
	/// time.
	/// </summary>
	public DialogContent NextDialog()
	{
		DialogContent dialogContent = null;
		if (m_dialogs.Count > 0)
		{
			dialogContent = m_dialogs.Dequeue();
			Dictionary<string, DialogHero>.Enumerator enumerator = m_actors.GetEnumerator();
			while (enumerator.MoveNext())
			{
				enumerator.Current.Value.Appear(false);
			}
			if (m_actors.ContainsKey(dialogContent.m_actor))
			{
				DialogHero dialogHero = m_actors[dialogContent.m_actor];
				dialogHero.Appear(true);
				dialogHero.SetContent(dialogContent);
			}
			else
			{
				EldaRaCore.LogError("Debug  :content.m_actor:  " + dialogContent.m_actor);
			}
		}
		return dialogContent;
	}

	/// <summary>
	/// Hides the panel, then releases actors and the camera.
	/// </summary>
	public void FinishDialog()
	{
		m_dialogUIMgr.SetEnable(false);
		Uninititate();
	}

	public void Uninititate()
	{
		m_dialogs.Clear();
		Dictionary<string, DialogHero>.Enumerator enumerator = m_actors.GetEnumerator();
		while (enumerator.MoveNext())
		{
			enumerator.Current.Value.Destory();
			m_factory.DestroyGameObject(enumerator.Current.Value.GetGameObject());
		}
		if (m_actorCamera != null)
		{
			UnityEngine.Object.Destroy(m_actorCamera);
			// Cleared so the next SetDialog creates a fresh camera.
			m_actorCamera = null;
		}
	}

	/// <summary>
	/// Advances to the next line. When none remain, it reports the finish only if a callback has
	/// been set.
	/// </summary>
	public void OnCurDialogFinished()
	{
		DialogContent dialogContent = NextDialog();
		if (dialogContent != null)
		{
			m_dialogUIMgr.SetDialogContent(dialogContent);
		}
		else if (m_dialogCallBack != null)
		{
			m_dialogCallBack.OnDialogFinish();
		}
	}
}
