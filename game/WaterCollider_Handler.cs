/*
 * Ends the level when the plane's body touches the water: it hides the gameplay buttons, removes
 * the touch input axes, zeroes throttle, immobilizes the plane and frees the camera, then shows
 * the fail dialog four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Vehicles.Aeroplane;
using UnityStandardAssets.Cameras;
using UnityEngine.UI;

public class WaterCollider_Handler : MonoBehaviour 
{

	void OnTriggerEnter (Collider col)
	{
		if (col.transform.CompareTag("Body"))
		{
			planeSank();
		}
	}
	void planeSank ()
	{
		Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
		CrossPlatformInputManager.UnRegisterVirtualAxis("Vertical");
		CrossPlatformInputManager.UnRegisterVirtualAxis("Horizontal");
		CrossPlatformInputManager.UnRegisterVirtualAxis("Mouse Y");
		CrossPlatformInputManager.UnRegisterVirtualAxis("Mouse X");
		Gameplay_Script_Handler.gsh.throttleBar.GetComponent<Scrollbar>().value = 0;
		Gameplay_Script_Handler.gsh.player.GetComponent<AeroplaneController>().Immobilize();
		// A null target stops the camera following the sinking plane.
		Gameplay_Script_Handler.gsh.planeCamera.GetComponent<AutoCam>().SetTarget(null);
		StartCoroutine(delayedAirCraft());
	}
	IEnumerator delayedAirCraft ()
	{
		// Leaves time to watch the plane sink before the dialog appears.
		yield return new WaitForSeconds(4f);
		Gameplay_Script_Handler.gsh.level_fail_dailoug();
	}
}
