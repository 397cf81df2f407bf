/// <summary>
/// The recruit screen's view data (LotteryCardSys): what the front panel shows of the ten-draw
/// costs, by currency (coin on the left, ingots on the right).
/// </summary>
public class LotteryCardSysUI
{
    public class MainPanelData
    {
        public string CoinTenSprite;
        public string CoinTenCost;
        public string MoneyTenSprite;
        public string MoneyTenCost;
    }
}
