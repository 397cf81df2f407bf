/*
 * Sets a sign-up button's look and clickability from one flag: the sprite, label text and collider
 * all switch together.
 */
using UnityEngine;

public class SignBtnBox
{
    private GameObject m_gameObject;

    private UISprite m_bg;

    private UILabel m_name;

    private BoxCollider2D m_boxcollider;

    public SignBtnBox(GameObject gameObject)
    {
        m_gameObject = gameObject;
        m_bg = m_gameObject.GetComponent<UISprite>();
        m_boxcollider = m_gameObject.GetComponent<BoxCollider2D>();
        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label");
    }

    public void SetSign(bool isSign)
    {
        // With isSign true the button uses "button1", shows "报名" and keeps its collider enabled so
        // it takes clicks. With false it uses "button1_0", shows "已报名" and stops taking clicks.
        m_bg.spriteName = isSign ? "button1" : "button1_0";
        m_name.text = isSign ? "报名" : "已报名";
        m_boxcollider.enabled = isSign;
    }
}
