/*
 * Plays one splash movie, then loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashVideo : MonoBehaviour 
{
	public bool vitalSplash;
	public bool pelderixSplash;
	public bool titanSplash;
	public bool whiplashSplash;
	public bool bribeVelSplash;

	void Start () 
	{

		// Only the first flag set picks the movie; if none is set, no movie plays and the scene
		// still loads.
		if(vitalSplash)
		{
			Handheld.PlayFullScreenMovie("Vital.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
		else if(pelderixSplash)
		{
			Handheld.PlayFullScreenMovie("PELDERIX.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
		else if(titanSplash)
		{
			Handheld.PlayFullScreenMovie("Titan.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
		else if(whiplashSplash)
		{
			Handheld.PlayFullScreenMovie("Whiplash.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
		else if(bribeVelSplash)
		{
			Handheld.PlayFullScreenMovie("BRAVAREN.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
		// Runs whether or not a movie was played.
		SceneManager.LoadScene(1);
	}
}
