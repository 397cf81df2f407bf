using UnityEngine;
using ProtoBuf;
using Mono.Xml;

/// <summary>
/// 购买骰子次数返回信息
/// </summary>
public class BuyDiceTimesData
{
    /// <summary>
    /// Result code returned by the server for the purchase; the accepted values are defined where
    /// the reply is handled.
    /// </summary>
    public int result;
    public int buy_times;   //购买次数
    public int travel_times;//当前次数
}
