/*
 * Builds and drives a card detail side panel: CardLeftPanelUI instantiates the panel prefab, looks
 * up its named children, creates six equipment slot views and one hero entry per hero data item,
 * and routes button clicks to an ICardInfoSystem. The Set methods copy prepared view data into
 * labels, sprites, sliders and stars, while ShowAnimationGo blocks most clicks through m_canClick
 * until a 1.5 second timer runs OnAnimationEnd. Each Destroy method drops its references and
 * destroys its own instantiated GameObject, with the panel destroying its hero entries and slots
 * before its root. CardMasterFragmentData separately computes fragment counts and a progress ratio
 * from the client's card and item bags.
 */
using UnityEngine;
using System.Collections.Generic;
using Module.Log;
using static GameClient;
using ProtoTable;

/// <summary>
/// One hero entry in the hero selection list; it shows a quality frame, arrows, icon, level and
/// stars, and reports its current card id to the supplied callback when clicked.
/// </summary>
public class CardInfoHero
{
    private int m_cardId;
    private GameObject m_heroGo;
    private GameObject m_selected;
    private UISprite m_qualityBox;
    private UISprite m_leftArrow;
    private UISprite m_rightArrow;
    private UISprite m_icon;
    private UILabel m_level;
    /// <summary>
    /// Filled from the children of "Stars" in child order; the first m_starLevel of them are shown.
    /// </summary>
    private GameObject[] m_stars;
    private UIGrid m_grid;
    private System.Action<int> m_callBack;

    public CardInfoHero(GameObject parent, CardInfoHeroData data, System.Action<int> callBack, string path = "CardInfoSys/CardHero")
    {
        m_callBack = callBack;
        // With null data the hero GameObject is never made and m_heroGo stays null. Calling
        // SetCardData or Destroy on that instance then does nothing useful.
        if (data == null)
            return;
        m_cardId = data.m_cardID;
        m_heroGo = PubMethod.GetInstanceGObyPath(path, parent);
        m_selected = TGCommonFunc.GetGameObjectByName(m_heroGo, "Sprite_Selected");
        m_qualityBox = TGCommonFunc.GetComponentByName<UISprite>(m_heroGo, "Sprite_QualityBox");
        m_leftArrow = TGCommonFunc.GetComponentByName<UISprite>(m_heroGo, "Sprite_LeftArrow");
        m_rightArrow = TGCommonFunc.GetComponentByName<UISprite>(m_heroGo, "Sprite_RightArrow");
        m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_heroGo, "Sprite_Icon");
        m_level = TGCommonFunc.GetComponentByName<UILabel>(m_heroGo, "Label_CardLevel");
        var go = TGCommonFunc.GetGameObjectByName(m_heroGo, "Stars");
        // The number of stars comes from the prefab's child count, not from the data, so a star
        // level above that count just shows all of them.
        int childCount = go.transform.childCount;
        m_stars = new GameObject[childCount];
        for (int i = 0; i < childCount; i++)
            m_stars[i] = go.transform.GetChild(i).gameObject;
        m_grid = go.GetComponent<UIGrid>();
        // The grid component lays out only the stars that are active, so it is switched on here
        // before the stars are toggled.
        m_grid.enabled = true;
        m_selected.SetActive(false);
        m_qualityBox.spriteName = data.m_qualityBox;
        // Arrows are optional at construction time: if either sprite is missing, neither gets the
        // arrow sprite name.
        if (m_leftArrow != null && m_rightArrow != null)
            m_leftArrow.spriteName = m_rightArrow.spriteName = data.m_arrow;
        m_icon.spriteName = data.m_icon;
        m_level.text = data.m_level;
        // For example, with five star objects and m_starLevel 3, indices 0 to 2 are active and 3
        // and 4 are hidden.
        for (int index = 0; index < m_stars.Length; ++index)
            m_stars[index].SetActive((index < data.m_starLevel));
        // The click handler is registered only on this path, so an entry built with null data
        // never calls m_callBack.
        TGCommonFunc.AddBtnMsg(m_heroGo, OnBtnMsg);
    }

    /// <summary>
    /// Reuses the existing entry for new data; null data only hides it and keeps the previous
    /// m_cardId, so SetSelected can still match that old id.
    /// </summary>
    public void SetCardData(CardInfoHeroData data)
    {
        if (m_heroGo == null)
            return;
        m_heroGo.SetActive(data == null ? false : true);
        if (data == null)
            return;
        m_cardId = data.m_cardID;
        m_qualityBox.spriteName = data.m_qualityBox;
        // Unlike the constructor, both arrow sprites are assigned here without a check.
        m_leftArrow.spriteName = m_rightArrow.spriteName = data.m_arrow;
        m_icon.spriteName = data.m_icon;
        m_level.text = data.m_level;
        for (int index = 0; index < m_stars.Length; ++index)
            m_stars[index].SetActive((index < data.m_starLevel));
        // Asks the grid to lay out again on its next update, since stars were just switched on or
        // off.
        m_grid.repositionNow = true;

        m_heroGo.SetActive(data == null ? false : true);
    }

    /// <summary>
    /// Shows the selection marker only on the entry whose current card id equals selectCardID;
    /// every other entry is cleared.
    /// </summary>
    public void SetSelected(int selectCardID)
    {
        m_selected.SetActive(selectCardID == m_cardId);
    }

    private void OnBtnMsg(GameObject go)
    {
        m_callBack(m_cardId);
    }

    /// <summary>
    /// The star objects are children of m_heroGo, so destroying m_heroGo removes them too; the
    /// array entries are only nulled.
    /// </summary>
    public void Destroy()
    {
        m_selected = null;
        m_qualityBox = null;
        m_leftArrow = null;
        m_rightArrow = null;
        m_icon = null;
        m_level = null;
        m_grid = null;
        m_callBack = null;
        if (m_stars != null)
            for (int i = 0; i < m_stars.Length; i++)
                m_stars[i] = null;
        Object.Destroy(m_heroGo);
        m_heroGo = null;
    }
}

