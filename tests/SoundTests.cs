/*
 * Checks the audio side by firing game events through EventManager and counting the Sound lines
 * they print. Trigger uses reflection to call the generic TriggerEvent with the event type and
 * Vector3, passing the fixed position (7, 8, 9), and captures the output through Play.Output.
 * Count matches a clip name followed by a space, so a longer name that starts with it is not
 * counted.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class SoundTests
{
    static readonly Vector3 where = new Vector3(7, 8, 9);

    static string Trigger(Type eventType)
    {
        return Play.Output(() => typeof(EventManager).GetMethod("TriggerEvent").MakeGenericMethod(eventType, typeof(Vector3)).Invoke(null, new object[] { where }));
    }

    static int Count(string output, string clip)
    {
        return Regex.Matches(output, "Sound: " + clip + " ").Count;
    }

    [Fact]
    public void EachEventPlaysItsOwnClipWhereItHappens()
    {
        Play.Start("Level-1");
        Play.Run("wait 0.6");
        // Every type in the game's assembly whose direct base is UnityEvent<Vector3> counts as an
        // event, and 17 are expected.
        Type[] eventTypes = typeof(CoinEvent).Assembly.GetTypes().Where(t => t.BaseType == typeof(UnityEvent<Vector3>)).ToArray();
        Assert.Equal(17, eventTypes.Length);
        // The first line matching the clip at (7.00, 8.00, 9.00) gives the clip name, and an event
        // with none gives an empty string. Empty names are dropped before Distinct, so all 17
        // clips must be found and differ.
        string[] clips = eventTypes.Select(t => Regex.Match(Trigger(t), "^Sound: (\\w+) at \\(7.00, 8.00, 9.00\\)$", RegexOptions.Multiline).Groups[1].Value).ToArray();
        Assert.Equal(17, clips.Where(clip => clip != "").Distinct().Count());
    }

    [Fact]
    public void CachedSoundsDoNotStackAndEndedOrStoppedSoundsAreGone()
    {
        Play.Start("Level-1");
        Play.Run("wait 0.6");
        // Two rustles in a row print one sound, while two hurts print two.
        Assert.Equal(1, Count(Trigger(typeof(PlantRustleEvent)) + Trigger(typeof(PlantRustleEvent)), "plantRustleAudio"));
        Assert.Equal(2, Count(Trigger(typeof(KaijuHurtEvent)) + Trigger(typeof(KaijuHurtEvent)), "kaijuHurtAudio"));
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<EventSound3D>());
        Play.Run("wait 0.6");
        // 0.6 seconds later no EventSound3D remains, and a rustle sounds again.
        Assert.Null(UnityEngine.Object.FindObjectOfType<EventSound3D>());
        Assert.Equal(1, Count(Trigger(typeof(PlantRustleEvent)), "plantRustleAudio"));

        Play.Get<AudioEventManager>("AudioEventManager").enabled = false;
        // With the manager disabled, an event prints nothing at all.
        Assert.Equal("", Trigger(typeof(CoinEvent)));
        Play.Get<AudioEventManager>("AudioEventManager").enabled = true;
        Assert.Equal(1, Count(Trigger(typeof(CoinEvent)), "CoinAudio"));
    }

    [Fact]
    public void RoomLightsFadeUpAndPlugsBlinkAndSound()
    {
        Play.Start("Level-2");
        Assert.Equal(0f, RenderSettings.ambientIntensity);
        Assert.Contains("Buttons pressed: 0/3", Play.Run("trigger enter Player LightSwitch"));
        Play.Run("wait 2.5");
        // The ambient light is near 0.5 after 2.5 seconds, and reflection reaches 1 about 2.6
        // seconds later.
        Assert.InRange(RenderSettings.ambientIntensity, 0.45f, 0.55f);
        Play.Run("wait 2.6");
        Assert.InRange(RenderSettings.reflectionIntensity, 1f, 1.01f);

        Material plug = Play.Get<MeshRenderer>("Plug").material;
        Assert.True(plug.color == Color.green);
        Play.Run("wait 1.5");
        // Within 1.5 seconds the plug changes from green to blue.
        Assert.True(plug.color == Color.blue);
        Assert.Contains("StopperSlidingAudio", Play.Run("collision enter Plug Player"));
        Assert.Contains("plantRustleAudio", Play.Run("trigger enter Plant Player"));
        Play.Get<SliderControl>("Slider").enabled = false;
        Play.Object("Slider").transform.position += new Vector3(0, 1, 0);
        // With the slider's script off and the slider raised by 1, the next 0.6 seconds play the
        // door slam.
        Assert.Contains("Level1DoorSlamAudio", Play.Run("wait 0.6"));
    }
}
