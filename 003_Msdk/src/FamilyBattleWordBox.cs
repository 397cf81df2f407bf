/*
 * Pairs a word-box object with its label as two public fields and has no logic.
 */
using UnityEngine;

public class FamilyBattleWordBox
{
    public GameObject WordBox;
    public UILabel WordLabel;
}