/// <summary>
/// One equipment slot on the card panel: it shows either a quality frame with the item or a plus
/// marker, an optional second sprite, a level label and an equip light effect.
/// </summary>
public class CardInfoEquipmentUI
{
    private GameObject m_equipmentGo;
    private UISprite m_qualityBox;
    private UISprite m_plus;
    private UISprite m_itemIcon;
    private UILabel m_equipInfo;
    
    ///让+动起来
    private TweenAlpha m_tweenAlpha;
    ///光波
    private GameObject m_particle;
    private UILabel m_level;
    private UISprite m_itemNum;
    



    /// <summary>
    /// If the prefab cannot be instantiated the constructor returns early and every field stays
    /// null.
    /// </summary>
    public CardInfoEquipmentUI(string goName, Vector3 localpos, GameObject parent, UIMsgDelegate callBack)
    {
        m_equipmentGo = PubMethod.GetInstanceGObyPath(@"CardInfoSys/Equipment", parent);
        if (m_equipmentGo == null)
            return;
        // The GameObject name matters: CardLeftPanelUI.OnClickEquipment maps this name back to an
        // EEquipIndex.
        m_equipmentGo.name = goName;
        m_equipmentGo.transform.localPosition = localpos;
        m_qualityBox = TGCommonFunc.GetComponentByName<UISprite>(m_equipmentGo, "Sprite_QualityBox");
        m_itemNum = TGCommonFunc.GetComponentByName<UISprite>(m_equipmentGo, "ItemNum");
        m_itemIcon = TGCommonFunc.GetComponentByName<UISprite>(m_equipmentGo, "Sprite_ItemIcon");
        m_plus = TGCommonFunc.GetComponentByName<UISprite>(m_equipmentGo, "Sprite_Plus");
        m_equipInfo = TGCommonFunc.GetComponentByName<UILabel>(m_equipmentGo, "Label_EquipInfo");
        m_particle = TGCommonFunc.GetGameObjectByName(m_equipmentGo,"FXU_EquipLight");
        // The tween sits on the plus sprite, so it only animates the plus marker.
        m_tweenAlpha = m_plus.GetComponent<TweenAlpha>();
        TGCommonFunc.AddBtnMsg(m_equipmentGo, callBack);
        // Both the plus animation and the light effect start off; SetEquipmentData and
        // ShowEquipParticle turn them on.
        m_tweenAlpha.enabled = false;
        m_particle.SetActive(false);
        m_level = TGCommonFunc.GetComponentByName<UILabel>(m_equipmentGo, "Label_Level");
    }

