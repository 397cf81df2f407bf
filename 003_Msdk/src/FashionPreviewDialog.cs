/*
 * Drives a fashion preview popup. It builds a FashionItemHeader on the header child with the time
 * label hidden, wires the close and try buttons, and Refresh fills the header and the description
 * from a FashionItemData.
 */
using UnityEngine;

/// <summary>
/// 时装预览窗口
/// </summary>
public class FashionPreviewDialog
{
    private GameObject m_dialog; //窗口物体
    private FashionItemHeader m_itemHeader; //时装头信息
    private UILabel m_contentLabel; //描述

    public FashionPreviewDialog(GameObject go, IPlayerFashionSysCallback callback)
    {
        m_dialog = go;
        GameObject header = TGCommonFunc.GetGameObjectByName(m_dialog, "FashionItemHeader");
        m_itemHeader = new FashionItemHeader(header);
        m_itemHeader.ShowTime(false);
        m_contentLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_Content");
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Close"),
            delegate(GameObject obj)
            {
                Show(false);
            });
        // The try button hides the dialog first, then calls OnTryFashion on the callback passed
        // in.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Try"),
            delegate(GameObject obj)
            {
                //尝试穿着
                Show(false);
                callback.OnTryFashion();
            });
    }

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="show"></param>
    public void Show(bool show)
    {
        m_dialog.SetActive(show);
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="data"></param>
    public void Refresh(FashionItemData data)
    {
        m_itemHeader.Refresh(data);
        m_contentLabel.text = data.Destript;
    }

    public void Destroy()
    {
        m_dialog = null;
        m_contentLabel = null;
        // Also clears the header's references, without destroying any GameObject.
        if (m_itemHeader != null)
        {
            m_itemHeader.Destroy();
            m_itemHeader = null;
        }
    }
}
