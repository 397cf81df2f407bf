/// <summary>
/// Collects what a battle UI forwards to its owner: hero and counsellor skills, auto-fight, sound
/// and music, speed and pause, finishing, quitting or replaying, skipping, statistics and upgrades;
/// GetShowLeftPanel is the one member that returns a value instead of reporting an action.
/// </summary>
public interface IBattleUICallBack
{
	void OnHeroClickSkill(int skillID);

	void OnAutoFight(bool isAuto);

	void OnSound();

	void OnMusic();

	void OnFinishScene();

	void OnQuitScene();

	void OnFightAgain();

	void OnCounsellorSkill(int skillIdx);

	void OnSetSpeed();

	void OnPause(bool pause);

	void OnDialogFinished(BattleHero targetHero);

	void OnDestoryFirstBattle();

	void SkipOpClick();

	void ShowStatistics();

	void ShowUpgrade();

	void OnUpgradeBtnEvent(UpgradeSelfBtnType btnType);

	void SetLeftPanel();

	bool GetShowLeftPanel();

	void OnSkipBattle();
}
