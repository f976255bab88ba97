/*
 * Drives the menu scene's store, menu, sound manager and splash through their public methods, then
 * checks coins, PlayerPrefs keys, UI state and audio sources. Each test builds objects with the
 * Scene helpers and may seed PlayerPrefs first. It then steps the host with Host.Frame or Host.Run
 * before checking state that depends on a frame or on elapsed time. Menu state is read back
 * through Menus_Script_Handler.msh, and audio through the sound manager's child sources.
 */
using UnityEngine;
using Xunit;

public class StoreTests : Scene
{
    [Fact]
    public void BuyingAPlaneSpendsCoinsAndUnlocksIt()
    {
        var store = Store();
        store.setTotalCoins(600);
        // Product 1 costs 500, so 600 − 500 leaves 100. The plane at index 1 is stored under the
        // key unlockedPlane_2.
        store.buyProduct(1);
        Assert.Equal(100, store.getTotalCoins());
        Assert.Equal("yes", PlayerPrefs.GetString("unlockedPlane_2"));
        // The same popup serves both success and failure. A loadStore value of false marks this as
        // the success message.
        Assert.True(Menus_Script_Handler.msh.notEnoughCoins.activeSelf);
        Assert.Contains("unlocked Plane 2", Message());
        Assert.False(Menus_Script_Handler.msh.loadStore);
    }

    [Fact]
    public void BuyingWithoutEnoughCoinsAsksToLoadTheStore()
    {
        var store = Store();
        // One coin short of 500, so no coins are spent and the plane key stays empty.
        store.setTotalCoins(499);
        store.buyProduct(1);
        Assert.Equal(499, store.getTotalCoins());
        Assert.Equal("", PlayerPrefs.GetString("unlockedPlane_2"));
        Assert.Contains("load the store", Message());
        Assert.True(Menus_Script_Handler.msh.loadStore);
    }

    [Fact]
    public void RewardedAdGivesTwoHundredCoins()
    {
        var store = Store();
        store.setTotalCoins(50);
        // 50 + 200 = 250, which must appear in both coin texts. The rewarded-ads flag is expected
        // to be cleared afterwards.
        store.showRewardedAd();
        Assert.Equal(250, store.getTotalCoins());
        Assert.Equal("250", Menus_Script_Handler.msh.planeSelection_Coins.text);
        Assert.Equal("250", Menus_Script_Handler.msh.totalCoinsEarned_text.text);
        Assert.False(Menus_Script_Handler.msh.inMyStoreRewardedAds);
    }

    [Fact]
    public void RefusedPurchaseClosesTheSheetAndRemovedAdsHideTheButton()
    {
        // Set before Store and the frame, so the store's start-up finds ads already removed.
        PlayerPrefs.SetInt("RemoveAds", 1);
        var store = Store();
        Host.Frame();
        Assert.False(store.RemoveAdsButton.activeSelf);

        // After a restore, handling sku4 through handlerIAPItem is expected to close the sheet and
        // add no coins.
        store.RestoreButtonClick();
        store.handlerIAPItem("sku4");
        Assert.False(store.inAppSheet.activeSelf);
        Assert.Equal(0, store.getTotalCoins());
    }

