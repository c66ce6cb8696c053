// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public class Object
    {
        internal bool destroyed;
        public HideFlags hideFlags;
        public virtual string name { get; set; }
        internal virtual bool dead => destroyed;
        public static implicit operator bool(Object o) => o != null && !o.dead;

        /// <summary>
        /// Destroy acts at once here; Unity defers it to the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => DestroyImmediate(obj);

        // A game object goes with its children; its enabled behaviours get OnDisable first.
        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject gone)
                foreach (GameObject o in Host.objects.Where(o => o && o.transform.IsChildOf(gone.transform)).ToArray())
                    if (o)
                    {
                        // Only OnDisable is sent here; Unity also calls OnDestroy.
                        foreach (Component c in o.components.ToArray())
                            if (c is Behaviour b && Host.Runs(b)) Host.Call(b, "OnDisable");
                        o.destroyed = true;
                    }
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public string tag = "Untagged";
        public bool activeSelf = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public GUIText guiText => GetComponent<GUIText>();
        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
        public static GameObject Find(string name) => Host.objects.Find(o => o && o.activeInHierarchy && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool dead => destroyed || gameObject.destroyed;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
        public Animation animation => gameObject.GetComponent<Animation>();
        public GUIText guiText => gameObject.guiText;
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool started;

        public bool enabled
        {
            get => on;
            set
            {
                // Turning a behaviour on sends no OnEnable here, unlike Unity.
                if (on && !value) Host.Call(this, "OnDisable");
                on = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.invokes.Add((this, methodName, Time.time + time, repeatRate));
        /// <summary>
        /// print writes to standard output here, among the status lines, whereas Unity sends it to
        /// the log.
        /// </summary>
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain world field here: moving a parent leaves its children in place, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
        public Quaternion localRotation
        {
            get => parent ? Quaternion.Inverse(parent.rotation) * rotation : rotation;
            set => rotation = parent ? parent.rotation * value : value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);
        internal bool IsChildOf(Transform t) => this == t || parent != null && parent.IsChildOf(t);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = q * (position - point) + point;
            rotation = q * rotation;
        }

        // Turns to face the point with world up, so no roll.
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 f = worldPosition - position;
            rotation = Quaternion.Euler(-Mathf.Atan2(f.y, MathF.Sqrt(f.x * f.x + f.z * f.z)) * Mathf.Rad2Deg, Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0f);
        }
    }
}
