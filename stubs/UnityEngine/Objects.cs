// A plain stand-in for the Unity engine, not Unity itself: objects, components and the frame loop, with only
// what the game's scripts call, enough to run them here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine {
    public class Object {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Gone(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override string ToString() => name;

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();

        public static void Destroy(Object obj) {
            // Only a GameObject can be destroyed here, because a component fails the cast, while
            // Unity also removes a single component; as in Unity, the removal waits for the end of
            // the frame.
            Engine.doomed.Add((GameObject)obj);
        }

        // An active copy: new components with the public fields copied, references into the original's
        // own hierarchy pointed at the copy's counterparts.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent) {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(copies);
            foreach (Component component in copies.Values.OfType<Component>()) {
                foreach (FieldInfo field in component.GetType().GetFields()) {
                    if (field.GetValue(component) is Object value && copies.ContainsKey(value)) {
                        field.SetValue(component, copies[value]);
                    }
                }
            }
            copy.name += "(Clone)";
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(true);
            return copy;
        }
    }

    public class GameObject : Object {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            // Only the flag changes; unlike Unity, no OnEnable or OnDisable is called.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();

        internal GameObject Copy(Dictionary<Object, Object> copies) {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component component in components.Skip(1)) {
                Component added = copy.AddComponent(component.GetType());
                foreach (FieldInfo field in component.GetType().GetFields()) {
                    field.SetValue(added, field.GetValue(component));
                }
                copies[component] = added;
            }
            copy.transform.position = transform.position;
            foreach (Transform child in transform.children) {
                child.gameObject.Copy(copies).transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class Transform : Component {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Vector3 worldPosition;
        /// <summary>
        /// Rotation is kept apart from the children: turning a parent neither turns nor swings its
        /// children, unlike Unity.
        /// </summary>
        public Quaternion rotation;

        // Children follow their parent.
        public Vector3 position {
            get => worldPosition;
            set {
                foreach (Transform child in children) {
                    child.position += value - worldPosition;
                }
                worldPosition = value;
            }
        }

        public Transform parent {
            get => parentTransform;
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        // Turns about the vertical axis only: the game is played on a plane.
        public void LookAt(Vector3 worldPosition) {
            Vector3 direction = worldPosition - position;
            if (direction.magnitude > 0) {
                float half = MathF.Atan2(direction.x, direction.z) / 2;
                rotation = new Quaternion { y = MathF.Sin(half), w = MathF.Cos(half) };
            }
        }
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        public void StartCoroutine(string methodName) {
            Engine.Schedule(this, (IEnumerator)Engine.Call(this, methodName), false);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) {
            Engine.Schedule(this, Repeat(methodName, time, repeatRate), true);
        }

        public void CancelInvoke() {
            Engine.routines.RemoveAll(r => r.owner == this && r.invoke);
        }

        IEnumerator Repeat(string methodName, float time, float repeatRate) {
            yield return new WaitForSeconds(time);
            while (true) {
                Engine.Call(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    class Routine {
        public MonoBehaviour owner;
        public IEnumerator body;
        public bool invoke;
        public float due;
    }

    // The frame loop, in Unity's order, with a fixed frame time.
    public static class Engine {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Enabled components of type T on active objects.
        public static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().Where(c => !(c is Behaviour b) || b.enabled).ToList();

        public static void Run(float seconds) {
            for (int i = 0; i < MathF.Round(seconds / Time.deltaTime); i++) {
                Frame();
            }
        }

        public static void Frame() {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.started)) {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            // FixedUpdate runs exactly once per frame here, whereas Unity may run it zero or
            // several times in a frame.
            Live<MonoBehaviour>().ForEach(b => Call(b, "FixedUpdate"));
            Live<NavMeshAgent>().ForEach(a => a.Step());
            Physics();
            Live<MonoBehaviour>().ForEach(b => Call(b, "Update"));
            foreach (bool invoke in new[] { true, false }) {
                foreach (Routine routine in routines.Where(r => r.invoke == invoke && r.due <= Time.time + 0.001f).ToList()) {
                    routines.Remove(routine);
                    if (routine.owner != null) {
                        Advance(routine);
                    }
                }
            }
            doomed.ForEach(Remove);
            doomed.Clear();
            Time.frameCount++;
        }

        public static void Clear() {
            objects.ToList().ForEach(Remove);
            routines.Clear();
            touching.Clear();
        }

        internal static object Call(object target, string method, params object[] args) {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
        }

        internal static void Schedule(MonoBehaviour owner, IEnumerator body, bool invoke) {
            Advance(new Routine { owner = owner, body = body, invoke = invoke });
        }

        // Runs a routine to its next yield, as Unity does at once when it starts.
        static void Advance(Routine routine) {
            if (routine.body.MoveNext()) {
                // A yield of anything but WaitForSeconds is due at once, so a routine started
                // before this frame's routine pass resumes in that same pass, whereas Unity waits
                // for the next frame.
                routine.due = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
                routines.Add(routine);
            }
        }

        static void Remove(GameObject o) {
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
            o.transform.children.ToList().ForEach(c => Remove(c.gameObject));
            o.transform.parent = null;
        }

        // Sphere overlaps, one radius per collider; no exit for a destroyed object.
        static void Physics() {
            List<Collider> colliders = Live<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    // Any two colliders are tested with no Rigidbody needed, unlike Unity, which
                    // sends contact messages only when a Rigidbody is involved and keeps solid
                    // colliders apart; here solid colliders pass through each other.
                    if (Vector3.Distance(colliders[i].transform.position, colliders[j].transform.position) <= colliders[i].radius + colliders[j].radius) {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now.Except(touching)) {
                Touch(a, b, "Enter");
            }
            foreach ((Collider a, Collider b) in touching.Except(now).Where(p => p.Item1 != null && p.Item2 != null)) {
                Touch(a, b, "Exit");
            }
            touching = now;
        }

        static void Touch(Collider a, Collider b, string phase) {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) }) {
                object argument = trigger ? other : new Collision { gameObject = other.gameObject };
                self.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Call(m, (trigger ? "OnTrigger" : "OnCollision") + phase, argument));
            }
        }
    }
}
