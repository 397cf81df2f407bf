// GameClient's members that the hero, pet and rune screens of 003_Msdk call and that no other part
// of the client holds, in the form their callers use.
public abstract partial class GameClient
{
	/// <summary>
	/// The four card experience items, lower to super; the upgrade dialog shows one box each.
	/// </summary>
	public ushort[] getCardExpItems()
	{
		return new ushort[] { LOWER_EXP_DAN, MID_EXP_DAN, ADVANCED_EXP_DAN, SUPER_EXP_DAN };
	}

	/// <summary>
	/// The four pet experience items, lower to super, as the strengthen panel lists them.
	/// </summary>
	public static ushort[] getPetExpItems()
	{
		return new ushort[] { LOWER_PET_EXP_DAN, MID_PET_EXP_DAN, ADVANCED_PET_EXP_DAN, SUPER_PET_EXP_DAN };
	}

	public long getPlayerCoin()
	{
		return player_.coin_;
	}

	public int getPlayerLevel()
	{
		return player_.player_level_;
	}
}
