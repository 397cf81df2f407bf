/*
 * Heads-up display for the mining scene. It shows the scene name, the resource counters with
 * reward icons, the refresh button with its cooldown, and the mining team. SetSceneName resets the
 * view by hiding the resources and the refresh button. SetMineProgressInfo then reveals the
 * resources, rebuilds both reward icons and redraws the team, and refreshRefreshTime shows the
 * refresh button again. Buttons forward to the IMineSystem callback, and refresh also plays a
 * cloud effect for two seconds.
 */
using UnityEngine;
using System.Collections;
using static GameClient;
using System.Collections.Generic;

/** 
*@Description: 挖矿场景UI
*/

public class MineSceneUI
{
    private GameObject gameObject;

    private UILabel Label_SceneName;

    private UISprite Sprite_NameBg;

    //---资源
    private GameObject Con_Resource;
    private UILabel Label_TotalResourceValue;
    private UILabel Label_SpeedResourceValue;
    private UILabel Label_LastTimeValue;

    //---阵容信息
    private GameObject Con_Team;
    private UIButton Button_ChangeFormation;
    private UIButton Button_Plunder;
    private UIButton Button_Refresh;

    private GameObject FXU_CloudOpen;

    private GameObject m_totalRewardGo;
    private GameObject m_speedRewardGo;

    private IMineSystem m_callBack;

	public MineSceneUI(GameObject parent, IMineSystem callBack)
    {
        m_callBack = callBack;

		gameObject = TGCommonFunc.GetGameObjectByName (parent,"MineSceneUI");
		Label_SceneName = TGCommonFunc.GetComponentByName<UILabel> (gameObject, "Label_SceneName");
        Sprite_NameBg = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_NameBg");

        //---资源
        Con_Resource = TGCommonFunc.GetGameObjectByName(gameObject,"MineResourceInfo");
        // These labels are looked up from the root rather than from Con_Resource, so their names
        // must be unique under the whole panel.
        Label_TotalResourceValue = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TotalResourceValue");
        Label_SpeedResourceValue = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_SpeedResourceValue");
        Label_LastTimeValue = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_LastTimeValue");

        //---阵容信息
        Con_Team = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Team");
        Button_ChangeFormation = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_ChangeFormation");
        Button_Plunder = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Plunder");
        Button_Refresh = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Refresh");

        FXU_CloudOpen = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_CloudOpen");

        // The cloud effect starts hidden and is shown only by a refresh press.
        FXU_CloudOpen.SetActive(false);

        TGCommonFunc.AddBtnMsg(Button_ChangeFormation.gameObject,OnChangeFormationBtn);
        TGCommonFunc.AddBtnMsg(Button_Plunder.gameObject, OnRequestEnterMineBtn);
        TGCommonFunc.AddBtnMsg(Button_Refresh.gameObject, OnRequestRefresh);
	}

    void OnChangeFormationBtn(GameObject go)
    {
        m_callBack.ChangeFormationBtn();
    }

    void OnRequestEnterMineBtn(GameObject go)
    {
        // The plunder button here always targets the hot area.
        m_callBack.OnRequestEnterMineBtn(EMineAreaType.MAT_HotArea);
    }
 
    void OnRequestRefresh(GameObject go)
    {
        m_callBack.OnRequestFreshPlayers();
        // The effect appears right after the request is sent, and the coroutine hides it two
        // seconds later. If the button is pressed again within that time, a second coroutine
        // starts, and whichever coroutine finishes first hides the effect.
        FXU_CloudOpen.SetActive(true);
        EldaRaCore.GetIntance().StartCoroutine(hideRefreshEfx());
    }

    IEnumerator hideRefreshEfx()
    { 
        yield return new WaitForSeconds(2f);  
        FXU_CloudOpen.SetActive(false);
    }

