// Stand-in for the Unity engine: objects, game objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        internal bool destroyed;

        static bool IsNull(Object o) => (object)o == null || o.destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);

        /// <summary>A destroyed object counts as null.</summary>
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Removed at the end of the frame.</summary>
        public static void Destroy(Object obj) => StandInLoop.pendingDestroys.Add(obj);

        /// <summary>Clones the original's object with copies of its components, placed and woken.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            clone.transform.localScale = source.transform.localScale;
            // Only this object is copied, not its children. Each component copy is shallow, so a
            // field that points at a part of the original still points there, and the clone always
            // starts active. Unity copies the whole hierarchy with its active state and points
            // such fields at the copy.
            foreach (Component component in source.components.Skip(1))
            {
                Component copy = (Component)component.MemberwiseCloneForInstantiate();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (MonoBehaviour behaviour in clone.components.OfType<MonoBehaviour>())
            {
                StandInLoop.Wake(behaviour);
            }
            return original is Component ? (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)] : (T)(Object)clone;
        }

        internal object MemberwiseCloneForInstantiate()
        {
            Object copy = (Object)MemberwiseClone();
            if (copy is MonoBehaviour behaviour)
            {
                behaviour.awoken = false;
                behaviour.started = false;
            }
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            StandInLoop.Active<T>().FirstOrDefault();
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type[] types;

        public RequireComponent(Type type) => types = new[] { type };
        public RequireComponent(Type type, Type type2) => types = new[] { type, type2 };
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool activeSelf = true;

        public string tag = "Untagged";
        public int layer;

        /// <summary>Joins the active scene; StandInLoop.MakePrefab takes it out again.</summary>
        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            StandInLoop.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
            {
                foreach (Type requiredType in required.types.Where(t => !components.Any(t.IsInstanceOfType)))
                {
                    AddComponent(requiredType);
                }
            }
            // Awake and OnEnable are not called here but when the next frame starts, whereas Unity
            // calls them before AddComponent returns on an active object.
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        /// <summary>Enabling or disabling calls OnEnable or OnDisable on the behaviours below it.</summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy)
            {
                StandInLoop.ChangeActivation(this, value);
            }
        }

        /// <summary>Calls the named method on every behaviour of the object, with the value where it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = StandInLoop.Method(behaviour.GetType(), methodName);
                // A name that no behaviour has is passed over silently here, whereas Unity by
                // default logs an error that the message has no receiver.
                if (method != null)
                {
                    StandInLoop.Invoke(behaviour, method, method.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
        }

        public static GameObject Find(string name) =>
            StandInLoop.scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (value != isEnabled)
                {
                    isEnabled = value;
                    if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy)
                    {
                        StandInLoop.Call(behaviour, value ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => StandInLoop.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)StandInLoop.Method(GetType(), methodName).Invoke(this, null));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            StandInLoop.invokes.Add(new StandInLoop.Invocation { behaviour = this, methodName = methodName, due = Time.time + time, rate = repeatRate });
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentTransform;

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 position = this.position;
            Quaternion rotation = this.rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            // Only position and rotation are kept here; Unity also adjusts the local scale so that
            // the world scale stays.
            if (worldPositionStays)
            {
                this.position = position;
                this.rotation = rotation;
            }
        }

        Vector3 ToParentSpace(Vector3 point) => localPosition + localRotation * Vector3.Scale(localScale, point);

        Vector3 FromParentSpace(Vector3 point)
        {
            Vector3 unrotated = Quaternion.Inverse(localRotation) * (point - localPosition);
            return new Vector3(unrotated.x / localScale.x, unrotated.y / localScale.y, unrotated.z / localScale.z);
        }

        Vector3 TransformPoint(Vector3 point) => parentTransform == null ? ToParentSpace(point) : parentTransform.TransformPoint(ToParentSpace(point));
        Vector3 InverseTransformPoint(Vector3 point) => FromParentSpace(parentTransform == null ? point : parentTransform.InverseTransformPoint(point));

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => Rotate(Quaternion.Euler(eulers.x, eulers.y, eulers.z), relativeTo);

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) => Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);

        /// <summary>The axis is taken in local space.</summary>
        public void Rotate(Vector3 axis, float angle) => Rotate(Quaternion.AngleAxis(angle, axis), Space.Self);

        void Rotate(Quaternion turn, Space relativeTo)
        {
            if (relativeTo == Space.Self)
            {
                localRotation = localRotation * turn;
            }
            else
            {
                rotation = turn * rotation;
            }
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.Self ? rotation * translation : translation;

        public void LookAt(Vector3 worldPosition) => forward = worldPosition - position;
    }
}
