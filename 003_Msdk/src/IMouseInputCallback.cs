/*
 * Receives mouse events: down, up, drag with start and current positions, wheel, and long or short
 * press.
 */
using UnityEngine;

public interface IMouseInputCallBack
{
	void OnMouseDown();

	void OnMouseUp();

	void OnMouseDownMove(Vector3 downPos, Vector3 curPos);

	void OnMouseRoll(float mouseRoll);

	void OnLongPress(Vector3 pos);

	void OnShortPress();
}
