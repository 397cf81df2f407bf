/*
 * Drives one row of the family list: it loads the row prefab asynchronously, binds the row's
 * labels once loading finishes, and reports clicks as the shown family's id. A FamilyData fills
 * the labels and decides the limit label's color from the player's level. SetSelectFamily picks a
 * background that marks the selected row and otherwise alternates by row index. The row object
 * exists only after the load callback has run, so SetData, SetActive and SetSelectFamily depend on
 * that callback having completed.
 */
using FamilyList;
using System;
using UnityEngine;

public class FamilyListInfoUI
{
	public FamilyListInfoUI(GameObject parent, Action<long> callBack)
	{
		// With a null parent or callback nothing is loaded, so the row object is never created.
		if (parent == null)
		{
			return;
		}
		if (callBack == null)
		{
			return;
		}
		this.m_callBack = callBack;
		EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("FamilySys/FamilyListSys/FamilyInfo", AssetType.AT_Ui, new AssetBundleManager.BundleLoadedCallback(this.OverLoadBundle), new object[]
		{
			parent
		});
	}

	private void OverLoadBundle(UnityEngine.Object bundle, params object[] _params)
	{
		if (_params.Length < 1)
		{
			return;
		}
		// The parent passed through the load parameters becomes the parent of the instantiated
		// row.
		GameObject arg = (GameObject)_params[0];
		this.m_ui = PubMethod.GetInstanceGobyPrefab((GameObject)bundle, arg);
		this.m_background = TGCommonFunc.GetComponentByName<UISprite>(this.m_ui, "Sprite_Background");
		this.m_idLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_ui, "Label_ID");
		this.m_nameLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_ui, "Label_Name");
		this.m_levelLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_ui, "Label_Level");
		this.m_memberLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_ui, "Label_Member");
		this.m_leaderNameLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_ui, "Label_LeaderName");
		this.m_limitLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_ui, "Label_LevLimit");
		this.m_applied = TGCommonFunc.GetGameObjectByName(this.m_ui, "Sprite_Applied");
		TGCommonFunc.AddBtnMsg(this.m_ui, new UIMsgDelegate(delegate(GameObject obj)
		{
			// Reads m_id at click time, so the callback gets the family last set by SetData, or 0
			// before any data has been set.
			this.m_callBack(this.m_id);
		}), UIButtonMsg.Trigger.OnClick, AudioType.btn);
	}

	public void SetData(FamilyData data, int index)
	{
		// A null data hides the row instead of clearing its labels.
		this.m_ui.SetActive(data != null);
		if (data == null)
		{
			return;
		}
		this.m_index = index;
		this.m_id = data.m_guide;
		this.m_idLabel.text = this.m_id.ToString();
		this.m_nameLabel.text = data.m_name;
		// The suffix 级 means level, so level 5 shows as 5级.
		this.m_levelLabel.text = data.m_level.ToString() + "级";
		this.m_memberLabel.text = string.Format("{0}/{1}", data.m_num.ToString(), data.m_totalNum.ToString());
		this.m_leaderNameLabel.text = data.m_leaderName;
		this.m_applied.SetActive(data.m_applie);
		int playerLevel = 0;
		if (GameClient.game_client_.player_ != null)
		{
			playerLevel = GameClient.game_client_.player_.player_level_;
		}
		// Only positive limits are shown as numbers, and the -1 stored for families without a
		// limit falls to the else branch. With no player the level stays 0, so any positive limit
		// shows red. For example, a limit of 30 against level 25 also shows red.
		if (data.m_limit > 0)
		{
			string text = data.m_limit.ToString();
			if (data.m_limit <= playerLevel)
			{
				this.m_limitColor = new Color(90f / 255f, 255f / 255f, 125f / 255f);
			}
			else
			{
				this.m_limitColor = new Color(255f / 255f, 58f / 255f, 104f / 255f);
			}
			this.m_limitLabel.text = text;
		}
		else
		{
			// 无限制 means no limit, and it always uses the green color.
			this.m_limitLabel.text = "无限制";
			this.m_limitColor = new Color(90f / 255f, 255f / 255f, 125f / 255f);
		}
		this.m_limitLabel.color = this.m_limitColor;
	}

	public void SetActive(bool active)
	{
		this.m_ui.SetActive(active);
	}

	public void SetSelectFamily(long selectID)
	{
		string spriteName = string.Empty;
		// Selection takes priority over striping. Otherwise index 3 gets bar_astrology_1 and index
		// 4 gets bar_astrology_2.
		if (this.m_id == selectID)
		{
			spriteName = "bar_astrology_0";
		}
		else if (this.m_index % 2 == 1)
		{
			spriteName = "bar_astrology_1";
		}
		else
		{
			spriteName = "bar_astrology_2";
		}
		this.m_background.spriteName = spriteName;
	}

	public void Destory()
	{
		// Only drops references. The instantiated row object itself is not destroyed here.
		this.m_ui = null;
		this.m_applied = null;
		this.m_background = null;
		this.m_idLabel = null;
		this.m_nameLabel = null;
		this.m_levelLabel = null;
		this.m_memberLabel = null;
		this.m_leaderNameLabel = null;
		this.m_limitLabel = null;
		this.m_callBack = null;
	}

	private GameObject m_ui;

	private GameObject m_applied;

	private UISprite m_background;

	private UILabel m_idLabel;

	private UILabel m_nameLabel;

	private UILabel m_levelLabel;

	private UILabel m_memberLabel;

	private UILabel m_leaderNameLabel;

	private UILabel m_limitLabel;

	private Action<long> m_callBack;

	private long m_id;

	private int m_index;

	private Color m_limitColor;
}
