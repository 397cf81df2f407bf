/*
 * Drives an item detail dialog built from three areas: a main panel describing one item, a
 * sub-dialog area that holds either a synthesis panel or a get-path panel, and a row of top boxes
 * marking the items opened so far. The constructor finds every widget by child name, pre-builds
 * four hidden top boxes from the prefab and wires all buttons. Every click goes out through the
 * single event callback as an EquipSyhthesisDialogEvent plus an optional payload. The caller
 * pushes display data back in with ShowMainPanel, ShowtSynthesisPanel, ShowGetPathPanel and
 * OnOpenNewTopDrag.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipSynthesisDialogUI
{
	/// <summary>
	/// These strings are child object names passed to the TGCommonFunc lookups, so they must match
	/// the dialog prefab's hierarchy exactly.
	/// </summary>
	private const string m_allSubPanelName = "Panel_AllSubDialog";
	private const string m_mainDialogPanelName = "Panel_MainDialog";
	private const string m_topDragPanelName = "Panel_TopDrag";

	private const string m_debrisIconName = "Sprite_DebrisIcon";
	private const string m_itemIconName = "Sprite_ItemIcon";
	private const string m_itemLabelName = "Label_ItemName";
	private const string m_itemCountName = "Label_ItemCount";
	private const string m_itemQualityName = "Sprite_ItemQuality";

	private const string m_infoContentLabel = "Label_InfoCotent";
	private const string m_infoContentLabel1 = "Label_InfoCotent1";
    private const string m_infoContentBgName = "DescripBg";
	private const string m_descripContetnLabel = "Label_DecripContent";
	private const string m_cardLevelLabel = "Label_CardLevel";

	private const string m_btnOpenSubName = "Btn_OpenSubDialog";
    private const string m_btnCenterName = "Btn_Center";
    private const string m_btnCenterLabelName = "Label_Center";
    private const string m_btnCloseSubName = "Btn_CloseSub";
    private const string m_btnCloseName = "Btn_Close";
    private const string m_btnBgCloseName = "Btn_CloseBg";
    private const string m_btnSynthesisEquipName = "Btn_SynthesisEquip";
    private const string m_btnGetPathBack = "Btn_GetPathBack";

    private const string m_openSubLabelName = "Label_OpenSubDialog";
    private const string m_backgroundStr = "Background";
    private const string m_descripBg = "DescripBg";

    /// <summary>
    /// Payload per event as sent below: item id or null for CenterClick; PathBoxData for PathClick;
    /// the synthesis panel's ItemSId for SynthesisEquip and OneKeySynth; the box's TopDragBoxData
    /// for TopDragBoxClick; EquipMaterialData for MaterialClick; null for Close, CloseSub,
    /// OpenSubDialog and PathBack.
    /// </summary>
    public enum EquipSyhthesisDialogEvent
    { 
        Close,
        CenterClick,

        PathClick,
        PathBack,

        CloseSub,
        OpenSubDialog,
        SynthesisEquip,

        TopDragBoxClick,
        MaterialClick,
        OneKeySynth,
    }
	
	/// <summary>
	/// Display values for the main panel, already formatted as strings by the caller; CanEquip only
	/// toggles whether the center button reacts to clicks.
	/// </summary>
	public class EquipSynthesisDialogData
	{
		public ItemNormalData DialogData;
		public ushort ItemSId;
		public bool IsDebris;
		public bool CanEquip;
		public string CenterBtnName;
        public string OpenSubBtnName;
        public UIAtlas UseAtlas;
        public string SpriteName;
        public string QualitySpriteName;
		public Color QualityColor;
        public string ItemName;
        public string ItemCount;
        public string Content1Descrip;
        public string Content2Descrip;
        public string Content2;
        public string NeedLevel;
        public string OpenSubBtnBg;
        public string CenterBtnBg;
        public string SynthesisBtnBg;
		public Color NeedLevelColor;
    }

    /// <summary>
    /// OpenIndex is the slot in the top row: 0 hides the box's arrow, and -1 means no slot is
    /// filled.
    /// </summary>
    public class TopDragBoxData
    {
        public int OpenIndex;
        public bool IsGetPath = false;
        public ushort ItemSId;
        public UIAtlas UseAtlas;
        public string SpriteName;
        public string QualitySpriteName;
        public bool IsDebris;
    }
    /// <summary>
    /// CanSynthesis picks the synthesis button sprite and sets CanFuse; CanOneKeySynth decides
    /// which of the two synthesis buttons stays visible.
    /// </summary>
    public class EquipSynthesisNeedData
    {
        public List<EquipMaterialData> MaterialList = new List<EquipMaterialData>();
        public ushort ItemSId = 0;
        public int SynthesisCost = 0;
        public string ItemName;
        public UIAtlas UseAtlas;
        public string SpriteName;
        public string QualitySpriteName;
        public bool CanSynthesis;
        public Color QualityColor;

        public bool CanOneKeySynth = false;
    }
    public class EquipMaterialData
    {
        public ushort ItemSId = 0;
        public UIAtlas UseAtlas;
        public string SpriteName;
        public Color QualityColor;
        public bool IsDebris;
        public string SynthesisNeedCount;
        public int m_itemCount;
        public int m_neeCount;
    }

	
	/// <summary>
	/// Maps button object names to the events OnBtnClick sends; both the background and the close
	/// button map to Close.
	/// </summary>
	private Dictionary<string, EquipSyhthesisDialogEvent> m_btnNameTypeDic;
	private System.Action<EquipSyhthesisDialogEvent, object> m_dialogEventCall;
    
    private GameObject m_allSubDialog;
    private GameObject m_mainDialog;
    private UISprite m_itemIcon;
    private UISprite m_desBG;
    private UILabel m_itemName;
    private UILabel m_itemCount;
    private UISprite m_itemQuality;
    private UILabel m_infoContent;
    private UILabel m_infoContent1;
    private UISprite m_infoContentBg;
    private UISprite m_openSubBtnBg;
    private UILabel m_descripContent;
    private UILabel m_cardLevel;

    private GameObject m_openSubBtn;
    private UILabel m_openSubLabel;
    private GameObject m_centerBtn;
    private UISprite m_centerBtnBg;
    private UILabel m_centerLabel;
    private GameObject m_debrisGO;
    private UISprite m_synthesisBtnBg;

    private GameObject m_oneKeySynthBtn;
    private GameObject m_synthBtn;

    private GameObject m_topDragGO;
    private UIGrid m_topDragTable;
    private GameObject m_topDragBoxPrefab;
    private List<TopDragBoxUI> m_topDragBoxList;

    private SynthesisSubPanel m_synthesisPanel;
    private GetPathSubPanel m_getPathPanel;

	private EquipSynthesisDialogData m_dialogData;

    private Vector3 m_mainPanelDefaultPos;
    private GameObject m_closeBtn;

    /// <summary>
    /// Height of the description background at construction, used as the base when ShowMainPanel
    /// grows it to fit the info text.
    /// </summary>
    private int m_defaultContent1Height;
	
    /// <summary>
    /// Holds the CanSynthesis of the last ShowtSynthesisPanel call and stays false until then.
    /// </summary>
    private bool m_canFuse;

    public bool CanFuse
    {
        get { return m_canFuse; }
    }
	
	/// <summary>
	/// When _isShowLable is false, both info labels and the description background are deactivated
	/// for the lifetime of this dialog.
	/// </summary>
	public EquipSynthesisDialogUI(GameObject dialogGO, GameObject topDragBoxPrefab, 
	                              System.Action<EquipSyhthesisDialogEvent, object> dialogEventCall, bool _isShowLable = true)
    {
        m_dialogEventCall = dialogEventCall;
        m_allSubDialog = TGCommonFunc.GetGameObjectByName(dialogGO, m_allSubPanelName);
        m_mainDialog = TGCommonFunc.GetGameObjectByName(dialogGO, m_mainDialogPanelName);
		
        // Saved so SetMainPanelToDefaultPos can return the main panel here after it has been
        // moved.
        m_mainPanelDefaultPos = m_mainDialog.transform.localPosition;

        // Each sub panel finds its own widgets under dialogGO and reports clicks to
        // OnMaterialClick or OnPathClick, which forward them as events.
        m_synthesisPanel = new SynthesisSubPanel(dialogGO, OnMaterialClick);
        m_getPathPanel = new GetPathSubPanel(dialogGO, OnPathClick);

        m_itemIcon = TGCommonFunc.GetComponentByName<UISprite>(m_mainDialog, m_itemIconName);
        m_desBG = TGCommonFunc.GetComponentByName<UISprite>(m_mainDialog, m_descripBg);
        m_itemName = TGCommonFunc.GetComponentByName<UILabel>(m_mainDialog, m_itemLabelName);
        m_itemCount = TGCommonFunc.GetComponentByName<UILabel>(m_mainDialog, m_itemCountName);
        m_itemQuality = TGCommonFunc.GetComponentByName<UISprite>(m_mainDialog, m_itemQualityName);
        m_infoContent = TGCommonFunc.GetComponentByName<UILabel>(m_mainDialog, m_infoContentLabel);
        m_infoContent1 = TGCommonFunc.GetComponentByName<UILabel>(m_mainDialog, m_infoContentLabel1);
        // Uses the same child name as m_desBG.
        m_infoContentBg = TGCommonFunc.GetComponentByName<UISprite>(m_mainDialog, m_descripBg);
        // Read before any text is set, so it is the bare background height without info text.
        m_defaultContent1Height = m_infoContentBg.height;
        m_descripContent = TGCommonFunc.GetComponentByName<UILabel>(m_mainDialog, m_descripContetnLabel);
        m_cardLevel = TGCommonFunc.GetComponentByName<UILabel>(m_mainDialog, m_cardLevelLabel);
        m_openSubBtn = TGCommonFunc.GetGameObjectByName(m_mainDialog, m_btnOpenSubName);
        m_openSubLabel = TGCommonFunc.GetComponentByName<UILabel>(m_openSubBtn, m_openSubLabelName);
        m_openSubBtnBg = TGCommonFunc.GetComponentByName<UISprite>(m_openSubBtn, m_backgroundStr);
        TGCommonFunc.AddBtnMsg(m_openSubBtn, OpenSubBtnClick);
        m_centerBtn = TGCommonFunc.GetGameObjectByName(m_mainDialog, m_btnCenterName);
        m_centerBtnBg = TGCommonFunc.GetComponentByName<UISprite>(m_centerBtn, m_backgroundStr);
        m_centerLabel = TGCommonFunc.GetComponentByName<UILabel>(m_centerBtn, m_btnCenterLabelName);
        m_debrisGO = TGCommonFunc.GetGameObjectByName(m_mainDialog, m_debrisIconName);

        m_topDragGO = TGCommonFunc.GetGameObjectByName(dialogGO, m_topDragPanelName);
        m_topDragTable = m_topDragGO.GetComponent<UIGrid>();
        m_topDragBoxPrefab = topDragBoxPrefab;
        m_topDragBoxList = new List<TopDragBoxUI>();

        GameObject tempGO = null;
        TopDragBoxUI topUI = null;
        // Four boxes named "0" to "3" are made hidden up front; OnTopBoxClick finds a box by its
        // object name, so each name equals its index in m_topDragBoxList.
        for (int i = 0; i < 4; i++ )
        {
            tempGO = PubMethod.GetInstanceGobyPrefab(m_topDragBoxPrefab, m_topDragGO);
            tempGO.name = i.ToString();
            tempGO.SetActive(false);
            TGCommonFunc.AddBtnMsg(tempGO, OnTopBoxClick);

            topUI = new TopDragBoxUI(tempGO);
            m_topDragBoxList.Add(topUI);
        }


        // Hidden while a sub-dialog is open and shown again by HideSubDialog.
        m_closeBtn = TGCommonFunc.GetGameObjectByName(m_mainDialog, "CloseBtnBox");

        m_btnNameTypeDic = new Dictionary<string, EquipSyhthesisDialogEvent>();
        m_btnNameTypeDic.Add(m_btnCloseSubName, EquipSyhthesisDialogEvent.CloseSub);
        m_btnNameTypeDic.Add(m_btnBgCloseName, EquipSyhthesisDialogEvent.Close);
        m_btnNameTypeDic.Add(m_btnCenterName, EquipSyhthesisDialogEvent.CenterClick);
        m_btnNameTypeDic.Add(m_btnCloseName, EquipSyhthesisDialogEvent.Close);
		
		GameObject tempBtnGo = null;
		// Each button is searched under the whole dialogGO rather than the main panel, and all
		// share the OnBtnClick handler.
		foreach(string btnName in m_btnNameTypeDic.Keys)
		{
			tempBtnGo = TGCommonFunc.GetGameObjectByName(dialogGO, btnName);
			TGCommonFunc.AddBtnMsg(tempBtnGo, OnBtnClick);
		}

        m_synthBtn = TGCommonFunc.GetGameObjectByName(dialogGO, m_btnSynthesisEquipName);
        m_synthesisBtnBg = TGCommonFunc.GetComponentByName<UISprite>(m_synthBtn, m_backgroundStr);
        TGCommonFunc.AddBtnMsg(m_synthBtn, OnSynthesisEquip);

        m_oneKeySynthBtn = TGCommonFunc.GetGameObjectByName(dialogGO, "Btn_OnKeySynthesis");
        TGCommonFunc.AddBtnMsg(m_oneKeySynthBtn, OnOneKeySynthesis);

        GameObject pathBackGO = TGCommonFunc.GetGameObjectByName(dialogGO, m_btnGetPathBack);
        TGCommonFunc.AddBtnMsg(pathBackGO, OnGetPathBack);

        m_canFuse = false;

        m_infoContent.gameObject.SetActive(_isShowLable);
        m_infoContent1.gameObject.SetActive(_isShowLable);
        m_desBG.gameObject.SetActive(_isShowLable);
    }

    public void SetMainPanelToDefaultPos()
    {
        m_mainDialog.transform.localPosition = m_mainPanelDefaultPos;
    }

    /// <summary>
    /// Turning the top row off and on re-enables all its children in one step.
    /// </summary>
    public void RefreshSubPanel()
    {
        m_getPathPanel.RefreshPanel();

        m_topDragGO.SetActive(false);
        m_topDragGO.SetActive(true);
    }
    /// <summary>
    /// Linear scan by ItemSId; hidden boxes have null BoxData and never match, so an item counts as
    /// present only while its box is shown.
    /// </summary>
    public bool CheckIsHaveData(TopDragBoxData boxData)
    {
        for (int i = 0; i < m_topDragBoxList.Count; i++)
        {
            if (m_topDragBoxList[i].BoxData != null && m_topDragBoxList[i].BoxData.ItemSId == boxData.ItemSId)
                return true;
        }

        return false;
    }


	/// <summary>
	/// Stores dialogData so the center button can later send its ItemSId.
	/// </summary>
	public void ShowMainPanel(EquipSynthesisDialogData dialogData)
	{		
        m_debrisGO.SetActive(dialogData.IsDebris);
		m_dialogData = dialogData;
        m_itemIcon.atlas = dialogData.UseAtlas;
		m_itemIcon.spriteName = dialogData.SpriteName;
		m_itemName.text = dialogData.ItemName;
		m_itemCount.text = dialogData.ItemCount;
        m_itemQuality.spriteName = dialogData.QualitySpriteName;
		m_infoContent.text = dialogData.Content1Descrip;
        m_infoContent1.text = dialogData.Content2Descrip;
        // The background grows by the info label's height, e.g. a base of 120 and a label 60 high
        // give 180.
        m_infoContentBg.height = (int)(m_defaultContent1Height  + m_infoContent.height);
        m_descripContent.text = dialogData.Content2;
        // Refreshes the label's anchors right after its text changes so its layout matches the new
        // text.
        m_descripContent.UpdateAnchors();
        m_cardLevel.text = dialogData.NeedLevel;
        m_cardLevel.color = dialogData.NeedLevelColor;
        // With CanEquip false, only the collider is disabled: the center button stays visible but
        // ignores clicks.
        m_centerBtn.collider2D.enabled = dialogData.CanEquip;
        m_centerLabel.text = m_dialogData.CenterBtnName;
        m_openSubLabel.text = m_dialogData.OpenSubBtnName;
        m_openSubBtnBg.spriteName = m_dialogData.OpenSubBtnBg;
        m_centerBtnBg.spriteName = m_dialogData.CenterBtnBg;
        
	}

    /// <summary>
    /// Each button is switched off before its new state so it is re-enabled even when already
    /// active; exactly one of the two ends up visible.
    /// </summary>
    public void ShowCenterBtn(bool isShowCenterBtn)
    {
        m_openSubBtn.SetActive(false);
        m_openSubBtn.SetActive(!isShowCenterBtn);
        m_centerBtn.SetActive(false);
        m_centerBtn.SetActive(isShowCenterBtn);
    }
	
    public void ShowtSynthesisPanel(EquipSynthesisNeedData synthesisNeedData)
    {
        // Clears both sub panels first so only the synthesis panel shows; HideSubDialog turns the
        // close box on, so the next line turns it off again.
        HideSubDialog();
        m_closeBtn.SetActive(false);
        m_allSubDialog.SetActive(true);
        m_canFuse = synthesisNeedData.CanSynthesis;
        // Chooses between the two button sprites purely on CanSynthesis.
        m_synthesisBtnBg.spriteName = synthesisNeedData.CanSynthesis ? "button1" : "button1_0";
        m_synthesisPanel.SetData(synthesisNeedData);

        // The branch below is followed by the last two lines, which set the final state from
        // CanOneKeySynth alone: one-key button shown and synth button hidden when true, the
        // reverse when false. For example, CanSynthesis true with CanOneKeySynth true ends with
        // only the one-key button shown.
        if (synthesisNeedData.CanSynthesis)
        {
            this.m_synthBtn.SetActive(true);
            this.m_oneKeySynthBtn.SetActive(false);
        }
        else if (synthesisNeedData.CanOneKeySynth)
        {
            this.m_synthBtn.SetActive(false);
            this.m_oneKeySynthBtn.SetActive(true);
        }
        else
        {
            this.m_synthBtn.SetActive(true);
            this.m_oneKeySynthBtn.SetActive(false);
        }
        this.m_oneKeySynthBtn.SetActive(synthesisNeedData.CanOneKeySynth);
        this.m_synthBtn.SetActive(!synthesisNeedData.CanOneKeySynth);
    }

    public void ShowGetPathPanel(ItemGetPathDialogUI.GetPathDialogData pathDialogData)
    {
        // Same order as the synthesis panel: hide both sub panels, hide the close box, then show
        // the sub-dialog area.
        HideSubDialog();
        m_closeBtn.SetActive(false);
        m_allSubDialog.SetActive(true);
        m_getPathPanel.SetData(pathDialogData);
    }

    public void PlaySynthesisPanelParticle()
    {
        m_synthesisPanel.ShowParticle();
    }
	
	/// <summary>
	/// Only the center button carries a payload, the current item's ItemSId; before ShowMainPanel
	/// has stored data it sends null instead.
	/// </summary>
	void OnBtnClick(GameObject btnGO)
	{
		if(btnGO == null)
			return;
		
		if(m_btnNameTypeDic.ContainsKey(btnGO.name))
		{
            if (btnGO.name == m_btnCenterName && m_dialogData != null)
                m_dialogEventCall(m_btnNameTypeDic[btnGO.name], m_dialogData.ItemSId);
            else
			    m_dialogEventCall(m_btnNameTypeDic[btnGO.name], null);
		}
	}

    /// <summary>
    /// Returns to the main-panel-only state: close box on, sub-dialog area off and both sub panels
    /// hidden.
    /// </summary>
    public void HideSubDialog()
    {
        m_closeBtn.SetActive(true);
        m_allSubDialog.SetActive(false);
        m_getPathPanel.HideUI();
        m_synthesisPanel.HideUI();
    }

    /// <summary>
    /// HideUI also clears each box's data, so CheckIsHaveData afterwards finds no item present.
    /// </summary>
    public void HideAllTopBox()
    {
        foreach (TopDragBoxUI ui in m_topDragBoxList)
        {
            ui.HideUI();
        }
    }

    void OpenSubBtnClick(GameObject btnGO)
    {
        m_dialogEventCall(EquipSyhthesisDialogEvent.OpenSubDialog, null);
    }

    void OnSynthesisEquip(GameObject btnGO)
    {
        // Reads the item id from the synthesis panel's stored data, so ShowtSynthesisPanel must
        // have run before this button is clicked.
        m_dialogEventCall(EquipSyhthesisDialogEvent.SynthesisEquip, m_synthesisPanel.PanelData.ItemSId);
    }
    void OnOneKeySynthesis(GameObject btnGO)
    {
        m_dialogEventCall(EquipSyhthesisDialogEvent.OneKeySynth, m_synthesisPanel.PanelData.ItemSId);
    }
    void OnGetPathBack(GameObject btnGO)
    {
        m_dialogEventCall(EquipSyhthesisDialogEvent.PathBack, null);
    }
    void OnPathClick(ItemGetPathDialogUI.PathBoxData pathBoxData)
    {
        m_dialogEventCall(EquipSyhthesisDialogEvent.PathClick, pathBoxData);
    }
    /// <summary>
    /// Matches the clicked object to a box by name and sends that box's data, which is null if the
    /// box was hidden; only the first match is reported.
    /// </summary>
    void OnTopBoxClick(GameObject topGO)
    {
        TopDragBoxUI ui = null;
        TopDragBoxData boxData = null;
        for (int i = 0; i < m_topDragBoxList.Count; i++)
        {
            ui = m_topDragBoxList[i];

            if (ui.BoxGO.name == topGO.name)
            {
                boxData = ui.BoxData;
                m_dialogEventCall(EquipSyhthesisDialogEvent.TopDragBoxClick, boxData);
                break;
            }
        }
    }
    void OnMaterialClick(EquipMaterialData materialData)
    {
        m_dialogEventCall(EquipSyhthesisDialogEvent.MaterialClick, materialData);
    }

    /// <summary>
    /// With four boxes and OpenIndex 4, one box named "4" is created, the count becomes 5 and it
    /// receives the data. Only one box is added per call, so OpenIndex 6 with four boxes adds a box
    /// at list index 4 and then, as 5 is not above 6, sets no data. OpenIndex -1 creates nothing
    /// and sets nothing.
    /// </summary>
    public void OnOpenNewTopDrag(TopDragBoxData boxData)
    {

        if (m_topDragBoxList.Count <= boxData.OpenIndex)
        {
            GameObject tempGo = PubMethod.GetInstanceGobyPrefab(m_topDragBoxPrefab, m_topDragGO);
            tempGo.name = boxData.OpenIndex.ToString();

            TGCommonFunc.AddBtnMsg(tempGo, OnTopBoxClick);

            TopDragBoxUI boxUi = new TopDragBoxUI(tempGo);
            m_topDragBoxList.Add(boxUi);
        }

        // An ItemSId already shown in a box is not stored again, but the selection below still
        // moves to OpenIndex.
        if (m_topDragBoxList.Count > boxData.OpenIndex && boxData.OpenIndex != -1 && !CheckIsHaveData(boxData))
        {
            m_topDragBoxList[boxData.OpenIndex].SetData(boxData);
        }

        ShowPreTopDrag(boxData.OpenIndex);
        // Asks the UIGrid to lay out the remaining visible boxes again.
        m_topDragTable.repositionNow = true;
    }

    /// <summary>
    /// With showIndex 1 and four boxes: box 0 stays visible unchecked, box 1 is checked, boxes 2
    /// and 3 are hidden and their data cleared. With -1 every box is hidden.
    /// </summary>
    public void ShowPreTopDrag(int showIndex)
    {
        for (int i = 0; i < m_topDragBoxList.Count; i++)
        {
            if (i < showIndex)
            {
                m_topDragBoxList[i].IsChecked = false;
            }
            else if (i == showIndex)
            {
                m_topDragBoxList[i].IsChecked = true;
            }
            else if (i > showIndex)
            {
                m_topDragBoxList[i].IsChecked = false;
                m_topDragBoxList[i].HideUI();
            }
        }
    }

    

    /// <summary>
    /// Wraps one top box instance; BoxData is null while the box is hidden.
    /// </summary>
    class TopDragBoxUI
    {
        private const string m_qualityIconName = "Sprite_ItemQuality";
        private const string m_itemIconName = "Sprite_ItemIcon";
        private const string m_debrisIconName = "Sprite_DebrisIcon";
        private const string m_arrowIconName = "Sprite_Arrow";
        private const string m_checkMarkName = "CheckMark";

        private GameObject m_boxGO;
        private UISprite m_qualityIcon;
        private UISprite m_itemIcon;
        private GameObject m_debrisGO;
        private GameObject m_arrowGO;
        private GameObject m_checkMark;

        private TopDragBoxData m_boxData;

        public TopDragBoxData BoxData
        {
            get { return m_boxData; }
        }
        public bool IsChecked
        {
            set { m_checkMark.SetActive(value); }
        }
        public GameObject BoxGO
        {
            get { return m_boxGO; }
        }
        public TopDragBoxUI(GameObject boxGO)
        {
            m_boxGO = boxGO;
            m_qualityIcon = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, m_qualityIconName);
            m_itemIcon = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, m_itemIconName);
            m_debrisGO = TGCommonFunc.GetGameObjectByName(m_boxGO, m_debrisIconName);
            m_arrowGO = TGCommonFunc.GetGameObjectByName(m_boxGO, m_arrowIconName);
            m_checkMark = TGCommonFunc.GetGameObjectByName(m_boxGO, m_checkMarkName);
        }

        public void SetData(TopDragBoxData boxData)
        {
            m_boxData = boxData;
            m_qualityIcon.spriteName = boxData.QualitySpriteName;
            m_itemIcon.atlas = boxData.UseAtlas;
            m_itemIcon.spriteName = boxData.SpriteName;
            m_debrisGO.SetActive(boxData.IsDebris);
            // The arrow is shown on every box except the first slot.
            m_arrowGO.SetActive(!(boxData.OpenIndex == 0));
            m_boxGO.SetActive(true);

        }

        public void HideUI()
        {
            m_boxGO.SetActive(false);
            m_boxData = null;
        }
    }
}
