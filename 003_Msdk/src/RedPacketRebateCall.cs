/*
 * Button handlers for a rebate screen, each receiving the clicked GameObject.
 */
using UnityEngine;

public interface RedPacketRebateCall
{
    void OnClickBackBtn(GameObject go);
    void OnClickRedPackeBtn(GameObject go);
    void OnClickShuoMingBtn(GameObject go);
}
