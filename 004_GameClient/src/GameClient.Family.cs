/// <summary>
/// The codes that the family (guild) screens compare the core's and the server's answers with.
/// </summary>
public abstract partial class GameClient
{
	/// <summary>
	/// The server's answers to the family requests (create, join, invite, accept, appoint, rename
	/// ...). 0 is success. Other screens show the same failures by number: FamilyListSys 2 a name
	/// already taken and 105 too little currency, FamilyRoleHandleMgr 6 a player who joined another
	/// family. The others no file numbers; they follow those.
	/// </summary>
	public enum IdampClubErrorCode
	{
		IDAMP_CLUB_ERR_SUCCED = 0,
		ERROR_FAMILY_NAME_ALREADY_EXIST = 2,
		IDAMP_CLUB_ERR_OTHER_FAMILY = 6,
		IDAMP_CLUB_ERR_RES_COST_FAIL = 105,
		IDAMP_CLUB_ERR_NOT_CHAMBER,
		ERROR_FAMILY_PLAYER_RANK_FULL,
		IDAMP_CLUB_ERR_CHANGE_RANK_NEED_AUTHORITY,
		ERROR_UTF8_STRING_TOO_LONG,
	}

	/// <summary>
	/// What a price is asked for (getPlayerBuyCurrencyCost's buy_currency_type): the family
	/// donations, coin (BCT_LEVY, which the salary red dot names BCT_FAMILY_CONTRIBUTION) and
	/// diamond (BCT_HETI). 0 is buying coin (BuyCoinDialogSys).
	/// </summary>
	public enum EBuyCurrencyType
	{
		BCT_LEVY = 1,
		BCT_HETI = 2,

		BCT_FAMILY_CONTRIBUTION = BCT_LEVY,
	}

	/// <summary>
	/// The family activities that GetFamilyActiveOpen asks about: 0 the prayer (FamilyFeteSys), 1
	/// the god blessing ("familyEnterActive 1"), 2 the robbers ("familyEnterActive 2").
	/// </summary>
	public enum FamilyActivityType : byte
	{
		BLESS = 1,
	}

	/// <summary>
	/// The answer to opening a chest of the god-blessing event ("familyBlessChest"); 0 is opened.
	/// </summary>
	public enum EOperateBlessChestRet
	{
		FAMILY_ACTIVE_CHEST_OK = 0,
		FAMILY_ACTIVE_CHEST_GETED,
		FAMILY_ACTIVE_CHEST_OPEN_ALL_BEYOND,
		FAMILY_ACTIVE_CHEST_ACTIVE_NONEXIST,
	}
}
