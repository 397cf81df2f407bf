/*
 * Shows one match row: two player heads through FamilyBattlePlayerHeadUI, a title and a
 * show-battle button. The constructor records the default widths of the center widget and both
 * side backgrounds. Show then switches between the normal layout and a widened one, and the sizes
 * never drift across calls.
 */
using UnityEngine;

public class FamilyBattleVSBox
{
    private GameObject m_gameObject;

    private FamilyBattlePlayerHeadUI m_left;
    private FamilyBattlePlayerHeadUI m_right;

    private UILabel m_title;

    private UIWidget m_centerWidget;

    private UISprite m_leftBg;
    private UISprite m_rightBg;

    /// <summary>
    /// These widths are captured once from the prefab. Every Show sets the widths from these
    /// values, never from the current ones.
    /// </summary>
    private int m_centerDefault;

    private int m_leftDefault;
    private int m_rightDefault;

    private int Id;

    public FamilyBattleVSBox(GameObject gameObject)
    {
        m_gameObject = gameObject;

        GameObject leftGO;
        GameObject rightGO;
        GameObject btn;

        leftGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "LeftPersonBox");
        m_left = new FamilyBattlePlayerHeadUI(leftGO);
        rightGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "RightPersonBox");
        m_right = new FamilyBattlePlayerHeadUI(rightGO);

        m_title = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_Title");

        m_centerWidget = TGCommonFunc.GetComponentByName<UIWidget>(m_gameObject, "CenterWidget");
        m_centerDefault = m_centerWidget.width;
        m_leftBg = TGCommonFunc.GetComponentByName<UISprite>(leftGO, "Sprite_Bg1");
        m_leftDefault = m_leftBg.width;
        m_rightBg = TGCommonFunc.GetComponentByName<UISprite>(rightGO, "Sprite_Bg1");
        m_rightDefault = m_rightBg.width;

        btn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_ShowBattle");
        TGCommonFunc.AddBtnMsg(btn, OnShowBattleClick, UIButtonMsg.Trigger.OnClick, AudioType.DEFAULT);
    }

    public void Show(FamilyBattleVSData vsData, bool showBig)
    {
        // Id keeps the value from the last vsData shown.
        Id = vsData.Id;
        m_gameObject.SetActive(true);
        m_left.Show(vsData.left);
        m_right.Show(vsData.right);
        m_title.text = vsData.title;
        // The widened layout adds fixed amounts to the captured defaults. A center default of 400
        // becomes 520 and a side default of 200 becomes 300, and the result is the same however
        // many times Show is called.
        if (showBig)
        {
            m_centerWidget.width = m_centerDefault + 120;
            m_leftBg.width = m_leftDefault + 100;
            m_rightBg.width = m_rightDefault + 100;
        }
        else
        {
            // Restoring the defaults undoes an earlier widened call, since the same box may be
            // reused for another row.
            m_centerWidget.width = m_centerDefault;
            m_leftBg.width = m_leftDefault;
            m_rightBg.width = m_rightDefault;
        }
        
    }

    public void Hide()
    {
        m_gameObject.SetActive(false);
    }
    void OnShowBattleClick(GameObject go)
    {

    }
}
