/// <summary>
/// Byte-backed switch commands; MaxCount follows the last real command.
/// </summary>
public enum AudioSwitch : byte
{
	On,
	Off,
	Pause,
	SetVolume,
	ClearSound,
	OnByPath,
	OffByPath,
	MaxCount,
}

/// <summary>
/// Values are grouped in numbered bands: music from 0, UI sounds from 30, results and effects from
/// 50.
/// </summary>
public enum AudioType : byte
{
	LoginBG,
	LobbyBG,
	FightBG,
    CreateRoleBG,
    RewardArmyBG,
    MineBG,
    FightBG_Hard,
    FightBG_Boss,
    PVPSystemBG,
    PeakedRingBG,
    ExpeditionBG,
    WDBG,
    BarbarianbreakOutBG,

	/// <summary>
	/// Starts the UI band at 30 so new music ids below it keep their values.
	/// </summary>
	BtnClick = 30,
	TabChange,
	BtnClickFailed,
	UIPress,
    /// <summary>
    /// Pinned to 35, which leaves 34 unused after UIPress (33).
    /// </summary>
    UIDragFinish = 35,

	/// <summary>
	/// Restarts numbering at 50, so FightWin through the next entries are 50, 51, 52 and onward.
	/// </summary>
	FightWin = 50,
	FightLose,
	LevelUp,

	DressUpDefault,
	SkillUp,
	
	Wing_Default,
	
	Horse_Default,
	
	SkillWait,

	CardShow,

	CostDefault,

	CostMoney,

	GetReward,
    GoForFight,
    JobDone,
	
	Strengthen_Succ,
	
	Strengthen_Fail,

    /// <summary>
    /// Pinned to 66; members before it must not grow past 65 or values would collide.
    /// </summary>
    LotteryCard_Op = 66,

    /// <summary>
    /// Pinned to 69, leaving 67 and 68 unused; LotteryCard_Fall follows as 70.
    /// </summary>
    LotteryCard_End = 69,

    LotteryCard_Fall,

    Card_LevelUp,
	
	Card_RankUp,
	
	Card_StarUp,
	
	Card_GetExp,
	
	Player_StarUp,
	
	Player_Star,
	
	EquipComposite,
    Sound_Drum,
    Sound_RichRun,
    Sound_LuckyCat,
    Sound_FeteStart,
    Sound_Shake,
	/// <summary>
	/// 255 is the byte maximum, so every id must stay below it.
	/// </summary>
	MaxCount = 255,
}
