/*
 * Holds a public integer id and a UILabel reference for one label.
 */
using UnityEngine;
using static GameClient;

public class FuwenFiltrateTypeLabelUI
{
    public int m_id;

    public UILabel m_label;

    public FuwenFiltrateTypeLabelUI(UILabel label)
    {
        
    }
}
