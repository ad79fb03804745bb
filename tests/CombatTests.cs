/*
 * Checks combat in Level-1 by driving the single shared game through Play. Each test starts the
 * level from the menu and sends text commands that fire triggers, set animator states, move
 * objects or advance time. It then reads colliders, animator flags, health and the printed output.
 * Run returns everything printed during its commands, so sound names, health text and GAME OVER
 * are matched against that string. Commands inside one Run call take effect in the order given, so
 * an attack state is in place before the trigger that follows it.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class CombatTests
{
    [Fact]
    public void TailKillsMonstersOnlyDuringTheAttack()
    {
        Play.Start("Level-1");
        // Before any attack state is set, the tail's contact is reported as having no active
        // collider, and the monster is untouched.
        Assert.Contains("no active collider", Play.Run("trigger enter Tail Monster"));
        // Attack is set first, so both tail contacts that follow count as hits.
        Play.Run("state Player Dino Attack", "trigger enter Tail Monster", "trigger enter Tail Condor");
        // A hit monster loses its collider at once and is flagged Dying, but the object stays
        // until its Dead state is entered.
        Assert.False(Play.Get<Collider>("Monster").enabled);
        Assert.True(Play.Get<Animator>("Monster").GetBool("Dying"));
        Assert.True(Play.Get<Animator>("Condor").GetBool("Dying"));
        Play.Run("state Monster Dead");
        Assert.True(Play.Object("Monster") == null);
        // Entering Dead also removes the Sword object, so lookups by either name now give null.
        Assert.True(Play.Object("Sword") == null);
    }

    [Fact]
    public void WeaponsHurtUnlessAttackingAndPickupsHeal()
    {
        Play.Start("Level-1");
        // Kept so health can be read directly after later commands.
        KaijuScript kaiju = Play.Get<KaijuScript>("Player");
        string hit = Play.Run("trigger enter Player Sword");
        Assert.Contains("kaijuHurtAudio", hit);
        // One sword contact costs 20 from full health, from 100 to 80.
        Assert.Contains("health 80/100", hit);
        // While the Attack state is set, a sword contact costs nothing, so health stays at 80.
        Play.Run("state Player Dino Attack", "trigger enter Player Sword");
        Assert.Equal(80, kaiju.currentHealth);
        // The flask restores health to the 100 maximum, and its collider is disabled afterwards.
        Assert.Contains("health 100/100", Play.Run("trigger enter Player Flask"));
        Assert.False(Play.Get<Collider>("Flask").enabled);
    }

    [Fact]
    public void DeathComesAtExactlyZeroAndNotBelow()
    {
        Play.Start("Level-1");
        KaijuScript kaiju = Play.Get<KaijuScript>("Player");
        // From 10 a 20-point hit would reach -10, and no GAME OVER is expected, so death needs
        // health to land on exactly zero.
        kaiju.currentHealth = 10;
        Assert.DoesNotContain("GAME OVER", Play.Run("trigger enter Player Sword"));
        kaiju.currentHealth = 20;
        // The exit comes first so the next enter counts as a new contact, and from 20 the hit
        // reaches exactly 0.
        string death = Play.Run("trigger exit Player Sword", "trigger enter Player Sword");
        Assert.Contains("kaijuDiesAudio", death);
        Assert.Contains("GAME OVER", death);
        Assert.True(Play.Get<Animator>("Player").GetBool("isDead"));
        // The pause screen appears between 2.9 and 3.1 seconds after death, not within the first
        // 2.9.
        Assert.DoesNotContain("PAUSED", Play.Run("wait 2.9"));
        Assert.Contains("PAUSED", Play.Run("wait 0.2"));
    }

    [Fact]
    public void MonsterPatrolsChasesAttacksAndReturnsToTheNearestCheckPoint()
    {
        Play.Start("Level-1");
        // Checkpoint markers are not rendered during play.
        Assert.False(Play.Get<MeshRenderer>("CheckPoint1").enabled);
        NavMeshAgent agent = Play.Get<NavMeshAgent>("Monster");
        // The patrol starts toward the second checkpoint. Each 1.2 seconds of waiting moves it on
        // by one, wrapping from the third back to the first.
        Assert.True(agent.destination == Play.Object("CheckPoint2").transform.position);
        Play.Run("wait 1.2");
        Assert.True(agent.destination == Play.Object("CheckPoint3").transform.position);
        Play.Run("wait 1.2");
        Assert.True(agent.destination == Play.Object("CheckPoint1").transform.position);

        Transform player = Play.Object("Player").transform;
        // The player enters the outer trigger and then moves 0.02 along x, so the chase has motion
        // to lead.
        Play.Run("place Player 11 1 12", "trigger enter Player Monster", "place Player 11.02 1 12");
        MonsterAI monster = Play.Get<MonsterAI>("Monster");
        Assert.Equal(MonsterAI.AITargetState.Player, monster.aiTargetState);
        // Lead time is distance divided by agent speed. The expected destination x is the player's
        // x plus that time, within 0.05, so the monster aims ahead of the player.
        float leadTime = Vector3.Distance(player.position, agent.transform.position) / agent.speed;
        Assert.Equal(player.position.x + leadTime, agent.destination.x, 0.05f);

        Animator animator = Play.Get<Animator>("Monster");
        // The inner trigger sets the attack flag and leaving it clears it, while the outer chase
        // keeps going.
        Play.Run("trigger enter Player MonsterInner");
        Assert.True(animator.GetBool("AttackingPlayer"));
        Play.Run("trigger exit Player MonsterInner");
        Assert.False(animator.GetBool("AttackingPlayer"));

        // After 0.1 seconds with the player far away, the chase ends and the agent heads for
        // CheckPoint3.
        Play.Run("place Player 30 1 30", "wait 0.1");
        Assert.Equal(MonsterAI.AITargetState.CheckPoint, monster.aiTargetState);
        Assert.True(agent.destination == Play.Object("CheckPoint3").transform.position);
        // With no checkpoints left it stays where it arrives.
        monster.currentCheckPoints = new GameObject[0];
        // No assertion follows, so this passes unless a script error is printed, which Play's
        // output check turns into a failure.
        Play.Run("wait 3");
    }

    [Fact]
    public void SwordTouchingThePlayerTogglesTheAttack()
    {
        Play.Start("Level-1");
        Animator animator = Play.Get<Animator>("Monster");
        // The sword touching the player drives the monster's attack flag too, and its exit clears
        // it.
        Play.Run("trigger enter Sword Player");
        Assert.True(animator.GetBool("AttackingPlayer"));
        Play.Run("trigger exit Sword Player");
        Assert.False(animator.GetBool("AttackingPlayer"));
    }

    [Fact]
    public void CondorPatrolsChasesAboveThePlayerAndAttacks()
    {
        Play.Start("Level-1");
        Transform condor = Play.Object("Condor").transform;
        Play.Run("wait 0.3");
        // After 0.3 seconds the patrolling condor is at x -14 to -12.5, and 0.5 seconds later at
        // -11 to -10.
        Assert.InRange(condor.position.x, -14f, -12.5f);
        Play.Run("wait 0.5");
        Assert.InRange(condor.position.x, -11f, -10f);

        // Same steps as the monster chase, but the player's step is 0.4 along z, which the heading
        // check relies on.
        Play.Run("place Player -12 3 8", "trigger enter Player Condor", "place Player -12 3 8.4");
        CondorAI condorAI = Play.Get<CondorAI>("Condor");
        Animator animator = Play.Get<Animator>("Condor");
        Assert.Equal(CondorAI.AITargetState.Player, condorAI.aiTargetState);
        Assert.True(animator.GetBool("ChasingPlayer"));
        // It heads for a point ahead of the running player, not for where the player stands.
        Assert.True(condor.forward.z > 0.6f);
        Play.Run("trigger enter Player CondorInner");
        Assert.True(animator.GetBool("AttackingPlayer"));

        // With the player far away, the condor returns to checkpoints and ChasingPlayer is
        // cleared.
        Play.Run("place Player 20 1 20", "wait 0.1");
        Assert.Equal(CondorAI.AITargetState.CheckPoint, condorAI.aiTargetState);
        Assert.False(animator.GetBool("ChasingPlayer"));
    }
}
