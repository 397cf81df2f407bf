/*
 * Builds and fills a card detail popup. The constructor clones a prefab taken from the
 * CardTipsDialogMgr prefab dictionary under the UI camera, looks up its child widgets by name, and
 * wires both close buttons to Destroy. SetData fills the head, fight number and three type
 * sprites, then creates one property row per property entry and one skill row per skill entry, and
 * asks each grid to lay out again. Destroy releases the head and every row before destroying the
 * root, so the instance cannot be reused once closed. CardTipsDialogData is the plain payload that
 * SetData reads.
 */
using System.Collections.Generic;
using UnityEngine;

//卡牌详情窗口UI
public class CardTipsDialogUI
{
    /// <summary>
    /// Root instance created in the constructor; owned here and destroyed in Destroy.
    /// </summary>
    private GameObject m_gameObject;
    private GameObject Btn_CloseBg;
    private GameObject Btn_Close;
    private NormalCardHeadUI NormalCardHeadPrefab;
    private UISpriteLabel FightNumLabel;
    private UISprite Sprite_ForceType;
    private UISprite Sprite_AttackType;
    private UISprite Sprite_AttributeType;
    private GameObject CardProps;
    private UIGrid Grid_CardProps;
    private GameObject CardSkills;
    private UIGrid Grid_CardSkills;

    /// <summary>
    /// Rows created by SetData, kept so Destroy can call Destroy on each one.
    /// </summary>
    private List<CardTipsCardPropUI> m_propUiList;
    private List<CardTipsCardSkillUI> m_skillUiList;

    public CardTipsDialogUI()
    {
        GameObject uiCameraGo = EldaRaCore.GetIntance().GetUICameraGO();
        // The prefab is fetched by key through the dictionary indexer, which throws
        // KeyNotFoundException if the key was never loaded into the manager.
        m_gameObject = PubMethod.GetInstanceGobyPrefab(CardTipsDialogMgr.GetInstance().prefabGoDict["CardTipsDialog/CardTipsDialog"], uiCameraGo);

        Btn_CloseBg = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_CloseBg");
        Btn_Close = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Close");
        NormalCardHeadPrefab = new NormalCardHeadUI(TGCommonFunc.GetGameObjectByName(m_gameObject, "NormalCardHeadPrefab"));
        FightNumLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_gameObject, "FightNumLabel");
        Sprite_ForceType = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_ForceType");
        Sprite_AttackType = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_AttackType");
        Sprite_AttributeType = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_AttributeType");
        CardProps = TGCommonFunc.GetGameObjectByName(m_gameObject, "CardProps");
        // CardProps is handed to each property row's constructor in SetData, and this grid on the
        // same object lays those rows out.
        Grid_CardProps = CardProps.GetComponent<UIGrid>();
        CardSkills = TGCommonFunc.GetGameObjectByName(m_gameObject, "CardSkills");
        Grid_CardSkills = CardSkills.GetComponent<UIGrid>();

        m_propUiList = new List<CardTipsCardPropUI>();
        m_skillUiList = new List<CardTipsCardSkillUI>();

        //关闭窗口
        TGCommonFunc.AddBtnMsg(Btn_CloseBg, delegate(GameObject go)
        {
            // Either close button tears down the whole dialog rather than hiding it.
            Destroy();
        }, UIButtonMsg.Trigger.OnClick, AudioType.CLOSE_PANEL);
        TGCommonFunc.AddBtnMsg(Btn_Close, delegate(GameObject go)
        {
            Destroy();
        }, UIButtonMsg.Trigger.OnClick, AudioType.CLOSE_PANEL);
    }

    public UnityEngine.GameObject gameObject
    {
        get { return m_gameObject; }
    }

    //设置数据
    public void SetData(CardTipsDialogData data)
    {
        // A null payload leaves every widget showing whatever the prefab had.
        if (data != null)
        {
            NormalCardHeadPrefab.SetData(data.cardHeadData, true);
            FightNumLabel.text = data.fightNum.ToString();
            Sprite_ForceType.spriteName = data.forceType;
            Sprite_AttackType.spriteName = data.attackType;
            Sprite_AttributeType.spriteName = data.attributeType;
            
            // A null or empty list creates no rows and skips the grid reposition.
            if (data.propDataList != null && data.propDataList.Count > 0)
            {
                for (int i = 0; i < data.propDataList.Count; i++)
                {
                    CardTipsCardPropUI cardTipsCardPropUI = new CardTipsCardPropUI(CardProps);
                    cardTipsCardPropUI.SetData(data.propDataList[i]);
                    m_propUiList.Add(cardTipsCardPropUI);
                }

                // repositionNow makes the NGUI grid re-arrange its children on its next update;
                // setting it once after the loop covers all new rows.
                Grid_CardProps.repositionNow = true;
            }

            if (data.skillDataList != null && data.skillDataList.Count > 0)
            {
                for (int i = 0; i < data.skillDataList.Count; i++)
                {
                    CardTipsCardSkillUI cardTipsCardSkillUI = new CardTipsCardSkillUI(CardSkills);
                    cardTipsCardSkillUI.SetData(data.skillDataList[i]);
                    m_skillUiList.Add(cardTipsCardSkillUI);
                }

                Grid_CardSkills.repositionNow = true;
            } 
        }
    }

    //销毁
    public void Destroy()
    {
        // References are dropped and child UIs are destroyed before the root object, so nothing is
        // left pointing into a destroyed hierarchy.
        Btn_CloseBg = null;
        Btn_Close = null;
        if (NormalCardHeadPrefab != null)
        {
            NormalCardHeadPrefab.Destory();
            NormalCardHeadPrefab = null;
        }
        FightNumLabel = null;
        Sprite_ForceType = null;
        Sprite_AttackType = null;
        Sprite_AttributeType = null;
        CardProps = null;
        Grid_CardProps = null;
        CardSkills = null;
        Grid_CardSkills = null;

        // The null checks make a second Destroy call a no-op, because the lists are set to null
        // the first time.
        if (m_propUiList != null)
        {
            for (int i = 0; i < m_propUiList.Count; i++)
            {
                m_propUiList[i].Destroy();
            }
            m_propUiList.Clear();
            m_propUiList = null;
        }
        if (m_skillUiList != null)
        {
            for (int i = 0; i < m_skillUiList.Count; i++)
            {
                m_skillUiList[i].Destroy();
            }
            m_skillUiList.Clear();
            m_skillUiList = null;
        }

        if (m_gameObject != null)
        {
            // Unity's GameObject.Destroy removes the object at the end of the current frame, not
            // immediately.
            GameObject.Destroy(m_gameObject);
            m_gameObject = null;
        }
    }
}

//卡牌详情窗口UI数据
public class CardTipsDialogData
{
    //头像数据
    public NormalCardHeadData cardHeadData;

    //战力数值
    public int fightNum;

    //势力类型
    public string forceType;

    //攻击类型
    public string attackType;

    //属性类型
    public string attributeType;

    //武将属性列表
    public List<CardTipsCardPropData> propDataList;

    //武将技能列表
    public List<CardTipsCardSkillData> skillDataList;
}
