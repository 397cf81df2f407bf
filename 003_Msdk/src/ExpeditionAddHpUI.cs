/*
 * Hosts a scrolling list of heal rows under the UI camera and keeps a growing pool of row objects
 * that SetData reuses. Each SetData hides every pooled row, creates rows only when the list is
 * longer than the pool, and fills rows in order. It can also reposition the grid a frame later.
 * The close button only deactivates the window; Destroy releases the rows and the root.
 */
using UnityEngine;
using TG;
using System.Collections.Generic;
using System.Collections;

public class ExpeditionAddHpUI
{
    public GameObject gameObject;
    private GameObject Btn_Close;
    private GameObject AddHpItems;
    private UIScrollView Scroll_AddHpItems;
    private UIGrid Grid_AddHpItems;
    private UILabel Label_Title;
    private List<ExpeditionAddHpItemUI> expeditionAddHpItemUIList;

    private ExpeditionAddHpData data;
    public ExpeditionAddHpUI()
    {
        GameObject uiGameObject = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionAddHp", uiGameObject);

        Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
        AddHpItems = TGCommonFunc.GetGameObjectByName(gameObject, "AddHpItems");
        Scroll_AddHpItems = AddHpItems.GetComponent<UIScrollView>();
        Grid_AddHpItems = AddHpItems.GetComponent<UIGrid>();
        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");

        // Closing hides rather than destroys, so the pool and data survive for the next SetData.
        TGCommonFunc.AddBtnMsg(Btn_Close, (go) =>
        {
            Enable(false);
        });

        expeditionAddHpItemUIList = new List<ExpeditionAddHpItemUI>();
    }

    public ExpeditionAddHpData Data
    {
        get
        {
            return data;
        }
    }

    public void SetData(ExpeditionAddHpData data, bool reposition)
    {
        this.data = data;
        Enable(true);
        // Pooled rows beyond the new list length stay hidden. For example, a pool of 5 given 3
        // items shows rows 0 to 2 and leaves rows 3 and 4 disabled.
        for (int i = 0; i < expeditionAddHpItemUIList.Count; i++)
            expeditionAddHpItemUIList[i].Enable(false);

        if (data != null && data.itemDataList != null)
        {
            for (int i = 0; i < data.itemDataList.Count; i++)
            {
                if (expeditionAddHpItemUIList.Count <= i)
                {
                    ExpeditionAddHpItemUI itemUI = new ExpeditionAddHpItemUI(AddHpItems);
                    expeditionAddHpItemUIList.Add(itemUI);
                }
                expeditionAddHpItemUIList[i].SetData(data.itemDataList[i]);
            }

            if (reposition)
            {
                // The coroutine runs on the core object, since this class is not a component and
                // cannot start one itself.
                EldaRaCore.GetIntance().StartCoroutine(Reposition());
            }

            // The title is updated only when the data and its list are non-null.
            Label_Title.text = data.title;
        }
    }

    /// <summary>
    /// Resets the scroll view, yields once so Unity resumes on the next frame, and then repositions
    /// the grid, which is laid out one frame after the rows were enabled.
    /// </summary>
    private IEnumerator Reposition()
    {
        Scroll_AddHpItems.ResetPosition();
        yield return 1;
        Grid_AddHpItems.Reposition();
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
        Btn_Close = null;
        AddHpItems = null;
        Scroll_AddHpItems = null;
        Grid_AddHpItems = null;
        Label_Title = null;
        if (expeditionAddHpItemUIList != null)
        {
            for (int i = 0; i < expeditionAddHpItemUIList.Count; i++)
            {
                expeditionAddHpItemUIList[i].Destroy();
            }
            expeditionAddHpItemUIList.Clear();
            expeditionAddHpItemUIList = null;
        }
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}

public class ExpeditionAddHpData
{
    public string title;
    public List<ExpeditionAddHpItemData> itemDataList;

    public ExpeditionAddHpData()
    {

    }
}
