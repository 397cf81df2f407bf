// Stand-in for the platform SDK's billing, the pay page that SDKPlatform's CallPay opens (through
// Msdk.WGPlatform.CallPay). Billing is not rebuilt: the page closes with nothing bought, and the SDK
// tells the game so, OnPayPageCloseNotify to the "MSDKMgr" object with a code that is no success in
// either of the SDK's conventions (0 for a server's result, 1 for a share). Nothing here can answer
// paid.
using UnityEngine;

public static class BillingSdk
{
    public const string Unpaid = "-1";

    internal static void CallPay(AndroidJavaCall call)
    {
        Debug.Log("pay page for " + call.Args[0] + " (" + call.Args[1] + ") closed: nothing bought");
        SignInSdk.Send("OnPayPageCloseNotify", Unpaid);
    }
}
