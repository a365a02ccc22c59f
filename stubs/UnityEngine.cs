// Stand-in for the Unity engine (UnityEngine), which these machines lack: only the members that the
// game's scripts call, plain and in memory, with no rendering and no physics engine. Time.Step() is the
// host's frame step, the one member outside Unity's API. A prefab is a GameObject kept inactive, out of
// the running scene; Instantiate's copy of it is active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        static readonly List<(Object obj, float at)> dying = new List<(Object, float)>();

        internal virtual bool alive => !destroyed;

        // As in Unity, a destroyed object is equal to null.
        public static bool operator ==(Object a, Object b) =>
            b is null ? a is null || !a.alive : a is null ? !b.alive : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => dying.Add((obj, Time.time + t));

        internal static void DestroyDue()
        {
            foreach (var d in dying.Where(d => d.at <= Time.time).ToList())
            {
                dying.Remove(d);
                d.obj.destroyed = true;
            }
        }

        // Copies the GameObject with its components; references to the original's own parts point at the copy's.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance) { [source] = copy, [source.transform] = copy.transform };
            foreach (var c in source.components.Where(c => c != source.transform))
            {
                var clone = c.Copy();
                map[c] = clone;
                copy.components.Add(clone);
            }
            foreach (var clone in copy.components)
                for (var type = clone.GetType(); type != null; type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(clone) is Object o && map.TryGetValue(o, out var mapped))
                            f.SetValue(clone, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)map[original];
        }

        public static Object[] FindObjectsOfType(Type type) =>
            GameObject.scene.Where(g => g.live).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray<Object>();

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        internal bool live => alive && activeSelf;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is sent here, unlike Unity, which calls Awake as soon as a
            // script is added. Scripts get only Start, on their first frame.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Any tag string is accepted, and an unknown one gives null, unlike Unity, which throws
        /// for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.live && g.tag == tag);

        // Calls the method on every MonoBehaviour of the object; a receiver with no parameter takes a value too.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                received |= b.Call(methodName, value);
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        internal override bool alive => !destroyed && gameObject.alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        internal virtual void Frame() { }

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;

        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        bool started;
        List<(float at, string name)> invokes = new List<(float, string)>();
        List<(float at, IEnumerator routine)> coroutines = new List<(float, IEnumerator)>();

        public void Invoke(string methodName, float time) => invokes.Add((Time.time + time, methodName));

        public void StartCoroutine(string methodName) => Resume((IEnumerator)GetType().GetMethod(methodName, Any).Invoke(this, null));

        public void StopAllCoroutines() => coroutines.Clear();

        void Resume(IEnumerator routine)
        {
            // Anything yielded but WaitForSeconds, null included, counts as no wait. A routine
            // started in Start or Update therefore resumes in that same frame, where Unity waits
            // for the next.
            if (routine.MoveNext())
                coroutines.Add((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f), routine));
        }

        internal bool Call(string methodName, object value = null)
        {
            var m = GetType().GetMethod(methodName, Any);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            return m != null;
        }

        /// <summary>
        /// FixedUpdate runs exactly once per frame. Each script runs Start, FixedUpdate and Update
        /// before the next script runs, where Unity runs all Starts, then all FixedUpdates, then
        /// all Updates.
        /// </summary>
        internal override void Frame()
        {
            if (enabled)
            {
                if (!started)
                {
                    started = true;
                    Call("Start");
                }
                Call("FixedUpdate");
                Call("Update");
            }
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                Call(i.name);
            }
            foreach (var c in coroutines.Where(c => c.at <= Time.time).ToList())
                if (coroutines.Remove(c))
                    Resume(c.routine);
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            copy.invokes = new List<(float, string)>();
            copy.coroutines = new List<(float, IEnumerator)>();
            return copy;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 s per frame, where Unity's deltaTime follows the real frame rate.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time { get; private set; }

        // The host's frame: Start once, FixedUpdate, Update, due Invokes and coroutines, agents' moves, due Destroys.
        public static void Step()
        {
            time += deltaTime;
            foreach (var g in GameObject.scene.ToList())
                foreach (var c in g.components.ToList())
                    if (g.live && c.alive)
                        c.Frame();
            Object.DestroyDue();
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal N.Vector3 v => new N.Vector3(x, y, z);
        internal static Vector3 Of(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 down => new Vector3(0, -1, 0);
        public Vector3 normalized => v.Length() > 1e-5f ? Of(N.Vector3.Normalize(v)) : default;

        public static Vector3 operator +(Vector3 a, Vector3 b) => Of(a.v + b.v);
        public static Vector3 operator -(Vector3 a, Vector3 b) => Of(a.v - b.v);
        public static Vector3 operator -(Vector3 a) => Of(-a.v);
        public static Vector3 operator *(Vector3 a, float d) => Of(a.v * d);

        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.v, b.v);

        public static float Angle(Vector3 from, Vector3 to)
        {
            float d = MathF.Sqrt(from.v.LengthSquared() * to.v.LengthSquared());
            return d < 1e-15f ? 0f : MathF.Acos(Math.Clamp(N.Vector3.Dot(from.v, to.v) / d, -1f, 1f)) * 180f / MathF.PI;
        }
    }

    public struct Quaternion
    {
        N.Quaternion q;

        Quaternion(N.Quaternion q) => this.q = q;

        internal static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.Of(N.Vector3.Transform(point.v, rotation.q));

        // Unity's axes: y up, z forward; the rotation turns Vector3.forward onto the given direction.
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = N.Vector3.Normalize(forward.v);
            var r = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f));
            var u = N.Vector3.Cross(f, r);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0f, 1f)));
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1f, 0f, 0f);
        public static Color yellow => new Color(1f, 0.92f, 0.016f);
        public static Color white => new Color(1f, 1f, 1f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only and empty at each start; Unity keeps PlayerPrefs on disk between
        /// runs.
        /// </summary>
        static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();

        public static string GetString(string key) => prefs.TryGetValue(key, out var value) ? value : "";

        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public static class Application
    {
        public static int loadedLevel { get; private set; }
        public static bool isPlaying { get; private set; } = true;

        // The scene's objects go; the host builds level index.
        public static void LoadLevel(int index)
        {
            // The old scene goes at once, within the call; Unity completes a level load only at
            // the end of the frame.
            UnloadLevel(loadedLevel);
            loadedLevel = index;
        }

        public static bool UnloadLevel(int index)
        {
            if (index != loadedLevel)
                return false;
            foreach (var g in GameObject.scene)
                g.destroyed = true;
            GameObject.scene.Clear();
            return true;
        }

        public static void Quit() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// Parameters are plain flags with no states or transitions. A trigger stays set until
        /// SetBool clears it, where Unity's transitions consume it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value;

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.parameters = new Dictionary<string, bool>(parameters);
            return copy;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, as no clip ever ends; in Unity it turns false when a
        /// clip that does not loop finishes.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // Walks its object straight toward the destination at speed while enabled.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return hasPath = true;
        }

        /// <summary>
        /// Moves at full speed from the first frame and never turns the object; Unity's agent by
        /// default accelerates and rotates to face its path.
        /// </summary>
        internal override void Frame()
        {
            if (!enabled || !hasPath)
                return;
            float left = Vector3.Distance(transform.position, destination), step = speed * Time.deltaTime;
            transform.position = left <= step ? destination : transform.position + (destination - transform.position) * (step / left);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class CapsuleCollider : Collider { }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Adds the motion with no collision or ground check, where Unity's controller stops and
        /// slides against colliders.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Collision { }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        const float radius = 0.5f; // each collider is taken as a sphere of this size round its object

        // The nearest live collider that the ray meets and does not start inside.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = N.Vector3.Normalize(direction.v);
            foreach (var c in GameObject.scene.Where(g => g.live).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled))
            {
                var to = c.transform.position.v - origin.v;
                float along = N.Vector3.Dot(to, d), off = to.LengthSquared() - along * along;
                if (to.LengthSquared() <= radius * radius || along < 0 || off > radius * radius)
                    continue;
                float distance = along - MathF.Sqrt(radius * radius - off);
                if (distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
