/*
 * Handles a go button click, receiving the GameObject that was clicked.
 */
using UnityEngine;

public interface IDoubleRevenueCall
{
	void OnClickGoBtn(GameObject go);
}
