/// <summary>
/// Exchange state flag (0 closed, 1 open), plus the exchange screen's callbacks.
/// </summary>
public enum ResourceExchangeSysState
{
    NotOpen = 0,
    Open,
}
public interface ResourceExchangeCall
{
    //点击兑换
    void OnClickExchangeBtn(int id);

    void ABCall(UIResourceExchangePanelScript _script);
}
