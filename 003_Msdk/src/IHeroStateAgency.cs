/*
 * Gives a hero state its hero entity, the battle UI and scene managers, and a way to change to
 * another state.
 */
using Engine;
using UnityEngine;

public interface IHeroStateAgency
{
	BattleHeroEntity GetHeroEntity();

	void ChangeToState(BattleHeroStatePara statePara);

	BattleUIMgr GetBattleUISys();

	BattleSceneMgr GetSceneMgr();
}
