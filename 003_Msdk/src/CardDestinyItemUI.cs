/*
 * Shows one destiny entry in the card info list: name, level text, description, an optional detail
 * button and a strip of card icons. SetData rebuilds the strip from PetCommonItemUIBase items, and
 * clicks on the detail button or an icon go to the ICardInfoSystem callback with the destiny id or
 * the card's type and id. Drag components tie the detail button, the strip's drag area and each
 * icon to the outer list's scroll view, and also tie icons to the strip's own scroll view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardDestinyItemUI
{
    private ICardInfoSystem callback;

    /// <summary>
    /// This is the list container the entry sits under, and its UIScrollView is the outer list that
    /// drags are forwarded to.
    /// </summary>
    private GameObject parent;

	public GameObject gameObject;

    private UILabel Label_Name;

    private UILabel Label_Level;

    private GameObject Btn_Detail;

    private GameObject Go_Cards;

    private UIScrollView Scroll_Cards;

    private UIGrid Grid_Cards;

    private UILabel Label_Description;

    private List<PetCommonItemUIBase> m_destinyIconList;

    private CardDestinyItemData data;
	
	public CardDestinyItemUI(GameObject parent, ICardInfoSystem callback)
    {
        this.callback = callback;
        this.parent = parent;

        gameObject = PubMethod.GetInstanceGObyPath("CardInfoSys/CardInfoSys_DestinyItem", parent);

        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Label_Level = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Level");
        Btn_Detail = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Detail");
        Go_Cards = TGCommonFunc.GetGameObjectByName(gameObject, "Cards");
        Scroll_Cards = Go_Cards.GetComponent<UIScrollView>();
        Grid_Cards = Go_Cards.GetComponent<UIGrid>();
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");

        m_destinyIconList = new List<PetCommonItemUIBase>();

        TGCommonFunc.AddBtnMsg(Btn_Detail, go => {
            // data is read at click time, so SetData must have run before the detail button is
            // clicked.
            this.callback.OnShowDestinyDetail(data.destinyId);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Closedialog);

        AddDragger(Btn_Detail, this.parent.GetComponent<UIScrollView>());
        AddDragger(TGCommonFunc.GetGameObjectByName(gameObject, "CardsDragger"), this.parent.GetComponent<UIScrollView>());
    }

    public void SetData(CardDestinyItemData data)
    {
        if (data != null)
        {
            this.data = data;
            Label_Name.text = this.data.name;
            Label_Level.text = this.data.level;
            Btn_Detail.SetActive(this.data.showDetailBtn);
            Label_Description.text = this.data.description;

            // Destroy is deferred to the end of the frame, so childCount stays stable while the
            // old icons are removed.
            for (int i = 0; i < Go_Cards.transform.childCount; i++)
            {
                GameObject.Destroy(Go_Cards.transform.GetChild(i).gameObject);
            }

            m_destinyIconList.Clear();
            if (this.data.iconList != null)
            {
                GameObject icon = null;
                PetCommonItemUIBase puib = null;
                for (int i = 0; i < this.data.iconList.Count; i++)
                {
                    icon = PubMethod.GetInstanceGObyPath("PetSys/PetCommonItemBase", Go_Cards);
                    if (icon != null)
                    {
                        // Icons are drawn at 80% scale inside the strip.
                        icon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        puib = new PetCommonItemUIBase(icon);
                        puib.SetData(this.data.iconList[i]);
                        m_destinyIconList.Add(puib);

                        TGCommonFunc.AddBtnMsg(icon, OnDestinyCard, UIButtonMsg.Trigger.OnClick, AudioType.Closedialog);

                        // Each icon gets two drag components, one for the outer list and one for
                        // the strip, so dragging an icon drives both scroll views.
                        AddDragger(icon, parent.GetComponent<UIScrollView>());
                        AddDragger(icon, Scroll_Cards.GetComponent<UIScrollView>());
                    }
                }

                EldaRaCore.GetIntance().StartCoroutine(Reposition());
            }
        }
    }

    private IEnumerator Reposition()
    {
        // The grid is laid out at once, and the strip's scroll position is reset one frame later,
        // after the layout has been applied.
        Grid_Cards.Reposition();

        yield return 0;

        Scroll_Cards.ResetPosition();
    }

    private void OnDestinyCard(GameObject go)
    {
        // The clicked object is matched against each wrapper, and entries without Data are
        // skipped.
        for (int i = 0; i < m_destinyIconList.Count; i++)
        {
            if (m_destinyIconList[i].gameObject == go && m_destinyIconList[i].Data != null)
            {
                callback.OnDestinyCard(m_destinyIconList[i].Data.type, m_destinyIconList[i].Data.sId);
            }
        }
    }

    private void AddDragger(GameObject go, UIScrollView scrollView)
    {
        if (go != null && scrollView != null)
        {
            // Only the first UIDragScrollView on the object is checked. It is removed when it
            // already targets this scroll view, so repeated calls with the same view do not stack;
            // a component bound to another view is kept, which is how an icon holds one for each
            // view.
            UIDragScrollView uids = go.GetComponent<UIDragScrollView>();
            if (uids != null && uids.scrollView == scrollView)
            {
                GameObject.Destroy(uids);
            }

            UIDragScrollView newUids = go.AddComponent<UIDragScrollView>();
            newUids.scrollView = scrollView;
        }
    }

    public void Destroy()
    {
        callback = null;
        parent = null;

        Label_Name = null;

        Label_Level = null;

        Btn_Detail = null;

        Go_Cards = null;

        Scroll_Cards = null;

        Grid_Cards = null;

        Label_Description = null;

        if (m_destinyIconList != null)
        {
            for (int i = 0; i < m_destinyIconList.Count; i++)
            {
                m_destinyIconList[i].Destroy();
                m_destinyIconList[i] = null;
            }

            m_destinyIconList.Clear();
            m_destinyIconList = null;
        }

        // This also clears the icon list held by the data object.
        data.Destroy();

        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}

public class CardDestinyItemData
{
    public int destinyId;

    public string name;

    public string level;

    public List<PetCommonItemUIBaseData> iconList;

    public string description;

    public bool showDetailBtn;

    /// <summary>
    /// Nulls each entry and then drops the list; the PetCommonItemUIBaseData objects themselves are
    /// not torn down here.
    /// </summary>
    public void Destroy()
    {
        if (iconList != null)
        {
            for (int i = 0; i < iconList.Count; i++)
            {
                iconList[i] = null;
            }

            iconList.Clear();
            iconList = null;
        }
    }
}
