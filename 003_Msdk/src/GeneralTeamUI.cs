/*
 * Drives a panel that shows one team of three generals, with a loyalty bar, gift (food) buttons, a
 * title with stage effects and a 3D model of the selected member. The constructor loads the panel,
 * finds its widgets by name, routes all clicks into buttonCkick and gift presses into GiftBtnDown
 * and GiftBtnUp, then hides the panel. Show fills the three slots through InitShow, which selects
 * a member by calling buttonCkick and so ChangeMemberShow; that sets ClickID and selectedCard,
 * which the gift, one-key and evolution paths all read later. The owner must call OnUpdate every
 * frame: it repeats gift use while an icon is held, finishes the evolution animation, opens the
 * panel after a short delay, destroys it after the close clip and hides the level-up effect. Back
 * runs OnDestroy and leaves the final destroy to OnUpdate, while DestroyObject tears everything
 * down at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GeneralTeamUI
{
	/// <summary>
	/// Panel root, instantiated under the UI camera; set to null once destroyed, and both teardown
	/// paths check it before acting.
	/// </summary>
	public GameObject gameObject;
	private GameObject Btn_Back;
	private GameObject Btn_Left;
	private GameObject Btn_Right;
	private UISprite member1;
	private UISprite member2;
	private UISprite member3;
	private UILabel TeamNameLabel;
	private GameObject Btn_Rule;

	private UISlider LoyaltySlider;
	private UILabel SliderLabel;
	private UISprite TitleSprite;
	private UILabel PersonSpeedLabel;
	private UILabel TeamSpeedLabel;
	private UILabel LevelLabel;

	private GameObject LowGiftSprite;
	private UISprite LowGiftIcon;
	private GameObject MediumGiftSprite;
	private UISprite MediumGiftIcon;
	private GameObject HigherGiftSprite;
	private UISprite HigherGiftIcon;

	private UISprite Btn_Addition;
	private GameObject Btn_OneKeyGive;
	private UILabel AdditionLabel;
	/// <summary>
	/// Highlight that buttonCkick moves onto a member slot, using the matching entry of
	/// selectedPos.
	/// </summary>
	private GameObject selectenSprite;

	/// <summary>
	/// Team passed to the last Show; supplies the three member ids, the three food ids and icons,
	/// and the teamId used for left/right paging.
	/// </summary>
	private GeneralTeamData generalData;
	/// <summary>
	/// Card of the selected member, set by ChangeMemberShow or by InitShow's 1990 branch.
	/// ShowGiftIcon, ChangeGeneralInfo, ShowTitleFux, OneKeyBtnActive and CreateShow read it
	/// directly, so it must be set before they run.
	/// </summary>
	private GameCard selectedCard;

	/// <summary>
	/// Filled by CreateShow in a fixed order, index 0 idle clip and index 1 show clip;
	/// PlayAnimAndSound and Reset index it by those positions.
	/// </summary>
	private List<AnimationClip> m_clipList;
	private CharacterAnimPlayer m_player;
	private GameObject m_camera;
	/// <summary>
	/// Id of the selected general; the one-key, gift-press and evolution paths pass it to
	/// GetGenInfo, and HaveGift and GetAddExp look up team data with it.
	/// </summary>
	private int ClickID;
	/// <summary>
	/// Decides what a click on Btn_Addition does; set through ChangeBtnAdditionType so the button's
	/// sprite and label match it.
	/// </summary>
	public BtnAdditionType btnType;

	/// <summary>
	/// Food item chosen by the last gift press; OnUpdate keeps using it while the icon is held, and
	/// GetAddExp takes its last digit.
	/// </summary>
	private int GiveId;
	/// <summary>
	/// Hold-to-repeat countdown: 1 second before the first repeat, then 0.2 seconds between
	/// repeats. Holding an icon for 1.5 seconds sends one use on press and repeats near 1.0, 1.2
	/// and 1.4 seconds, four uses in all.
	/// </summary>
	private float timer = 1.0f;
	private bool GiveGift = false;

	/// <summary>
	/// Stage and level last passed to ChangeGeneralInfo; the next call uses level as its baseline,
	/// so going from level 3 to level 5 gives ps.Play a first argument of 2.
	/// </summary>
	private int stage = 0;
	private int level = 0;

	/// <summary>
	/// True while the model plays its idle clip; PlayAnimAndSound acts only then, and Reset or
	/// CreateShow set it back.
	/// </summary>
	private bool isIdle = true;

	/// <summary>
	/// Stage effects under TitleSprite; ShowTitleFux turns at most one of them on, the one matching
	/// stage 1 to 5.
	/// </summary>
	private GameObject titleFux1;
	private GameObject titleFux2;
	private GameObject titleFux3;
	private GameObject titleFux4;
	private GameObject titleFux5;

	private GameObject AddLevelFXU;
	/// <summary>
	/// AddLevelFXU is hidden once this runs down after playAddLvFUX, and it is then reset to 1
	/// second.
	/// </summary>
	private float closeFuxTimer = 1.0f;
	private bool isAddLevel = false;

	public SliderRoll ps;
	private GeneralSysUI GeneralUI;
	/// <summary>
	/// Created by PlayUpAni; while isShowEvolution is true OnUpdate polls its animation and
	/// finishes the stage-up once it stops.
	/// </summary>
	public GeneralUpLevelAni Fux_Evolution;
	private bool isShowEvolution = false;

	/// <summary>
	/// While the evolution animation plays, TitleSprite is set to "11" each time this 3-second
	/// countdown runs out.
	/// </summary>
	private float evoTimer = 3.0f;

	/// <summary>
	/// Animation component on the panel root that plays the open and close clips.
	/// </summary>
	private Animation animation;
	/// <summary>
	/// Set by OnDestroy; makes buttonCkick ignore clicks and lets OnUpdate destroy the root once
	/// the close clip stops.
	/// </summary>
	private bool isClose = false;
	/// <summary>
	/// Set by Show; OnUpdate activates the panel and plays the open clip once openTimer runs out.
	/// </summary>
	private bool isOpen = false;
	private float openTimer = 0.1f;
	/// <summary>
	/// Chooses how OnUpdate ends an evolution: true sends upgradeGeneralStage, false refreshes
	/// title, gifts and rewards locally.
	/// </summary>
	private bool isSendUp = false;

	/// <summary>
	/// Local positions of member1, member2 and member3, stored in that order, so index i belongs to
	/// slot i+1.
	/// </summary>
	private List<Vector3> selectedPos;

	private GameObject AddExpGo;

	/// <summary>
	/// Stored by setStage and passed to ShowItemReward when an evolution with isSendUp false
	/// finishes.
	/// </summary>
	private int lastStage = 0;
	private int newStage = 0;

	/// <summary>
	/// While isOneKey or isokClick is true, ChangeGeneralInfo passes 1 to ps.Play instead of the
	/// level difference; a gift press clears both.
	/// </summary>
	public bool isOneKey = false;
	private bool isokClick = false;

	/// <summary>
	/// Builds the panel once and leaves it inactive; nothing is visible until Show and then
	/// OnUpdate's open delay.
	/// </summary>
	public GeneralTeamUI (GeneralSysUI GeneralUI){
		this.GeneralUI = GeneralUI;
		selectedPos = new List<Vector3>();
		m_clipList = new List<AnimationClip>();
		// Render camera for the model, created without a parent; both teardown paths destroy it
		// and CreateShow makes it again when it is null.
		m_camera = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera", null);
		GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
		gameObject = PubMethod.GetInstanceGObyPath("GeneralSys/GeneralTeamPanel", parent);
		animation = gameObject.GetComponent<Animation>();
		// Lookups are by child name, so each name here must match the prefab's child exactly as
		// spelled.
		Btn_Back = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Back");
		Btn_Left = TGCommonFunc.GetGameObjectByName(gameObject , "Btn_Left");
		Btn_Right = TGCommonFunc.GetGameObjectByName(gameObject , "Bnt_Right");
		member1 = TGCommonFunc.GetComponentByName<UISprite>(gameObject , "member1");
		// Each slot's position is stored right after the slot is found, keeping selectedPos in
		// slot order.
		selectedPos.Add(member1.transform.localPosition);
		member2 = TGCommonFunc.GetComponentByName<UISprite>(gameObject , "member2");
		selectedPos.Add(member2.transform.localPosition);
		member3 = TGCommonFunc.GetComponentByName<UISprite>(gameObject , "member3");
		selectedPos.Add(member3.transform.localPosition);

		TeamNameLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject , "TeamNameLabel");
		selectenSprite = TGCommonFunc.GetGameObjectByName(gameObject , "Selected");

		LoyaltySlider = TGCommonFunc.GetComponentByName<UISlider>(gameObject , "LoyaltySlider");
		SliderLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject , "Label_LeadLoyalty");
		TitleSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject , "TitleSprite");
		PersonSpeedLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject , "personSpeed");
		TeamSpeedLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject , "teamSpeed");
		LevelLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject , "LevelLabel");

		LowGiftSprite = TGCommonFunc.GetGameObjectByName(gameObject , "Btn_LowGift");
		// The "icon" children are the press targets; GiftType reads the name, number and Gray
		// children from the button roots instead.
		LowGiftIcon = TGCommonFunc.GetComponentByName<UISprite>(LowGiftSprite.gameObject , "icon");

		MediumGiftSprite = TGCommonFunc.GetGameObjectByName(gameObject , "Btn_MediumGift");
		MediumGiftIcon = TGCommonFunc.GetComponentByName<UISprite>(MediumGiftSprite.gameObject , "icon");
		HigherGiftSprite = TGCommonFunc.GetGameObjectByName(gameObject , "Btn_HigherGift");
		HigherGiftIcon = TGCommonFunc.GetComponentByName<UISprite>(HigherGiftSprite.gameObject , "icon");

		Btn_Addition = TGCommonFunc.GetComponentByName<UISprite>(gameObject , "Btn_Addition");
		AdditionLabel = TGCommonFunc.GetComponentByName<UILabel>(Btn_Addition.gameObject,"Label");
		Btn_OneKeyGive = TGCommonFunc.GetGameObjectByName(gameObject,"Btn_OneKeyGive");
		Btn_Rule = TGCommonFunc.GetGameObjectByName(gameObject,"Btn_Rule");
		AddExpGo = TGCommonFunc.GetGameObjectByName(gameObject,"AddExp");
		AddLevelFXU = TGCommonFunc.GetGameObjectByName(gameObject,"FXU_UpGroud");

		ps = LoyaltySlider.GetComponent<SliderRoll>();
		titleFux1 = TGCommonFunc.GetGameObjectByName(TitleSprite.gameObject,"FXU_TitleEffect_1");
		titleFux2 = TGCommonFunc.GetGameObjectByName(TitleSprite.gameObject,"FXU_TitleEffect_2");
		titleFux3 = TGCommonFunc.GetGameObjectByName(TitleSprite.gameObject,"FXU_TitleEffect_3");
		titleFux4 = TGCommonFunc.GetGameObjectByName(TitleSprite.gameObject,"FXU_TitleEffect_4");
		titleFux5 = TGCommonFunc.GetGameObjectByName(TitleSprite.gameObject,"FXU_TitleEffect_5");

		// Every click goes to buttonCkick, which tells the sources apart by comparing the
		// GameObject with each stored reference.
		TGCommonFunc.AddBtnMsg (Btn_Back, buttonCkick, UIButtonMsg.Trigger.OnClick, AudioType.UI_backBtn);
		TGCommonFunc.AddBtnMsg (Btn_Left, buttonCkick, UIButtonMsg.Trigger.OnClick, AudioType.UI_backBtn);
		TGCommonFunc.AddBtnMsg (Btn_Right, buttonCkick, UIButtonMsg.Trigger.OnClick, AudioType.UI_backBtn);

		TGCommonFunc.AddBtnMsg (member1.gameObject, buttonCkick, UIButtonMsg.Trigger.OnClick, AudioType.UI_backBtn);
		TGCommonFunc.AddBtnMsg (member2.gameObject, buttonCkick, UIButtonMsg.Trigger.OnClick, AudioType.UI_backBtn);
		TGCommonFunc.AddBtnMsg (member3.gameObject, buttonCkick, UIButtonMsg.Trigger.OnClick, AudioType.UI_backBtn);

		TGCommonFunc.AddBtnMsg (Btn_Addition.gameObject, buttonCkick, UIButtonMsg.Trigger.OnClick, AudioType.UI_backBtn);
		TGCommonFunc.AddBtnMsg (Btn_Rule, buttonCkick, UIButtonMsg.Trigger.OnClick, AudioType.UI_backBtn);
		TGCommonFunc.AddBtnMsg (Btn_OneKeyGive, buttonCkick, UIButtonMsg.Trigger.OnClick, AudioType.UI_backBtn);

		// Press and release are registered apart: press uses one item and starts the hold-repeat,
		// release stops it.
		TGCommonFunc.AddBtnMsg (LowGiftIcon.gameObject , GiftBtnDown , UIButtonMsg.Trigger.OnPress , AudioType.UI_backBtn);
		TGCommonFunc.AddBtnMsg(LowGiftIcon.gameObject , GiftBtnUp , UIButtonMsg.Trigger.OnRelease , AudioType.UI_backBtn);

		TGCommonFunc.AddBtnMsg (MediumGiftIcon.gameObject , GiftBtnDown , UIButtonMsg.Trigger.OnPress , AudioType.UI_backBtn);
		TGCommonFunc.AddBtnMsg (MediumGiftIcon.gameObject , GiftBtnUp , UIButtonMsg.Trigger.OnRelease , AudioType.UI_backBtn);

		TGCommonFunc.AddBtnMsg (HigherGiftIcon.gameObject , GiftBtnDown , UIButtonMsg.Trigger.OnPress , AudioType.UI_backBtn);
		TGCommonFunc.AddBtnMsg (HigherGiftIcon.gameObject , GiftBtnUp , UIButtonMsg.Trigger.OnRelease , AudioType.UI_backBtn);

		// Stays hidden until OnUpdate handles the isOpen flag that Show sets.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 设置武将的阶段
	/// </summary>
	/// <param name="lastS">上一阶</param>
	/// <param name="newS">现在的阶</param>
	public void setStage(int lastS , int newS){
		// Only stored here; OnUpdate reads both when a pushed evolution finishes, to grant rewards
		// for stages lastS up to newS - 1.
		this.lastStage = lastS;
		this.newStage = newS;
	}

	private void OnDestroy()
	{
		// Close path for the Back button: the camera and model avatar go at once, the owner
		// refreshes, and the close clip starts. The panel root stays until OnUpdate sees the clip
		// stop, since Destroy leaves gameObject and animation in place.
		if (null != m_camera) {
			GameObject.Destroy(m_camera);
		}
		
		if (null != m_player && null != m_player.GetAvatar())
		{
			GameObject.Destroy(m_player.GetAvatar());
			m_player = null;
		}
		m_camera = null;

		// Must run before Destroy, which clears GeneralUI.
		GeneralUI.updateSpeedAndGeneralInfo();
		animation.Play("FXU_GeneralTeamPane_Close");

		// Setting isClose also blocks buttonCkick for the rest of the close clip.
		isClose = true;
		isIdle = true;
		Destroy();
	}

	/// <summary>
	/// 销毁成员
	/// </summary>
	void Destroy(){

		// Drops widget and data references; gameObject, animation, m_camera, m_player and
		// selectedPos are left for the close clip and the teardown paths. buttonCkick checks its
		// references for null because of this.
		Btn_Back = null;
		Btn_Left = null;
		Btn_Right = null;
		member1 = null;
		member2 = null;
		member3 = null;
		TeamNameLabel = null;
		Btn_Rule = null;

		LoyaltySlider = null;
		SliderLabel = null;
		TitleSprite = null;
		PersonSpeedLabel = null;
		TeamSpeedLabel = null;
		LevelLabel = null;

		LowGiftSprite = null;
		LowGiftIcon = null;
		MediumGiftSprite = null;
		MediumGiftIcon = null;
		HigherGiftSprite = null;
		HigherGiftIcon = null;

		Btn_Addition = null;
		Btn_OneKeyGive = null;
		AdditionLabel = null;
		selectenSprite = null;

		generalData = null;
		selectedCard = null;
		m_clipList = null;

		titleFux1 = null;
		titleFux2 = null;
		titleFux3 = null;
		titleFux4 = null;
		titleFux5 = null;
		AddLevelFXU = null;
	
		GeneralUI = null;
		// Fux_Evolution and ps get their own teardown calls before being cleared.
		if( Fux_Evolution != null){
			Fux_Evolution.OnDestroy();
			Fux_Evolution = null;
		}
		isShowEvolution = false;
		if( ps != null){
			ps.onDestroy();
			ps = null;
		}
		AddExpGo = null;
	}

	/// <summary>
	/// 彻底释放内存
	/// </summary>
	public void DestroyObject()
	{
		// Immediate teardown; guarded by gameObject, so it does nothing once OnUpdate or an
		// earlier call has destroyed the root.
		if (null != gameObject) {
			if(null != m_camera){
				GameObject.Destroy(m_camera);
				m_camera = null;
			}
			if (null != m_player && null != m_player.GetAvatar())
			{
				GameObject.Destroy(m_player.GetAvatar());
				m_player = null;
			}
			GameObject.Destroy(gameObject);
			gameObject = null;
			Destroy();
		}
	}

	/// <summary>
	/// 显示
	/// </summary>
	/// <param name="data">数据</param>
	/// <param name="clickId">点击的武将id</param>
	public void Show(GeneralTeamData data , int clickId){
		// Fills each slot in turn. When a slot's InitShow returns false and its id was the clicked
		// one, the click moves to the next member: clickId equal to genrralId1 with no card for it
		// becomes genrralId2, so member2 is selected if its card exists.
		generalData = data;
		if(!InitShow(data.genrralId1 , clickId , member1)){
			if(clickId == data.genrralId1){
				clickId = data.genrralId2;
			}
		}
		if(!InitShow(data.genrralId2 , clickId , member2)){
			if(clickId == data.genrralId2){
				clickId = data.genrralId3;
			}
		}
		InitShow(data.genrralId3 , clickId , member3);

		// Runs after the InitShow calls because it reads selectedCard, which the selection sets.
		ShowGiftIcon();
		// The panel is not activated here; OnUpdate does that after openTimer runs out.
		isOpen = true;
	}

	public void ShowGiftIcon(){
		int cardSid = 0;
		// Sids 1990 to 1993 are all looked up as 1990, the same id the gift commands send for
		// them.
		if(selectedCard.card_data_.card_sid_ >= 1990 &&
		   selectedCard.card_data_.card_sid_ <= 1993){
			cardSid = 1990;
		}else{
			cardSid = selectedCard.card_data_.card_sid_;
		}

		GameClient.General genInfo = GameClient.game_client_.general_sys_.GetGenInfo(cardSid);
		if (genInfo != null) {
			int maxloyal = 0;
			int maxlevel = 0;
			int maxstage = GeneralInitData.GetInstance().GetMaxInfo(out maxlevel , out maxloyal);
			// If this max check passes, all three gift buttons are shown grey; otherwise each is
			// live only if the bag holds at least one of its food, and an unknown general gets all
			// three grey.
			if(genInfo.m_ucStage >= maxlevel && genInfo.m_ucCurLoyal >= maxloyal && genInfo.m_ucLevel == maxstage){
				GiftType(LowGiftSprite , generalData.foodId1 , false);
				GiftType(MediumGiftSprite , generalData.foodId2 , false);
				GiftType(HigherGiftSprite , generalData.foodId3 , false);
			}else{
				if(GameClient.game_client_.item_bag_.getItemCount ( (ushort)generalData.foodId1) > 0){
					GiftType(LowGiftSprite , generalData.foodId1 , true);
				}else{
					GiftType(LowGiftSprite , generalData.foodId1 , false);
				}
				if(GameClient.game_client_.item_bag_.getItemCount ( (ushort)generalData.foodId2 ) > 0){
					GiftType(MediumGiftSprite , generalData.foodId2 , true);
				}else{
					GiftType(MediumGiftSprite , generalData.foodId2 , false);
				}
				if(GameClient.game_client_.item_bag_.getItemCount ( (ushort)generalData.foodId3 ) > 0){
					GiftType(HigherGiftSprite , generalData.foodId3 , true);
				}else{
					GiftType(HigherGiftSprite , generalData.foodId3 , false);
				}
			}
		}else{
			GiftType(LowGiftSprite , generalData.foodId1 , false);
			GiftType(MediumGiftSprite , generalData.foodId2 , false);
			GiftType(HigherGiftSprite , generalData.foodId3 , false);
		}

		// Icon sprite names come straight from the team data; only the third is trimmed.
		LowGiftIcon.spriteName = generalData.foodIcon1;
		MediumGiftIcon.spriteName = generalData.foodIcon2;
		HigherGiftIcon.spriteName = generalData.foodIcon3.Trim();
	}

	/// <summary>
	/// 显示武将信息
	/// </summary>
	/// <param name="stage">阶</param>
	/// <param name="level">等级</param>
	/// <param name="loyal">忠诚度</param>
	public void ChangeGeneralInfo(int stage , int level , int loyal , bool isPlay = false , bool titleChange = true){
		// Three cases: overall max (stage, loyalty and level all equal to GetMaxInfo's values)
		// shows "满级", a full bar and the Addition button; the current stage's cap shows "满级" and a
		// full bar but leaves the button; otherwise it shows loyalty against the level's need.
		// Loyal 30 with levelData.loyalty 120 shows "30/120" and a fraction of 0.25.
		GeneralLevelData levelData = GeneralInitData.GetInstance().GetLevelDataByStageAndLevel(stage , level);
		if(levelData != null){
			int loyality = 0; //满级忠诚度
			int maxStage = 0; //最大阶数
			int levelMax = GeneralInitData.GetInstance().GetMaxInfo(out maxStage ,out loyality);
			if(stage == maxStage && loyal == loyality && level == levelMax){ //当前阶数和阶数里的满级数据一致 那么则是满级的 并且是满级的忠诚
				ChangeBtnAdditionType(BtnAdditionType.Addition);
				SliderLabel.text = "满级";
				LoyaltySlider.value = 1;
			}else{
				int curMaxLoyal = 0; //当前阶数满级
				int maxLevel = GeneralInitData.GetInstance().GetMaxLvByStage(stage , out curMaxLoyal);
				if(level >= maxLevel && loyal >= curMaxLoyal){ //达到当前阶满级数据
					SliderLabel.text = "满级";
					LoyaltySlider.value = 1; //则显示为满级忠诚
				}else{
					SliderLabel.text = loyal + "/" + levelData.loyalty;
					if(ps != null){
						// The first ps.Play argument is 1 after a one-key use, else the level
						// change since the last call, level 4 after level 2 giving 2.
						if(isOneKey || isokClick){
							ps.Play(1 , (float)loyal / (float)levelData.loyalty , isPlay);
						}else{
							ps.Play(level - this.level , (float)loyal / (float)levelData.loyalty , isPlay);
						}
					}
				}
			}

			// Skipped together with the branch above when no level data exists for this stage and
			// level.
			PersonSpeedLabel.text = "+" + levelData.speed;
			TeamSpeedLabel.text = "+" + levelData.allspeed;
			LevelLabel.text = level.ToString();
		}

		GeneralLoyalData loyalData = GeneralInitData.GetInstance().GetLoyalDataByID(stage);
		if(loyalData != null){
			// A card with star level 0 always shows "star_name_0"; otherwise the stage title for
			// card_sex_ 1 or 2 is used, and titleChange false keeps the current title.
			if(selectedCard.game_card_.card_star_level_ > 0){
				if( titleChange ){
					if(selectedCard.card_data_.card_sex_ == 1){
						TitleSprite.spriteName = loyalData.male;
					}else if(selectedCard.card_data_.card_sex_ == 2){
						TitleSprite.spriteName = loyalData.famale;
					}
				}
			}else{
				TitleSprite.spriteName = "star_name_0";
			}
		}
		// Stored after use, so the next call's level - this.level measures the change since this
		// call.
		this.stage = stage;
		this.level = level;
		if( ps == null){
			ps = LoyaltySlider.GetComponent<SliderRoll>();
		}
		//阶数表现
		ShowTitleFux(stage);
	}
		
	/// <summary>
	/// 按钮点击
	/// </summary>
	/// <param name="btn">点击的Gameobject</param>
	private void buttonCkick(GameObject btn){
		// Each branch returns, so a click does at most one thing.
		if(!isClose){
			if(Btn_Back != null && btn == Btn_Back){
				OnDestroy();
				return;
			}
			if(Btn_Left != null && btn == Btn_Left){
				ChangeTeamShow(-1);
				return;
			}
			if(Btn_Right != null && btn == Btn_Right){
				ChangeTeamShow(1);
				return;
			}
			if(member1 != null && btn == member1.gameObject){
				// The highlight moves only if ChangeMemberShow returns true, which it does when
				// the card was found.
				if(selectenSprite != null && selectedPos != null && generalData != null && ChangeMemberShow(generalData.genrralId1)){
					selectenSprite.transform.localPosition = selectedPos[0];
				}

				return;
			}
			if(selectedPos != null){
				if(member2 != null && btn == member2.gameObject){
					if(selectenSprite != null && generalData != null && ChangeMemberShow(generalData.genrralId2)){
						selectenSprite.transform.localPosition = selectedPos[1];
					}
					
					return;
				}
			}
			if(selectedPos != null){
				if(member3 != null && btn == member3.gameObject){
					if(selectenSprite != null && generalData != null && ChangeMemberShow(generalData.genrralId3)){
						selectenSprite.transform.localPosition = selectedPos[2];
					}
					
					return;
				}
			}
			if(Btn_Addition != null && btn == Btn_Addition.gameObject){
				// NotGet opens the source dialog for the card's fragment, Addition opens
				// GeneralAdditionPanel with the stored stage and level, and Evolution plays the
				// animation for the next stage with isSend true. The Back collider switched off
				// here is switched on again by OnUpdate when the animation ends.
				switch(btnType){
				case BtnAdditionType.NotGet:
					if(selectedCard != null){
						PublicDialogSys.GetInstance().ShowGetPathDialog(selectedCard.card_data_.fragment_id_);
					}
					break;
				case BtnAdditionType.Addition:
					// The panel is created even if selectedCard is null, but it is only shown when
					// the card exists.
					GeneralAdditionPanel panel = new GeneralAdditionPanel(gameObject);
					if(selectedCard != null){
						panel.Show(stage , level , selectedCard);
					}
					break;
				case BtnAdditionType.Evolution:
					Btn_Back.collider2D.enabled = false;
					GameClient.General genInfo = GameClient.game_client_.general_sys_.GetGenInfo(ClickID);
					if(genInfo != null){
						PlayUpAni(genInfo.m_ucStage +1 , true);
					}
					break;
				}
				return;
			}
			if(Btn_Rule != null && btn == Btn_Rule){
				GeneralRulePanel panel = new GeneralRulePanel(gameObject);
				panel.Show();
				return;
			}
			if(Btn_OneKeyGive != null && btn == Btn_OneKeyGive){

				// One-key needs the general owned, stage at most maxStage and level below
				// levelMax, and the current stage's cap not reached. With any of the team's foods
				// in the bag it sends useGeneralItem with ClickID alone, floats the expected total
				// from GetAddExp(true) and sets isokClick.
				int loyality = 0; //满级忠诚度
				int maxStage = 0; //最大阶数
				int levelMax = GeneralInitData.GetInstance().GetMaxInfo(out maxStage ,out loyality);
				GameClient.General genInfo = GameClient.game_client_.general_sys_.GetGenInfo(ClickID);
				if(genInfo != null){
					if(genInfo.m_ucStage <= maxStage && genInfo.m_ucLevel < levelMax){
						int curMaxLoyal = 0; //当前阶数满级
						int maxLevel = GeneralInitData.GetInstance().GetMaxLvByStage(genInfo.m_ucStage , out curMaxLoyal);
						if(genInfo.m_ucLevel >= maxLevel && genInfo.m_ucCurLoyal >= curMaxLoyal){
							PublicDialogSys.GetInstance().ShowFlashDialog("武将忠诚度已满，请提升忠诚度");
						}else{
							if(HaveGift()){
								EldaRaCore.HandleGMCmd("useGeneralItem " + ClickID); 
								AddExpTweenPos(GetAddExp(true));
								isokClick = true;
							}else{
								PublicDialogSys.GetInstance().ShowFlashDialog("道具数量不足");
							}
						}
					}else{
						PublicDialogSys.GetInstance().ShowFlashDialog("已达到最高等级");
					}
				}
				return;
			}
		}
	}

	/// <summary>
	/// 播放升阶的动画
	/// </summary>
	/// <param name="stage">阶数</param>
	public void PlayUpAni(int stage , bool isSend){
		// Makes a new Fux_Evolution on each call; it is shown only for card_sex_ 1 or 2 and when
		// loyalty data exists for the target stage, yet OnUpdate starts polling it either way.
		GeneralLoyalData loyalData = GeneralInitData.GetInstance().GetLoyalDataByID(stage);
		Fux_Evolution = new GeneralUpLevelAni(gameObject);
		if(loyalData != null){
			if(selectedCard.card_data_.card_sex_ == 1){
				Fux_Evolution.Show(loyalData.male);
			}else if(selectedCard.card_data_.card_sex_ == 2){
				Fux_Evolution.Show(loyalData.famale);
			}
		}
		isShowEvolution = true;
		isSendUp = isSend;
	}

	/// <summary>
	/// 食物按钮点击
	/// </summary>
	/// <param name="btn">按下的Gameobject</param>
	private void GiftBtnDown(GameObject btn){
		// GiveId follows the pressed icon; if none of the three match, the previous GiveId stays.
		if(LowGiftIcon != null && btn == LowGiftIcon.gameObject && generalData != null){
			GiveId = generalData.foodId1;
		}
		if(MediumGiftIcon != null && btn == MediumGiftIcon.gameObject && generalData != null){
			GiveId = generalData.foodId2;
		}
		if(HigherGiftIcon != null && btn == HigherGiftIcon.gameObject && generalData != null){
			GiveId = generalData.foodId3;
		}

		int loyality = 0; //满级忠诚度
		int maxStage = 0; //最大阶数
		int levelMax = GeneralInitData.GetInstance().GetMaxInfo(out maxStage ,out loyality);
		GameClient.General genInfo = GameClient.game_client_.general_sys_.GetGenInfo(ClickID);
		if(genInfo != null){
			// Same limits as one-key. With stock it clears isOneKey and isokClick, sends one use
			// at once (sids 1990 to 1993 go as 1990) and sets GiveGift so OnUpdate keeps going
			// while the icon is held.
			if(genInfo.m_ucStage <= maxStage && genInfo.m_ucLevel < levelMax){
					if(GameClient.game_client_.item_bag_.getItemCount((ushort)GiveId) > 0){
						isOneKey = false;
						isokClick = false;
						if(selectedCard != null && 
						   selectedCard.card_data_.card_sid_ >= 1990 
						 && selectedCard.card_data_.card_sid_ <= 1993){
							EldaRaCore.HandleGMCmd("useGeneralItem 1990 " + GiveId); 
						}else if(selectedCard != null){
							EldaRaCore.HandleGMCmd("useGeneralItem " + selectedCard.card_data_.card_sid_ + " " + GiveId); 
						}
						GiveGift = true;
					}else{
						PublicDialogSys.GetInstance().ShowFlashDialog("道具数量不足");
					}
			}else{
				PublicDialogSys.GetInstance().ShowFlashDialog("已达到最高等级");
			}
		}else{
			// GetGenInfo returning null is reported as the general not being owned.
			PublicDialogSys.GetInstance().ShowFlashDialog("没有获得该武将");
		}
	}

	/// <summary>
	/// 食物按钮弹起
	/// </summary>
	/// <param name="btn">弹起的Gameobject</param>
	private void GiftBtnUp(GameObject btn){
		// Stops the repeat and restores the 1-second delay for the next press.
		GiveGift = false;
		timer = 1;
	}

	/// <summary>
	/// 更新
	/// </summary>
	public void OnUpdate(){

		// Each section below has its own flag and runs on its own, once per frame, driven by
		// Time.deltaTime.
		if(m_player != null){
			m_player.Update();
		}
	  
		if(GiveGift == true){
			timer -= Time.deltaTime;
			// On timeout it sends one more use and waits 0.2 seconds; once the stock reaches zero
			// it shows a message, refreshes the gift buttons and stops, even if the icon is still
			// held.
			if(timer <= 0){
				if(GameClient.game_client_.item_bag_.getItemCount((ushort)GiveId) > 0){
					if(selectedCard != null){
							if(selectedCard.card_data_.card_sid_ == 1990 
							 	|| selectedCard.card_data_.card_sid_ == 1991 
							 	|| selectedCard.card_data_.card_sid_ == 1992 
							 	|| selectedCard.card_data_.card_sid_ == 1993){
								EldaRaCore.HandleGMCmd("useGeneralItem 1990 " + GiveId); 
							}else{
								EldaRaCore.HandleGMCmd("useGeneralItem " + selectedCard.card_data_.card_sid_ + " " + GiveId); 
							}
					}

					timer = 0.2f;
				}else{
					PublicDialogSys.GetInstance().ShowFlashDialog("道具已用完");
					ShowGiftIcon();
					GiveGift = false;
				}
			}

		}
		// Relies on PlayUpAni having set Fux_Evolution together with isShowEvolution.
		if(isShowEvolution){
			evoTimer -= Time.deltaTime;
			if(evoTimer <= 0 && TitleSprite != null){
				TitleSprite.spriteName = "11";
				evoTimer = 3.0f;
			}
			// When the animation stops, a player-made stage-up sends upgradeGeneralStage; a pushed
			// one sets the title from the stored stage field, the effects from the general's
			// current stage, refreshes gifts and shows rewards for lastStage to newStage. Either
			// way the timer resets, Back is clickable again and the animation is released.
			if(Fux_Evolution.animation.isPlaying == false){
				if(isSendUp){
					//玩家操作的
					EldaRaCore.HandleGMCmd("upgradeGeneralStage " + ClickID); 
				}else{
					//后台push的 拼接处理
					GameClient.General genInfo = GameClient.game_client_.general_sys_.GetGenInfo(ClickID);
					if(genInfo != null){
						GeneralLoyalData loyalData = GeneralInitData.GetInstance().GetLoyalDataByID(stage);
						if(loyalData != null){
							if(TitleSprite != null){
								if(selectedCard != null && selectedCard.card_data_.card_sex_ == 1){
									TitleSprite.spriteName = loyalData.male;
								}else if(selectedCard != null && selectedCard.card_data_.card_sex_ == 2){
									TitleSprite.spriteName = loyalData.famale;
								}
							}
							ShowTitleFux(genInfo.m_ucStage);
						}
						ShowGiftIcon();
						ShowItemReward(lastStage , newStage);
						isOneKey = false;
					}
				}
				
				evoTimer = 3.0f;
				Btn_Back.collider2D.enabled = true;
				Fux_Evolution.OnDestroy();
				isShowEvolution = false;
			}
		}
		// Deferred destroy from OnDestroy; clearing animation and isClose keeps this from running
		// again.
		if(isClose &&  animation != null && !animation.isPlaying && gameObject != null){
			GameObject.Destroy(gameObject);
			gameObject = null;
			isClose = false;
			animation = null;
		}
		// Activates the panel and plays the open clip about 0.1 seconds after Show, then resets
		// the timer for the next Show.
		if(isOpen){
			openTimer -= Time.deltaTime;
			if( openTimer <= 0 && gameObject != null){
				gameObject.SetActive(true);
				if(animation !=null){
					animation.Play("FXU_GeneralTeamPane_Open");
				}
				openTimer = 0.1f;
				isOpen = false;
			}
		}
		// Hides AddLevelFXU about a second after playAddLvFUX and resets the timer for the next
		// call.
		if(isAddLevel){
			closeFuxTimer -= Time.deltaTime;
			if(closeFuxTimer <= 0 && AddLevelFXU != null){
				AddLevelFXU.SetActive(false);
				isAddLevel = false;
				closeFuxTimer = 1.0f;
			}
		}
	}
	
	/// <summary>
	/// 初始化武将的信息
	/// </summary>
	/// <param name="id">武将id</param>
	/// <param name="clickId">点击的武将id</param>
	/// <param name="sprite">选择武将的精灵</param>
	/// <returns>如果返回true 则可以显示该武将模型和其余信息</returns>
	private bool InitShow(int id , int clickId , UISprite sprite){
		// Each member sprite needs "NameLabel" and "notHave" children, which Find looks up by
		// path.
		UILabel nameLabel = sprite.transform.Find("NameLabel").GetComponent<UILabel>();
		GameObject notHave = sprite.transform.Find("notHave").gameObject;

		GameCard card = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().getGameCard(id);

		// Clicked id 1990 hides the three slots and the highlight, shows the player's name,
		// selects the card, builds the model and sets the button, returning true without touching
		// this slot's sprite.
		if(clickId == 1990){
			isOneKey = false;
			ClickID = 1990;
			member1.gameObject.SetActive(false);
			member2.gameObject.SetActive(false);
			member3.gameObject.SetActive(false);
			selectenSprite.SetActive(false);
			TeamNameLabel.text = GameClient.game_client_.player_.playerName_;

			Dictionary<int , GameCard> cards = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().sid_cards_;
			// Takes the player's card: the first one with a sid from 1990 to 1993.
			selectedCard = cards.Values.FirstOrDefault(c => c != null && c.card_data_.card_sid_ >= 1990 && c.card_data_.card_sid_ <= 1993); //默认显示玲玺的第四人

			OneKeyBtnActive();
			CreateShow();
			// Addition is the default, kept when GetGenInfo returns null.
			ChangeBtnAdditionType(BtnAdditionType.Addition);
			GameClient.General genInfo = GameClient.game_client_.general_sys_.GetGenInfo(clickId);
			if(genInfo != null){
				ChangeGeneralInfo(genInfo.m_ucStage , genInfo.m_ucLevel , genInfo.m_ucCurLoyal , false ,true);
				int loyality = 0; //满级忠诚度
				int maxStage = 0; //最大阶数
				int levelMax = GeneralInitData.GetInstance().GetMaxInfo(out maxStage ,out loyality);
				if(genInfo.m_ucStage == maxStage && genInfo.m_ucCurLoyal == loyality && genInfo.m_ucLevel == levelMax){
					ChangeBtnAdditionType(BtnAdditionType.Addition);
				}else{

					int curMaxLoyal = 0; //当前阶数满级
					int maxLevel = GeneralInitData.GetInstance().GetMaxLvByStage(genInfo.m_ucStage , out curMaxLoyal);
					// Reaching the current stage's cap switches to Evolution and forces the bar
					// full after ChangeGeneralInfo has run.
					if(genInfo.m_ucLevel >= maxLevel && genInfo.m_ucCurLoyal >= curMaxLoyal){//达到当前阶满级数据 显示进阶
						ChangeBtnAdditionType(BtnAdditionType.Evolution);
						SliderLabel.text = "满级";
						LoyaltySlider.value = 1;
					}else{
						ChangeBtnAdditionType(BtnAdditionType.Addition);
					}
				}
			}
			return true;
		}else{
			member1.gameObject.SetActive(true);
			member2.gameObject.SetActive(true);
			member3.gameObject.SetActive(true);
			selectenSprite.SetActive(true);
		}
		// An owned card shows "star_7" with a white name if general data exists, else "star_8"
		// with a grey name, using NGUI colour tags.
		if(card != null){
			notHave.SetActive(false);
			nameLabel.gameObject.SetActive(true);
			GameClient.General genInfo = GameClient.game_client_.general_sys_.GetGenInfo(id);
			if (genInfo == null) {
				sprite.spriteName = "star_8";
				nameLabel.text = "[c1c1c1]" + card.card_data_.cardName_ + "[-]";
			} else {
				sprite.spriteName = "star_7";
				nameLabel.text = "[ffffff]" + card.card_data_.cardName_ + "[-]";
			}
			// Selection goes through buttonCkick, just like a tap on the slot, so the highlight
			// and ChangeMemberShow run; it returns true whenever the sid matches, whatever
			// ChangeMemberShow did.
			if(clickId == card.card_data_.card_sid_){
				buttonCkick(sprite.gameObject);
				return true;
			}
		}else{
			// A missing card marks the slot not owned and returns false, so Show hands the click
			// to the next slot.
			notHave.SetActive(true);
			nameLabel.gameObject.SetActive(false);
			sprite.spriteName = "star_8";
			return false;
		}
		return false;
	}

	/// <summary>
	/// 切换武将显示
	/// </summary>
	/// <param name="id">武将id</param>
	/// <returns>是否已获得该武将</returns>
	private bool ChangeMemberShow(int id)
	{
		// Id 0 returns false with no change. ClickID and selectedCard are set first because the
		// helpers below read them; if the card is missing, ClickID keeps the new id, selectedCard
		// is null and all gifts go grey.
		if(id != 0){
			isOneKey = false;
			ClickID = id;
			selectedCard = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().getGameCard(id);
			if(selectedCard != null){
				//强化道具显示
				OneKeyBtnActive();
				// A card with star level 0 or less gets the NotGet button, which opens the source
				// dialog.
				if(selectedCard.game_card_.card_star_level_ <= 0){ //判断未开启
					ChangeBtnAdditionType(BtnAdditionType.NotGet);
				}else{

					//显示加成或进阶
					GameClient.General genInfo = GameClient.game_client_.general_sys_.GetGenInfo(selectedCard.card_data_.card_sid_);
					if(genInfo != null){
						int loyality = 0; //满级忠诚度
						int maxStage = 0; //最大阶数
						int levelMax = GeneralInitData.GetInstance().GetMaxInfo(out maxStage ,out loyality);
						// Same button rules as InitShow: overall max keeps Addition, the current
						// stage's cap shows Evolution with a full bar, otherwise Addition; with no
						// general data the button keeps its previous state.
						if(genInfo.m_ucStage == maxStage && genInfo.m_ucCurLoyal == loyality && genInfo.m_ucLevel == levelMax){ //当前阶数和阶数里的满级数据一致 那么则是满级的 并且是满级的忠诚
							ChangeBtnAdditionType(BtnAdditionType.Addition);
						}else{
							int curMaxLoyal = 0; //当前阶数满级
							int maxLevel = GeneralInitData.GetInstance().GetMaxLvByStage(genInfo.m_ucStage , out curMaxLoyal);
							if(genInfo.m_ucLevel >= maxLevel && genInfo.m_ucCurLoyal >= curMaxLoyal){ //达到当前阶满级数据 显示进阶
								ChangeBtnAdditionType(BtnAdditionType.Evolution);
								SliderLabel.text = "满级";
								LoyaltySlider.value = 1;
							}else{
								ChangeBtnAdditionType(BtnAdditionType.Addition); // 不是显示进阶
							}
						}
					}
				}
				//更改武将忠诚度信息
				GameClient.General genInfo2 = GameClient.game_client_.general_sys_.GetGenInfo(ClickID);
				
				// With no general data the info shows stage 1, level 0 and loyalty 0.
				if(genInfo2 != null){
					ChangeGeneralInfo(genInfo2.m_ucStage , genInfo2.m_ucLevel , genInfo2.m_ucCurLoyal,false,true);
				}else{
					ChangeGeneralInfo(1 , 0 , 0,false,true);
				}

				// The gift buttons and then the model follow the info update, and each reads the
				// selectedCard set above.
				ShowGiftIcon();
				//修改武将模型
				CreateShow();

				//修改武将名字
				TeamNameLabel.text = selectedCard.card_data_.cardName_;
				return true;
			}else{
				PublicDialogSys.GetInstance().ShowFlashDialog("武将暂未开启，敬请期待");

				GiftType(LowGiftSprite , generalData.foodId1 , false);
				GiftType(MediumGiftSprite , generalData.foodId2 , false);
				GiftType(HigherGiftSprite , generalData.foodId3 , false);
			}
		}
		return false;
	}

	/// <summary>
	/// 食物道具显示或不显示
	/// </summary>
	/// <param name="go">食物的Gameobject</param>
	/// <param name="giftId">食物道具id</param>
	private void GiftType(GameObject go , int giftId , bool isShow){
		// Missing name, number or Gray children are skipped, so a partly built button still
		// updates what it has.
		UILabel name = null;
		UILabel num = null;
		GameObject gray = null;
		if(go != null){
			name = TGCommonFunc.GetComponentByName <UILabel> (go.gameObject , "name");
			num = TGCommonFunc.GetComponentByName <UILabel> (go.gameObject , "number");
			gray = TGCommonFunc.GetGameObjectByName(go.gameObject ,"Gray");
		}
		int count = GameClient.game_client_.item_bag_.getItemCount ((ushort)giftId);
		GameClient.ItemData itemData = GameClient.game_client_.getItemData((ushort)giftId);
		if(itemData != null){
			if(isShow){
				// The grey overlay is off only when isShow is true and the bag count is above 0.
				// With isShow true and a count of 0 it stays on and the number reads "0".
				if(count > 0){
					if(gray != null){
						gray.SetActive(false);
					}
				}else{
					if(gray != null){
						gray.SetActive(true);
					}
				}
			}else{
				if(gray != null){
					gray.SetActive(true);
				}
			}
			
			if(num != null){
				num.text = count.ToString();
			}
			if(name != null){
				name.text = itemData.itemName_;
			}
		}else{
			// An item id with no item data only greys the button and leaves its labels unchanged.
			if(gray != null){
				gray.SetActive(true);
			}
		}
	}

	/// <summary>
	/// 阵容切换
	/// </summary>
	/// <param name="direction">方向 -1 减 1 增</param>
	private void ChangeTeamShow(int direction){
		// Pages to the neighbouring team; a null result does nothing. The first member whose card
		// exists with star level above 0 is selected, checked in slot order, else genrralId1.
		GeneralTeamData data = GeneralInitData.GetInstance().GetDataByTeamChange(generalData.teamId , direction);
		if(data != null){
			GameCard card = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().getGameCard(data.genrralId1);
			if(card != null && card.game_card_.card_star_level_ > 0){
				Show(data , data.genrralId1);
				return;
			}
			card = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().getGameCard(data.genrralId2);
			if(card != null &&  card.game_card_.card_star_level_ > 0){
				Show(data , data.genrralId2);
				return;
			}
			card = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().getGameCard(data.genrralId3);
			if(card != null &&  card.game_card_.card_star_level_ > 0){
				Show(data , data.genrralId3);
				return;
			}
			Show(data , data.genrralId1);
		}
	}

	private void ShowGeneral(){

	}

	/// <summary>
	/// 切换按钮状态
	/// </summary>
	/// <param name="type">状态</param>
	public void ChangeBtnAdditionType(BtnAdditionType type){
		// btnType is stored before the redraw so the click action matches the label shown.
		btnType = type;
		SwitchBtnAdditionType(btnType);
	}

	/// <summary>
	/// 切换按钮状态
	/// </summary>
	/// <param name="type">状态</param>
	private void SwitchBtnAdditionType(BtnAdditionType type){
		// NotGet and Addition share the "button9" sprite and differ only in the label; Evolution
		// uses "button1".
		switch(type){
		case BtnAdditionType.NotGet:
			Btn_Addition.spriteName = "button9";
			AdditionLabel.text = "来 源";
			break;
		case BtnAdditionType.Addition:
			Btn_Addition.spriteName = "button9";
			AdditionLabel.text = "属性加成";
			break;
		case BtnAdditionType.Evolution:
			Btn_Addition.spriteName = "button1";
			AdditionLabel.text = "忠诚提升";
			break;
		}
	}

	/// <summary>
	/// 创建武将模型
	/// </summary>
	private void CreateShow(){
		//摄像机可能销毁的 判断一下
		if(null == m_camera)
		{
			m_camera = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera", null);
		}

		// Called before the model is replaced, and isIdle is reset so PlayAnimAndSound can act on
		// the new model at once.
		EldaRaCore.GetIntance().StopAllCoroutine();
		isIdle = true;

		// The card is fetched again by selectedCard's sid; if it is missing, the old model stays.
		GameCard card = GameClient.game_client_.card_bag_.getGameCard(selectedCard.card_data_.card_sid_);
		if(card != null){
			
			string resPath = PubMethod.GetRealModelRes(card.card_data_.cardRes_);
			// The clips are added in the order idle then show, which PlayAnimAndSound and Reset
			// depend on.
			m_clipList.Clear();
			// 普通待机动作
			AnimationClip clip = PubMethod.GetSystemCommonAnimClip(card.card_data_.cardRes_, "_Panel_Idle");
			m_clipList.Add(clip);
			
			// 点击武将之后播放的动作
			clip = PubMethod.GetSystemCommonAnimClip(card.card_data_.cardRes_, "_Panel_Show");
			m_clipList.Add(clip);

			// The previous model is released before its replacement is created.
			if(null != m_player)
			{
				m_player.UnInstantiate();
				m_player = null;
			}
			string layer = "RenderTexture";
			PlayerFashion tempFashion = null;
			
			// The leader card uses the local player's fashion, wing, appearance and profession;
			// other cards get no fashion and zeros.
			if (GameClient.game_client_.isLeaderCard(card.game_card_.card_sid_))
			{
				GameClient.SUserPlayer player = EldaRaCore.GetIntance().player_;
				m_player = new CharacterAnimPlayer(resPath, m_clipList, PubMethod.GetLocalPlayerFashionData(), PubMethod.GetLocalPlayerWingId(), player.show_appearace_, (int)player.player_pro_id_, layer, true, "TemplateController");
			}
			else
			{
				m_player = new CharacterAnimPlayer(resPath, m_clipList, tempFashion, 0, 0, 0, layer, true, "TemplateController");
			}
			
			// The model sits at the origin in front of the render camera and starts on the idle
			// clip.
			m_player.SetAvatarPos(Vector3.zero, Vector3.zero, m_camera);

			m_player.Play(m_clipList[0]);
		}
		
	}

	/// <summary>
	/// 武将被点击时的动作 台词
	/// </summary>
	public void PlayAnimAndSound(){
		// Ignored until Reset or CreateShow sets isIdle again, so taps during the show clip do not
		// restart it.
		if(isIdle){
			HeroSoundMgr.GetInstance().Yo(selectedCard.card_data_.card_sid_);
			m_player.CrossFade(m_clipList[1].name , 0.2f);
			EldaRaCore.GetIntance().StartCoroutine(Reset());
			isIdle = false;
		}
	}

	public void playAddLvFUX(){
		// Calls while the effect is showing are ignored, so the one-second hide timer is not
		// restarted.
		if(!isAddLevel){
			AddLevelFXU.SetActive(true);
			isAddLevel = true;
		}
	}

	/// <summary>
	/// 武将动作重置
	/// </summary>
	IEnumerator Reset()
	{
		// Waits the full show clip length, then fades back to idle over 0.1 seconds if the model
		// still exists.
		if(m_clipList.Count > 1 && m_clipList[1] != null){
			yield return new WaitForSeconds(m_clipList[1].length);
			
			if (null != m_player){
				m_player.CrossFade(m_clipList[0].name , 0.1f);
				isIdle = true;
			}
		}
	}

	public void ShowItemReward(int stage1 , int stage2){
		// Takes stages from stage1 up to stage2 - 1 and merges their items into one dialog: stage1
		// 2 and stage2 4 collect the items for stages 2 and 3. If stage1 is not below stage2, no
		// dialog is shown.
		if(stage1 < stage2){
			List<GameClient.PlayerReward> rewards = new List<GameClient.PlayerReward>();
			for(int i = stage1 ; i < stage2 ; i++){
				GeneralLoyalData loyalData = GeneralInitData.GetInstance().GetLoyalDataByID(i);
				if( loyalData != null){
					for(int j = 0 ; j < loyalData.items.Count ; j++){
						rewards.Add(loyalData.items[j]);
					}
				}
			}
			RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewards, false, null, "Plan1", false, false);
		}
	}

	/// <summary>
	/// 阶数表现
	/// </summary>
	/// <param name="stage">阶</param>
	private void ShowTitleFux(int stage){
		// All five effects must exist; they are all turned off, then only the one for stage 1 to 5
		// is turned on, and none for other stages or star level 0.
		if( titleFux1 != null && titleFux2 != null && titleFux3 != null && titleFux4 != null && titleFux5 != null)
		{
			titleFux1.SetActive(false);
			titleFux2.SetActive(false);
			titleFux3.SetActive(false);
			titleFux4.SetActive(false);
			titleFux5.SetActive(false);
			if(selectedCard.game_card_.card_star_level_ > 0) {
				switch (stage){
				case 1:
					titleFux1.SetActive(true);
					break;
				case 2:
					titleFux2.SetActive(true);
					break;
				case 3:
					titleFux3.SetActive(true);
					break;
				case 4:
					titleFux4.SetActive(true);
					break;
				case 5:
					titleFux5.SetActive(true);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Looks up the team by ClickID rather than using the stored generalData, and is true if any of
	/// its three foods is in the bag.
	/// </summary>
	private bool HaveGift(){
		GeneralTeamData generalData = GeneralInitData.GetInstance().GetDataByGeneralId(ClickID);
		if(generalData != null){
			if(GameClient.game_client_.item_bag_.getItemCount ( (ushort)generalData.foodId1) > 0){
				return true;
			}
			if(GameClient.game_client_.item_bag_.getItemCount ( (ushort)generalData.foodId2) > 0){
				return true;
			}
			if(GameClient.game_client_.item_bag_.getItemCount ( (ushort)generalData.foodId3) > 0){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Each food's gain is the global "GV_GenLoyal" plus the food id's last digit, since % binds
	/// before string +: food id 2013 reads "GV_GenLoyal3". One-key sums gain times bag count over
	/// the three foods, so a gain of 10 with 3 in the bag adds 30. Without team data it returns an
	/// empty string.
	/// </summary>
	public string GetAddExp(bool isoneKey){
		string s = string.Empty;
		if(isoneKey){
			int count = 0;
			GeneralTeamData generalData = GeneralInitData.GetInstance().GetDataByGeneralId(ClickID);
			if(generalData != null){
				int giftCount = GameClient.game_client_.item_bag_.getItemCount ( (ushort)generalData.foodId1);
				count += (int)ClientImport.getGlobalVar("GV_GenLoyal" + generalData.foodId1 % 10) * giftCount;
				giftCount = GameClient.game_client_.item_bag_.getItemCount ( (ushort)generalData.foodId2);
				count += (int)ClientImport.getGlobalVar("GV_GenLoyal" + generalData.foodId2 % 10) * giftCount;
				giftCount = GameClient.game_client_.item_bag_.getItemCount ( (ushort)generalData.foodId3);
				count += (int)ClientImport.getGlobalVar("GV_GenLoyal" + generalData.foodId3 % 10) * giftCount;
				s = count.ToString();
			}
		}else{
			// For a single press it is the gain of one GiveId item.
			s = ClientImport.getGlobalVar("GV_GenLoyal" + GiveId % 10).ToString();
		}
		return s;
	}

	public void AddExpTweenPos(string str){
		// Creates a new floating text under AddExpGo on each call and passes the text to its
		// AddExpAnim.
		GameObject go = PubMethod.GetInstanceGObyPath("GeneralSys/GeneralAddExp" , AddExpGo);
		go.GetComponent<AddExpAnim>().Show(str);
	}

	private void OneKeyBtnActive(){
		// The one-key button shows only for a card with star level above 0 and a VIP level of at
		// least the global "GV_GenVIP".
		if(selectedCard.game_card_.card_star_level_ > 0 && GameClient.game_client_.player_.player_vip_level_ >= (int)ClientImport.getGlobalVar("GV_GenVIP")){
			Btn_OneKeyGive.SetActive(true);
		}else{
			Btn_OneKeyGive.SetActive(false);
		}
	}
}
