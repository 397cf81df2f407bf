/*
 * Maps a link type, parsed case-insensitively from column 0, to its trimmed display text in column
 * 1.
 */
using UnityEngine;
using System;

[Serializable]
public class ChatLinkTextData : LocalDataBase
{
    public ELinkType linkType;
    public string text;

    public ChatLinkTextData()
    {
    }

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] infos = strData.Split(splitChar);
        linkType = (ELinkType)Enum.Parse(typeof(ELinkType), infos[0], true);
        text = infos[1].Trim();
    }
}
