/*
 * Drives the skill panel of the card info screen. The constructor instantiates the panel prefab
 * under the given parent and looks up its labels, sprites, cost grid, particle and four skill slot
 * objects using the name constants. It also wires the level-up button and slot clicks back to the
 * ICardInfoSystem callback. SetSkillPanelData pushes one CardSkillPanelData snapshot into every
 * widget, while SkillPointValue, StarUpParticle and HideParticle each update a smaller part on
 * their own. Slot clicks report the slot's skill ID, and the level-up button reports the
 * background sprite name that SetSkillPanelData last set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


//上阵界面——技能
public class CardSkillPanelUI
{
    /// <summary>
    /// Resource path of the panel prefab; the other constants are child object names looked up
    /// under the instantiated panel.
    /// </summary>
    const string m_skillPanelStr = "CardInfoSys/CardInfoSkillPanel";
    const string m_descriptionStr = "Label_Description";
    const string m_skillCostValueStr = "Label_SkillCostValue";
    const string m_skillCoolValueStr = "Label_SkillCoolValue";
    const string m_closeSkillInfoStr = "Label_CloseSkillInfo";
    const string m_skillLevelUpBtnStr = "Button_SkillLevelUp";
    const string m_skillLevelUpBtnBgStr = "Sprite_SkillLevelUp";
    const string m_skillLevelUpLabelStr = "Label_SkillLevelUp";

    const string m_openSkillInfoGoStr = "OpenSkillInfo";
    const string m_closeSkillInfoGoStr = "CloseSkillInfo";
    const string m_skillMaxLevelGoStr = "CardSkillMaxLevel";
    const string m_skillIconStr = "Sprite_CardSkillIcon";
    const string m_skillNameStr = "Label_CardSkillName";
    const string m_skillLevelStr = "Label_SkillLevelValue";

    const string m_skillTypeStr = "Sprite_SkillType";
    const string m_skillTypeLabelStr = "Label_SkillType";

    const string m_cardSkillGoStr = "CardSkill";
    const string m_costInfoStr = "CostInfo";
    const string m_coinCostStr = "CoinCost";
    const string m_soulCostStr = "SoulCost";

    const string m_particleStr = "FXU_Upgrade";
    /// <summary>
    /// Number of skill slots. The constructor expects children named CardSkill0 through CardSkill3,
    /// and SetSkillPanelData reads one skill data entry per slot.
    /// </summary>
    const int m_skillCount = 4;

    public const string m_skillBoxStr = "Background";
    public const string m_cardskillIconStr = "CardSkillIcon";
    public const string m_cardSkillLevelStr = "Label_Level";

    GameObject m_skillPanelGo;
    GameObject m_openSkillGo;
    GameObject m_closeSkillGo;
    GameObject m_skillMaxLevelGo;

    UILabel m_description;
    UILabel m_skillCostValue;
    UILabel m_skillCoolValue;
    UILabel m_closeSkillInfo;

    UILabel m_skillLevel;
    UILabel m_skillName;

    UITexture m_skillIcon;

    UISprite m_skillLevelUpBtnBg;
    UILabel m_skillLevelUpLabel;

    UISprite m_skillType;
    UILabel m_skillTypeLabel;

    UILabel m_skillLevelInfo;
    UILabel m_skillPointValue;
    UILabel m_skillPointTime;

    UIGrid m_costInfo;
    CardSkillCostUI m_coinCost;
    CardSkillCostUI m_soulCost;
    GameObject m_levelBtn;

    GameObject m_particle;

    /// <summary>
    /// Skill slot widgets keyed by their child object name, e.g. CardSkill2; ReworkSkillToggle
    /// rebuilds that key and OnSkillClick looks it up.
    /// </summary>
    Dictionary<string, CardSkillUI> m_skillUIDic;
    ICardInfoSystem m_callBack;


    public CardSkillPanelUI(GameObject parent, ICardInfoSystem callBack)
    {
        this.m_callBack = callBack;
        m_skillPanelGo = PubMethod.GetInstanceGObyPath(m_skillPanelStr, parent);

        m_openSkillGo = TGCommonFunc.GetGameObjectByName(m_skillPanelGo, m_openSkillInfoGoStr);
        m_closeSkillGo = TGCommonFunc.GetGameObjectByName(m_skillPanelGo, m_closeSkillInfoGoStr);
        m_skillMaxLevelGo = TGCommonFunc.GetGameObjectByName(m_skillPanelGo, m_skillMaxLevelGoStr);

        m_description = TGCommonFunc.GetComponentByName<UILabel>(m_skillPanelGo, m_descriptionStr);
        m_skillCoolValue = TGCommonFunc.GetComponentByName<UILabel>(m_skillPanelGo, m_skillCoolValueStr);
        m_skillCostValue = TGCommonFunc.GetComponentByName<UILabel>(m_skillPanelGo, m_skillCostValueStr);
        m_closeSkillInfo = TGCommonFunc.GetComponentByName<UILabel>(m_skillPanelGo, m_closeSkillInfoStr);

        m_skillLevel = TGCommonFunc.GetComponentByName<UILabel>(m_skillPanelGo, m_skillLevelStr);
        m_skillName = TGCommonFunc.GetComponentByName<UILabel>(m_skillPanelGo, m_skillNameStr);

        m_skillIcon = TGCommonFunc.GetComponentByName<UITexture>(m_skillPanelGo, m_skillIconStr);

        m_skillType = TGCommonFunc.GetComponentByName<UISprite>(m_skillPanelGo, m_skillTypeStr);
        m_skillTypeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_skillPanelGo, m_skillTypeLabelStr);

        m_skillLevelUpBtnBg = TGCommonFunc.GetComponentByName<UISprite>(m_skillPanelGo, m_skillLevelUpBtnBgStr);
        m_skillLevelUpLabel = TGCommonFunc.GetComponentByName<UILabel>(m_skillPanelGo, m_skillLevelUpLabelStr);
        m_levelBtn = TGCommonFunc.GetGameObjectByName(m_skillPanelGo, m_skillLevelUpBtnStr);

        m_skillLevelInfo = TGCommonFunc.GetComponentByName<UILabel>(m_skillPanelGo, "Label_SkillLevel");
        m_skillPointValue = TGCommonFunc.GetComponentByName<UILabel>(m_skillPanelGo, "Label_SkillPointValue");
        m_skillPointTime = TGCommonFunc.GetComponentByName<UILabel>(m_skillPanelGo, "Label_SkillPointTime");

        m_costInfo = TGCommonFunc.GetComponentByName<UIGrid>(m_skillPanelGo, m_costInfoStr);
        GameObject costGo = TGCommonFunc.GetGameObjectByName(m_costInfo.gameObject, m_coinCostStr);
        m_coinCost = new CardSkillCostUI(costGo);
        GameObject soulGo = TGCommonFunc.GetGameObjectByName(m_costInfo.gameObject, m_soulCostStr);
        m_soulCost = new CardSkillCostUI(soulGo);

        m_particle = TGCommonFunc.GetGameObjectByName(m_skillPanelGo, m_particleStr);
        // The upgrade effect starts hidden; only StarUpParticle shows it.
        m_particle.SetActive(false);

        TGCommonFunc.AddBtnMsg(m_levelBtn, OnLevelUpBtn, UIButtonMsg.Trigger.OnClick, AudioType.CLICK);

        m_skillUIDic = new Dictionary<string, CardSkillUI>();

        GameObject skillChildGo = null;
        CardSkillUI skillUi = null;
        for (int i = 0; i < m_skillCount; ++i)
        {
            skillChildGo = TGCommonFunc.GetGameObjectByName(m_skillPanelGo, string.Format("{0}{1}", m_cardSkillGoStr, i));
            skillUi = new CardSkillUI(skillChildGo, OnSkillClick);
            // Keyed by the found object's name; Dictionary.Add throws if two slots share a name.
            m_skillUIDic.Add(skillChildGo.name, skillUi);
        }
    }

    /// <summary>
    /// 重新设置当前界面的选择
    /// </summary>
    /// <param name="id">技能ID</param>
    public void ReworkSkillToggle(int id)
    {
        // Builds the same CardSkill{id} key the constructor used, so id selects slot 0 to 3. Any
        // other value, or a call after DestroyUI has cleared the dictionary, does nothing. Setting
        // the toggle's value marks that slot as selected.
        if (this.m_skillUIDic != null && this.m_skillUIDic.ContainsKey(string.Format("{0}{1}", m_cardSkillGoStr, id)))
        {
            this.m_skillUIDic[string.Format("{0}{1}", m_cardSkillGoStr, id)].GetUIToggle().value = true;
        }
    }
    
    public void SetSkillPanelData(CardSkillPanelData data)
    {
        //技能描述
        m_description.text = string.Format("[85d8ff]{0}", data.m_skillDesc);

        //已开启，未开启技能
        m_openSkillGo.SetActive(data.m_openSkill);
        // The open and closed info views are always mutually exclusive.
        m_closeSkillGo.SetActive(!data.m_openSkill);

        //技能等级已满
        if (!data.m_openSkill)
            m_skillMaxLevelGo.SetActive(false);
        else
            m_skillMaxLevelGo.SetActive(data.m_maxLevel);

        //技能信息
        m_skillCostValue.text = data.m_skillCostValue;
        m_skillCoolValue.text = data.m_skillCoolValue;

        m_closeSkillInfo.text = data.m_closeSkillInfo;

        //技能图标
        m_skillLevel.text = data.m_skillLevel.ToString();
        m_skillName.text = data.m_skillName;
        // The icon material arrives later through a callback; the null check covers DestroyUI
        // having cleared m_skillIcon before the callback runs.
        PubMethod.GetSkillIcon(data.m_skillIcon, false, (UnityEngine.Object material) =>
        {
            if (m_skillIcon == null)
                return;

            m_skillIcon.material = material as UnityEngine.Material;
        });

        //元素类型
        m_skillType.spriteName = data.m_skillType;
        // The same skill type string serves as both the sprite name and the label text.
        m_skillTypeLabel.text = data.m_skillType;

        //消耗信息
        m_coinCost.SetActive(true);
        m_coinCost.SetSkillCostInfo(data.m_coinNeedCount, data.m_coinHaveCount);
        // The coin row is always shown, the soul row only when some soul cost is needed; both get
        // their counts either way.
        m_soulCost.SetActive(data.m_soulNeedCount != 0);
        m_soulCost.SetSkillCostInfo(data.m_soulNeedCount, data.m_soulHaveCount);

        // Asks the grid to lay out its rows again, since the soul row may just have been shown or
        // hidden.
        m_costInfo.repositionNow = true;

        // Shows the effective level with the bonus in [5aff7d] colour markup. E.g. level 3 with
        // bonus 2 gives 5级[5aff7d](2); with bonus 0 it is just 3级.
        if (data.m_addSkillLevel != 0)
            this.m_skillLevelInfo.text = string.Format("{0}级[5aff7d]({1})", (data.m_skillLevel + data.m_addSkillLevel), data.m_addSkillLevel);
        else
            this.m_skillLevelInfo.text = string.Format("{0}级", data.m_skillLevel);

        // Replaces any handler from an earlier call. After each grid reposition, the grid object
        // is switched off and on again. The grid itself is shown only while the skill is open.
        this.m_costInfo.onReposition = delegate()
        {
            this.m_costInfo.gameObject.SetActive(false);
            this.m_costInfo.gameObject.SetActive(true);
        };
        this.m_costInfo.gameObject.SetActive(data.m_openSkill);

        m_skillLevelUpBtnBg.spriteName = data.m_skillLevelUpBtnBg;
        // The label tint follows the button sprite: button1_0 gives grey-blue (135, 150, 162), and
        // every other sprite gives near-white (245, 245, 245). OnLevelUpBtn later reports this
        // same sprite name.
        if (data.m_skillLevelUpBtnBg == "button1_0")
        {
            m_skillLevelUpLabel.color = new Color(135.0f / 255.0f, 150.0f / 255.0f, 162.0f / 255.0f, 1.0f);
        }
        else
        {
            m_skillLevelUpLabel.color = new Color(245.0f / 255.0f, 245.0f / 255.0f, 245.0f / 255.0f, 1.0f);
        } 

        //刷新技能数据
        int i = 0;
        if (m_skillUIDic != null)
        {
            // Skill data is paired with slots by position in the dictionary's enumeration,
            // skipping null entries. m_skillDataList therefore needs at least one entry per
            // non-null slot, or the index throws.
            foreach (var ui in m_skillUIDic)
            {
                if (ui.Value != null)
                {
                    ui.Value.SetSkillData(data.m_skillDataList[i]);
                    i++;
                }
            }
        }
    }

    public void SkillPointValue(string skillPoint, string skillTime)
    {
        m_skillPointValue.text = skillPoint;
        m_skillPointTime.text = skillTime;
    }

    /// <summary>
    /// Hides first, so calling this while the effect is already active switches it off and on
    /// again.
    /// </summary>
    public void StarUpParticle()
    {
        HideParticle();
        m_particle.SetActive(true);
    }

    public void HideParticle()
    {
        m_particle.SetActive(false);
    }

    void OnLevelUpBtn(GameObject go)
    {
        // Passes the button's current background sprite name, set from m_skillLevelUpBtnBg in
        // SetSkillPanelData, so the callback can tell which button state was clicked.
        m_callBack.OnSkillUpgrade(m_skillLevelUpBtnBg.spriteName);
    }

    void OnSkillClick(GameObject go)
    {
        // The clicked object's name is the dictionary key; a name that is not one of the slots
        // throws KeyNotFoundException.
        m_callBack.OnSelectSkill(m_skillUIDic[go.name].GetSkillID());
    }

    /// <summary>
    /// Clears all widget references, releases both cost wrappers and every slot wrapper, then
    /// destroys the panel object. Call it last: apart from ReworkSkillToggle, every other method
    /// dereferences the cleared fields.
    /// </summary>
    public void DestroyUI()
    {
        m_openSkillGo = null;
        m_closeSkillGo = null;
        m_skillMaxLevelGo = null;

        m_description = null;
        m_skillCostValue = null;
        m_skillCoolValue = null;
        m_closeSkillInfo = null;

        m_skillLevel = null;
        m_skillName = null;

        m_skillIcon = null;

        m_skillLevelUpBtnBg = null;
        m_skillLevelUpLabel = null;

        m_skillType = null;
        m_skillTypeLabel = null;

        m_skillLevelInfo = null;
        m_skillPointValue = null;
        m_skillPointTime = null;

        m_costInfo = null;
        m_levelBtn = null;

        m_particle = null;

        if (m_coinCost != null)
        {
            m_coinCost.Destroy();
            m_coinCost = null;
        }

        if (m_soulCost != null)
        {
            m_soulCost.Destroy();
            m_soulCost = null;
        }

        if (m_skillUIDic != null)
        {
            foreach (var ui in m_skillUIDic)
            {
                // Each slot wrapper is released before the dictionary itself is dropped.
                ui.Value.Destroy();
            }
            m_skillUIDic = null;
        }

        if (m_skillPanelGo != null)
        {
            GameObject.Destroy(m_skillPanelGo);
            m_skillPanelGo = null;
        }
    }

    
}
