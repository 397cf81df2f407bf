/*
 * Copies the display fields a rune item needs out of a FuWenSysItemData and fetches its property
 * lists once, at construction.
 */
using UnityEngine;
using static GameClient;
using Protocol;
using System.Collections.Generic;

public class FuwenFunctionItemData
{
    public string m_fuwenBg;

    public string m_fuwenFg;

    public string m_suitIcon;

    public string m_quality;

    public bool m_selection;

    public bool m_check;

    public bool m_new;

    public string m_fuwenLev;

    public string m_name;

    public int m_fuwenID;

    public GameClient.ERuneQuality m_runeQuality;

    public List<FuWenPropData> m_suitList;

    public List<FuWenPropData> m_propsList;

    public FuwenFunctionItemData(FuWenSysItemData itemData)
    {
        m_fuwenBg = itemData.m_fuWenBg;
        m_fuwenFg = itemData.m_fuWenFg;
        m_suitIcon = itemData.m_suitIcon;
        // The icon comes from the predefined quality table keyed by the quality's integer value; a
        // quality without an entry throws here.
        m_quality = FuWenSysPredefine.m_qualityDic[(int)itemData.m_quality].m_quailyIcon;
        m_fuwenLev = itemData.m_fuWenLevel1;
        m_selection = itemData.m_fuWenSelection;
        m_check = itemData.m_checkMark;
        m_new = itemData.m_isNew;
        m_fuwenID = itemData.m_fuWenID;
        m_runeQuality = itemData.m_quality;
        // An empty name hides the name label in FuwenFunctionItemUI.
        m_name = itemData.m_equipCardName;
        m_suitList = new List<FuWenPropData>();
        // GetFuWenProps returns the rune's own properties and fills m_suitList through ref with
        // the suit properties.
        m_propsList = FuWenSysDataMgr.GetFuWenProps(itemData, false, ref m_suitList);
    }
}
