/// <summary>
/// Explicit states 0–3; Lose is 3, placed after Geted rather than next to Win.
/// </summary>
public enum SouthRewardState
{ 
    SouthRewardState_NoFight = 0,
    SouthRewardState_Win = 1,
    SouthRewardState_Geted = 2,
    SouthRewardState_Lose = 3,
}
