/*
 * Drives the duel panel: the constructor instantiates the panel prefab under the UI camera, finds
 * its controls and builds a left player-side and a right AI-side UISwearingPKPlayerScript.
 * setBaseData sets hit points and anger limits, and startNewRound picks a theme and starts both
 * sides. tellSomeoneDiscard and waitForChargeResult gate input, setResult applies an outcome to
 * both sides, and allDiscard and isEnd report round and match state. The chosen theme is written
 * to SwearingPkSys.CardType, which the card scripts read to show their dodge marker. The refresh
 * and back buttons send commands through EldaRaCore.HandleGMCmd.
 */
using System;
using System.Collections.Generic;
using static TGEnum;
using UnityEngine;

public class UISwearingPKPanelScript
{
    

	public UnityEngine.GameObject gameObject;

	private UIButton Button_Back;

	public UIButton Button_Refresh;

	public UISprite Sprite_Theme;

	public UISwearingPKPlayerScript rightPlayer;

	public UISwearingPKPlayerScript leftPlayer;

	/// <summary>
	/// Theme of the current round, kept unchanged when themeStatus is TS_Save.
	/// </summary>
	public RealSwearingCardType currntTheme;

	/// <summary>
	/// Pool from which the TS_Flash status draws a random theme.
	/// </summary>
	private List<RealSwearingCardType> themes;

	private UnityEngine.GameObject FXU_Theme;

    private UILabel Label_Price;
    

	public UISwearingPKPanelScript()
	{
		this.init();
	}

	private void init()
	{
		GameObject parentGO = EldaRaCore.GetIntance().GetUICameraGO();

        this.gameObject = this.gameObject = PubMethod.GetInstanceGObyPath("SwearingPKSys/SwearingPKPanel", parentGO);

		this.Button_Back = TGCommonFunc.GetComponentByName<UIButton>(this.gameObject, "Button_Back");
		this.Button_Refresh = TGCommonFunc.GetComponentByName<UIButton>(this.gameObject, "Button_Refresh");
		this.Sprite_Theme = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Theme");
        this.FXU_Theme = TGCommonFunc.GetGameObjectByName(this.gameObject, "FXU_Theme");
        this.Label_Price = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Price");

        TGCommonFunc.AddBtnMsg(Button_Back.gameObject, buttonClick);
		TGCommonFunc.AddBtnMsg(this.Button_Refresh.gameObject, buttonClick);

		this.rightPlayer = new UISwearingPKPlayerScript(TGCommonFunc.GetGameObjectByName(this.gameObject, "Con_PlayerInfo_Right"), false);
		this.leftPlayer = new UISwearingPKPlayerScript(TGCommonFunc.GetGameObjectByName(this.gameObject, "Con_PlayerInfo_Left"), true);

		this.themes = new List<RealSwearingCardType>
		{
			RealSwearingCardType.Reason,
			RealSwearingCardType.Season,
			RealSwearingCardType.Story
		};

        // The theme effect stays hidden until randomOneTheme first runs.
        this.FXU_Theme.SetActive(false);

        // The price label is filled right away from the current cost.
        this.refreshCost(SwearingPkSys.GetInstance().cost);
        

	}

	/// <summary>
	/// Per-frame tick forwarded to both players, skipped while the panel is missing or inactive.
	/// </summary>
	public void update()
	{
		if (this.gameObject == null || !this.gameObject.activeSelf)
		{
			return;
		}
		if (leftPlayer != null)
		{
			leftPlayer.update();
		}
		if (rightPlayer != null)
		{
			rightPlayer.update();
		}

	}

