// Stand-in for the in-app billing plug-in. Billing is not rebuilt and answers unpaid: every purchase is
// reported back, as the native plug-in reports by message, to the scene's OnItemBuyIOS(string) as "Failed".
// Own code, written from the game's calls.
using UnityEngine;

public static class RRInappBillingPluginKit
{
    public static void InitInAppBillingSupport() { Debug.Log("InAppBilling: init"); }

    public static void BuyProduct(string productId)
    {
        Debug.Log("InAppBilling: BuyProduct " + productId + ": Failed");
        EngineHost.SendToScene("OnItemBuyIOS", "Failed");
    }
}
