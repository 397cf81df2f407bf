/*
 * Shows the challenge panel for a bless opponent. The constructor loads the panel prefab
 * asynchronously. Its callback instantiates the panel under the UI camera, caches the labels, the
 * icon and one card-head widget per EnemyList child, wires the buttons and hides the panel. ShowUI
 * fills the labels and card heads, then starts an async icon load whose callback sets the material
 * and only then reveals the panel. The fight button enters the bless scene and sends a ChangeSys
 * event. DestoryPanel destroys the instance and clears the pooled bundle.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class FamilyGodBlessSysUI
{
    public const string m_panelPath = "FamilyGodBless/FamilyGodBlessInfoUI";

    GameObject m_camGo;

    GameObject m_panel;

    UILabel m_lab_name;

    UILabel m_lab_des;

    UILabel m_lev;

    UITexture m_icon;

    List<NormalCardHeadUI> m_enemylist;

    UISpriteLabel m_fightnums;

    GameObject m_btn_closeBG;

    UnityEngine.Object m_Ugo;

    public FamilyGodBlessSysUI()
    {
        EldaRaCore.GetIntance().GetResourceMgr().
            AnsycGetResourceByPath(m_panelPath, AssetType.AT_Ui, bundleCall);
    }

    /// <summary>
    /// Runs when the prefab asset arrives; until then every cached widget is null.
    /// </summary>
    void bundleCall(UnityEngine.Object gbAb, params object[] _param)
    {
        m_Ugo = gbAb;

        InitPanel();
    }

    /// <summary>
    /// Reads m_enemylist, so InitPanel must have run first.
    /// </summary>
    public void ShowUI(int pro_id, int lev , int blessType , int fightAbility, List<SCardDisplayInfo> display_infos)
    {
        FamilyGodBlessConfigMap infoConfig = TGLocalDataManager.
            getInstance().GetDataMap<FamilyGodBlessConfigMap>();

        // Every head is hidden first. Indexes without display info or card data get no data, e.g.
        // with 5 heads and 3 infos the last 2 stay hidden.
        for (int i = 0; i < m_enemylist.Count; i++)
        {
            m_enemylist[i].Hide();

            if (display_infos.Count <= i) { continue; }

            GameClient.SCardData data = game_client_.getCardData(display_infos[i].card_sid_);
            if (data == null) { continue; }

            NormalCardHeadData n_data = PubMethod.
                GetNormalCardHeadData(data, (int)display_infos[i].star_,
                display_infos[i].rank_, (int)display_infos[i].level_);

            if (n_data == null) { continue; }

            m_enemylist[i].SetData(n_data, true);
        }

        m_fightnums.text = fightAbility.ToString();

        if (null != infoConfig)
        {
            // The server's bless type is cast to FamilyGodBlessType to look up the name and description.
            m_lab_name.text = infoConfig.GetStrContent((FamilyGodBlessType)blessType).Name;
            m_lab_des.text = infoConfig.GetStrContent((FamilyGodBlessType)blessType).Des;
        }
        m_lev.text = lev.ToString();

        // The panel stays hidden until this load completes in OverLoadMaerial.
        string texIconName = PubMethod.GetPlayerTextureIconById(pro_id);

        EldaRaCore.GetIntance().GetResourceMgr().
            AnsycGetResourceByPath(texIconName, AssetType.AT_Material, OverLoadMaerial);
    }

    void OverLoadMaerial(UnityEngine.Object bundle, params object[] _params)
    {
        // If the panel was torn down before the load returned, the result is dropped.
        if (m_icon == null) { return; }

        m_icon.mainTexture = null;
        m_icon.material = bundle as Material;

        if (m_panel != null)
        {
            setActive(true);
        }
    }

    void InitPanel()
    {
        if (m_enemylist == null)
        {
            m_enemylist = new List<NormalCardHeadUI>();
        }

        m_camGo = EldaRaCore.GetIntance().GetUICameraGO();
        m_panel = PubMethod.GetInstanceGobyPrefab(m_Ugo as GameObject, m_camGo);

        // A failed instantiation returns here, leaving the widget fields null and m_enemylist
        // empty.
        if (m_panel == null) { return; }

        m_lab_name = TGCommonFunc.GetComponentByName<UILabel>(m_panel,
            "Label_PlayerName");

        GameObject btn_close = TGCommonFunc.GetGameObjectByName(m_panel,
            "Button_Close");

        m_btn_closeBG = TGCommonFunc.GetGameObjectByName(m_panel,
            "Sprite_CloseBg");

        GameObject btn_fight = TGCommonFunc.GetGameObjectByName(m_panel,
            "Button_Fight");

        m_icon = TGCommonFunc.GetComponentByName<UITexture>(m_panel,
            "Texture_Icon");

        m_lab_des = TGCommonFunc.GetComponentByName<UILabel>(m_panel,
            "Label_PlayerDes");

        m_lev = TGCommonFunc.GetComponentByName<UILabel>(m_panel,
            "Label_PlayerLevel");

        GameObject enemylist = TGCommonFunc.GetGameObjectByName(m_panel,
            "EnemyList");

        m_fightnums = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_panel,
            "Label_FightNumValue");

        // One card head per EnemyList child, in child order, which is the order ShowUI fills them
        // in.
        for (int i = 0; i < enemylist.transform.childCount; i++)
        {
            NormalCardHeadUI enemy = new NormalCardHeadUI(enemylist.transform.GetChild(i).gameObject);
            m_enemylist.Add(enemy);
        }

        // Fight hides the panel and starts the battle; the close button and the background only
        // hide it.
        TGCommonFunc.AddBtnMsg(btn_fight, (GameObject go) =>
        {
            setActive(false);
            OnFightClick();
        });

        TGCommonFunc.AddBtnMsg(btn_close, (GameObject go) =>
        {
            setActive(false);
        });
        TGCommonFunc.AddBtnMsg(m_btn_closeBG, (GameObject go) =>
        {
            setActive(false);
        });
        m_panel.transform.localPosition = new Vector3(0f, 0f, 0f);
        m_panel.transform.localScale = Vector3.one;

        // Starts hidden; ShowUI reveals it after the icon loads.
        setActive(false);
    }

    void OnFightClick()
    {
        setActive(false);
        EldaRaCore.EnterScene("FamilyBlessScene");

        // Tells the formation system to use the honor-duel field type, the requestGodBless command
        // and the family-bless battle type.
        FormationSysPara fsp = new FormationSysPara(
            true, FieldEnterType.FIELD_HONOR_DUEL, "requestGodBless", 
            (int)ERoleBattleType.BATTLE_EnumFamilyBless);
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.ChangeSys;
        evt.Para = fsp;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    void setActive(bool active)
    {
        if (m_panel != null)
        {
            m_panel.SetActive(active);
        }
    }

    public void DestoryPanel()
    {
        // Widget fields are reset only when a panel existed; the bundle for m_panelPath is cleared
        // from the pool either way.
        if (m_panel != null)
        {
            GameObject.Destroy(m_panel);

            m_camGo = null;
            m_panel = null;

            if(m_enemylist != null)
            {
                m_enemylist.Clear();
                m_enemylist = null;
            }

            m_fightnums = null;

            m_lab_name = null;
            m_lab_des = null;
            m_lev = null;
            m_icon = null;
            m_enemylist = null;
            m_btn_closeBG = null;
        }

        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().
            ClearAssetBundleByPath(m_panelPath);
    }
}
