/*
 * Callbacks a collection item activity uses to close itself or open its question dialog.
 */
using UnityEngine;

public interface ICollectionItemActivity
{
	void OnCloseDialog();

	void OnQuestionDialog();
}
