using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu: coins, level buttons, the shared store popup and the saved sound levels.
/// </summary>
public class Menus_Script_Handler : MonoBehaviour
{
	public static Menus_Script_Handler msh;

	// Child 1 of the popup holds its message Text.
	public GameObject notEnoughCoins;
	public GameObject[] allPlanes;
	public bool loadStore;
	public bool inMyStoreRewardedAds;
	public Text planeSelection_Coins;
	public Text totalCoinsEarned_text;
	public Button[] levelButtons;

	void Awake ()
	{
		msh = this;
	}

	void Start ()
	{
		planeSelection_Coins.text = MyStoreHandler.myStoreInstance.getTotalCoins().ToString();
		totalCoinsEarned_text.text = MyStoreHandler.myStoreInstance.getTotalCoins().ToString();
		levelCheck();
		SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);
		SoundManager_Script._instance.set_AudioListinerVolume(PlayerPrefs.GetFloat("savedVolume", 1));
		SoundManager_Script._instance.set_AudioListinerMusic(PlayerPrefs.GetFloat("savedMusicVolume", 1));
	}

	/// <summary>
	/// Opens the level buttons up to the stored unlockLevel; the first level is always open.
	/// </summary>
	public void levelCheck ()
	{
		for(int i = 0; i < levelButtons.Length; i++)
		{
			levelButtons[i].interactable = i == 0 || i < PlayerPrefs.GetInt("unlockLevel");
		}
	}
}
