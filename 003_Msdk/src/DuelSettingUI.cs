/*
 * Controls a duel-setting panel. Two close controls hide it, and a toggle sends a GM command
 * string that resets the player's PvP application setting. RefreshDuelSetting reads
 * apply_pvp_setting_ and moves the marker sprite and sets the on/off label to match. The
 * constructor calls it once, and the toggle click does not call it, so the display changes only
 * when RefreshDuelSetting is called again.
 */
using UnityEngine;
using static GameClient;

public class DuelSettingUI
{
	public GameObject spt_close;
	public GameObject btn_close;
    public GameObject tg_duel;
    public GameObject TG_mark;
    public UILabel lb_ONOFF;
	GameObject DuelGameObject;

	public DuelSettingUI(GameObject go)
	{
		DuelGameObject = go;

		spt_close = TGCommonFunc.GetGameObjectByName(DuelGameObject, "spt_closeDuel");
		TGCommonFunc.AddBtnMsg(spt_close, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button);
		btn_close = TGCommonFunc.GetGameObjectByName(DuelGameObject, "btn_closeDuel");
		TGCommonFunc.AddBtnMsg(btn_close, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button);
        tg_duel = TGCommonFunc.GetGameObjectByName(DuelGameObject, "tg_duel");
        TGCommonFunc.AddBtnMsg(tg_duel, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button);
        TG_mark = TGCommonFunc.GetGameObjectByName(DuelGameObject, "Sprite_EffectMark");
        lb_ONOFF = TGCommonFunc.GetComponentByName<UILabel> (DuelGameObject, "Label_EffectMark");
        RefreshDuelSetting();
	}
	void buttonClick(GameObject btn)
	{
		if (btn == spt_close)
		{
			NGUITools.SetActive(DuelGameObject, false);
		}
		else if (btn == btn_close)
		{
            NGUITools.SetActive(DuelGameObject, false);
		}
        else if (btn == tg_duel)
        {
            EldaRaCore.HandleGMCmd("resetApplyPvpSetting");
        }
	}

    public void RefreshDuelSetting()
    {
        // Only the value 1 counts as on. Any other value shows the off text, with the marker at x
        // 200.2 instead of 262.3.
        bool isOpen = GameClient.game_client_.player_.apply_pvp_setting_ == 1;
        lb_ONOFF.text = isOpen ? "开" : "关";
        TG_mark.transform.localPosition = isOpen ?
            new Vector3(262.3f, 0f, 0f) :
            new Vector3(200.2f, 0f, 0f);
    }
}
