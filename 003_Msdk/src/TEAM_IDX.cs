/// <summary>
/// The teams are 0 and 1 explicitly; NULL follows implicitly as 2.
/// </summary>
public enum TEAM_IDX
{
    OPPONENT_TEAM = 0,
    MY_TEAM = 1,
    NULL,
    My_TEAM = MY_TEAM,
    ENEMY_TEAM = OPPONENT_TEAM,
}