    /// <summary>
    /// 数据绑定
    /// </summary>
    /// <param name="data"></param>
    public void SetEquipmentData(CardEquipmentData data)
    {
        // Null data hides the whole slot and leaves the rest of its widgets unchanged.
        m_equipmentGo.SetActive(data == null ? false : true);
        if (data == null)
            return;

        // m_showBox picks one of two looks: the quality frame with a full-alpha icon, or the plus
        // marker with a half-alpha icon.
        m_qualityBox.gameObject.SetActive(data.m_showBox);
        m_qualityBox.spriteName = data.m_qualityBox;

        m_plus.gameObject.SetActive(!data.m_showBox);
        m_equipInfo.gameObject.SetActive(true);
        m_plus.spriteName = data.m_plus;

        //图标
        m_itemIcon.atlas = data.m_itemIconAtlas;
        m_itemNum.atlas = data.m_itemIconAtlas;
        // The second sprite is optional; an empty or null name hides it instead of showing a blank
        // sprite.
        if (string.IsNullOrEmpty(data.m_itemLeftIcon))
        {
            m_itemNum.gameObject.SetActive(false);
        }
        else {
            m_itemNum.gameObject.SetActive(true);
            m_itemNum.spriteName = data.m_itemLeftIcon;
        }
        m_itemIcon.spriteName = data.m_itemIcon;

        //透明度
        float alpha = data.m_showBox ? 1.0f : 0.5f;
        m_itemIcon.alpha = alpha;
        m_itemNum.alpha = alpha;
        m_equipInfo.text = data.m_equipInfo; 

        // Only the "GreenPlus" marker pulses; value is reset to 1 so a tween that is now disabled
        // leaves the plus fully opaque.
        m_tweenAlpha.enabled = data.m_plus == @"GreenPlus" ? true : false;
        m_tweenAlpha.value = 1;

        // The level label is hidden for zero or negative levels, though its text is still set.
        m_level.gameObject.SetActive(data.m_level > 0);
        m_level.text = data.m_level.ToString();    
    }

    /// <summary>
    /// Used by CardLeftPanelUI.OnEquiped; it does not check m_particle for null, unlike
    /// HideEquipParticle below.
    /// </summary>
    public void ShowEquipParticle(bool setActive)
    {
        m_particle.SetActive(setActive);   
    }
   public void HideEquipParticle()
   {
       if (null != m_particle){
           m_particle.SetActive(false);     
       }
   }

    public void Destroy()
    {
        m_qualityBox = null;
        m_plus = null;
        m_itemIcon = null;
        m_equipInfo = null;

        m_tweenAlpha = null;
        m_particle = null;
        m_level = null;
        m_itemNum = null;
        Object.Destroy(m_equipmentGo);
        m_equipmentGo = null;
    }
}

/// <summary>
/// Left half of the card info screen: card name, aptitude, rank, star row, fragment slider, six
/// equipment slots, and a switchable hero list, all wired to an ICardInfoSystem.
/// </summary>
public class CardLeftPanelUI
{
    private const string m_leftPanelStr = @"CardInfoSys/CardInfoLeftPanel";
    private const string m_cardHeroesStr = @"CardHeros";
    private const string m_singleHeroStr = @"SingleHero";
    private const string m_heroesPanelStr = @"HeroesPanel";
    private const string m_cardNameStr = @"Label_CardName";
    private const string m_cardStarsStr = @"CardStars";
    private const string m_rankNameStr = @"Label_RankName";
    private const string m_rankUpBtnStr = @"Button_OfficialRankUp";
    private const string m_CardRankPanel = @"CardRankPanel";
    private const string m_rankUpCircleStr = @"Sprite_RankUpCircle";
    private const string m_tipStr = @"TipLable";
    private const string m_coinStr = @"Label_Coin";
    private const string m_cardStarUpGoStr = @"CardStarUp";
    private const string m_debrisSliderStr = @"Slider_Debris";
    private const string m_debrisLabelStr = @"Label_Debris";
    private const string m_addDebrisBtnStr = @"Button_AddDebris";
    private const string m_upStarBtnStr = @"Button_UpStar";
    private const string m_particleStr = @"GameObject";
    private const string m_heroesBtnStr = @"Button_Heroes";
    private const string m_rankUpParticleStr = @"FXU_ButEffect";
    private const string m_equipedStr = @"Sprite_Equiped";
    private const string m_animationStr = @"Animation";
    private const string m_renderTextureStr = @"RenderTexture";
    private const string m_rankUpStr = @"Label_RankUp";
    public const string m_qualityBoxStr = @"Sprite_QualityBox";
    public const string m_itemNumStr = @"ItemNum";
    public const string m_plusStr = @"Sprite_Plus";
    public const string m_itemIconStr = @"Sprite_ItemIcon";
    public const string m_equipInfoStr = @"Label_EquipInfo";
   