    public void SetSceneName(string sceneName,string nameBg)
    {
		gameObject.SetActive (true);
        Con_Resource.SetActive(false);

        Button_Refresh.gameObject.SetActive(false);
		Label_SceneName.text = sceneName;

        Sprite_NameBg.spriteName = nameBg;
    }

    public void refreshRefreshTime(int lastTime)
    {
        Button_Refresh.gameObject.SetActive(true);
        // For example, a lastTime of 5 gives "冷却(5)", the sprite button2_0 and a disabled
        // collider. A value of 0 or less gives "刷新", button2 and an enabled collider.
        Button_Refresh.GetComponentInChildren<UILabel>().text = lastTime > 0 ? "冷却(" + lastTime.ToString() + ")" : "刷新";
        Button_Refresh.gameObject.GetComponent<UISprite>().spriteName = lastTime > 0 ? "button2_0" : "button2";
        Button_Refresh.gameObject.GetComponent<BoxCollider2D>().enabled=lastTime <= 0;
    }

    public void refreshSource(string speedResource, string totalResource)
    {
        Label_TotalResourceValue.text = totalResource;
        Label_SpeedResourceValue.text = speedResource;
    }

    public void refreshTime(string lastTime)
    {
        Label_LastTimeValue.text = lastTime;
    }

    /// <summary>
    /// 设置矿的生产信息
    /// </summary>
    public void SetMineProgressInfo(MineralInfo info, List<SCardDisplayInfo> cardList)
    {
		//---资源
		Con_Resource.SetActive (true);

        PlayerReward rewardInfo = GameClient.getMiningReward((int)info.type);

        // Icons from a previous call are destroyed so that repeated calls do not stack copies.
        if (m_totalRewardGo != null) GameObject.Destroy(m_totalRewardGo);
        if (m_speedRewardGo != null) GameObject.Destroy(m_speedRewardGo);
        GameObject totalRewardGo = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Label_TotalResourceValue.transform.parent.gameObject);
        m_totalRewardGo = totalRewardGo;

        // The icon sits 100 units right of its parent's origin at half scale.
        totalRewardGo.transform.localPosition = new Vector3(100, 0, 0);
        totalRewardGo.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        ItemNormalUI totalItemUI = new ItemNormalUI(totalRewardGo);
        ItemNormalData infoTotal = PubMethod.GetItemNormalData(rewardInfo, false, "Plan1");
        totalItemUI.Show(infoTotal, string.Empty);
        totalItemUI.nameAndCountShow = false;
      

        // The speed icon is cloned from the already-filled total icon, so it shows the same reward
        // without a second ItemNormalUI.
        GameObject speedRewardGo = GameObject.Instantiate(totalRewardGo) as GameObject;
        m_speedRewardGo = speedRewardGo;
        // Assigning transform.parent keeps the world position, so the local position and scale are
        // set again afterwards.
        speedRewardGo.transform.parent = Label_SpeedResourceValue.transform.parent;
        speedRewardGo.transform.localPosition = new Vector3(100, 0, 0);
        speedRewardGo.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

