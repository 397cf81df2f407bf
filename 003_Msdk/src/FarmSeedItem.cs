/*
 * Renders one entry in a seed list. Locked seeds show only the Lock subtree. Unlocked seeds show
 * the UnLock subtree with name, reward icon, quality and seed cost, plus an UnOpen overlay with a
 * level tip when the player's level is too low. All detail widgets are searched under UnLock, so a
 * locked entry keeps whatever it last displayed.
 */
using UnityEngine;

public class FarmSeedItem
{
    GameObject m_item;
    UILabel m_nameLabel;
    UISprite m_rewardSprite;
    UISprite m_qualitySprite;
    UISprite m_costSprite;
    UILabel m_costLabel;
    UILabel m_tipsLabel;

    GameObject m_unLockGo;
    GameObject m_lockGo;
    GameObject m_unOpenGo;

    public FarmSeedItem(GameObject item)
    {
        m_item = item;

        m_unLockGo = TGCommonFunc.GetGameObjectByName(m_item, "UnLock");
        m_lockGo = TGCommonFunc.GetGameObjectByName(item, "Lock");

        // UnOpen lives inside UnLock, so it can only appear for unlocked seeds.
        m_unOpenGo = TGCommonFunc.GetGameObjectByName(m_unLockGo, "UnOpen");

        m_nameLabel = TGCommonFunc.GetComponentByName<UILabel>(m_unLockGo, "Label_Reward");
        m_rewardSprite = TGCommonFunc.GetComponentByName<UISprite>(m_unLockGo, "Sprite_RewardIcon");
        m_qualitySprite = TGCommonFunc.GetComponentByName<UISprite>(m_unLockGo, "Sprite_RewardQuality");
        m_costSprite = TGCommonFunc.GetComponentByName<UISprite>(m_unLockGo, "Sprite_CostIcon");
        m_costLabel = TGCommonFunc.GetComponentByName<UILabel>(m_unLockGo, "Label_CostCount");
        m_tipsLabel = TGCommonFunc.GetComponentByName<UILabel>(m_unLockGo, "Label_Tips");
    }
    //显示
    public void Show(bool show)
    {
        m_item.SetActive(show);
    }
    //刷新   
    public void Refresh(FarmSeedData data)
    {   
        if (data.Lock)//没有解锁
        {
            m_lockGo.SetActive(true);
            m_unLockGo.SetActive(false);            
        }
        else//解锁了
        {
            m_lockGo.SetActive(false);
            m_unLockGo.SetActive(true);
            if (data.Open)
            {
                m_unOpenGo.SetActive(false);
            }else
            {
                m_unOpenGo.SetActive(true);
                // The tip puts the required level in front of the localized "opens at level" text.
                m_tipsLabel.text = string.Format("{0}级开启", data.Level.ToString());
            }
            m_nameLabel.text = data.Name;
            m_rewardSprite.atlas = data.Item.UseAtlas;
            m_rewardSprite.spriteName = data.Item.ItemIcon;
            m_rewardSprite.MakePixelPerfect();
            m_qualitySprite.spriteName = data.Item.QualityBgName;
            // SeedType 0 shows the low-level seed icon and any other value shows the high-level
            // one, matching the two seed counts on FarmPanel.
            m_costSprite.spriteName = //区分种子类型
                data.SeedType == 0 ? "icon_dijijizhongzi" : "icon_gaojizhongzi";
            // Cost is the number of seeds the plant needs.
            m_costLabel.text = data.Cost.ToString();
        }
    }
}
