/*
 * Turns this object every frame to face lookAtDestination's position.
 */
using UnityEngine;

public class DamagedPlaneLookAt : MonoBehaviour {
public Transform lookAtDestination;
	void Update ()
	{
		transform.LookAt (lookAtDestination.position);
	}

}
