/*
 * Keeps the player's coin balance and the plane and level unlocks in PlayerPrefs. It spends coins
 * on planes, grants coins for rewarded videos and applies the results of in-app purchases. Other
 * scripts and its own ad callback reach it through the static myStoreInstance, and it survives
 * scene loads. Coin reads go through the "totalCoins_Earned" key, so the totalCoins field only
 * mirrors the last value written. Purchases start in handlerIAPItem or RestoreButtonClick and
 * return through PurchaseSuccessful or PurchaseFailed, which match the id against SKUS entries by
 * fixed index; the menu handler's coin labels are then refreshed by hand.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MyStoreHandler : MonoBehaviour, IGSSInAppPurchases
{
    int totalCoins;
    public GSSInAppPurchases gssInApp;
    public GameObject RemoveAdsButton;
    public GameObject unlockAllButton;
    public GameObject inAppSheet;
    public int[] totalRewardsPerLevel;
    public int[] costOfProduct;
    /// <summary>
    /// The first instance to wake becomes the shared instance; any later copy destroys its own game
    /// object.
    /// </summary>
    public static MyStoreHandler myStoreInstance;
    void Awake()
    {
        if (myStoreInstance == null)
        {
            myStoreInstance = this;
        }
        else if (myStoreInstance != this)
        {
            Destroy(this.gameObject);
        }

        // Keeps the store object across scene loads, so the shared instance and its ad-event
        // subscription stay in place.
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        // A missing key reads as 0, so the remove-ads button stays visible until the flag is saved
        // as 1.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            RemoveAdsButton.SetActive(false);
        }
        else
        {
            RemoveAdsButton.SetActive(true);
        }
    }



    /// <summary>
    /// Reads PlayerPrefs on every call instead of the cached field; a missing key gives 0.
    /// </summary>
    public int getTotalCoins()
    {
        int value = PlayerPrefs.GetInt("totalCoins_Earned");
        return value;
    }
    /// <summary>
    /// Saves the balance at once; there is no range check, so whatever value is passed is stored.
    /// </summary>
    public void setTotalCoins(int temp)
    {
        totalCoins = temp;
        PlayerPrefs.SetInt("totalCoins_Earned", totalCoins);
    }


    /// <summary>
    /// levelNumber indexes totalRewardsPerLevel directly, so it must lie within the array's length.
    /// </summary>
    public int assignCoinsPerLevel(int levelNumber)
    {
        return totalRewardsPerLevel[levelNumber];
    }

    /// <summary>
    /// Compares the saved balance with the product's cost; for example, balance 500 and cost 500
    /// gives true.
    /// </summary>
    bool returnCheckTotalCoinsForProduct(int productNumber)
    {
        if (getTotalCoins() >= costOfProduct[productNumber])
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// With enough coins, it deducts the cost, for example 1200 minus 800 leaves 400. It then
    /// reuses the notEnoughCoins dialog as a success prompt and sets loadStore false, so the
    /// dialog's answer means using the plane rather than opening the store. Product n saves the key
    /// unlockedPlane_(n+1).
    /// </summary>
    public void buyProduct(int productNumber)
    {
        if (returnCheckTotalCoinsForProduct(productNumber))
        {
            setTotalCoins(getTotalCoins() - costOfProduct[productNumber]);

            Menus_Script_Handler.msh.notEnoughCoins.SetActive(true);
            // Child 1 of the dialog holds its message Text, and the plane name comes from
            // allPlanes at the same index as the product.
            Menus_Script_Handler.msh.notEnoughCoins.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "You have sucessfully unlocked "+Menus_Script_Handler.msh.allPlanes[productNumber].gameObject.name+" Do you want to use it now?";
            Menus_Script_Handler.msh.loadStore = false;
            if (productNumber == 0)
            {
                PlayerPrefs.SetString("unlockedPlane_1", "yes");
            }
            else if (productNumber == 1)
            {
                PlayerPrefs.SetString("unlockedPlane_2", "yes");
            }
            else if (productNumber == 2)
            {
                PlayerPrefs.SetString("unlockedPlane_3", "yes");
            }
            else if (productNumber == 3)
            {
                PlayerPrefs.SetString("unlockedPlane_4", "yes");
            }
        }
        else
        {
            // Without enough coins nothing is charged, and loadStore true makes the same dialog
            // lead to the store.
            Menus_Script_Handler.msh.notEnoughCoins.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "You do not enough coins to buy this product. Do you want to load the store?";
            Menus_Script_Handler.msh.notEnoughCoins.SetActive(true);
            Menus_Script_Handler.msh.loadStore = true;
        }
    }

    public int returnCostOfProduct(int productNumber)
    {
        return costOfProduct[productNumber];
    }

    /// <summary>
    /// Subscribes only while enabled; OnDisable removes the same handler, so a disabled store is
    /// not called.
    /// </summary>
    void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent += rewardedAdCompleted2;
    }
    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= rewardedAdCompleted2;
    }

    /// <summary>
    /// Sets the menu flag before the video starts; the completion handler clears it again.
    /// </summary>
    public void showRewardedAd()
    {
        Menus_Script_Handler.msh.inMyStoreRewardedAds = true;
        ConsoliGSSUtills.showRewardedVideo();
    }

    /// <summary>
    /// Called by the ad SDK's rewarded-video-shown event. It adds 200 coins through the shared
    /// instance, for example 350 becomes 550, then updates both coin labels and clears the menu
    /// flag.
    /// </summary>
    void rewardedAdCompleted2()
    {
        if (Menus_Script_Handler.msh.inMyStoreRewardedAds)
        {
        }
        myStoreInstance.setTotalCoins(MyStoreHandler.myStoreInstance.getTotalCoins() + 200);
        Menus_Script_Handler.msh.planeSelection_Coins.text = MyStoreHandler.myStoreInstance.getTotalCoins().ToString();
        Menus_Script_Handler.msh.totalCoinsEarned_text.text = MyStoreHandler.myStoreInstance.getTotalCoins().ToString();
        Menus_Script_Handler.msh.inMyStoreRewardedAds = false;
    }

    /// <summary>
    /// Passes this object as the receiver that gets PurchaseSuccessful or PurchaseFailed for the
    /// id.
    /// </summary>
    public void handlerIAPItem(string id) {
        GSSInAppPurchases.PurchaseItem(id, (IGSSInAppPurchases)this);
    }

    /// <summary>
    /// Each SKU index is checked by its own if, so SKUS needs at least seven entries. Index 0
    /// removes ads and 1 saves unlockLevel as 10. Indexes 2, 3 and 4 add 1000, 4000 and 10000
    /// coins. Index 5 unlocks all four planes, and 6 does all of that and also hides the unlock-all
    /// button.
    /// </summary>
    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(gssInApp.SKUS[0].ID))
        {
            ConsoliGSSUtills.logScreen("In Apps Purchased Successfully: Remove Ads");
            ConsoliGSSUtills.removeAds();
            RemoveAdsButton.SetActive(false);

        }
        if (Id.Equals(gssInApp.SKUS[1].ID))
        {
            ConsoliGSSUtills.logScreen("In Apps Purchased Successfully: Unlock All Levels");
            PlayerPrefs.SetInt("unlockLevel", 10);
            Menus_Script_Handler.msh.levelCheck();
        }
        if (Id.Equals(gssInApp.SKUS[2].ID))
        {
            ConsoliGSSUtills.logScreen("In Apps Purchased Successfully: 5000 Coins");
            myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + 1000);
        }
        if (Id.Equals(gssInApp.SKUS[3].ID))
        {
            ConsoliGSSUtills.logScreen("In Apps Purchased Successfully: 10,000 Coins");
           myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + 4000);
        }
        if (Id.Equals(gssInApp.SKUS[4].ID))
        {
            ConsoliGSSUtills.logScreen("In Apps Purchased Successfully: 15,000 Coins");
           myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + 10000);
        }
        if (Id.Equals(gssInApp.SKUS[5].ID))
        {
            ConsoliGSSUtills.logScreen("In Apps Purchased Successfully: Unlock All Airplanes");
            PlayerPrefs.SetString("unlockedPlane_1", "yes");
            PlayerPrefs.SetString("unlockedPlane_2", "yes");
            PlayerPrefs.SetString("unlockedPlane_3", "yes");
            PlayerPrefs.SetString("unlockedPlane_4", "yes");
        }

        if (Id.Equals(gssInApp.SKUS[6].ID))
        {
            ConsoliGSSUtills.logScreen("In Apps Purchased Successfully: Unlock Everything");
            PlayerPrefs.SetString("unlockedPlane_1", "yes");
            PlayerPrefs.SetString("unlockedPlane_2", "yes");
            PlayerPrefs.SetString("unlockedPlane_3", "yes");
            PlayerPrefs.SetString("unlockedPlane_4", "yes");

            PlayerPrefs.SetInt("unlockLevel", 10);
            ConsoliGSSUtills.removeAds();
            RemoveAdsButton.SetActive(false);
            unlockAllButton.SetActive(false);
            Menus_Script_Handler.msh.levelCheck();
        }

        // The coin labels are refreshed for every id, including ids that change no coins.
        Menus_Script_Handler.msh.planeSelection_Coins.text = MyStoreHandler.myStoreInstance.getTotalCoins().ToString();
        Menus_Script_Handler.msh.totalCoinsEarned_text.text = MyStoreHandler.myStoreInstance.getTotalCoins().ToString();
    }
    // Handler for Restore button
    public void RestoreButtonClick()
    {
        // Passes this object as the callback receiver, the same way handlerIAPItem does.
        GSSInAppPurchases.restorePurchases(this);
    }

    /// <summary>
    /// Only logs for the matching SKU, then hides the in-app sheet for any id, matched or not.
    /// </summary>
    public void PurchaseFailed(string Id)
    {
        if (gssInApp.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }
        if (gssInApp.SKUS[1].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
        if (gssInApp.SKUS[2].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
        if (gssInApp.SKUS[3].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
        if (gssInApp.SKUS[4].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
        if (gssInApp.SKUS[5].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
        if (gssInApp.SKUS[6].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
        inAppSheet.SetActive(false);
    }



}
