/*
 * One row of the family gift table, parsed from a comma-separated line with ten columns in a fixed
 * order. The gift type is derived from the id rather than read from a column.
 */
using UnityEngine;
using System;

[Serializable]
public class FamilyGiftData : LocalDataBase
{
    public FamilyGiftType m_giftType;
    public string m_icon;
    public string m_name;
    public string m_content;
    public bool m_showBtn;
    public FamilyGiftBtnType m_type;
    public string m_btnName;
    public string m_npcName;
    public int m_toggleType;
    //按钮灰色表现提示文字
    public string m_grayTips;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] strs = strData.Split(splitChar);
        id = getInt(strs[0]);
        // The id maps to the enum by subtracting 1 and casting through byte, for example id 1
        // gives enum value 0.
        m_giftType = (FamilyGiftType)((byte)(id - 1));
        m_icon = TGCommonFunc.RemoveBlankChar(strs[1]);
        m_name = TGCommonFunc.RemoveBlankChar(strs[2]);
        m_content = TGCommonFunc.RemoveBlankChar(strs[3]);
        // The button is shown only when the column reads exactly "1" after blanks are removed.
        m_showBtn = TGCommonFunc.RemoveBlankChar(strs[4]) == "1";
        m_type = (FamilyGiftBtnType)((byte)getInt(strs[5]));
        m_btnName =TGCommonFunc.RemoveBlankChar( strs[6]);
        m_npcName = TGCommonFunc.RemoveBlankChar(strs[7]);
        m_toggleType = getInt(TGCommonFunc.RemoveBlankChar(strs[8]));
        m_grayTips = TGCommonFunc.RemoveBlankChar(strs[9]);
    }




}
