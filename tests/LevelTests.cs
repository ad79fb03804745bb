/*
 * Checks level objects in Level-1 and Level-2: the flask pickup, coins that grow the exit, door
 * buttons, the hidden door, HUD text, the pause toggle and scene loading. Each test starts its
 * level, fires triggers or clicks buttons, and advances game time with wait. It then checks
 * transforms, components, Time.timeScale, the active scene or the output returned by Play.Run.
 * Timed behaviour is checked on both sides of its moment, so waits are split to land just before
 * and just after it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    [Fact]
    public void CollectedFlaskPlaysSpinsAndIsGoneFiveSecondsLater()
    {
        Play.Start("Level-1");
        Transform flask = Play.Object("Flask").transform;
        // One second after pickup the flask animation is playing and its y rotation is between 55
        // and 65 degrees.
        Play.Run("trigger enter Player Flask", "wait 1");
        Assert.True(Play.Get<Animation>("Flask").isPlaying);
        Assert.InRange(flask.rotation.eulerAngles.y, 55f, 65f);
        // At 4.9 seconds after pickup the holder is still there, and by 5.1 it is gone, bracketing
        // the five-second removal.
        Play.Run("wait 3.9");
        Assert.False(Play.Object("FlaskHolder") == null);
        Play.Run("wait 0.2");
        Assert.True(Play.Object("FlaskHolder") == null);
    }

    [Fact]
    public void CoinsGrowTheExitAndCountInTheHud()
    {
        Play.Start("Level-2");
        Transform exit = Play.Object("Exit").transform;
        Play.Run("wait 2.1");
        // With no coins taken, the exit has settled at scale 0.1, to three decimals.
        Assert.Equal(0.1f, exit.localScale.x, 3);
        string collected = Play.Run("trigger enter Player Coin1");
        Assert.Contains("CoinAudio", collected);
        // The count printed during the pickup still reads 0/3, the coin is removed, and health is
        // unchanged at 100.
        Assert.Contains("Coins collected: 0/3", collected);
        Assert.True(Play.Object("Coin1") == null);
        Assert.Equal(100, Play.Get<KaijuScript>("Player").currentHealth);
        Play.Run("wait 2.1");
        // One coin grows the exit by 0.2, from 0.1 to 0.3, once it has eased for 2.1 seconds.
        Assert.Equal(0.3f, exit.localScale.x, 3);
        Transform coin2 = Play.Object("Coin2").transform;
        float spin = coin2.rotation.eulerAngles.z;
        Play.Run("wait 0.2");
        // A coin turns 45 degrees about z in 0.2 seconds, and the modulo keeps the expected angle
        // within 0 to 360 as Euler angles do.
        Assert.Equal((spin + 45) % 360, coin2.rotation.eulerAngles.z, 1);
        Play.Run("trigger enter Player Coin2", "trigger enter Player Coin3");
        // After two quick pickups, the next short wait prints no coin count.
        Assert.DoesNotContain("Coins collected", Play.Run("wait 0.02"));
        // Coins taken while the exit still eases each add their step.
        Play.Run("wait 2.1");
        // Three coins give 0.1 + 3 × 0.2 = 0.7.
        Assert.Equal(0.7f, exit.localScale.x, 3);
    }

    [Fact]
    public void DoorButtonsActOnceAndTheLastUnlocksTheGiantDoor()
    {
        Play.Start("Level-2");
        string pressed = Play.Run("trigger enter Player DoorButton1");
        Assert.Contains("ButtonPressAudio", pressed);
        Assert.Contains("Buttons pressed: 0/3", pressed);
        // The first press plays a sound, prints the count and turns the button green. Leaving and
        // entering again plays nothing.
        Assert.True(Play.Get<MeshRenderer>("DoorButton1").material.color == Color.green);
        Assert.DoesNotContain("ButtonPressAudio", Play.Run("trigger exit Player DoorButton1", "trigger enter Player DoorButton1"));

        Transform door1 = Play.Object("Door1").transform, door2 = Play.Object("Door2").transform;
        // Pressing the other two prints 1/3, Escape! and the stopper sound, all within one Run.
        string unlocked = Play.Run("trigger enter Player DoorButton2", "trigger enter Player DoorButton3");
        Assert.Contains("Buttons pressed: 1/3", unlocked);
        Assert.Contains("Escape!", unlocked);
        Assert.Contains("StopperSlidingAudio", unlocked);
        Play.Run("wait 10");
        float apart = Vector3.Distance(door1.position, door2.position);
        // After ten seconds the doors are 1 unit apart, to one decimal place. One more second
        // leaves the distance exactly the same, so they have stopped.
        Assert.Equal(1f, apart, 1);
        Play.Run("wait 1");
        Assert.Equal(apart, Vector3.Distance(door1.position, door2.position));
    }

    [Fact]
    public void HiddenDoorSlidesToItsTargetAndLightsItsRoom()
    {
        Play.Start("Level-2");
        Light spotlight = Play.Get<Light>("Spotlight");
        Assert.Equal(0f, spotlight.intensity);
        Play.Run("trigger enter Player HiddenButton", "wait 5");
        // Five seconds after the hidden button, the spotlight has risen from 0 to the door's final
        // intensity and the door sits on its target.
        Assert.Equal(Play.Get<HiddenDoorController>("HiddenDoor").SpotlightFinalIntensity, spotlight.intensity);
        Assert.True(Play.Object("HiddenDoor").transform.position == Play.Object("HiddenDoorTarget").transform.position);
    }

    [Fact]
    public void HudShowsObjectivesHintsAndControlsWhilePaused()
    {
        Play.Start("Level-1");
        Assert.Contains("Find an exit!", Play.Get<UnityEngine.UI.Text>("ObjectiveText").text);
        // Switching scheme alone prints no gamepad tips; they show in the pause menu's output.
        Assert.DoesNotContain("Left Stick", Play.Run("scheme Gamepad"));
        string gamepad = Play.Run("PauseMenu");
        Assert.Contains("Looking - Right Stick", gamepad);
        Assert.DoesNotContain("Walking - WASD", gamepad);
        // A level started on the gamepad shows its tips.
        Play.Start("Level-2");
        Assert.Contains("Looking - Right Stick", Play.Run("PauseMenu"));
        Play.Start("Level-1");
        Assert.Contains("Looking - Right Stick", Play.Run("PauseMenu"));
        string keyboard = Play.Run("scheme Keyboard&Mouse");
        Assert.Contains("Walking - WASD", keyboard);
        Assert.DoesNotContain("Left Stick", keyboard);
        Assert.DoesNotContain("Controls", Play.Run("PauseMenu"));
        // The hint trigger prints its text, and the objective trigger replaces Find an exit! with
        // the new objective.
        Assert.Contains("Turn the world to reach the ledge", Play.Run("trigger enter Player HintTrigger"));
        string objective = Play.Run("trigger enter Player ObjectiveTrigger");
        Assert.Contains("Defeat the monster", objective);
        Assert.DoesNotContain("Find an exit!", objective);
    }

    [Fact]
    public void PauseToggleAndMenuButtonsLoadTheirScenesAtFullSpeed()
    {
        Play.Start("Level-1");
        // PauseMenu toggles: the first call prints PAUSED and sets timeScale to 0, and the second
        // sets it back to 1.
        Assert.Contains("PAUSED", Play.Run("PauseMenu"));
        Assert.Equal(0f, Time.timeScale);
        Play.Run("PauseMenu");
        Assert.Equal(1f, Time.timeScale);
        // Buttons are clicked while paused, yet each loaded scene runs at timeScale 1.
        Play.Run("PauseMenu", "click WinCanvas ContinueGame");
        Assert.Equal("Level-2", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Play.Run("PauseMenu", "click CanvasMenu StartGame");
        Assert.Equal("Level-1", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Play.Run("click CanvasMenu StartLevel2");
        Assert.Equal("Level-2", SceneManager.GetActiveScene().name);
        // QuitGame's effect shows here only as printed text.
        Assert.Contains("Quit.", Play.Run("click WinCanvas QuitGame"));
    }

    [Fact]
    public void EnteringTheExitWins()
    {
        Play.Start("Level-1");
        string won = Play.Run("trigger enter Player Exit");
        Assert.Contains("VictoryAudio", won);
        Assert.Contains("YOU WIN", won);
        // Winning also stops time.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void GreetingsPrintAtStart()
    {
        // Start returns the output of the menu click that loads the level, and this includes the
        // startup lines.
        string started = Play.Start("Level-1");
        Assert.Contains("Hello World\nHi World\n", started);
        Assert.Contains("Jalvazo checking in from branch-1\nJalvazo checking in from branch-2\n", started);
    }
}
