/*
 * Shows the rune card list with attack-type filter toggles. The constructor instantiates the
 * prefab and keeps only Toggles children whose names are keys in CardsBagUI.m_toggleNameList;
 * clicks on them go to SelectCardAttackType on the handler. SetData stores the cards, marks the
 * toggle named cardType as selected and starts CreateCards, which reuses or instantiates card
 * views across frames. m_createVersion lets a newer SetData stop an older run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static GameClient;
using Protocol;
using ProtoTable;
using Ultimate;
using UnityEngine;


public class FuWenSysCardsUI
{
    public static readonly string m_fuWenCarsUIPath = "FuWenSys/FuWenCardsUI";
    public static readonly string m_btnClostBgStr = "Btn_CloseBg";

    public GameObject m_ui;

    private UIGrid m_scrollView;

    private List<FuWenCardUI> m_cards;
    private List<FuWenCardData> m_datas;

    private List<ToogleInfo> m_toggles;

    IFuWenHandler m_callBack;

    /// <summary>
    /// Incremented by every SetData; a CreateCards run that sees a different value after yielding
    /// stops and leaves the newer run to fill the grid.
    /// </summary>
    private int m_createVersion;

    public FuWenSysCardsUI(IFuWenHandler callBack)
    {
        if (callBack == null) { EldaRaCore.LogError("callBack is null"); return; }
        m_callBack = callBack;

        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();

        m_ui = PubMethod.GetInstanceGObyPath(FuWenSysPredefine.m_fuWenCarsUIPath, parent);

        GameObject scrollView = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_scrollViewStr);
        m_scrollView = scrollView.GetComponent<UIGrid>();

        GameObject btn_CloseBg_Go = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_btnClostBgStr);
        TGCommonFunc.AddBtnMsg(btn_CloseBg_Go, (GameObject obj) =>
        {
            // The background click destroys the whole UI rather than hiding it.
            Destroy();
        });

        GameObject togglesGo = TGCommonFunc.GetGameObjectByName(m_ui, "Toggles");
        int count = togglesGo.transform.childCount;
        m_toggles = new List<ToogleInfo>();

        for (int i = 0; i < count; i++)
        {
            if (CardsBagUI.m_toggleNameList.ContainsKey(togglesGo.transform.GetChild(i).gameObject.name))
            {
                ToogleInfo toggle = new ToogleInfo(togglesGo.transform.GetChild(i).gameObject, OnSelectCardAttackType);

                m_toggles.Add(toggle);
            }
        }

        m_cards = new List<FuWenCardUI>();
    }

    public void Destroy()
    {
        EldaRaCore.GetIntance().StopAllCoroutine();

        if (m_ui != null)
        {
            GameObject.Destroy(m_ui);
            m_ui = null;
        }
    }

    public void SetData(List<FuWenCardData> dataList, string cardType)
    {
        m_datas = dataList;

        if (m_cards.Count > 0)
        {
            for (int i = 0; i < m_cards.Count; ++i)
            {
                //为了防止在控件销毁的帧没有把符文卡牌的回掉置空，会导致onBtnClick方法调用报错
                m_cards[i].SetData(null);
            }
        }

        // Only the toggle whose name equals cardType shows its selected sprite, and every point
        // marker is hidden.
        for (int i = 0; i < m_toggles.Count; i++)
        {
            m_toggles[i].m_point.SetActive(false);
            m_toggles[i].m_select.SetActive(m_toggles[i].m_toggle.name == cardType);
            m_toggles[i].m_unSelect.SetActive(m_toggles[i].m_toggle.name != cardType);
        }

        ++m_createVersion;
        EldaRaCore.GetIntance().StartCoroutine(CreateCards());
    }

    /// <summary>
    /// Views are reused first. If there are at least as many views as cards, each view is refilled
    /// and the extras get null data. Otherwise the existing views take the first cards and new
    /// views are instantiated for the rest.
    /// </summary>
    private IEnumerator CreateCards()
    {
        int version = m_createVersion;
        int maxCount = Mathf.Max(m_cards.Count, m_datas.Count);
        for (int i = 0; i < maxCount; ++i)
        {
            if (maxCount == m_cards.Count)
            {
                FuWenCardData data = null;
                if (i < m_datas.Count)
                {
                    data = m_datas[i];
                }
                m_cards[i].SetData(data);
            }
            else
            {
                if (i < m_cards.Count)
                {
                    m_cards[i].SetData(m_datas[i]);
                }
                else
                {
                    GameObject go = PubMethod.GetInstanceGObyPath(FuWenSysPredefine.m_fuWenCardUIPath, m_scrollView.gameObject);

                    FuWenCardUI ui = new FuWenCardUI(go, m_callBack.OnSelectCard);
                    ui.SetData(m_datas[i]);

                    m_cards.Add(ui);
                }
            }

            m_scrollView.repositionNow = true;

            // Yields after indexes 0, 20, 40 and so on, so 45 cards pause three times; after each
            // pause the run quits if SetData was called again.
            if (i % 20 == 0)
            {
                yield return 1;
                if (version != m_createVersion)
                {
                    yield break;
                }
            }
        }

        yield return 1;

        // The scroll position is reset after one more yield following the last card.
        m_scrollView.gameObject.GetComponent<UIScrollView>().ResetPosition();

    }

    void OnSelectCardAttackType(GameObject go)
    {
        m_callBack.SelectCardAttackType(go.name);
    }

}
