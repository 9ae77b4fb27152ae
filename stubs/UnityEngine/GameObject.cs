// Stand-in for the Unity engine's Object and GameObject: a destroyed object equals null.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static Object alive(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.destroyed ? null : obj;
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(alive(a), alive(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return alive(obj) is not null;
        }

        /// <summary>
        /// Gives only the name here; Unity's ToString adds the type in parentheses.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Acts at once here, while Unity delays destruction until the end of the current frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
            foreach (Component component in obj.components)
                component.destroyed = true;
            obj.Refresh();
            foreach (Transform child in obj.transform.children.ToArray())
                Destroy(child.gameObject);
            obj.transform.parent = null;
            Engine.objects.Remove(obj);
        }

        public static T FindObjectOfType<T>()
        {
            return Engine.objects.Where(obj => obj.activeInHierarchy).Select(obj => obj.GetComponent<T>()).FirstOrDefault(found => found is not null);
        }
    }

    public enum PrimitiveType
    {
        Capsule
    }

    public class GameObject : Object
    {
        public string tag;
        /// <summary>
        /// Writable here, so assigning it skips Refresh; in Unity it is read-only and changes only
        /// through SetActive.
        /// </summary>
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        internal void Refresh()
        {
            foreach (Behaviour behaviour in components.OfType<Behaviour>().ToArray())
                behaviour.Refresh();
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Refresh();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            (component as Behaviour)?.Refresh();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Behaviour behaviour in components.OfType<Behaviour>().ToArray())
                behaviour.Send(methodName, value);
        }

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(obj => obj.tag == tag && obj.activeInHierarchy);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject primitive = new GameObject(type.ToString());
            primitive.AddComponent<MeshRenderer>();
            return primitive;
        }
    }
}
