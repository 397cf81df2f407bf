/*
 * Builds the strengthen panel of a pet's info screen from the "PetSys/PetInfo_Strengthen" prefab
 * under the given parent and fills it from a PetItemData. The constructor looks up each widget
 * once and wraps every child of "Items" in a PetStrengthenItemUI. The press and release of each of
 * those items are forwarded to the callback with the child's index. SetData refreshes the level
 * labels, the experience bar, the max and normal sections, the shared center part and the material
 * slots. PetInfoMainUI calls ShowExpChange and ShowFXU after an upgrade to animate the bar and
 * play the center effect.
 */
using UnityEngine;
using Proto;
using System.Collections.Generic;

/// <summary>
/// 强化界面
/// </summary>
public class PetInfoForStrengthenUI : PetInfoUIBase
{
	private PetCommonItemUI PetItem;
	
	private UILabel Label_CurLevel;
	private UILabel Label_NextLevel;
	private UISlider Slider_Exp;
	private UILabel Label_Exp;
	
	private GameObject Max;
	private GameObject Normal;
	
	private GameObject Center;
	
	private PetInfoCommonCenterUI m_commonCenter;
	
	private List<PetStrengthenItemUI> m_petStrengthenItemUiList;
	
	public PetInfoForStrengthenUI(IPetInfoCallback callback,GameObject parentGo)
		: base(callback,"PetSys/PetInfo_Strengthen",parentGo)
	{
		PetItem = new PetCommonItemUI(TGCommonFunc.GetGameObjectByName(m_root, "PetItem"));
		
		Label_CurLevel = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_CurLevel");
		Label_NextLevel = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_NextLevel");
		Slider_Exp = TGCommonFunc.GetComponentByName<UISlider>(m_root, "Slider_Exp");
		// The SliderRoll on the experience slider drives the bar animation used by ShowExpChange,
		// and repeatRate and step set its timing.
		SliderRoll_Slider_Exp = TGCommonFunc.AddSingleComponent<SliderRoll>(Slider_Exp.gameObject);
		SliderRoll_Slider_Exp.repeatRate = 0.01f;
		SliderRoll_Slider_Exp.step = 0.05f;
		Label_Exp = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Exp");
		
		Max = TGCommonFunc.GetGameObjectByName(m_root, "Max");
		Normal = TGCommonFunc.GetGameObjectByName(m_root, "Normal");
		
		Center = TGCommonFunc.GetGameObjectByName(m_root, "Center");
		
		m_commonCenter = new PetInfoCommonCenterUI(Center);
		
		GameObject items = TGCommonFunc.GetGameObjectByName(m_root, "Items");
		m_petStrengthenItemUiList = new List<PetStrengthenItemUI>();
		for (int i = 0; i < items.transform.childCount; i++)
		{	
			PetStrengthenItemUI test = new PetStrengthenItemUI(items.transform.GetChild(i).gameObject);
			m_petStrengthenItemUiList.Add(test);
			// The value is copied on every pass so that each closure captures its own slot number,
			// because a for-loop variable is shared by all iterations and capturing i would give
			// every handler the value childCount.
			int index = i;
			TGCommonFunc.AddBtnMsg(test.gameObject, delegate(GameObject go) 
				{
					m_callback.OnPressStrengthenItem(index);
				}, UIButtonMsg.Trigger.OnPress, AudioType.Click);
			TGCommonFunc.AddBtnMsg(test.gameObject, delegate(GameObject go) 
				{
					m_callback.OnReleaseStrengthenItem(index);
				}, UIButtonMsg.Trigger.OnRelease, AudioType.Click);
		}
	}
	
	/// <summary>
	/// Destroys the owned sub-views (the pet item, the center and every strengthen item) before
	/// dropping the widget references, and calls the base Destroy last.
	/// </summary>
	public override void Destroy ()
	{
		if(PetItem != null)
		{
			PetItem.Destroy();
			PetItem = null;
		}
		
		if(m_commonCenter != null)
		{
			m_commonCenter.Destroy();
			m_commonCenter = null;
		}
		
		if(m_petStrengthenItemUiList != null)
		{
			for(int i=0; i<m_petStrengthenItemUiList.Count; i++)
			{
				m_petStrengthenItemUiList[i].Destroy();
			}
			m_petStrengthenItemUiList.Clear();
			m_petStrengthenItemUiList = null;
		}
		
		Label_CurLevel = null;
		Label_NextLevel = null;
		Slider_Exp = null;
        SliderRoll_Slider_Exp = null;
		Label_Exp = null;
		Max = null;
		Normal = null;
		Center = null;
		
		base.Destroy ();
	}
	
	/// <summary>
	/// Shows the panel and refreshes it from data, and touches the material slots only when the pet
	/// is not at max level.
	/// </summary>
	public override void SetData (PetItemData data)
	{
		Enable(true);

		PetItem.SetData(data);
		
		// For example, level 5 gives "5" + levelPer and "6" + levelPer, and the next-level label
		// is hidden at max level.
		Label_CurLevel.text = data.level + PetPredefine.levelPer;
		Label_NextLevel.text = (data.level+1) + PetPredefine.levelPer;
		Label_NextLevel.gameObject.SetActive(!data.isLevelMax);
		
		Slider_Exp.value = data.curExp/data.needExp;
		// At max level the text is levelMaxStr; otherwise levelStr is formatted with the current
		// and needed experience, for example 30 and 100.
		Label_Exp.text = data.isLevelMax ? PetPredefine.levelMaxStr : string.Format(PetPredefine.levelStr,data.curExp,data.needExp);
		
		Normal.SetActive(!data.isLevelMax);
		Max.SetActive(data.isLevelMax);

        m_commonCenter.SetData(data, PetChildSysType.InfoStrengthen);
		
		// The first loop fills one slot per required material and the second continues from where
		// it stopped to hide the rest. For example, 2 needs and 4 slots fill slots 0 and 1 and
		// disable 2 and 3. The need list must not be longer than the slot list, or the list
		// indexer throws.
		if(data.isLevelMax == false)
		{
			int i = 0;

            for (; i < data.GetStrengthenNeedList().Count; i++)
            {
                m_petStrengthenItemUiList[i].SetData(data.GetStrengthenNeedList()[i]);
            }
			
			for (; i < m_petStrengthenItemUiList.Count; i++)
			{
				m_petStrengthenItemUiList[i].Enable(false);
			}
		}
	}
	
	public void ShowFXU()
	{
		m_commonCenter.ShowFXU();
	}
    #region 经验条动画
    private SliderRoll SliderRoll_Slider_Exp;

    /// <summary>
    /// Snaps the bar to lastExp first, then hands levelChange, curExp and true to SliderRoll.Play
    /// to animate from there.
    /// </summary>
    public void ShowExpChange(float lastExp, float curExp, int levelChange)
    {
        Slider_Exp.value = lastExp;
        SliderRoll_Slider_Exp.Play(levelChange, curExp, true);
    }
    #endregion
}
