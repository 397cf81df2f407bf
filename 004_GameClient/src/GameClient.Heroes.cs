// GameClient's members that the hero, pet and rune screens of 003_Msdk call and that no other part
// of the client holds, in the form their callers use.
public abstract partial class GameClient
{
	public long getPlayerCoin()
	{
		return player_.coin_;
	}

	public int getPlayerLevel()
	{
		return player_.player_level_;
	}
}
