/*
 * At Start, turns on multi-line mode for the UILabel on this GameObject.
 */
using UnityEngine;

[RequireComponent (typeof(UILabel))]
public class UIInputMultiLineHelper : MonoBehaviour {
	UILabel m_label;
	// Use this for initialization
	void Start () {
		m_label = gameObject.GetComponent<UILabel>();

		if(m_label != null){
			m_label.multiLine = true;
		}
	}
}
