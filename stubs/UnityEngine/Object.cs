// Stand-in for Unity's engine (UnityEngine), not rebuilt: the object model. GameObjects hold
// components; Engine runs them frame by frame and the host builds each scene's objects.
using System;
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object exists) => exists != null;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object x, Object y) =>
            x is null || x.destroyed ? y is null || y.destroyed : ReferenceEquals(x, y);

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static void Destroy(Object obj) => Engine.destroying.Add(obj);

        /// <summary>
        /// A component passed here throws InvalidCastException; Unity keeps the component's
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The rotation is ignored and the copy's scale starts at 1 here; Unity gives the copy
            // the rotation passed and the original's scale, and copies its children too.
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            foreach (Component c in original.components.Skip(1))
            {
                copy.Add((Component)c.MemberwiseClone());
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        private bool active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only a component's pending Awake runs here; Unity also calls OnEnable or OnDisable
            // on the object's scripts.
            active = value;
            components.ToList().ForEach(c => c.Awaken());
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.m_Type0.IsInstanceOfType)) AddComponent(required.m_Type0);
            }
            return Add((Component)Activator.CreateInstance(componentType));
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            component.awoken = component.started = false;
            components.Add(component);
            component.Awaken();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value)
        {
            components.ToList().ForEach(c => Engine.Call(c, methodName, value));
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Awaken()
        {
            if (awoken || !gameObject.activeInHierarchy) return;
            awoken = true;
            Engine.Call(this, "Awake");
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName);

        public void StopCoroutine(string methodName) => Engine.StopCoroutine(this, methodName);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        public Transform parent;

        public Vector3 right => new Vector3((float)Math.Cos(eulerAngles.z * Math.PI / 180), (float)Math.Sin(eulerAngles.z * Math.PI / 180), 0);

        public void Rotate(Vector3 eulers) => eulerAngles = eulerAngles + eulers;
    }
}
