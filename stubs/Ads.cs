// Plain stand-ins for the ad and in-app billing SDK. The ad ends at once; the store answers
// unpaid to every request and restores nothing. Only a test's own call of PurchaseSuccessful
// grants an item.
using System;
using UnityEngine;

public class ConsoliAds
{
    public static event Action onRewardedVideoAdShownEvent;
    internal static void RewardedVideoShown() { onRewardedVideoAdShownEvent?.Invoke(); }
}

public static class ConsoliGSSUtills
{
    public static void showRewardedVideo()
    {
        Debug.Log("Stand-in rewarded ad played");
        ConsoliAds.RewardedVideoShown();
    }

    public static void removeAds() { PlayerPrefs.SetInt("RemoveAds", 1); }
    public static void logScreen(string message) { Debug.Log(message); }
}

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string Id);
    void PurchaseFailed(string Id);
}

public class GSSInAppPurchases : MonoBehaviour
{
    [Serializable]
    public class Sku { public string ID; }

    public Sku[] SKUS;

    public static void PurchaseItem(string id, IGSSInAppPurchases listener) { listener.PurchaseFailed(id); }
    public static void restorePurchases(IGSSInAppPurchases listener) { }
}
