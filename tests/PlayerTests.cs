/*
 * Checks the player dino and the other controllers by sending Move and Fire input, animator states
 * and collision events. It then reads animator parameters, transforms and printed sounds. The
 * footstep test adds its own listener through EventManager and removes it in finally, because the
 * game and its listeners last for the whole run. Two steps use Thread.Sleep, so that test depends
 * on real time passing as well as on game time.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void DinoMovesTurnsFallsLandsAndAttacks()
    {
        Play.Start("Level-1");
        Animator animator = Play.Get<Animator>("Player");
        Play.Run("Move 0.5 1");
        // velx and vely take the input values directly.
        Assert.Equal(0.5f, animator.GetFloat("velx"));
        Assert.Equal(1f, animator.GetFloat("vely"));
        Transform camera = Play.Object("Camera").transform;
        // The dino faces the camera's negative right vector flattened onto the ground plane.
        Assert.True(Play.Object("Player").transform.forward == Vector3.ProjectOnPlane(-camera.right, Vector3.up).normalized);

        Play.Run("Move 0 0");
        Assert.Equal(0f, animator.GetFloat("vely"));

        Transform bumper = Play.Object("FrontBumper").transform;
        Play.Run("wait 0.4");
        // On the ground, after 0.4 seconds, the front bumper sits at x 16.
        Assert.Equal(16f, bumper.localPosition.x);
        Play.Run("collision exit Player FloorBottom");
        // Leaving the floor sets isFalling and drops the bumper to 0.
        Assert.True(animator.GetBool("isFalling"));
        Assert.Equal(0f, bumper.localPosition.x);
        // A stay contact lands the dino and plays the landing sound. 0.1 seconds later the bumper
        // is partway back, between 1 and 15.
        Assert.Contains("kaijuLandsAudio", Play.Run("collision stay Player FloorBottom"));
        Assert.False(animator.GetBool("isFalling"));
        Play.Run("wait 0.1");
        Assert.InRange(bumper.localPosition.x, 1f, 15f);

        Play.Run("Fire");
        // Fire sets isAttacking. The Attack state makes the Tail active, and 1.1 seconds later the
        // flag is cleared.
        Assert.True(animator.GetBool("isAttacking"));
        Play.Run("state Player Dino Attack");
        Assert.True(Play.Object("Tail").activeInHierarchy);
        Play.Run("wait 1.1");
        Assert.False(animator.GetBool("isAttacking"));
        Assert.Contains("PAUSED", Play.Run("PauseMenu"));
    }

    [Fact]
    public void FootstepsComeAtMostEvery300MillisecondsAndOnlyOnTheGround()
    {
        Play.Start("Level-1");
        int footsteps = 0;
        // Kept in a variable so the same delegate can be removed in finally.
        UnityAction<Vector3> counter = position => footsteps++;
        EventManager.StartListening<KaijuFootstepEvent, Vector3>(counter);
        try
        {
            Play.Run("Move 0 1");
            // 350 ms of real time puts the 300 ms gap behind, so exactly one step lands in the
            // next 0.2 seconds of game time.
            Thread.Sleep(350);
            footsteps = 0;
            Play.Run("wait 0.2");
            Assert.Equal(1, footsteps);
            Thread.Sleep(350);
            // Off the floor no further step is counted, even after another real-time gap, so the
            // count stays at 1.
            Play.Run("collision exit Player FloorBottom", "wait 0.2");
            Assert.Equal(1, footsteps);
        }
        finally
        {
            EventManager.StopListening<KaijuFootstepEvent, Vector3>(counter);
        }
    }

    [Fact]
    public void OtherControllersMoveAnimateAndPause()
    {
        Play.Start("Level-2");
        Vector3 start = Play.Object("MotionDino").transform.position;
        Play.Run("Move 0 1 MotionDino", "Fire 1 MotionDino", "wait 1");
        Animator motion = Play.Get<Animator>("MotionDino");
        Assert.True(motion.GetBool("walkDino"));
        Assert.True(motion.GetBool("attackRight"));
        Vector3 cameraForward = Vector3.ProjectOnPlane(Play.Object("Camera").transform.forward, Vector3.up).normalized;
        // MotionDino walks more than 0.5 units along the flattened camera forward in one second.
        Assert.True(Vector3.Dot(Play.Object("MotionDino").transform.position - start, cameraForward) > 0.5f);
        Play.Run("collision exit MotionDino FloorBottom");
        Assert.Contains("kaijuLandsAudio", Play.Run("collision stay MotionDino FloorBottom"));

        // PlaygroundDino is turned 90 degrees first, and velx still reads the raw input of 1.
        Play.Object("PlaygroundDino").transform.rotation = Quaternion.Euler(0, 90, 0);
        Play.Run("Move 1 0 PlaygroundDino", "Fire 1 PlaygroundDino", "wait 0.1");
        Animator playground = Play.Get<Animator>("PlaygroundDino");
        Assert.Equal(1f, playground.GetFloat("velx"));
        Assert.True(playground.GetBool("isAttacking"));
        Play.Run("Move 0 0 PlaygroundDino", "wait 0.1");
        Assert.Equal(0f, playground.GetFloat("velx"));

        Vector3 ballStart = Play.Object("Ball").transform.position;
        // The ball prints a footstep sound on its first move. Pausing through its controller also
        // stops time.
        Assert.Contains("kaijuFootstepAudio", Play.Run("Move 0 1 Ball"));
        Play.Run("wait 1");
        Assert.True(Vector3.Dot(Play.Object("Ball").transform.position - ballStart, cameraForward) > 1);
        Assert.Contains("PAUSED", Play.Run("PauseMenu Ball"));
        Assert.Equal(0f, Time.timeScale);
    }
}
