/*
 * Drives one matchup row in the battle list. The constructor caches the widgets, builds one hero
 * slot for each child of HeroFightList, and wires the card, box, share and replay buttons.
 * SetCardInfo stores a ConquerBattleInfo and lays out the row in three steps: the names and bye
 * state, then the slots for the stage (one card per side in elimination, up to three per side
 * otherwise), then the widgets for the battle status. The button handlers and SetTime all read the
 * stored battle, so SetCardInfo must be called before them. Destroy releases the references and
 * destroys the panel.
 */
using System;
using System.Collections.Generic;
using DataCenter;
using static GameClient;
using Package;
using ProtoTable;
using Table;
using UnityEngine;

public class ConquerFightInfo
{
    /// <summary>
    /// Receives the box-claim and share requests.
    /// </summary>
    private IConquerSys m_callBack;

    public GameObject gameObject;
    /// <summary>
    /// Holds the battle most recently passed to SetCardInfo. Every click handler and SetTime act on
    /// this value.
    /// </summary>
    public ConquerBattleInfo ConquerCardData;
    private SCardData cardData;
    private NormalCardHeadData m_data;
    private List<GameObject> HeroInfoFightList;
    private List<NormalCardHeadUI> NormalCardHeadList;

    private GameObject HeroFightList;
    private GameObject HeroApplyList;
    //左侧
    private UILabel Label_Name1;
    private UILabel Label_Lv1;
    private GameObject Sprite_Title_1;
    private UILabel Label_Title_1;

    //右侧
    private UILabel Label_Name2;
    private UILabel Label_Lv2;
    private GameObject Sprite_Title_2;
    private GameObject Sprite_Title_3;

    //VS
    private GameObject Sprite_Going;
    private GameObject Sprite_VS;
    private UILabel Label_Time;
    private GameObject Label_BeiZhanZhong;

    //结束
    private GameObject Obj_Finish;
    private GameObject Sprite_Movie;
    private GameObject Sprite_Share;

    //交锋中
    private GameObject Sprite_Movie_1;
    private GameObject Sprite_Box;
    /// <summary>
    /// Points at the same node as Sprite_Box, but as a UISprite so its spriteName can change.
    /// Sprite_Box is used for visibility and clicks.
    /// </summary>
    private UISprite sprite_Box;
    private UILabel Label_Box;

    private UISprite Sprite_status_1;
    private UISprite Sprite_status_2;

    public ConquerFightInfo(GameObject panel, IConquerSys callBack)
    {
        gameObject = panel;
        m_callBack = callBack;

        HeroFightList = TGCommonFunc.GetGameObjectByName(gameObject, "HeroFightList");
        HeroApplyList = TGCommonFunc.GetGameObjectByName(gameObject, "HeroApplyList");
        Label_Name1 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name1");
        Label_Lv1 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Lv1");
        Sprite_Title_1 = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Title_1");
        Label_Title_1 = TGCommonFunc.GetComponentByName<UILabel>(Sprite_Title_1, "Label_Title_1");

        Label_Name2 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name2");
        Label_Lv2 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Lv2");
        Sprite_Title_2 = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Title_2");
        Sprite_Title_3 = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Title_3");

        Sprite_Going = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Going");
        Sprite_VS = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_VS");
        Label_Time = TGCommonFunc.GetComponentByName<UILabel>(Sprite_VS, "Label_Time");
        Label_BeiZhanZhong = TGCommonFunc.GetGameObjectByName(gameObject, "Label_BeiZhanZhong");

        Obj_Finish = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_Finish");
        Sprite_Movie = TGCommonFunc.GetGameObjectByName(Obj_Finish, "Sprite_Movie");
        Sprite_Share = TGCommonFunc.GetGameObjectByName(Obj_Finish, "Sprite_Share");

        Sprite_Movie_1 = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Movie_1");
        Sprite_Box = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Box");
        sprite_Box = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Box");
        // Searched for only under Sprite_Box.
        Label_Box = TGCommonFunc.GetComponentByName<UILabel>(Sprite_Box, "Label_Box");

        Sprite_status_1 = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_status_1");
        Sprite_status_2 = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_status_2");

        //初始化战斗英雄
        HeroInfoFightList = new List<GameObject>();
        NormalCardHeadList = new List<NormalCardHeadUI>();
        for (int i = 0; i < HeroFightList.transform.childCount; i++)
        {
            GameObject heroInfoFight = TGCommonFunc.GetGameObjectByName(HeroFightList, "HeroInfoFight_" + i);
            GameObject normalCardHead = TGCommonFunc.GetGameObjectByName(heroInfoFight, "NormalCardHead");
            NormalCardHeadUI normalCardHeadUI = new NormalCardHeadUI(normalCardHead);
            HeroInfoFightList.Add(heroInfoFight);
            NormalCardHeadList.Add(normalCardHeadUI);

            // Slots 0–2 belong to the first side and open conqueror1_'s lineup when clicked. Slots
            // 3 and up open conqueror2_'s lineup.
            if (i <= 2)
            {
                TGCommonFunc.AddBtnMsg(normalCardHead, new UIMsgDelegate(CheckBattleFormation_0));
            }
            else
            {
                TGCommonFunc.AddBtnMsg(normalCardHead, new UIMsgDelegate(CheckBattleFormation_1));
            }
        }
        // The finished-state replay button and the in-fight replay button share the Movie handler.
        TGCommonFunc.AddBtnMsg(Sprite_Box, new UIMsgDelegate(GetBox));
        TGCommonFunc.AddBtnMsg(Sprite_Share, new UIMsgDelegate(Share));
        TGCommonFunc.AddBtnMsg(Sprite_Movie, new UIMsgDelegate(Movie));
        TGCommonFunc.AddBtnMsg(Sprite_Movie_1, new UIMsgDelegate(Movie));
    }

