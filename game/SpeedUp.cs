/*
 * Sets the speed of any entering spline mover; an object named disableplane also destroys it one
 * second later.
 */
using UnityEngine;

public class SpeedUp : MonoBehaviour
{
	public float speed;

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.GetComponent<SWS.splineMove>())
		{
			other.gameObject.GetComponent<SWS.splineMove>().speed = speed;
			if(gameObject.name == "disableplane")
			{
				Destroy(other.gameObject,1f);
			}
		}
	}
}
