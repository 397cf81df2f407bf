/*
 * Shows a dialog of entry boxes for the special subsystems of one config type and turns box clicks
 * into actions. SpecialEnterSysDialog is a singleton created on first use. Show loads the dialog
 * asset bundle, ShowCallBack then loads the box bundle, and SpecailEnterSysBoxCallBack
 * instantiates the dialog, builds sorted box data from SpecialSysEnterConfigMap and passes it to
 * SpecailEnterSysDialogUI. That UI reuses its SpecialEnterSysBoxUI instances, reports a clicked
 * box's id to OnItemClick and calls Close from its close button. Close destroys the dialog and
 * clears both bundles. The guide is advanced after the dialog is built, after each scroll-arrow
 * click and after most box clicks.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialEnterSysDialog
{
	private static SpecialEnterSysDialog m_instance;
	private SpecailEnterSysDialogUI m_dialogUI;
	/// <summary>
	/// Set when the dialog is built. It is called with an entry's NpcName when an open entry that
	/// names an NPC is clicked.
	/// </summary>
	private System.Action<string, LevelIdx> m_clickCall;

	public static SpecialEnterSysDialog GetInstance()
	{
		if (m_instance == null)
		{
			m_instance = new SpecialEnterSysDialog();
		}
		return m_instance;
	}

    //根据内容检查是否显示红点提示
    public bool CheckShowRedTips(string type)
    {
        // The flag is overwritten for each open entry, but the loop stops on the first true. So
        // the result is true only when some open entry reports red tips, and false when the map is
        // missing or no open entry does.
        bool bRetTips = false;

        SpecialSysEnterConfigMap enterSysMap = TGLocalDataManager.GetLocalDataMap<SpecialSysEnterConfigMap>();
        if (enterSysMap != null)
        {
            List<SpecailSysEnterConfigData> dataList = enterSysMap.GetTypeList(type);
            for (int i = 0; i < dataList.Count; i++)
            {
                if (PubMethod.CheckSysOpen(dataList[i].LimitType))
                {
                    bRetTips = PubMethod.CheckRetTips(dataList[i].LimitType);
                    if (bRetTips)
                        break;
                }
            }
        }

        return bRetTips;
    }

	//初始化
	private void InitDialog()
	{
		// Builds the UI only once, synchronously from resource paths. If the dialog cannot be
		// instantiated, the method returns and m_dialogUI stays null.
		if (m_dialogUI == null)
		{
            GameObject dialogInstance = PubMethod.GetInstanceGObyPath("SpecailEnterSysDialog/SpecialEnterSysDialog", EldaRaCore.GetIntance().GetUICameraGO());
            if (dialogInstance == null)
            {
                return;
            }
            GameObject itemPrefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>("SpecailEnterSysDialog/SpecailEnterSysBox");
            m_dialogUI = new SpecailEnterSysDialogUI(dialogInstance, itemPrefab, Close, OnItemClick);
            m_dialogUI.Hide();
		}
	}
    
    
    //显示对话框
	public void Show(string type, System.Action<string, LevelIdx> clickCall)
	{
        // Loading is asynchronous. The type and callback are packed into an object array and read
        // back by position in ShowCallBack.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("SpecailEnterSysDialog/SpecialEnterSysDialog", new AssetBundlePool.AssetBundlePoolCallback(ShowCallBack), new object[]{type, clickCall});
	}

    void ShowCallBack(Object obj, params object[] _params)
    {
        // While a dialog exists, a repeated Show does nothing, so Close must run before the dialog
        // can be shown again. A failed load also ends here without any message.
        if (obj == null || m_dialogUI != null)
            return;

        string type = (string)_params[0];
        System.Action<string, LevelIdx> clickCall = _params[1] as System.Action<string, LevelIdx>;

        // The loaded dialog prefab travels as the first parameter, so the second callback has both
        // prefabs when it instantiates the dialog.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("SpecailEnterSysDialog/SpecailEnterSysBox", new AssetBundlePool.AssetBundlePoolCallback(SpecailEnterSysBoxCallBack), new object[]{
            obj, type, clickCall
        });
    }

    void SpecailEnterSysBoxCallBack(Object obj, params object[] _params)
    {
        if (obj == null)
            return;

        GameObject srcDialog = _params[0] as GameObject;
        string type = (string)_params[1];
        System.Action<string, LevelIdx> clickCall = _params[2] as System.Action<string, LevelIdx>;

        GameObject itemPrefab = obj as GameObject;

        // The dialog is placed under the UI camera and kept hidden until the box data is ready and
        // Show is called on it.
        GameObject dialogInstance = PubMethod.GetInstanceGobyPrefab(srcDialog, EldaRaCore.GetIntance().GetUICameraGO());
        m_dialogUI = new SpecailEnterSysDialogUI(dialogInstance, itemPrefab, Close, OnItemClick);
        m_dialogUI.Hide();

        m_clickCall = clickCall;
        SpecialSysEnterConfigMap enterSysMap = TGLocalDataManager.GetLocalDataMap<SpecialSysEnterConfigMap>();
        if (enterSysMap != null)
        {
            List<SpecailSysEnterConfigData> dataList = enterSysMap.GetTypeList(type);
            List<SpecialEnterSysBoxData> boxDialogDataList = new List<SpecialEnterSysBoxData>();
            for (int i = 0; i < dataList.Count; i++)
            {
                // Only entries for which IsServerCloseSys returns an empty string get a box. Any
                // non-empty result drops the entry from the dialog entirely.
                string showLimitStr = PubMethod.IsServerCloseSys(dataList[i].LimitType, false);
                if (showLimitStr == string.Empty)
                {
                    SpecialEnterSysBoxData boxData = new SpecialEnterSysBoxData();
                    boxData.Id = dataList[i].Id;
                    string word = string.Empty;
                    boxData.IsOpen = PubMethod.CheckSysOpen(dataList[i].LimitType, false);
                    // Open boxes show a fixed go-to label. Closed boxes show the entry's own
                    // UnOpenWord.
                    word = boxData.IsOpen ? "点击前往" : dataList[i].UnOpenWord;
                    boxData.ShowRedTips = PubMethod.CheckRetTips(dataList[i].LimitType);
                    boxData.UseTexture = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Texture>(dataList[i].TexturePath);
                    boxData.Word = word;
                    boxData.Descrip = dataList[i].Decrip;
                    boxData.ItemLsit = PubMethod.GetItemNormalDataList(dataList[i].ItemList, false, string.Empty);
                    boxDialogDataList.Add(boxData);
                }
            }
            //排序 先根据是否开启，在根据序号排序
            boxDialogDataList.Sort((SpecialEnterSysBoxData data0, SpecialEnterSysBoxData data1) =>
            {
                if (data0.IsOpen != data1.IsOpen)
                {
                    if (data0.IsOpen)
                        return -1;
                    else
                        return 1;
                }

                if (data0.Id < data1.Id)
                    return -1;
                else if (data0.Id > data1.Id)
                    return 1;
                else
                    return 0;
            }
            );
            m_dialogUI.Show(boxDialogDataList);
        }
        // The guide advances even when the config map is missing and no boxes were shown.
        GuideSys.GetInstance().ExcuteNextGuide();
    }

	//关闭对话框
	public void Close()
	{
        if (m_dialogUI != null)
        {
            m_dialogUI.Destroy();
            m_dialogUI = null;
        }

        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("SpecailEnterSysDialog/SpecialEnterSysDialog");
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("SpecailEnterSysDialog/SpecailEnterSysBox");
	}

	private void OnItemClick(int id)
	{
        // The guide advances after the click unless an open entry without an NPC was entered with
        // no blocking message.
        bool bDoNextGuid = true;
		SpecialSysEnterConfigMap enterSysMap = TGLocalDataManager.GetLocalDataMap<SpecialSysEnterConfigMap>();
		if (enterSysMap != null)
		{
			SpecailSysEnterConfigData data = enterSysMap.GetDataById(id);
			if (data != null)
			{
				bool isOpen = PubMethod.CheckSysOpen(data.LimitType, false);
				if (isOpen)
				{
                    // An empty NpcName means the entry is entered directly. A non-empty message
                    // from ChangeSysCheckOpen is shown as a flash, and the guide then still
                    // advances. The dialog closes in both cases.
                    if (data.NpcName == string.Empty)
                    {
                        bDoNextGuid = false;//不要执行ExcuteNextGuide
                        string subSublimitString = PubMethod.ChangeSysCheckOpen(data.LimitType, null, null);
                        if (!string.IsNullOrEmpty(subSublimitString))
                        {
                            bDoNextGuid = true;
                            PublicDialogSys.GetInstance().ShowFlashDialog(subSublimitString);
                        }

                        Close();
                    }
                    else
                    {
					    // Called without a null check, so Show must be given a non-null callback
					    // whenever an entry names an NPC. The dialog is then closed before the
					    // guide step runs.
					    m_clickCall(data.NpcName, LevelIdx.LOBBY);
                        //boss入口，机内模式入口可能接引导，需要执行
                        Close();
                    }
				}
				else
				{
					// A closed entry shows its warning and leaves the dialog open.
					string word = PubMethod.GetUnOpenWarningString(data.LimitType);
					PublicDialogSys.GetInstance().ShowFlashDialog(word);
				}
			}
			else
			{
				EldaRaCore.LogError("Debug  : 找不到数据 id： " + id);
			}
		}

        //成功进入模块后，需要下一步引导（可能接引导）
        if (bDoNextGuid)
            GuideSys.GetInstance().ExcuteNextGuide();
	}
}

/// <summary>
/// Wraps the instantiated dialog. The UIGrid and UIScrollView are expected on the same ScrollView
/// object, and the close button and both arrows are found by name.
/// </summary>
public class SpecailEnterSysDialogUI
{
	private GameObject m_dialogGO;
	private List<SpecialEnterSysBoxUI> m_enterSysBoxList;
	private GameObject m_itemPrefab;
	private GameObject m_itemParent;
	private UIScrollView m_scrollView;
	private UIGrid m_grid;
	private System.Action m_hideCall;
	private System.Action<int> m_itemCall;

	public SpecailEnterSysDialogUI(GameObject dialogGO, GameObject itemPrefab, System.Action hideCall, System.Action<int> itemCall)
	{
		m_dialogGO = dialogGO;
		m_itemPrefab = itemPrefab;
		m_enterSysBoxList = new List<SpecialEnterSysBoxUI>();
		m_hideCall = hideCall;
		m_itemCall = itemCall;

		m_itemParent = TGCommonFunc.GetGameObjectByName(m_dialogGO, "ScrollView");
		m_grid = m_itemParent.GetComponent<UIGrid>();
		m_scrollView = m_itemParent.GetComponent<UIScrollView>();

		GameObject hideGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Btn_Close");
		TGCommonFunc.AddBtnMsg(hideGO, OnHide);

        GameObject leftGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Sprite_Left");
        TGCommonFunc.AddBtnMsg(leftGO, OnLeftClick);

        GameObject rightGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Sprite_Right");
        TGCommonFunc.AddBtnMsg(rightGO, OnRightClick);
	}

	/// <summary>
	/// Boxes are reused across calls. A new box is created only when the index reaches the current
	/// list size, so the list grows to the largest count ever shown. For example, after showing 5
	/// boxes, a call with 3 fills boxes 0 to 2 and hides boxes 3 and 4.
	/// </summary>
	public void Show(List<SpecialEnterSysBoxData> boxDataList)
	{
		m_dialogGO.SetActive(true);

		for (int i = 0; i < boxDataList.Count; i++)
		{
			if (i == m_enterSysBoxList.Count)
			{
				GameObject itemGO = PubMethod.GetInstanceGobyPrefab(m_itemPrefab, m_itemParent);
				// Each new box is named by its position at creation, but clicks are matched by
				// object, not by name.
				itemGO.name = i.ToString();
				TGCommonFunc.AddBtnMsg(itemGO, OnItemClick);
				SpecialEnterSysBoxUI boxUI = new SpecialEnterSysBoxUI(itemGO);
				m_enterSysBoxList.Add(boxUI);
			}
			m_enterSysBoxList[i].SetData(boxDataList[i]);
		}
		
		for (int i = boxDataList.Count; i < m_enterSysBoxList.Count; i++)
		{
			m_enterSysBoxList[i].Hide();
		}

		m_grid.repositionNow = true;
		// NGUI applies repositionNow on a later update, so assigning the callback after setting
		// the flag still resets the scroll view once the grid is laid out.
		m_grid.onReposition = () =>
		{
			m_scrollView.ResetPosition();
		};
	}

	public void Hide()
	{
		if (m_dialogGO != null)
		{
			m_dialogGO.SetActive(false);
		}
	}

	public void Destroy()
	{
		// The boxes are children of the dialog and go with it. m_dialogGO is not cleared, so the
		// owner drops this instance after the call.
		GameObject.Destroy(m_dialogGO);
	}

	private void OnHide(GameObject hide)
	{
		if (m_hideCall != null)
		{
			m_hideCall();
		}
	}

	/// <summary>
	/// Matches the clicked object against the box list and reports that box's data Id, not its list
	/// index.
	/// </summary>
	private void OnItemClick(GameObject boxGO)
	{
		for (int i = 0; i < m_enterSysBoxList.Count; i++)
		{
			if (m_enterSysBoxList[i].BoxGO == boxGO)
			{
				if (m_itemCall != null)
				{
					m_itemCall( m_enterSysBoxList[i].BoxData.Id);
				}
				break;
			}
		}
	}

    private void OnLeftClick(GameObject go)
    {
        // The left arrow scrolls by a negative amount and the right arrow by a positive one. Each
        // click also advances the guide.
        m_scrollView.Scroll(-12);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    private void OnRightClick(GameObject go)
    {
        m_scrollView.Scroll(12);
        GuideSys.GetInstance().ExcuteNextGuide();
    }
}

public class SpecialEnterSysBoxUI
{
	private GameObject m_boxGO;
	private UITexture m_texture;
	private UILabel m_word;
    private GameObject m_redTips;
    private GameObject m_unOpenGO;
    private UILabel m_descrip;
	private SpecialEnterSysBoxData m_data;
    private UIGrid m_grid;
    private List<ItemNormalUI> m_itemList;
	/// <summary>
	/// The Grid's children must be named RewardItem0 up to RewardItem(n-1), where n is the child
	/// count. That count fixes how many reward slots this box has.
	/// </summary>
	public SpecialEnterSysBoxUI(GameObject boxGO)
	{
		m_boxGO = boxGO;
		m_texture = m_boxGO.GetComponent<UITexture>();
		m_word = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Word");
        m_redTips = TGCommonFunc.GetGameObjectByName(m_boxGO, "Sprite_RedTips");
        m_unOpenGO = TGCommonFunc.GetGameObjectByName(m_boxGO, "Sprite_UnOpen");
        m_descrip = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Word1");
        GameObject gridGo = TGCommonFunc.GetGameObjectByName(m_boxGO, "Grid");
        m_grid = gridGo.GetComponent<UIGrid>();
        m_itemList = new List<ItemNormalUI>();
        for (int i = 0; i < gridGo.transform.childCount; i++)
        {
            GameObject itemGO = TGCommonFunc.GetGameObjectByName(gridGo, "RewardItem" + i);
            ItemNormalUI itemUI = new ItemNormalUI(itemGO);
            m_itemList.Add(itemUI);
            TGCommonFunc.AddBtnMsg(itemGO, ShowTips, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(itemGO, HideTips, UIButtonMsg.Trigger.OnRelease);
        }
	}

	public void SetData(SpecialEnterSysBoxData boxData)
    {
        // Reactivates the box, since Show may have hidden it earlier.
        m_boxGO.SetActive(true);
		m_data = boxData;
		m_texture.mainTexture = boxData.UseTexture;
        m_unOpenGO.SetActive(!boxData.IsOpen);
		m_descrip.text = boxData.Descrip;
		m_word.text = boxData.Word;
        m_redTips.SetActive(boxData.ShowRedTips);
        // Shows as many rewards as there are slots and hides the rest. With 4 slots and 2 rewards,
        // slots 2 and 3 are hidden; rewards beyond the slot count are not shown at all.
        for (int i = 0; i < m_itemList.Count;i++)
        {
            if (i < boxData.ItemLsit.Count)
            {
                m_itemList[i].Show(boxData.ItemLsit[i]);
            }
            else
            {
                m_itemList[i].Hide();
            }
        }
        m_grid.repositionNow = true;
	}

    void ShowTips(GameObject btn)
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            if (m_itemList[i].BoxGO == btn)
            {
                // The tip is parented two levels above the box, that is, to the parent of the
                // scroll view holding the box.
                CommonTipsManager.getInstance().showTips(m_boxGO.transform.parent.parent.gameObject, m_itemList[i].DialogData, btn.transform.position, Vector3.zero);
                break;
            }
        }
    }

    void HideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    public void Hide()
    {
        m_boxGO.SetActive(false);
    }

    public GameObject BoxGO
    {
        get { return m_boxGO; }
    }

    public SpecialEnterSysBoxData BoxData
    {
        get { return m_data; }
    }
}

/// <summary>
/// Plain per-box data built by SpecailEnterSysBoxCallBack. The reward list starts empty, so SetData
/// can read its Count even if it is never assigned.
/// </summary>
public class SpecialEnterSysBoxData
{
	public int Id;
	public Texture UseTexture;
	public bool IsOpen;
	public string Word;
    public string Descrip;
    public bool ShowRedTips;
    public List<ItemNormalData> ItemLsit = new List<ItemNormalData>();
}
