public class TGEnum
{
	public enum SwearingCardType
	{
		NormalCard,
		SkillCard
	}

	public enum RealSwearingCardType
	{
		Reason,
		Season,
		Story,
		Ignore,
		Shout,
		Sophism,
		Calm,
		Angry,
		NormalCard = Reason,	// the PK player's name for the plain card (its second button sprite)
	}

	public enum SwearingPKResult
	{
		Win,
		Lose,
		Tie
	}

	public enum PracticedState
	{
		/// <summary>
		/// Starts at 1, so a default zero value matches neither Locked nor UnLocked.
		/// </summary>
		Locked = 1,
		UnLocked
	}

	public enum PlayerSceneEnum
	{
		None,
		LobbyPlayer,
		FamilyPlayer,
		MinePlayer,
		PvpPlayer,
		Friend,
		Chat,
		TeamPve,
		RankingList,
		/// <summary>
		/// Max acts as a count sentinel, not a real scene.
		/// </summary>
		Max,

		// Other names the callers write: the local player in the lobby or the family hall, a player
		// clicked in the lobby or from the chat, a friend, and the count.
		localLobby = LobbyPlayer, localFamily = FamilyPlayer, LocalHero = LobbyPlayer, NotOwesPlayerHero = Chat,
		PS_FRIEND = Friend, TypeNum = Max,
		// A recent contact of the friend screen who is not a friend: a player met through chat.
		PS_LastFriend = Chat,
	}

	public enum PlayerStateEnum
	{
		InScene,
		InFight,
		/// <summary>
		/// Explicit 3 leaves value 2 unused; InScene is 0 and InFight is 1.
		/// </summary>
		InFamily = 3
	}

	public enum PlayerFunctionEnum
	{
		NONE,
		PrivateChat,
		ADDFriend,
		FamilyInvite,
		JoinFamily,
		DeleteFriend,
		LookLineup,
		InvitePK,

		// The name RoleFunctionManager writes.
		None = NONE
	}

	public enum OpreatePlayerEnum
	{
		ClickScenePlayer,
		ClickListPlayer,
		RefreshList
	}

	public enum FightFieldType
	{
		/// <summary>
		/// Numbering starts at 1, so zero is not a valid field type.
		/// </summary>
		Normal = 1,
		Elite,
		BOSS,
		BigElite,
		/// <summary>
		/// A node that only marks a reward on the path: drawn as a passed normal node, not clicked.
		/// </summary>
		REWARD
	}

	public enum FightFieldMapType
	{
		Normal = 1,
		Elite
	}
}
