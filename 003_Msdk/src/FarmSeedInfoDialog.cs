/*
 * Runs the confirmation dialog for a plot action. It shows the crop's reward icon, quality frame,
 * name and yield, and takes its title from the action type. Confirm calls OnCropAction, while
 * Cancel and the backdrop just hide the dialog. The caller passes the base yield and buff bonus
 * separately so they can be coloured apart.
 */
using UnityEngine;

public class FarmSeedInfoDialog
{
    private GameObject m_dialog;
    private UISprite m_rewardSprite;
    private UISprite m_qualitySprite;
    private UILabel m_nameLabel;
    private UILabel m_countLabel;
    private UILabel m_titleLabel;
    public FarmSeedInfoDialog(GameObject dialog,IFarmSysCallback callback)
    {
        m_dialog = dialog;
        m_rewardSprite = TGCommonFunc.GetComponentByName<UISprite>(m_dialog, "Sprite_RewardIcon");
        m_qualitySprite = TGCommonFunc.GetComponentByName<UISprite>(m_dialog, "Sprite_RewardQuality");
        m_nameLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_RewardName");
        m_countLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_RewardCount");
        m_titleLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_Title");

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog,"Btn_Confirm"),delegate(GameObject obj)
        {
             callback.OnCropAction();           
        });
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Cancel"), delegate(GameObject obj)
        {
            Show(false);
        });
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Sprite_Black"), delegate(GameObject obj)
        {
            Show(false);            
        });
    }

    public void Show(bool show)
    {
        m_dialog.SetActive(show);
    }

    public void Refresh(FarmSeedData data,int product,int add,FarmLandData.LandActionType type)
    {
        // The atlas is assigned before the sprite name so the name is looked up in the item's own
        // atlas.
        m_rewardSprite.atlas = data.Item.UseAtlas;
        m_rewardSprite.spriteName = data.Item.ItemIcon;
        m_rewardSprite.MakePixelPerfect();
        m_qualitySprite.spriteName = data.Item.QualityBgName;
        m_nameLabel.text = data.Name;
        if (add > 0)
        {
            // Same colour tags as FarmPlantDialog: yellow for base yield, green for bonus, and the
            // bonus is dropped when it is zero.
            m_countLabel.text = string.Format("[ffe957]{0}[-][5aff7d](+{1})", product.ToString(), add.ToString());
        }
        else
        {
            m_countLabel.text = string.Format("[ffe957]{0}", product.ToString());
        }
        string title;
        // If the action has no BtnText entry, the previous title is left in place.
        if (FarmSysPredefine.BtnText.TryGetValue((int)type, out title))
        {
            m_titleLabel.text = title;
        }
    }
}