    /// <summary>
    /// A null argument returns at once and leaves the previous content and stored battle untouched.
    /// Otherwise the panel is shown and the new battle is stored.
    /// </summary>
    public void SetCardInfo(ConquerBattleInfo data, int id)
    {
        if (data == null)
        {
            return;
        }
        gameObject.SetActive(true);

        ConquerCardData = data;
        // Names are written only when a conqueror is present. Because the row is reused, a missing
        // conqueror keeps whatever text was shown before.
        if (data.conqueror1_ != null)
        {
            Label_Name1.text = data.conqueror1_.playerName_;
            Label_Lv1.text = "Lv." + data.conqueror1_.player_level_;
        }

        // isBye is set when an opponent record exists but its id_ is 0 or less. Its name is then
        // blank and a fixed text goes in the level field. Later steps use isBye to hide the
        // preparing label, the in-fight replay button and the finish widgets.
        bool isBye = false;

        if (data.conqueror2_ != null)
        {
            Debug.Log("战斗列表data.conqueror2_.player_level_" + data.conqueror2_.player_level_);
            if (data.conqueror2_.id_ > 0)
            {
                Label_Name2.text = data.conqueror2_.playerName_;
                Label_Lv2.text = "Lv." + data.conqueror2_.player_level_;
            }
            else
            {
                Label_Name2.text = string.Empty;
                Label_Lv2.text = "轮空";
                isBye = true;
            }
        }

        // Elimination shows one card per side, in the middle slots 1 and 4, each taken from the
        // first card of its unit. The title text comes from m_RoundEliminationDic, keyed by
        // round_.
        if (data.base_info_.stage_ == EConquerStage.Elimination)
        {
            Sprite_Title_1.SetActive(true);
            Sprite_Title_2.SetActive(false);
            Sprite_Title_3.SetActive(false);
            Label_Title_1.text = ConquerSysUI.m_RoundEliminationDic[(int)data.base_info_.round_];
            HeroInfoFightList[0].SetActive(false);
            HeroInfoFightList[1].SetActive(true);
            HeroInfoFightList[2].SetActive(false);
            HeroInfoFightList[3].SetActive(false);
            HeroInfoFightList[4].SetActive(true);
            HeroInfoFightList[5].SetActive(false);
            // A null or empty card list hides that side's slot. The unit object itself is read
            // without a null check.
            if (ConquerCardData.unit1_.cards_ != null && ConquerCardData.unit1_.cards_.Count > 0)
            {
                SCardData c = game_client_.getCardData(ConquerCardData.unit1_.cards_[0].card_sid_);
                NormalCardHeadData headData = PubMethod.GetNormalCardHeadData(c, (int)ConquerCardData.unit1_.cards_[0].star_, ConquerCardData.unit1_.cards_[0].rank_, (int)ConquerCardData.unit1_.cards_[0].level_);
                NormalCardHeadList[1].SetData(headData, true);
            }
            else
            {
                HeroInfoFightList[1].SetActive(false);
            }

            if (ConquerCardData.unit2_.cards_ != null && ConquerCardData.unit2_.cards_.Count > 0)
            {
                SCardData c = game_client_.getCardData(ConquerCardData.unit2_.cards_[0].card_sid_);
                NormalCardHeadData headData = PubMethod.GetNormalCardHeadData(c, (int)ConquerCardData.unit2_.cards_[0].star_, ConquerCardData.unit2_.cards_[0].rank_, (int)ConquerCardData.unit2_.cards_[0].level_);
                NormalCardHeadList[4].SetData(headData, true);
            }
            else
            {
                HeroInfoFightList[4].SetActive(false);
            }
        }
        else
        {
            // Round 11 uses the text title from m_RoundPeakDic, while rounds 12 and 13 show the
            // fixed title sprites 2 and 3. Any other round leaves the title visibility as it was.
            if (data.base_info_.round_ == 11)
            {
                Sprite_Title_1.SetActive(true);
                Sprite_Title_2.SetActive(false);
                Sprite_Title_3.SetActive(false);
                Label_Title_1.text = ConquerSysUI.m_RoundPeakDic[(int)data.base_info_.round_];
            }
            else if (data.base_info_.round_ == 12)
            {
                Sprite_Title_1.SetActive(false);
                Sprite_Title_2.SetActive(true);
                Sprite_Title_3.SetActive(false);
            }
            else if (data.base_info_.round_ == 13)
            {
                Sprite_Title_1.SetActive(false);
                Sprite_Title_2.SetActive(false);
                Sprite_Title_3.SetActive(true);
            }


            SCardData c_t = null;
            NormalCardHeadData headData_t = null;
            // Slots 0–2 show unit1_ cards[i] and slots 3 and up show unit2_ cards[i-3]; any slot
            // without a card is hidden. For example, with 2 cards on the first side and 3 on the
            // second, slots 0, 1, 3, 4 and 5 are shown and slot 2 is hidden.
            for (int i = 0; i < HeroInfoFightList.Count; i++)
            {
                if (i <= 2)
                {
                    if (ConquerCardData.unit1_.cards_ != null && i < ConquerCardData.unit1_.cards_.Count)
                    {
                        HeroInfoFightList[i].SetActive(true);
                        c_t = game_client_.getCardData(ConquerCardData.unit1_.cards_[i].card_sid_);
                        headData_t = PubMethod.GetNormalCardHeadData(c_t, (int)ConquerCardData.unit1_.cards_[i].star_, ConquerCardData.unit1_.cards_[i].rank_, (int)ConquerCardData.unit1_.cards_[i].level_);
                        NormalCardHeadList[i].SetData(headData_t, true);
                    }
                    else
                    {
                        HeroInfoFightList[i].SetActive(false);
                    }
                }
                else
                {
                    // The second side's test also needs unit1_.cards_ to be non-null. When it is
                    // null, every slot from 3 up is hidden, whatever unit2_ holds.
                    if (ConquerCardData.unit1_.cards_ != null && ConquerCardData.unit2_.cards_ != null && i - 3 < ConquerCardData.unit2_.cards_.Count)
                    {
                        HeroInfoFightList[i].SetActive(true);
                        c_t = game_client_.getCardData(ConquerCardData.unit2_.cards_[i - 3].card_sid_);
                        headData_t = PubMethod.GetNormalCardHeadData(c_t, (int)ConquerCardData.unit2_.cards_[i - 3].star_, ConquerCardData.unit2_.cards_[i - 3].rank_, (int)ConquerCardData.unit2_.cards_[i - 3].level_);
                        NormalCardHeadList[i].SetData(headData_t, true);
                    }
                    else
                    {
                        HeroInfoFightList[i].SetActive(false);
                    }
                }
            }
        }
        //战斗的状态
        if (data.base_info_.status_ == EConquerBattleStatus.NotFought)
        {
            Sprite_Going.SetActive(false);
            Sprite_VS.SetActive(true);
            Sprite_Box.SetActive(false);
            Label_BeiZhanZhong.SetActive(!isBye);
            Obj_Finish.SetActive(false);
            Sprite_Movie_1.SetActive(false);

            Sprite_status_1.gameObject.SetActive(false);
            Sprite_status_2.gameObject.SetActive(false);
        }
        else if (data.base_info_.status_ == EConquerBattleStatus.Fighting)
        {
            Sprite_Going.SetActive(true);
            Sprite_VS.SetActive(false);
            Sprite_Box.SetActive(false);
            Label_BeiZhanZhong.SetActive(false);
            Obj_Finish.SetActive(false);
            Sprite_Movie_1.SetActive(!isBye);

            Sprite_status_1.gameObject.SetActive(false);
            Sprite_status_2.gameObject.SetActive(false);
        }
        else if (data.base_info_.status_ == EConquerBattleStatus.OtherWin)
        {
            Sprite_Going.SetActive(false);

            Sprite_status_1.gameObject.SetActive(false);
            Sprite_status_2.gameObject.SetActive(false);

            //赢得宝箱
            if (data.status == EConquerBattleStatus.OtherWin && data.drawedRewardFlag == 0)
            {
                Sprite_Box.SetActive(true);
                Sprite_VS.SetActive(false);
                if (data.unit1_.status_ == EConquerUnitStatus.UpperDeck)
                {
                    sprite_Box.spriteName = "box3";
                    Label_Box.text = "黄金宝箱";
                }
                else if (data.unit1_.status_ == EConquerUnitStatus.LowerDeck)
                {
                    sprite_Box.spriteName = "box1";
                    Label_Box.text = "白银宝箱";
                }
                else
                {
                    Sprite_Box.SetActive(false);
                    Sprite_VS.SetActive(true);
                    Label_Time.text = string.Empty;
                }
            }
            else
            {
                Sprite_Box.SetActive(false);
                Sprite_VS.SetActive(true);
                Label_Time.text = string.Empty;
            }

            Label_BeiZhanZhong.SetActive(false);
            Obj_Finish.SetActive(!isBye);
            Sprite_Movie_1.SetActive(false);

            // The markers move to fixed x offsets for each layout: -276/152 in elimination and
            // -380/53 otherwise. Their y and z are always 0.
            if (data.base_info_.stage_ == EConquerStage.Elimination)
            {
                Sprite_status_1.gameObject.transform.localPosition = new Vector3(-276, 0, 0);
                Sprite_status_2.gameObject.transform.localPosition = new Vector3(152, 0, 0);
            }
            else
            {
                Sprite_status_1.gameObject.transform.localPosition = new Vector3(-380, 0, 0);
                Sprite_status_2.gameObject.transform.localPosition = new Vector3(53, 0, 0);
            }


            // Each side's marker turns on only for UpperDeck or LowerDeck. Any other unit status
            // leaves it hidden, as it was set just above.
            if (data.unit1_.status_ == EConquerUnitStatus.UpperDeck)
            {
                Sprite_status_1.gameObject.SetActive(true);
                Sprite_status_1.spriteName = "momentum_16";
            }
            else if (data.unit1_.status_ == EConquerUnitStatus.LowerDeck)
            {
                Sprite_status_1.gameObject.SetActive(true);
                Sprite_status_1.spriteName = "momentum_17";
            }

            if (data.unit2_.status_ == EConquerUnitStatus.UpperDeck)
            {
                Sprite_status_2.gameObject.SetActive(true);
                Sprite_status_2.spriteName = "momentum_16";
            }
            else if (data.unit2_.status_ == EConquerUnitStatus.LowerDeck)
            {
                Sprite_status_2.gameObject.SetActive(true);
                Sprite_status_2.spriteName = "momentum_17";
            }
        }

        //当对手为轮空的时候
        if (data.conqueror2_ != null && data.conqueror2_.id_ <= 0)
        {
            Sprite_Movie_1.SetActive(false);
            Sprite_status_2.gameObject.SetActive(false);
        }
    }

