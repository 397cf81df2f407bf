/*
 * Drives one clickable field card. The constructor finds the foreground sprite, the level label
 * and the alpha tween under the given object and hooks its click. SetInfo fills the card from a
 * MysterySceneFieldData, and a click passes the stored field ID to the callback given at
 * construction.
 */
using UnityEngine;

public class MysteryFieldInfoUI
{
    private GameObject m_fieldGo;
    private UISprite m_fieldFg;
    private UILabel m_fieldLevel;
    private int m_fieldID;
    private System.Action<int> m_callBack;
    private TweenAlpha m_Tween;
    bool boo=false;


    public MysteryFieldInfoUI(GameObject go,System.Action<int> callBack)
    {
        m_fieldGo = go;
        m_callBack = callBack;
        m_fieldFg = TGCommonFunc.GetComponentByName<UISprite>(m_fieldGo, "Sprite_FieldFg");
        m_fieldLevel = TGCommonFunc.GetComponentByName<UILabel>(m_fieldGo, "Label_OpenInfo");
        m_Tween = TGCommonFunc.GetComponentByName<TweenAlpha>(m_fieldGo, "FXU_Sprite_FieldFg");
        TGCommonFunc.AddBtnMsg(m_fieldGo, OnEnterField, UIButtonMsg.Trigger.OnClick,TabooControlType.MystervaValleySys.OnEnterField);
    }

    public void SetInfo(MysterySceneFieldData data)
    {
        // Null data hides the card and returns before any field is touched, so the previously
        // stored field ID stays in place.
        m_fieldGo.SetActive(data != null);
        if (data == null)
            return;

        m_fieldID = data.m_fieldID;
        m_fieldFg.atlas = data.m_atlas;
        m_fieldFg.spriteName = data.m_fieldFg;
      
        // An empty open-info string marks an unlocked field, so the lock label is hidden and the
        // tween object shown. Any non-empty text does the reverse.
        m_fieldLevel.gameObject.SetActive(data.m_openInfo!=string.Empty);
        if (m_Tween != null)
            m_Tween.gameObject.SetActive(data.m_openInfo == string.Empty);

        m_fieldLevel.text = data.m_openInfo;
    }

    /// <summary>
    /// When IsShow is true this starts the fade tween. Otherwise it stops the tween, resets its
    /// start value and writes a fixed alpha on the sprite of the tween's own object. It returns the
    /// card root either way.
    /// </summary>
    public GameObject FXUActive(bool IsShow)
    {

        if (IsShow)
        {
            m_Tween.enabled = true;
            m_Tween.PlayForward();
        }
        else
        {
            m_Tween.from = 0;
            m_Tween.enabled = false;
            m_Tween.gameObject.GetComponent<UISprite>().alpha = 225;
        }
        return m_fieldGo;

    }
    private void OnEnterField(GameObject go)
    {
        m_callBack.Invoke(m_fieldID);
    }
}
