/// <summary>
/// Sign screen callbacks: close, claim the reward for a day, and show the reward text.
/// </summary>
public interface ISignSysInterface
{
	void CloseSignSys();

	void SignReward(int day);

	void ShowRewardDes();
}
