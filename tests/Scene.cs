/*
 * Builds the objects the tests drive, laid out as the game's scenes hold them. Every test class
 * derives from Scene, so its constructor calls Host.Reset before each test. Make creates every
 * object. Sound, Store and Gameplay add components to those objects and fill the public fields
 * that the scripts under test read. Store calls Sound first. Source and Message reach back into
 * built objects by child index, so they rely on the child order that Sound and Store create.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Aeroplane;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part for a test: a clean engine, and objects built as a scene holds them.</summary>
public abstract class Scene
{
    /// <summary>
    /// xUnit builds a fresh instance of the test class for each fact, so this reset runs before
    /// every test body. Parallel runs are disabled, so the shared static Host is never reset by one
    /// test while another is using it.
    /// </summary>
    protected Scene() { Host.Reset(); }

    /// <summary>
    /// With no parent the object stays at the root. Passing active false builds hidden objects,
    /// such as the popup and the dialogs, so a test can see them being turned on.
    /// </summary>
    protected static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>A collider on its own object, as the other side of a contact.</summary>
    protected static Collider Body(string tag, GameObject parent = null) { return Make(tag, tag, parent).AddComponent<BoxCollider>(); }

    /// <summary>
    /// The four AudioSource children are made in order, so child index 0 to 3 picks each source.
    /// The tests read index 0 for music, 2 for short effects and 3 for the fail or complete clip.
    /// </summary>
    protected static SoundManager_Script Sound()
    {
        var sound = Make("SoundManager").AddComponent<SoundManager_Script>();
        for (int i = 0; i < 4; i++) Make("Source" + i, parent: sound.gameObject).AddComponent<AudioSource>();
        sound.volumeSilder = Make("Volume").AddComponent<Slider>();
        sound.musicSilder = Make("Music").AddComponent<Slider>();
        sound.mmSound = new AudioClip("menu", 60);
        sound.gpSound = new AudioClip("gameplay", 60);
        sound.buttonClick = new AudioClip("click", 0.2f);
        sound.dingSound = new AudioClip("ding", 0.5f);
        sound.levelFail = new AudioClip("fail", 2);
        sound.levelComplete = new AudioClip("complete", 2);
        return sound;
    }

    /// <summary>
    /// Goes through the static SoundManager_Script._instance, so a sound manager must have been
    /// built and have set that field. The child index follows the order Sound creates.
    /// </summary>
    protected static AudioSource Source(int child) { return SoundManager_Script._instance.transform.GetChild(child).GetComponent<AudioSource>(); }

    /// <summary>The menu scene's sound, store and menu, with seven SKUs, four planes and ten level buttons.</summary>
    protected static MyStoreHandler Store()
    {
        Sound();
        var menu = Make("Menu").AddComponent<Menus_Script_Handler>();
        // The popup starts hidden. Its second child holds the Text that Message reads, so Title
        // must stay the first child.
        menu.notEnoughCoins = Make("Popup", active: false);
        Make("Title", parent: menu.notEnoughCoins);
        Make("Message", parent: menu.notEnoughCoins).AddComponent<Text>();
        // Planes are named Plane 1 to Plane 4, so a test that buys product 1 expects Plane 2 in
        // the message.
        menu.allPlanes = Enumerable.Range(1, 4).Select(i => Make("Plane " + i)).ToArray();
        menu.planeSelection_Coins = Make("PlaneCoins").AddComponent<Text>();
        menu.totalCoinsEarned_text = Make("TotalCoins").AddComponent<Text>();
        // Ten buttons, index 0 to 9 for levels 1 to 10. The tests check index 9 and the edges of
        // unlockLevel.
        menu.levelButtons = Enumerable.Range(1, 10).Select(i => Make("Level " + i).AddComponent<Button>()).ToArray();
        var store = Make("Store").AddComponent<MyStoreHandler>();
        store.RemoveAdsButton = Make("RemoveAds");
        store.unlockAllButton = Make("UnlockAll");
        store.inAppSheet = Make("InAppSheet");
        store.gssInApp = store.gameObject.AddComponent<GSSInAppPurchases>();
        // IDs run from sku0 to sku6, and the tests pass these to PurchaseSuccessful and
        // handlerIAPItem.
        store.gssInApp.SKUS = Enumerable.Range(0, 7).Select(i => new GSSInAppPurchases.Sku { ID = "sku" + i }).ToArray();
        store.totalRewardsPerLevel = new[] { 0, 100, 150, 200, 250, 300, 350, 400, 450, 500, 550 };
        // Plane prices. The tests expect product 1 to cost 500, so 600 coins leave 100 and 499
        // coins are refused.
        store.costOfProduct = new[] { 300, 500, 2000, 4000 };
        return store;
    }

    /// <summary>
    /// Reads child 1 of the popup, the Text under Message, through the menu's static msh field.
    /// </summary>
    protected static string Message() { return Menus_Script_Handler.msh.notEnoughCoins.transform.GetChild(1).GetComponent<Text>().text; }

    /// <summary>A flight level: the hub with its buttons, dialogs, throttle, player plane and prefabs.</summary>
    protected static Gameplay_Script_Handler Gameplay(int level = 1)
    {
        var gsh = Make("Gameplay").AddComponent<Gameplay_Script_Handler>();
        gsh.selectedLevel_Prefs = level;
        // Eleven configs, all in aeroplane mode, so each level index from 0 to 10 has an entry.
        gsh.lbconfig = Enumerable.Range(0, 11).Select(i => new LevelConfig { Airplanemode = true }).ToArray();
        gsh.throttleBar = Make("Throttle");
        // The throttle starts at its full value of 1.
        gsh.throttleBar.AddComponent<Scrollbar>().value = 1;
        gsh.gamePlayButtons = new[] { gsh.throttleBar, Make("Steering") };
        gsh.levelFailDialog = Make("LevelFail", active: false);
        gsh.levelCompleteDialog = Make("LevelComplete", active: false);
        gsh.player = Make("Plane", "Player");
        gsh.player.AddComponent<Rigidbody>();
        gsh.player.AddComponent<AeroplaneController>();
        gsh.player.AddComponent<AeroplanePropellerAnimator>();
        gsh.explosionPrefab = Host.Prefab("Explosion");
        gsh.engineExplosion = Host.Prefab("EngineExplosion");
        gsh.engineSmoke = Host.Prefab("EngineSmoke");
        return gsh;
    }
}
