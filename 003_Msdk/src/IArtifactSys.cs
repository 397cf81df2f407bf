/*
 * An interface of ten handlers: OnClickToggle takes an ArtifaceToggleType, Forging's treePage is
 * -1 when omitted, and ShowDowerTree takes a DowerTreeEnum.
 */
using UnityEngine;

public interface IArtifactSys
{
    void OnClickToggle(ArtifaceToggleType type);
    void Activate();
    void Forging(int num, int treePage = -1);
    void isSelectec(bool isSelected);
    void quickPage(bool isRight);
    void OnQuick();
    void SelectedDower(SelectedDowerData data);
    void DowerReset();
    void ShowDowerTree(DowerTreeEnum tree);
    void ShowRule();
}
