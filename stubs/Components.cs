// Stand-in for the Unity engine: the animation, sound, rendering, UI and navigation components
// that the scripts call. Art (animator controllers, clips, meshes) is not part of it: the host
// enters animator states with Play and makes blank clips with AudioClip.Create.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string stateName;

        public bool IsName(string name) => stateName == name;

        /// <summary>Seconds in the state, as for a clip one second long.</summary>
        public float normalizedTime { get; internal set; }
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        internal string state = "";
        float enteredAt;

        public bool applyRootMotion;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && value is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) && value is float f ? f : 0;
        /// <summary>
        /// In Unity, a transition consumes a trigger and clears it. This stub has no transitions,
        /// so a trigger stays true until ResetTrigger.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;

        public void Play(string stateName)
        {
            state = stateName;
            enteredAt = Time.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { stateName = state, normalizedTime = Time.time - enteredAt };
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Unity returns false when there is no clip to play. This stub always returns true, and
        /// isPlaying never turns false again.
        /// </summary>
        public bool Play()
        {
            isPlaying = true;
            return true;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        float startedAt = float.NegativeInfinity;

        public AudioClip clip;
        public float volume = 1;
        public float minDistance = 1;
        public float maxDistance = 500;

        /// <summary>True until the clip's length of scaled time has passed.</summary>
        public bool isPlaying => clip != null && Time.time - startedAt < clip.length;

        /// <summary>The stand-in's speaker: a line on the console for each sound.</summary>
        public void Play()
        {
            if (clip != null)
            {
                startedAt = Time.time;
                Console.WriteLine($"Sound: {clip.name} at {transform.position}");
            }
        }
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name + " (Instance)";
            color = source.color;
        }
    }

    public class Renderer : Component
    {
        Material own;

        public bool enabled = true;

        /// <summary>The renderer's own copy: changing it changes no other renderer.</summary>
        public Material material
        {
            get => own ??= new Material();
            set => own = value == null ? null : new Material(value);
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public static class RenderSettings
    {
        public static float ambientIntensity = 1;
        public static float reflectionIntensity = 1;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float current;
        float maximum = 1;

        /// <summary>
        /// Fixed at 0 in this stub; Unity's Slider lets minValue be set.
        /// </summary>
        public float minValue => 0;

        public float maxValue
        {
            get => maximum;
            set
            {
                maximum = value;
                this.value = current;
            }
        }

        /// <summary>Kept between minValue and maxValue.</summary>
        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, minValue, maximum);
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>All ground is walkable here: the nearest point is the point itself.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3? target;

        public float speed = 3.5f;
        public float stoppingDistance;
        /// <summary>
        /// Always false in this stub, since no path is computed; in Unity it is true while a path
        /// is still being worked out.
        /// </summary>
        public bool pathPending => false;
        public Vector3 velocity { get; private set; }

        public Vector3 destination
        {
            get => target ?? transform.position;
            set => target = value;
        }

        public float remainingDistance => Vector3.Distance(transform.position, destination);

        /// <summary>Each frame the agent walks straight toward its destination at its speed.</summary>
        internal void Step()
        {
            Vector3 from = transform.position;
            if (remainingDistance > stoppingDistance && Time.deltaTime > 0)
            {
                transform.position = Vector3.MoveTowards(from, destination, speed * Time.deltaTime);
            }
            velocity = Time.deltaTime > 0 ? (transform.position - from) / Time.deltaTime : Vector3.zero;
        }
    }
}
