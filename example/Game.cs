/*
 * The start: does the host's part for the game's scenes. It builds each scene that SceneManager
 * loads, runs one typed command a line, then the frames, and prints what a player would see: the
 * scene, health, the pause, win and game-over states and the HUD text. Sounds come from the
 * stand-in's speaker. It stands in for the physics engine too: a contact command tells both
 * objects, as physics would.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game
{
    /// <summary>
    /// The action names that a command may start with to be sent as input. Any other first word
    /// that is not one of Act's commands fails as "no command".
    /// </summary>
    static readonly string[] actions = { "Move", "Look", "Fire", "RotateLeft", "RotateRight", "PauseMenu" };

    public readonly Scenes Scenes = new Scenes();
    public bool HasQuit { get; private set; }
    readonly bool realTime;
    /// <summary>
    /// The last objective text that Show printed. It starts null, so the first Show prints the text
    /// even when it is empty, and each later Show prints it only when it has changed.
    /// </summary>
    string lastHud;

    /// <summary>With realTime, waiting takes as long as it says, as the footstep clock needs.</summary>
    public Game(bool realTime)
    {
        this.realTime = realTime;
        // This is hooked up before the first LoadScene, so the menu load, like every later one,
        // reaches Scenes.Build and the named objects exist before any command.
        SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
        // Marks the quit, so Main's loop stops and Run can tell which command was the one that
        // quit.
        Application.quitting += () => HasQuit = true;
        SceneManager.LoadScene("Menu");
    }

    public static void Main()
    {
        Game game = new Game(true);
        game.Show();
        string line;
        // Reads until the game quits or input ends; a null from ReadLine is the end of input.
        while (!game.HasQuit && (line = Console.ReadLine()) != null)
        {
            // Echoes piped commands, so the output reads as a transcript with each command above
            // what it caused.
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            game.Run(line);
        }
        // Ends the game at end of input, but only if no command has quit already, so quitting
        // happens once.
        if (!game.HasQuit)
        {
            Application.Quit();
        }
    }

    public void Run(string line)
    {
        // Splitting drops empty entries, so repeated spaces do no harm. A blank line returns
        // without running a frame or printing anything.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            // "wait" runs its own frames. Every other command acts first and then runs exactly one
            // frame, so its effects appear in the same Show.
            if (words[0] == "wait")
            {
                Wait(Number(words[1]));
            }
            else
            {
                // Only the command that turns HasQuit on prints "Quit.". It then skips the frame
                // and Show, since the scene is shutting down.
                bool hadQuit = HasQuit;
                Act(words);
                if (HasQuit && !hadQuit)
                {
                    Console.WriteLine("Quit.");
                    return;
                }
                StandInLoop.RunFrame();
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // Too few words give IndexOutOfRangeException, a bad number gives FormatException, and
            // an unknown name or command gives ArgumentException. The line is reported and nothing
            // is shown, but any step taken before the failure stands.
            Console.WriteLine("Can't read: " + line + " (" + e.Message + ")");
            return;
        }
        Show();
    }

    void Act(string[] words)
    {
        switch (words[0])
        {
            case "scheme":
                // Only the object named Player is addressed: its PlayerInput switches to the
                // scheme named by the second word.
                Find("Player").GetComponent<PlayerInput>().SwitchCurrentControlScheme(words[1]);
                break;
            case "click":
                Click(Find(words[1]), words[2]);
                break;
            case "trigger":
            case "collision":
                // The form is "trigger enter A B": the kind and phase words come first, then the
                // two object names, which must both resolve.
                Contact(words[0], words[1], Find(words[2]), Find(words[3]));
                break;
            case "state":
                // The rest of the line is joined back with spaces, so a state name may hold
                // spaces: "state Monster Big Roar" plays "Big Roar".
                Find(words[1]).GetComponent<Animator>().Play(string.Join(" ", words.Skip(2)));
                break;
            case "place":
                // Sets the world position directly; "place Player 0 1 5" puts the player at (0, 1,
                // 5).
                Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            case "show":
                Console.WriteLine(Describe(words[1]));
                break;
            default:
                // Any other first word is taken as an input action.
                Input(words);
                break;
        }
    }

    GameObject Find(string name)
    {
        // Unity's bool test on an object is false once the object is destroyed, so a destroyed
        // object reads as missing even though its name stays in Objects.
        if (!Scenes.Objects.TryGetValue(name, out GameObject found) || !found)
        {
            throw new ArgumentException("no object named " + name);
        }
        return found;
    }

    /// <summary>What a player would see of the object: where it stands and how it is turned, its Animator, and for the camera whether the dino shows.</summary>
    string Describe(string name)
    {
        // This is checked before Find, which would throw for a destroyed object. A known name
        // whose object was destroyed answers "gone" instead of an error.
        if (Scenes.Objects.TryGetValue(name, out GameObject gone) && !gone)
        {
            return name + " is gone";
        }
        GameObject found = Find(name);
        if (!found.activeInHierarchy)
        {
            return name + " is inactive";
        }
        string seen = name + " at " + found.transform.position + ", turned " + found.transform.rotation.eulerAngles;
        Animator animator = found.GetComponent<Animator>();
        if (animator != null)
        {
            seen += "; Animator " + StandInLoop.Describe(animator);
        }
        Camera camera = found.GetComponent<Camera>();
        if (camera != null)
        {
            // Tests the bit for the Player layer's index: if that index is 8, the test is mask &
            // 256. The default cullingMask of -1 has every bit set, so it shows the layer.
            seen += (camera.cullingMask & 1 << LayerMask.NameToLayer("Player")) != 0 ? "; shows the Player layer" : "; hides the Player layer";
        }
        return seen;
    }

    static float Number(string word)
    {
        // Uses the invariant culture, so "0.5" parses with a dot whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>"Move 0 1", "Fire" or "Fire 0 MotionDino": a press carries 1; the player is the default target.</summary>
    void Input(string[] words)
    {
        if (!actions.Contains(words[0]))
        {
            throw new ArgumentException("no command " + words[0]);
        }
        // Words that parse as numbers become the values, in order: "Fire 0 MotionDino" gives
        // values [0].
        float[] values = words.Skip(1).Where(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out _)).Select(Number).ToArray();
        // The last word that is not a number names the target. With none, as in "Move 0 1", the
        // target is Player.
        GameObject target = Find(words.Skip(1).LastOrDefault(w => !float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out _)) ?? "Player");
        if (target.GetComponent<PlayerInput>() == null)
        {
            throw new ArgumentException(target.name + " takes no input");
        }
        // Move and Look need two numbers and take a Vector2, so "Move 1" fails on values[1] and is
        // reported. Other actions take the first number, or 1 for a bare press, so "Fire 0" sends
        // 0.
        object value = words[0] == "Move" || words[0] == "Look" ? new Vector2(values[0], values[1]) : values.Length > 0 ? values[0] : 1f;
        // Sends "On" plus the action name, such as OnFire, to the target's scripts, as
        // PlayerInput's message behaviour would.
        target.SendMessage("On" + words[0], new InputValue(value));
    }

    static void Click(GameObject gameObject, string methodName)
    {
        foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
        {
            // Looks for a public instance method with no parameters. The first component in
            // GetComponents order that has one is invoked and the search stops, so a later
            // component with the same method is never called.
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
            if (method != null)
            {
                method.Invoke(behaviour, null);
                return;
            }
        }
        throw new ArgumentException(gameObject.name + " has no button " + methodName);
    }

    /// <summary>"trigger enter A B" or "collision stay A B": both objects are told, each of the other's collider.</summary>
    static void Contact(string kind, string phase, GameObject first, GameObject second)
    {
        // Capitalises both words and joins them: "collision stay" becomes "OnCollisionStay".
        string message = "On" + char.ToUpper(kind[0]) + kind.Substring(1) + char.ToUpper(phase[0]) + phase.Substring(1);
        // Only these five are accepted, so "trigger stay" builds OnTriggerStay and is rejected.
        if (!new[] { "OnTriggerEnter", "OnTriggerExit", "OnCollisionEnter", "OnCollisionStay", "OnCollisionExit" }.Contains(message))
        {
            throw new ArgumentException("no contact " + kind + " " + phase);
        }
        Collider firstCollider = first.GetComponent<Collider>(), secondCollider = second.GetComponent<Collider>();
        // Both objects are checked before either is told, so a failing command sends nothing at
        // all.
        foreach (GameObject gameObject in new[] { first, second })
        {
            Collider collider = gameObject.GetComponent<Collider>();
            if (!gameObject.activeInHierarchy || collider == null || !collider.enabled)
            {
                throw new ArgumentException(gameObject.name + " has no active collider");
            }
        }
        // A trigger receives the other object's Collider; a collision receives a Collision built
        // on the other's collider with one contact point.
        first.SendMessage(message, kind == "trigger" ? secondCollider : new Collision(secondCollider, new[] { new ContactPoint(secondCollider) }));
        second.SendMessage(message, kind == "trigger" ? firstCollider : new Collision(firstCollider, new[] { new ContactPoint(firstCollider) }));
    }

    void Wait(float seconds)
    {
        if (!realTime)
        {
            StandInLoop.RunSeconds(seconds);
            return;
        }
        Stopwatch clock = Stopwatch.StartNew();
        // The frame count is rounded, so a wait shorter than half a frame runs no frame at all.
        int frames = (int)Math.Round(seconds / StandInLoop.FrameTime);
        for (int frame = 1; frame <= frames; frame++)
        {
            StandInLoop.RunFrame();
            // Each frame sleeps until its own due time, counted from the start, so a slow frame
            // shortens the next sleep instead of pushing every later frame back. When the loop is
            // behind, it does not sleep.
            Thread.Sleep(Math.Max(0, (int)(frame * StandInLoop.FrameTime * 1000 - clock.ElapsedMilliseconds)));
        }
    }

    public void Show()
    {
        string scene = SceneManager.GetActiveScene().name;
        // The menu has no HUD, so Show lists only the clickable buttons, as object and method
        // pairs for the click command.
        if (scene == "Menu")
        {
            Console.WriteLine("[Menu] buttons: StartButton StartGame, StartButton StartLevel2, QuitButton QuitGame");
            return;
        }
        Slider health = Scenes.Get<Slider>("HealthSlider");
        string state = "[" + scene + "] health " + health.value + "/" + health.maxValue;
        // Hide sets alpha to 0, so a canvas counts as shown once any script raises its alpha above
        // 0.
        if (Scenes.Get<CanvasGroup>("CanvasMenu").alpha > 0)
        {
            state += " | PAUSED";
        }
        if (Scenes.Get<CanvasGroup>("WinCanvas").alpha > 0)
        {
            state += " | YOU WIN";
        }
        // Game over is shown by activating the text object, not by an alpha value.
        if (Scenes.Objects["GameOverText"].activeInHierarchy)
        {
            state += " | GAME OVER";
        }
        Console.WriteLine(state);
        string hud = Scenes.Get<Text>("ObjectiveText").text;
        if (hud != lastHud)
        {
            Console.WriteLine(hud);
            lastHud = hud;
        }
    }
}
