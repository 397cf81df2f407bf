/*
 * Shows a reusable buy-confirmation dialog for shop items. ShopDialogControl keeps one static
 * ShopBuyItemDialog, rebuilding it when missing or destroyed, and passes each caller's callback
 * and ShopBuyItemDialogData to it. The dialog fills its labels, price sprite and a grid of
 * property boxes from the data. Pressing buy hides the dialog and calls the callback with the
 * data's Id, while either close button only hides it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopDialogControl
{
    private static ShopBuyItemDialog m_shopBuyItemDialog;

    public static void ShowShopBuyItemDialog (ShopBuyItemDialogData data, System.Action<int> callback)
    {
        // Unity's overloaded == treats a destroyed GameObject as null, so a dialog whose root was
        // destroyed is rebuilt.
        if (m_shopBuyItemDialog == null || m_shopBuyItemDialog.RootObj == null)
        {
            m_shopBuyItemDialog = new ShopBuyItemDialog(callback);
        }
        // Runs even after construction, so the latest caller always receives the buy result.
        m_shopBuyItemDialog.SetCB(callback);
        m_shopBuyItemDialog.SetData(data);
    }
}


/// <summary>
/// Carries one item's purchase display: text, count, price with its sprite and atlas, the item
/// shown, and optional property lines that replace the Cotent1 text.
/// </summary>
public class ShopBuyItemDialogData
{
    public int Id;

    public string Cotent1;
    public string Cotent2;

    public string BuyCount;
    public string Price;

    public string PriceSprite;

    public UIAtlas PriceAtlas;

    public List<BagPropData> m_propData;

    public ItemNormalData ItemNormalData = new ItemNormalData();

    public ShopBuyItemDialogData()
    {
        m_propData = new List<BagPropData> ();
    }
}

/// <summary>
/// Instantiates the prefab under the UI camera once and is reused between purchases; m_bagProps is
/// a pool of property boxes kept across SetData calls.
/// </summary>
public class ShopBuyItemDialog
{
    private const string m_rootPrefabName = "ShopSys/ShopBuyItemDialog";
    private const string m_content1Name = "Label_InfoCotent";
    private const string m_content1BgName = "DescripBg";
    private const string m_content2Name = "Label_DecripContent";
    private const string m_buyPriceName = "Label_BuyPrice";
    private const string m_buyPriceSpriteName = "Sprite_BuyPrice";
    private const string m_buyCountName = "Label_BuyCount";
    private const string m_gridName = "Grid";

    private GameObject m_root;
    private UISprite m_content1Bg;
    private List<BagPropBox> m_bagProps;
    private UILabel m_content2;
    private UILabel m_buyCount;
    private UILabel m_buyPriceL;
    private UISprite m_buyPriceS;
    private UILabel m_leftBtn2Name;
    private UILabel m_contetn1Name;
    private GameObject m_grid;
    ItemNormalUI m_itemNormalUI;

    private System.Action<int> m_callback;
    private int m_callBackId;

    public ShopBuyItemDialog (System.Action<int> callback)
    {
        GameObject cameraGo = EldaRaCore.GetIntance ().GetUICameraGO ();
        GameResourceMgr resource = EldaRaCore.GetIntance ().GetResourceMgr ();
        GameObject tempPrefab = resource.GetResourceByPath<GameObject> (m_rootPrefabName);
        m_root = PubMethod.GetInstanceGobyPrefab (tempPrefab, cameraGo);
        m_itemNormalUI = new ItemNormalUI (m_root);

        m_grid = TGCommonFunc.GetGameObjectByName (m_root, m_gridName);
        m_bagProps = new List<BagPropBox> ();

        m_contetn1Name = TGCommonFunc.GetComponentByName<UILabel> (m_root, m_content1Name);
        m_content1Bg = TGCommonFunc.GetComponentByName<UISprite> (m_root, m_content1BgName);
        m_content2 = TGCommonFunc.GetComponentByName<UILabel> (m_root, m_content2Name);
        m_buyCount = TGCommonFunc.GetComponentByName<UILabel> (m_root, m_buyCountName);
        m_buyPriceL = TGCommonFunc.GetComponentByName<UILabel> (m_root, m_buyPriceName);
        m_buyPriceS = TGCommonFunc.GetComponentByName<UISprite> (m_root, m_buyPriceSpriteName);
        // The background and the close button both just hide the dialog without calling the
        // callback.
        GameObject btnClsoeG = TGCommonFunc.GetGameObjectByName (m_root, "Btn_CloseBg");
        TGCommonFunc.AddBtnMsg (btnClsoeG, OnBtnCloseClick, UIButtonMsg.Trigger.OnClick, AudioType.UI);
        GameObject btnCloseG = TGCommonFunc.GetGameObjectByName (m_root, "Btn_Close");
        TGCommonFunc.AddBtnMsg (btnCloseG, OnBtnCloseClick, UIButtonMsg.Trigger.OnClick, AudioType.UI);
        GameObject leftBtn2G = TGCommonFunc.GetGameObjectByName (m_root, "Btn_Buy");
        TGCommonFunc.AddBtnMsg (leftBtn2G, OnBtnBuyClick, UIButtonMsg.Trigger.OnClick, AudioType.UI);

        m_callback = callback;
        // Stays -1 until SetData supplies an Id.
        m_callBackId = -1;
    }

    public void SetCB (System.Action<int> callback)
    {
        m_callback = callback;
    }

    public void SetData (ShopBuyItemDialogData data)
    {
        m_root.SetActive (true);
        m_callBackId = data.Id;
        m_itemNormalUI.Show (data.ItemNormalData, "");
        // With no property lines only the Cotent1 label shows and the background fits its height
        // plus 23.
        if (data.m_propData.Count == 0)
        {
            m_contetn1Name.gameObject.SetActive (true);
            m_grid.SetActive (false);
            m_contetn1Name.text = data.Cotent1;
            m_content1Bg.height = 23 + m_contetn1Name.height;
        }
        else
        {
            m_contetn1Name.gameObject.SetActive (false);
            m_grid.SetActive (true);
            // The pool only grows: with 3 boxes and 5 lines two boxes are added, and it never
            // shrinks.
            if (m_bagProps.Count < data.m_propData.Count)
            {
                int createCount = data.m_propData.Count - m_bagProps.Count;
                for (int i = 0; i < createCount; ++i)
                {
                    BagPropBox temp = new BagPropBox (m_grid);
                    this.m_bagProps.Add (temp);
                }
            }
            // Boxes past the line count get null; with 5 boxes and 3 lines, boxes 3 and 4 get
            // null.
            for (int i = 0; i < m_bagProps.Count; ++i)
            {
                BagPropData temp = null;
                if (i < data.m_propData.Count)
                {
                    temp = data.m_propData [i];
                }
                m_bagProps [i].SetPropBox (temp);
            }

            UIGrid comGrid = m_grid.GetComponent<UIGrid> ();
            comGrid.repositionNow = true;
            // Example: cellHeight 40 and 3 lines give a background height of 130.
            m_content1Bg.height = 10 + (int)(comGrid.cellHeight * data.m_propData.Count);
        }

        m_content2.text = data.Cotent2;
        // Re-anchors the label after its text changes so its layout matches the new size.
        m_content2.UpdateAnchors ();
        m_buyPriceL.text = data.Price;

        m_buyPriceS.spriteName = data.PriceSprite;
        m_buyPriceS.atlas = data.PriceAtlas;

        m_buyCount.text = data.BuyCount;

    }

    private void OnBtnCloseClick (GameObject ob)
    {
        HideUI ();
    }

    /// <summary>
    /// Hides first, then calls back with the Id from the last SetData.
    /// </summary>
    private void OnBtnBuyClick (GameObject ob)
    {
        m_root.SetActive (false);
        m_callback (m_callBackId);
    }

    public void HideUI ()
    {
        m_root.SetActive (false);
    }

    public GameObject RootObj {
        get {
            return m_root;
        }
    }
}
