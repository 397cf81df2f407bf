/*
 * Drives the artifact screen's view. The constructor instantiates the panel prefab under a root,
 * looks up its child widgets by name, and wires most buttons to the IArtifactSys callback so that
 * clicks are forwarded outward. Data comes back through Show and resetUI. These compare the
 * incoming ArtifactInfoData with the stored copy to trigger level-up dialogs and fight-value
 * animation, then switch between the forge, break-through and max-level sub-panels. The quick,
 * activation and effect sub-views are created on first use and reused. Show must run before
 * ShowForgeFux, ShowHitAni or ShowRLBtn, because it creates the effect collections and the stored
 * data they read. OnUpdete advances the model animation and the fight-value lerp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using Protocol;
using game.proto;

public class ArtifactSysUI
{

    public GameObject gameObject;//神器界面
	GameObject forgePanel;//祭炼界面
	GameObject quickPanel;//快捷界面
	GameObject dowerTreePanel;//天赋猎图界面
	
	UISprite forging1Icon;//祭炼石道具图标(1个)
	UILabel forging1Count;//祭炼石道具数量(1个)
	
	UISprite forging5Icon;//祭炼石道具图标(5个)
	UILabel forging5Count;//祭炼石道具数量(5个)
	
	UISpriteLabel FightLabel;//神器属性战斗力
	/// <summary>
	/// Flipped locally by the "Selected" button, but overwritten from data.version on every
	/// resetUI; ShowSelectedType uses it to show or hide selectedGo.
	/// </summary>
	bool isSelected = true;//动态显示神器与形态
	
	GameObject selectedGo;//动态显示神器或者形态
	UISprite infoQuality;//神器品质
	UISprite infoIcon;//神器图标
	UISprite infoLevel;//神器等级
	
	GameObject propGrid;//神器属性
	
	GameObject forgeGo;//神器祭炼固定/消耗道具类型
	GameObject breakGo;//神器突破时所需道具
	GameObject maxLvGo;//满级
	
	UIGrid itemGrid;//突破时所需道具图标
	UIToggle quickToggle;
	
	
	GameObject Btn_Right;//快捷的右按钮
	GameObject Btn_Left;//快捷的左按钮
	/// <summary>
	/// Gates the quick button: while false, a flash message is shown instead of calling OnQuick.
	/// </summary>
	bool isDowerOpen = false;
	
	UISprite DowerIcon;//天赋选中的图标
	UILabel DowerLevel;//天赋选中的图标的等级
	UILabel DowerDes;//天赋选中的图标的名称
	
	UISprite Btn_Quick;//快捷注灵的按钮
	UILabel QuickDesc;//快捷注灵描述
	SelectedDowerData dowerData;//选中天赋的数据
	
	GameObject dowerResetGo;//重置的板子
	UILabel dowerResetDeslabel;//返回的物品描述
	UILabel dowerResetMoneyLabel;//重置花费的钻石
	UILabel dowerResetNameLabel;//重置天赋树的名字
	
	GameObject Btn_DowerReset;
	/// <summary>
	/// Stored by ShowResetPanel and invoked by the reset panel's OK button without a null check, so
	/// ShowResetPanel must run before OK can be pressed.
	/// </summary>
	System.Action dowerResetCallBack;
	quickPanelUI quickUI;//快捷界面的ui
	
	artifactActivate activateUI;//神器激活面板
	
	ArtifactInfoData artifactData;//神器的数据
	
	
	private FightingValueChangeUI m_fightingValueUI;
	
	/// <summary>
	/// Created from NormalRenderCameraGo with no parent, so destroying the panel does not remove
	/// it; OnDestroy destroys it separately.
	/// </summary>
	GameObject m_camera;
	CharacterAnimPlayer m_artifact;
	
	GameObject FXU_QianghuaGo;
	GameObject FXU_Qianghua01Go;
	GameObject NormalRenderCameraGo;
	GameObject ArtifactForgeHitGo;
	GameObject ArtifactActivateGo;
	GameObject QuickPanelGo;
	GameObject DowerExpItemGo;
	GameObject ArtifactLvUpDialogGo;
	
	System.Collections.Generic.Dictionary<int, string> artifactLvFux = new System.Collections.Generic.Dictionary<int, string>()
	{
		{1, "FX_Weapon_Star_0"},
		{3, "FX_Weapon_Star_1"},
		{5, "FX_Weapon_Star_2"},
		{7, "FX_Weapon_Star_3"},
		{9, "FX_Weapon_Star_4"}
	};
	
	/// <summary>
	/// Tree id to display name for the reset panel; an id outside 0 to 4 leaves the name label
	/// unchanged.
	/// </summary>
	Dictionary<int, string> DowerTreeNameDic = new Dictionary<int, string>() {
		{0,"阵法"},
		{1,"职业"},
		{2,"势力"},
		{3,"元素"},
		{4,"特性"},
		
	};
	
	/// <summary>
	/// Filled in the constructor with keys 1, 3, 5, 7 and 9 only; ShowUIFux enables at most one
	/// entry.
	/// </summary>
	Dictionary<int, GameObject> artifactUIFux;
	/// <summary>
	/// One effect manager per forge type, created on demand by ShowForgeFux and replaced with an
	/// empty dictionary on each Show.
	/// </summary>
	Dictionary<int, ArtifactItemMgr> FoegrFuxDic;
	/// <summary>
	/// Pool of hit-effect managers; ShowHitAni reuses an idle one and grows the pool only when all
	/// of them are busy.
	/// </summary>
	List<ArtifactItemMgr> hITitemMgrList;
	
	
	/// <summary>
	/// Only the panel prefab is instantiated here; the other prefab arguments are stored and
	/// instantiated later by the methods that need them.
	/// </summary>
	public ArtifactSysUI(GameObject root, GameObject panelGo, IArtifactSys callBack,
		GameObject ArtifactForgeHitGo, GameObject FXU_QianghuaGo, GameObject FXU_Qianghua01Go, GameObject NormalRenderCameraGo, GameObject ArtifactActivateGo,
		GameObject QuickPanelGo, GameObject DowerExpItemGo, GameObject ArtifactLvUpDialogGo
		) {
			
		gameObject = PubMethod.GetInstanceGobyPrefab(panelGo, root);
        this.FXU_QianghuaGo = FXU_QianghuaGo;
		this.FXU_Qianghua01Go = FXU_Qianghua01Go;
		this.NormalRenderCameraGo = NormalRenderCameraGo;
        this.ArtifactForgeHitGo = ArtifactForgeHitGo;
        this.ArtifactActivateGo = ArtifactActivateGo;
		this.QuickPanelGo = QuickPanelGo;
		this.DowerExpItemGo = DowerExpItemGo;
		this.ArtifactLvUpDialogGo = ArtifactLvUpDialogGo;
        
		selectedGo = TGCommonFunc.GetGameObjectByName(gameObject, "SelectenSprite");
		FightLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "FightLabel");
		infoQuality = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Quality");
		infoIcon = TGCommonFunc.GetComponentByName<UISprite>(gameObject,"Sprite_Icon");
		infoLevel = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Rank");
		propGrid = TGCommonFunc.GetGameObjectByName(gameObject, "SliderGrid");
		
		forgePanel = TGCommonFunc.GetGameObjectByName(gameObject, "forge");
		quickPanel = TGCommonFunc.GetGameObjectByName(gameObject, "quick");
		forgeGo = TGCommonFunc.GetGameObjectByName(gameObject, "forgePanel");
		breakGo = TGCommonFunc.GetGameObjectByName(gameObject, "breakPanel");
		maxLvGo = TGCommonFunc.GetGameObjectByName(gameObject, "maxLvPanel");
		// The search is limited to breakGo, so the "Grid" found is the one inside the
		// break-through panel.
		itemGrid = TGCommonFunc.GetComponentByName<UIGrid>(breakGo, "Grid");
		
		// The forge tab is visible at start and the quick tab hidden; SwitchTabs flips them later.
		forgePanel.SetActive(true);
		quickPanel.SetActive(false);
		
		forging1Icon = TGCommonFunc.GetComponentByName<UISprite> (gameObject, "OneIcon");
		forging1Count = TGCommonFunc.GetComponentByName<UILabel> (gameObject, "OneCount");
		forging5Icon = TGCommonFunc.GetComponentByName<UISprite> (gameObject, "FiveIcon");
		forging5Count = TGCommonFunc.GetComponentByName<UILabel> (gameObject, "FiveCount");
		
		DowerIcon = TGCommonFunc.GetComponentByName<UISprite> (gameObject, "SelectedIcon");
		// Level and Desc are looked up under the selected icon's object, not the whole panel.
		DowerLevel = TGCommonFunc.GetComponentByName<UILabel> (DowerIcon.gameObject, "Level");
		DowerDes = TGCommonFunc.GetComponentByName<UILabel> (DowerIcon.gameObject, "Desc");
		
		dowerResetGo = TGCommonFunc.GetGameObjectByName(gameObject, "dowerReset");
		dowerResetDeslabel = TGCommonFunc.GetComponentByName<UILabel> (dowerResetGo.gameObject, "Desc");
		dowerResetMoneyLabel = TGCommonFunc.GetComponentByName<UILabel> (dowerResetGo.gameObject, "MoneyLabel");
		dowerResetNameLabel = TGCommonFunc.GetComponentByName<UILabel> (dowerResetGo.gameObject, "TreeNameLabel");
		m_fightingValueUI = new FightingValueChangeUI();
		
		artifactUIFux = new Dictionary<int, GameObject>();
		// i takes the values 1, 3, 5, 7 and 9, binding FXU_Level1 through FXU_Level9 to the
		// matching odd keys.
		for (int i = 1; i < 10; i += 2) {
			artifactUIFux.Add(i, TGCommonFunc.GetGameObjectByName(gameObject, "FXU_Level" + i));
		}
		GameObject toggles = TGCommonFunc.GetGameObjectByName(gameObject, "toggles");
		// Children are expected to be named toggle0 to toggleN-1, where N is the child count; the
		// index is cast to ArtifaceToggleType.
		for (int i = 0; i < toggles.transform.childCount; i++) {
            GameObject go = TGCommonFunc.GetGameObjectByName(toggles, "toggle" + i.ToString());
            // The second toggle, toggle1, is kept as quickToggle.
            if (i == 1)
            {
                quickToggle = go.GetComponent<UIToggle>();
            }
			// A per-iteration copy: the for-loop variable is shared across iterations, so
			// capturing i directly would give every handler the final count.
			int index = i;
			TGCommonFunc.AddBtnMsg(go,(GameObject btn)=>{
				callBack.OnClickToggle((ArtifaceToggleType)index);
			},UIButtonMsg.Trigger.OnClick,AudioType.BUTTON_CLICK);
		}
		// Flips the local flag and reports the new value; the next resetUI replaces it with
		// data.version == 1.
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Selected"),(GameObject btn)=>{
			isSelected = !isSelected;
			callBack.isSelectec(isSelected);
		},UIButtonMsg.Trigger.OnClick,AudioType.BUTTON_CLICK);
		
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Activation"),(GameObject btn)=>{
			callBack.Activate() ;
		},UIButtonMsg.Trigger.OnClick,AudioType.BUTTON_CLICK);
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Button_Introduce"),(GameObject btn)=>{
			callBack.ShowRule();
		},UIButtonMsg.Trigger.OnClick,AudioType.BUTTON_CLICK);
		// Requests one forge. Disabling the collider for 0.3 s blocks repeated taps while the
		// request is handled; the timer rechecks the button in case it is gone by then.
		GameObject ForgeOneBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_One");
		TGCommonFunc.AddBtnMsg(ForgeOneBtn,(GameObject btn)=>{
			callBack.Forging(1,-1);
			if(ForgeOneBtn != null)
			{
			ForgeOneBtn.collider2D.enabled = false ;
			}
			TimerHelper.SetTimer( ()=>{
				 if(ForgeOneBtn != null)
				{
					ForgeOneBtn.collider2D.enabled = true ;
				}
				
			},0.3f) ;
			
		},UIButtonMsg.Trigger.OnClick,AudioType.BUTTON_CLICK);
		
		// This button sends a count of 10 and locks itself for 1.0 s.
		GameObject ForgeFiveBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Five");
		TGCommonFunc.AddBtnMsg(ForgeFiveBtn,(GameObject btn)=>{
			callBack.Forging(10, -1);
			if (ForgeFiveBtn != null) {
				ForgeFiveBtn.collider2D.enabled = false;
			}
			TimerHelper.SetTimer(() => {
				if(ForgeFiveBtn != null) {
					ForgeFiveBtn.collider2D.enabled = true;
				}
			}, 1.0f);
		},UIButtonMsg.Trigger.OnClick,AudioType.BUTTON_CLICK);
		
		// Break-through goes through the same Forging call with -1 as the count.
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_break"),(GameObject btn)=>{
			callBack.Forging(-1,-1);
		},UIButtonMsg.Trigger.OnClick,AudioType.BUTTON_CLICK);
		
		// Hidden until SwitchTabs(false) shows the quick tab.
		Btn_DowerReset = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_DowerReset");
		Btn_DowerReset.SetActive(false);
		TGCommonFunc.AddBtnMsg(Btn_DowerReset,(GameObject btn)=>{
			callBack.DowerReset();
		},UIButtonMsg.Trigger.OnClick,AudioType.BUTTON_CLICK);
		
		Btn_Quick = TGCommonFunc.GetComponentByName<UISprite> (gameObject , "Btn_Quick");
		QuickDesc = TGCommonFunc.GetComponentByName<UILabel>(Btn_Quick.gameObject, "Label");
		TGCommonFunc.AddBtnMsg(Btn_Quick.gameObject,(GameObject btn)=>{
			if (isDowerOpen) {
				callBack.OnQuick();	
			}
			else
			{
				PublicDialogSys.GetInstance().ShowFlashDialog("天赋未开启");	
			}
		},UIButtonMsg.Trigger.OnClick,AudioType.BUTTON_CLICK);
		
		Btn_Left = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Left");
		Btn_Right = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Right");
		TGCommonFunc.AddBtnMsg (Btn_Left, (GameObject btn) => {
			callBack.quickPage(false);
		},UIButtonMsg.Trigger.OnClick,AudioType.BUTTON_CLICK);
		TGCommonFunc.AddBtnMsg (Btn_Right, (GameObject btn) => {
			callBack.quickPage(true);
		},UIButtonMsg.Trigger.OnClick,AudioType.BUTTON_CLICK);
		
		// Both close buttons only hide the reset panel; only OK runs the stored callback, and it
		// runs it before hiding.
		TGCommonFunc.AddBtnMsg (TGCommonFunc.GetGameObjectByName(dowerResetGo.gameObject,"Btn_Close"), (GameObject btn) => {
				dowerResetGo.SetActive(false);
		},UIButtonMsg.Trigger.OnClick,AudioType.BUTTON_CLICK);
		TGCommonFunc.AddBtnMsg (TGCommonFunc.GetGameObjectByName(dowerResetGo.gameObject,"Btn_Close2"), (GameObject btn) => {
				dowerResetGo.SetActive(false);
		},UIButtonMsg.Trigger.OnClick,AudioType.BUTTON_CLICK);
		TGCommonFunc.AddBtnMsg (TGCommonFunc.GetGameObjectByName(dowerResetGo.gameObject,"Btn_OK"), (GameObject btn) => {
			dowerResetCallBack();
			dowerResetGo.SetActive(false);
		},UIButtonMsg.Trigger.OnClick,AudioType.BUTTON_CLICK);
		
		GameObject Btns = TGCommonFunc.GetGameObjectByName(gameObject, "Btns");
		// Each child's name must exactly match a DowerTreeEnum member. Enum.Parse runs at click
		// time and throws if the name does not match. btnGo is declared inside the loop, so each
		// handler keeps its own button.
		for (int i=0; i<Btns.transform.childCount; i++) {
			GameObject btnGo = Btns.transform.GetChild(i).gameObject;
			TGCommonFunc.AddBtnMsg(btnGo,(GameObject btn)=>{
				DowerTreeEnum index = (DowerTreeEnum)Enum.Parse(typeof(DowerTreeEnum), btnGo.name);
				callBack.ShowDowerTree(index);
			},UIButtonMsg.Trigger.OnClick,AudioType.BUTTON_CLICK);
		}
    }
    
	/// <summary>
	/// Destroys the panel first, then the separately parented camera and the lazily created
	/// sub-views, and clears every reference.
	/// </summary>
	public void OnDestroy() {
        UnityEngine.GameObject.Destroy(gameObject);
        gameObject = null;
        
		if (m_camera != null)
		{
			UnityEngine.GameObject.Destroy(m_camera);
			m_camera = null;
			m_artifact = null;
		}
		
		forgePanel =null;//祭炼界面
		quickPanel =null;//快捷界面
		dowerTreePanel =null;//天赋猎图界面
		
		forging1Icon =null;//祭炼石道具图标(1个)
		forging1Count =null;//祭炼石道具数量(1个)
		
		forging5Icon =null;//祭炼石道具图标(5个)
		forging5Count =null;//祭炼石道具数量(5个)
		
		FightLabel =null;//神器属性战斗力
		
		selectedGo =null;//动态显示神器或者形态
		infoQuality =null;//神器品质
		infoIcon =null;//神器图标
		infoLevel =null;//神器等级
		
		propGrid =null;//神器属性
		
		forgeGo =null;//神器祭炼固定/消耗道具类型
		breakGo =null;//神器突破时所需道具
		maxLvGo =null;//满级
		
		itemGrid =null;//突破时所需道具图标
		quickToggle=null;
		
		
		Btn_Right =null;//快捷的右按钮
		Btn_Left =null;//快捷的左按钮
		
		DowerIcon =null;//天赋选中的图标
		DowerLevel =null;//天赋选中的图标的等级
		DowerDes =null;//天赋选中的图标的名称
		
		Btn_Quick=null;//快捷注灵的按钮
		QuickDesc=null;//快捷注灵描述
		
		dowerResetGo =null;//重置的板子
		dowerResetDeslabel =null;//返回的物品描述
		dowerResetMoneyLabel =null;//重置花费的钻石
		dowerResetNameLabel =null;//重置天赋树的名字
		dowerData =null;
        if (quickUI != null)
        {
            quickUI.Destroy();
            quickUI = null;
        }
		if(activateUI!=null)
		{
			activateUI.Destroy();
			activateUI = null ;
		}
		if(m_fightingValueUI != null)
		{
			m_fightingValueUI.Destroy();
			m_fightingValueUI = null;
		}
		FXU_QianghuaGo = null;
		FXU_Qianghua01Go = null;
		NormalRenderCameraGo = null;
		ArtifactForgeHitGo = null;
		ArtifactActivateGo = null;
		QuickPanelGo = null;
		DowerExpItemGo = null;
		ArtifactLvUpDialogGo = null;
	}
	
   /// <summary>
   /// The icon sprite comes from the player's profession number, for example "wuqi_" + 2 gives
   /// "wuqi_2".
   /// </summary>
   public void Show(ArtifactInfoData data) {
		
		
		infoIcon.spriteName = "wuqi_"+data.playerPro;
		showPlyerMpdel();
		// Fresh effect collections; ShowForgeFux and ShowHitAni dereference them, so they fail if
		// called before Show.
		hITitemMgrList = new List<ArtifactItemMgr>() ;
		FoegrFuxDic = new Dictionary<int, ArtifactItemMgr>() ;
		// artifactData is still null on the first call, so resetUI shows no dialog or animation
		// then. resetUI also calls ShowSelectedType, which rebuilds the model again.
		resetUI(data,true);
		
    }
	
	
   /// <summary>
   /// The camera is made once, but the model is rebuilt on every call: the old avatar is destroyed,
   /// and a new player is built at the origin of the camera, playing its idle clip on the UI layer.
   /// </summary>
   void showPlyerMpdel()
	{
		if(null == m_camera)
		{
			//建立人物专属相机
			m_camera = PubMethod.GetInstanceGobyPrefab(NormalRenderCameraGo,null);
		}
		
	

		EPlayerProfession pro = (EPlayerProfession)GameClient.game_client_.player_.player_pro_id_;
		string player_model = PubMethod.GetPlayerResByProfession(pro);
		
		List<AnimationClip> clipList = new List<AnimationClip>();
		// The clip list holds only the idle clip, so clipList[0] below is that clip.
		AnimationClip idleClip = PubMethod.GetSystemCommonAnimClip(player_model, "_Panel_Idle");
			clipList.Add(idleClip);
		
		if(null != m_artifact)
		{
			if(null != m_artifact.GetAvatar())
			{
				UnityEngine.GameObject.Destroy(m_artifact.GetAvatar());
			}
		}
		
		m_artifact = new CharacterAnimPlayer(player_model, clipList, 
                            PubMethod.GetLocalPlayerFashionData(), PubMethod.GetLocalPlayerWingId(),
							EldaRaCore.GetIntance().player_.show_appearace_,(int)EldaRaCore.GetIntance().player_.player_pro_id_,
                            "ModleRole", true, "TemplateController", null);
		m_artifact.SetAvatarPos( UnityEngine.Vector3.zero , UnityEngine.Vector3.zero,m_camera);
		m_artifact.Play(clipList[0]);
		m_artifact.SetLayer(UnityEngine.LayerMask.NameToLayer("UI"));
	}
	
	/// <summary>
	/// 重置UI
	/// </summary>
	/// <param name="data">数据</param>
	/// <param name="isAddLv">是否有特效</param>
	public void resetUI(ArtifactInfoData data,bool isAddLv)
	{
		// Comparison with the previous data happens before artifactData is replaced; without a
		// previous value nothing is compared.
		if (artifactData != null)
		{
			// The dialog appears when isMax goes from 1 to 2 even at an unchanged level, for
			// example level 5 to level 5. Otherwise it appears only on a level rise.
			if (artifactData.isMax == 1 && data.isMax == 2)
			{
				ArtifactLvUpDialogUI dialog = new ArtifactLvUpDialogUI(gameObject, ArtifactLvUpDialogGo);
				dialog.Show(artifactData, data);
			}
			else if (artifactData.level < data.level)
			{
				ArtifactLvUpDialogUI dialog = new ArtifactLvUpDialogUI(gameObject, ArtifactLvUpDialogGo);
				dialog.Show(artifactData, data);
			}
			
			// Only a rise in fight value is animated; an unchanged or lower value just updates the
			// label below.
			if (data.fight > artifactData.fight)
			{
				m_fightingValueUI.PlayerLerper(artifactData.fight, data.fight, 0.5f, artifactData.fight, false);
			}
		}

		// Stored for the next comparison and for ShowRLBtn, which reads its level.
		artifactData = data;
		ShowUIFux(data.level);
		// The Selected button's local flip is discarded here in favour of the data.
		isSelected = data.version == 1;
		ShowSelectedType();
		
		
			
        FightLabel.text = data.fight.ToString();
		infoQuality.spriteName = data.Quality;
		
		
		// One prop per grid child by index, so data.Props needs at least as many entries as
		// propGrid has children.
		for (int i=0; i<propGrid.transform.childCount; i++) {
			ShowArtifactProp(propGrid.transform.GetChild(i).gameObject, data.Props[i], data.isMax);
		}
		
		// maxType chooses the sub-panel: 2 is max level, 1 is break-through, anything else is
		// forging.
		if(data.maxType == 2)//神器已满级
		{
			breakGo.SetActive(false);
			forgeGo.SetActive(false);
			maxLvGo.SetActive(true);
			infoLevel.spriteName = "shenqi_rank_10";
		}
		
		else if(data.maxType ==1)//神器需要突破
		{
			breakGo.SetActive(true);
			forgeGo.SetActive(false);
			maxLvGo.SetActive(false);
			infoLevel.spriteName = "shenqi_rank_"+data.level;
			
			// All slots are hidden first so slots left over from an earlier call do not stay
			// visible.
			for (int i = 0; i < itemGrid.transform.childCount; i++) {
				itemGrid.transform.GetChild(i).gameObject.SetActive(false);
			}
			
			// Slot i shows breakItems[i]; a null entry leaves its slot hidden. itemGrid needs at
			// least breakItems.Count children.
			for (int i=0; i<data.breakItems.Count; i++) {
                if (data.breakItems[i] != null)
                {
                    GameObject itemGo = itemGrid.transform.GetChild(i).gameObject;
                    itemGo.SetActive(true);
                    UILabel itemCount = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "Count");
                    // Despite its name, needCount holds the owned count from the bag, and meCount
                    // holds the required count. The text reads required/owned: 3/5 is white, 6/5
                    // is red.
                    int needCount = GameClient.game_client_.item_bag_.getItemCount((ushort)data.breakItems[i].ItemId);
					
                    int meCount = data.breakItems[i].ItemCount;
                    itemCount.text = meCount + "/" + needCount;
                    if (meCount <= needCount)
                    {
                        itemCount.color = Color.white;
                    }
                    else
                    {
                        itemCount.color = Color.red;
                    }

                    // The icon sprite is found under the slot's own name.
                    UISprite itemSprite = TGCommonFunc.GetComponentByName<UISprite>(itemGo, itemGo.name);
                    itemSprite.atlas = data.breakItems[i].UseAtlas;
                    itemSprite.spriteName = data.breakItems[i].ItemIcon;
                }
			}
			// Asks the grid to lay out again after its children were shown or hidden.
			itemGrid.repositionNow = true;
		}
		
		else//非突破状态
		{
			breakGo.SetActive(false);
			forgeGo.SetActive(true);
			maxLvGo.SetActive(false);
			
			infoLevel.spriteName = "shenqi_rank_"+data.level;
			
			forging1Icon.atlas = data.forgingData1.UseAtlas;
			forging1Icon.spriteName = data.forgingData1.ItemIcon;
			// The single-forge count shows only the required number; its colour comes from
			// data.IsHava1, not a comparison made here.
			forging1Count.text = data.forgingData1.ItemCount.ToString();
			if (data.IsHava1)
			{
				forging1Count.color = Color.white;
			}
			else
			{
				forging1Count.color = Color.red;
			}
			
			forging5Icon.atlas = data.forgingData2.UseAtlas;
			forging5Icon.spriteName = data.forgingData2.ItemIcon;
			// Shown as required/owned, red when owned is below required; for example 10/7 is red.
			forging5Count.text = data.forgingData2.ItemCount+"/"+data.haveItemCount;
			if (data.haveItemCount >= data.forgingData2.ItemCount)
			{
				forging5Count.color = Color.white;
			}
			else
			{
				forging5Count.color = Color.red;
			}
		}
    }
    
	/// <summary>
	/// 显示特效
	/// </summary>
	/// <param name="lv">等级</param>
	void ShowUIFux(int lv) {
		// Everything is turned off first, so at most one level effect stays on.
		foreach (KeyValuePair<int, GameObject> item in artifactUIFux)
		{
			item.Value.SetActive(false);
		}
		// An even level uses the odd key below it, and an odd level uses its own key. Level 4
		// shows key 3, level 7 shows 7, and level 10 shows 9; level 0 or 11 matches no key and
		// shows nothing.
		if (lv>0 && lv%2==0) {
			if (artifactUIFux.ContainsKey(lv-1)) {
				artifactUIFux[lv-1].SetActive(true);
			}
		}else if (artifactUIFux.ContainsKey(lv)) {
			artifactUIFux[lv].SetActive(true);
		}
	}
	
	void ShowArtifactProp(GameObject propGo, ArtifactPropData data, byte ismax) {
		UISprite icon = TGCommonFunc.GetComponentByName<UISprite>(propGo, "Sprite_Property");
		UILabel name = TGCommonFunc.GetComponentByName<UILabel>(propGo, "Label_PropertyName");
		UISlider slider = TGCommonFunc.GetComponentByName<UISlider>(propGo, "Slider");
		UILabel value = TGCommonFunc.GetComponentByName<UILabel>(propGo, "Label_PropertyValue");
		GameObject fux = TGCommonFunc.GetGameObjectByName(propGo, "FXU_Shuxing");
		UILabel exp = TGCommonFunc.GetComponentByName<UILabel>(propGo, "AddExp");
		
		// Tweens on the exp label are collected up front so they can be restarted when an exp gain
		// is shown.
		UITweener[] tweeners = exp.GetComponents<UITweener>();
		if (fux != null) {
			fux.SetActive(false);
		}
		icon.spriteName = data.propIcon;
		name.text = data.propName;
		slider.value = data.nowValue/data.maxValue;
		// At or above the cap, and while ismax is not 2, a green break-through marker is appended,
		// for example "100/100(可突破)".
		if (data.maxValue <= data.nowValue && ismax != 2) {
			value.text = data.nowValue + "/" + data.maxValue+"[5aff7d](可突破)[-]";
		}else {
			value.text = data.nowValue + "/" + data.maxValue;
		}
		
		// A positive expCount shows "+N" and restarts its tweens from the beginning; otherwise the
		// label is hidden.
		if (data.expCount > 0) {
			exp.gameObject.SetActive(true);
			exp.text = "+"+data.expCount;
			for (int i=0; i<tweeners.Length; i++) {
				tweeners[i].ResetToBeginning();
				tweeners[i].Play(true);
			}
		}else {
			exp.gameObject.SetActive(false);
		}
		
		// The property effect flashes for 1 s; the timer rechecks fux before hiding it.
		if (data.isPlay) 
		{
			if (fux != null)
			{
				fux.SetActive(true);
			}
			
	
			TimerHelper.SetTimer(()=>{
				if(fux !=null)
				{
					fux.SetActive(false);
				}
			},1.0f);
		}
	}
	
	
	//切换快捷界面和天赋界面
	public void SwitchTabs(bool isforging)
	{
		// True shows the forge tab; false shows the quick tab together with the reset button.
		forgePanel.SetActive(isforging);
		Btn_DowerReset.SetActive(!isforging);
		quickPanel.SetActive(!isforging);
		
	}
	
	//快捷
	public void ShowRLBtn(int page)
	{
		Btn_Left.SetActive(true);
		Btn_Right.SetActive(true);
		// Pages count from 0, and the last page index is level/2 - 1. At level 7 the last page is
		// 2, so page 2 hides the right button. At level 1 both buttons hide on page 0. Requires
		// resetUI to have stored artifactData.
		if(page <= 0)//从零开始   
		{
			Btn_Left.SetActive(false);
		}
		if(page >= artifactData.level/2-1)
		{
			Btn_Right.SetActive(false);
		}
		
	}
	
	#region 神器界面

	/// <summary>
	/// 显示神器与形态状态
	/// </summary>
    public void ShowSelectedType()
	{
		// Besides the selection marker, this also rebuilds the model through showPlyerMpdel.
		selectedGo.SetActive(isSelected);
		showPlyerMpdel();
	}

	#endregion

	#region 快捷界面

	/// <summary>
	/// 获取单个天赋的信息
	/// </summary>
	/// <param name="data">Data.</param>
    public void SetDowerLevel(SelectedDowerData data, System.Action<bool, bool, bool> callBack)
	{
		// Stores the data that ShowQuickPanel passes on, with the effect turned off.
		dowerData = data;
		ShowQuickPanel(callBack, false);
	}
	
	
	public void ShowQuickPanel(System.Action<bool, bool, bool> callBack, bool isShowFux = false)
	{
		// Built once, so only the first caller's callback is kept; callbacks passed on later calls
		// are ignored.
		if(quickUI == null)
		{
			quickUI = new quickPanelUI(gameObject, QuickPanelGo, DowerExpItemGo, callBack);
		}
		// Always shows the dowerData last stored by SetDowerLevel.
		quickUI.Show(dowerData, true, isShowFux);
	}
	
	public void HideQuickUI() {
		// Does nothing if the quick panel was never created.
		if (quickUI != null) {
			quickUI.HideUI();
		}
	}
	#endregion

	#region 神器激活界面
	public void ShowActivatePanel (List<ActivateData> data)
	{
		// Created once under the panel and reused; each call only refreshes its content.
		if(activateUI == null)
		{
			activateUI = new artifactActivate(gameObject, ArtifactActivateGo);
		}
		
		activateUI.Show(data);
	}
	#endregion

	#region 天赋重置界面

	/// <summary>
	/// Shows the reset panel.
	/// </summary>
	/// <param name="treeId">Tree identifier.</param>
	/// <param name="money">Money.</param>
	/// <param name="itemCount">重置返回道具数量.</param>
	/// <param name="action">重置 确定按钮回调.</param>
	public void ShowResetPanel(int treeId,int money,int itemCount,int coinCount, System.Action action) {
		// Shows the panel and stores the action that the OK button will run.
		dowerResetGo.SetActive(true);
		dowerResetCallBack = action;

		dowerResetMoneyLabel.text = money.ToString();

		
		if(DowerTreeNameDic.ContainsKey(treeId) == true){
			dowerResetNameLabel.text = DowerTreeNameDic[treeId];
		}
		
		
		// Fills in the returned item count and coin count; the cost in money is set separately
		// above.
		dowerResetDeslabel.text = string.Format("重置后返还{0}[FFE957]注灵石[-]和{1}[FFE957]金币[-]", itemCount, coinCount);
	}
	#endregion

	#region 特效
	/// <summary>
	/// 显示祭练次数的特效
	/// </summary>
	/// <param name="forgrType">Forge type.</param>
	public void ShowForgeFux(int forgrType) {
		// One manager per forge type. If the existing manager is still busy (ItemEmbled true), the
		// request is dropped rather than queued; a new type creates a manager and plays it at
		// once.
		if (FoegrFuxDic.ContainsKey(forgrType)) {
			if (!FoegrFuxDic[forgrType].ItemEmbled) {
				FoegrFuxDic[forgrType].ShowForgeFux();
			}
		}else {
			
			
			ArtifactItemMgr itemMgr = new ArtifactItemMgr(gameObject, ArtifactItemMgr.ArtifactItemType.forge, forgrType, FXU_QianghuaGo, FXU_Qianghua01Go);
			itemMgr.ShowForgeFux();
			FoegrFuxDic.Add(forgrType, itemMgr);
		}
	}
	
	/// <summary>
	/// 显示打击特效
	/// </summary>
	public void ShowHitAni(int hitFold) {
		// Reuses the first idle manager; only when every manager is busy is a new one created and
		// added, so the pool grows to the most hits active at once.
		bool isNeedCreate = true;
		for (int i = 0; i < hITitemMgrList.Count; i++)
		{
			if (!hITitemMgrList[i].ItemEmbled)
			{
				hITitemMgrList[i].ShowHintGo(hitFold);
				isNeedCreate = false;
				break;
			}
		}
		if (isNeedCreate)
		{
			ArtifactItemMgr itemMgr = new ArtifactItemMgr(gameObject, ArtifactItemMgr.ArtifactItemType.hitItem, null, ArtifactForgeHitGo, null);
			itemMgr.ShowHintGo(hitFold);
			hITitemMgrList.Add(itemMgr);
		}
	}
	#endregion
	
	#region 更新
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void OnUpdete(double time)
	{
		// Each part is skipped when its object is absent; for example, no model exists before the
		// first Show.
		if (m_artifact != null) {
			m_artifact.Update();
		}
		if (m_fightingValueUI != null)
		{
			m_fightingValueUI.Update(time);
		}
	}
	#endregion
}
