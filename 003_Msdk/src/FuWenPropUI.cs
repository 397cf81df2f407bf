/*
 * Wraps one instantiated property-row prefab with two layouts, a text row that has an optional
 * up/down arrow and a slider with progress text. SetData reads a FuWenPropData and shows one
 * layout or the other, or hides the whole row when given null. The arrow and its value label are
 * repositioned from positions captured in the constructor. Destroy drops the cached components and
 * destroys the instance.
 */
using UnityEngine;

public class FuWenPropUI
{
    public GameObject m_ui;

    private GameObject m_normalGO;
    private GameObject m_sliderGO;

    private UILabel m_propName;
    private UILabel m_propValue;
    private UILabel m_upDownValue;
    private UISprite m_upDown;
    private UISprite m_propIcon;

    /// <summary>
    /// Local positions of the arrow and its value captured at construction, before any grid offset,
    /// and used as the base for the shift in SetData.
    /// </summary>
    private Vector3 m_upDownPos;
    private Vector3 m_upDownValPos;

    private UISlider m_slider;
    private UILabel m_progressValue;

    public FuWenPropUI(GameObject parent,bool grid=false)
    {
        m_ui = PubMethod.GetInstanceGObyPath(FuWenSysPredefine.m_fuWenSysPropPath, parent);

        m_normalGO = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_normalGoStr);
        m_sliderGO = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_sliderGoStr);

        m_propName = TGCommonFunc.GetComponentByName<UILabel>(m_ui,FuWenSysPredefine.m_propNameStr);
        m_propValue = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FuWenSysPredefine.m_propValueStr);
        m_upDownValue = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FuWenSysPredefine.m_upDownValueStr);
        m_upDown = TGCommonFunc.GetComponentByName<UISprite>(m_ui, FuWenSysPredefine.m_upDownStr);
        m_propIcon = TGCommonFunc.GetComponentByName<UISprite>(m_ui, FuWenSysPredefine.m_propIconStr);

        m_slider = TGCommonFunc.GetComponentByName<UISlider>(m_ui, FuWenSysPredefine.m_progressStr);
        m_progressValue = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FuWenSysPredefine.m_progressValStr);

        m_upDownPos = m_upDown.transform.localPosition;
        m_upDownValPos = m_upDownValue.transform.localPosition;

        // Grid rows nudge the value label 26 and the arrow 6 units left, after the base positions
        // above are stored.
        if (grid)
        {
            m_propValue.gameObject.transform.localPosition = new Vector3(m_propValue.gameObject.transform.localPosition.x-26.0f,
                                                                        m_propValue.gameObject.transform.localPosition.y,
                                                                        m_propValue.gameObject.transform.localPosition.z
                                                                            );

            m_upDown.gameObject.transform.localPosition = new Vector3(m_upDown.gameObject.transform.localPosition.x - 6.0f,
                                                                        m_upDown.gameObject.transform.localPosition.y,
                                                                        m_upDown.gameObject.transform.localPosition.z
                                                                            );
        }
    }

    public void SetData(FuWenPropData data)
    {
        // A null data hides the row, which lets callers blank out pooled rows without removing
        // them.
        m_ui.SetActive(data != null);
        if (data == null)
        {
            return;
        }

        // Exactly one of the normal and slider sub-objects is active, chosen by m_normalMode.
        m_normalGO.SetActive(data.m_normalMode);
        m_sliderGO.SetActive(!data.m_normalMode) ;
        m_propIcon.spriteName = data.m_propIcon;
        m_propName.text = data.m_propName;

        if (data.m_normalMode)
        {
            m_upDown.gameObject.SetActive(data.m_showUpDown);
            m_propValue.gameObject.SetActive(true);
            m_upDownValue.gameObject.SetActive(data.m_showUpDown);

            m_propValue.text = data.m_propValue;

            if (data.m_showUpDown)
            {
                m_upDownValue.text = data.m_upDownValue;
                m_upDown.spriteName = data.m_upDown;
            }

            // Without a main value the arrow and its number are moved left into the empty space,
            // computed from the stored base positions so repeated calls don't add up.
            if (!data.m_showPropValue)
            {
                m_upDown.transform.localPosition = new Vector3(m_upDownPos.x - 33.7f, m_upDownPos.y, m_upDownPos.z);
                m_upDownValue.transform.localPosition = new Vector3(m_upDownValPos.x - 141.0f, m_upDownValPos.y, m_upDownValPos.z);
            }
        }
        else
        {
            m_slider.value = data.m_value;

            m_progressValue.text = data.m_progressValue;
        }
    }

    /// <summary>
    /// Nulls the cached references and destroys the instantiated row.
    /// </summary>
    public void Destroy()
    {
        m_normalGO = null;
        m_sliderGO = null;
        m_propName = null;
        m_propValue = null;
        m_upDownValue = null;
        m_upDown = null;
        m_propIcon = null;

        m_slider = null;
        m_progressValue = null;
        if (m_ui != null)
        {
            Object.Destroy(m_ui);
            m_ui = null;
        }
    }
}
