/*
 * Runs one item slot in a card-equipment UI. The constructor looks up the quality frame, the icon,
 * the count label and the Sprite_Jia marker under the given GameObject, and makes a click anywhere
 * on the slot call the callback's OpenIntensifyAddItemPanel. SetItemData then switches the slot
 * between a filled state and an empty state, and Destroy releases it.
 */
using UnityEngine;

public class AttributeItemInfo
{
    GameClient.SCostEntity m_SCostEntity;

    GameObject gameObject;
    UISprite m_Sprite_QualityBox;
    UISprite m_Sprite_ItemIcon;
    UILabel m_Label_ItemCount;
    GameObject m_Sprite_Jia;
    public AttributeItemInfo(GameObject go,ICardEquipInfoSystem callBack)
    {
        gameObject = go;
        m_Sprite_QualityBox = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Quality");
        m_Sprite_ItemIcon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_ItemIcon");
        m_Label_ItemCount = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_ItemCount");
        m_Sprite_Jia = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Jia");
        TGCommonFunc.AddBtnMsg(gameObject, (GameObject g) =>
        {
            callBack.OpenIntensifyAddItemPanel();
        });
    }
    /// <summary>
    /// An id of zero or below, or an id with no item data, gives the empty state: the icon is
    /// hidden, the frame uses the settinggood1 sprite, the count is cleared and Sprite_Jia is
    /// shown. Any other id fills the slot and shows num as given, so id 7 with num 3 shows "3".
    /// </summary>
    public void SetItemData(int id, int num)
    {
        if (id > 0)
        {
            m_Sprite_ItemIcon.gameObject.SetActive(true);
            m_Sprite_Jia.SetActive(false);
            var itemNormalData = PubMethod.GetItemNormalData(id);
            if (itemNormalData == null)
            {
                m_Sprite_ItemIcon.gameObject.SetActive(false);
                m_Sprite_QualityBox.spriteName = "settinggood1";
                m_Label_ItemCount.text = string.Empty;
                m_Sprite_Jia.SetActive(true);
                return;
            }

            // The count text is set only once the item data is known, so an unknown id never
            // leaves a count next to the empty frame.
            m_Label_ItemCount.text = num.ToString();
            m_Sprite_ItemIcon.atlas = itemNormalData.UseAtlas;
            m_Sprite_ItemIcon.spriteName = itemNormalData.ItemIcon;
            m_Sprite_QualityBox.spriteName = itemNormalData.QualityBgName;
        }
        else
        {
            m_Sprite_ItemIcon.gameObject.SetActive(false);
            m_Sprite_QualityBox.spriteName = "settinggood1";
            m_Label_ItemCount.text = string.Empty;
            m_Sprite_Jia.SetActive(true);
        }
    }

    public void Destroy()
    {
        m_SCostEntity = null;
        m_Sprite_QualityBox = null;
        m_Sprite_ItemIcon = null;
        m_Label_ItemCount = null;
        m_Sprite_Jia = null;
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
