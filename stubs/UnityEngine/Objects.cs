// A stand-in for the Unity engine: objects, components and the behaviours that scripts derive from.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name;

        /// <summary>
        /// Copies the component's GameObject with all its components and their field values; the clone starts active.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = ((Component)(object)original).gameObject;
            // Children are not copied, and an inactive original still gives an active clone,
            // unlike Unity, which copies the hierarchy and the active state.
            GameObject clone = new GameObject(source.name) { tag = source.tag };
            clone.transform.position = position;
            clone.transform.localRotation = rotation;
            foreach (Component component in source.components.Skip(1))
            {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            Engine.Wake(clone);
            return (T)(object)clone.components[source.components.IndexOf((Component)(object)original)];
        }

        public static void Destroy(Object obj)
        {
            // Unlike Unity, which destroys at the end of the frame and also accepts components,
            // this acts at once and only on a GameObject; any other Object fails the cast.
            GameObject gameObject = (GameObject)obj;
            gameObject.SetActive(false);
            Engine.Objects.Remove(gameObject);
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Invokes.Add(new Engine.Invoke { Owner = this, Method = methodName, Next = Time.time + time, Rate = repeatRate });

        public void StartCoroutine(IEnumerator routine) => Engine.Advance(new Engine.Routine { Owner = this, Steps = routine });
    }

    public class Transform : Component
    {
        private Transform _parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            // Ignores the parent's rotation and scale, which Unity applies.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        /// <summary>
        /// Setting the parent keeps the world position, as in Unity.
        /// </summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 world = position;
                _parent = value;
                position = world;
            }
        }
    }
}
