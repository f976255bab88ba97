/*
 * Checks that RotateCamera turns its y angle at RotationSpeed degrees per second while idle, and
 * that a touchpad drag then changes both its yaw and its pitch.
 */
using Examples.Scenes.TouchpadCamera;
using UnityEngine;
using Xunit;

public class CameraTests : Scene
{
    [Fact]
    public void TouchpadTurnsTheCameraAndIdleSpins()
    {
        var camera = Make("Camera").AddComponent<RotateCamera>();
        camera.tpad = Make("Touchpad").AddComponent<CnControls.Touchpad>();
        camera.RotationSpeed = 30;
        Host.Run(1);
        Assert.Equal(30, camera.transform.eulerAngles.y, 1);

        camera.tpad.Drag(1, 1);
        Host.Run(0.5f);
        var e = camera.transform.eulerAngles;
        Assert.Equal(45, e.y, 0.5);
        // Euler angles come back in the 0 to 360 range, so 345 is a pitch of -15.
        Assert.Equal(345, e.x, 0.5);
        Assert.Equal(0, e.z, 1);
    }
}
