// Stand-in for the Unity engine's player loop (Engine.Frame runs a frame, Engine.Clear empties the scene), Time, Debug, PlayerPrefs (in memory), Resources (blank placeholders) and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string methodName;
            public float due;
            public float rate;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Pending> pending = new List<Pending>();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // Only Update is sent each frame; Unity also calls Start before a script's first
            // Update, as well as FixedUpdate and LateUpdate.
            foreach (GameObject obj in objects.ToArray())
                foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToArray())
                    if (behaviour.isActiveAndEnabled)
                        behaviour.Send("Update");

            foreach (Pending due in pending.ToArray())
            {
                if (due.due > Time.time || !pending.Contains(due))
                    continue;
                if (due.routine != null)
                    Resume(due);
                else
                {
                    due.due += due.rate;
                    if (due.rate == 0)
                        pending.Remove(due);
                    due.owner.Send(due.methodName);
                }
            }
        }

        internal static void Resume(Pending routine)
        {
            pending.Remove(routine);
            if (routine.routine.MoveNext())
            {
                WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
                routine.due = Time.time + (wait == null ? 0 : wait.seconds);
                pending.Add(routine);
            }
        }

        public static void Clear()
        {
            foreach (GameObject obj in Enumerable.Reverse(objects.ToArray()))
                Object.Destroy(obj);
            pending.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> prefs = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return prefs.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Any path gives a new Material named after it; Unity returns null when no asset exists at
        /// the path.
        /// </summary>
        public static Object Load(string path)
        {
            return new Material { name = path };
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
