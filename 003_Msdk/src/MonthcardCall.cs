/*
 * Month card callbacks for left and right cells, their get buttons and a prompt, each given the
 * clicked GameObject.
 */
using UnityEngine;

public interface MonthcardCall
{
	void OnClickLeftBtn(GameObject go);

	void OnClickRightCell(GameObject go);

	void OnClickPrompt(GameObject go);

	void OnClickLeftGet(GameObject go);

	void OnClickRightGet(GameObject go);
}
