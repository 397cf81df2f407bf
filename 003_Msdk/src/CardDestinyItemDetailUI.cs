/*
 * Shows a popup with a destiny's name and one row per level description, built from
 * CardDestinyItemDetailData. SetData shows the popup, rebuilds the rows as CardDestinyLevelDesUI
 * children of the level panel and starts a coroutine on the core object to lay out the table and
 * reset its scroll view. The close button only hides the popup, so one instance can be refilled by
 * later SetData calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardDestinyItemDetailUI
{
	public GameObject gameObject;

    private UILabel Label_Name;

    private GameObject Panel_DestinyLevelDes;

    private UIScrollView Scroll_Panel_DestinyLevelDes;

    private UITable Table_Panel_DestinyLevelDes;

    private List<CardDestinyLevelDesUI> levelDesUis;

    private GameObject Btn_CloseBg;
	
	public CardDestinyItemDetailUI(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("CardInfoSys/DestinyItemDetail", parent);

        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Panel_DestinyLevelDes = TGCommonFunc.GetGameObjectByName(gameObject, "Panel_DestinyLevelDes");
        Scroll_Panel_DestinyLevelDes = Panel_DestinyLevelDes.GetComponent<UIScrollView>();
        Table_Panel_DestinyLevelDes = Panel_DestinyLevelDes.GetComponent<UITable>();

        Btn_CloseBg = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_CloseBg");
        // Hiding instead of destroying keeps every looked-up widget valid for the next SetData.
        TGCommonFunc.AddBtnMsg(Btn_CloseBg, go =>
        {
            Enable(false);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Closedialog);

        levelDesUis = new List<CardDestinyLevelDesUI>();
    }

    public void SetData(CardDestinyItemDetailData data)
    {
        // The popup is shown even when data is null, and in that case its previous contents stay.
        Enable(true);

        if (data != null)
        {
            Label_Name.text = data.name;

            // GameObject.Destroy takes effect at the end of the frame, so childCount stays the
            // same during this loop and every old row is reached by index.
            for (int i = 0; i < Panel_DestinyLevelDes.transform.childCount; i++)
            {
                GameObject.Destroy(Panel_DestinyLevelDes.transform.GetChild(i).gameObject);
            }

            // The old row wrappers are dropped without calling their Destroy, since their objects
            // were already queued for removal above.
            levelDesUis.Clear();

            if (data.levelDesList != null)
            {
                CardDestinyLevelDesUI tempUi = null;
                for (int i = 0; i < data.levelDesList.Count; i++)
                {
                    tempUi = new CardDestinyLevelDesUI(Panel_DestinyLevelDes);
                    tempUi.SetData(data.levelDesList[i]);
                    levelDesUis.Add(tempUi);
                }

                // The table repositions one frame later, once the destroyed rows are actually gone,
                // and the scroll view resets after the layout has settled.
                EldaRaCore.GetIntance().StartCoroutine(Reposition());
            }
        }
    }

    private IEnumerator Reposition()
    {
        yield return 0;

        Table_Panel_DestinyLevelDes.Reposition();

        yield return 0;

        Scroll_Panel_DestinyLevelDes.ResetPosition();
    }

    public void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    public void Destroy()
    {
        Label_Name = null;
        Panel_DestinyLevelDes = null;
        Scroll_Panel_DestinyLevelDes = null;
        Table_Panel_DestinyLevelDes = null;
        Btn_CloseBg = null;

        if (levelDesUis != null)
        {
            for (int i = 0; i < levelDesUis.Count; i++)
            {
                levelDesUis[i].Destroy();
                levelDesUis[i] = null;
            }

            levelDesUis.Clear();
            levelDesUis = null;
        }

        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}

/// <summary>
/// This is the input for SetData: the title text and the level rows in display order. A null list
/// removes the old rows and adds none.
/// </summary>
public class CardDestinyItemDetailData
{
    public string name;

    public List<CardDestinyLevelDesData> levelDesList;
}
