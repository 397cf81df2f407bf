/*
 * Builds and drives a pop-up that shows an enemy player's profile and up to six squad members,
 * with a fight button. The constructor instantiates the dialog prefab under the UI camera, wires
 * the close, fight and VIP parts, creates the member slots and leaves the dialog hidden. SetData
 * fills the dialog and shows it. It also stores the fight callback, the fight permission and the
 * refusal text that OnFight later reads. Tapping a member slot finds which slot was pressed and
 * opens card tips with the stored player ID. Destory tears down the member slots before it
 * destroys the root.
 */
using UnityEngine;
using TG;

public class EnemySquadDialogUI
{
    private GameObject m_root = null;
    private UITexture m_playerIcon = null;
    private UILabel m_playerLevel = null;
    private GameObject m_playerVipGo = null;
    private UISprite[] m_playerVip = null;
    private UILabel m_playerName = null;
    private EnemySquadMemberUI[] m_heros = null;
    private GameObject m_herosRoot = null;
    /// <summary>
    /// Invoked by OnFight only when m_canFight is true. Each SetData call replaces it.
    /// </summary>
    private System.Action m_fightAction = null;
    private UISprite m_btnFight = null;
    /// <summary>
    /// Copied from the data on each SetData. When m_canFight is false, OnFight shows m_cannotReason
    /// as a flash message instead of fighting.
    /// </summary>
    private bool m_canFight = false;
    private string m_cannotReason = "";
    private UISpriteLabel m_fightNum = null;
    /// <summary>
    /// Kept from the last SetData so ShowCardTips can pass the owner's ID along with the tapped
    /// card.
    /// </summary>
    private long playerID;

    public EnemySquadDialogUI()
    {
        //加载对话框资源
        GameResourceMgr resMgr = EldaRaCore.GetIntance().GetResourceMgr();
        GameObject uiCameraGO = EldaRaCore.GetIntance().GetUICameraGO();
        GameObject prefab = resMgr.GetResourceByPath<GameObject>("ExpeditionSys/EnemySquadDialog");
        m_root = PubMethod.GetInstanceGobyPrefab(prefab, uiCameraGO);

        // The background and the close button both only hide the dialog, so a later SetData can
        // show it again.
        GameObject btn = TGCommonFunc.GetGameObjectByName(m_root, "Btn_CloseBg");
        UIButtonMsg btnMsg = TGCommonFunc.AddBtnMsg(btn, OnClose);
        GameObject btnClose = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Close");
        UIButtonMsg btnControlMsg = TGCommonFunc.AddBtnMsg(btnClose, OnClose);

        m_btnFight = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Btn_Fight");
        TGCommonFunc.AddBtnMsg(m_btnFight.gameObject, OnFight);
        m_playerIcon = TGCommonFunc.GetComponentByName<UITexture>(m_root, "Sprite_LeadIcon");
        m_playerLevel = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Level");
        m_fightNum = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_root, "FightNumLabel");

        m_playerVipGo = TGCommonFunc.GetGameObjectByName(m_root, "Vip");
        // Three VIP sprites are looked up as Sprite_Vip0 to Sprite_Vip2. SetVipLevel writes only
        // the second and third.
        m_playerVip = new UISprite[3];
        for (int A = 0; A < 3; A++)
            m_playerVip[A] = TGCommonFunc.GetComponentByName<UISprite>(m_playerVipGo, "Sprite_Vip" + A);
        m_playerName = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Name");

        m_herosRoot = TGCommonFunc.GetGameObjectByName(m_root, "EnemyList");
        // Six member slots are created up front and reused by every SetData, so a seventh enemy is
        // never shown.
        m_heros = new EnemySquadMemberUI[6];
        for (int A = 0; A < 6; A++)
            m_heros[A] = new EnemySquadMemberUI(m_herosRoot);

