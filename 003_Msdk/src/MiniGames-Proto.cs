/// <summary>
/// Button and item events for the mini games, counted from 0; the game types in MiniGamesType start
/// at 1 with Roshambo and end at CookingWine 7, and MiniGmaeMax equals 7 too.
/// </summary>
public enum MiniGameEventType
{
	NormalBtnBack,
	TimeLimitBtnBack,
	BtnScissors,
	BtnStone,
	BtnFabric,
	BtnMustWin,
	BtnChoose,
	BtnCup1,
	BtnCup2,
	BtnCup3,
	BtnCupOk,
	BtnCupAll,
	BtnStart,
	BtnDrum,
	CatBuy,
	CatWant,
	EquipItem,
	AnswerBtn,
	CookingWineItem
}

public enum MiniGamesType
{
	Roshambo = 1,
	GuessCup,
	ShipLendArrow,
	Cat,
	EquipMaster,
	FAQ,
	CookingWine,
	MiniGmaeMax = 7
}
