/*
 * Builds the respawn panel once its prefabs are loaded. The constructor asks the asset bundle pool
 * for both paths in pathList. CallbackSa stores the loaded objects in m_TempDic and keeps the
 * panel prefab, then calls Init. Init instantiates the panel under the UI camera, wires the close
 * button and opens it. Open fills the grid with one RespawnUnitUI row per unit of the owning
 * system. A click on a dead row asks its unit to respawn. When a revive card succeeds,
 * HandleExpeditionReviveCard switches the matching rows to the alive look. Closing hides the panel
 * and asks the system to refresh its UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExpeditionRespawnPanel
{
    #region 继承变量
    /// <summary>
    /// Owning system: Open reads its _respawnUnits list, and closing the panel calls its RefreshUI.
    /// </summary>
    private ExpeditionSys m_system;
    #endregion

    #region 可使用变量
    #region 内部引用
    /// <summary>
    /// Rows currently on screen. HandleExpeditionReviveCard matches them by card id, and OnBtnClick
    /// matches them by GameObject.
    /// </summary>
    private List<RespawnUnitUI> _respawnUnitUIList = new List<RespawnUnitUI>();
    #endregion

    #region 外部引用
    /// <summary>
    /// Holds the loaded prefab after CallbackSa. Init then replaces it with the instantiated copy,
    /// which Show toggles and Destroy removes.
    /// </summary>
    private GameObject _gameObject;
    private GameObject _closeObject;
    private UIGrid _respawnGrid;
    private UILabel _itemCountLabel;
    #endregion
    #region 预设
    /// <summary>
    /// The order is relied on: index 0 is the panel prefab and index 1 is the row prefab, both used
    /// as keys into m_TempDic.
    /// </summary>
    private string[] pathList = new string[] {
        "ExpeditionSys/ExpeditionRespawn",
        "ExpeditionSys/RespawnUnit",
    };  
    /// <summary>
    /// Filled only by CallbackSa. SetRespawnUnits reads the row prefab from it, so rows can only be
    /// built after loading has delivered.
    /// </summary>
    private Dictionary<string, Object> m_TempDic;
    #endregion
    #endregion
    #region 构造函数
    public ExpeditionRespawnPanel(ExpeditionSys system)
    {
        m_system = system;
        // The panel is not built here. It only comes into being when CallbackSa is invoked with
        // the loaded objects.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundlesByPathList(pathList, CallbackSa);
    }
    #endregion
    void Init()
    {
        // If the panel prefab was not among the loaded objects, nothing is instantiated and the
        // panel is never opened.
        if (_gameObject == null)
        {
            return;
        }
        GameObject ui_canvas = EldaRaCore.GetIntance().GetUICameraGO();
        // From here on _gameObject refers to the live instance, not the prefab.
        _gameObject = NGUITools.AddChild(ui_canvas, _gameObject);

        _closeObject = TGCommonFunc.GetGameObjectByName(_gameObject, "Btn_BG");
        TGCommonFunc.AddBtnMsg(_closeObject, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.SELECT_BUTTON);
        _respawnGrid = TGCommonFunc.GetComponentByName<UIGrid>(_gameObject, "Grid");
        _itemCountLabel = TGCommonFunc.GetComponentByName<UILabel>(_gameObject, "ItemCount");

        // The panel opens as soon as it is built, with no separate call needed.
        Open();
    }
    //装载对象回掉
    public void CallbackSa(Dictionary<string, Object> Dic, AssetBundlePool.FailureHandler _FailureHandler, params object[] _param)
    {
        // A null or empty result returns before anything is stored, so m_TempDic keeps its
        // previous value.
        if (Dic == null || Dic.Count <= 0)
        {
            return;
        }
        m_TempDic = Dic;
        Object data;
        if (m_TempDic.TryGetValue(pathList[0], out data))
        {
            _gameObject = data as GameObject;
        }
        Init();
    }
    #region 打开WINDOW方法
    /// <summary>
    /// 打开窗口逻辑
    /// </summary>
    public void Open()
    {
        Show(true);
        // Rows always come from the system's current unit list at the moment of opening.
        SetRespawnUnits(m_system._respawnUnits);
    }
    #endregion
    public void SetRespawnUnits(List<ExpeditionSys.RespawnUnit> respawnUnits)
    {
        // Old rows and their wrappers are removed first, so repeated calls never stack rows or
        // leave stale entries for the click and revive lookups.
        DestroyGridchild();
        for (int i = 0; i < respawnUnits.Count; ++i)
        {
            GameObject obj = null;
            Object dataObj;
            // When the row prefab is missing, obj stays null and RespawnUnitUI instantiates the
            // row from its path instead.
            if (m_TempDic.TryGetValue(pathList[1], out dataObj))
            {
                obj = dataObj as GameObject;
            }
            RespawnUnitUI ui = new RespawnUnitUI(respawnUnits[i], obj);
            _respawnUnitUIList.Add(ui);
            _respawnGrid.AddChild(ui.gameObject.transform);
            // Row clicks go to the same OnBtnClick as the close button, which tells them apart by
            // GameObject.
            TGCommonFunc.AddBtnMsg(ui.gameObject, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.SELECT_BUTTON);
            //对item个数进行统计，当个数少于6时，不滑动
            if (respawnUnits.Count < 6)
            {
                // Dragging depends on the total count, not on the row. With 5 units every row has
                // dragging switched off; with 6 or more it stays on for all rows.
                ui.gameObject.GetComponent<UIDragScrollView>().enabled = false;
            }
        }

        // Lays out the grid once, after every row has been added.
        _respawnGrid.Reposition();

        // Shows the number of revive items the player holds, taken from the static ExpeditionSys
        // counter.
        _itemCountLabel.text = ExpeditionSys.GetRespawnItemCount().ToString();
    }
    /// <summary>
    /// 处理复活卡复活成功逻辑
    /// </summary>
    /// <param name="cardId"></param>
    public void HandleExpeditionReviveCard(int cardId)
    {
        // The count is refreshed first because a card has just been used.
        _itemCountLabel.text = ExpeditionSys.GetRespawnItemCount().ToString();
        for (int i = 0; i < _respawnUnitUIList.Count; ++i)
        {
            // Every row whose unit holds this card is switched. Both the row's look and the unit's
            // own state are set to alive.
            if (_respawnUnitUIList[i].Unit.IsThisCard(cardId))
            {
                _respawnUnitUIList[i].ReturnAlive();
                _respawnUnitUIList[i].Unit.ReturnAlive();
            }
        }
    }

    private void OnBtnClick(GameObject go)
    {
        // close
        if (go == _closeObject)
        {
            // Closing hides the panel rather than destroying it, and returns so the row loop is
            // skipped.
            Show(false);
            m_system.RefreshUI();
            return;
        }
        // unit
        for (int i = 0; i < _respawnUnitUIList.Count; ++i)
        {
            if (_respawnUnitUIList[i].gameObject == go)
            {
                // Respawn does nothing for a unit that is already alive.
                _respawnUnitUIList[i].Respawn();
            }
        }
    }

    public void Show(bool isShow)
    {
        _gameObject.SetActive(isShow);
    }
    public void DestroyGridchild()
    {
        //重新刷新数据
        _respawnUnitUIList.Clear();
        if (_respawnGrid != null)
        {
            // Always takes child 0 and destroys it immediately, so childCount drops on each pass.
            // A deferred Destroy would leave the count unchanged and the loop would not end.
            while (_respawnGrid.transform.childCount > 0)
            {
                GameObject go = _respawnGrid.transform.GetChild(0).gameObject;
                go.SetActive(false);
                GameObject.DestroyImmediate(_respawnGrid.transform.GetChild(0).gameObject);
            }
        }
    }
    public void Destroy()
    {
        // Rows are children of the grid inside the panel, so they are removed along with it.
        GameObject.Destroy(_gameObject);
        _gameObject = null;
    }
    /// <summary>
    /// One unit row. It shows the card icon, greyed while the unit is dead, along with the card
    /// level and star sprites. It also forwards respawn requests to its unit.
    /// </summary>
    private class RespawnUnitUI
    {
        public GameObject gameObject { get; private set; }
        private ExpeditionSys.RespawnUnit _unit;
        /// <summary>
        /// Filled from the children of the Stars grid in child order. Update shows or hides them by
        /// position.
        /// </summary>
        private List<UISprite> _stars = new List<UISprite>();
        private UISprite _quality;
        private UISprite _icon;
        private UILabel _lv;
        private UIGrid _starGrid;
        private UISprite _dead;
        private UISprite _alive;
        private readonly int _numStarMax = 5;
        public RespawnUnitUI(ExpeditionSys.RespawnUnit unit, GameObject obj = null)
        {
            GameObject ui_canvas = EldaRaCore.GetIntance().GetUICameraGO();
            if (obj == null)
            {
                // Fallback when no prefab object was passed in: the row is instantiated by path
                // under the UI camera.
                gameObject = PubMethod.GetInstanceGObyPath("ExpeditionSys/RespawnUnit", ui_canvas);
            }
            else
            {
                gameObject = obj;
                // Instantiates the passed prefab. SetRespawnUnits then moves the copy into the
                // panel's grid with AddChild.
                gameObject = NGUITools.AddChild(ui_canvas, gameObject);
            }
            _quality = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_QualityBox");
            _icon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Icon");
            _lv = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_CardLevel");
            _starGrid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Stars");
            _dead = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Dead");
            _alive = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Alive");
            for (int i = 0; i < _starGrid.transform.childCount; ++i)
            {
                UISprite star = _starGrid.transform.GetChild(i).GetComponent<UISprite>();
                _stars.Add(star);
            }
            // New rows start out as dead: the alive mark is hidden and the icon is greyed; rows
            // for units already alive are switched to the alive look below.
            _alive.gameObject.SetActive(false);
            // The Unit setter runs Update, which needs _stars and the widgets found above, so this
            // must come after them.
            Unit = unit;
            SetIcon(true);
            // Only units already alive switch to the alive look; dead units keep the grey icon.
            if (_unit.IsAlive)
            {
                ReturnAlive();
            }
        }
        void SetIcon(bool isGray)
        {
            if (_icon == null)
            {
                return;
            }
            // isGray picks the grey variant of the card's atlas; the sprite name stays the same
            // either way.
            _icon.atlas = PubMethod.GetAtlasByAtlasName(_unit.Card.card_data_.atlasName_, false, isGray);
            _icon.spriteName = _unit.Card.card_data_.cardIcon_;
        }
        public void Update()
        {
            _lv.text = _unit.Card.game_card_.card_level_.ToString();
            string name = string.Empty;
            int count = 0;
            // Gives the number of stars to show and their sprite name. For example, a count of 3
            // over 5 star children shows stars 0 to 2 and hides 3 and 4, and all five get the same
            // sprite name.
            PubMethod.GetShowStarInfo(_unit.Card.game_card_.card_star_level_, out count, out name);
            for (int j = 0; j < _stars.Count; ++j)
            {
                UISprite star = _stars[j];
                if (j < count)
                {
                    star.gameObject.SetActive(true);
                }
                else
                {
                    star.gameObject.SetActive(false);
                }
                star.spriteName = name;
            }
            // Asks the grid to lay out the visible stars again.
            _starGrid.repositionNow = true;
        }
        public void Respawn()
        {
            if (Unit.IsAlive)
            {
                return;
            }
            Unit.Respawn();
        }
        /// <summary>
        /// Changes only the row's look. HandleExpeditionReviveCard also marks the unit itself
        /// alive.
        /// </summary>
        public void ReturnAlive()
        {
            _dead.gameObject.SetActive(false);
            _alive.gameObject.SetActive(true);
            SetIcon(false);
        }

        /// <summary>
        /// Writes the quality, icon and level widgets directly, without going through the unit.
        /// </summary>
        public void SetUnit(string quality, string icon, string lv)
        {
            _quality.spriteName = quality;
            _icon.spriteName = icon;
            _lv.text = lv;
        }

        public ExpeditionSys.RespawnUnit Unit
        {
            get
            {
                return _unit;
            }
            // Assigning a unit always refreshes the level and stars through Update.
            set
            {
                _unit = value;
                Update();
            }
        }
    }
}
