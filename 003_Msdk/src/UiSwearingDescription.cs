/*
 * Description panel with tabs on the left and content on the right, driven by
 * SwearingDescriptionDataMap. FlashToggle shows the panel, reuses or creates one tab per data row,
 * hides surplus tabs and selects the first. FlashLable(id) renders one entry. Without an iconName,
 * the description lines are joined into Label_Tips. With one, each line gets a pooled label in a
 * scroll list, and an image is loaded. The close button only hides the panel, and Destory destroys
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// One left tab. id is the data id that is passed to FlashLable when the tab is clicked.
/// </summary>
public class SwearingToggleData
{
    public GameObject gameObject;
    public UILabel toggleName;
    public UISprite toggleSprite;
    public int id;
}

public class UiSwearingDescription
{
    #region Variable

    private GameObject gameObject;
    private UIButton button_Close;
    private UIScrollView Scroll_Toggle;
    private UIScrollView Scroll_Label;
    private UITexture texture;
    private UILabel Label_Tips;

    /// <summary>
    /// Pools that grow on demand and never shrink. Entries beyond the current data are deactivated,
    /// not removed.
    /// </summary>
    private List<SwearingToggleData> leftToggleList = new List<SwearingToggleData>();
    private List<UILabel> rightLabelList = new List<UILabel>();

    /// <summary>
    /// Text color of the selected tab. Unselected tabs use white.
    /// </summary>
    Color m_black = new Color(0.06666667f, 0.09803922f, 0.15686275f);

    #endregion

    public UiSwearingDescription()
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("SwearingPKSys/SwearingDescriptionPanel", parent);
        Scroll_Toggle = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "Scroll_Toggle");
        Scroll_Label = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "Scroll_Label");
        texture = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "UITexture");

        button_Close = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Close");
        Label_Tips = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Tips");

        TGCommonFunc.AddBtnMsg(button_Close.gameObject, ButtonCloseClick, UIButtonMsg.Trigger.OnClick, AudioType.Click);
    }

    #region Buttom Event
    /// <summary>
    /// 左侧标签每个物体的函数
    /// </summary>
    public void FlashToggle()
    {
        gameObject.SetActive(true);

        List<SwearingDescriptionData> list = TGLocalDataManager.getInstance().GetDataMap<SwearingDescriptionDataMap>().dataList;
        // A null list returns after the panel is already shown, leaving existing tabs as they
        // were.
        if(list == null)
            return;

        for (int i = 0; i < list.Count; i++)
        {
            // An existing pooled tab is reused and its id and text are overwritten for row i.
            if (leftToggleList.Count > i)
            {
                leftToggleList[i].gameObject.SetActive(true);
                leftToggleList[i].id = list[i].id;
                leftToggleList[i].toggleName.text = list[i].toggleName;
            }
            else
            {
                SwearingToggleData leftData = new SwearingToggleData();
                leftData.gameObject = PubMethod.GetInstanceGObyPath("SwearingPKSys/SwearingButton", Scroll_Toggle.gameObject);
                leftData.toggleName = TGCommonFunc.GetComponentByName<UILabel>(leftData.gameObject, "Label_Name");
                leftData.toggleName.text = list[i].toggleName;
                leftData.toggleSprite = TGCommonFunc.GetComponentByName<UISprite>(leftData.gameObject, "Sprite_Bg");
                leftData.id = list[i].id;

                leftToggleList.Add(leftData);

                // The click handler is attached only when a tab is first created, so reused tabs
                // keep their original handler.
                TGCommonFunc.AddBtnMsg(leftData.gameObject, OnToggleClick, UIButtonMsg.Trigger.OnClick, AudioType.Tog);
            }
        }

        // Hides surplus pooled tabs. For example, 5 pooled tabs and 3 rows deactivates indices 4
        // and 3.
        if (list.Count < leftToggleList.Count)
        {
            for (int i = leftToggleList.Count - 1; i >= list.Count; i--)
            {
                leftToggleList[i].gameObject.SetActive(false);
            }
        }

        // Selects the first pooled tab, which also fills the right side. With an empty list but
        // existing pool entries, a hidden tab is selected.
        if (leftToggleList.Count > 0)
            OnToggleClick(leftToggleList[0].gameObject);

        Scroll_Toggle.GetComponent<UIGrid>().repositionNow = true;

    }
    /// <summary>
    /// 右侧标签函数
    /// </summary>
    public void FlashLable(int _id)
    {
        // An unknown id returns early, leaving the previous content on screen.
        SwearingDescriptionData data = TGLocalDataManager.getInstance().GetDataMap<SwearingDescriptionDataMap>().getData(_id);
        if (data == null)
        {
            return;
        }

        // Entries without an icon use a single tips label. Entries with an icon use the scroll
        // list and the image.
        if (string.IsNullOrEmpty(data.iconName))
        {
            if (null != texture)
            {
                texture.gameObject.SetActive(false);
            }
            Label_Tips.gameObject.SetActive(true);
            Label_Tips.text = string.Empty;
            for (int i = 0; i < data.descriptions.Count; i++)
            {
                // Every line, including the last, is followed by a newline.
                Label_Tips.text += data.descriptions[i] + "\n";
            }

            Scroll_Label.gameObject.SetActive(false);
        }
        else
        {
            Scroll_Label.gameObject.SetActive(true);
            Label_Tips.gameObject.SetActive(false);
            if (null != texture)
            {
                texture.gameObject.SetActive(true);
            }
            

            // The load callback runs independently of the code below. Whenever it runs, it
            // re-enables the texture and assigns the loaded image.
            EldaRaCore.GetIntance().GetResourceMgr().LoadTextureCheckUpdate(data.iconName + ".png", "Swearing/" + data.iconName, (Texture2D _texture) =>
                {
                    if (texture != null)
                    {
                        texture.gameObject.SetActive(true);
                        texture.mainTexture = _texture;
                    }
                }, true);

            for (int i = 0; i < data.descriptions.Count; i++)
            {
                if (rightLabelList.Count > i)
                {
                    rightLabelList[i].gameObject.SetActive(true);
                    rightLabelList[i].text = data.descriptions[i];
                }
                else
                {
                    GameObject labelObj = PubMethod.GetInstanceGObyPath("SwearingPKSys/SwearingLabel", Scroll_Label.gameObject);
                    UILabel label = TGCommonFunc.GetComponentByName<UILabel>(labelObj, "Label");
                    label.text = data.descriptions[i];

                    rightLabelList.Add(label);
                }
            }

            // Hides pooled labels beyond this entry's line count, from the end down.
            if (rightLabelList.Count > data.descriptions.Count)
            {
                for (int i = rightLabelList.Count - 1; i >= data.descriptions.Count; i--)
                {
                    rightLabelList[i].gameObject.SetActive(false);
                }
            }

            Scroll_Label.GetComponent<UIGrid>().repositionNow = true;

            // Synchronous lookup of a material under the icon name. If none is found, the texture
            // is hidden, but a load callback that runs later turns it back on.
            UnityEngine.Object topTexture = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<UnityEngine.Material>(data.iconName);
            if (null != texture)
            {
                if (null == topTexture)
                {
                    texture.gameObject.SetActive(false);
                }
                else
                {
                    // Assigns an instantiated copy of the found material.
                    texture.material = UnityEngine.Object.Instantiate(topTexture) as Material;
                }
            }
        }
    }

    /// <summary>
    /// Only deactivates, so the tab and label pools survive for the next FlashToggle.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The lists are only cleared. The pooled objects go away only if they are under gameObject
    /// when it is destroyed below.
    /// </summary>
    public void Destory()
    {
        button_Close = null;
        Scroll_Toggle = null;
        Scroll_Label = null;
        leftToggleList.Clear();
        rightLabelList.Clear();
        texture = null;
        Label_Tips = null;

        if (null != gameObject)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        gameObject = null;
    }
    #endregion

    #region Method
    /// <summary>
    /// 关闭
    /// </summary>
    private void ButtonCloseClick(GameObject _go)
    {
        Hide();
    }

    /// <summary>
    /// 左侧单个标签点击
    /// </summary>
    private void OnToggleClick(GameObject _go)
    {
        // Single selection: the clicked tab gets the dark color and the _1_1 sprite and loads its
        // entry. Every other tab, hidden ones included, is reset to white and _1_2.
        for (int i = 0; i < leftToggleList.Count; i++)
        {
            if (_go == leftToggleList[i].gameObject)
            {
                FlashLable(leftToggleList[i].id);
                leftToggleList[i].toggleName.color = m_black;
                leftToggleList[i].toggleSprite.spriteName = "tabshenqing_1_1";
            }
            else
            {
                leftToggleList[i].toggleName.color = new Color(1,1,1);
                leftToggleList[i].toggleSprite.spriteName = "tabshenqing_1_2";
            }
        }
    }

    #endregion
}
