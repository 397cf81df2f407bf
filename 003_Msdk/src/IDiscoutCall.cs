/*
 * Passes the clicked GameObject to whatever implements this click handler.
 */
using UnityEngine;

public interface IDiscoutCall
{
	void Onclick(GameObject obj);
}
