/*
 * Checks the camera, the tilting floors and the moving props in Level-1 and Level-2. Tests place
 * objects, send Look and Rotate commands and wait, then compare transforms and printed state.
 * Vector3 == in Unity is an approximate comparison, so checks that look exact, such as the camera
 * offset or the reversed drift, allow tiny float error.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void CameraFollowsOrbitsAndIsPulledInByWalls()
    {
        Play.Start("Level-1");
        Transform camera = Play.Object("Camera").transform, player = Play.Object("Player").transform;
        Vector3 offset = camera.position - player.position;
        Play.Run("place Player 1 1 0");
        // Moving the player leaves the camera offset unchanged, so without Look input the camera
        // follows rigidly.
        Assert.True(camera.position - player.position == offset);

        // Orbited behind the Wall (x 14.5 to 15.5), the camera comes in to its face, held 3 above
        // the floor, and so close that it hides the dino.
        string pulledIn = Play.Run("place Player 13 1 0", "Look -1 0", "wait 1.8", "Look 0 0", "show Camera");
        Assert.Contains("Camera at (14.50, 3.00, ", pulledIn);
        Assert.Contains("hides the Player layer", pulledIn);

        Play.Run("place Player 0 1 0");
        Vector3 orbited = camera.position - player.position;
        // Back in the open, the orbited offset has the original length but a different direction.
        Assert.Equal(offset.magnitude, orbited.magnitude, 3);
        Assert.True(Vector3.Distance(orbited, offset) > 1);
        // A culling mask of -1 has every bit set, so no layer is hidden once the camera is away
        // from the wall.
        Assert.Equal(-1, Play.Get<Camera>("Camera").cullingMask);
    }

    [Fact]
    public void CameraTiltStopsAtThePitchBands()
    {
        Play.Start("Level-1");
        Transform camera = Play.Object("Camera").transform;
        Play.Run("Look 0 -1", "wait 4");
        // Holding Look down for 4 seconds stops at 84 to 87 degrees of pitch.
        Assert.InRange(camera.rotation.eulerAngles.x, 84f, 87f);
        Play.Run("Look 0 1", "wait 6");
        // Holding up for 6 seconds stops at 328 to 331 degrees, which is 29 to 32 degrees above
        // the horizon in Unity's 0 to 360 Euler form.
        Assert.InRange(camera.rotation.eulerAngles.x, 328f, 331f);
    }

    [Fact]
    public void RotatingTiltsTheFloorsAndMovesTheBottomFloorWithWraparound()
    {
        Play.Start("Level-1");
        FloorManager floorManager = Play.Get<FloorManager>("FloorManager");
        Transform floors = Play.Object("Floors").transform;
        // RotateRight plays the tilt sound and makes FloorWest the bottom floor at once, before
        // the turn has finished.
        Assert.Contains("WorldTiltAudio", Play.Run("RotateRight"));
        Assert.Same(Play.Object("FloorWest"), floorManager.BottomFloor);
        Play.Run("wait 0.2");
        Assert.InRange(floors.rotation.eulerAngles.z, 10f, 80f);
        Play.Run("wait 1.9");
        // The 90-degree turn is complete by 2.1 seconds.
        Assert.Equal(90f, floors.rotation.eulerAngles.z, 3);

        // Two lefts from 90 give -90, which reads as 270, and make FloorEast the bottom floor.
        Play.Run("RotateLeft", "RotateLeft");
        Assert.Same(Play.Object("FloorEast"), floorManager.BottomFloor);
        Play.Run("wait 2.1");
        Assert.Equal(270f, floors.rotation.eulerAngles.z, 3);
        Play.Run("RotateRight");
        // One more RotateRight from 270 brings FloorBottom back as the bottom floor.
        Assert.Same(Play.Object("FloorBottom"), floorManager.BottomFloor);
    }

    [Fact]
    public void PropsDriftBounceOffWallsAndBob()
    {
        Play.Start("Level-1");
        Transform pickUp = Play.Object("PickUp").transform;
        Vector3 before = pickUp.position;
        Play.Run("wait 1");
        Vector3 drift = pickUp.position - before;
        Play.Run("trigger enter PickUp Wall");
        before = pickUp.position;
        Play.Run("wait 1");
        // Touching the Wall reverses the drift, so the next second moves by exactly the negative
        // of the first second's drift.
        Assert.True(pickUp.position - before == -drift);

        Transform crate = Play.Object("Crate").transform;
        // Sampled every 0.1 seconds for 10 seconds, the crate's bob stays within y ±3, with 0.05
        // of slack.
        for (int i = 0; i < 100; i++)
        {
            Play.Run("wait 0.1");
            Assert.InRange(crate.position.y, -3.05f, 3.05f);
        }
    }

    [Fact]
    public void CartTurnsTheLockAndFreezesAndSlidersSettle()
    {
        Play.Start("Level-2");
        Transform slider = Play.Object("Slider").transform;
        bool reachedStop1 = false;
        // 150 waits of 0.02 seconds cover 3 seconds. The slider must reach Stop1 at some sampled
        // frame and end on Stop2.
        for (int frame = 0; frame < 150; frame++)
        {
            Play.Run("wait 0.02");
            reachedStop1 |= slider.position == Play.Object("Stop1").transform.position;
        }
        Assert.True(reachedStop1);
        Assert.True(slider.position == Play.Object("Stop2").transform.position);
        Assert.InRange(Play.Object("SlideBlock").transform.position.y, 1f, 2f);

        Transform lockTransform = Play.Object("Lock").transform;
        // The lock starts turned 90 degrees about y.
        lockTransform.rotation = Quaternion.Euler(0, 90, 0);
        Assert.Contains("StopperSlidingAudio", Play.Run("collision enter Stopper Cart"));
        Play.Run("wait 1.1");
        // After the stopper hits the cart and 1.1 seconds pass, the lock's forward points along
        // +x.
        Assert.True(Vector3.Dot(lockTransform.forward, Vector3.right) > 0.99f);
        // The tilt is the arccosine of world up dotted with the lock's up, converted to degrees,
        // and about 90 is expected.
        float turned = (float)(System.Math.Acos(Vector3.Dot(Vector3.up, lockTransform.up)) * 180 / System.Math.PI);
        Assert.InRange(turned, 89f, 93f);

        Play.Run("click CartBumper Freeze");
        Rigidbody cart = Play.Get<Rigidbody>("Cart");
        Vector3 cartPosition = cart.position;
        cart.AddForce(new Vector3(100, 0, 0));
        Play.Run("wait 0.1");
        // After Freeze, a push of 100 along x leaves the cart where it was 0.1 seconds later.
        Assert.True(cart.position == cartPosition);

    }
}
