/*
 * Declares the callbacks a Barbarianbreakout view raises for city clicks, button-list clicks, card
 * dispatch, and box and reward claims, each claim carrying a city id and a list of PlayerReward.
 */
using static GameClient;
using System.Collections.Generic;

public interface IBarbarianbreakout
{
	void CityClick(CityClickType type, int cityID);

	void BtnListClick(BarbarianbreakoutBtnType btnType);

	void DispatchCards(int cityID);

	void GetBoxReward(int id, List<PlayerReward> Rewards, int type, int cityId);

	void GetBoxRewardOneKey(int cityId, List<PlayerReward> Rewards);

	void GetPloyReward(List<PlayerReward> Rewards, int cityID);
}
