/*
 * Wraps a named child box and its Label_Count label, and shows the box only while the count string
 * is non-empty.
 */
using UnityEngine;

public class LotteryLimitCountBox
{
	private GameObject m_boxGO;

	private UILabel m_countLabel;

	public LotteryLimitCountBox(GameObject parent, string name)
	{
		this.m_boxGO = TGCommonFunc.GetGameObjectByName(parent, name);
		this.m_countLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_boxGO, "Label_Count");
	}

	public void Show(string count)
	{
		this.m_boxGO.SetActive(!string.IsNullOrEmpty(count));
		this.m_countLabel.text = count;
	}
}
