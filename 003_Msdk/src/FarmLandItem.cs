/*
 * Binds one instantiated plot prefab by finding its child widgets by name. It then shows that
 * plot's action icon, remaining-time label and speedup marker. SetState reads
 * FarmLandData.GetLandActionType: Fertilize, Steal and Reward each show a distinct icon, while
 * Null, Seed and Grow hide it.
 */
using UnityEngine;

public class FarmLandItem
{
    private GameObject m_item;
    private UISprite m_stateSprite;
    private GameObject m_remainTime;
    private UILabel m_timeLabel;
    private GameObject m_speedup;

    public FarmLandItem(GameObject item)
    {
        m_item = item;
        m_stateSprite = TGCommonFunc.GetComponentByName<UISprite>(m_item, "Sprite_CropState");
        m_remainTime = TGCommonFunc.GetGameObjectByName(m_item, "RemainTime");
        // The label is searched under RemainTime rather than the item root, so RemainTime must be
        // resolved first.
        m_timeLabel  = TGCommonFunc.GetComponentByName<UILabel>(m_remainTime, "Label_RemainTime");
        m_speedup = TGCommonFunc.GetGameObjectByName(m_item, "Sprite_Speedup");
    }

    //显示or隐藏
    public void Show(bool show)
    {
        m_item.SetActive(show);
    }
    //显示隐藏加速状态
    public void ShowSpeedup(bool show)
    {
        m_speedup.SetActive(show);
    }
    //显示or隐藏剩余时间
    public void ShowRemianTime(bool show)
    {
        m_remainTime.SetActive(show);
    }
    //显示or隐藏状态
    public void ShowState(bool show)
    {
        m_stateSprite.gameObject.SetActive(show);
    }
    //设置状态
    public void SetState(FarmLandData data)
    {
        // The action type is recomputed from the current time on each call, so calling again after
        // a crop ripens switches the icon.
        FarmLandData.LandActionType actionType = data.GetLandActionType();
        if (actionType == FarmLandData.LandActionType.Null ||
            actionType == FarmLandData.LandActionType.Seed)
        {
            m_stateSprite.gameObject.SetActive(false);
            return;
        }
        else if (actionType == FarmLandData.LandActionType.Grow)
        {
            m_stateSprite.gameObject.SetActive(false);
            return;
        }
        else if (actionType == FarmLandData.LandActionType.Fertilize)
        {
            m_stateSprite.gameObject.SetActive(true);
            m_stateSprite.spriteName = "icon_shifei";
            // Resizes the sprite to the new icon's native size, since the icons may differ in
            // size.
            m_stateSprite.MakePixelPerfect();
        }
        else if (actionType == FarmLandData.LandActionType.Steal)
        {
            m_stateSprite.gameObject.SetActive(true);
            m_stateSprite.spriteName = "icon_toucai";
            m_stateSprite.MakePixelPerfect();
        }
        else if (actionType == FarmLandData.LandActionType.Reward)
        {
            m_stateSprite.gameObject.SetActive(true);
            m_stateSprite.spriteName = "icon_shouge";
            m_stateSprite.MakePixelPerfect();
        }
    }
    //设置剩余时间
    public void SetRemainTime(string text)
    {
        m_timeLabel.text = text;
    }
}
