/*
 * Builds the root carnival window under the UI camera, loads its title material asynchronously,
 * and creates one main tab for each category returned by GameClient.getHolidayCarnivalItemDatas,
 * converting each config row into FestiCarnivalItemsData. Con_SecondPanel hosts either the item
 * panel for the selected category or the reward panel, created lazily, and showing one hides the
 * other. One frame after the tabs are built, the first tab is clicked. update is meant to be
 * called repeatedly; it refreshes the countdown and the visible reward panel, and refresh forwards
 * to the visible sub-panel and to every tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using static GameClient;

//----------------
public class UIFestiCarnivalPanelScript
{
	public GameObject gameObject;
	public UISpriteLabel Sprite_Day;
	private UILabel	Label_Countdown;
	private UIButton Button_Close;
	private UIButton Button_Tips;
	private UIButton Button_Target;
	private UIScrollView ScrollView_MainButton;
	private UIGrid Grid_MainButton;
	private List<UIFestiCarnivalMainButtonScript> mainButtons;
	private GameObject Con_SecondPanel;
	private UIFestiCarnivalItemPanelScript carnivalItemPanel;
	private UIFestiCarnivalRewardPanelScript carnivalRewardPanel;
	UITexture Sprite_Title;
	//----------------
	public UIFestiCarnivalPanelScript()
	{
		init();
	}
	//----------------
	private void init()
	{
		GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
		gameObject = PubMethod.GetInstanceGobyPrefab(FestiCarnivalSysManager.getInstance().prefabGoDict["FestiCarnivalSys/FestiCarnivalPanel"], parent);
		Con_SecondPanel = TGCommonFunc.GetGameObjectByName (gameObject, "Con_SecondPanel");
		Sprite_Day = TGCommonFunc.GetComponentByName<UISpriteLabel> (gameObject, "Sprite_Day");
		Label_Countdown = TGCommonFunc.GetComponentByName<UILabel> (gameObject, "Label_Countdown");
		ScrollView_MainButton = TGCommonFunc.GetComponentByName<UIScrollView> (gameObject, "ScrollView_MainButton");
		Grid_MainButton = TGCommonFunc.GetComponentByName<UIGrid> (ScrollView_MainButton.gameObject, "Grid");
		Button_Close = TGCommonFunc.GetComponentByName<UIButton> (gameObject, "Button_Close");
		Button_Tips = TGCommonFunc.GetComponentByName<UIButton> (gameObject, "Button_Tips");
		Button_Target = TGCommonFunc.GetComponentByName<UIButton> (gameObject, "Button_Target");
		Sprite_Title = TGCommonFunc.GetComponentByName<UITexture> (gameObject, "Sprite_Title");
		// The callback runs once loading finishes, so it checks the label and the loaded object
		// for null; mainTexture is cleared so the loaded material is used.
		EldaRaCore.GetIntance().GetResourceMgr().LoadResCheckUpdate("The-first-figure02.mat", "CarnivalSys/The-first-figure02", AssetType.AT_Material, (UnityEngine.Object texture) =>
		{
			if (Sprite_Title != null && texture != null)
			{
				Sprite_Title.mainTexture = null;
				Sprite_Title.material = texture as Material;
			}
		});
		TGCommonFunc.AddBtnMsg(Button_Target.gameObject, this.buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.normal);
		TGCommonFunc.AddBtnMsg(Button_Close.gameObject, this.buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.normal);
		TGCommonFunc.AddBtnMsg(Button_Tips.gameObject, this.buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.normal);
		initMainButtons();
	}
	//----------------
	public void update()
	{
		int day = 0;
		// The day count comes back through the out parameter and goes to Sprite_Day, while the
		// rest of the time goes to the countdown label.
		Label_Countdown.text = PubMethod.GetTimeDesBySecondsWithoutDay(FestiCarnivalSysManager.getInstance().partyOverTime, out day);
		Sprite_Day.LabelText = day.ToString();
		Sprite_Day.Refresh = true;

		if (carnivalRewardPanel != null && carnivalRewardPanel.gameObject.activeSelf)
		{
			carnivalRewardPanel.update();
		}
	}
	//----------------
	private void buttonClick(GameObject btn)
	{
		if (btn == Button_Target.gameObject)
		{
			// Opening the reward view re-enables every tab, so no category looks selected.
			for (int i = 0; i < mainButtons.Count; ++i)
			{
				mainButtons[i].btnEnabled = true;
			}
			showCarnivalReward();
		}
		else if (btn == Button_Close.gameObject)
		{
			FestiCarnivalSysManager.getInstance().Exit ();
		}
		else if (btn == Button_Tips.gameObject)
		{
			NPCWordInstructionDialog.GetInstance().ShowExplain("FestiCarnival", null);
		}
		else
		{

			// Clicking a locked tab only shows an unlock message and leaves the selection
			// unchanged. When lastDay is 0, the message uses the same time string as the countdown
			// instead of a day count.
			for (int i = 0; i < mainButtons.Count; ++i)
			{
				if (btn == mainButtons[i].gameObject && !mainButtons[i].unlocked)
				{
					if (mainButtons[i].lastDay == 0)
					{
						int day;
						string str = PubMethod.GetTimeDesBySecondsWithoutDay(FestiCarnivalSysManager.getInstance().partyOverTime, out day);
						PublicDialogSys.GetInstance().ShowFlashDialog("还有" + str + "开启");
					}
					else
					{
						PublicDialogSys.GetInstance().ShowFlashDialog("还有" + mainButtons[i].lastDay + "天开启" );
					}
					return;
				}
			}
			// For an unlocked tab, its category is opened, the clicked tab is disabled, and the
			// others are enabled.
			for (int i = 0; i < mainButtons.Count; ++i)
			{
				if (btn == mainButtons[i].gameObject)
				{
					showCarnivalByMainType(mainButtons[i]);
				}
				mainButtons[i].btnEnabled = btn != mainButtons[i].gameObject;
			}
		}
	}
	//----------------
	public void initMainButtons()
	{
		if (mainButtons == null)
		{
			mainButtons = new List<UIFestiCarnivalMainButtonScript>();
		}
		if (Grid_MainButton != null){
			for (int i = 0; i < Grid_MainButton.transform.childCount; ++i) 
			{
				GameObject.Destroy(Grid_MainButton.transform.GetChild(i).gameObject);
			}
		}
		mainButtons.Clear ();
		// Each category gets its own button. Every row of every sub-category is copied into a new
		// FestiCarnivalItemsData keyed by the sub-category key.
		foreach (var item in GameClient.getHolidayCarnivalItemDatas())
		{
			if (Grid_MainButton == null) 
			{
				break;
			}
			GameObject go = PubMethod.GetInstanceGobyPrefab(FestiCarnivalSysManager.getInstance().prefabGoDict["FestiCarnivalSys/FestiCarnivalMainButton"], Grid_MainButton.gameObject);
			UIFestiCarnivalMainButtonScript btn = new UIFestiCarnivalMainButtonScript (go);
			Dictionary<int,List<FestiCarnivalItemsData>> dicData = new Dictionary<int,List<FestiCarnivalItemsData>>();
			foreach (var subCategory in item.Value)
			{
				int order = subCategory.Value.Count;
				List<FestiCarnivalItemsData> datas =  new List<FestiCarnivalItemsData>();
				for (int i = 0; i < order; ++i)
				{
					FestiCarnivalItemsData data = new FestiCarnivalItemsData();
					data.completeValue = subCategory.Value[i].completeValue_;
					data.description = subCategory.Value[i].c_desc_;
					data.id = subCategory.Value[i].id_;
					data.items = subCategory.Value[i].getRewards();

					data.jumpSys = new List<ELimitSystemType>();
					// An empty jump name maps to ELimitSystemType_None; otherwise the name is
					// parsed case-insensitively. Enum.Parse throws ArgumentException for a name
					// not in the enum, and the same applies to targetType below.
					if (subCategory.Value[i].c_jumpSys_ == string.Empty)
					{
						data.jumpSys.Add((ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), "ELimitSystemType_None", true));
					}
					else
					{
						data.jumpSys.Add((ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), subCategory.Value[i].c_jumpSys_, true));
					}

					data.mainType = subCategory.Value[i].mainType_;
					data.MainTypeIcon = subCategory.Value[i].c_mainIcon_;
					data.mainTypeTitle = subCategory.Value[i].c_mainTitle_;
					data.point = subCategory.Value[i].point_;
					data.scecondTypeTitle = subCategory.Value[i].c_secondTitle_;
					data.secondType = subCategory.Value[i].secondType_;
					// Any positive config value turns progress display on.
					data.showProgress = subCategory.Value[i].showProgress_>0;
					data.startDay = subCategory.Value[i].startDay_;
					data.targetType = (ECarnivalTaskType)Enum.Parse (typeof(ECarnivalTaskType), subCategory.Value[i].c_targetType_, true);
					data.targetValue = subCategory.Value[i].targetValue_;
					datas.Add(data);
				}
				// Dictionary.Add throws if two sub-categories share a key.
				dicData.Add(subCategory.Key, datas);
			}
			btn.setData (dicData);
			mainButtons.Add (btn);
			TGCommonFunc.AddBtnMsg(go, this.buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.tab);
			// The grid is repositioned after each added button, not once at the end.
			Grid_MainButton.Reposition ();
		}
		EldaRaCore.GetIntance().StartCoroutine(repositionView ());
	}
	//----------------
	IEnumerator repositionView() {
		// After one frame the scroll view is reset and the first tab is clicked, which opens its
		// category or, if that tab is locked, shows the unlock message.
		yield return 0;
		if ((gameObject != null)&&(ScrollView_MainButton != null) && (mainButtons != null) && (mainButtons.Count>0) && mainButtons[0] != null) {
			ScrollView_MainButton.ResetPosition();
			buttonClick(mainButtons[0].gameObject);
		}
	}
	//----------------
	private void showCarnivalByMainType(UIFestiCarnivalMainButtonScript btn)
	{
		Dictionary<int,List<FestiCarnivalItemsData>> data = btn.getData();
		// The item panel is created once and then reused for every category.
		if (carnivalItemPanel == null)
		{
			carnivalItemPanel = new UIFestiCarnivalItemPanelScript (Con_SecondPanel);
		}
		if (carnivalRewardPanel != null)
		{
			carnivalRewardPanel.gameObject.SetActive(false);
		}
		carnivalItemPanel.gameObject.SetActive (true);
		carnivalItemPanel.gameObject.transform.localPosition = Vector3.zero;
		carnivalItemPanel.setData (data);
	}
	//----------------
	private void showCarnivalReward()
	{
		if (carnivalRewardPanel == null)
		{
			carnivalRewardPanel = new UIFestiCarnivalRewardPanelScript(Con_SecondPanel);
		}
		if (carnivalItemPanel != null)
		{
			carnivalItemPanel.gameObject.SetActive(false);
		}
		carnivalRewardPanel.gameObject.SetActive(true);
		carnivalRewardPanel.gameObject.transform.localPosition = Vector3.zero;
		FestiCarnivalConfigDataMap map = new FestiCarnivalConfigDataMap();
		List<SHolidayCarnivalConfigData> listData =GameClient.getHolidayCarnivalConfigData();
		// Config rows are flattened into CSV lines under a header line. A row with two rewards
		// reads maxPoint,title,desc,p0,type0,count0,id0,p1,type1,count1,id1,index.
		string csvStr = "TableTitle" + '\n';
		for (int i = 0; i < listData.Count; i++)
		{	
			string rowStr = listData[i].maxPoint_.ToString() + ",";
			rowStr += listData[i].c_title_.ToString() + ",";
			rowStr += listData[i].c_desc_.ToString() + ",";
			for(int j = 0; j < listData[i].getRewards().Count; j++)
			{
				var listPoints = listData[i].getCheckPoints();
				var list = listData[i].getRewards();
				// Reward fields are written only when checkpoint and reward counts match;
				// otherwise the row is just maxPoint,title,desc,index.
				if(listPoints.Count == list.Count)
				{
					rowStr += listPoints[j].ToString() + ",";
					rowStr += list[j].reward_type_.ToString() + ",";
					rowStr += list[j].reward_count_.ToString() + ",";
					rowStr += list[j].reward_id_.ToString() + ",";
				}
			}
			rowStr += listData[i].index_.ToString();

			// The last row gets no trailing newline, so splitting yields one line for the header
			// plus one per config row.
			if (i != listData.Count - 1)
				csvStr += rowStr + '\n';
			else
				csvStr += rowStr;
		}

		string[] strCSV = csvStr.TrimEnd('\n').Split (new char[]{'\n'});
		map.SetMapCsv(strCSV);
		// With no config rows, the reward panel is hidden again.
		if (map != null && listData.Count > 0)
		{
			carnivalRewardPanel.setData(map.getData(FestiCarnivalSysManager.getInstance().configIndex, FestiCarnivalSysManager.getInstance().globalWeight));
		}
		else
		{
			carnivalRewardPanel.gameObject.SetActive(false);
		}
	}
	//----------------
	/// <summary>
	/// 刷新界面
	/// </summary>
	public void refresh()
	{
		// Only the sub-panel currently shown is refreshed.
		if (carnivalItemPanel != null && carnivalItemPanel.gameObject.activeSelf)
		{
			carnivalItemPanel.refresh();
		}
		if (carnivalRewardPanel != null && carnivalRewardPanel.gameObject.activeSelf)
		{
			carnivalRewardPanel.refresh();
		}
		for (int i = 0; i < mainButtons.Count; ++i)
		{
			mainButtons[i].refresh();
		}
	}
	//----------------
	public void destroy()
	{
		GameObject.Destroy (gameObject);
	}
}