	private void buttonClick(GameObject btn)
	{
		if (btn == Button_Refresh.gameObject)
		{
            // When money is below cost, the resource-lack window opens and nothing is dealt; with
            // cost 10 and money 7 the method returns here.
            long money = EldaRaCore.GetIntance().player_.money_;
            if (money < SwearingPkSys.GetInstance().cost)
            {
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                return;
            }

            // A positive cost first asks for confirmation and shows cost and current money, while
            // a free refresh deals at once. On either path the deal command is sent and the left
            // player's animation is played backwards from its last frame (speed -1, time at clip
            // length) through CrossFade.
            if (SwearingPkSys.GetInstance().cost > 0)
            {
                PublicDialogSys.GetInstance().ShowTextDialog(string.Format("消耗|{0}/{1}|刷新手牌", SwearingPkSys.GetInstance().cost, money), delegate(DialogEventType type, object o)
                {
                    if (type == DialogEventType.RightBtn)
                    {
                        EldaRaCore.HandleGMCmd("lectureDealCards");
                        this.leftPlayer.gameObject.animation["FXU_Con_PlayerInfo_Left"].speed = -1;
                        this.leftPlayer.gameObject.animation["FXU_Con_PlayerInfo_Left"].time = this.leftPlayer.gameObject.animation["FXU_Con_PlayerInfo_Left"].clip.length;
                        this.leftPlayer.gameObject.animation["FXU_Con_PlayerInfo_Left"].speed = -1;
                        this.leftPlayer.gameObject.animation.CrossFade("FXU_Con_PlayerInfo_Left");
                    }
                    else
                    {
                        PublicDialogSys.GetInstance().HideTextDialog();
                    }

                }, TextDialogType.MoneyShow, 100, false, false, false, false, "确定");
               
            }
            else
            {
                EldaRaCore.HandleGMCmd("lectureDealCards");
                this.leftPlayer.gameObject.animation["FXU_Con_PlayerInfo_Left"].speed = -1;
                this.leftPlayer.gameObject.animation["FXU_Con_PlayerInfo_Left"].time = this.leftPlayer.gameObject.animation["FXU_Con_PlayerInfo_Left"].clip.length;
                this.leftPlayer.gameObject.animation["FXU_Con_PlayerInfo_Left"].speed = -1;
                this.leftPlayer.gameObject.animation.CrossFade("FXU_Con_PlayerInfo_Left");
            }
			
		}
		else if (btn == Button_Back.gameObject)
		{
			// Leaving counts as a loss: confirming sets isExit in SwearingPkSys before the settle
			// command is sent, and other dialog buttons do nothing here.
			PublicDialogSys.GetInstance().ShowTextDialog("如果退出游戏，本次游戏判定为输，是否退出？", delegate(DialogEventType type, object para)
			{
				if (type == DialogEventType.RightBtn)
				{
					SwearingPkSys.GetInstance().isExit = true;
					EldaRaCore.HandleGMCmd("settleFightResult " + 2 + " " + 0);
				}
			}, TextDialogType.TwoBtn, 100, false, false, false, false, "确定");
		}
	}

	public void setBaseData(int playerHp)
	{
		// The AI side takes its hit points from config and the player side from the argument, and
		// both share the anger maximum and the tie anger increment.
		SwearingConfigData config = TGLocalDataManager.getInstance().GetDataMap<SwearingConfigDataMap>().data;
		this.rightPlayer.setBaseData(config.aiHp, config.angryMax, config.tieAngryAdd);
		this.leftPlayer.setBaseData(playerHp, config.angryMax, config.tieAngryAdd);
	}

	public void startNewRound()
	{
		// The theme is picked and stored in SwearingPkSys.CardType before either player starts.
		// Left receives right's current anger data first, and right then receives left's as it
		// stands after left's call.
		this.randomOneTheme();
		SwearingPkSys.GetInstance().CardType = this.currntTheme;

		this.leftPlayer.startNewRound(this.rightPlayer.currentAngryData);
		this.rightPlayer.startNewRound(this.leftPlayer.currentAngryData);
	}

