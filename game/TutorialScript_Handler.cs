using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// First-flight hints. In level 2 the box trigger shows steering hints; other levels keep the
/// sphere trigger, which points the throttle arrow down.
/// </summary>
public class TutorialScript_Handler : MonoBehaviour 
{
	public Scrollbar throttle;

	public GameObject startClickHand;

	public GameObject keepMobileStable;

	public GameObject displayRotateHands;

	public GameObject leftRight;

	public bool fullThrottle;

	public bool clickStartButton;

	void Start ()
	{
		StartCoroutine(delayedTutorial());

		if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 2)
		{
			GetComponent<BoxCollider>().enabled = true;
			GetComponent<SphereCollider>().enabled = false;
		}
	}

	void Update ()
	{
		//throttle bar full first time, and again after the down arrow shows
		if(throttle.value == 1 && !fullThrottle)
		{
			fullThrottle = true;
		}
	}

	/// <summary>
	/// The hold-steady hint shows for 2 seconds. The arrow then waits for the start button, and
	/// hides once throttle reaches full, which also saves TutorialState as 1.
	/// </summary>
	IEnumerator delayedTutorial ()
	{
		keepMobileStable.SetActive(true);
		yield return new WaitForSeconds(2);

		//start the animation after phone has been satble
		throttle.gameObject.transform.GetChild(1).GetComponent<Animator>().SetBool("up",true);
		keepMobileStable.SetActive(false);
		startClickHand.SetActive(true);

		//start the arrow after person has clicked start
		yield return new WaitUntil(() => clickStartButton == true);
		throttle.gameObject.transform.GetChild(1).gameObject.SetActive(true);

		//stop the arrow when it reaches the limit
		yield return new WaitUntil(() => fullThrottle == true);
		throttle.gameObject.transform.GetChild(1).gameObject.SetActive(false);
		PlayerPrefs.SetInt("TutorialState",1);
	}
	public void clickStartButton_Event()
	{
		clickStartButton = true;
	}

	void OnTriggerEnter (Collider col)
	{
		// Only objects whose root is tagged Player count, and only when the current level's config
		// has Airplanemode set. The trigger turns itself off, so its hints run once.
		if(col.transform.root.CompareTag("Player") && Gameplay_Script_Handler.gsh.lbconfig[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].Airplanemode)
		{
			if(GetComponent<BoxCollider>().enabled)
			{
				GetComponent<BoxCollider>().enabled = false;
				StartCoroutine(delayedTutorial2());
			}
			else if(GetComponent<SphereCollider>().enabled)
			{
				GetComponent<SphereCollider>().enabled = false;
				StartCoroutine(delayedTutorial3());
			}
		}
	}

	/// <summary>
	/// After a 4 second delay, the rotate hint and then the left-right hint each show for 4
	/// seconds.
	/// </summary>
	IEnumerator delayedTutorial2 ()
	{
		yield return new WaitForSeconds(4);
		displayRotateHands.SetActive(true);
		yield return new WaitForSeconds(4);
		displayRotateHands.SetActive(false);
		leftRight.SetActive(true);
		yield return new WaitForSeconds(4);
		leftRight.SetActive(false);
	}

	IEnumerator delayedTutorial3()
	{
		fullThrottle = false;
		throttle.gameObject.transform.GetChild(1).gameObject.SetActive(true);
		throttle.gameObject.transform.GetChild(1).GetComponent<Animator>().SetBool("down",true);
		yield return new WaitUntil(() => fullThrottle == true);
		throttle.gameObject.transform.GetChild(1).gameObject.SetActive(false);
	}
}
