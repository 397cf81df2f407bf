/*
 * Drives one property row of a UI prefab: the constructor finds the row's child widgets by name,
 * and the caller then fills them and toggles parts of them. Refresh writes the icon, the name, a
 * "value/max" label and the slider fill, while SetValueChange shows a signed delta beside them.
 * Clicking the lock sprite reports this row's index to the callback. The highlight particle is
 * built on the first PlayParticle call and reused after that.
 */
using static GameClient;
using UnityEngine;

public class BasePropertyItem
{
    private GameObject m_item;
    private UISprite m_propertyIcon;
    private UILabel m_propertyName;
    private UISlider m_slider;
    private UILabel m_propertyValue;
    private UISprite m_lockSprite;
    private UISprite m_sliderSprite;

    // Particle
    private ParticleSystem m_particle;

    // ValueChange
    private GameObject m_valueChange;
    private UISprite m_arrowSprite;
    private UILabel m_valueChangeLabel;

    public BasePropertyItem(GameObject item, int index, IPlayerFashionSysCallback callback)
    {
        m_item = item;
        m_propertyIcon = TGCommonFunc.GetComponentByName<UISprite>(item, "Sprite_Property");
        m_propertyName = TGCommonFunc.GetComponentByName<UILabel>(item, "Label_PropertyName");
        m_slider = TGCommonFunc.GetComponentByName<UISlider>(item, "Slider");
        m_propertyValue = TGCommonFunc.GetComponentByName<UILabel>(item, "Label_PropertyValue");
        m_lockSprite = TGCommonFunc.GetComponentByName<UISprite>(item, "Sprite_Lock");
        // The fill sprite is looked up under the slider, so m_slider must already be found.
        m_sliderSprite = TGCommonFunc.GetComponentByName<UISprite>(m_slider.gameObject, "Sprite_Fg");
        TGCommonFunc.AddBtnMsg(
            m_lockSprite.gameObject,
            (obj) => { callback.OnLockProperty(index); },
            UIButtonMsg.Trigger.OnClick,
            AudioType.AUDIO_ID_CONFIRM);

        m_valueChange = TGCommonFunc.GetGameObjectByName(item, "ValueChange");
        m_arrowSprite = TGCommonFunc.GetComponentByName<UISprite>(m_valueChange, "Sprite_Arrow");
        m_valueChangeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_valueChange, "Label_ValueChange");
        // The delta stays hidden until ShowValueChange(true) is called.
        m_valueChange.SetActive(false);
    }

    public void Show(bool show)
    {
        m_item.SetActive(show);
    }

    public void ShowLock(bool show)
    {
        m_lockSprite.gameObject.SetActive(show);
    }

    public void SetLock(bool isLock)
    {
        m_lockSprite.spriteName = isLock ? "icon_suozi" : "icon_suozikai";
    }

    public void Refresh(FashionPropertyData data)
    {
        m_propertyIcon.spriteName = data.Icon;
        m_propertyName.text = data.Name;
        m_propertyValue.text = string.Format("{0}/{1}", data.Property.ToString(), data.Max.ToString());
        // Both values are cast to float before dividing, so the fill is fractional; for example,
        // Property 30 and Max 120 give the label "30/120" and a fill of 0.25.
        m_slider.value = (float)data.Property / (float)data.Max;
    }

    public void ShowValueChange(bool show)
    {
        m_valueChange.SetActive(show);
    }

    public void SetValueChange(int value)
    {
        // A value of zero counts as a gain, so it shows "+0" with the up-style arrow. The
        // bracketed hex is an NGUI colour tag.
        if (value >= 0)
        {
            m_arrowSprite.spriteName = "progress_98";
            m_valueChangeLabel.text = string.Format("[5aff7d]+{0}", value.ToString());
        }
        else
        {
            m_arrowSprite.spriteName = "progress_99";
            m_valueChangeLabel.text = string.Format("[ff3e68]{0}", value.ToString());
        }
    }

    public void PlayParticle()
    {
        // The effect is instantiated under m_item only once and then replayed. Turning off
        // playOnAwake means it runs only when Play is called here.
        if (m_particle == null)
        {
            GameObject particle = PubMethod.GetInstanceGObyPath(
                "ParticleUIPrefab/FXU_AttriButeChange01", m_item);

            m_particle = particle.GetComponent<ParticleSystem>();
            m_particle.playOnAwake = false;
            ParticleRenderQSetter setter = particle.GetComponent<ParticleRenderQSetter>();
            // The render-queue setter is given the slider's fill sprite.
            setter.m_useSprite = m_sliderSprite;
        }
        m_particle.Play();
    }

    /// <summary>
    /// Only the references are dropped; no GameObject is destroyed here.
    /// </summary>
    public void Destroy()
    {
        m_item = null;
        m_propertyIcon = null;
        m_propertyName = null;
        m_slider = null;
        m_propertyValue = null;
        m_lockSprite = null;
        m_sliderSprite = null;
        m_particle = null;
        m_valueChange = null;
        m_arrowSprite = null;
        m_valueChangeLabel = null;
    }
}