		showBattleCards (cardList);
    }

	void showBattleCards(List<SCardDisplayInfo> cardList)
    {
        // These children are destroyed only at the end of the frame, while the new cards below are
        // added in the same call.
        for (int i = 0; i < Con_Team.transform.childCount; ++i)
        {
			GameObject.Destroy(Con_Team.transform.GetChild(i).gameObject);
        }

        Dictionary<int, GameCard> sidCards = game_client_.card_bag_.GetActivedCards();

		List<GameCard> battleCars = new List<GameCard> ();

        // Only active cards at or above the global GV_MineCardMinLevel value are candidates for
        // the team.
        int tMineCardMinLevel = (int)GameClient.game_client_.getGlobalVar("GV_MineCardMinLevel");
		foreach(int key in sidCards.Keys)
		{
            if (sidCards[key].game_card_.card_level_ >= tMineCardMinLevel)
			{
				battleCars.Add(sidCards[key]);
			}
		}

		// Sorting decides the left-to-right order of the cards shown.
		battleCars = CardsBagSys.SortCard(battleCars, true);

        // deadcheck counts the cards placed so far and gives each one its slot. For example, three
        // cards land at x 0, 115 and 230.
        int deadcheck=0;
        for (int i = 0; i < battleCars.Count; ++i)
        {
            HeroCardData heroData = new HeroCardData();
			bool isdead=false;
			heroData.m_data = PubMethod.GetNormalCardHeadData(battleCars[i].card_data_, (int)battleCars[i].game_card_.card_star_level_, battleCars[i].game_card_.card_official_rank_, (int)battleCars[i].game_card_.card_level_,isdead);
            heroData.m_cardSlot = GetCardSlot(battleCars[i].card_data_.card_sid_);
            // Formation 105 is initialised again for every card before its sid_cards_ is read.
            GameClient.game_client_.card_formation_.initCardFormation(105);
            Dictionary<int,CardSlot> formationlist=GameClient.game_client_.card_formation_.sid_cards_;
			// isdead is always false here, so m_onBattle simply records whether the card's sid is
			// in the formation.
			heroData.m_onBattle =isdead ? false : formationlist.ContainsKey(battleCars[i].card_data_.card_sid_);
			heroData.m_isDead =isdead;
            heroData.m_healthPercent = 0f;

            if (heroData.m_onBattle)
            {
                // The flag only decides which cards are shown and is cleared before display.
                heroData.m_onBattle = false;
                HeroCardInfo card = new HeroCardInfo(Con_Team, i, null, null);
                card.SetCardInfo(heroData);
                card.gameObject.transform.localPosition = new Vector3(deadcheck * 115f, 0f, 0f);
                deadcheck++;
            }
        }
        // When no qualifying active card is in the formation, the cards come from the
        // server-provided cardList instead, each placed at i * 115.
        if (deadcheck<=0)
        {
            for (int i = 0; i < cardList.Count; ++i)
            {
                HeroCardData heroData = new HeroCardData();
                bool isdead=false;
                var cardData=GameClient.game_client_.getCardData((int)cardList[i].card_sid_);
                heroData.m_data = PubMethod.GetNormalCardHeadData(cardData, (int)cardList[i].star_, cardList[i].rank_, (int)cardList[i].level_,isdead);
                heroData.m_cardSlot = GetCardSlot(cardList[i].card_sid_);
                Dictionary<int,CardSlot> formationlist=GameClient.game_client_.card_formation_.sid_cards_;
                heroData.m_onBattle = isdead ? false : formationlist.ContainsKey(cardList[i].card_sid_);
                heroData.m_isDead =isdead;
                heroData.m_healthPercent = 0f;
                // As in the first loop, the on-battle flag is cleared before the card is
                // displayed.
                heroData.m_onBattle = false;

                HeroCardInfo card = new HeroCardInfo(Con_Team, i, null, null);
                card.SetCardInfo(heroData);
                card.gameObject.transform.localPosition = new Vector3(i * 115f, 0f, 0f);
            }
        }
    }

    /// <summary>
    /// Returns the formation slot for cardID from sid_cards_, or null when the card is not there.
    /// Both lookups read the same dictionary.
    /// </summary>
    CardSlot GetCardSlot(int cardID)
    {
        CardSlot cardFormation = null;
        Dictionary<int, CardSlot> mCardGroup = game_client_.card_formation_.sid_cards_;

        if (game_client_.card_formation_.sid_cards_.ContainsKey(cardID))
        {
            cardFormation = game_client_.card_formation_.sid_cards_[cardID];
        }

        if (mCardGroup.ContainsKey(cardID))
        {
            cardFormation = mCardGroup[cardID];
        }

        return cardFormation;
    }

	/// <summary>
	/// 隐藏掠夺UI
	/// </summary>
    public bool show
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }
}
