/*
 * Runs a war-soul type screen. It builds a grid with one entry per row of the client's activation
 * table, a central portrait with rank, level, stars, fight value and per-type particles, three tab
 * buttons that switch the attribute view, and two pop-up attribute panels. Shared state lives in
 * m_curType (the selected soul id, keyed 1001 to 1006 in the lookup tables), m_curAttriType (the
 * selected tab) and the static SoulSysPredefine.m_curOperation, which clicks set to 1 or 2. Every
 * switch goes through RefreshTypePanelShow and then SetRed. Exit destroys the root object and
 * drops the references, so the instance is not reused afterwards.
 */
using UnityEngine;
using static GameClient;
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;

public class SoulTypeUI {

	private SoulInfoShowUI m_infoShowUI;

	private GameObject m_SysGo;

	private GameObject m_ui;

	private GameObject m_operationBtns;

	/// <summary>
	/// Selected soul type id. It starts at 1001 and Exit sets it to 0. It is the key into the bag's
	/// all_war_soul_ and into every per-type dictionary below.
	/// </summary>
	private int m_curType;

	/// <summary>
	/// Selected tab. The awaken value makes ChangeEffect show the per-type EffectItem. The value is
	/// passed to the info UI, and GetCurOperation returns it.
	/// </summary>
	private EWarSoulAttriType m_curAttriType;

	/// <summary>
	/// One SoulItem per activation-table row, in table order. RefreshTypePanelShow and PlayUnLock
	/// find entries by comparing m_id with bag keys or ids.
	/// </summary>
	private List<SoulItem> m_souls;

	private ResonancePanel m_showResonanceUI;

	private AllAttriPanel m_showAllAttriUI;

	/// <summary>
	/// Per-type EffectItem built from named children of m_ui. ChangeEffect shows one only on the
	/// awaken tab when the current type is owned.
	/// </summary>
	private Dictionary<int, EffectItem> m_effectDic;

	/// <summary>
	/// Particle objects made by InitImageEffect, keyed by type id. PlayImageEffect shows one of
	/// them for two seconds.
	/// </summary>
	private Dictionary<int, GameObject> m_iconDic = new Dictionary<int, GameObject>();

	/// <summary>
	/// Icon effects that ChangeImage creates lazily, at most one per owned type. It keeps only the
	/// current type's effect active.
	/// </summary>
	private Dictionary<int, GameObject> m_iconEffectDic = new Dictionary<int, GameObject>();

	private GameObject m_break;

	private UITexture m_image;

	private UISprite m_rank;

	private UISprite m_name;

	private UILabel m_lev;

	private Star m_imageStar;

	private UISpriteLabel m_fightValue;

	/// <summary>
	/// Red-dot sprites of the tab buttons: 1 is star, 2 is strengthen and 3 is awaken. SetRed only
	/// drives keys 2 and 3.
	/// </summary>
	private Dictionary<int,GameObject> m_soulRedDic = new Dictionary<int, GameObject>();

	/// <summary>
	/// Material resource path per type id, loaded by ChangeImage. For an id not in this map the
	/// path stays empty.
	/// </summary>
	private Dictionary<int,string> m_typeDic = new Dictionary<int, string>() {
		{1001,"SoulSys/avatar_boss_1"},
		{1002,"SoulSys/avatar_boss_2"},
		{1003,"SoulSys/avatar_boss_3"},
		{1004,"SoulSys/avatar_boss_4"},
		{1005,"SoulSys/avatar_boss_5"},
		{1006,"SoulSys/avatar_boss_6"},
	};

