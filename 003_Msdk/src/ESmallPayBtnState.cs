/*
 * Three button states in order: Pay 0, Get 1, Over 2.
 */
using ProtoObject;

public enum ESmallPayBtnState
{
    Pay,
    Get,
    Over
}
