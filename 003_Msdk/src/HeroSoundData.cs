/*
 * Parses one hero voice row: the hero resource name and a trimmed sound name and text.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroSoundData : LocalDataBase
{
    public string resName;                  //英雄资源名称
    public string sound;                    //语音资源
    public string text;                     //文字

    public HeroSoundData()
    {
    }

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] strArray = strData.Split(splitChar);
        // A row with fewer than three fields is logged and leaves every field null.
        if (strArray.Length >= 3)
        {
            resName = strArray[0];
            sound = strArray[1].Trim();
            text = strArray[2].Trim();
        }
        else
        {
            EldaRaCore.LogError("HeroSoundMap has error line");
        }
    }
}
