/// <summary>
/// Two team buttons: myTeam at 0 and Applicate at 1.
/// </summary>
public enum MyTeamBtnType
{
	myTeam,
	Applicate
}
