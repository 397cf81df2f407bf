/*
 * Fills one prefab panel with an application entry before any opponent is known. The constructor
 * looks up every child widget by name once, and SetCardInfo then reuses those references.
 * SetCardInfo shows the local player and a single card head on the left, puts placeholders on the
 * opponent side, and hides every result, box and replay widget. SetTime writes a countdown into
 * the VS label. Destroy releases the references and destroys the panel, so the constructor must
 * run before the other calls and nothing may be called after Destroy.
 */
using System;
using DataCenter;
using static GameClient;
using Package;
using ProtoTable;
using Table;
using UnityEngine;

public class ConquerApplyFightInfo
{
    /// <summary>
    /// Set by the constructor and cleared by Destroy.
    /// </summary>
    private IConquerSys m_callBack;

    public GameObject gameObject;
    public SConquerCardInfo ConquerCardData;
    private SCardData cardData;
    private NormalCardHeadData m_data;
    private NormalCardHeadUI m_cardHead;
    private GameObject HeroInfoFight_0;
    private GameObject NormalCardHead;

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

    private UISprite Sprite_status_1;
    private UISprite Sprite_status_2;

    /// <summary>
    /// Most widgets are searched for across the whole panel. Label_Title_1, Label_Time,
    /// Sprite_Movie and Sprite_Share are searched for only under their parent nodes, so those
    /// parents must be found first.
    /// </summary>
    public ConquerApplyFightInfo(GameObject panel, IConquerSys callBack)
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

        Sprite_status_1 = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_status_1");
        Sprite_status_2 = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_status_2");

        // Both status markers start hidden, and nothing in this class turns them on again.
        Sprite_status_1.gameObject.SetActive(false);
        Sprite_status_2.gameObject.SetActive(false);

        // Only the first apply slot is wrapped. That one NormalCardHeadUI is built here and
        // refilled by every SetCardInfo call.
        HeroInfoFight_0 = TGCommonFunc.GetGameObjectByName(HeroApplyList, "HeroInfoFight_0");
        NormalCardHead = TGCommonFunc.GetGameObjectByName(HeroInfoFight_0, "NormalCardHead");
        m_cardHead = new NormalCardHeadUI(NormalCardHead);
    }
    /// <summary>
    /// Resolves the static card data from card_sid_, then builds head data from the entry's own
    /// star, rank and level. star_ and level_ are cast to int.
    /// </summary>
    public void SetCardInfo(SConquerCardInfo data,int id)
    {
        ConquerCardData = data;
        cardData = GameClient.game_client_.getCardData(ConquerCardData.card_sid_);
        m_data = PubMethod.GetNormalCardHeadData(cardData, (int)data.star_, data.rank_, (int)data.level_, false);

        m_cardHead.SetData(m_data, true);
        // Switches the panel to the apply layout by hiding the fight slots and showing the apply
        // slot.
        HeroFightList.SetActive(false);
        HeroApplyList.SetActive(true);


        // The left side always comes from the local player's head data, not from the data
        // argument.
        Label_Name1.text = PubMethod.GetLocalPlayerHead().PlayerName.ToString();
        Label_Lv1.text = "Lv." + PubMethod.GetLocalPlayerHead().Level;
        Sprite_Title_1.SetActive(true);
        Label_Title_1.text = "第一场";

        // No opponent exists yet, so the name is a placeholder, the level is blank, and the two
        // extra round titles stay hidden.
        Label_Name2.text = "???";
        Label_Lv2.text = string.Empty;
        Sprite_Title_2.SetActive(false);
        Sprite_Title_3.SetActive(false);
        Sprite_Going.SetActive(false);
        Sprite_VS.SetActive(true);
        // The countdown stays blank until SetTime is called.
        Label_Time.text = string.Empty;

        Label_BeiZhanZhong.SetActive(false);
        Obj_Finish.SetActive(false);
        Sprite_Movie_1.SetActive(false);
        Sprite_Box.SetActive(false);
    }

    /// <summary>
    /// Turns seconds into hh:mm:ss; for example, 3725 gives 01:02:05. Days are left out because
    /// only TimeSpan.Hours is used, so 90000 seconds shows 01:00:00. The null check makes a call
    /// after Destroy do nothing.
    /// </summary>
    public void SetTime(long time)
    {
        TimeSpan t = TimeSpan.FromSeconds(time);
        if (Label_Time != null)
        {
            Label_Time.text = string.Format("{0}:{1}:{2}",
                   t.Hours.ToString("00"),
                   t.Minutes.ToString("00"),
                   t.Seconds.ToString("00"));
        }
    }

    /// <summary>
    /// Each widget reference is nulled and the panel GameObject is destroyed, so this instance
    /// cannot be used again.
    /// </summary>
    public void Destroy()
    {
        m_callBack = null;
        ConquerCardData = null;
        cardData = null;
        m_data = null;
        m_cardHead = null;
        HeroInfoFight_0 = null;
        NormalCardHead = null;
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

        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
