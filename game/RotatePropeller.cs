/*
 * Spins the assigned transform about its local Z axis at 1000 degrees per second, whatever the
 * frame rate.
 */
using UnityEngine;

public class RotatePropeller : MonoBehaviour {

    public Transform rotatePropeller;

    void Update () {
        rotatePropeller.localEulerAngles = new Vector3(rotatePropeller.localEulerAngles.x, rotatePropeller.localEulerAngles.y, rotatePropeller.localEulerAngles.z + (Time.deltaTime * 1000));
    }
}
