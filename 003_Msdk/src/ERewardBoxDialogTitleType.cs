/// <summary>
/// Ten int-backed title kinds numbered 0 to 9; the star rewards take 7 to 9.
/// </summary>
public enum ERewardBoxDialogTitleType : int
{
  Default,
  SerialWin,
  ShutDownSerial,
  KillReward,
  AttackReward,
  SynthesisSucess,
  SynthesisFailure,
  OneStarReward, /// 一星奖励
  TwoStarReward, /// 二星奖励
  ThreeStarReward,/// 三星奖励
}
