/*
 * Fills a player head block with name, level, avatar material, battle value, family name and a
 * one- or two-digit VIP badge, then shows it. The VIP digits are drawn by picking sprites named
 * vip_ followed by a digit.
 */
using UnityEngine;

//头像UI
public class NormalPlayerHeadUI
{
    protected GameObject m_gameObject;

    protected UITexture m_headIcon;
    protected UILabel m_userName;
    protected UILabel m_userLevel;
    protected UISpriteLabel m_fightValve;
    protected UISprite m_vipLevelSprite1;       //vip等级精灵1
    protected UISprite m_vipLevelSprite2;       //vip等级精灵2
    protected UILabel m_familyLabel;            //家族名称Label

    public NormalPlayerHeadUI(GameObject gameObject)
    {
        m_gameObject = gameObject;
        m_headIcon = TGCommonFunc.GetComponentByName<UITexture>(m_gameObject, "Sprite_HeadIcon");
        m_userName = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_UserName");
        m_userLevel = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_UserLevel");
        m_fightValve = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_gameObject, "Label_PLayerFightValve");
        m_vipLevelSprite1 = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_VipLevel1");
        m_vipLevelSprite2 = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_VipLevel2");
        m_familyLabel = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_Family");
    }

    public void Show(NormalPlayerHeadData headData)
    {
        // Null data skips every update but still activates the block, so the previous values stay
        // visible.
        if (headData != null)
        {
            m_userName.text = headData.PlayerName;
            m_userLevel.text = headData.Level;
            
            RefreshHeadIcon(headData.HeadIcon);
            SetVipLevel(headData.VipLevel);

            if (m_fightValve != null)
            {
                m_fightValve.text = headData.BattleValue;
            }
            if ( m_familyLabel != null )
            {
                m_familyLabel.text = headData.FamilyName;
            }
        }

        m_gameObject.SetActive(true);
    }

    //现实玩家的VIP等级
    public void SetVipLevel(int level)
    {
        // A negative level or a missing first VIP sprite leaves the badge as it was; the second
        // sprite is used without a check.
        if (level < 0 || m_vipLevelSprite1 == null)
        {
            return;
        }
        // Splits the level into decimal digits. 7 gives vip_7 with the second sprite hidden, 12
        // gives vip_1 then vip_2, and 123 gives vip_2 then vip_3, since only the lowest two digits
        // are used.
        int low = level % 10;
        level = level/10;
        int high = level % 10;
        if (high == 0)
        {
            m_vipLevelSprite1.spriteName = "vip_" + low.ToString();
            m_vipLevelSprite2.gameObject.SetActive(false);
        }
        else
        {
            m_vipLevelSprite1.spriteName = "vip_" + high.ToString();
            m_vipLevelSprite2.spriteName = "vip_" + low.ToString();
            m_vipLevelSprite2.gameObject.SetActive(true);
        }
    }

    public void RefreshHeadIcon(Material headIcon)
    {
        // Clears mainTexture before assigning the material, so the widget keeps only the new
        // material.
        m_headIcon.mainTexture = null;
        m_headIcon.material = headIcon;
    }

    public void RefreshUserName(string newNamw)
    {
        m_userName.text = newNamw;
    }

    public void Hide()
    {
        m_gameObject.SetActive(false);
    }

    public void Destroy()
    {
        // The reference is cleared after the destroy request, so later Show or Hide calls reach a
        // null m_gameObject.
        GameObject.Destroy(m_gameObject);
        m_gameObject = null;
    }
}

//头像数据
public class NormalPlayerHeadData
{
    public string PlayerName;
    public string Level;
    public string BattleValue;
    public int VipLevel;
    public Material HeadIcon;
    public string FamilyName;   //家族名称
}
