/*
 * Parses one level-up guide row whose column count can vary. The first six columns are required,
 * and three optional texts and a tenth group tag are read only when the row has them.
 */
using UnityEngine;

[System.Serializable]
public class LeadLevelUpConfigData : LocalDataBase
{
    public int Level;
    public string Icon;
    public string Title;
    public string Content;
    public string Content1;
    public int LevelLimit;

    public string TitleIcon1;
    public string TitleIcon2;
    public string Content2;

    public int SameTag;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] datas = strData.Split(splitChar);
        // With 6 to 9 columns SameTag stays 0, which GetLevelData treats as untagged; at 9 columns
        // the three optional texts are filled too. Shorter rows log an error and keep every field
        // at its default.
        if (datas.Length > 5)
        {
            Level = getInt(datas[0]);
            Icon = datas[1];
            Title = datas[2];
            Content = datas[3];
            Content1 = datas[4];
            LevelLimit = getInt(datas[5]);

            if (datas.Length > 8)
            {
                TitleIcon1 = datas[6];
                TitleIcon2 = datas[7];
                Content2 = datas[8];
            }
            if (datas.Length > 9)
            {
                SameTag = getInt(datas[9]);
            }
        }
        else
        {
            EldaRaCore.LogError("LeadLevelUpConfig有错误行");
        }
    }
}
