/*
 * Declares the coloring view's callbacks for applying, reverting and saving colors, choosing free
 * styles and color plans, and rotating the role model by a float amount.
 */
using static GameClient;
using UnityEngine;

public interface IColoringCallback
{
	void Close();

	void ClickColoring();

	void ClickRevert();

	void ClickBack();

	void ClickSaveFreeColor();

	void ClickFreeColoring(EColorStyleType type);

	void FreeColorChange(Color color, float alpha);

	void ColorPlanChange(EColorStyleType type, int add);

	void RotateRole(float x);
}
