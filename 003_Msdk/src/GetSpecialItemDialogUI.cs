/*
 * Binds the special-item popup prefab: an item box, a finish mark, a count label and a TweenAlpha
 * on the root. Show fills these and replays the fade from the start. When the fade finishes,
 * OnClose runs the close callback, so the popup closes on its own after the tween, with no button.
 * GetSpecialItemDialogData carries the values GetSpecialItemDialog computes.
 */
using UnityEngine;

public class GetSpecialItemDialogUI {
	
	private const string m_finishGOName = "Sprite_Finish";
	private const string m_countLabelName = "Label_ItemCount";
	private const string m_normalItemName = "ItemBox";
	private const string m_closeBgName = "Sprite_Bg0";
	
	private GameObject m_dialogGO;
	private GameObject m_finishGO;
	private UILabel m_countLabel;
	private ItemNormalUI m_normalItemUI;
	private System.Action m_closeCall;
	
	private TweenAlpha m_tweenAlpha;
	
	public GetSpecialItemDialogUI(GameObject dialogGO, System.Action closeCall)
	{
		m_dialogGO = dialogGO;
		m_closeCall = closeCall;
		GameObject itemGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_normalItemName);
		m_normalItemUI = new ItemNormalUI(itemGO);
		m_finishGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_finishGOName);
		m_countLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_countLabelName);
		m_tweenAlpha = m_dialogGO.GetComponent<TweenAlpha>();
		// The end of the tween is the only close trigger wired up here.
		m_tweenAlpha.SetOnFinished(OnClose);
	}
	
	public void Show(GetSpecialItemDialogData data)
	{
		m_normalItemUI.Show(data.ItemNormalData, string.Empty);
		// The count shows as owned/needed, for example "12/30".
		m_countLabel.text = data.ItemNormalData.ItemCount + "/" + data.NeedCount;
		m_finishGO.SetActive(data.Finish);
		m_dialogGO.SetActive(true);
		// The tween is reset before playing forward, so a repeated Show runs the whole fade again.
		m_tweenAlpha.ResetToBeginning();
		m_tweenAlpha.PlayForward();
	}
	
	public void Hide()
	{
		m_dialogGO.SetActive(false);
	}
	
	private void OnClose()
	{
		if(m_closeCall != null)
		{
			m_closeCall();
		}
	}
}

public class GetSpecialItemDialogData
{
	/// <summary>
	/// The data object is created inline, so GetDialogData can set its fields right away.
	/// </summary>
	public ItemNormalData ItemNormalData = new ItemNormalData();
	public int NeedCount;
	public bool Finish;
}
