// Stand-in for the Unity engine: the events, scene management and Input System packages.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem.Users;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in listeners.ToList())
            {
                listener(arg0);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        /// <summary>The host builds the loaded scene's objects here; scene files are not part of the stand-in.</summary>
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        /// <summary>Ends the objects of the scene that is left, then makes the named one active.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject gameObject in StandInLoop.scene.Where(o => o.transform.parent == null).ToList())
            {
                StandInLoop.DestroyNow(gameObject);
            }
            StandInLoop.scene.Clear();
            StandInLoop.pendingDestroys.Clear();
            StandInLoop.invokes.Clear();
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class InputDevice
    {
    }

    public struct InputControlScheme
    {
        public InputControlScheme(string name) => this.name = name;

        public string name { get; }
    }

    /// <summary>An action's value, as the host sends it with the "On" + action name message.</summary>
    public class InputValue
    {
        readonly object value;

        public InputValue(object value) => this.value = value;

        public T Get<T>() => (T)value;
    }

    public class PlayerInput : Behaviour
    {
        // The devices outlive a scene, so a new PlayerInput starts on the scheme last in use.
        static string schemeInUse = "Keyboard&Mouse";

        public string currentControlScheme { get; private set; } = schemeInUse;

        public bool SwitchCurrentControlScheme(string controlScheme, params InputDevice[] devices)
        {
            currentControlScheme = schemeInUse = controlScheme;
            InputUser.RaiseChange(new InputUser { controlScheme = new InputControlScheme(controlScheme) },
                InputUserChange.ControlSchemeChanged, devices.FirstOrDefault());
            return true;
        }
    }
}

namespace UnityEngine.InputSystem.Users
{
    public enum InputUserChange { ControlSchemeChanged }

    public struct InputUser
    {
        public InputControlScheme? controlScheme { get; internal set; }

        public static event Action<InputUser, InputUserChange, InputDevice> onChange;

        internal static void RaiseChange(InputUser user, InputUserChange change, InputDevice device) => onChange?.Invoke(user, change, device);
    }
}