    /// <summary>
    /// Serves both ways: the constructor uses it to key each slot by EEquipIndex, and
    /// OnClickEquipment uses it to turn a clicked slot's name back into an index.
    /// </summary>
    private Dictionary<string, EEquipIndex> m_equipIndexDic = new Dictionary<string, EEquipIndex>()
    {
        {@"Equipment0",EEquipIndex.EII_Equip1},
        {@"Equipment1", EEquipIndex.EII_Equip2},
        {@"Equipment2",EEquipIndex.EII_Equip3},
        {@"Equipment3",EEquipIndex.EII_Equip4},
        {@"Equipment4",EEquipIndex.EII_Equip5},
        {@"Equipment5",EEquipIndex.EII_Equip6},        
    };
    /// <summary>
    /// Local positions for slot numbers 0 to 5, looked up with the same number used in the
    /// "Equipment{i}" name.
    /// </summary>
    private Dictionary<int, Vector3> m_equipVectorDic = new Dictionary<int, Vector3>()
    {
        {0,new Vector3(-15,-228,0)},
        {1,new Vector3(-15,-337.6f,0)},
        {2,new Vector3(94.5f,-337.6f,0)},
        {3,new Vector3(555.3f,-227.1f,0)},
        {4,new Vector3(557.5f,-337.3f,0)},
        {5,new Vector3(451.5f,-337.4f,0)},      
    };

    private GameObject m_leftPanelGo;
    private GameObject m_cardHeroesGo;
    private GameObject m_singleHeroGo;
    private GameObject m_heroesPanelGo;
    private GameObject m_cardStarUpGo;
    private GameObject m_upStarBtn;

    private UILabel m_cardName;
    private UILabel AptitudesLabel;
    private UILabel m_rankName;
    private UILabel m_debrisLabel;
    private UISprite m_saleIcon;
    private UILabel m_rankUp;
    private UISprite m_rankUpCircle;
    private UILabel m_tipDes;
    private UILabel m_Label_Coin;
    private UISlider m_debrisSlider;

    private List<UISprite> m_cardStarsList;
    private List<CardInfoHero> m_heroesList;
    /// <summary>
    /// Keyed by (int)EEquipIndex, not by slot number, so lookups from an EEquipIndex need only a
    /// cast.
    /// </summary>
    private Dictionary<int, CardInfoEquipmentUI> m_cardEquipmentDic;
    private ICardInfoSystem m_callBack;
    private GameObject m_animationGo;
    /// <summary>
    /// -1 until ShowAnimationGo starts a timer; DestroyUI passes whatever id is stored here to
    /// KillTimer.
    /// </summary>
    private int m_timerID = -1;
    /// <summary>
    /// Cleared while the star-up animation plays; most click handlers return early while it is
    /// false.
    /// </summary>
    private bool m_canClick = true;
    System.Action m_animCallBack;

    //按钮提示动态
    private TweenRotation m_tweenRot;
    ///光波
    private GameObject m_particle;
    /// <summary>
    /// 转升
    /// </summary>
    private GameObject m_upgrade;