    [Fact]
    public void EachSkuGrantsItsItem()
    {
        var store = Store();
        // sku0 removes ads and sku1 enables the last level button. Starting from zero coins, sku2
        // to sku4 together add 15000. sku5 unlocks plane 4.
        store.PurchaseSuccessful("sku0");
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.False(store.RemoveAdsButton.activeSelf);
        store.PurchaseSuccessful("sku1");
        Assert.True(Menus_Script_Handler.msh.levelButtons[9].interactable);
        store.PurchaseSuccessful("sku2");
        store.PurchaseSuccessful("sku3");
        store.PurchaseSuccessful("sku4");
        Assert.Equal(15000, store.getTotalCoins());
        Assert.Equal("15000", Menus_Script_Handler.msh.totalCoinsEarned_text.text);
        store.PurchaseSuccessful("sku5");
        Assert.Equal("yes", PlayerPrefs.GetString("unlockedPlane_4"));

        // A fresh reset and rebuild, so that sku6 alone is shown to unlock plane 1, all ten levels
        // and ad removal, and to hide its own button.
        Host.Reset();
        store = Store();
        store.PurchaseSuccessful("sku6");
        Assert.Equal("yes", PlayerPrefs.GetString("unlockedPlane_1"));
        Assert.Equal(10, PlayerPrefs.GetInt("unlockLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.False(store.unlockAllButton.activeSelf);
        Assert.True(Menus_Script_Handler.msh.levelButtons[9].interactable);
    }

    [Fact]
    public void MenuShowsCoinsLevelsAndRestoresSound()
    {
        // Seeded before Store and the frame, so the menu's start-up reads these values.
        PlayerPrefs.SetInt("totalCoins_Earned", 750);
        PlayerPrefs.SetInt("unlockLevel", 3);
        PlayerPrefs.SetFloat("savedVolume", 0.4f);
        Store();
        Host.Frame();
        var menu = Menus_Script_Handler.msh;
        Assert.Equal("750", menu.planeSelection_Coins.text);
        Assert.Equal("750", menu.totalCoinsEarned_text.text);
        // An unlockLevel of 3 enables buttons 0 to 2 and leaves index 3 off.
        Assert.True(menu.levelButtons[2].interactable);
        Assert.False(menu.levelButtons[3].interactable);
        Assert.Equal("menu", Source(0).clip.name);
        Assert.True(Source(0).isPlaying);
        Assert.Equal(0.4f, AudioListener.volume);
        // The master volume comes from savedVolume through AudioListener. With no savedMusicVolume
        // set, the test expects source 0 at 1.
        Assert.Equal(1, Source(0).volume);

        // An unlockLevel of 0 still enables the first button.
        PlayerPrefs.SetInt("unlockLevel", 0);
        menu.levelCheck();
        Assert.True(menu.levelButtons[0].interactable);
        Assert.False(menu.levelButtons[1].interactable);
    }

    [Fact]
    public void SoundManagerSurvivesLoadsAppliesLevelsAndPlaysEffects()
    {
        var sound = Sound();
        var copy = Sound();
        // After one frame the second manager is expected to be destroyed. Unity's == operator
        // reports a destroyed object as null.
        Host.Frame();
        Assert.True(copy == null);
        // The first manager must still exist after a scene load.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        Assert.True(sound);

        sound.volumeSilder.value = 0.3f;
        sound.changeVolume();
        sound.musicSilder.value = 0.6f;
        sound.changeMusic_Vol();
        // The master slider sets AudioListener. The music slider sets source 0 and the
        // savedMusicVolume pref.
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("savedMusicVolume"));
        Assert.Equal(0.6f, Source(0).volume);

        sound.playMusic_Sound(sound.gpSound);
        sound.gp_Sound_Stop();
        Assert.False(Source(0).isPlaying);
        sound.gp_Sound_Resume();
        Assert.True(Source(0).isPlaying);

        // A click straight after a ding leaves the ding on source 2. After 0.6 seconds a click
        // replaces it, and a later ding replaces the click.
        sound.dingSoundEffect();
        sound.buttonClickSound();
        Assert.Equal("ding", Source(2).clip.name);
        Host.Run(0.6f);
        sound.buttonClickSound();
        Assert.Equal("click", Source(2).clip.name);
        sound.dingSoundEffect();
        Assert.Equal("ding", Source(2).clip.name);

        // The fail and complete clips play on source 3.
        sound.levelFail_Or_CompleteSound(sound.levelFail);
        Assert.True(Source(3).isPlaying);
        sound.Stop_levelFail_Or_CompleteSound();
        Assert.False(Source(3).isPlaying);
    }

    [Fact]
    public void SplashPlaysTheFirstFlaggedMovieThenLoadsTheMenu()
    {
        // Console output is captured to see which movie the splash plays. It is restored to
        // standard output before asserting, so later output still prints.
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        var splash = Make("Splash").AddComponent<SplashVideo>();
        // Both flags are set, but only the first, Titan, is expected to play.
        splash.titanSplash = splash.whiplashSplash = true;
        Host.Frame();
        System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("Titan.mp4", log.ToString());
        Assert.DoesNotContain("Whiplash", log.ToString());
        // The splash is expected to load build index 1 and destroy itself.
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.True(splash == null);
    }
}
