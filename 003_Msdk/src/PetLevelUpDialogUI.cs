/*
 * Fills a result dialog for a pet's star-up or awakening. PetLevelUpDialogData carries the title
 * kind, the pet icon data, the property changes and the new level. SetData picks the title sprite,
 * fills the icon and a pool of PetLevelUpDialogItemUI rows inside Items, then shows either the
 * star row or the awakening level text. The constructor binds every widget once, so SetData can be
 * called again on the same instance. The background button only disables the dialog, while Destroy
 * releases the icon and the pooled rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Input to SetData: title decides whether the star row or the awakening labels show, and newLevel
/// feeds whichever one does.
/// </summary>
public class PetLevelUpDialogData
{
    public EPetLevelUpTitle title;
    public PetCommonItemUIBaseData petData;
    public List<PetPropertyItemData> itemsDataList;
    public int newLevel;
}

public class PetLevelUpDialogUI : UIBase
{
    /// <summary>
    /// Maps each title kind to its sprite name; a title with no entry gets an empty sprite name.
    /// </summary>
    private readonly Dictionary<byte, string> titleDict = new Dictionary<byte, string>()
    {
        {(byte)EPetLevelUpTitle.StarUp, "txt_shengxingchenggong"},
        {(byte)EPetLevelUpTitle.Awakening, "txt_juexingchenggong"},
    };

    private PetCommonItemUIBase PetCommonItem;
    private UISprite Sprite_Title;
    private GameObject Items;
    private UIScrollView ScrollView_Items;
    private UITable Table_Items;
    /// <summary>
    /// Rows are reused across SetData calls. The pool only grows, and surplus rows are disabled
    /// instead of removed.
    /// </summary>
    private List<PetLevelUpDialogItemUI> m_itemList;
    private GameObject Button_Background;
    private PetStarUI Star;
    private GameObject AwakeningInfo;
    private UILabel Label_OldLevel;
    private UILabel Label_NewLevel;

    public PetLevelUpDialogUI()
        : base("PetSys/PetLevelUpDialog")
    {
        this.PetCommonItem = new PetCommonItemUI(TGCommonFunc.GetGameObjectByName(m_root, "PetCommonItem"));
        this.Sprite_Title = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_Title");
        this.Items = TGCommonFunc.GetGameObjectByName(m_root, "Items");
        this.ScrollView_Items = Items.GetComponent<UIScrollView>();
        this.Table_Items = Items.GetComponent<UITable>();
        this.m_itemList = new List<PetLevelUpDialogItemUI>();
        this.Button_Background = TGCommonFunc.GetGameObjectByName(m_root, "Button_Background");
        TGCommonFunc.AddBtnMsg(Button_Background, bjs);
        this.Star = new PetStarUI(TGCommonFunc.GetGameObjectByName(m_root, "Star"));
        this.AwakeningInfo = TGCommonFunc.GetGameObjectByName(m_root, "AwakeningInfo");
        this.Label_OldLevel = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_OldLevel");
        this.Label_NewLevel = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_NewLevel");
    }

    public override void Destroy()
    {
        if (PetCommonItem != null)
        {
            PetCommonItem.Destroy();
            PetCommonItem = null;
        }
        if (m_itemList != null)
        {
            for (int i = 0; i < m_itemList.Count; i++)
            {
                m_itemList[i].Destroy();
            }
            m_itemList.Clear();
            m_itemList = null;
        }
        Sprite_Title = null;
        Items = null;
        ScrollView_Items = null;
        Table_Items = null;
        Button_Background = null;

        base.Destroy();
    }

    public void SetData(PetLevelUpDialogData data)
    {
        Enable(true);
        if (data != null)
        {
            Sprite_Title.spriteName = titleDict.ContainsKey((byte)data.title) ? titleDict[(byte)data.title] : string.Empty;

            PetCommonItem.SetData(data.petData);

            if (data.itemsDataList != null)
            {
                int i = 0;
                for (; i < data.itemsDataList.Count; i++)
                {
                    // A new row is made only when i reaches the pool size, so earlier rows are
                    // reused in order; 2 pooled rows and 4 entries create rows 3 and 4.
                    if (i == m_itemList.Count)
                    {
                        var item = new PetLevelUpDialogItemUI(Items);
                        m_itemList.Add(item);
                    }

                    m_itemList[i].SetData(data.itemsDataList[i]);
                }
                // Rows past this data's count stay in the pool but are disabled; 5 pooled rows and
                // 3 entries disable rows 4 and 5.
                for (; i < m_itemList.Count; i++)
                {
                    m_itemList[i].Enable(false);
                }

                // The scroll position is reset only after the table has laid out the rows, so it
                // measures the new content.
                Table_Items.repositionNow = true;
                Table_Items.onReposition = () =>
                {
                    ScrollView_Items.ResetPosition();
                };
            }

            // The star row and the awakening labels depend on the title and exclude each other;
            // any other title shows neither.
            Star.Enable(data.title == EPetLevelUpTitle.StarUp);
            AwakeningInfo.SetActive(data.title == EPetLevelUpTitle.Awakening);
            if (Star.gameObject.activeSelf)
            {
                Star.SetStarNum(data.newLevel);
            }
            if (AwakeningInfo.activeSelf)
            {
                Label_NewLevel.text = data.newLevel + PetPredefine.awakenRankTail;
                // The subtraction runs before the string concatenation, so newLevel 3 shows 3 and
                // 2, each followed by awakenRankTail.
                Label_OldLevel.text = data.newLevel - 1 + PetPredefine.awakenRankTail;
            }
        }
    }

    /// <summary>
    /// Disables the dialog instead of destroying it, so the instance and its pooled rows remain for
    /// the next SetData.
    /// </summary>
    private void bjs(GameObject gg)
    {
        Enable(false);
    }
}