	/// <summary>
	/// TS_Save keeps currntTheme unchanged and TS_Flash draws uniformly from themes, because the
	/// int Range excludes Count and gives index 0 to 2. TS_Extend copies SwearingPkSys.themeType,
	/// and any other status also leaves the theme unchanged.
	/// </summary>
	public void randomOneTheme()
	{
        if (SwearingPkSys.GetInstance().themeStatus == ThemeStatus.TS_Save)
        {
            
        }
        else if (SwearingPkSys.GetInstance().themeStatus == ThemeStatus.TS_Flash)
		this.currntTheme = this.themes[UnityEngine.Random.Range(0, this.themes.Count)];
        else if (SwearingPkSys.GetInstance().themeStatus == ThemeStatus.TS_Extend)
        {
            this.currntTheme = SwearingPkSys.GetInstance().themeType;
        }
            

		// A theme outside these three leaves the previous sprite name in place.
		if (this.currntTheme == RealSwearingCardType.Reason)
		{
			Sprite_Theme.spriteName = "fight_wen_6";
		}
		else if (this.currntTheme == RealSwearingCardType.Season)
		{
			Sprite_Theme.spriteName = "fight_wen_7";
		}
		else if (this.currntTheme == RealSwearingCardType.Story)
		{
			Sprite_Theme.spriteName = "fight_wen_8";
		}

		Sprite_Theme.gameObject.SetActive(true);

        // Switching the effect off and then on restarts it even when it was already active.
        this.FXU_Theme.SetActive(false);
        this.FXU_Theme.SetActive(true);
	}

	public void tellSomeoneDiscard(Boolean playerDiscard)
	{
		// A true argument releases the left side (wait false) and makes the right side wait, and
		// false does the reverse.
		this.leftPlayer.waitForDiscard(!playerDiscard);
		this.rightPlayer.waitForDiscard(playerDiscard);
	}

	/// <summary>
	/// Both sides wait while the round's result is pending.
	/// </summary>
	public void waitForChargeResult()
	{
		this.leftPlayer.waitForDiscard(true);
		this.rightPlayer.waitForDiscard(true);
	}

	public Boolean allDiscard()
	{
		return this.leftPlayer.hadDiscard && this.rightPlayer.hadDiscard;
	}

	public Boolean isEnd()
	{
		return this.leftPlayer.dead() || this.rightPlayer.dead();
	}

	public SwearingAngryData hadPlayerAngry(out Boolean _isPlayer)
	{
		// Left is checked first, so when both sides hold anger data the player's is returned with
		// _isPlayer true; with neither, the method returns null and false.
		if (this.leftPlayer.currentAngryData != null)
		{
			_isPlayer = true;
			return this.leftPlayer.currentAngryData;
		}
		if (this.rightPlayer.currentAngryData != null)
		{
			_isPlayer = false;
			return this.rightPlayer.currentAngryData;
		}
		_isPlayer = false;
		return null;
	}

	public void setResult(SwearingPKResult result)
	{
		// Each side receives the other side's card, anger data and hand. The AI side gets the
		// mirrored outcome: Win becomes Lose, Tie stays Tie, and any other value becomes Win.
		this.leftPlayer.setResult(result, this.rightPlayer.currentCard, this.rightPlayer.currentAngryData, this.rightPlayer.cards);
		SwearingPKResult result2 = 
			(result != SwearingPKResult.Tie) ? ((result != SwearingPKResult.Win) ? SwearingPKResult.Win : SwearingPKResult.Lose) : SwearingPKResult.Tie;
		this.rightPlayer.setResult(result2, this.leftPlayer.currentCard, this.leftPlayer.currentAngryData, this.leftPlayer.cards);
		
		// Both refreshes run only after both results have been set.
		this.leftPlayer.refreshUI();
		this.rightPlayer.refreshUI();
	}

	public void destroy()
	{
		this.Button_Back = null;
		this.Button_Refresh = null;
		this.Sprite_Theme = null;
        this.FXU_Theme = null;
        this.Label_Price = null;

		// Player scripts are destroyed before the panel GameObject itself.
		if (this.leftPlayer != null)
		{
			this.leftPlayer.destroy();
		}
		this.leftPlayer = null;
		if (this.rightPlayer != null)
		{
			this.rightPlayer.destroy();
		}
		this.rightPlayer = null;
	    if (this.gameObject != null)
	    {
	        UnityEngine.Object.Destroy(this.gameObject);
	    }
	    this.gameObject = null;
	}

    public void refreshCost(int cost)
    {
        // A cost of zero or below shows a free label instead of a number.
        if (cost > 0)
        {
            Label_Price.text = cost.ToString();
        }
        else
        {
            Label_Price.text = "免费";
        }

    }
}