        //创建后先隐藏
        m_root.SetActive(false);
    }

    public void SetData(EnemySquadDialogData data, System.Action action)
    {
        playerID = data.m_playerID;
        m_root.SetActive(true);
        m_fightAction = action;
        m_canFight = data.m_canFight;
        m_cannotReason = data.m_cannotReason;
        // The texture is cleared so the icon comes from the material looked up by the icon name.
        m_playerIcon.mainTexture = null;
        m_playerIcon.material = PubMethod.GetPlayerIconMaterialByName(data.m_playerIcon);
        m_playerLevel.text = data.m_playerLevel.ToString();
        SetVipLevel(data.m_playerVipLevel);
        m_playerName.text = data.m_playerName;
        m_fightNum.text = string.Format("{0}", data.m_fightNum);

        // Every slot is hidden first so members from a previous, larger squad do not stay on
        // screen. For example, a squad of 4 after one of 6 leaves slots 4 and 5 hidden.
        for (int A = 0; A < 6; A++)
            m_heros[A].Hide();

        for (int A = 0; A < Mathf.Min(data.enemySquadMemberDatas.Count, 6); A++)
        {
            m_heros[A].SetData(data.enemySquadMemberDatas[A]);
            // Slots are reused across SetData calls. Checking for an existing UIButtonMsg keeps
            // repeated calls from attaching another tap handler to the same slot.
            if (m_heros[A].GetBoxGO().GetComponent<UIButtonMsg>() == null)
            {
                TGCommonFunc.AddBtnMsg(m_heros[A].GetBoxGO(), this.ShowCardTips);
            }
           
        }
    }


    /// <summary>
    /// Finds which slot's root was tapped and opens lineup tips for that slot's card, passing the
    /// stored player ID and the fixed value 101.
    /// </summary>
    private void ShowCardTips(GameObject btn)
    {
        for (int i = 0; i < m_heros.Length; i++)
        {
            if (btn == m_heros[i].GetBoxGO())
            {
                PublicDialogSys.GetInstance().ShowLineupCardTips(m_heros[i].GetHeadUI().BoxData, playerID, 101);
            }
        }
           
    }



    //提示
    public void ShowTips()
    {
        // The tip prefab is attached under the dialog root only when sysType is 42. Any other
        // value leaves the dialog unchanged.
        int sysType = DoubleRevenueSys.GetInstance().sysType;
        if (sysType == 42)
        {
            GameObject tips = PubMethod.GetInstanceGObyPath("DoubleRevenueSysPrefab/DoubleRevenueTipsCircleDown",m_root);
           
           // If the prefab could not be instantiated, nothing is positioned.
           if(tips == null) return;
            tips.transform.localPosition = new UnityEngine.Vector3(0, 145f, 0);
            tips.transform.localScale = UnityEngine.Vector3.one;
            UIPanel up = tips.GetComponent<UIPanel>();
            if (up != null)
            {
                // Raises the tip's own panel to depth 100 so it draws above panels of lower depth.
                up.depth = 100;
            }
        }
    }

    /// <summary>
    /// Writes the level as one or two digit sprites: 7 gives vip_7 with the second digit hidden,
    /// and 23 gives vip_2 and vip_3. Levels below 0 or above 99 change nothing, so the previous
    /// sprites stay.
    /// </summary>
    private void SetVipLevel(int level)
    {
        if (0 <= level && level < 10)
        {
            m_playerVip[1].spriteName = "vip_" + level;
            m_playerVip[2].gameObject.SetActive(false);
        }
        else if (10 <= level && level < 100)
        {
            m_playerVip[1].spriteName = "vip_" + level / 10;
            m_playerVip[2].spriteName = "vip_" + level % 10;
            m_playerVip[2].gameObject.SetActive(true);
        }
    }

    void OnClose(GameObject go)
    {
        Hide();
    }

    void OnFight(GameObject go)
    {
        if (m_canFight)
        {
            // The callback runs before the dialog hides itself.
            m_fightAction();
            Hide();
        }
        else
            PublicDialogSys.GetInstance().ShowFlashDialog(m_cannotReason);
    }

    public void Hide()
    {
        if (m_root != null)
            m_root.SetActive(false);
    }

    /// <summary>
    /// Clears the references, destroys each member slot's own object and then the dialog root. The
    /// dialog cannot be shown again afterwards.
    /// </summary>
    public void Destory()
    {
        m_playerIcon = null;
        m_playerLevel = null;
        m_playerVipGo = null;
        m_playerVip = null;
        m_playerName = null;
        m_herosRoot = null;
        m_btnFight = null;
        m_fightNum = null;
        if (m_heros != null)
        {
            for (int A = 0; A < m_heros.Length; A++)
                m_heros[A].Destroy();
            m_heros = null;
        }

        if (m_root != null)
        {
            GameObject.Destroy(m_root);
            m_root = null;
        }
    }
}
