// Stands in for Unity's host: the frame loop, time, keys and the flat ground's physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Step()
        {
            float dt = 0.02f * Time.timeScale;
            // Awake runs on the next step for components added since the last one, and repeats
            // until none are new, whereas Unity calls Awake as soon as a component is added to an
            // active object.
            for (List<Component> fresh; (fresh = All<Component>().FindAll(c => !c.awoken)).Count > 0;)
            {
                foreach (var component in fresh)
                {
                    component.awoken = true;
                    component.Send("Awake");
                }
            }
            foreach (var behaviour in All<Behaviour>())
            {
                if (behaviour && behaviour.enabled && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            if (dt > 0)
            {
                Call("FixedUpdate");
                Physics(dt);
            }
            Call("Update");
            Time.time += dt;
            var waiting = routines;
            routines = new List<(MonoBehaviour, IEnumerator, float)>();
            foreach (var entry in waiting)
            {
                if (entry.owner && Time.time >= entry.at)
                {
                    Resume(entry.owner, entry.routine);
                }
                else if (entry.owner)
                {
                    routines.Add(entry);
                }
            }
            Input.keys.Clear();
        }

        internal static List<T> All<T>()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        private static void Call(string message)
        {
            foreach (var behaviour in All<Behaviour>())
            {
                if (behaviour && behaviour.enabled && behaviour.started)
                {
                    behaviour.Send(message);
                }
            }
        }

        /// <summary>
        /// Unlike Unity's 2D physics, bodies here only fall under a fixed 9.81 gravity onto a flat
        /// floor at y 0, and colliders are axis-aligned boxes by size. OnCollisionEnter2D fires
        /// only on landing, with an empty Collision2D.
        /// </summary>
        private static void Physics(float dt)
        {
            var overlaps = new HashSet<(Collider2D, Collider2D)>();
            foreach (var body in All<Rigidbody2D>())
            {
                var velocity = body.linearVelocity;
                var position = body.transform.position;
                velocity.y -= 9.81f * dt;
                position.x += velocity.x * dt;
                position.y += velocity.y * dt;
                bool onGround = position.y <= 0;
                if (onGround)
                {
                    position.y = velocity.y = 0;
                }
                body.linearVelocity = velocity;
                body.transform.position = position;
                if (onGround && !body.grounded)
                {
                    body.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
                }
                body.grounded = onGround;

                var box = body.GetComponent<Collider2D>();
                foreach (var trigger in All<Collider2D>())
                {
                    if (box && trigger && trigger.isTrigger && trigger != box && Overlap(box, trigger)
                        && overlaps.Add((box, trigger)) && !touching.Contains((box, trigger)))
                    {
                        body.gameObject.SendMessage("OnTriggerEnter2D", trigger);
                        trigger.gameObject.SendMessage("OnTriggerEnter2D", box);
                    }
                }
            }
            touching = overlaps;
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Space,
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static void Press(KeyCode key) => keys.Add(key);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}