    /// <summary>
    /// Every child lookup below is by name, so the prefab at m_leftPanelStr must contain each named
    /// object.
    /// </summary>
    public CardLeftPanelUI(GameObject parent, ICardInfoSystem callBack, List<CardInfoHeroData> heroDataList, Material material, CardInfoSysFuncType type)
    {
        m_callBack = callBack;
        m_leftPanelGo = PubMethod.GetInstanceGObyPath(m_leftPanelStr, parent);

        m_upgrade = TGCommonFunc.GetGameObjectByName(m_leftPanelGo, "FXU_UpGrad");
        m_upgrade.SetActive(false);


        m_cardHeroesGo = TGCommonFunc.GetGameObjectByName(m_leftPanelGo, m_cardHeroesStr);
        m_singleHeroGo = TGCommonFunc.GetGameObjectByName(m_leftPanelGo, m_singleHeroStr);
        m_heroesPanelGo = TGCommonFunc.GetGameObjectByName(m_leftPanelGo, m_heroesPanelStr);

        var cardRankPanel = TGCommonFunc.GetGameObjectByName(m_leftPanelGo, m_CardRankPanel);

        var rankUpBtn = TGCommonFunc.GetGameObjectByName(m_leftPanelGo, m_rankUpBtnStr);

        var addDebrisBtn = TGCommonFunc.GetGameObjectByName(m_leftPanelGo, m_addDebrisBtnStr);

        m_upStarBtn = TGCommonFunc.GetGameObjectByName(m_leftPanelGo, m_upStarBtnStr);
        // The light effect is found under the up-star button, not under the panel root.
        m_particle = TGCommonFunc.GetGameObjectByName(m_upStarBtn, @"GameObject");
        m_particle.SetActive(false);


        var addMasterFragmentBtn = TGCommonFunc.GetGameObjectByName(m_leftPanelGo, "Button_MasterFragment");

        var heroesBtn = TGCommonFunc.GetGameObjectByName(m_leftPanelGo, m_heroesBtnStr);

        UITexture texture = TGCommonFunc.GetComponentByName<UITexture>(m_leftPanelGo, m_renderTextureStr);
        // The supplied material is shown through the panel's render texture widget.
        texture.material = material;

        m_cardStarUpGo = TGCommonFunc.GetGameObjectByName(m_leftPanelGo, m_cardStarUpGoStr);

        m_cardName = TGCommonFunc.GetComponentByName<UILabel>(m_leftPanelGo, m_cardNameStr);
        AptitudesLabel = TGCommonFunc.GetComponentByName<UILabel>(m_leftPanelGo, "AptitudesLabel");


        m_rankName = TGCommonFunc.GetComponentByName<UILabel>(m_leftPanelGo, m_rankNameStr);
        m_tipDes = TGCommonFunc.GetComponentByName<UILabel>(m_leftPanelGo, m_tipStr);
        m_Label_Coin = TGCommonFunc.GetComponentByName<UILabel>(m_leftPanelGo, m_coinStr);
        m_debrisLabel = TGCommonFunc.GetComponentByName<UILabel>(m_leftPanelGo, m_debrisLabelStr);
        m_rankUpCircle = TGCommonFunc.GetComponentByName<UISprite>(m_leftPanelGo, m_rankUpCircleStr);

        m_debrisSlider = TGCommonFunc.GetComponentByName<UISlider>(m_leftPanelGo, m_debrisSliderStr);

        m_rankUp = TGCommonFunc.GetComponentByName<UILabel>(m_leftPanelGo, m_rankUpStr);
        m_saleIcon = TGCommonFunc.GetComponentByName<UISprite>(m_leftPanelGo, @"Sprite_SaleIcon");

        m_animationGo = TGCommonFunc.GetGameObjectByName(m_leftPanelGo, m_animationStr);

        m_tweenRot = m_rankUpCircle.GetComponent<TweenRotation>();
        
        m_cardStarsList = new List<UISprite>();
        var cardStarsGo = TGCommonFunc.GetGameObjectByName(m_leftPanelGo, m_cardStarsStr);
        int children = cardStarsGo.transform.childCount;
        UISprite starSprite = null;
        // Children without a UISprite are skipped, so a list index can differ from the child
        // index.
        for (int i = 0; i < children; i++)
        {
            starSprite = cardStarsGo.transform.GetChild(i).GetComponent<UISprite>();
            if (starSprite != null)
                m_cardStarsList.Add(starSprite);
        }

        m_cardEquipmentDic = new Dictionary<int, CardInfoEquipmentUI>();
        string goName = string.Empty;
        var equipmentsPanel = TGCommonFunc.GetGameObjectByName(m_leftPanelGo, @"Equipments");
        CardInfoEquipmentUI equipUI = null;
        // Builds exactly six slots; the count must agree with the entries of m_equipIndexDic and
        // m_equipVectorDic, or the dictionary lookups throw.
        for (int i = 0; i < 6; i++)
        {
            goName = string.Format(@"Equipment{0}", i);
            equipUI = new CardInfoEquipmentUI(goName, m_equipVectorDic[i], equipmentsPanel, OnClickEquipment);
            m_cardEquipmentDic.Add((int)m_equipIndexDic[goName], equipUI);
        }
  
        m_heroesList = new List<CardInfoHero>();
        CardInfoHero heroInfo = null;
        for (int i = 0; i < heroDataList.Count; ++i)
        {
            // Each hero entry forwards its card id to callBack.OnHeroesBtn when clicked.
            heroInfo = new CardInfoHero(m_heroesPanelGo, heroDataList[i], (int cardID) =>
            {
                callBack.OnHeroesBtn(cardID);
            }, @"CardInfoSys/CardHero");
            m_heroesList.Add(heroInfo);
        }
       
        TGCommonFunc.AddBtnMsg(heroesBtn, OnHeroesBtn);//英雄按钮

        TGCommonFunc.AddBtnMsg(rankUpBtn, OnRankUpBtn);//转升按钮/

        TGCommonFunc.AddBtnMsg(addDebrisBtn, OnAddDebrisBtn);//合成按钮

        TGCommonFunc.AddBtnMsg(m_upStarBtn, OnUpStarBtn);//升星按钮

        

        TGCommonFunc.AddBtnMsg(addMasterFragmentBtn, OnMasterFragmentBtn);

        // The equipment case hides the star-up section, the rank panel, all equipment slots and
        // the hero toggle button.
        if (type == CardInfoSysFuncType.EquipCase)
        {
            m_cardStarUpGo.SetActive(false);
            cardRankPanel.SetActive(false);
            equipmentsPanel.SetActive(false);
            heroesBtn.SetActive(false);
        }
        // The panel always starts on the single hero view with no animation playing and the rank
        // circle still.
        m_cardHeroesGo.SetActive(false);
        m_singleHeroGo.SetActive(true);
        m_animationGo.SetActive(false);
        m_tweenRot.enabled = false;
        m_canClick = true;
    }



