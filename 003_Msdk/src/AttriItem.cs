/*
 * Builds one row of an attribute list by instantiating the prefab cached under a fixed key in
 * SoulSys.m_ObjDic, then keeps references to its labels, icon and background. The row is filled
 * either with values or as a blank spacer, and its background alternates by row index.
 */
using UnityEngine;
using static GameClient;

public class AttriItem 
{
	private GameObject m_go;
	private UILabel m_desLabel;
	private UILabel m_curLabel;
	private UILabel m_nextLabel;
	private UILabel m_addLabel;
	private UISprite m_icon;
	private GameObject m_bg;
	/// <summary>
	/// The new row object is named after index i, and the prefab key must already be loaded in
	/// SoulSys.m_ObjDic.
	/// </summary>
	public AttriItem(GameObject parent, int i)
	{
		m_go = PubMethod.GetInstanceGobyPrefab((GameObject)SoulSys.m_ObjDic["PlayerSys/SoulSys/SoulAttriItem"], parent);
		m_go.name = i.ToString();
		m_desLabel = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_Name");
		m_curLabel = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_Cur");
		m_nextLabel = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_Next");
		m_addLabel = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label_Property");
		m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_go, "Sprite_Property");
		m_bg = TGCommonFunc.GetGameObjectByName(m_go, "Sprite_BG");
	}

	public void SetData(string des, int cur, int next, int add, string icon, int i)
	{
		m_desLabel.text = des;
		// A negative cur shows nothing, and a negative next shows the colour-tagged max-level
		// text. For example, cur 5 and next -1 display "5" and that label.
		m_curLabel.text = cur >= 0 ? cur.ToString() : string.Empty;
		m_nextLabel.text = next < 0 ? "[ffe957]已满级[-]" : next.ToString();
		m_addLabel.text = string.Format("  +{0}", add);
		m_icon.spriteName = icon;

		// Even indices show the background and odd ones hide it: i = 0 shown, i = 1 hidden.
		if(i % 2 != 0)
		{
			m_bg.SetActive(false);
		}
		else
		{
			m_bg.SetActive(true);
		}
	}

	/// <summary>
	/// Sets the icon inactive, while the value overload only changes the sprite name and never sets
	/// the icon's active state.
	/// </summary>
	public void SetData(int i)
	{
		m_desLabel.text = string.Empty;
		m_curLabel.text = string.Empty;
		m_nextLabel.text = string.Empty;
		m_addLabel.text = string.Empty;
		m_icon.gameObject.SetActive(false);

		if(i % 2 != 0)
		{
			m_bg.SetActive(false);
		}
		else
		{
			m_bg.SetActive(true);
		}
	}

	public void Destroy()
	{
		if(m_go != null)
		{
			Object.Destroy(m_go);
		}
	}
}
