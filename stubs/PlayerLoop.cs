// A plain stand-in for the Unity engine's player loop: the start and the tests drive it one frame of
// the player's clock at a time, with a key or a touch held for one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float frameTime = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static bool load;
        static float fixedTime;
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Press(KeyCode key)
        {
            Input.key = key;
            Frame();
            Input.key = null;
        }

        public static void Touch()
        {
            Input.touched = true;
            Frame();
            Input.touched = false;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)MathF.Round(seconds / frameTime); n > 0; n--) Frame();
        }

        public static void Frame()
        {
            // Every frame here lasts a fixed 0.02 s of the clock, unlike Unity, where deltaTime is
            // the measured length of the last frame.
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var script in Scripts().Where(s => !s.started && s.enabled && s.gameObject.activeSelf))
            {
                script.started = true;
                script.Send("Start");
            }
            while (fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                fixedTime += Time.fixedDeltaTime;
                Send("FixedUpdate");
                Physics();
            }
            Send("Update");
            foreach (var script in Scripts())
                foreach (var routine in script.routines.ToList())
                    if (routine.at <= Time.time && script.routines.Contains(routine)) script.Resume(routine);
            foreach (var o in destroyed)
            {
                o.SetActive(false);
                objects.Remove(o);
            }
            destroyed.Clear();
            if (load)
            {
                load = false;
                SceneManager.LoadScene(0);
            }
        }

        static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Send(string message)
        {
            foreach (var script in Scripts())
                if (script.started && script.enabled && script.gameObject.activeSelf) script.Send(message);
        }

        // Bodies move by their velocity; a body's collider that comes within one unit of another
        // active collider calls OnTriggerEnter once on the scripts of each, with the other collider.
        static void Physics()
        {
            var active = objects.Where(o => o.activeSelf).ToList();
            foreach (var o in active)
            {
                var body = o.GetComponent<Rigidbody>();
                if (body != null) o.transform.position += body.velocity * Time.fixedDeltaTime;
            }
            touching.RemoveWhere(pair => !pair.Item1.gameObject.activeSelf || !pair.Item2.gameObject.activeSelf);
            var colliders = active.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
            for (int a = 0; a < colliders.Count; a++)
                for (int b = a + 1; b < colliders.Count; b++)
                {
                    var pair = (colliders[a], colliders[b]);
                    if (colliders[a].GetComponent<Rigidbody>() == null && colliders[b].GetComponent<Rigidbody>() == null) continue;
                    // Unity decides contact from the colliders' shapes and needs one collider
                    // marked as a trigger; this stub compares only the two centres.
                    if (Vector3.Distance(colliders[a].transform.position, colliders[b].transform.position) >= 1f)
                        touching.Remove(pair);
                    else if (touching.Add(pair))
                    {
                        Trigger(colliders[a], colliders[b]);
                        Trigger(colliders[b], colliders[a]);
                    }
                }
        }

        static void Trigger(Collider own, Collider other)
        {
            foreach (var script in own.gameObject.components.OfType<MonoBehaviour>().ToList()) script.Send("OnTriggerEnter", other);
        }
    }
}