    /// <summary>
    /// data.m_cardEquipmentDic must hold a key for every slot key, or the dictionary indexer throws
    /// KeyNotFoundException; a null value for a key just hides that slot.
    /// </summary>
    public void SetLeftPanelData(CardInfoLeftPanelData data, CardInfoSysFuncType type)
    {
        if (type != CardInfoSysFuncType.EquipCase)
        {
            // Leader cards do not show the star-up section.
            m_cardStarUpGo.SetActive(!data.m_leaderCard);
            //////转升按钮动态按钮
            if (data.m_rankUpCircle >= 1)
            {
                m_tweenRot.enabled = true;
            }
            else
            {
                m_tweenRot.enabled = false;
                m_rankUpCircle.transform.rotation =Quaternion.identity;
            }
            //////转升按钮动态按钮
        }
        m_upgrade.SetActive(false);
        m_cardName.text = data.m_cardName;
        AptitudesLabel.text = data.Aptitudes.ToString();
        m_rankName.text = data.m_rankName;
        m_debrisLabel.text = data.m_debrisLabel;
        m_rankUpCircle.fillAmount = data.m_rankUpCircle;
        m_saleIcon.spriteName = data.m_saleIcon;

        m_debrisSlider.value = data.m_debrisSliderValue;

        // The effect on the up-star button shows once the fragment slider is full, for example 30
        // of 30 fragments gives 1.
        m_particle.SetActive(data.m_debrisSliderValue >= 1f);
  
            // At maximum stars the up-star button is hidden entirely.
            m_upStarBtn.SetActive(!data.m_isMaxStar);

        for (int i = 0; i < m_cardStarsList.Count; ++i)
        {
            m_cardStarsList[i].spriteName = data.m_starIcon;
            // For example, m_starCount 2 with five star sprites shows the first two, all using
            // m_starIcon.
            m_cardStarsList[i].gameObject.SetActive(i < data.m_starCount);
        }
        bool equmped = true;
        if (m_cardEquipmentDic != null)
        {
            var enumerator = m_cardEquipmentDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                enumerator.Current.Value.SetEquipmentData(data.m_cardEquipmentDic[enumerator.Current.Key]);
                var temp = data.m_cardEquipmentDic[enumerator.Current.Key];
                if (temp != null)
                {
                    if (temp.m_equiped)
                        continue;
                }
                equmped = false;
            }
        }

