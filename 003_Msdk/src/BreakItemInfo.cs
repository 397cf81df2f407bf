/*
 * Shows one required cost item with its owned and needed counts, and opens the item's get-path
 * dialog when the slot is clicked. SetItemData stores the cost entry that the click handler later
 * reads, so it must run with a valid entry before a click is handled. A null entry or an unknown
 * item id hides the slot instead. Destroy clears the references and destroys the slot's
 * GameObject.
 */
using System;
using UnityEngine;

public class BreakItemInfo
{
    GameClient.SCostEntity m_SCostEntity;

    GameObject gameObject;
    UISprite m_Sprite_QualityBox;
    UISprite m_Sprite_ItemIcon;
    UILabel m_Label_ItemCount;
    GameObject m_Sprite_Jia;
    public BreakItemInfo(GameObject go)
    {
        gameObject = go;
        m_Sprite_QualityBox = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Quality");
        m_Sprite_ItemIcon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_ItemIcon");
        m_Label_ItemCount = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_ItemCount");
        m_Sprite_Jia = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Jia");
        TGCommonFunc.AddBtnMsg(gameObject, (GameObject g) =>
        {
            // The dialog gets the required count from the stored cost entry, or 0 when no item
            // data is found for its id. The id is cast to ushort, so only its low 16 bits reach
            // the dialog.
            ItemNormalData itemNormalData = PubMethod.GetItemNormalData(m_SCostEntity.id_);
            if (itemNormalData == null)
            {
                PublicDialogSys.GetInstance().ShowGetPathDialog((ushort)m_SCostEntity.id_,
                    new System.Action<DialogEventType, object>(PathDialogEventCall), ESubSys.CardEquip, 0);
            }
            else
            {
                PublicDialogSys.GetInstance().ShowGetPathDialog((ushort)m_SCostEntity.id_,
                    new System.Action<DialogEventType, object>(PathDialogEventCall), ESubSys.CardEquip, (int)m_SCostEntity.value_);
            }
        });
    }

    //设置道具信息
    public void SetItemData(GameClient.SCostEntity sCostEntity)
    {
        if (sCostEntity == null)
        {
            gameObject.SetActive(false);
            return;
        }

        var itemNormalData = PubMethod.GetItemNormalData(sCostEntity.id_);
        if (itemNormalData == null)
        {
            gameObject.SetActive(false);
            return;
        }

        m_SCostEntity = sCostEntity;
        gameObject.SetActive(true);
        // With enough items the text is a plain "owned/needed" and the marker is hidden. When
        // short, the text is wrapped in the E6AA8C colour through NGUI markup and the marker is
        // shown, so owned 3 and needed 5 gives "[E6AA8C]3/5[-]".
        if (itemNormalData.ItemCount >= sCostEntity.value_)
        {
            m_Label_ItemCount.text = string.Format("{0}/{1}", itemNormalData.ItemCount, sCostEntity.value_);
            m_Sprite_Jia.SetActive(false);
        }
        else
        {
            m_Label_ItemCount.text = string.Format("[E6AA8C]{0}/{1}[-]", itemNormalData.ItemCount, sCostEntity.value_);
            m_Sprite_Jia.SetActive(true);
            // In the short case the atlas, icon and frame set below come from this second lookup
            // with the extra true argument, not from the first one.
            itemNormalData = PubMethod.GetItemNormalData(sCostEntity.id_, true);
        }

        m_Sprite_ItemIcon.atlas = itemNormalData.UseAtlas;
        m_Sprite_ItemIcon.spriteName = itemNormalData.ItemIcon;
        m_Sprite_QualityBox.spriteName = itemNormalData.QualityBgName;
    }
    //通用事件响应函数
    void PathDialogEventCall(DialogEventType eventType, object para)
    {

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
