/*
 * Toggles the speed particles with hysteresis on squared velocity: on above 1000 (about 31.6 units
 * per second), off below 500 (about 22.4), unchanged in between so it does not flicker.
 */
using UnityEngine;

public class SpeedParticlesEnabler : MonoBehaviour 
{
	public GameObject speedParticles;
	public bool particlesEnabled;

	void Update ()
	{
		if(GetComponent<Rigidbody>().velocity.sqrMagnitude>1000 && !particlesEnabled)
		{
			particlesEnabled = true;
			particlesState(true);
		}
		else if(GetComponent<Rigidbody>().velocity.sqrMagnitude<500 && particlesEnabled)
		{
			particlesEnabled = false;
			particlesState(false);
		}
	}
	void particlesState(bool state)
	{
		speedParticles.SetActive(state);
	}
}
