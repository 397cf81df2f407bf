/*
 * Parses one chat window setting row: the sub-system it applies to, its window position and
 * height, and whether the friend tab is shown.
 */
using UnityEngine;
using System;

[Serializable]
public class ChatConfigData : LocalDataBase
{
    public ESubSys showSys;                 //显示的界面类型
    public Vector3 showPos;                 //小窗口显示的相对位置坐标
    public float height;                    //显示窗口高度
    public bool showFriend;                 //是否显示好友记录页签

    public ChatConfigData()
    {
    }

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] infos = strData.Split(splitChar);
        // Enum.Parse matches case-insensitively and throws on a name that is not in ESubSys.
        showSys = (ESubSys)Enum.Parse(typeof(ESubSys), infos[0], true);
        showPos = new Vector3(getFloat(infos[1]), getFloat(infos[2]), getFloat(infos[3]));
        height = getFloat(infos[4]);
        showFriend = "1".Equals(infos[5].Trim());
    }
}
