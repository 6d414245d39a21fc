// A plain stand-in for the Unity engine, not Unity: only the members that the scripts in src/ call,
// and the few that the start needs to build scenes and feed input. Drawing and sound are not
// rebuilt; they print a line instead.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Exact comparison field by field, unlike Unity, whose == treats vectors closer than about
        /// 1e-5 as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && v == this;
        public override int GetHashCode() => (x, y, z).GetHashCode();
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);

        /// <summary>
        /// Lands exactly on the target when it is within reach, so the scripts can compare with ==.
        /// </summary>
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y;
            var distance = (float)Math.Sqrt(dx * dx + dy * dy);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
        }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity;
    }

    public enum Space { World, Self }

    public enum KeyCode { Escape }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/60 s that tests can set, unlike Unity, where deltaTime is read-only and
        /// measured each frame.
        /// </summary>
        public static float deltaTime { get; set; } = 1 / 60f;
    }

    /// <summary>
    /// Holds the input of the frame being played, as Engine.Frame sets it.
    /// </summary>
    public static class Input
    {
        internal static float horizontal;
        internal static bool click, escape;

        /// <summary>
        /// Any other axis name gives 0 here, unlike Unity, which throws for an axis that is not set
        /// up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? horizontal : 0;
        public static bool GetMouseButtonUp(int button) => button == 0 && click;
        public static bool GetKeyUp(KeyCode key) => key == KeyCode.Escape && escape;
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        public readonly List<Component> components;

        public GameObject(string name, params Component[] components)
        {
            this.name = name;
            this.components = components.ToList();
            transform = new Transform { gameObject = this };
            foreach (var component in components)
            {
                component.gameObject = this;
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Copies the prefab's object into the scene last loaded.
        /// </summary>
        public static Transform Instantiate(Transform original, Vector3 position, Quaternion rotation)
        {
            var prefab = original.gameObject;
            // No Awake reaches the copy's scripts, unlike Unity, which calls Awake during
            // Instantiate; here they first get Start on the next frame.
            var copy = new GameObject(prefab.name, prefab.components.Select(c => (Component)c.MemberwiseClone()).ToArray()) { tag = prefab.tag };
            copy.transform.position = position;
            Engine.loaded.Last().objects.Add(copy);
            return copy.transform;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;

        /// <summary>Degrees about z.</summary>
        public float angle;

        /// <summary>
        /// Only eulers.z is added and relativeTo is ignored, unlike Unity, which also turns about x
        /// and y.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo) => angle += eulers.z;

        /// <summary>
        /// Moves along world axes whatever the angle, unlike Unity, whose Translate(Vector3) moves
        /// along the object's own axes by default.
        /// </summary>
        public void Translate(Vector3 translation) =>
            position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Runs the routine at once to its first yield, then once a frame until it ends.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Yielded values are never read, so every yield waits exactly one frame, unlike Unity,
            // where yielding WaitForSeconds waits that long.
            if (routine.MoveNext())
            {
                Engine.coroutines.Add((this, routine));
            }
        }

        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    /// <summary>
    /// A circle of the given radius about its object, or a sector of it arc degrees wide, facing up at
    /// rotation 0 and turning with its object.
    /// </summary>
    public class Collider2D : Component
    {
        public readonly float radius, arc;

        public Collider2D(float radius, float arc = 360)
        {
            this.radius = radius;
            this.arc = arc;
        }

        public bool Overlaps(Collider2D circle)
        {
            float dx = circle.transform.position.x - transform.position.x, dy = circle.transform.position.y - transform.position.y;
            if (dx * dx + dy * dy >= (radius + circle.radius) * (radius + circle.radius))
            {
                return false;
            }
            var bearing = Math.Atan2(dy, dx) * 180 / Math.PI - 90 - transform.angle;
            return Math.Abs((bearing % 360 + 540) % 360 - 180) <= arc / 2;
        }
    }

    public class Animator : Component
    {
        public void SetTrigger(string name) => Console.WriteLine($"{gameObject.name} animates {name}");
    }

    public class AudioSource : Component
    {
        public void Play() => Console.WriteLine($"{gameObject.name} plays sound");
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("Quit");
            Engine.quit = true;
        }
    }

    /// <summary>
    /// The player's loop: loaded scenes, running coroutines, triggers and the frame.
    /// </summary>
    public static class Engine
    {
        public static Dictionary<string, Func<List<GameObject>>> scenes;
        public static readonly List<(string name, List<GameObject> objects)> loaded = new();
        public static bool quit;
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new();
        internal static readonly List<Action> pending = new();
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new();

        public static IEnumerable<GameObject> Objects => loaded.SelectMany(s => s.objects);

        public static void Start(Dictionary<string, Func<List<GameObject>>> sceneBuilders, string first)
        {
            scenes = sceneBuilders;
            quit = false;
            coroutines.Clear();
            pending.Clear();
            Load(first, LoadSceneMode.Single);
        }

        internal static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                loaded.Clear();
            }
            var objects = scenes[name]();
            loaded.Add((name, objects));
            Console.WriteLine($"Scene {name} loaded");
            foreach (var script in objects.SelectMany(o => o.components).OfType<MonoBehaviour>())
            {
                script.Send("Awake");
            }
        }

        /// <summary>
        /// One frame of 1/60 s: Start, Update, coroutines, triggers, then the scene changes asked for.
        /// </summary>
        public static void Frame(float horizontal, bool click, bool escape)
        {
            (Input.horizontal, Input.click, Input.escape) = (horizontal, click, escape);
            var scripts = Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
            var waiting = coroutines.ToList();
            foreach (var script in scripts)
            {
                script.Send("Update");
            }
            foreach (var coroutine in waiting.Where(c => !c.routine.MoveNext()))
            {
                coroutines.Remove(coroutine);
            }

            // Only objects with scripts (the core, the shield) are told of what enters them.
            var scripted = Objects.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToLookup(c => c.GetComponent<MonoBehaviour>() != null);
            foreach (var target in scripted[true])
            {
                foreach (var other in scripted[false])
                {
                    if (!target.Overlaps(other))
                    {
                        touching.Remove((target, other));
                    }
                    else if (touching.Add((target, other)))
                    {
                        target.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Send("OnTriggerEnter2D", other));
                    }
                }
            }

            var changes = pending.ToList();
            pending.Clear();
            changes.ForEach(change => change());
            if (changes.Count > 0)
            {
                coroutines.RemoveAll(c => !Objects.Contains(c.owner.gameObject));
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>
        /// Nothing is returned and the load happens at the end of the current frame, unlike Unity,
        /// which returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(string sceneName, LoadSceneMode mode) =>
            Engine.pending.Add(() => Engine.Load(sceneName, mode));

        public static void UnloadSceneAsync(string sceneName) =>
            Engine.pending.Add(() => Engine.loaded.RemoveAll(s => s.name == sceneName));
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        private string _text;

        /// <summary>Prints the new text whenever it changes.</summary>
        public string text
        {
            get => _text;
            set
            {
                if (value != _text)
                {
                    Console.WriteLine(_text = value);
                }
            }
        }
    }
}
