/*
 * Popup that previews a SmallPayData's items: the constructor hooks the close button and hides the
 * popup, InitData shows it and rebuilds one icon per item, and the close button hides it again.
 */
using UnityEngine;

public class SmallPayPreviewUI
{
    static private SmallPayPreviewUI Instance = null;

    public GameObject gameObject=null;
    private GameObject closeBtn=null;
    private GameObject CoinPrent = null;

    public SmallPayPreviewUI(GameObject go)
    {
        gameObject = go;

        closeBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Close");
        CoinPrent = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Item");

        TGCommonFunc.AddBtnMsg(closeBtn, buttonClick);

        Enable(false);
    }

    private void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    public void InitData(SmallPayData data)
    {
        Enable(true);
        // Clears the icons from any previous call; Destroy removes them at the end of the frame.
        for (int i = 0; i < CoinPrent.transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(CoinPrent.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < data.items.Count; i++)
        {
            GameObject go = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", CoinPrent);
            // Icons are named by their index, 0 upward.
            go.name = i.ToString();
            var item = new ItemNormalUI(go);
            ItemNormalData data2 = PubMethod.GetItemNormalData(data.items[i],false,"Plan1");
            item.Show(data2, "");
            item.nameShow = true;
        }
    }

    private void buttonClick(GameObject btn)
    {
        if (btn == closeBtn.gameObject)
        {
            Enable(false);
        }
    }

    /// <summary>
    /// Only drops the references; the popup object is not destroyed here.
    /// </summary>
    public void Destroy()
    {
        gameObject = null;
        closeBtn = null;
        CoinPrent=null;
    }

}
