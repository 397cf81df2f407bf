/*
 * Wraps the header area of a fashion preview. The constructor finds the child widgets by name
 * once. Refresh copies a FashionItemData's quality, icon, name, level, dye flag and expiry into
 * those widgets. The Show methods toggle the whole header, the time label or the level block.
 */
using UnityEngine;
using System;

/// <summary>
/// 时装预览窗口的物体信息
/// </summary>
public class FashionItemHeader
{
    private GameObject m_gameObject;
    private GameObject m_levelInfo;
    private UILabel m_timeLabel;
    private UISprite m_qualitySprite;
    private UISprite m_fashionSprite;
    private UILabel m_nameLabel;
    private UILabel m_levelLabel;
    private GameObject m_colorSprite;

    public FashionItemHeader(GameObject gameObject)
    {
        m_gameObject = gameObject;
        m_timeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_Time");
        m_levelInfo = TGCommonFunc.GetGameObjectByName(gameObject, "LevelInfo");
        // Label_Level is searched under LevelInfo, not under the root, so it must be a child of
        // that object.
        m_levelLabel = TGCommonFunc.GetComponentByName<UILabel>(m_levelInfo, "Label_Level");

        // The quality, icon and dye sprites are all looked up under FashionBagItem.
        GameObject fashionObject = TGCommonFunc.GetGameObjectByName(gameObject, "FashionBagItem");
        m_qualitySprite = TGCommonFunc.GetComponentByName<UISprite>(fashionObject, "Sprite_Quality");
        m_fashionSprite = TGCommonFunc.GetComponentByName<UISprite>(fashionObject, "Sprite_Item");
        m_colorSprite = TGCommonFunc.GetGameObjectByName(fashionObject, "Sprite_Color");

        m_nameLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
    }

    /// <summary>
    /// 显示隐藏
    /// </summary>
    /// <param name="show"></param>
    public void Show(bool show)
    {
        m_gameObject.SetActive(show);
    }

    /// <summary>
    /// 显示隐藏剩余时间
    /// </summary>
    /// <param name="show"></param>
    public void ShowTime(bool show)
    {
        m_timeLabel.gameObject.SetActive(show);
    }

    /// <summary>
    /// 显示等级或者限时信息
    /// </summary>
    /// <param name="show"></param>
    public void ShowLevel(bool show)
    {
        m_levelInfo.SetActive(show);
    }

    public void Refresh(FashionItemData data)
    {
        m_qualitySprite.spriteName = PubMethod.GetQualityBGName((byte)data.Quality);
        m_fashionSprite.atlas = PubMethod.GetAtlasByAtlasName(data.Atlas);
        m_fashionSprite.spriteName = data.Icon;
        m_nameLabel.text = data.Name;
        m_nameLabel.color = PubMethod.GetQualityColor((byte)data.Quality);
        m_levelLabel.text = data.Level.ToString();
        m_colorSprite.SetActive(data.Color);
        // -1 marks a permanent item.
        if (data.Time == -1)//永久
        {
            m_timeLabel.text = "永久";
        }
        else
        {
            //秒数转时间
            
            DateTime realTime = GameClient.date_1970_ + TimeSpan.FromSeconds(data.Time);
            // Any other value is seconds added to GameClient.date_1970_. It is shown as month and
            // day joined by a hyphen, unpadded and with no year.
            m_timeLabel.text = string.Format("{0}-{1}", realTime.Month.ToString(), realTime.Day.ToString());
        }
    }

    public void Destroy()
    {
        // Only clears references; the GameObjects themselves are not destroyed here.
        m_gameObject = null;
        m_levelInfo = null;
        m_qualitySprite = null;
        m_fashionSprite = null;
        m_colorSprite = null;
        m_nameLabel = null;
        m_timeLabel = null;
        m_levelLabel = null;
    }
}
