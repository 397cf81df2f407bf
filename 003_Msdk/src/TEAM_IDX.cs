/// <summary>
/// The teams are 0 and 1 explicitly; NULL follows implicitly as 2.
/// </summary>
public enum TEAM_IDX
{
    OPPONENT_TEAM = 0,
    MY_TEAM = 1,
    NULL,
    // The other names the battle files write for the opponent's team and the player's.
    OPPONET_TEAM = OPPONENT_TEAM, OP_TEAM = OPPONENT_TEAM, OTHER_TEAM = OPPONENT_TEAM, ENEMY_TEAM = OPPONENT_TEAM,
    My_TEAM = MY_TEAM,
}
