/*
 * An interface with three callbacks: a content index, an arrow direction flag, and close.
 */
using UnityEngine;

public interface IBackFlowBulletinDialogCallback
{
    void OnGoContent(int index);
    void OnArrow(bool left);
    void OnClose();
}
