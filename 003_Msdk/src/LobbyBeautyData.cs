/*
 * Parses one row of LobbyBeatyData.csv into an id, three resource names and three kinds of speech
 * text.
 */
using UnityEngine;
using System;

/// <summary>
/// 卡牌失落美女
/// LobbyBeatyData.csv
/// </summary>
[Serializable]
public class LobbyBeautyData : LocalDataBase
{
    public int beautyId;
    public string beautyRes;            // 图标
    public string beautyRes2;           // 图标顶层资源
    public string beautyRes3;           // 图标底层资源
    public string beautySay;            // 说话
    public string[] beautyShakeSay;     // 点击美女且摇晃手机说话
    public string beautyNoShakeSay;     // 点击美女但没有摇晃手机说话

    public override void initWithStr(string strData, char splitChar=Cst.CSV_SPLIT)
    {
        string[] tArray = strData.Split(splitChar);
        beautyId = getInt(tArray[0]);
        beautyRes = tArray[1];
        
        beautyRes2 = tArray[2];
        beautyRes3 = tArray[3];

        beautySay = tArray[4];
        // Column 5 holds several lines separated by '|'. For example, "a|b" gives two entries, and
        // a cell with no '|' gives one.
        beautyShakeSay = tArray[5].Split('|');

        beautyNoShakeSay = tArray[6];
    }
}
