/*
 * Binds one row of a betting list to a ConquerRealBetInfo entry. The constructor looks up the
 * row's widgets by name once and hooks up two bet buttons. SetBetInfo refills the row and picks
 * which controls show, using the shared bet state on GameClient.game_client_.conquer_system_. Both
 * button handlers send the index stored by SetBetInfo, with a bet kind of 1 or 2, so SetBetInfo
 * has to run before a click means anything. Destroy drops every reference and destroys the row's
 * GameObject.
 */
using Protocol;
using UnityEngine;

public class ConquerBetInfo
{
    private IConquerSys m_callBack;
    public GameObject gameObject;

    private UISprite Sprite_Level;//排名
    private UITexture headIcon;//头像
    private UILabel levelLabel;//等级
    private UISpriteLabel vipLabel;//权限等级
    private UILabel NameLabel;//名字
    private UILabel Label_PeiLv;//赔率

    private GameObject Btn_dis;//已下注
    private GameObject JiangChi;//奖池
    private UILabel Label_JiangChi;//奖池
    private GameObject PuTong;//普通战斗
    private UILabel Label_PuTong;//普通战斗
    private GameObject GaoJi;//高级战斗
    private UILabel Label_GaoJi;//高级战斗
    private GameObject Btn_0;//下注普通战斗
    private GameObject Btn_1;//下注高级战斗

    /// <summary>
    /// Row index from the latest SetBetInfo call. It drives the rank badge, is compared with
    /// isBet_, and is sent with every bet.
    /// </summary>
    private int m_Id;

    public ConquerBetInfo(GameObject panel,IConquerSys callBack)
    {
        gameObject = panel;
        m_callBack = callBack;

        Sprite_Level = TGCommonFunc.GetComponentByName<UISprite>(gameObject,"Sprite_Level");
        headIcon = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_LeadIcon");
        levelLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Lv");
        vipLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "VipLabel");
        NameLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Label_PeiLv = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_PeiLv");

        Btn_dis = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_dis");
        JiangChi = TGCommonFunc.GetGameObjectByName(gameObject, "JiangChi");
        // These labels are searched under their own containers rather than the panel root, so each
        // container is looked up first.
        Label_JiangChi = TGCommonFunc.GetComponentByName<UILabel>(JiangChi, "Label_JiangChi");
        PuTong = TGCommonFunc.GetGameObjectByName(gameObject, "PuTong");
        Label_PuTong = TGCommonFunc.GetComponentByName<UILabel>(PuTong, "Label_PuTong");
        GaoJi = TGCommonFunc.GetGameObjectByName(gameObject, "GaoJi");
        Label_GaoJi = TGCommonFunc.GetComponentByName<UILabel>(GaoJi, "Label_GaoJi");
        Btn_0 = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_0");
        Btn_1 = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_1");

        // The handlers are registered only once and read m_Id at click time, so they follow
        // whatever index was set last.
        TGCommonFunc.AddBtnMsg(Btn_0, OnClickPuTong, UIButtonMsg.Trigger.OnClick, AudioType.BTN_COMMON);
        TGCommonFunc.AddBtnMsg(Btn_1, OnClickGaoJi, UIButtonMsg.Trigger.OnClick, AudioType.BTN_COMMON);
    }

    /// <summary>
    /// On null data the method returns at once, leaving the previous contents and m_Id as they
    /// were.
    /// </summary>
    public void SetBetInfo(ConquerRealBetInfo data,int id)
    {
        if(data == null)
            return;

        m_Id = id;
        // Ids 0 and 1 get the first and second badges, and any other id below 3, negatives
        // included, gets the third. For example, id 5 hides the badge.
        if(id < 3)
        {
            Sprite_Level.gameObject.SetActive(true);
            if(id == 0)
            {
                Sprite_Level.spriteName = "ranking_no1";
            }
            else if(id == 1)
            {
                Sprite_Level.spriteName = "ranking_no2";
            }
            else
            {
                Sprite_Level.spriteName = "ranking_no3";
            }
        }
        else
        {
            Sprite_Level.gameObject.SetActive(false);
        }
        // The texture is cleared so the icon is drawn only from the material looked up by
        // head_icon_id_.
        headIcon.mainTexture = null;
        headIcon.material = PubMethod.GetPlayerIconMaterialById(data.info_.head_icon_id_, false);
        levelLabel.text = string.Format("Lv,{0}",data.info_.player_level_);
        vipLabel.text = data.info_.player_vip_level_.ToString();
        NameLabel.text = data.info_.playerName_;

        // The odds are divided by 100 for display, so 250 shows as 2.5. Zero or a negative value
        // shows the no-bets text instead.
        if (data.theOdds_ <= 0)
        {
            Label_PeiLv.text = "无人下注";
        }
        else 
        {
            Label_PeiLv.text = (data.theOdds_/100f).ToString();
        }

        // An isBet_ of 0 or more means a bet is already placed on row isBet_. The bet controls
        // then hide on every row, and only the matching row shows the placed marker and its own
        // jackpot_Money_. With isBet_ = 2, row 2 shows its pool and the other rows show neither
        // part.
        if(GameClient.game_client_.conquer_system_.isBet_ >= 0)
        {
            PuTong.SetActive(false);
            GaoJi.SetActive(false);
            Btn_0.SetActive(false);
            Btn_1.SetActive(false);
            if(GameClient.game_client_.conquer_system_.isBet_ == m_Id)
            {
                Btn_dis.SetActive(true);
                JiangChi.SetActive(true); 
                Label_JiangChi.text = data.jackpot_Money_.ToString();
            }
            else
            {
                Btn_dis.SetActive(false);
                JiangChi.SetActive(false);
            }
        }
        else
        {
            // With no bet placed, every row shows both buttons along with the same normal and
            // senior pool totals from the shared conquer system.
            Btn_dis.SetActive(false);
            JiangChi.SetActive(false);
            PuTong.SetActive(true);
            Btn_0.SetActive(true);
            Btn_1.SetActive(true);
            Label_PuTong.text = GameClient.game_client_.conquer_system_.normal_jackpot_Money_.ToString();
            GaoJi.SetActive(true);
            Label_GaoJi.text = GameClient.game_client_.conquer_system_.senior_jackpot_Money_.ToString();
        }
    }

    private void OnClickPuTong(GameObject go)
    {
        // A bet kind of 1 is the normal fight. OnClickGaoJi sends 2 for the senior fight.
        ConquerSystem.sendBetMessage(m_Id,1);
    }

    private void OnClickGaoJi(GameObject go)
    {
        ConquerSystem.sendBetMessage(m_Id,2);
    }

    /// <summary>
    /// Calling this a second time finds gameObject null and destroys nothing.
    /// </summary>
    public void Destroy()
    {
        m_callBack = null;

        Sprite_Level = null; 
        headIcon = null;     
        levelLabel = null;   
        vipLabel = null;     
        NameLabel = null;    
        Label_PeiLv = null;  

        Btn_dis = null;      
        JiangChi = null;     
        Label_JiangChi = null;
        PuTong = null;        
        Label_PuTong = null;  
        GaoJi = null;          
        Label_GaoJi = null;    
        Btn_0 = null;          
        Btn_1 = null;




        if(gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
