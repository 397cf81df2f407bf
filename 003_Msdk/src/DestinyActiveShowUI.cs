/*
 * Builds the destiny activation window and its rows. DestinyActiveShowUI instantiates the window
 * under the UI camera object and routes both close buttons to the callback's OnClose. Its SetData
 * shows the window, replaces the rows with one DestinyActiveItemUI per data entry, and repositions
 * the list over later frames. Each DestinyActiveItemUI shows a destiny's name, its level change,
 * the owning card's name with the effect text, and a row of DestinyCardHeadUI icons joined by plus
 * signs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宿命激活显示组件
/// </summary>
public class DestinyActiveShowUI
{
    public GameObject gameObject;
    GameObject Btn_CloseBg;
    GameObject Btn_Close;
    UILabel Label_Title;
    GameObject DestinyList;
    UIScrollView Scroll_DestinyList;
    UIGrid Grid_DestinyList;
    public DestinyActiveShowUI(IDestinyActiveShowCallback callback)
    {
        GameObject ParentRoot = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("CardInfoSys/DestinyActiveShow", ParentRoot);
        Btn_CloseBg = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_CloseBg");
        Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        DestinyList = TGCommonFunc.GetGameObjectByName(gameObject, "DestinyList");
        Scroll_DestinyList = DestinyList.GetComponent<UIScrollView>();
        Grid_DestinyList = DestinyList.GetComponent<UIGrid>();
        TGCommonFunc.AddBtnMsg(Btn_Close, delegate {
            callback.OnClose();
        },UIButtonMsg.Trigger.OnClick,AudioType.CLICK);
        TGCommonFunc.AddBtnMsg(Btn_CloseBg, delegate {
            callback.OnClose();
        },UIButtonMsg.Trigger.OnClick,AudioType.CLICK);

    }
    public void SetData(List<CardDestinyData> dataLists)
    {
        Enable(true);
        if (dataLists != null && dataLists.Count > 0)
        {
            // The title depends only on the first entry's level: above 1 it uses the upgrade text,
            // otherwise the activation text.
            Label_Title.text = dataLists[0].level > 1 ? "宿命提升" : "宿命激活";
            // GameObject.Destroy takes effect at the end of the frame, so the old children stay in
            // place while this loop walks them by index. The new rows sit beside them until then.
            for (int i = 0; i < DestinyList.transform.childCount; i++)
            {
                GameObject.Destroy(DestinyList.transform.GetChild(i).gameObject);
            }
            for (int j = 0; j < dataLists.Count; j++)
            {
                DestinyActiveItemUI itemUI = new DestinyActiveItemUI(DestinyList);
                itemUI.SetData(dataLists[j]);
               
            }
            // Started on the core object, because this class has no base class of its own that
            // could run a coroutine.
            EldaRaCore.GetIntance().StartCoroutine(Reposition());
        }
    }
    /// <summary>
    /// Waits one frame so the old rows are really gone before the grid lays out, then one more
    /// before resetting the scroll view. Both yield values just wait a frame.
    /// </summary>
    IEnumerator Reposition()
    {
        yield return 0;
        Grid_DestinyList.Reposition();
        yield return 1;
        Scroll_DestinyList.ResetPosition();
    }
    public void Enable(bool enable){
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }
    /// <summary>
    /// A second call does nothing, because gameObject is cleared after the first.
    /// </summary>
    public void Destroy()
    {
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }

}

/// <summary>
/// 宿命激活显示子项
/// </summary>
public class DestinyActiveItemUI
{
    public GameObject gameObject;
    UILabel Label_Name;
    GameObject LevelUp;
    UILabel Label_LevelBegin;
    UILabel Label_LevelEnd;
    UILabel Label_Desc;
    GameObject CardList;
    UIGrid Grid_CardList;
    public DestinyActiveItemUI(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("CardInfoSys/DestinyActiveItem", parent);
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        LevelUp = TGCommonFunc.GetGameObjectByName(gameObject, "LevelUp");
        Label_LevelBegin = TGCommonFunc.GetComponentByName<UILabel>(LevelUp, "Label_LevelBegin");
        Label_LevelEnd = TGCommonFunc.GetComponentByName<UILabel>(LevelUp, "Label_LevelEnd");
        Label_Desc = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Desc");
        CardList = TGCommonFunc.GetGameObjectByName(gameObject, "CardList");
        Grid_CardList = CardList.GetComponent<UIGrid>();
    }

    public void SetData(CardDestinyData data)
    {
        if (data != null)
        {
            Label_Name.text = data.destinyName;

            // A level above 1 means an upgrade. E.g. level 3 shows （等级2 in the begin label and
            // [ffe957]等级3[-]） in the end label, so the bracket spans both labels.
            bool isUp = data.level > 1;
            LevelUp.SetActive(isUp);
            if (isUp)
            {
                Label_LevelBegin.text = string.Format("（等级{0}", data.level - 1);
                Label_LevelEnd.text = string.Format("[ffe957]等级{0}[-]）", data.level);
            }
            // If the card is not in the bag, the description and icon row keep their previous
            // content.
            GameCard card = GameClient.game_client_.card_bag_.getGameCard(data.cardId);
            if (card != null)
            {
                Label_Desc.text = string.Format("{0}  {1}",card.cardName_,data.effectDesc);
                // 移除子对象
                for (int i = 0; i < CardList.transform.childCount; i++)
                {
                    // Destroyed icons remain until the end of the frame, so they are still
                    // children when Reposition is called below.
                    GameObject.Destroy(CardList.transform.GetChild(i).gameObject);
                }
                List<PetCommonItemUIBaseData> headList = data.GetIconList(data.level);
                for (int j = 0; j < headList.Count; j++)
                {
                    // Every icon except the first shows a plus sign, giving A + B + C.
                    AddDestinyCardHeadUI(headList[j], j != 0);
                }
                Grid_CardList.Reposition();
            }
        }
    }
    /// <summary>
    /// 增加宿命卡牌头像
    /// </summary>
    void AddDestinyCardHeadUI(PetCommonItemUIBaseData iconData, bool showPlus)
    {
        // A null icon entry gets no head.
        if (iconData != null)
        {
            DestinyCardHeadUI headUI = new DestinyCardHeadUI(CardList);
            headUI.SetData(iconData, showPlus);
        }
    }
}
/// <summary>
/// 宿命卡牌头像UI
/// </summary>
public class DestinyCardHeadUI
{
    public GameObject gameObject;
    PetCommonItemUIBase iconUi;
    UISprite Sprite_Plus;
    /// <summary>
    /// Instantiates the head prefab under the given parent and wraps its PetCommonItemBase child.
    /// </summary>
    public DestinyCardHeadUI(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("CardInfoSys/DestinyCardHead", parent);
        iconUi = new PetCommonItemUIBase(TGCommonFunc.GetGameObjectByName(gameObject, "PetCommonItemBase"));
        Sprite_Plus = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Plus");
    }
    public void SetData(PetCommonItemUIBaseData iconData, bool showPlus)
    {
        iconUi.SetData(iconData);
        Sprite_Plus.gameObject.SetActive(showPlus);
    }
}
