/*
 * Drives the scrollable hero list and its attack-type filter buttons inside a formation view. The
 * constructor finds the list panel, grid and background under the given anchor and records their
 * original layout. It also creates one filter button per child of "Buttons", each forwarding
 * clicks to the callback's SelectCardType. SetCardInfo fills pooled row objects from data,
 * AdjustScrollView switches between two heights, and Destory releases everything.
 */
using Att;
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroPanel
{
	/// <summary>
	/// Maps each filter button's object name to the LanguageMap key for its label. Every child of
	/// Buttons must be named as a key here or construction throws.
	/// </summary>
	private static readonly Dictionary<string, string> m_btnsNameDic = new Dictionary<string, string>
	{
		{
			"Button_ALL",
			"ECardAttackType_None"
		},
		{
			"Button_MT",
			"ECardAttackType_Tank"
		},
		{
			"Button_AD",
			"ECardAttackType_AD"
		},
		{
			"Button_AP",
			"ECardAttackType_AP"
		}
	};
	public GameObject m_heroPanel;
	public GameObject m_panel;
	private List<FormationHeroInListUI> m_heroInfoList;
	private HeroTypeBtn[] m_heroTypeBtn;
	private UIScrollView m_scrollView;
	private UIGrid m_grid;
	/// <summary>
	/// Layout recorded at construction and restored by AdjustScrollView.
	/// </summary>
	private Vector3 m_originalPos;
	private Vector4 m_originalClipRegion;
	private UISprite m_panelBg;
	private int m_panelBgHeight;
	private IFormationBaseInterface m_callBack;
	private float m_heightOffset = 32f;
	public HeroPanel(GameObject anchorCenter, IFormationBaseInterface callBack)
	{
		this.m_callBack = callBack;
		this.m_heroPanel = TGCommonFunc.GetGameObjectByName(anchorCenter, FormationSysPredefine.m_heroPanel);
		this.m_panel = TGCommonFunc.GetGameObjectByName(this.m_heroPanel, FormationSysPredefine.m_panel);
		this.m_panelBg = TGCommonFunc.GetComponentByName<UISprite>(anchorCenter, "Sprite_BoxBg");
		this.m_panelBgHeight = this.m_panelBg.height;
		this.m_originalPos = this.m_panel.transform.localPosition;
		this.m_originalClipRegion = this.m_panel.GetComponent<UIPanel>().baseClipRegion;
		this.m_scrollView = this.m_panel.GetComponent<UIScrollView>();
		this.m_grid = this.m_panel.GetComponent<UIGrid>();
		this.m_heroInfoList = new List<FormationHeroInListUI>();
		GameObject buttonsGO = TGCommonFunc.GetGameObjectByName(this.m_heroPanel, "Buttons");
		int childCount = buttonsGO.transform.childCount;
		this.m_heroTypeBtn = new HeroTypeBtn[childCount];
		LanguageMap localDataMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
		// Filter buttons are only created when the LanguageMap is loaded.
		if (localDataMap != null)
		{
			for (int i = 0; i < childCount; i++)
			{
				GameObject gameObject = buttonsGO.transform.GetChild(i).gameObject;
				string content = localDataMap.Translate(HeroPanel.m_btnsNameDic[gameObject.name], true);
				this.m_heroTypeBtn[i] = new HeroTypeBtn(gameObject, content, new Action<string>(callBack.SelectCardType));
			}
		}
	}
	public void Destory()
	{
		this.m_heroPanel = null;
		this.m_panel = null;
		if (this.m_heroInfoList != null)
		{
			for (int i = 0; i < this.m_heroInfoList.Count; i++)
			{
				this.m_heroInfoList[i].Destory();
			}
			this.m_heroInfoList.Clear();
		}
		if (this.m_heroTypeBtn != null)
		{
			this.m_heroTypeBtn = null;
		}
		this.m_scrollView = null;
		this.m_grid = null;
		this.m_panelBg = null;
		this.m_callBack = null;
	}
	/// <summary>
	/// Reuses row objects and never destroys them here. With 8 rows and 5 entries, rows 0 to 4 get
	/// data and rows 5 to 7 are disabled. With 5 rows and 8 entries, rows 5 to 7 are instantiated,
	/// with their index appended to the name.
	/// </summary>
	public void SetCardInfo(List<FormationHeroInfoData> dataList, bool resetPosition, int index, Action<int> reposFinishCall)
	{
		int i;
		for (i = 0; i < dataList.Count; i++)
		{
			if (i >= this.m_heroInfoList.Count)
			{
				GameObject heroGO = PubMethod.GetInstanceGObyPath("PVPHeroChooseSys/HeroInList", this.m_grid.gameObject);
				heroGO.name += i;
				FormationHeroInListUI formationHeroInListUI = new FormationHeroInListUI(heroGO, new Action<int>(this.m_callBack.ClickHero));
				this.m_heroInfoList.Add(formationHeroInListUI);
			}
			this.m_heroInfoList[i].SetData(dataList[i]);
		}
		while (i < this.m_heroInfoList.Count)
		{
			this.m_heroInfoList[i].Enable(false);
			i++;
		}
		// Clears any earlier reposition callback so it cannot fire for this data. With index >= 0,
		// the scroll to that row and reposFinishCall wait until the grid has repositioned.
		// Otherwise reposFinishCall runs at once with the negative index.
		this.m_grid.onReposition = null;
		if (index >= 0)
		{
			this.m_grid.onReposition = delegate
			{
				this.m_scrollView.ShowSpecialOne(index);
				if (reposFinishCall != null)
				{
					reposFinishCall(index);
				}
			};
		}
		else if (reposFinishCall != null)
		{
			reposFinishCall(index);
		}
		this.m_grid.repositionNow = true;
		if (resetPosition)
		{
			this.m_scrollView.ResetPosition();
		}
	}
	/// <summary>
	/// Returns null unless index names an active row and the chosen object has an enabled
	/// BoxCollider2D. The chosen object is the row root, or its child named btnName.
	/// </summary>
	public BoxCollider2D GetSpecialBoxCollider(int index, string btnName)
	{
		BoxCollider2D result = null;
		if (index >= 0 && index < this.m_heroInfoList.Count && this.m_heroInfoList[index].m_root.activeInHierarchy)
		{
			GameObject gameObject = this.m_heroInfoList[index].m_root;
			if (!string.IsNullOrEmpty(btnName))
			{
				gameObject = TGCommonFunc.GetGameObjectByName(this.m_heroInfoList[index].m_root, btnName);
			}
			BoxCollider2D component = gameObject.GetComponent<BoxCollider2D>();
			if (component != null && component.enabled)
			{
				result = component;
			}
		}
		return result;
	}
	public void SetSelectBtns(string name)
	{
		for (int i = 0; i < this.m_heroTypeBtn.Length; i++)
		{
			this.m_heroTypeBtn[i].SetSelected(name);
		}
	}
	/// <summary>
	/// Without tips the list grows by m_heightOffset. With 32, the panel moves up 16, its clip
	/// region height (w) grows by 32, and the background grows by 32. With tips the recorded layout
	/// returns. The scroll view is reset either way.
	/// </summary>
	public void AdjustScrollView(bool hasTips)
	{
		if (hasTips)
		{
			this.m_panel.transform.localPosition = this.m_originalPos;
			this.m_panel.GetComponent<UIPanel>().baseClipRegion = this.m_originalClipRegion;
			this.m_panelBg.height = this.m_panelBgHeight;
		}
		else
		{
			this.m_panel.transform.localPosition = this.m_originalPos + new Vector3(0f, this.m_heightOffset / 2f, 0f);
			this.m_panel.GetComponent<UIPanel>().baseClipRegion = this.m_originalClipRegion + new Vector4(0f, 0f, 0f, this.m_heightOffset);
			this.m_panelBg.height = this.m_panelBgHeight + (int)this.m_heightOffset;
		}
		this.m_scrollView.ResetPosition();
	}
}
