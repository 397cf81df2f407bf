/*
 * Drives one row of the challenge record list. The constructor finds its widgets through the
 * child-name constants and hides the replay button. It wires the revenge, replay and background
 * buttons to the callback, and each click reports the row's record id. SetRecordInfo copies an
 * ArenaRecordData into the widgets, or hides the row when given null.
 */
using UnityEngine;

public class ChallegeRecordInfoUI
{
	public const string m_resultStr = "Sprite_Result";

	public const string m_arrowStr = "Sprite_Arrow";

	public const string m_changeNumStr = "Label_ChangeNum";

	public const string m_currentNumValueStr = "Label_CurrentNumValue";

	public const string m_playerLevelStr = "Label_Level";

	public const string m_iconStr = "Sprite_Role";

	public const string m_playerNameStr = "Label_PlayerName";

	public const string m_challegeTimeStr = "Label_ChallegeTime";

	public const string m_vipInfoStr = "VIPInfo";

	public const string m_replayBtnStr = "Button_Replay";

	public const string m_resultLabelStr = "Label_Result";

	public const string m_revengeBtnStr = "Button_Revenge";

	public const string m_revengeSpriteStr = "Sprite_Revenge";

	public const string m_revengeLabelStr = "Label_Revenge";

	public const string m_backgroundStr = "Sprite_Background";

	private GameObject m_recordInfoGo;

	private UISprite m_result;

	private UISprite m_arrow;

	private UILabel m_curNumValue;

	private UILabel m_playerLevel;

	private UITexture m_icon;

	private UILabel m_playerName;

	private UILabel m_challegeTime;

	private UILabel m_labelResult;

	private UILabel m_revengeLabel;

	private UISprite m_revengeSprite;

	/// <summary>
	/// The record id sent with every button callback; it is updated only by SetRecordInfo with
	/// non-null data.
	/// </summary>
	private long m_id;

	private bool m_revenged;

	private bool m_revengFlag;

	private IArenaRankEventCall m_callBack;

	public ChallegeRecordInfoUI(GameObject gameObject, IArenaRankEventCall callBack)
	{
		this.m_recordInfoGo = gameObject;
		this.m_callBack = callBack;
		this.m_result = TGCommonFunc.GetComponentByName<UISprite>(this.m_recordInfoGo, "Sprite_Result");
		this.m_curNumValue = TGCommonFunc.GetComponentByName<UILabel>(this.m_recordInfoGo, "Label_CurrentNumValue");
		this.m_playerLevel = TGCommonFunc.GetComponentByName<UILabel>(this.m_recordInfoGo, "Label_Level");
		this.m_icon = TGCommonFunc.GetComponentByName<UITexture>(this.m_recordInfoGo, "Sprite_Role");
		this.m_playerName = TGCommonFunc.GetComponentByName<UILabel>(this.m_recordInfoGo, "Label_PlayerName");
		this.m_challegeTime = TGCommonFunc.GetComponentByName<UILabel>(this.m_recordInfoGo, "Label_ChallegeTime");
		this.m_labelResult = TGCommonFunc.GetComponentByName<UILabel>(this.m_recordInfoGo, "Label_Result");
		GameObject revengeGo = TGCommonFunc.GetGameObjectByName(this.m_recordInfoGo, "Button_Revenge");
		this.m_revengeLabel = TGCommonFunc.GetComponentByName<UILabel>(revengeGo, "Label_Revenge");
		this.m_revengeSprite = TGCommonFunc.GetComponentByName<UISprite>(revengeGo, "Sprite_Revenge");
		TGCommonFunc.AddBtnMsg(revengeGo, new UIMsgDelegate(this.OnRevengeBtn), UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		GameObject replayBtn = TGCommonFunc.GetGameObjectByName(this.m_recordInfoGo, "Button_Replay");
		TGCommonFunc.AddBtnMsg(replayBtn, new UIMsgDelegate(this.OnReplayBtn), UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		GameObject backgroundBtn = TGCommonFunc.GetGameObjectByName(this.m_recordInfoGo, "Sprite_Background");
		TGCommonFunc.AddBtnMsg(backgroundBtn, new UIMsgDelegate(this.OnRecordInfoBtn), UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		replayBtn.SetActive(false);
	}

	public void SetRecordInfo(ArenaRecordData data)
	{
		// A null record hides the row and keeps the previous values, which are unseen while
		// hidden.
		this.m_recordInfoGo.SetActive(data != null);
		if (data == null)
		{
			return;
		}
		this.m_id = data.m_id;
		this.m_result.spriteName = data.m_result;
		// Resizes the sprite to the native size of the newly set sprite name, since result sprites
		// may differ in size.
		this.m_result.MakePixelPerfect();
		this.m_curNumValue.text = data.m_curNumValue;
		this.m_playerLevel.text = data.m_playerLevel;
		// The texture is cleared so the icon draws only from the player icon material set next.
		this.m_icon.mainTexture = null;
		this.m_icon.material = PubMethod.GetPlayerIconMaterialByName(data.m_icon);
		this.m_playerName.text = data.m_playerName;
		this.m_challegeTime.text = data.m_challegeTime;
		this.m_labelResult.text = data.m_resultLabel;
		(this.m_revengeLabel.transform.parent as Component).gameObject.SetActive(data.m_showReveng);
		this.m_revengeLabel.text = data.m_revengeLabel;
		this.m_revengeSprite.spriteName = data.m_revengeSprite;
		this.m_revenged = data.m_revenged;
		this.m_revengFlag = data.m_revengeFlag;
	}

	private void OnReplayBtn(GameObject go)
	{
		this.m_callBack.OnReplayBtn(this.m_id);
	}

	private void OnRevengeBtn(GameObject go)
	{
		// The click is forwarded only when m_revenged is true and m_revengFlag is false; in every
		// other case it does nothing.
		if (this.m_revenged && !this.m_revengFlag)
		{
			this.m_callBack.OnRevengeBtn(this.m_id);
		}
	}

	private void OnRecordInfoBtn(GameObject go)
	{
		this.m_callBack.OnRecordInfoBtn(this.m_id);
	}
}
