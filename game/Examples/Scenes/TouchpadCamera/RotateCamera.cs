/*
 * Turns this object each physics step: while the touchpad is dragged, the Horizontal and Vertical
 * axes yaw and pitch it; otherwise it spins slowly in yaw.
 */
using UnityEngine;

namespace Examples.Scenes.TouchpadCamera
{
	public class RotateCamera : MonoBehaviour
	{
		public Transform OriginTransform;
		public float RotationSpeed = 15;
		public CnControls.Touchpad tpad;

		void Start ()
		{
			// Replaces any inspector-assigned transform with this object's own.
			OriginTransform = transform;
		}

		public void FixedUpdate ()
		{
			if (tpad.isDraging) {
				var axisX = CnControls.CnInputManager.GetAxis ("Horizontal");
				var axisY = CnControls.CnInputManager.GetAxis ("Vertical");
				this.OriginTransform.Rotate (Vector3.up, axisX * Time.deltaTime * this.RotationSpeed);
				this.OriginTransform.Rotate (Vector3.left, axisY * Time.deltaTime * this.RotationSpeed);
				// Clearing z drops the roll left by chaining the two rotations.
				this.OriginTransform.eulerAngles = new Vector3 (this.OriginTransform.eulerAngles.x, this.OriginTransform.eulerAngles.y, 0);
			} else {
				this.OriginTransform.eulerAngles = new Vector3 (this.OriginTransform.eulerAngles.x, this.OriginTransform.eulerAngles.y + Time.deltaTime * this.RotationSpeed, 0);
			}
		}
	}
}