    //领取宝箱
    private void GetBox(GameObject go)
    {
        // Sends the stored battle's ID; the callback does the claiming.
        m_callBack.GetBox(ConquerCardData.ID);
    }

    //分享
    private void Share(GameObject go)
    {
        // Sharing goes ahead only when the battle has a non-empty record id, and it passes
        // base_info_.id_ rather than the record id. Otherwise a flash message is shown.
        if (ConquerCardData.result_.record_id_ != null && ConquerCardData.result_.record_id_ != string.Empty)
        {
            m_callBack.ShareUI(ConquerCardData.base_info_.id_);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("无法分享战斗录像，请稍候分享。");
        }
    }

    //战斗录像
    private void Movie(GameObject go)
    {
        if (ConquerCardData.result_.record_id_ != null && ConquerCardData.result_.record_id_ != string.Empty)
        {
            // The replay is requested through a command string built as "requestBattleReplay 1 "
            // followed by the record id.
            EldaRaCore.HandleGMCmd("requestBattleReplay " + 1 + " " + ConquerCardData.result_.record_id_);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("无法查看战斗录像，请稍候再看。");
        }
    }

    //上阵阵容
    private void CheckBattleFormation_0(GameObject go)
    {
        // Does nothing when no battle is stored or when conqueror1_'s id_ is 0 or less. Otherwise
        // it asks for that conqueror's lineup.
        if(ConquerCardData == null || ConquerCardData.conqueror1_.id_ <=0)
        {
            return;
        }
        ConquerSystem.sendGetConquerorMessage(ConquerCardData.conqueror1_.id_);
    }
    //下阵阵容
    private void CheckBattleFormation_1(GameObject go)
    {
        // Unlike the first side, this also checks that conqueror2_ is present. A bye opponent's
        // id_ of 0 or less is ignored as well.
        if (ConquerCardData == null || ConquerCardData.conqueror2_ == null || ConquerCardData.conqueror2_.id_ <= 0)
        {
            return;
        }
        ConquerSystem.sendGetConquerorMessage(ConquerCardData.conqueror2_.id_);
    }
    /// <summary>
    /// Writes mm:ss only while the stored battle is NotFought. Hours are dropped, so 3725 seconds
    /// shows 02:05; in any other status the label is cleared. ConquerCardData is read without a
    /// null check, so SetCardInfo must be called first.
    /// </summary>
    public void SetTime(long time)
    {
        TimeSpan t = TimeSpan.FromSeconds(time);
        if(ConquerCardData.base_info_.status_ == EConquerBattleStatus.NotFought)
        {
            Label_Time.text = string.Format("{0}:{1}",
                    t.Minutes.ToString("00"),
                    t.Seconds.ToString("00"));
        }
        else
        {
            Label_Time.text = string.Empty;
        }
}

