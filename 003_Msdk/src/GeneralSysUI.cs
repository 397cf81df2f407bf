/*
 * Builds and drives a paged panel of general teams. GeneralSysUI instantiates the panel under the
 * UI camera and wraps its three group objects in GeneralGroupMgr instances. Each group in turn
 * wraps its child slots in GeneralTeamMgr instances. ShowPanel sorts team data by groupId into
 * three lists for the current page, and each group gives one team to each of its slots in order; a
 * slot fills its icons, lock overlays and red dots from the card bag, the general info and the
 * item bag. Clicks reach the callback passed to the GeneralSysUI constructor, and OnUpdate must
 * run every frame so the close animation can end in a ChangeSys event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using fogs.proto.msg;

public class GeneralSysUI
{
    /// <summary>
    /// Number of groups shown per page, and also the step by which page moves, so page takes the
    /// values 1, 4, 7 and so on.
    /// </summary>
    private const int GroupMax = 3;

    public GameObject gameObject;

    private GameObject Btn_Back;

    private GameObject group1;
    private GameObject group2;
    private GameObject group3;
    private GameObject Btn_Right;
    private GameObject Btn_Left;

    private GameObject AllSpeedObj;
    private GameObject ColliderGo;

    private UISpriteLabel AllSpeedLabel;

    private List<GeneralGroupMgr> groupList;
    /// <summary>
    /// groupId shown by the first group; the three groups show groupId page, page + 1 and page + 2.
    /// Show resets it to 1.
    /// </summary>
    private int page = 1;
    /// <summary>
    /// Total speed from the last UpdateAllSpeed (general bonuses plus the team bonus); ShowTips
    /// splits it back into its two parts.
    /// </summary>
    private int number;
    private GameObject AllSpeedTipsObj;
    private UILabel TeamSpeedLabel;
    private UILabel GeneralSpeedLabel;
    private Animation animation;
    /// <summary>
    /// Set when the back button starts the close animation; OnUpdate sends the system change only
    /// after the animation has stopped.
    /// </summary>
    private bool isClose;

    /// <summary>
    /// Passed down through every group's Show to every slot, so a click in any slot reaches the
    /// owner with (team data, isPlayer, general id).
    /// </summary>
    private Action<GeneralTeamData, bool, int> CallBack;
    public GeneralSysUI(Action<GeneralTeamData, bool, int> callBack)
    {
        this.CallBack = callBack;
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("GeneralSys/GeneralSys", parent);

        Btn_Back = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Back");

        group1 = TGCommonFunc.GetGameObjectByName(gameObject, "group1");
        group2 = TGCommonFunc.GetGameObjectByName(gameObject, "group2");
        group3 = TGCommonFunc.GetGameObjectByName(gameObject, "group3");

        Btn_Left = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Left");
        Btn_Right = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Right");
        AllSpeedLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "AllSpeedLabel");
        AllSpeedObj = TGCommonFunc.GetGameObjectByName(gameObject, "AllSpeed");

        AllSpeedTipsObj = TGCommonFunc.GetGameObjectByName(gameObject, "AllSpeedTips");
        TeamSpeedLabel = TGCommonFunc.GetComponentByName<UILabel>(AllSpeedTipsObj, "TeamSpeedLabel");
        GeneralSpeedLabel = TGCommonFunc.GetComponentByName<UILabel>(AllSpeedTipsObj, "GeneralSpeedLabel");

        animation = gameObject.GetComponent<Animation>();
        ColliderGo = TGCommonFunc.GetGameObjectByName(gameObject, "Collider");

        // The groups are added in the order group1, group2, group3, which ShowPanel relies on when
        // it indexes groupList[0] to [2].
        groupList = new List<GeneralGroupMgr>();
        GeneralGroupMgr manager = new GeneralGroupMgr(group1);
        groupList.Add(manager);
        manager = new GeneralGroupMgr(group2);
        groupList.Add(manager);
        manager = new GeneralGroupMgr(group3);
        groupList.Add(manager);

        TGCommonFunc.AddBtnMsg(Btn_Back, new UIMsgDelegate(buttonclick), UIButtonMsg.Trigger.OnClick);
        TGCommonFunc.AddBtnMsg(Btn_Right, new UIMsgDelegate(buttonclick), UIButtonMsg.Trigger.OnClick);
        TGCommonFunc.AddBtnMsg(Btn_Left, new UIMsgDelegate(buttonclick), UIButtonMsg.Trigger.OnClick);

        // Pressing AllSpeed shows the speed breakdown and releasing hides it, so the tips are
        // visible only while held.
        TGCommonFunc.AddBtnMsg(AllSpeedObj, new UIMsgDelegate(ShowTips), UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(AllSpeedObj, new UIMsgDelegate(CloseTips), UIButtonMsg.Trigger.OnRelease);
    }

    /// <summary>
    /// Destroys the panel root and drops the nested managers. groupList is null afterwards, so no
    /// other method may run after this.
    /// </summary>
    public void OnDestroy()
    {
        UnityEngine.Object.Destroy(gameObject);
        gameObject = null;

        Btn_Back = null;

        group1 = null;
        group2 = null;
        group3 = null;
        Btn_Right = null;
        Btn_Left = null;

        AllSpeedObj = null;
        ColliderGo = null;

        AllSpeedLabel = null;
        for (int i = 0; i < groupList.Count; i++)
        {
            groupList[i].OnDestroy();
        }
        groupList.Clear();
        groupList = null;

        AllSpeedTipsObj = null;
        TeamSpeedLabel = null;
        GeneralSpeedLabel = null;
        animation = null;
        CallBack = null;
    }

    void ShowTips(GameObject btn)
    {
        int team = GeneralInitData.GetInstance().GetAllSpeed();
        // Example: with number 150 and a team speed of 30, the general part is 120. number is only
        // current after UpdateAllSpeed has run.
        int general = number - team;
        ShowAllSpeedTips(team, general, true);
    }

    void CloseTips(GameObject btn)
    {
        ShowAllSpeedTips(0, 0, false);
    }

    /// <summary>
    /// Always returns to the first page and recalculates speed before the opening animation plays.
    /// </summary>
    public void Show()
    {
        page = 1;
        ShowPanel();
        UpdateAllSpeed();
        animation.Play("FX_MingJiangRu_Open");
    }

    void ShowPanel()
    {
        // ShowPanel always turns the Collider object off; SetColliderActive lets the owner turn it
        // back on.
        SetColliderActive(false);
        Btn_Right.SetActive(true);
        Btn_Left.SetActive(true);
        List<GeneralTeamData> list1 = new List<GeneralTeamData>();
        List<GeneralTeamData> list2 = new List<GeneralTeamData>();
        List<GeneralTeamData> list3 = new List<GeneralTeamData>();
        // Both arrows are enabled first and then hidden at the ends. Example: with TeamMax 6, page
        // 1 keeps the right arrow because 1 + 3 = 4 is not above 6; page 4 hides it because 7 is
        // above 6.
        if (page <= 1)
        {
            Btn_Left.SetActive(false);
        }
        if (page + GroupMax > GeneralInitData.GetInstance().GetTeamMax())
        {
            Btn_Right.SetActive(false);
        }

        // Team ids run from 1 to GetTeamCount. Each team goes into the list whose groupId matches,
        // and teams of other pages are dropped. List order follows team id, which decides the slot
        // order in each group.
        for (int i = 1; i <= GeneralInitData.GetInstance().GetTeamCount(); i++)
        {
            GeneralTeamData data = GeneralInitData.GetInstance().GetDataByTeamId(i);
            if (data.groupId == page)
                list1.Add(data);
            if (data.groupId == page + 1)
                list2.Add(data);
            if (data.groupId == page + 2)
                list3.Add(data);
        }
        // An empty list leaves its group with no visible slots, because GeneralGroupMgr.Show hides
        // every child first.
        groupList[0].Show(list1, CallBack);
        groupList[1].Show(list2, CallBack);
        groupList[2].Show(list3, CallBack);
    }

    public void SetColliderActive(bool show)
    {
        ColliderGo.SetActive(show);
    }

    /// <summary>
    /// Back only starts the close animation; the actual switch happens later in OnUpdate.
    /// </summary>
    void buttonclick(GameObject go)
    {
        if (go == Btn_Back)
        {
            animation.Play("FX_MingJiangRu_Close");
            isClose = true;
        }
        else if (go == Btn_Right)
        {
            // Uses the same bound as the right-arrow check in ShowPanel, so the page moves only if
            // a later page exists. The guide advances on every right click, even when the page
            // stays.
            if (page + GroupMax <= GeneralInitData.GetInstance().GetTeamMax())
            {
                page += GroupMax;
                ShowPanel();
            }
            GuideSys.GetInstance().ExcuteNextGuide();
        }
        else if (go == Btn_Left)
        {
            // From page 1, 1 - 3 is not above 0, so nothing happens; from page 4 it returns to 1.
            if (page - GroupMax > 0)
            {
                page -= GroupMax;
                ShowPanel();
            }
        }
    }

    public void OnUpdate()
    {
        // Fires once after the close animation ends, then clears isClose so the event is not sent
        // again on later frames.
        if (isClose && animation.isPlaying == false)
        {
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.ChangeSys;
            evt.Para = new ChangeSysPara(ESubSys.GeneralSys);
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
            isClose = false;
        }
    }

    /// <summary>
    /// Adds the allspeed of the level data for every active card's general, looked up by stage and
    /// level, then adds the team speed. The result is stored in number and shown in AllSpeedLabel.
    /// </summary>
    void UpdateAllSpeed()
    {
        int speed = 0;

        Dictionary<int, GameCard> Cards = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().GetActivedCards();
        foreach (int key in Cards.Keys)
        {
            int sid = 0;
            // Card sids 1990 to 1993 all read the info of general 1990, so whichever of these
            // cards is active, one shared player general is used; this matches GENERAL_PLAYER in
            // GeneralTeamMgr.
            if (Cards[key].card_data_.card_sid_ >= 1990 && Cards[key].card_data_.card_sid_ <= 1993)
            {
                sid = 1990;
            }
            else
            {
                sid = Cards[key].card_data_.card_sid_;
            }
            GameClient.General info = GameClient.game_client_.general_sys_.GetGenInfo(sid);
            // Cards with no general info or no level data add nothing to the total.
            if (info != null)
            {
                GeneralLevelData data = GeneralInitData.GetInstance().GetLevelDataByStageAndLevel(info.m_ucStage, info.m_ucLevel);
                if (data != null)
                    speed += data.allspeed;
            }
        }
        speed += GeneralInitData.GetInstance().GetAllSpeed();
        number = speed;
        AllSpeedLabel.text = speed.ToString();
    }

    /// <summary>
    /// Refreshes speed and slots but keeps the current page, unlike Show, which resets it to 1.
    /// </summary>
    public void updateSpeedAndGeneralInfo()
    {
        UpdateAllSpeed();
        ShowPanel();
    }

    /// <summary>
    /// The labels are written even when hiding; CloseTips sets both to +0.
    /// </summary>
    void ShowAllSpeedTips(int teamspeed,int generalSpeed,bool isShow)
    {
        AllSpeedTipsObj.SetActive(isShow);
        TeamSpeedLabel.text = "+" + teamspeed.ToString();
        GeneralSpeedLabel.text = "+" + generalSpeed.ToString();
    }
}

public class GeneralGroupMgr
{
    public GameObject gameObject;

    GameObject team1;

    List<GeneralTeamMgr> teamList;

    /// <summary>
    /// Creates one GeneralTeamMgr per child of the group object, in child order. Each slot's
    /// constructor deactivates it until Show.
    /// </summary>
    public GeneralGroupMgr(GameObject go)
    {
        gameObject = go;
        teamList = new List<GeneralTeamMgr>();
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GeneralTeamMgr mgr = new GeneralTeamMgr(gameObject.transform.GetChild(i).gameObject);
            teamList.Add(mgr);
        }
    }

    /// <summary>
    /// Hides every slot, then fills the first lst.Count slots in order. lst must not hold more
    /// teams than the group has children, or teamList[i] runs out of range.
    /// </summary>
    public void Show(List<GeneralTeamData> lst,Action<GeneralTeamData,bool,int> callBack)
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < lst.Count; i++)
        {
            teamList[i].Show(lst[i], callBack);
        }
    }

    /// <summary>
    /// Releases only references and the slot managers; the group object itself is not destroyed
    /// here.
    /// </summary>
    public void OnDestroy()
    {
        gameObject = null;

        team1 = null;

        for (int i = 0; i < teamList.Count; i++)
        {
            teamList[i].OnDestroy();
        }
        teamList.Clear();
        teamList = null;
    }
}

public class GeneralTeamMgr
{
    /// <summary>
    /// Sid of the player general. The same value in genrralId2 marks a team as the player team.
    /// </summary>
    const int GENERAL_PLAYER = 1990;

    GameObject gameObject;

    UISprite general1;
    UISprite general2;
    UISprite general3;

    GameObject reddot1;
    GameObject reddot2;
    GameObject reddot3;


    GameObject NetOpen1;
    GameObject NetOpen2;
    GameObject NetOpen3;

    GameObject null1;
    GameObject null2;
    GameObject null3;

    GameObject grid;

    UISprite playerSprite;
    GameObject playerRed;

    GeneralTeamData data;

    List<GameCard> CardList;

    Action<GeneralTeamData, bool, int> callBack;
    /// <summary>
    /// Instantiates a Container prefab under Grid and reads its three icons, each with reddot and
    /// Hei children, plus the Null1 to Null3 placeholders. Sprite_Player is optional, so
    /// playerSprite and playerRed may be null.
    /// </summary>
    public GeneralTeamMgr(GameObject go)
    {
        gameObject = go;

        grid = TGCommonFunc.GetGameObjectByName(gameObject, "Grid");
        GameObject containerObj = PubMethod.GetInstanceGObyPath("GeneralSys/Container", grid);
        general1 = TGCommonFunc.GetComponentByName<UISprite>(containerObj, "Sprite1");
        general2 = TGCommonFunc.GetComponentByName<UISprite>(containerObj, "Sprite2");
        general3 = TGCommonFunc.GetComponentByName<UISprite>(containerObj, "Sprite3");

        reddot1 = TGCommonFunc.GetGameObjectByName(general1.gameObject, "reddot");
        reddot2 = TGCommonFunc.GetGameObjectByName(general2.gameObject, "reddot");
        reddot3 = TGCommonFunc.GetGameObjectByName(general3.gameObject, "reddot");

        NetOpen1 = TGCommonFunc.GetGameObjectByName(general1.gameObject, "Hei");
        NetOpen2 = TGCommonFunc.GetGameObjectByName(general2.gameObject, "Hei");
        NetOpen3 = TGCommonFunc.GetGameObjectByName(general3.gameObject, "Hei");

        null1 = TGCommonFunc.GetGameObjectByName(containerObj, "Null1");
        null2 = TGCommonFunc.GetGameObjectByName(containerObj, "Null2");
        null3 = TGCommonFunc.GetGameObjectByName(containerObj, "Null3");

        playerSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Player");
        if (playerSprite != null)
        {
            playerRed = TGCommonFunc.GetGameObjectByName(playerSprite.gameObject, "reddot");
        }

        TGCommonFunc.AddBtnMsg(general1.gameObject, new UIMsgDelegate(buttonclick));
        TGCommonFunc.AddBtnMsg(general2.gameObject, new UIMsgDelegate(buttonclick));
        TGCommonFunc.AddBtnMsg(general3.gameObject, new UIMsgDelegate(buttonclick));
        if (playerSprite != null)
        {
            TGCommonFunc.AddBtnMsg(playerSprite.gameObject, new UIMsgDelegate(buttonclick));
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Passes the team with the clicked icon's general id, or isPlayer true and id 0 for the player
    /// sprite. The guide advances after any click on this slot.
    /// </summary>
    void buttonclick(GameObject btn)
    {
        if (btn == general1.gameObject)
        {
            callBack.Invoke(data, false, data.genrralId1);
        }
        else if (btn == general2.gameObject)
        {
            callBack.Invoke(data, false, data.genrralId2);
        }
        else if (btn == general3.gameObject)
        {
            callBack.Invoke(data, false, data.genrralId3);
        }
        else if (btn == playerSprite.gameObject)
        {
            callBack.Invoke(data, true, 0);
        }

        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// A team whose second general is GENERAL_PLAYER hides the Grid and shows the player sprite
    /// instead. All three ShowGroup calls below still run for every team.
    /// </summary>
    public void Show(GeneralTeamData data,Action<GeneralTeamData,bool,int> callBack)
    {
        gameObject.SetActive(true);
        this.data = data;
        this.callBack = callBack;
        if (data.genrralId2 == GENERAL_PLAYER)
        {
            grid.SetActive(false);
            if (playerSprite != null)
            {
                playerSprite.gameObject.SetActive(true);
                Dictionary<int, GameCard> cards = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().sid_cards_;
                // The first card in sid_cards_ with one of the four sids from GENERAL_PLAYER to
                // GENERAL_PLAYER + 3 picks the player sprite; if none is found, the sprite name set
                // before is kept.
                int playerSid = 0;
                foreach (GameCard playerCard in cards.Values)
                {
                    int cardSid = playerCard != null ? playerCard.card_data_.card_sid_ : 0;
                    if (cardSid >= GENERAL_PLAYER && cardSid <= GENERAL_PLAYER + 3)
                    {
                        playerSid = cardSid;
                        break;
                    }
                }
                if (playerSid == GENERAL_PLAYER)
                {
                    playerSprite.spriteName = "boy_01";
                }
                else if (playerSid == GENERAL_PLAYER + 1)
                {
                    playerSprite.spriteName = "girl_02";
                }
                else if (playerSid == GENERAL_PLAYER + 2)
                {
                    playerSprite.spriteName = "boy_02";
                }
                else if (playerSid == GENERAL_PLAYER + 3)
                {
                    playerSprite.spriteName = "girl_01";
                }

                // The player red dot uses general 1990's info together with this team's food ids.
                ShowRedDot(playerRed, GENERAL_PLAYER);
            }
        }
        else
        {
            grid.SetActive(true);
            if (playerSprite != null)
            {
                playerSprite.gameObject.SetActive(false);
            }
        }
        ShowGroup(data.genrralId1, null1, NetOpen1, reddot1, general1);
        ShowGroup(data.genrralId2, null2, NetOpen2, reddot2, general2);
        ShowGroup(data.genrralId3, null3, NetOpen3, reddot3, general3);
    }

    /// <summary>
    /// With no card for generalId, the reddot is hidden and the Null placeholder is shown. A card
    /// with star level 0 or below shows the Hei overlay and hides the red dot; a card above 0 hides
    /// the overlay and lets ShowRedDot decide. The icon sprite is set only when a card exists.
    /// </summary>
    void ShowGroup(int generalId, GameObject go, GameObject NetOpen, GameObject reddot, UISprite generalIcon)
    {
        GameCard card = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().getGameCard(generalId);
        if (card != null)
        {
            go.SetActive(false);
            if (card.game_card_.card_star_level_ <= 0)
            {
                NetOpen.SetActive(true);
                reddot.gameObject.SetActive(false);
            }
            else
            {
                NetOpen.SetActive(false);
                ShowRedDot(reddot, generalId);
            }
            generalIcon.spriteName = card.card_data_.cardIcon_;
        }
        else
        {
            reddot.gameObject.SetActive(false);
            go.SetActive(true);
        }
          
    }

    /// <summary>
    /// Reads data.foodId1 to foodId3, so it relies on Show having set data first. The dot is hidden
    /// when the general has no info, or is at the maximum, or the item bag holds none of the three
    /// foods.
    /// </summary>
    void ShowRedDot(GameObject red,int sid)
    {
        GameClient.General info = GameClient.game_client_.general_sys_.GetGenInfo(sid);
        if (info != null)
        {
            int sStage = 0;
            int sLV = 0;
            // GetMaxInfo returns the maximum level and fills the stage and a second limit, which
            // is compared with m_ucCurLoyal.
            int nMax = GeneralInitData.GetInstance().GetMaxInfo(out sStage, out sLV);
            // All three conditions must hold. Example: stage and loyalty at their limits but level
            // one below nMax falls through to the food check.
            if (info.m_ucStage >= sStage && info.m_ucCurLoyal >= sLV && info.m_ucLevel == nMax)
            {
                red.SetActive(false);
                return;
            }
            // Any one of the team's three food items with a count above 0 is enough to show the
            // dot.
            if (GameClient.game_client_.item_bag_.getItemCount((ushort)data.foodId1) > 0 ||
                GameClient.game_client_.item_bag_.getItemCount((ushort)data.foodId2) > 0 ||
                GameClient.game_client_.item_bag_.getItemCount((ushort)data.foodId3) > 0)
            {
                red.SetActive(true);
            }
            else
            {
                red.SetActive(false);
            }
        }
        else
        {
            red.SetActive(false);
        }
    }

    /// <summary>
    /// Clears references only; the slot object and the Container instantiated under it are not
    /// destroyed here.
    /// </summary>
    public void OnDestroy()
    {
        gameObject = null;
        general1 = null;
        general2 = null;
        general3 = null;

        reddot1 = null;
        reddot2 = null;
        reddot3 = null;

        NetOpen1 = null;
        NetOpen2 = null;
        NetOpen3 = null;

        null1 = null;
        null2 = null;
        null3 = null;
        grid = null;
        grid = null;
        playerSprite = null;
        playerRed = null;

        data = null;

        if (CardList != null)
        {
            CardList.Clear();
            CardList = null;
        }

        callBack = null;

    }
}