	public SoulTypeUI(GameObject parent, Action<int, int, bool> click) {
		if (m_ui == null) {
			m_SysGo = parent;
			m_SysGo.SetActive(true);

			// The callback reads m_curType when it fires, not when it is built. The outer click
			// therefore receives whichever soul is selected at that moment, inserted as its middle
			// argument.
			m_infoShowUI = new SoulInfoShowUI(m_SysGo, (clickStr, isuse) => {
				click(clickStr, m_curType, isuse);
			});

			m_souls = new List<SoulItem>();
			m_curType = 1001;
			m_curAttriType = EWarSoulAttriType.WSDAT_SOUL_STRENGTHEN;
			m_ui = TGCommonFunc.GetGameObjectByName(parent, "SoulTypePanel");

			m_showResonanceUI = new ResonancePanel(m_ui);
			m_showAllAttriUI = new AllAttriPanel(m_ui);

			GameObject shuxing = TGCommonFunc.GetGameObjectByName(m_ui, "Button_3");
			// Opens the totals panel for the current type. The operation flag is set after Open,
			// so Open itself does not see the new value.
			TGCommonFunc.AddBtnMsg(shuxing, (ObjClick) => {
				m_showAllAttriUI.Open(EWarSoulAttriType.WSDAT_SUB_TOTAL, m_curType);
                SoulSysPredefine.m_curOperation = 2;
			});

			m_operationBtns = TGCommonFunc.GetGameObjectByName(m_ui, "OperationGo");

			GameObject strengthen = TGCommonFunc.GetGameObjectByName(m_operationBtns, "Button_Intensify");
			// Each tab button refreshes and re-evaluates red dots only when the tab actually
			// changes. The guide step advances even when the same tab is clicked again.
			TGCommonFunc.AddBtnMsg(strengthen, (ObjClick) => {
                SoulSysPredefine.m_curOperation = 2;
				if (m_curAttriType != EWarSoulAttriType.WSDAT_SOUL_STRENGTHEN) {
					m_curAttriType = EWarSoulAttriType.WSDAT_SOUL_STRENGTHEN;
					this.RefreshTypePanelShow();
					this.SetRed();
				}
				GuideSys.GetInstance().ExcuteNextGuide();
			});
			GameObject strengthenRed = TGCommonFunc.GetGameObjectByName(strengthen, "Sprite_Red");
			// The key guards keep Add from throwing if the same key were registered twice.
			if (!m_soulRedDic.ContainsKey(2)) {
				m_soulRedDic.Add(2, strengthenRed);
			}

			GameObject star = TGCommonFunc.GetGameObjectByName(m_operationBtns, "Button_UpStar");
			TGCommonFunc.AddBtnMsg(star, (ObjClick) => {
				SoulSysPredefine.m_curOperation = 2;
				if (m_curAttriType != EWarSoulAttriType.WSDAT_SOUL_STAR) {
					m_curAttriType = EWarSoulAttriType.WSDAT_SOUL_STAR;
					this.RefreshTypePanelShow();
					this.SetRed();
				}
				GuideSys.GetInstance().ExcuteNextGuide();
			});
			GameObject starRed = TGCommonFunc.GetGameObjectByName(star, "Sprite_Red");
			if (!m_soulRedDic.ContainsKey(1)) {
				m_soulRedDic.Add(1, starRed);
			}

			GameObject awaken = TGCommonFunc.GetGameObjectByName(m_operationBtns, "Button_Awaken");
			TGCommonFunc.AddBtnMsg(awaken, (ObjClick) => {
				SoulSysPredefine.m_curOperation = 2;
				if (m_curAttriType != EWarSoulAttriType.WSDAT_SOUL_AWAKEN) {
					m_curAttriType = EWarSoulAttriType.WSDAT_SOUL_AWAKEN;
					this.RefreshTypePanelShow();
					this.SetRed();
				}
				GuideSys.GetInstance().ExcuteNextGuide();
			});
			GameObject awakenRed = TGCommonFunc.GetGameObjectByName(awaken, "Sprite_Red");
			if (!m_soulRedDic.ContainsKey(3)) {
				m_soulRedDic.Add(3, awakenRed);
			}

			m_image = TGCommonFunc.GetComponentByName<UITexture>(m_ui, "SoulIcon");
			m_rank = TGCommonFunc.GetComponentByName<UISprite>(m_ui, "Sprite_Rank");
			m_name = TGCommonFunc.GetComponentByName<UISprite>(m_ui, "Sprite_Type");
			m_imageStar = new Star(m_ui);
			m_lev = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_Level");
			m_fightValue = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_ui, "FightValue");

			// The effect ids match m_typeDic's keys, so each of the six types has its own
			// EffectItem.
			m_effectDic = new Dictionary<int, EffectItem>();
			GameObject zulong = TGCommonFunc.GetGameObjectByName(m_ui, "zulong");
			m_effectDic.Add(1001, new EffectItem(zulong));
			GameObject yuanfeng = TGCommonFunc.GetGameObjectByName(m_ui, "yuanfeng");
			m_effectDic.Add(1002, new EffectItem(yuanfeng));
			GameObject qilin = TGCommonFunc.GetGameObjectByName(m_ui, "qilin");
			m_effectDic.Add(1003, new EffectItem(qilin));
			GameObject baihu = TGCommonFunc.GetGameObjectByName(m_ui, "baihu");
			m_effectDic.Add(1004, new EffectItem(baihu));
			GameObject xuanwu = TGCommonFunc.GetGameObjectByName(m_ui, "xuanwu");
			m_effectDic.Add(1005, new EffectItem(xuanwu));
			GameObject baize = TGCommonFunc.GetGameObjectByName(m_ui, "baize");
			m_effectDic.Add(1006, new EffectItem(baize));

			GameObject introduce = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Introduce");

			TGCommonFunc.AddBtnMsg(introduce, btn => {
				this.Introduce();
			});

            // The break effect is parented to the portrait and linked to m_image with m_isGreater
            // set. It is reset to the local origin at unit scale and kept hidden until
            // PlayBreackFxu.
            m_break = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_Breach", m_image.gameObject);
            if (m_break != null)
            {
                ParticleRenderQSetter break_set = m_break.GetComponent<ParticleRenderQSetter>();
                break_set.m_useTexture = m_image;
                break_set.m_isGreater = true;
                m_break.transform.localPosition = Vector3.zero;
                m_break.transform.localScale = Vector3.one;
                m_break.SetActive(false);
            }
            // InitImageEffect adds to m_iconDic with Add, so it must run only once per instance.
            InitImageEffect();
		}
		// Runs after m_ui, m_souls and the click handlers exist, because it fills the "Souls" grid
		// and its item handlers call RefreshTypePanelShow.
		this.SetStaticData();
    }


	/// <summary>
	/// Pushes bag data into the grid items, then updates the tab buttons, the awaken effect, the
	/// info panel and the portrait in that order. The star-up show is replayed unless the operation
	/// flag is 3.
	/// </summary>
	public void RefreshTypePanelShow () {
		bool isCanControl = false;
		WarSoulBag bag = game_client_.war_soul_bag_;
		if (bag != null) {
            Dictionary<int, playerWarSoul> all = bag.all_war_soul_;
            // Every owned soul is matched against every grid item by id. Owned ids with no grid
            // item are ignored, and items with no bag entry keep their previous data.
            List<int> list = new List<int>(all.Keys);
			for (int i = 0; i < list.Count; i++) {
				for (int j = 0; j < m_souls.Count; j++) {
					if (m_souls[j].m_id == list[i]) {
						m_souls[j].SetData(1, all[list[i]]);
					}
				}
			}
			// The tab buttons are only usable for an owned type. If the bag is null, the flag
			// stays false and they are hidden.
			isCanControl = bag.all_war_soul_.ContainsKey(m_curType);
		}
        // ChangeState sets the same visibility again from the same test, after the info UI has
        // been told about the change.
        m_operationBtns.SetActive(isCanControl);
		this.ChangeEffect();
		this.ChangeState();
		this.ChangeImage();

        if (SoulSysPredefine.m_curOperation != 3)
        {
            PlayStarUpFxuAndStar();
        }
	}

    /// <summary>
    /// Creates the six per-type portrait particles under m_image. Each one's Back and Fount setters
    /// use m_image's texture, and only Fount gets m_isGreater. The objects are stored by type id
    /// for PlayImageEffect.
    /// </summary>
    private void InitImageEffect()
    {
        GameObject zuLong = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_QH_ZuLong",m_image.gameObject);
        ParticleRenderQSetter back1 = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(zuLong,"Back");
        back1.m_useTexture = m_image;
        ParticleRenderQSetter fountin1 = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(zuLong, "Fount");
        fountin1.m_useTexture = m_image;
        fountin1.m_isGreater = true;
        // Dictionary.Add throws on a duplicate key, which is why this method can run only once.
        m_iconDic.Add(1001, zuLong);

        GameObject yuanFeng = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_QH_YuanFeng", m_image.gameObject);
        ParticleRenderQSetter back2 = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(yuanFeng, "Back");
        back2.m_useTexture = m_image;
        ParticleRenderQSetter fountin2 = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(yuanFeng, "Fount");
        fountin2.m_useTexture = m_image;
        fountin2.m_isGreater = true;
        m_iconDic.Add(1002, yuanFeng);

        GameObject qiLin = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_QH_QiLin", m_image.gameObject);
        ParticleRenderQSetter back3 = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(qiLin, "Back");
        back3.m_useTexture = m_image;
        ParticleRenderQSetter fountin3 = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(qiLin, "Fount");
        fountin3.m_useTexture = m_image;
        fountin3.m_isGreater = true;
        m_iconDic.Add(1003, qiLin);

        GameObject baiHu = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_QH_BaiHu", m_image.gameObject);
        ParticleRenderQSetter back4 = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(baiHu, "Back");
        back4.m_useTexture = m_image;
        ParticleRenderQSetter fountin4 = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(baiHu, "Fount");
        fountin4.m_useTexture = m_image;
        fountin4.m_isGreater = true;
        m_iconDic.Add(1004, baiHu);

        GameObject xuanWu = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_QH_XuanWu", m_image.gameObject);
        ParticleRenderQSetter back5 = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(xuanWu, "Back");
        back5.m_useTexture = m_image;
        ParticleRenderQSetter fountin5 = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(xuanWu, "Fount");
        fountin5.m_useTexture = m_image;
        fountin5.m_isGreater = true;
        m_iconDic.Add(1005, xuanWu);

        GameObject baiZe = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_QH_BaiZe", m_image.gameObject);
        ParticleRenderQSetter back6 = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(baiZe, "Back");
        back6.m_useTexture = m_image;
        ParticleRenderQSetter fountin6 = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(baiZe, "Fount");
        fountin6.m_useTexture = m_image;
        fountin6.m_isGreater = true;
        m_iconDic.Add(1006, baiZe);
    }

	/// <summary>
	/// Builds one SoulItem per row of the client's activation table, under the "Souls" grid. If the
	/// grid has no UIGrid component, it returns before building anything and before issuing the
	/// state command at the end.
	/// </summary>
	private void SetStaticData() {
		List<SWarSoulActive> souls;
		game_client_.getWarSoulActiveAll(out souls);
		UIGrid grid = TGCommonFunc.GetGameObjectByName(m_ui, "Souls").GetComponent<UIGrid>();
		if (grid == null) {
			return;
		}
		if (souls != null) {
			int count = souls.Count;
			for (int i = 0; i < count; i++) {
				SWarSoulActive data = souls[i];

				GameObject temp = PubMethod.GetInstanceGobyPrefab(SoulSys.m_ObjDic["PlayerSys/SoulSys/SoulSys_Panel_ItemBox"], grid.gameObject);
				// The item index is one-based: the first row gets 1.
				SoulItem soul = new SoulItem(temp.transform, i + 1);
				// data is declared inside the loop, so each handler captures its own row. Clicking
				// an item only switches when its id differs from m_curType, and it sets the
				// operation flag to 1 before refreshing.
				TGCommonFunc.AddBtnMsg(temp, (id) => {
					if (count > 0 && data.id_ != m_curType) {
						SoulSysPredefine.m_curOperation = 1;
						m_curType = data.id_;
						this.RefreshTypePanelShow();
						this.SetRed();
					}
				});

				soul.SetData(souls[i]);
				m_souls.Add(soul);
				// The reposition is only requested here; the grid lays itself out later.
				grid.repositionNow = true;
			}
		}
		// The state command is issued even when the activation list came back null.
		EldaRaCore.HandleGMCmd("getAllWarSoulState");
    }

    /// <summary>
    /// Tells the info panel which soul and tab to show and whether the soul is owned. The tab
    /// buttons are then shown only for an owned soul.
    /// </summary>
    private void ChangeState() {
		bool isActive = false;
		if (game_client_.war_soul_bag_ != null) {
            Dictionary<int, playerWarSoul> temp = game_client_.war_soul_bag_.all_war_soul_;
			if (temp.ContainsKey (m_curType)) {
				isActive = true;
			}
		}
		if (m_infoShowUI != null) {
			m_infoShowUI.ChangeSoul(m_curType, m_curAttriType,isActive);
		}
        m_operationBtns.SetActive(isActive);
	}

	/// <summary>
	/// Updates the portrait. If the bag is null, nothing changes. Otherwise rank and level are
	/// hidden first and shown again only when the bag holds a non-null entry for the current type.
	/// </summary>
	private void ChangeImage() {
		string types = string.Empty;
		string titleImage = string.Empty;
		string textureback = string.Empty;
		string levelStr = string.Empty;
		if (m_typeDic.ContainsKey(m_curType)) {
			types = m_typeDic[m_curType];
		}
		WarSoulBag bag = game_client_.war_soul_bag_;
		if (bag != null) {
			this.imageSetActive(false);
			if (bag.all_war_soul_.ContainsKey(m_curType)) {
                playerWarSoul war = bag.all_war_soul_[m_curType];
                if (war == null)
                {
                    // This return leaves rank and level hidden and also skips the fight value,
                    // material, name sprite and icon effect updates.
                    return;
                }
                int lev = game_client_.getWarSoulAwaken(m_curType, war.awaken_level_).display_level_;
				titleImage = "txt_" + lev;
				// The rank sprite is "txt_" plus the awaken display level, with its width doubled
				// above level 10. For example, level 12 gives "txt_12" at width 80, and level 7
				// gives "txt_7" at width 40.
				int width = 40;
				if (lev > 10) {
					width *= 2;
				}
				if (m_rank != null) {
					m_rank.width = width;
					m_rank.spriteName = titleImage;
				}

				int strengLev = game_client_.getWarSoulStrengthen(m_curType,war.strengthen_level_).display_level_;
				levelStr = strengLev + "级";
				m_lev.text = levelStr;

				SWarSoulStar star = game_client_.getWarSoulStar(m_curType, war.star_level_);
				if (star != null) {
					// The star widget takes a two-element array: the table row's rank_ followed by
					// its star_.
					m_imageStar.starCount = new int[]{star.rank_,star.star_};
				}
                this.imageSetActive(true);
			
            }
            // The ability value is shown multiplied by 6. An ability of 150 displays "900". This
            // and the name sprite are set for unowned types too.
            int fightValue = game_client_.getWarSoulAbility(m_curType)*6;
            m_fightValue.LabelText = fightValue.ToString();
            m_fightValue.Refresh = true;
			// The name sprite uses the last three digits of the type id, so 1003 gives
			// "spirit_txt_3".
			textureback = "spirit_txt_" + m_curType % 1000;
			m_image.mainTexture = null;
			m_image.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>(types);
			m_name.spriteName = textureback;

            string pfxIconBackAndFount = string.Empty;
            if(m_curType == 1001)
            {
                pfxIconBackAndFount = "FXU_SoulIcon_ZuLong";
            }
            else if (m_curType == 1002)
            {
                pfxIconBackAndFount = "FXU_SoulIcon_YuanFeng";
            }
            else if (m_curType == 1003)
            {
                pfxIconBackAndFount = "FXU_SoulIcon_QiLin";
            }
            else if (m_curType == 1004)
            {
                pfxIconBackAndFount = "FXU_SoulIcon_BaiHu";
            }
            else if (m_curType == 1005)
            {
                pfxIconBackAndFount = "FXU_SoulIcon_XuanWu";
            }
            else if (m_curType == 1006)
            {
                pfxIconBackAndFount = "FXU_SoulIcon_BaiZe";
            }

            // The icon effect is created once per owned type and cached, so switching back to a
            // type reuses its object. UP gets m_isGreater true and DOWN gets false.
            if (bag.all_war_soul_.ContainsKey(m_curType) && !m_iconEffectDic.ContainsKey(m_curType))
            {
                GameObject OBJ = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/" + pfxIconBackAndFount, m_image.gameObject);
                GameObject up = TGCommonFunc.GetGameObjectByName(OBJ, "UP");
                if (up != null)
                {
                    ParticleRenderQSetter upset = up.GetComponent<ParticleRenderQSetter>();
                    upset.m_useTexture = m_image;
                    upset.m_isGreater = true;
                    up = null;
                    upset = null;
                }
                up = TGCommonFunc.GetGameObjectByName(OBJ, "DOWN");
                if (up != null)
                {
                    ParticleRenderQSetter upset = up.GetComponent<ParticleRenderQSetter>();
                    upset.m_useTexture = m_image;
                    upset.m_isGreater = false;
                    up = null;
                    upset = null;
                }
                m_iconEffectDic.Add(m_curType, OBJ);
            }
             
            // Only the current type's cached effect stays active. For an unowned type, every
            // cached effect is turned off.
            foreach (var item in m_iconEffectDic)
            {
                item.Value.SetActive(m_curType == item.Key);
            }
		}
	}

	/// <summary>
	/// On the awaken tab with an owned soul, only that type's EffectItem is shown, drawn at its
	/// awaken display level. The portrait is dimmed to half alpha. In any other case the portrait
	/// is opaque and every EffectItem is hidden.
	/// </summary>
	private void ChangeEffect() {
		if (m_curAttriType == EWarSoulAttriType.WSDAT_SOUL_AWAKEN && game_client_.war_soul_bag_.all_war_soul_.ContainsKey(m_curType)) {
			if (m_effectDic.ContainsKey(m_curType)) {
				int awakenLev = 0;
				WarSoulBag bag = game_client_.war_soul_bag_;
				if (bag != null) {
                    if (bag.all_war_soul_.ContainsKey(m_curType))
                    {
                        SWarSoulAwaken data = game_client_.getWarSoulAwaken(m_curType, bag.all_war_soul_[m_curType].awaken_level_);
                        if (data != null)
                        {
                            // If the awaken table row is missing, the level stays 0, and
                            // ShowEffect then draws every point and line in the unlit sprite.
                            awakenLev = data.display_level_;
                        }
					}
				}

				foreach (var key in m_effectDic) {
					if (key.Key == m_curType) {
						key.Value.SetActive(true);
						key.Value.ShowEffect(m_curType, awakenLev);
					} else {
						key.Value.SetActive(false);
					}
				}
			}
            // Half alpha applies on the awaken tab for an owned soul even when no EffectItem
            // exists for the type.
            m_image.alpha = 0.5f;
		} else {
            m_image.alpha = 1f;
            foreach (var key in m_effectDic)
            {
                key.Value.SetActive(false);
            }
		}
	}

	/// <summary>
	/// Toggles the rank sprite and level label together; ChangeImage uses it to hide both for
	/// unowned souls.
	/// </summary>
	private void imageSetActive(bool active) {
		m_rank.gameObject.SetActive(active);
		m_lev.gameObject.SetActive(active);
	}

	/// <summary>
	/// Opens the explanation dialog for the key "soul" with no extra argument.
	/// </summary>
	private void Introduce() {
		string str = "soul";
		NPCWordInstructionDialog.GetInstance().ShowExplain(str, null);
	}

	/// <summary>
	/// True only when the bag and its dictionary exist and hold six or more souls. A null bag or
	/// null dictionary gives false.
	/// </summary>
	private bool CheckSoulResonance() {
		bool ret = false;
		WarSoulBag bag = game_client_.war_soul_bag_;
		if (bag != null && bag.all_war_soul_ != null && bag.all_war_soul_.Count >= 6) {
			ret = true;
		}
		return ret;
	}

	/// <summary>
	/// Shows the portrait particle for id and hides it after 2 seconds. tmpid is captured by the
	/// closure and assigned when SetTimer returns, so the callback kills its own timer. An id not
	/// in m_iconDic does nothing.
	/// </summary>
	public void PlayImageEffect(int id) {
		int tmpid = -1;

		if (m_iconDic != null && m_iconDic.ContainsKey(id))
		{
			m_iconDic[id].gameObject.SetActive(true);

			tmpid = TimerHelper.SetTimer (delegate() {
				TimerHelper.KillTimer(tmpid);
				m_iconDic[id].gameObject.SetActive(false);
			}, 2f);
		}

	}

	/// <summary>
	/// Destroys the root object, shuts down the info panel and the resonance panel, and destroys
	/// every grid item before DestoryQuote drops the remaining references. m_iconDic is nulled
	/// here, so DestoryQuote's clear of it is skipped.
	/// </summary>
	public void Exit() {
		if (m_SysGo != null) {
			GameObject.Destroy(m_SysGo);
		}
		if (m_infoShowUI != null) {
			m_infoShowUI.Exit();
			m_infoShowUI = null;
		}
		if (m_showResonanceUI != null) {
			m_showResonanceUI.DestroyPanel();
			m_showResonanceUI = null;
		}

		m_iconDic = null;
		m_curType = 0;
		if (m_souls != null) {
			for (int i = 0; i < m_souls.Count; i++) {
				m_souls [i].Destory ();
			}
			m_souls.Clear ();
			m_souls = null;
		}
		this.DestoryQuote();
    }

	/// <summary>
	/// Drops the references to Unity objects and empties the per-type dictionaries once Exit has
	/// destroyed the root.
	/// </summary>
	private void DestoryQuote() {
		m_SysGo = null;
		m_ui = null;
        m_operationBtns = null;
		if (m_effectDic != null) {
			m_effectDic.Clear();
			m_effectDic = null;
		}
		if (m_iconDic != null) {
			m_iconDic.Clear();
			m_iconDic = null;
		}

		if (m_iconEffectDic != null) {
			m_iconEffectDic.Clear();
			m_iconEffectDic = null;
		}
	
		m_break = null;
		m_image = null;
		m_rank = null;
		m_name = null;
		m_lev = null;
		m_fightValue = null;
	}

	/// <summary>
	/// The tab red dots are computed for the current soul only, and both stay off for an unowned
	/// soul. The per-item grid dots come from SoulDataHelp's red-point maps for every soul.
	/// </summary>
	public void SetRed() {
        bool strengthenRed = false;
        bool awakenRed = false;
        if (game_client_.war_soul_bag_.all_war_soul_.ContainsKey(m_curType))
        {
            CommonalityData oneSoul = SoulDataHelp.GetSoulDataByType(EWarSoulAttriType.WSDAT_SOUL_STRENGTHEN, m_curType, false);
            // Strengthen lights when the unlock level is at or below the player's level and
            // strengthening is not full. It also needs either both "More" cost flags or both plain
            // cost flags.
            if (oneSoul.m_LimitLev <= game_client_.player_.player_level_ && oneSoul.m_strengthenFull != 1)
            {
                strengthenRed = oneSoul.m_upLevCoinMoreMaker && oneSoul.m_upLevStonMoreMaker;
                if (!strengthenRed)
                {
                    strengthenRed = oneSoul.m_upLevCoinMaker && oneSoul.m_upLevStonMaker;
                }
            }

            //是否可觉醒
            oneSoul = SoulDataHelp.GetSoulDataByType(EWarSoulAttriType.WSDAT_SOUL_AWAKEN, m_curType, false);
            // Awaken lights when it is not full, both "More" cost flags are set and the player
            // meets the unlock level.
            if (oneSoul.m_awakenFull != 1)
            {
                awakenRed = (oneSoul.m_upLevCoinMoreMaker && oneSoul.m_upLevStonMoreMaker) && oneSoul.m_LimitLev <= game_client_.player_.player_level_;
            }
        }
        m_soulRedDic[2].SetActive(strengthenRed);
        m_soulRedDic[3].SetActive(awakenRed);

        Dictionary<int, bool> RedPointstarAll = new Dictionary<int, bool>();
        Dictionary<int, bool> RedPointawakenAll = new Dictionary<int, bool>();
        bool isActiveAll = false;
        SoulDataHelp.GetRedPointState(ref RedPointstarAll, ref RedPointawakenAll, ref isActiveAll);

        // The star map takes precedence per item. For example, if the star map has 1002 as false
        // and the awaken map has 1002 as true, item 1002 shows no dot. The awaken map is consulted
        // only for ids missing from the star map, and items in neither map keep their previous
        // dot.
        for (int i = 0; i < m_souls.Count; i++)
        {
            if (RedPointstarAll.ContainsKey(m_souls[i].m_id))
            {
                m_souls[i].SetRedPoint(RedPointstarAll[m_souls[i].m_id]);
            }
            else if (RedPointawakenAll.ContainsKey(m_souls[i].m_id))
            {
                m_souls[i].SetRedPoint(RedPointawakenAll[m_souls[i].m_id]);
            }
        }
    }

	public void PlayStrengthenFxu (){
        if (m_infoShowUI != null)
        {
            m_infoShowUI.PlayStrengthenFxu();
        }
	}

	public void PlayUpStarFxu () {
        if (m_infoShowUI != null)
        {
            m_infoShowUI.PlayUpStarFxu();
        }
	}

	/// <summary>
	/// Shows the break effect for 1.5 seconds, then hides it and kills the timer. It does nothing
	/// if the prefab could not be instantiated.
	/// </summary>
	public void PlayBreackFxu() {
		int tmpid = -1;

		if (m_break != null)
		{
			m_break.SetActive(true);
			
			tmpid = TimerHelper.SetTimer (delegate() {
				m_break.SetActive(false);
				TimerHelper.KillTimer(tmpid);
			}, 1.5f);
		}
	}

	public void PlayAttriFxu () {
		if (m_infoShowUI != null) {
			m_infoShowUI.PlayAttriFxu();
		}
	}

	/// <summary>
	/// 播放升星表演，星星动态表演，高光表演
	/// </summary>
	public void PlayStarUpFxuAndStar () {
        if (m_infoShowUI != null)
        {
            m_infoShowUI.PlayStarUp();
        }
	}

	/// <summary>
	/// Calls UnLock on every grid item whose id matches, not just the first one.
	/// </summary>
	public void PlayUnLock(int id) {
		if (m_souls != null) {
			for(int i = 0; i < m_souls.Count; i++) {
				if(m_souls[i].m_id == id) {
					m_souls[i].UnLock();
				}
			}
		}
	}

	public void ShadeActive(bool active) {
		if (m_infoShowUI != null) {
			m_infoShowUI.ShadeActive(active);
		}
	}

    /// <summary>
    /// Returns the selected tab's enum value, not SoulSysPredefine.m_curOperation.
    /// </summary>
    public int GetCurOperation()
    {
        return (int)m_curAttriType;
    }

	#region  共鸣属性面板
	/// <summary>
	/// A pop-up listing resonance attributes. The background's original position and height are
	/// recorded so that close can undo SelfAdaption's resizing.
	/// </summary>
	class ResonancePanel {

		private GameObject m_go;
		private UISprite m_BG;
		private UILabel m_name;
		private UILabel m_des;
		private UIGrid m_tabel;
		private List<ResonanceItemUI> m_uis;
		private int m_originalHight;
		private Vector3 m_originalPos;
		private Animation m_ani;

		public ResonancePanel(GameObject parent) {
			m_go = PubMethod.GetInstanceGobyPrefab(SoulSys.m_ObjDic["PlayerSys/SoulSys/ResonancePanel"], parent);
			m_BG = TGCommonFunc.GetComponentByName<UISprite>(m_go, "BG");
			m_originalPos = m_BG.transform.localPosition;
			m_originalHight = m_BG.height;
			m_name = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_Name");
			m_des = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_Des");
			m_tabel = TGCommonFunc.GetComponentByName<UIGrid>(m_go, "Table");
			m_uis = new List<ResonanceItemUI>();
			GameObject zhezhao = TGCommonFunc.GetGameObjectByName(m_go, "Sprite_BlackBg");
			// Clicking the black backdrop closes the panel through the animated close coroutine.
			TGCommonFunc.ChangeBtnMsg(zhezhao, btn => {
				this.ClosePanel();
			}, UIButtonMsg.Trigger.OnClick, AudioType.BtnClick);
			m_ani = TGCommonFunc.GetComponentByName<Animation>(m_go, "Animation");

            m_go.SetActive(false);
		}

		public void Open(EWarSoulAttriType type, int id) {
			// Any type other than the strengthen sub-type gets the second title and description
			// pair.
			string name = type == EWarSoulAttriType.WSDAT_SUB_STRENGTHEN ? "强化共鸣" : "升星共鸣";
			string explain = type == EWarSoulAttriType.WSDAT_SUB_STRENGTHEN ? "强化属性加成" : "升星属性加成";
			m_name.text = name;
			m_des.text = explain;
			ResonanceData tabledData = SoulDataHelp.GetResonanceDataByType(type, false);
			if (m_go != null) {
				m_go.SetActive(true);
			}
			if (tabledData != null) {
				// A table row's own description replaces the default text set above.
				m_des.text = tabledData.m_des;
				if (tabledData.m_datas.Count > 0 && m_go != null && m_tabel != null) {
					// Each Open adds one item, and items are destroyed only in close. Opening
					// twice without closing therefore stacks two items and grows the background
					// twice.
					ResonanceItemUI item = new ResonanceItemUI(m_go, m_tabel.transform);
					item.SetData(id, tabledData.m_curLev, tabledData.m_datas, tabledData.m_addDatas);
					m_uis.Add(item);
				}
			}
			if (m_tabel != null) {
				m_tabel.Reposition();
			}
            SelfAdaption();
		}

		private void ClosePanel() {
			// The panel is a plain class, so the close coroutine is hosted by the EldaRaCore
			// instance.
			EldaRaCore.GetIntance().StartCoroutine(close());
		}

		/// <summary>
		/// Plays the close animation for 0.2 seconds, then hides the panel, destroys the items and
		/// restores the background's recorded position and height.
		/// </summary>
		IEnumerator close() {
			m_ani.CrossFade("FXU_Close", 0.2f);
			yield return new WaitForSeconds(0.2f);
			m_go.SetActive(false);
			if (m_uis != null) {
				for (int i = 0; i < m_uis.Count; i++) {
					if(m_uis[i] != null) {
						m_uis[i].Destroy();
					}
				}
				m_uis.Clear();
			}
            m_BG.transform.localPosition = m_originalPos;
            m_BG.height = m_originalHight;
		}

        /// <summary>
        /// Grows the background by 265 units per item (180 plus 85) from its current height and
        /// moves it down by half the original height plus 60. For example, an original height of
        /// 300 with one item gives 565, shifted down by 210.
        /// </summary>
        private void SelfAdaption()
        {
            float height = m_BG.height;
            int WaightItemHight = 85 * m_uis.Count;
            height += 180f * m_uis.Count + WaightItemHight;
            m_BG.height = (int)height;
            float Y = m_BG.transform.localPosition.y;
            Y -= (m_originalHight / 2)+60;
            m_BG.transform.localPosition = new Vector3(m_BG.transform.localPosition.x, Y, m_BG.transform.localPosition.z);
        }

		/// <summary>
		/// Destroys the panel's root object and drops the object and background references.
		/// </summary>
		public void DestroyPanel() {
			if(m_go != null) {
				GameObject.Destroy (m_go);
				m_go = null;
				m_BG = null;
			}
		}
	}
	#endregion

	/// <summary>
	/// Builds a pop-up listing total attribute bonuses in two columns. It uses the same prefab as
	/// ResonancePanel but fixes its description text.
	/// </summary>
	class AllAttriPanel {

		private GameObject m_go;
		private UISprite m_BG;
		private UIGrid m_tabel;
		private UILabel m_name;
		private UILabel m_des;
		private int m_originalHight;
		private Vector3 m_originalPos;
		private Animation m_ani;

        public AllAttriPanel(GameObject parent)
        {
            m_go = PubMethod.GetInstanceGobyPrefab(SoulSys.m_ObjDic["PlayerSys/SoulSys/ResonancePanel"], parent);
			m_BG = TGCommonFunc.GetComponentByName<UISprite>(m_go, "BG");
			m_originalPos = m_BG.transform.localPosition;
			m_originalHight = m_BG.height;
            m_tabel = TGCommonFunc.GetComponentByName<UIGrid>(m_go, "Table");
			GameObject zhezhao = TGCommonFunc.GetGameObjectByName(m_go, "Sprite_BlackBg");
			m_name = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_Name");
			m_des = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_Des");

			TGCommonFunc.ChangeBtnMsg(zhezhao, btn => {
				this.ClosePanel();
			}, UIButtonMsg.Trigger.OnClick, AudioType.BtnClick);

			m_ani = TGCommonFunc.GetComponentByName<Animation>(m_go, "Animation");

            m_go.SetActive(false);
			this.m_des.text = "对所有武将产生属性加成效果";
		}

		public void Open(EWarSoulAttriType type, int id) {
			m_go.SetActive(true);
			int num = 0;
			// Destroy is deferred to the end of the frame, so the children are still present and
			// the index loop visits each one once.
			if (m_tabel.transform.childCount != 0) {
				for (int i = 0; i < m_tabel.transform.childCount; i++) {
					GameObject.Destroy(m_tabel.transform.GetChild(i).gameObject);
				}
			}
			TGPropIconDataMap iconMap = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
			LanguageMap languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
            ResonanceData soul = SoulDataHelp.GetResonanceDataByType(type, false);

            if (soul != null && soul.m_datas != null)
			{
                List<SAttriPair> tableDatas1 = new List<SAttriPair>();
                List<SAttriPair> tableDatas2 = new List<SAttriPair>();
                // Zero values are skipped. Each remaining value goes to column 1 while it is no
                // longer than column 2, so values A, B, C become column 1 [A, C] and column 2 [B].
                for (int i = 0; i < soul.m_datas.Count; i++)
                {
                    if (soul.m_datas[i].attri_value_ == 0)
                    {
                        continue;
                    }
                    if (tableDatas1.Count <= tableDatas2.Count)
                    {
                        tableDatas1.Add(soul.m_datas[i]);
                    }
                    else
                    {
                        tableDatas2.Add(soul.m_datas[i]);
                    }
                }
				// The row count is the longer column's length, which is the number of non-zero
				// values divided by two, rounded up.
				int count = tableDatas1.Count >= tableDatas2.Count? tableDatas1.Count :tableDatas2.Count;
				for (int i = 0; i < count; i++) {
					num++;
					GameObject temp = PubMethod.GetInstanceGobyPrefab(SoulSys.m_ObjDic["PlayerSys/SoulSys/AttriBig"], m_tabel.gameObject);
					GameObject bg = TGCommonFunc.GetGameObjectByName(temp, "Sprite_BG");
					if (bg != null)
					{
						// Odd rows show a background stripe, so the rows alternate.
						if (i % 2 != 0)
						{
							bg.SetActive(true);
						}
						else
						{
							bg.SetActive(false);
						}
					}
					UIGrid grid = TGCommonFunc.GetComponentByName<UIGrid>(temp, "Grid");
					if (grid != null)
					{
						if (i < tableDatas1.Count)
						{
							GameObject go = PubMethod.GetInstanceGobyPrefab(SoulSys.m_ObjDic["PlayerSys/SoulSys/AttriItem"], grid.gameObject);
							// A return here or on a missing property name stops filling the
							// remaining rows and also skips the background resize below.
							if (go == null) {
								return;
							}

							UISprite icon = TGCommonFunc.GetComponentByName<UISprite>(go, "Sprite");
                            string ClowName = EldaRaCore.GetIntance().getPropName(tableDatas1[i].attri_index_);
                            if (ClowName == null)
                            {
                                return;
                            }
							icon.spriteName = iconMap.GetPropIconData(ClowName).m_icon;

							UILabel attri = TGCommonFunc.GetComponentByName<UILabel>(go, "Name");
							attri.text = languageMap.Translate(ClowName, true);

							UILabel value = TGCommonFunc.GetComponentByName<UILabel>(go, "Value");
							value.text = tableDatas1[i].attri_value_.ToString();
						}
						if (i < tableDatas2.Count)
						{
							GameObject go = PubMethod.GetInstanceGobyPrefab(SoulSys.m_ObjDic["PlayerSys/SoulSys/AttriItem"], grid.gameObject);
							if (go == null)
							{
								return;
							}
							UISprite icon = TGCommonFunc.GetComponentByName<UISprite>(go, "Sprite");
                            string ClowName = EldaRaCore.GetIntance().getPropName(tableDatas2[i].attri_index_);
                            if (ClowName == null)
                            {
                                return;
                            }
							icon.spriteName = iconMap.GetPropIconData(ClowName).m_icon;

							UILabel attri = TGCommonFunc.GetComponentByName<UILabel>(go, "Name");
                            attri.text = languageMap.Translate(ClowName, true);

							UILabel value = TGCommonFunc.GetComponentByName<UILabel>(go, "Value");
                            value.text = tableDatas2[i].attri_value_.ToString();
						}
						grid.repositionNow = true;
						m_tabel.repositionNow = true;
					}
				}
			}
			// The background grows 39 units per row from its original height and moves down by
			// half the original height. For example, 3 rows on a height of 300 give 417.
			float height = m_originalHight + num * 39;
			m_BG.height = (int)height;
			float Y = m_BG.transform.localPosition.y;
			Y -= (m_originalHight / 2);
			m_BG.transform.localPosition = new Vector3(m_BG.transform.localPosition.x, Y, m_BG.transform.localPosition.z);
		}

		private void ClosePanel() {
			EldaRaCore.GetIntance().StartCoroutine(close());
		}
		
		IEnumerator close() {
			m_ani.CrossFade("FXU_Close", 0.2f);
			yield return new WaitForSeconds(0.2f);
			m_go.SetActive(false);
            m_BG.transform.localPosition = m_originalPos;
            m_BG.height = m_originalHight;
		}
	}

    /// <summary>
    /// One resonance block: a titled grid that ResonancePanel fills with one ResonanceItem row per
    /// attribute.
    /// </summary>
    class ResonanceItemUI
    {
		private const string path = "PlayerSys/SoulSys/ResonanceItemPanel";

		private UISprite m_go;
		private UILabel m_name;
		private UIGrid m_grid;
		

		private LanguageMap languageMap;
		public ResonanceItemUI(GameObject parent, Transform tabel) {
			m_go = PubMethod.GetInstanceGobyPrefab(SoulSys.m_ObjDic[path], tabel.gameObject).GetComponent<UISprite>();
			m_name = TGCommonFunc.GetComponentByName<UILabel>(m_go.gameObject, "name");
			m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_go.gameObject, "Grid_items");
			languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
		}


        /// <summary>
        /// Rows are built only when the bag holds soul id. Each row's bonus comes from add at the
        /// same index. When add is shorter, the row is marked full with a bonus of 0. For example,
        /// values [100, 50] with add [20] give 100 to 120, and 50 shown as full with 50 as its next
        /// value.
        /// </summary>
        public void SetData(int id, string name, List<SAttriPair> AllVlue, List<int> add)
        {
			m_name.text = name;

			WarSoulBag bag = game_client_.war_soul_bag_;
            if (bag == null)
            {
                return;
            }
            
			TGPropIconDataMap iconMap = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
			
			if (iconMap == null || languageMap == null) {
				return;
			}
            if (bag.all_war_soul_ != null && bag.all_war_soul_.ContainsKey(id))
            {
                for (int i = 0; i < AllVlue.Count; i++)
                {
					// The row is created before the property name is checked, so a missing name
					// leaves a row holding only the prefab's defaults.
					ResonanceItem item = new ResonanceItem(m_grid.gameObject);

                    string name1 = EldaRaCore.GetIntance().getPropName(AllVlue[i].attri_index_);
                    if (item != null && name1 != null) {
                        string attri = languageMap.Translate(name1, true);
                        int cur = AllVlue[i].attri_value_;

                        int addNum = 0;
                        bool isfull = false;
                        if (add.Count > i)
                        {
                            addNum = add[i];
                        }
                        else
                        {
                            addNum = 0;
                            isfull = true;
                        }
                        int next = cur + addNum;
                        item.SetData(attri,addNum.ToString(), cur.ToString(), next.ToString(), iconMap.GetPropIconData(name1).m_icon, i, isfull);
                    }
					
					m_grid.repositionNow = true;
				}
            }
        }

        public void Destroy()
        {
            if (m_go != null)
            {
                GameObject.Destroy(m_go.gameObject);
            }
			m_name = null;
			m_grid = null;
			languageMap = null;
        }
    }

    /// <summary>
    /// One attribute row showing its name, bonus, current and next values, and an icon.
    /// </summary>
    class ResonanceItem {

		private GameObject m_go;

		private UILabel m_attri;
		private UILabel m_value;
		private UILabel m_cur;
		private UILabel m_next;
		private UISprite m_icon;
		private GameObject m_bg;

        public ResonanceItem(GameObject parent)
        {
			m_go = PubMethod.GetInstanceGobyPrefab(SoulSys.m_ObjDic["PlayerSys/SoulSys/ResonanceItem"], parent);
			// The prefab's root carries the attribute name label.
			m_attri = m_go.GetComponent<UILabel>();
            m_value = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_Value");
            m_cur = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_Cur");
            m_next = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_Next");
            m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_go, "icon");
            m_bg = TGCommonFunc.GetGameObjectByName(m_go.gameObject, "bg");
        }

        public void SetData(string attriName, string value, string cur, string next, string icon, int i, bool isfull)
        {

            m_attri.text = attriName;

            // A full row replaces the bonus with the colour-tagged literal; the current and next
            // values are still written.
            if (!isfull)
            {
                m_value.text = value;
            }
            else
            {
                m_value.text = "[ffe957]已满级[-]";
            }
            m_cur.text = cur;
            m_next.text = next;

            m_icon.spriteName = icon;
            // Odd indices show the background stripe, so consecutive rows alternate.
            if (i % 2 != 0)
            {
                m_bg.SetActive(true);
            }
            else
            {
                m_bg.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 星星的光圈
    /// </summary>
    class EffectItem {

		public GameObject m_go;
        private List<UISprite> m_pointList;
        private List<UISprite> m_lineList;
        private string m_effectStr = "ParticleUIPrefab/FXU_SoulType_Light_Activation";

        private int m_lastLve = -1;


		/// <summary>
		/// Sorts the children of go by name into points (names containing "Sprite") and lines
		/// (names containing "Line"), kept in child order. A child matching both goes into both
		/// lists. The item starts hidden.
		/// </summary>
		public EffectItem(GameObject go) {
			m_go = go;
			int allchildCount = m_go.transform.childCount;
			string pointStr = "Sprite";
			string lineStr = "Line";
			m_pointList = new List<UISprite>();
			m_lineList = new List<UISprite>();
			for (int i = 0; i < allchildCount; i++) {
				if (m_go.transform.GetChild(i).name.Contains(pointStr)) {
					m_pointList.Add(m_go.transform.GetChild(i).GetComponent<UISprite>());
				}
				if (m_go.transform.GetChild(i).name.Contains(lineStr)) {
					m_lineList.Add(m_go.transform.GetChild(i).GetComponent<UISprite>());
				}
			}
			SetActive(false);
		}

		public void SetActive(bool active) {
			if (m_go != null) {
				m_go.SetActive(active);
			}
		}

		public void ShowEffect(int id, int AwakenLev) {
            string colorSprite = string.Empty;
			string lineSpt = string.Empty;
            // Both sprite names use the last three digits of id: 1004 gives "awaken_4" for points
            // and "awaken_4_0" for lines.
            colorSprite = "awaken_" + id % 1000;
            lineSpt = "awaken_" + id % 1000 + "_0";

                GameObject prefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>(m_effectStr);
			if (m_pointList == null) {
				return;
			}
            // When the awaken level drops below the last one shown, the activation particles on the
            // points from the new level up to the old one are destroyed. For example, going from
            // 4 to 2 clears those on m_pointList[2], [3] and [4]. The points themselves stay.
            if (m_lastLve > 0 && m_lastLve > AwakenLev)
            {
                for (int f = AwakenLev; f <= m_lastLve && f < m_pointList.Count; f++)
                {
                    if (m_pointList[f].transform.childCount > 0)
                    {
                        GameObject.Destroy(m_pointList[f].transform.GetChild(0).gameObject);
                    }
                }
            }

			if (m_lineList != null) {
                // Points below AwakenLev take the type's colour and the rest take "awaken_0". On a
                // lit point, an existing particle is destroyed. A new one is spawned only on the
                // newest lit point when the operation flag is 3, so a particle lasts until the
                // next call.
                for (int i = 0; i < m_pointList.Count; i++)
                {
                    if (AwakenLev - 1 >= i)
                    {
                        if (m_pointList[i].transform.childCount == 0)
                        {
							if(i == AwakenLev - 1 && SoulSysPredefine.m_curOperation == 3) {
	                            GameObject pf = GameObject.Instantiate(prefab) as GameObject;
	                            ParticleRenderQSetter ps = pf.GetComponent<ParticleRenderQSetter>();
	                            ps.m_useSprite = m_pointList[i];
	                            ps.m_isGreater = true;
	                            pf.transform.parent = m_pointList[i].transform;
	                            pf.transform.localScale = Vector3.one;
	                            pf.transform.localPosition = Vector3.zero;
							}
                        }
                        else
                        {
                            GameObject.Destroy(m_pointList[i].transform.GetChild(0).gameObject);
                        }
						m_pointList[i].spriteName = colorSprite ;
                    }
                    else
                    {
                        m_pointList[i].spriteName =  "awaken_0";
                    }
                }

                for (int i = 0; i < m_lineList.Count; i++)
                {
                    if (AwakenLev - 2 >= i)
                    {
						m_lineList[i].spriteName =  lineSpt ;
                    }
                    else
                    {
                        m_lineList[i].spriteName =  "awaken_0_0" ;
                    }
                }
            }
            // The level is remembered so that the next call can clear particles when the level
            // goes down.
            m_lastLve = AwakenLev;
		}
	}
}
