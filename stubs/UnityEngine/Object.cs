// Stand-in for the Unity engine, not Unity's code: the scene's objects, components and behaviours,
// with only the members that the game's scripts and its host use. It renders nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal readonly int id = ++count;

        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored, so the copy keeps the prefab's eulerAngles.
            return Engine.Copy(original, position);
        }

        public static void Destroy(Object obj)
        {
            // Only GameObjects can be destroyed here: passing a component throws
            // InvalidCastException. Unity would remove just that component.
            Engine.doomed.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, destroyed;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (inScene) Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;
        public void SetActive(bool value) => active = value;
        public void SendMessage(string methodName) => Engine.Send(this, methodName);

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Schedule(this, methodName, time, repeatRate);
    }

    /// <summary>Holds world positions: moving a transform moves its children along.</summary>
    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 worldPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get => worldPosition;
            set
            {
                Vector3 shift = new Vector3(value.x - worldPosition.x, value.y - worldPosition.y, value.z - worldPosition.z);
                worldPosition = value;
                foreach (Transform child in children) child.Translate(shift);
            }
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void Translate(Vector3 translation)
        {
            position = new Vector3(worldPosition.x + translation.x, worldPosition.y + translation.y, worldPosition.z + translation.z);
        }

        /// <summary>
        /// Only direct children are searched, and the name is not split on "/". Unity accepts a
        /// path here.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
    }
}
