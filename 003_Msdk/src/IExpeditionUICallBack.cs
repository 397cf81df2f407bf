/// <summary>
/// Collects the expedition screen's callbacks: reset, challenge, mop-up, buffs, moving on, skill
/// picks with their node and cost, paid boxes opened one at a time or several times over, star
/// rewards and respawning.
/// </summary>
public interface IExpeditionUICallBack
{
	void OnBackBtn();

	void OnResetBtn();

	void OnChallengeBtn();

	void OnPassReward();

	void OnMopUp();

	void OnBuffBtn();

	void OnNextBtn();

	void OnSkillPick(int skillId, int nodeId, int cost);

	void OnClosePayBox(int nodeId, int boxId);

	void OnOpenPayBox(int nodeId, int boxId, int costMoney);

	void OnClickPayBox(ExpeditionPayBoxItemData data);

	void OnOpenPayBoxs(int times);

	void OnStarReward();

	void OnGetStartReward(int id);

	void OnRespawn();
}
