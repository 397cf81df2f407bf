/*
 * Parses one hero speech row: a speak id, a seat number, the content text and a display time.
 */
using UnityEngine;
using System;
using System.Globalization;

[Serializable]
public class HeroSpeakData : LocalDataBase
{
	public string SpeakId;
    public int Seat;
	public string Contents;
	public float Time;
	
	public HeroSpeakData()
	{
		
	}
	
	public override void initWithStr(string strData, char splitChar = ',')
	{
        string [] infos = strData.Split(splitChar);

        SpeakId = infos[0];
        Seat    = Int32.Parse(infos[1]);
        Contents = infos[2];
        // Column 3 is not read. The time in column 4 is parsed with the invariant culture, so
        // "1.5" reads the same on any locale.
        Time =  float.Parse(infos[4], CultureInfo.InvariantCulture);
	}
}
