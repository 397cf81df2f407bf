/*
 * Holds the player's ranking details and draws them in a popup instantiated under the UI camera
 * object. The caller fills a FightRankDetailData and passes it to FightRankDetailUI.SetData.
 * SetData shows the panel, fills the labels and reuses a growing pool of card head widgets. The
 * close buttons only hide the panel, so the same instance can be shown again; Destroy releases the
 * card heads and destroys the instantiated GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightRankDetailData
{
    public Material headIcon;
    public string level;
    public string vip;
    public string name;
    public string rank;
    public string fightNum;
    public List<NormalCardHeadData> cards;

    /// <summary>
    /// These defaults let SetData show an empty fight number and no cards when the caller sets
    /// neither.
    /// </summary>
    public FightRankDetailData()
    {
        fightNum = string.Empty;
        cards = new List<NormalCardHeadData>();
    }
}

public class FightRankDetailUI
{
    public GameObject gameObject;

    public GameObject Btn_CloseBg;
    public GameObject Btn_Close;
    public UITexture Texture_HeadIcon;
    public UILabel Label_Level;
    public UISpriteLabel VipNum;
    public UILabel Label_Name;
    public UILabel Label_Rank;
    public UISpriteLabel FightNum;
    public GameObject Cards;
    public UIGrid Grid_Cards;
    List<NormalCardHeadUI> cardHeadUis;

    public FightRankDetailUI()
    {
        var uiParentGo = EldaRaCore.GetIntance().GetUICameraGO();
        // The prefab is instantiated on construction, so each new instance adds its own panel.
        gameObject = PubMethod.GetInstanceGObyPath("FightRankDialog/FightRankDetail", uiParentGo);
        Btn_CloseBg = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_CloseBg");
        Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
        Texture_HeadIcon = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_HeadIcon");
        Label_Level = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Level");
        VipNum = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "VipNum");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Label_Rank = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Rank");
        FightNum = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "FightNum");
        Cards = TGCommonFunc.GetGameObjectByName(gameObject, "Cards");
        Grid_Cards = Cards.GetComponent<UIGrid>();

        // Both close buttons hide the panel rather than destroy it.
        TGCommonFunc.AddBtnMsg(Btn_CloseBg, (GameObject g) =>
        {
            Enable(false);
        });
        TGCommonFunc.AddBtnMsg(Btn_Close, (GameObject g) =>
        {
            Enable(false);
        });

        cardHeadUis = new List<NormalCardHeadUI>();
    }

    public void SetData(FightRankDetailData data)
    {
        Enable(true);
        if (data != null)
        {
            //底图显示默认形象
            Texture_HeadIcon.mainTexture = null;
            //头像替换替换
            Texture_HeadIcon.material = data.headIcon;

            Label_Level.text = data.level;
            VipNum.text = data.vip;
            Label_Name.text = data.name;
            Label_Rank.text = data.rank;
            FightNum.text = data.fightNum;

            if (data.cards != null)
            {
                int i = 0;
                for (; i < data.cards.Count; i++)
                {
                    // Widgets are created only when the pool is smaller than the card list; for
                    // example, four existing widgets and six cards add two more.
                    if (i >= cardHeadUis.Count)
                    {
                        GameObject go = PubMethod.GetInstanceGObyPath("SharePrefab/NormalCardHeadPrefab", Cards);
                        go.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
                        NormalCardHeadUI normalCardHeadUI = new NormalCardHeadUI(go);
                        normalCardHeadUI.HideName();
                        cardHeadUis.Add(normalCardHeadUI);
                    }
                    cardHeadUis[i].SetData(data.cards[i], true);
                }
                // Extra pooled widgets are hidden; for example, six widgets and four cards hide
                // the last two.
                for (; i < cardHeadUis.Count; i++)
                {
                    cardHeadUis[i].Hide();
                }
                // Repositions the grid after widgets are added, filled or hidden.
                Grid_Cards.Reposition();
            }
        }
    }

    public void Enable(bool enable)
    {
        // Null-safe, so the close handlers do nothing once Destroy has run.
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    public void Destroy()
    {
        if (cardHeadUis != null)
        {
            for (int i = 0; i < cardHeadUis.Count; i++)
            {
                // Each card head is destroyed before the parent GameObject.
                cardHeadUis[i].Destory();
            }
            cardHeadUis.Clear();
            cardHeadUis = null;
        }
        Btn_CloseBg = null;
        Btn_Close = null;
        Texture_HeadIcon = null;
        Label_Level = null;
        VipNum = null;
        Label_Name = null;
        Label_Rank = null;
        FightNum = null;
        Cards = null;
        Grid_Cards = null;
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }

    }

}