        // Resetting the data also hides any running animation object and restores the rank-up
        // label text.
        m_animationGo.SetActive(false);
        m_rankUp.text = @"晋升";
    }

    /*
    英雄转升条件
    <param name="_level">等级需求</dram>
    <param name="_bool">是否等级满足</dram>
    <param name="cost_coin_">消耗金币数</dram>
    */
    public void SetLevel(int _level,bool _bool,int cost_coin_)
    {
        // When _bool is true the tip shows the level requirement and the coin cost is hidden;
        // otherwise the coin cost is shown and the tip hidden.
        if (_bool)
        {
            m_tipDes.gameObject.SetActive(true);
            m_tipDes.text = string.Format(@"等级需求{0}", _level);
            m_Label_Coin.gameObject.SetActive(false);
        }
        else
        {
            m_tipDes.gameObject.SetActive(false);
            m_Label_Coin.gameObject.SetActive(true);
            m_Label_Coin.text = cost_coin_.ToString();
        }
    }
    /// <summary>
    /// 英雄选择界面
    /// </summary>
    /// <param name="heroDataList"></param>
    public void SetHeroDataList(List<CardInfoHeroData> heroDataList)
    {
        // Entries are created only in the constructor, so a list of a different length is ignored
        // and nothing is updated.
        if (m_heroesList.Count != heroDataList.Count)
            return;
        for (int i = 0; i < heroDataList.Count; i++)
        {
            m_heroesList[i].SetCardData(heroDataList[i]);
        }
    }

    /// <summary>
    /// Plays the animation object, blocks gated clicks, and calls callBack once the timer finishes;
    /// a later call replaces the stored callback.
    /// </summary>
    public void ShowAnimationGo(System.Action callBack)
    {
        m_animCallBack = callBack;
        m_canClick = false;
        m_animationGo.SetActive(true);

        // After 1.5 seconds OnAnimationEnd re-enables clicks and hides the animation object.
        m_timerID = TimerHelper.SetTimer(OnAnimationEnd, 1.5f);
    }

    public void SetSelectHeroInfo(int cardID)
    {
        for (int i = 0; i < m_heroesList.Count; ++i)
            m_heroesList[i].SetSelected(cardID);
    }

    /// <summary>
    /// Only stops the pending animation timer; Destroy is what releases the UI objects.
    /// </summary>
    public void DestroyUI()
    {
        TimerHelper.KillTimer(m_timerID);
    }

    public void OnEquiped(EEquipIndex index)
    {
        // Lights the given slot and restarts the upgrade effect by switching it off then on, so
        // its enable-time playback begins again even when it was already active.
        m_cardEquipmentDic[(int)index].ShowEquipParticle(true);
        m_upgrade.SetActive(false);
        m_upgrade.SetActive(true);
    }
    public void OnEquiped(List<EEquipIndex> list)
    {
        if (m_cardEquipmentDic != null)
        {
            var enumerator = m_cardEquipmentDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // A slot's light is on exactly when its index is in list, so slots not listed are
                // switched off.
                enumerator.Current.Value.ShowEquipParticle( (list.Contains((EEquipIndex)enumerator.Current.Key) ));
            }
        }
    }
    public void OnStarUp()
    {
        m_upgrade.SetActive(false);
        m_upgrade.SetActive(true);
    }
    public void HideEquiped()
    {
        if (m_cardEquipmentDic != null)
        {
            var enumerator = m_cardEquipmentDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.Value != null)
                {
                    enumerator.Current.Value.HideEquipParticle();
                }
            }
        }
    }

    /// <summary>
    /// Runs from the timer; m_canClick is restored first, so the callback can already be followed
    /// by clicks. The callback is not cleared after running.
    /// </summary>
    private void OnAnimationEnd()
    {
        m_canClick = true;
        if (m_animationGo != null)
            m_animationGo.SetActive(false);
        if (m_animCallBack != null)
            m_animCallBack();
    }


    #region UI event
    /// <summary>
    /// This handler is not gated by m_canClick, so rank-up clicks pass through during the
    /// animation.
    /// </summary>
    private void OnRankUpBtn(GameObject go)
    {
        m_callBack.OnRankUpBtn();
    }

    private void OnAddDebrisBtn(GameObject go)
    {
        if (!m_canClick)
            return;

        m_callBack.OnAddDebrisBtn();
    }

    /// <summary>
    /// 升星按钮
    /// </summary>
    /// <param name="go"></param>
    private void OnUpStarBtn(GameObject go)
    {
        if (!m_canClick)
            return;

        m_callBack.OnUpStarBtn();
        
    }

    /// <summary>
    /// 武将选择
    /// </summary>
    /// <param name="go"></param>
    private void OnHeroesBtn(GameObject go)
    {
        if (!m_canClick)
            return;

        // The toggle's current value picks the view: true shows the hero list and hides the single
        // hero, false does the reverse.
        UIToggle toggle = go.GetComponent<UIToggle>();
        m_cardHeroesGo.SetActive(toggle.value);
        m_singleHeroGo.SetActive(!toggle.value);
        m_callBack.OnShowHeroesBtn(toggle.value);
    }

    private void OnClickEquipment(GameObject go)
    {
        if (!m_canClick)
            return;
        // Only GameObjects named like the six slots are forwarded; any other name is ignored.
        if (m_equipIndexDic.ContainsKey(go.name))
        {
            EEquipIndex index = m_equipIndexDic[go.name];
            m_callBack.OnClickEquipment(index);
        }
    }

    /// <summary>
    /// Ui 侧 链接碎片event
    /// </summary>
    /// <param name="go"></param>
    private void OnMasterFragmentBtn(GameObject go)
    {
        if (!m_canClick)
            return;
        if (null != m_callBack)
        {
            //显示界面，CardMasterFragmentUI仅负责显示页面
            //跳转及点击逻辑还是书写CardInfoSys
            m_callBack.OnShowMasterFragmentUI();
        }
    }


    #endregion

    /// <summary>
    /// Child views are destroyed before the root panel, and both lookup dictionaries are cleared,
    /// so the instance cannot be used again; stopping the animation timer is left to DestroyUI.
    /// </summary>
    public void Destroy()
    {
        m_equipIndexDic.Clear();
        m_equipVectorDic.Clear();
        m_cardHeroesGo = null;
        m_singleHeroGo = null;
        m_heroesPanelGo = null;
        m_cardStarUpGo = null;
        m_upStarBtn = null;

        m_cardName = null;
        AptitudesLabel = null;
        m_rankName = null;
        m_debrisLabel = null;
        m_saleIcon = null;
        m_rankUp = null;
        m_rankUpCircle = null;
        m_tipDes = null;
        m_Label_Coin = null;

        m_debrisSlider = null;

        for (int i = 0; i < m_cardStarsList.Count; i++)
        {
            m_cardStarsList[i] = null;
        }
        m_cardStarsList.Clear();
        for (int i = 0; i < m_heroesList.Count; i++)
        {
            m_heroesList[i].Destroy();
            m_heroesList[i] = null;
        }
        m_heroesList.Clear();
        if (m_cardEquipmentDic != null)
        {
            var enumerator = m_cardEquipmentDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                enumerator.Current.Value.Destroy();
            }
            m_cardEquipmentDic.Clear();
            m_cardEquipmentDic = null;
        }
        m_animationGo = null;
        m_tweenRot = null;
        m_particle = null;
        m_upgrade = null;



        Object.Destroy(m_leftPanelGo);
        m_leftPanelGo = null;
    }
}


