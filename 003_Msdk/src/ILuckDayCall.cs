/*
 * Callbacks for close, wash and cell clicks, each given the clicked GameObject.
 */
using UnityEngine;

public interface ILuckDayCall
{
	void OnCloseBtn(GameObject go);

	void OnWashBtn(GameObject go);

	void OnClickCell(GameObject cell);
}
