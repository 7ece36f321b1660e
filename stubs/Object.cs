// Stand-in for Unity's object model: Object (with Unity's "destroyed equals null"), GameObject,
// Component, Behaviour, MonoBehaviour (coroutines, InvokeRepeating) and Transform. Only what the
// scripts in src/ call; the messages, frame loop and scenes are run by Host.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);
        /// <summary>
        /// The root of the given object's hierarchy is marked kept, so a child keeps its whole
        /// tree; Unity honours DontDestroyOnLoad only for root objects and only warns for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.keep = true;
        /// <summary>
        /// The original must be a GameObject, as it is cast to one; Unity also accepts a component
        /// and returns the matching component on the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)Host.Instantiate((GameObject)(Object)original, position, rotation);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, sceneRoot, keep;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            Attach(transform = new Transform());
            if (inScene) Host.AddRoot(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parentTransform is null || transform.parentTransform.gameObject.activeInHierarchy);
        internal bool inScene => !destroyed && transform.root.gameObject.sceneRoot;

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T found) return found;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) found.Add(t);
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            if (c is RectTransform rect)
            {
                // A RectTransform takes the place of the plain Transform, as in Unity.
                rect.TakeOver(transform);
                components[0] = transform = rect;
                rect.gameObject = this;
                return c;
            }
            Attach(c);
            Host.Added(c);
            return c;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (inScene && !Host.building && was != activeInHierarchy)
            {
                if (value) Host.Wake(this);
                else Host.Sleep(this);
            }
        }

        // Unity's lookups see active scene objects only.
        public static GameObject Find(string name) => Host.Find(go => go.name == name);
        /// <summary>
        /// A tag no active object carries gives null here, and the array form gives an empty array;
        /// Unity throws when the tag is not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.Find(go => go.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.FindAll(go => go.tag == tag).ToArray();

        // Calls the named method on every script of this object: how the host (page, UI) reaches them.
        public void SendMessage(string methodName, object value = null) => Host.SendMessage(this, methodName, value);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour script && script.awoken && gameObject.activeInHierarchy && gameObject.inScene)
                    Host.Send(script, value ? "OnEnable" : "OnDisable");
            }
        }
        internal void SetEnabledQuietly(bool value) => isEnabled = value;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null) =>
            Host.StartCoroutine(this, (IEnumerator)Host.Call(this, methodName, value), methodName);
        public void StopCoroutine(string methodName) => Host.StopCoroutines(this, methodName);
        public void StopAllCoroutines() => Host.StopCoroutines(this, null);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.InvokeRepeating(this, methodName, time, repeatRate);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class AsyncOperation
    {
        internal readonly string scene;
        internal AsyncOperation(string scene) { this.scene = scene; }
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform root => parentTransform is null ? this : parentTransform.root;

        // Setting the parent keeps the world position, rotation and scale.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position, worldScale = lossyScale;
                Quaternion worldRotation = rotation;
                SetParentKeepLocal(value);
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = value is null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
            }
        }

        internal void SetParentKeepLocal(Transform value)
        {
            if (parentTransform is null) Host.RemoveRoot(gameObject);
            else parentTransform.children.Remove(this);
            parentTransform = value;
            if (value is null) Host.AddRoot(gameObject);
            else value.children.Add(this);
        }

        internal void TakeOver(Transform old)
        {
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
            parentTransform = old.parentTransform;
            if (parentTransform is object) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (Transform child in children) child.parentTransform = this;
        }

        Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        public void Translate(Vector3 translation) => position = position + rotation * translation;
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);

        // Unlike GameObject.Find, these also find inactive children.
        public Transform Find(string name) => children.Find(child => child.name == name);
        /// <summary>
        /// Like Find, this matches only direct children by their whole name; Unity's Transform.Find
        /// also follows paths such as a/b through grandchildren.
        /// </summary>
        public Transform FindChild(string name) => Find(name);
    }

    public class RectTransform : Transform { }
}
