// Stand-in for the Unity engine's Component, Transform, Behaviour and MonoBehaviour: positions are world positions; messages are the scripts' own methods, found by name.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool enabledSelf = true;
        bool awoken;
        bool running;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                enabledSelf = value;
                Refresh();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledSelf && gameObject.activeInHierarchy; }
        }

        internal void Refresh()
        {
            if (!awoken && gameObject.activeInHierarchy)
            {
                awoken = true;
                Send("Awake");
            }
            if (running != isActiveAndEnabled)
            {
                running = !running;
                Send(running ? "OnEnable" : "OnDisable");
            }
        }

        internal void Send(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Coroutines here keep running after their object is deactivated or destroyed; Unity stops
        /// them then.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(new Engine.Pending { owner = this, routine = routine });
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.pending.Add(new Engine.Pending { owner = this, methodName = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.pending.RemoveAll(pending => pending.owner == this && pending.methodName == methodName);
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain world position: here moving a parent leaves its children where they are, while
        /// in Unity children move with it.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        /// <summary>
        /// Starts at zero here; Unity starts localScale at one.
        /// </summary>
        public Vector3 localScale;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                gameObject.Refresh();
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }
}
