/*
 * Dialog for turning pet fragments into pets. SetData computes how many can be made, the reduce,
 * add and max buttons keep the chosen count between zero and that limit, and the synthesize button
 * passes the count to the callback. The background, close and cancel buttons only hide the dialog.
 */
using UnityEngine;

public class PetSynthesisDialogUI : UIBase
{
	GameObject Sprite_BlackBg;
	GameObject Btn_Close;
	PetCommonItemUI PetItem;
	UILabel Label_FragmentNum;
	UILabel Label_SynthesisCount;
	GameObject Btn_Reduce;
	GameObject Btn_Add;
	GameObject Btn_Max;
	GameObject Btn_Cancel;
	GameObject Btn_Synthesis;
	
	int m_curNum;
	int m_maxNum;
	
	public PetSynthesisDialogUI(IPetSynthesisCallback callback):base("PetSys/PetSynthesisDialog")
	{
		Sprite_BlackBg = TGCommonFunc.GetGameObjectByName(m_root,"Sprite_BlackBg");
		Btn_Close = TGCommonFunc.GetGameObjectByName(m_root,"Btn_Close");
		
		Btn_Reduce = TGCommonFunc.GetGameObjectByName(m_root,"Btn_Reduce");
		Btn_Add = TGCommonFunc.GetGameObjectByName(m_root,"Btn_Add");
		Btn_Max = TGCommonFunc.GetGameObjectByName(m_root,"Btn_Max");
		Btn_Cancel = TGCommonFunc.GetGameObjectByName(m_root,"Btn_Cancel");
		Btn_Synthesis = TGCommonFunc.GetGameObjectByName(m_root,"Btn_Synthesis");
		
		Label_FragmentNum = TGCommonFunc.GetComponentByName<UILabel>(m_root,"Label_FragmentNum");
		Label_SynthesisCount = TGCommonFunc.GetComponentByName<UILabel>(m_root,"Label_SynthesisCount");
		PetItem = new PetCommonItemUI(TGCommonFunc.GetGameObjectByName(m_root,"PetItem"));
		
		TGCommonFunc.AddBtnMsg(Sprite_BlackBg,delegate(GameObject gg){
			Enable(false);
		});
		TGCommonFunc.AddBtnMsg(Btn_Close,delegate(GameObject gg){
			Enable(false);
		});
		TGCommonFunc.AddBtnMsg(Btn_Cancel,delegate(GameObject gg){
			Enable(false);
		});
		
		TGCommonFunc.AddBtnMsg(Btn_Reduce,OnChangeNum);
		TGCommonFunc.AddBtnMsg(Btn_Add,OnChangeNum);
		TGCommonFunc.AddBtnMsg(Btn_Max,OnChangeNum);
		
		TGCommonFunc.AddBtnMsg(Btn_Synthesis,delegate(GameObject gg){
			// The current count is sent as it stands, which can be 0.
			callback.OnSynthesis(m_curNum);
		});
		
	}
	
	public override void Destroy()
	{
		if(PetItem != null){PetItem.Destroy();PetItem = null;}
		
		Sprite_BlackBg = null;
		Btn_Close = null;
		Btn_Reduce = null;
		Btn_Add = null;
		Btn_Max = null;
		Btn_Cancel = null;
		Btn_Synthesis = null;
		Label_FragmentNum = null;
		Label_SynthesisCount = null;

		base.Destroy();
	}
	
	public void SetData(PetFragmentData data,int max = 100)
	{
		Enable(true);
		// Integer division gives whole syntheses, so needCount must be nonzero; e.g. count 25,
		// needCount 10 and max 100 give min(100, 2) = 2.
		m_maxNum = Mathf.Min(max,data.count/data.needCount);

		// Starts at 1 when at least one synthesis is possible, else 0.
		m_curNum = m_maxNum >0?1:0;
		
		PetItem.SetData(data);
		
		Label_FragmentNum.text = string.Format(PetPredefine.curFragmentNum,data.count);
		RefreshSynthesisCount();
	}
	
	public void RefreshSynthesisCount()
	{
		Label_SynthesisCount.text = string.Format(PetPredefine.fragmentSynthesisNum,m_curNum,m_maxNum);
	}
	
	public void OnChangeNum(GameObject go)
	{
		// One handler serves three buttons, told apart by the sender; e.g. with max 2, Add from 2
		// stays at 2 and Reduce from 1 goes to 0.
		if(go == Btn_Reduce && m_curNum > 0){m_curNum--;}
		else if(go == Btn_Add && m_curNum < m_maxNum){m_curNum++;}
		else if(go == Btn_Max){m_curNum = m_maxNum;}
		
		RefreshSynthesisCount();
	}
}