    /// <summary>
    /// Nulls every widget reference, empties both slot lists, and destroys the panel, so this
    /// instance cannot be used again.
    /// </summary>
    public void Destroy()
    {
        m_callBack = null;
        ConquerCardData = null;
        cardData = null;
        m_data = null;
        HeroFightList = null;
        HeroApplyList = null;
        Label_Name1 = null;
        Label_Lv1 = null;
        Sprite_Title_1 = null;
        Label_Title_1 = null;

        Label_Name2 = null;
        Label_Lv2 = null;
        Sprite_Title_2 = null;
        Sprite_Title_3 = null;
        Sprite_Going = null;
        Sprite_VS = null;
        Label_Time = null;
        Label_BeiZhanZhong = null;

        Obj_Finish = null;
        Sprite_Movie = null;
        Sprite_Share = null;

        Sprite_Movie_1 = null;
        Sprite_Box = null;

        Sprite_status_1 = null;
        Sprite_status_2 = null;

        if (HeroInfoFightList != null)
        {
            for (int i = 0; i < HeroInfoFightList.Count; ++i)
            {
                HeroInfoFightList[i] = null;
            }
            HeroInfoFightList.Clear();
            HeroInfoFightList = null;
        }
        if (NormalCardHeadList != null)
        {
            for (int i = 0; i < NormalCardHeadList.Count; ++i)
            {
                NormalCardHeadList[i] = null;
            }
            NormalCardHeadList.Clear();
            NormalCardHeadList = null;
        }
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
