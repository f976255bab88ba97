/*
 * Watches the plane's speed every physics step and, when it hits anything whose root is tagged
 * Environment faster than the limit, replaces it with an explosion and a wrecked copy. FixedUpdate
 * stores the speed in currentForceLimit, which OnCollisionEnter then compares against the limit.
 */
using UnityEngine;

public class AirplaneCollisionForce_Detector : MonoBehaviour {
	/// <summary>
	/// Compared against squared speed, so a limit of 400 trips above 20 units per second.
	/// </summary>
	public float collisionForceLimit;
	public float currentForceLimit;
	public GameObject explosionParticles;
	public GameObject damagedPlane;
	public GameObject[] toDisable_PlaneStuff;

	// Use this for initialization
	void Start () {
		explosionParticles = Gameplay_Script_Handler.gsh.explosionPrefab; // access through gameplay script handler
	}
	
	void FixedUpdate()
	{
		// Squared speed avoids a square root.
		currentForceLimit = gameObject.GetComponent<Rigidbody> ().velocity.sqrMagnitude;
	}

	void OnCollisionEnter(Collision col)
	{
		if (col.transform.root.CompareTag ("Environment") && currentForceLimit > collisionForceLimit && gameObject) 
		{

			planeCollided ();	
		}
	}


	void planeCollided()
	{
		// The explosion is spawned 2 units above the plane.
		Instantiate (explosionParticles, new Vector3 (transform.position.x, transform.position.y + 2, transform.position.z), transform.rotation);
		for (int i = 0; i < toDisable_PlaneStuff.Length; i++) 
		{
			toDisable_PlaneStuff [i].SetActive (false);

		}
		Gameplay_Script_Handler.gsh.hide_all_game_play_buttons ();
		UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.UnRegisterVirtualAxis("Vertical");
		UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.UnRegisterVirtualAxis("Horizontal");
		UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.UnRegisterVirtualAxis("Mouse Y");
		UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.UnRegisterVirtualAxis("Mouse X");
		Gameplay_Script_Handler.gsh.throttleBar.GetComponent<UnityEngine.UI.Scrollbar> ().value = 0.0f;
		gameObject.GetComponent<UnityStandardAssets.Vehicles.Aeroplane.AeroplaneController> ().Immobilize ();
		Instantiate (damagedPlane, gameObject.transform.position, gameObject.transform.rotation);
		// The player is hidden last, after the wreck has copied its position and rotation.
		Gameplay_Script_Handler.gsh.player.SetActive (false);
	}
}
