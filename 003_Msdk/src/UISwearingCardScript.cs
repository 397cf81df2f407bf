/*
 * Wraps one card GameObject in the duel view. The constructor looks up its background, title
 * label, button, light and dodge sprites once, and setData then fills them from a SwearingCardData
 * for either the player's hand or the opponent's. The dodge marker follows SwearingPkSys's current
 * CardType, so Falsh has to be called again whenever that theme changes.
 */
using System;
using static TGEnum;
using UnityEngine;

public class UISwearingCardScript
{
	public GameObject gameObject;

	private UISprite sprite_Bg;

	private UILabel Label_Title;

	private UIButton button;

	private UISprite Sprite_Light;

	private UISprite Sprite_Dodge;

	public SwearingCardData data;

	private bool isPlayerCard;

	private bool isSkill;

	public int sortIndex;

	public UISwearingCardScript(GameObject obj)
	{
		this.init(obj);
	}

	private void init(GameObject obj)
	{
		this.gameObject = obj;

		this.sprite_Bg = this.gameObject.GetComponent<UISprite>();
		this.Label_Title = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Title");
		this.button = this.gameObject.GetComponent<UIButton>();
		this.Sprite_Light = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Light");
		this.Sprite_Dodge = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Dodge");

	}

	/// <summary>
	/// The dodge marker shows when the card's realType matches the round theme held in
	/// SwearingPkSys, and null data hides it. With null data the flag and data are still stored,
	/// but the label, button and sprites keep whatever the previous card set.
	/// </summary>
	public void setData(SwearingCardData _data, bool player)
	{
		if (_data != null)
		{
			if (SwearingPkSys.GetInstance().CardType == _data.realType)
			{
				Sprite_Dodge.gameObject.SetActive(true);
			}
			else
			{
				Sprite_Dodge.gameObject.SetActive(false);
			}
		}
		else
		{
			Sprite_Dodge.gameObject.SetActive(false);
		}
		

		this.isPlayerCard = player;
		this.data = _data;
		if (this.data == null)
		{
			return;
		}
		// Opponent skill cards get a fixed title in place of their name, so their identity stays
		// hidden.
		if (this.data.type == SwearingCardType.SkillCard && !isPlayerCard)
		{
			Label_Title.text = "计谋";
		}
		else
		{
			Label_Title.text = showName();
		}
		// Only player cards are clickable, and opponent cards stay disabled.
		this.button.isEnabled = this.isPlayerCard;
		this.showLight(false);
		isSkill = data.type == SwearingCardType.SkillCard;

		button.normalSprite = isSkill ? "fight_wen_button_1" : "fight_wen_button_4";
		// The sprite follows realType, and any value other than Story, Reason or Season falls back
		// to the same sprite as a non-skill card.
		if (data.realType == RealSwearingCardType.Story)
		{
			button.normalSprite = "fight_wen_button_1";
		}
		else if (data.realType == RealSwearingCardType.Reason)
		{
			button.normalSprite = "fight_wen_button_2";
		}
		else if (data.realType == RealSwearingCardType.Season)
		{
			button.normalSprite = "fight_wen_button_3";
		}
		else
		{
			button.normalSprite = "fight_wen_button_4";
		}

		// A disabled button normally swaps to its disabled sprite, and copying the normal sprite
		// keeps opponent cards coloured by type.
		if (!isPlayerCard)
		{
			button.disabledSprite = button.normalSprite;
		}
	}

	/// <summary>
	/// Re-runs the dodge check from setData against the current theme, for use after CardType
	/// changes.
	/// </summary>
	public void Falsh()
	{
		if (data != null)
		{
			if (SwearingPkSys.GetInstance().CardType == data.realType)
			{
				Sprite_Dodge.gameObject.SetActive(true);
			}
			else
			{
				Sprite_Dodge.gameObject.SetActive(false);
			}
		}
		else
		{
			Sprite_Dodge.gameObject.SetActive(false);
		}
	}

	public void waitForDiscard(bool wait)
	{
		// Opponent cards are not touched here, so they keep the disabled state set by setData.
		if (this.isPlayerCard)
		{
			this.button.isEnabled = !wait;
		}
	}

	public void showDodge(Boolean show)
	{
		this.Sprite_Dodge.gameObject.SetActive(show);
	}

	public void showLight(Boolean show)
	{
		this.Sprite_Light.gameObject.SetActive(show);
	}
	public void showOrHide(Boolean isShow)
	{
		this.gameObject.SetActive(isShow);
	}

	public String showName()
	{
		if (this.data == null)
		{
			return String.Empty;
		}
		// Player cards append valueDescription to the name, so name "A" with description "+3"
		// gives "A+3".
		return this.data.name + ((this.isPlayerCard) ? this.data.valueDescription : String.Empty);
	}

	public void Destory()
	{
		this.data = null;
		this.Sprite_Dodge = null;
		this.Sprite_Light = null;
		this.button = null;
		this.Label_Title = null;
		this.sprite_Bg = null;
		// Destroys the GameObject after all references are cleared, and the wrapper is unusable
		// afterwards.
		if (null != this.gameObject) 
		{
			UnityEngine.Object.Destroy(this.gameObject);
            this.gameObject = null;
		}
	}
}
