using UnityEngine;

public class SimpleCameraLookAt : MonoBehaviour {

    public Transform target;

	// Update is called once per frame
	void Update () {

        // Turns every frame; target must be assigned or this throws.
        transform.LookAt(target.position);

    }
}
