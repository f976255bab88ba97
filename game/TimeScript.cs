/*
 * Counts TimerVal down once a second through a coroutine that restarts itself, showing mm:ss or
 * the plain number. Below 30 the text turns red and its Animator is turned on; at zero the timer
 * stops and the level fail dialog opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeScript : MonoBehaviour 
{
	float minutes;
	float seconds;
	float temp;
	float val = 1;
	public Text TimerText;
	public float TimerVal;
	public bool mm_ss;
	public bool Stop;
	public bool initalized;

	void Start ()
	{
		val = 1 / TimerVal;
		TimerText.text = TimerVal.ToString();
	}
	void OnEnable ()
	{
		StartCoroutine(TimeCounter());
	}
	IEnumerator TimerStart ()
	{
		yield return new WaitForSeconds(3);
		StartCoroutine(TimeCounter());
	}
	IEnumerator TimeCounter ()
	{

		yield return new WaitForSeconds(1);
		// While stopped the loop keeps running, but neither the value nor the text changes.
		if(!Stop)
		{
			TimerVal = TimerVal - 1;
		}
		if(mm_ss)
		{
			minutes = Mathf.Floor(TimerVal / 60);
			// For example 95 gives minutes 1 and seconds 35, shown as 01:35.
			seconds = TimerVal % 60;
			if(!Stop)
			{
				TimerText.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
			}
		}
		else
		{
			if(!Stop)
			{
				TimerText.text = TimerVal.ToString();
			}
		}
		if(TimerVal<30)
		{
			TimerText.color = Color.red;
			if(!TimerText.gameObject.GetComponent<Animator>().enabled)
			{
				TimerText.gameObject.GetComponent<Animator>().enabled = true;
			}
		}
		if(TimerVal <= 0)
		{
			Stop = true;
			Gameplay_Script_Handler.gsh.level_fail_dailoug();
		}

		StartCoroutine(TimeCounter());
	}
}
