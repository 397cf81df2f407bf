/*
 * Holds four stage buttons, Btn_Pre0 to Btn_Pre2 and Btn_Finals, found under one parent, and
 * highlights the one the caller passes in. The button objects are public so other code can reach
 * them. Their sprites stay private and only ShowSelectBtn changes them.
 */
using UnityEngine;

public class FamilyBattleStageBtnBox
{
    const string m_normalName = "momentum_tab2";
    const string m_selectName = "momentum_tab1";
    // 按钮的父节点
    private GameObject m_btnParent;

    public GameObject BtnPre0;
    public GameObject BtnPre1;
    public GameObject BtnPre2;
    public GameObject BtnFinal;

    private UISprite m_btnPre0Bg;
    private UISprite m_btnPre1Bg;
    private UISprite m_btnPre2Bg;
    private UISprite m_btnFinalBg;

    public FamilyBattleStageBtnBox(GameObject btnParent)
    {
        m_btnParent = btnParent;
        BtnPre0 = TGCommonFunc.GetGameObjectByName(btnParent, "Btn_Pre0");
        m_btnPre0Bg = BtnPre0.GetComponent<UISprite>();
        BtnPre1 = TGCommonFunc.GetGameObjectByName(btnParent, "Btn_Pre1");
        m_btnPre1Bg = BtnPre1.GetComponent<UISprite>();
        BtnPre2 = TGCommonFunc.GetGameObjectByName(btnParent, "Btn_Pre2");
        m_btnPre2Bg = BtnPre2.GetComponent<UISprite>();
        BtnFinal = TGCommonFunc.GetGameObjectByName(btnParent, "Btn_Finals");
        m_btnFinalBg = BtnFinal.GetComponent<UISprite>(); ;
    }

    public void ShowSelectBtn(GameObject go)
    {
        // All four buttons are reset to the normal sprite first, so at most one stays selected. A
        // go that matches none of them leaves every button normal.
        m_btnPre0Bg.spriteName = m_normalName;
        m_btnPre1Bg.spriteName = m_normalName;
        m_btnPre2Bg.spriteName = m_normalName;
        m_btnFinalBg.spriteName = m_normalName;
        // Buttons are matched by object reference, so go must be the exact button object found in
        // the constructor, not a child of it.
        if (BtnPre0 == go)
        {
            m_btnPre0Bg.spriteName = m_selectName;
        }
        else if (BtnPre1 == go)
        {
            m_btnPre1Bg.spriteName = m_selectName;
        }
        else if (BtnPre2 == go)
        {
            m_btnPre2Bg.spriteName = m_selectName;
        }
        else if (BtnFinal == go)
        {
            m_btnFinalBg.spriteName = m_selectName;
        }
    }
}
