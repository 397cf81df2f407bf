/*
 * Builds the pet awakening info panel, finds its child widgets by name and fills them from
 * PetItemData. It shows the current and next awakening rank labels and sets up the shared center
 * and bottom sections for the awakening subsystem. A preview button forwards clicks to the
 * callback.
 */
using UnityEngine;

public class PetInfoForAwakeningUI : PetInfoUIBase
{
	PetCommonItemUI PetItem;
	UILabel Label_CurLevel;
	UILabel Label_NextLevel;
	
	GameObject Center;
	GameObject Bottom;

	PetInfoCommonCenterUI m_commonCenter;
	PetInfoCommonBottomUI m_commonBottom;

	GameObject Btn_Preview;
	
	public PetInfoForAwakeningUI(IPetInfoCallback callback,GameObject parentGo):base(callback,"PetSys/PetInfo_Awakening",parentGo)
	{
		PetItem = new PetCommonItemUI(TGCommonFunc.GetGameObjectByName(m_root,"PetItem"));

		Label_CurLevel = TGCommonFunc.GetComponentByName<UILabel>(m_root,"Label_CurLevel");
		Label_NextLevel = TGCommonFunc.GetComponentByName<UILabel>(m_root,"Label_NextLevel");

		Center = TGCommonFunc.GetGameObjectByName(m_root,"Center");
		m_commonCenter = new PetInfoCommonCenterUI(Center);
		Bottom = TGCommonFunc.GetGameObjectByName(m_root,"Bottom");
		m_commonBottom = new PetInfoCommonBottomUI(m_callback,Bottom);

		Btn_Preview = TGCommonFunc.GetGameObjectByName(m_root,"Btn_Preview");

		TGCommonFunc.AddBtnMsg(Btn_Preview,delegate(GameObject gg){
			callback.OnPreview();
		});
	}
	
	public override void Destroy()
	{
		// Child widgets are destroyed and nulled before the base teardown; the null checks make a
		// second Destroy skip them.
		if(PetItem != null){PetItem.Destroy();PetItem = null;}
		if(m_commonCenter != null){m_commonCenter.Destroy();m_commonCenter = null;}
		if(m_commonBottom != null){m_commonBottom.Destroy();m_commonBottom = null;}

		Label_CurLevel = null;
		Label_NextLevel = null;
		
		Center = null;
		Bottom = null;

		Btn_Preview = null;

		base.Destroy();
	}

	public override void SetData(PetItemData data)
	{
		Enable(true);
		
		PetItem.SetData(data);
		
		Label_CurLevel.text = data.awakenRank+PetPredefine.awakenRankTail;
		// E.g. awakenRank 3 shows 3 and 4, each followed by the rank suffix text.
		Label_NextLevel.text = (data.awakenRank+1)+PetPredefine.awakenRankTail;
		Label_NextLevel.gameObject.SetActive(data.isAwakenRankMax);
		// The next-rank label is hidden once the awakening rank is at max.
		Label_NextLevel.gameObject.SetActive(!data.isAwakenRankMax);

		m_commonCenter.SetData(data,PetChildSysType.InfoAwakening);
		m_commonBottom.SetData(data,PetChildSysType.InfoAwakening);

		// Preview is offered only for a pet that can become human and has not yet done so.
		Btn_Preview.SetActive(!data.beHuman && data.canBeHuman);
	}

	public void ShowFXU()
	{
		m_commonCenter.ShowFXU();
	}
}
