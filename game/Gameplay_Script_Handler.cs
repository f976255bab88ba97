using UnityEngine;

/// <summary>
/// One level's setup, as the scene sets it.
/// </summary>
[System.Serializable]
public class LevelConfig
{
	public bool Airplanemode;
	public bool pick;
	public bool drop;
	public bool pickAndDrop;
	public GameObject parkingpos1;
	public GameObject parkingpos2;
}

/// <summary>
/// The level's hub: what the gameplay scripts reach through gsh, the gameplay buttons and the
/// level's end. The level ends once; later fail or complete calls change nothing.
/// </summary>
public class Gameplay_Script_Handler : MonoBehaviour
{
	public static Gameplay_Script_Handler gsh;

	public int selectedLevel_Prefs;
	public LevelConfig[] lbconfig;

	public GameObject player;
	public GameObject playerbus;
	public GameObject planeCamera;
	public GameObject throttleBar;

	public GameObject explosionPrefab;
	public GameObject engineExplosion;
	public GameObject engineSmoke;
	public Transform nextcheckpointtransorm;

	[Space(20)]
	public GameObject[] gamePlayButtons;
	public GameObject levelFailDialog;
	public GameObject levelCompleteDialog;
	bool levelEnded;

	void Awake ()
	{
		gsh = this;
	}

	void Start ()
	{
		if(SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.gpSound);
		}
	}

	public void hide_all_game_play_buttons ()
	{
		for(int i = 0; i < gamePlayButtons.Length; i++)
		{
			gamePlayButtons[i].SetActive(false);
		}
	}

	public void show_all_game_play_buttons ()
	{
		for(int i = 0; i < gamePlayButtons.Length; i++)
		{
			gamePlayButtons[i].SetActive(true);
		}
	}

	public void level_fail_dailoug ()
	{
		if(endLevel(levelFailDialog))
		{
			playEndSound(false);
		}
	}

	/// <summary>
	/// Credits the level's coins and unlocks the next level.
	/// </summary>
	public void level_complete_dailoug ()
	{
		if(endLevel(levelCompleteDialog))
		{
			playEndSound(true);
			MyStoreHandler.myStoreInstance.setTotalCoins(MyStoreHandler.myStoreInstance.getTotalCoins() + MyStoreHandler.myStoreInstance.assignCoinsPerLevel(selectedLevel_Prefs));
			if(PlayerPrefs.GetInt("unlockLevel") < selectedLevel_Prefs + 1)
			{
				PlayerPrefs.SetInt("unlockLevel", selectedLevel_Prefs + 1);
			}
		}
	}

	bool endLevel (GameObject dialog)
	{
		if(levelEnded)
		{
			return false;
		}
		levelEnded = true;
		hide_all_game_play_buttons();
		dialog.SetActive(true);
		return true;
	}

	void playEndSound (bool complete)
	{
		if(SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.levelFail_Or_CompleteSound(complete ? SoundManager_Script._instance.levelComplete : SoundManager_Script._instance.levelFail);
		}
	}
}
