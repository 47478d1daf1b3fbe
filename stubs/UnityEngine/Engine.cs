// A stand-in for the Unity engine, which can't be had here and is not rebuilt: the engine's frame loop at 60 frames a
// second, with scenes by name, lifecycle messages, InvokeRepeating, coroutines, 2D physics, keys and clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invoke { public MonoBehaviour Owner; public string Method; public float Next, Rate; }
        internal class Routine { public MonoBehaviour Owner; public IEnumerator Steps; public float Resume; }

        /// <summary>How each scene is laid out, by name.</summary>
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene { get; private set; }
        public static List<GameObject> Objects = new List<GameObject>();
        /// <summary>The names of the objects whose sounds were played; the caller clears it.</summary>
        public static HashSet<string> Played = new HashSet<string>();

        internal static List<Invoke> Invokes = new List<Invoke>();
        internal static List<Routine> Routines = new List<Routine>();
        internal static string PendingScene;
        private static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();
        private static int _frames;
        private const float Step = 1f / 60f;

        /// <summary>Every object of the old scene goes, and the new one is laid out.</summary>
        public static void Load(string scene)
        {
            Objects.Clear();
            Invokes.Clear();
            Routines.Clear();
            _contacts.Clear();
            PendingScene = null;
            Scene = scene;
            Scenes[scene]();
        }

        /// <summary>One frame with these keys held and, if named, a click on the first shown object of that name.</summary>
        public static void Frame(ICollection<KeyCode> keys, string click = null)
        {
            Input.Previous = Input.Held;
            Input.Held = new HashSet<KeyCode>(keys);
            Time.time = ++_frames * Step;
            foreach (GameObject gameObject in Live())
            {
                Wake(gameObject);
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Physics();
            GameObject clicked = Live().FirstOrDefault(o => o.name == click && (o.GetComponent<SpriteRenderer>()?.enabled ?? true));
            if (clicked != null)
            {
                Send(clicked, "OnMouseDown");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
            {
                Call(behaviour, "Update");
            }
            foreach (Invoke invoke in Invokes.ToList().Where(i => i.Owner.gameObject.activeInHierarchy && Time.time >= i.Next))
            {
                invoke.Next += invoke.Rate;
                Call(invoke.Owner, invoke.Method);
            }
            foreach (Routine routine in Routines.ToList().Where(r => r.Owner.gameObject.activeInHierarchy && Time.time >= r.Resume))
            {
                Routines.Remove(routine);
                Advance(routine);
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
            {
                Call(behaviour, "LateUpdate");
            }
            if (PendingScene != null)
            {
                Load(PendingScene);
            }
        }

        internal static void Wake(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        /// <summary>Runs a coroutine to its next yield; a WaitForSeconds delays it, anything else waits a frame.</summary>
        internal static void Advance(Routine routine)
        {
            if (routine.Steps.MoveNext())
            {
                routine.Resume = Time.time + ((routine.Steps.Current as WaitForSeconds)?.Seconds ?? Step);
                Routines.Add(routine);
            }
        }

        private static List<GameObject> Live() => Objects.Where(o => o.activeInHierarchy).ToList();

        private static List<MonoBehaviour> Behaviours() => Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        private static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            if (behaviour.gameObject.activeInHierarchy)
            {
                behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        private static void Send(GameObject gameObject, string method, params object[] args)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, method, args);
            }
        }

        /// <summary>
        /// Gravity and velocity move each body, which comes to rest on top of a solid collider; then boxes that overlap or
        /// touch, one of them on a body, get the trigger or collision messages once on entering and once on leaving.
        /// </summary>
        private static void Physics()
        {
            List<BoxCollider2D> colliders = Live().SelectMany(o => o.components.OfType<BoxCollider2D>()).ToList();
            HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in Live().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                BoxCollider2D own = body.GetComponent<BoxCollider2D>();
                body.velocity.y -= 9.81f * Step;
                body.transform.position += new Vector3(body.velocity.x * Step, body.velocity.y * Step);
                foreach (BoxCollider2D other in colliders.Where(c => c.gameObject != body.gameObject))
                {
                    float top = other.Center.y + other.size.y / 2f, bottom = own.Center.y - own.size.y / 2f;
                    bool over = Math.Abs(own.Center.x - other.Center.x) < (own.size.x + other.size.x) / 2f;
                    if (!other.isTrigger && over && body.velocity.y <= 0f && bottom < top && bottom - body.velocity.y * Step >= top - 0.001f)
                    {
                        body.transform.position += new Vector3(0f, top - bottom);
                        body.velocity.y = 0f;
                    }
                }
                contacts.UnionWith(colliders.Where(c => c.gameObject != body.gameObject && own.Touches(c)).Select(c => ((Collider2D)own, (Collider2D)c)));
            }
            List<(Collider2D, Collider2D)> entered = contacts.Except(_contacts).ToList(), left = _contacts.Except(contacts).ToList();
            _contacts = contacts;
            entered.ForEach(p => Contact(p.Item1, p.Item2, "Enter2D"));
            left.ForEach(p => Contact(p.Item1, p.Item2, "Exit2D"));
        }

        private static void Contact(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Send(a.gameObject, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? (object)b : new Collision2D(b.gameObject));
            Send(b.gameObject, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? (object)a : new Collision2D(a.gameObject));
        }
    }
}
