/*
 * Holds the scrollable list of destiny entries on the card info screen. It creates one
 * CardDestinyItemUI per CardDestinyItemData under the DestinyItems grid and passes the callback
 * through to each entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;using static GameClient;

public class CardDestinyPanelUI 
{
    private ICardInfoSystem callback;

	public GameObject gameObject;

    private GameObject DestinyItems;

    private UIScrollView Scroll_DestinyItems;

    private UIGrid Grid_DestinyItems;

    private List<CardDestinyItemUI> cardDestinyItemList;
	
	public CardDestinyPanelUI(GameObject parent, ICardInfoSystem callback)
    {
        this.callback = callback;

        gameObject = PubMethod.GetInstanceGObyPath("CardInfoSys/CardInfoDestinyPanel", parent);

        DestinyItems = TGCommonFunc.GetGameObjectByName(gameObject, "DestinyItems");
        Scroll_DestinyItems = DestinyItems.GetComponent<UIScrollView>();
        Grid_DestinyItems = DestinyItems.GetComponent<UIGrid>();

        cardDestinyItemList = new List<CardDestinyItemUI>();
    }

    public void SetData(List<CardDestinyItemData> datas)
    {
        for (int i = 0; i < cardDestinyItemList.Count; i++)
        {
            // DestroyImmediate removes the old entries now, so the grid's Reposition further down
            // lays out only the new entries in this same frame.
            GameObject.DestroyImmediate(cardDestinyItemList[i].gameObject);
            cardDestinyItemList[i].gameObject = null;
        }

        cardDestinyItemList.Clear();

        // A null list just empties the panel, and no layout or scroll reset follows.
        if (datas != null)
        {
            CardDestinyItemUI tempUI = null;
            for (int i = 0; i < datas.Count; i++)
            {
                tempUI = new CardDestinyItemUI(DestinyItems, callback);
                tempUI.SetData(datas[i]);

                cardDestinyItemList.Add(tempUI);
            }

            // The grid is laid out first so that ResetPosition works on the new contents.
            Grid_DestinyItems.Reposition();
            Scroll_DestinyItems.ResetPosition();
        }
    }

    private IEnumerator Reposition()
    {
        Grid_DestinyItems.Reposition();

        yield return 0;

        Scroll_DestinyItems.ResetPosition();
    }

    public void Destroy()
    {
        callback = null;

        DestinyItems = null;

        Scroll_DestinyItems = null;

        Grid_DestinyItems = null;

        if (cardDestinyItemList != null)
        {
            for (int i = 0; i < cardDestinyItemList.Count; i++)
            {
                // Each entry's own Destroy also clears its data's icon list.
                cardDestinyItemList[i].Destroy();
                cardDestinyItemList[i] = null;
            }

            cardDestinyItemList.Clear();
            cardDestinyItemList = null;
        }

        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