/// <summary>
/// Fragment progress for a card: the item data for the master fragment and the card's own fragment,
/// a count label and a slider ratio.
/// </summary>
public class CardMasterFragmentData
{
    public ItemNormalData m_masterFragmentData;
    public ItemNormalData m_cardFragmentData;
    public string m_debrisLabel;
    public float m_debrisSlider;
    public CardMasterFragmentData(int masterFragmentID, int cardID)
    {
        // If the card is not in the card bag the constructor returns early, leaving every field
        // null and m_debrisSlider at 0.
        var data = game_client_.card_bag_.getGameCard(cardID);       
        if (data == null)
            return;
        var cardFragmentID = data.card_data_.fragment_id_;

        m_masterFragmentData = PubMethod.GetItemNormalData(masterFragmentID);
        m_cardFragmentData = PubMethod.GetItemNormalData(cardFragmentID);

        // Both item data objects have their names blanked.
        m_masterFragmentData.ItemName = m_cardFragmentData.ItemName = string.Empty;//空名字

        m_debrisLabel = string.Empty;

        SCardStarData starData = EldaRaCore.GetCardStarData(data.game_card_.card_star_level_);

        // The fragment id is narrowed to ushort for the item count lookup.
        float debrisHad = game_client_.item_bag_.getItemCount((ushort)cardFragmentID);

        float debrisTotal = 0.0f;

        if (starData != null)
        {
            // The total is the fragment count for the next star level; without star data it stays
            // 0.
            debrisTotal = starData.next_fragment_num_;//总量
        }

        // Both values are passed in as strings, so the label shows their plain float text, for
        // example 12 and 30 give "12/30".
        m_debrisLabel = string.Format("{0:N0}/{1:N0}", debrisHad.ToString(), debrisTotal.ToString());

        //slider
            m_debrisSlider = 1;
            // The ratio is only computed for a nonzero total; for example 12 of 30 gives 0.4, and
            // a total of 0 leaves the slider at 1.
            if(debrisTotal != 0)
            {
                m_debrisSlider = (debrisHad / debrisTotal);                
            }

    }

}
