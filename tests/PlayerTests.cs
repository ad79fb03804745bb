using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void DinoMovesTurnsFallsLandsAndAttacks()
    {
        Play.Start("Level-1");
        Animator animator = Play.Get<Animator>("Player");
        Play.Run("Move 0.5 1");
        Assert.Equal(0.5f, animator.GetFloat("velx"));
        Assert.Equal(1f, animator.GetFloat("vely"));
        Transform camera = Play.Object("Camera").transform;
        Assert.True(Play.Object("Player").transform.forward == Vector3.ProjectOnPlane(-camera.right, Vector3.up).normalized);

        Play.Run("Move 0 0");
        Assert.Equal(0f, animator.GetFloat("vely"));

        Transform bumper = Play.Object("FrontBumper").transform;
        Play.Run("wait 0.4");
        Assert.Equal(16f, bumper.localPosition.x);
        Play.Run("collision exit Player FloorBottom");
        Assert.True(animator.GetBool("isFalling"));
        Assert.Equal(0f, bumper.localPosition.x);
        Assert.Contains("kaijuLandsAudio", Play.Run("collision stay Player FloorBottom"));
        Assert.False(animator.GetBool("isFalling"));
        Play.Run("wait 0.1");
        Assert.InRange(bumper.localPosition.x, 1f, 15f);

        Play.Run("Fire");
        Assert.True(animator.GetBool("isAttacking"));
        Play.Run("state Player Dino Attack");
        Assert.True(Play.Object("Tail").activeInHierarchy);
        Play.Run("wait 1.1");
        Assert.False(animator.GetBool("isAttacking"));
        Assert.Contains("PAUSED", Play.Run("PauseMenu"));
    }
}
