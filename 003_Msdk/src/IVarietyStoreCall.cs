/*
 * Handles a go button click, receiving the clicked GameObject.
 */
using UnityEngine;

public interface IVarietyStoreCall
{
	void OnClickGoBtn(GameObject go);
}
