// Stands in for Unity's scene objects and components; nothing is drawn and no sound plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static T FindFirstObjectByType<T>() where T : Object
        {
            return Engine.All<T>().FirstOrDefault();
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.components.Clear();
            foreach (var component in original.components)
            {
                copy.Attach((Component)component.MemberwiseClone());
            }
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Unity defers Destroy until after the current frame's update loop, but here the object
        /// leaves the scene and gets OnDestroy immediately.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            if (Engine.objects.Remove(gameObject))
            {
                gameObject.destroyed = true;
                foreach (var component in gameObject.components)
                {
                    component.destroyed = true;
                    component.Send("OnDestroy");
                }
            }
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true)
        {
        }

        private GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene)
            {
                Engine.objects.Add(this);
            }
        }

        public bool activeSelf { get; private set; } = true;

        public static GameObject Prefab(string name) => new GameObject(name, false);

        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This searches only the object itself, unlike Unity, which also searches its children.
        /// </summary>
        public T GetComponentInChildren<T>() => GetComponent<T>();

        /// <summary>
        /// A message that no component answers is skipped silently, whereas Unity's default
        /// SendMessage logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToList())
            {
                component.Send(methodName, value);
            }
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            transform = component as Transform ?? transform;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal void Send(string message, object value = null)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Behaviour : Component
    {
        internal bool started;

        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// This writes to the console, where Unity's print logs through Debug.Log.
        /// </summary>
        public static void print(object message) => Console.WriteLine(message);

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Rigidbody2D : Component
    {
        internal bool grounded;

        public Vector2 linearVelocity;
    }

    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class Collision2D
    {
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
        }
    }

    public class Animator : Behaviour
    {
        public float clipLength;
        public string clipEndEvent;
        private float clipEnd;

        public void SetTrigger(string name) => Console.WriteLine($"{gameObject.name} plays {name}");

        public void SetBool(string name, bool value) => Console.WriteLine($"{gameObject.name} plays {name}");

        private void Start()
        {
            clipEnd = Time.time + clipLength;
        }

        private void Update()
        {
            if (clipEndEvent != null && Time.time >= clipEnd)
            {
                gameObject.SendMessage(clipEndEvent);
                clipEndEvent = null;
            }
        }
    }
}
