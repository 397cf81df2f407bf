/*
 * Shows one enemy stage card: name, stage number, a killed marker, a chest button with its
 * open/closed state and a red tip, and a position helper for placing the card. Clicking the chest
 * reports the stage index through OnShowSigleBox, and clicking the card itself reports it through
 * OnSelectEnemy. Both handlers read the index saved by the most recent SetData call.
 */
using static GameClient;
using UnityEngine;

public class HeroLegendEnemyInfoUI
{
    private GameObject m_root;
    private UISprite Sprite_Bottom;
    private UILabel Label_Name;
    private UILabel Label_Info;
    private UISprite Sprite_Killed;
    private GameObject BtnBox;
    private HeroLegendBoxUI m_boxUi;
    private int m_index;
    /// <summary>
    /// This stays false until SetData receives non-null data.
    /// </summary>
    private bool hasChest;//是否有宝箱

    public HeroLegendEnemyInfoUI(GameObject parent, IHeroLegendSysCallback callback)
    {
        m_root = PubMethod.GetInstanceGObyPath("HeroLegendSys/HeroLegendEnemyInfo", parent);
        Sprite_Bottom = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_Bottom");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Name");
        Label_Info = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Info");
        Sprite_Killed = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_Killed");
        BtnBox = TGCommonFunc.GetGameObjectByName(m_root, "BtnBox");
        m_boxUi = new HeroLegendBoxUI(TGCommonFunc.GetGameObjectByName(m_root, "Sprite_Chest"));

        TGCommonFunc.AddBtnMsg(BtnBox, (GameObject gg) => callback.OnShowSigleBox(m_index));
        TGCommonFunc.AddBtnMsg(m_root, (GameObject gg) => callback.OnSelectEnemy(m_index));
    }

    public GameObject gameObject { get { return m_root; } }

    public bool HasChest { get { return hasChest; } }

    public void Destroy()
    {
        if (m_root != null)
        {
            GameObject.Destroy(m_root);
            m_root = null;
        }
    }

    /// <summary>
    /// If data is null, only the index is updated, and the visuals and hasChest keep their previous
    /// values.
    /// </summary>
    public void SetData(SGeneralStoryData data, int index)
    {
        m_index = index;
        if (data != null)
        {
            hasChest = data.chest_flag_ == 1;
            Sprite_Bottom.spriteName = hasChest ? "wujiangzhuan_2" : "wujiangzhuan_3";
            Label_Name.text = data.level_name_;
            // The stage number counts from one, so index 0 shows as 第1关.
            Label_Info.text = string.Format("第{0}关", index+1);
            Sprite_Killed.gameObject.SetActive(data.level_state_ == 2);
            BtnBox.gameObject.SetActive(data.chest_flag_ == 1);
            SetBoxState(HeroLegendSys.GetBoxState(data));
            ShowRedTips(HeroLegendSys.CheckBoxIsFree(data));
        }
    }

    public void SetBoxState(HeroLegendBoxUI.BoxState state)
    {
        m_boxUi.SetData(state);
    }

    public void ShowRedTips(bool show)
    {
        m_boxUi.ShowRedTips(show);
    }

    public void PlayKilledAnimation()
    {
        Sprite_Killed.gameObject.SetActive(true);
    }
    public void SetPos(Vector3 pos)
    {
        m_root.transform.position = pos;
        // The card is first placed at the world position, then raised 85 units along y in its
        // parent's local space.
        m_root.transform.localPosition += new Vector3(0, 85, 0);
    }
    public void Enable(bool enable)
    {
        if (m_root != null)
        {
            m_root.SetActive(enable);
        }
    }
}
