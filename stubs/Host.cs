// Stand-in for the engine's own loop, and its one host-facing class: the player example and the
// tests register and load scenes, run frames, feed keys, axes, touches and contacts, and read the
// lines the stand-in printed. Scripts get their messages in Unity's order: pending Starts, input
// events (then the Starts of what they created), Updates, due invokes and coroutines, end-of-frame
// waits, scene activation, then deferred destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<string> Lines = new List<string>();
        public static int Exceptions { get; private set; }
        public static Action<string> Output;
        public static bool QuitRequested { get; internal set; }

        class Repeat { public MonoBehaviour owner; public string method; public double next; public float rate; }

        static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Repeat> repeats = new List<Repeat>();
        static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static AsyncOperation pendingLoad;
        internal static bool building;
        static int frame;
        static double time, realtime;

        public static void Register(string name, int buildIndex, Action build) => scenes[name] = (buildIndex, build);

        // Clears the scene, saved values, time, input, platform and printed lines; seeds Random.
        public static void Reset(int seed = 0)
        {
            roots.Clear();
            coroutines.Clear();
            repeats.Clear();
            destroys.Clear();
            pendingLoad = null;
            PlayerPrefs.values.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Input.axes.Clear();
            Input.touches.Clear();
            Lines.Clear();
            Exceptions = 0;
            QuitRequested = false;
            frame = 0;
            time = realtime = 0;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            Application.targetFrameRate = -1;
            Application.platform = RuntimePlatform.WindowsPlayer;
            Application.loadedLevelName = "";
            Random.Seed(seed);
            Camera.Forget();
            RenderTexture.active = null;
        }

        public static RuntimePlatform Platform { get => Application.platform; set => Application.platform = value; }
        public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.values;

        public static void Load(string name)
        {
            LoadScene(name);
            DestroyDue();
        }

        // Takes an object built by a scene out of the scene: a prefab gets no messages and no
        // lookup finds it.
        public static GameObject Prefab(GameObject go)
        {
            RemoveRoot(go);
            return go;
        }

        static float Fps => Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * Fps);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        // A frame; input events given to it reach the scripts after Start, as the engine's do, and
        // what they create starts before Update.
        public static void Frame(Action events = null)
        {
            frame++;
            // Time.deltaTime is always 1/targetFrameRate (1/60 when none is set) times timeScale,
            // and realtimeSinceStartup grows by the unscaled step. Unity measures both from the
            // clock instead, so here every frame at 30 fps lasts exactly 0.0333 s whatever the
            // work done.
            float step = 1f / Fps;
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            realtime += step;
            Time.time = (float)time;
            Time.realtimeSinceStartup = (float)realtime;

            StartScripts();
            if (events is object)
            {
                events();
                StartScripts();
            }
            // Only Update reaches the scripts each frame; FixedUpdate and LateUpdate, which Unity
            // also sends, are never sent here.
            foreach (MonoBehaviour script in Scripts())
                if (script.started && Alive(script) && script.enabled) Send(script, "Update");
            foreach (Repeat repeat in repeats.ToArray())
                if (repeat.owner.destroyed) repeats.Remove(repeat);
                else if (time >= repeat.next && Alive(repeat.owner))
                {
                    repeat.next = time + repeat.rate;
                    Call(repeat.owner, repeat.method);
                }
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && Alive(c.owner) && Ready(c)) Step(c);
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.wait is WaitForEndOfFrame && c.frame <= frame && Alive(c.owner)) Step(c);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            if (pendingLoad is object && pendingLoad.allowSceneActivation) LoadScene(pendingLoad.scene);
            DestroyDue();
            Input.down.Clear();
        }

        static void StartScripts()
        {
            foreach (MonoBehaviour script in Scripts())
                if (!script.started && Alive(script) && script.enabled)
                {
                    script.started = true;
                    Send(script, "Start");
                }
        }

        // Input: a pressed key counts as down for the frame that follows.
        public static void Press(string key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }
        public static void Release(string key) => Input.held.Remove(key);
        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;
        public static void SetTouches(params float[] xs)
        {
            Input.touches.Clear();
            foreach (float x in xs) Input.touches.Add(new Touch { position = new Vector2(x, Screen.height / 2f) });
        }

        // Physics and page events the engine would deliver.
        public static void Contact(Collider other, GameObject target)
        {
            if (!other.enabled || !other.gameObject.activeInHierarchy) return;
            // Only the target's scripts hear of the contact; Unity also sends OnTriggerEnter to
            // the scripts on the other collider's object.
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>()) Send(script, "OnTriggerEnter", other);
        }
        public static void MouseDown(GameObject target)
        {
            Collider collider = target.GetComponent<Collider>();
            if (collider is null || !collider.enabled) return;
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>()) Send(script, "OnMouseDown");
        }
        // A UI event runs one handler: the method on the first of the object's scripts that has it,
        // or a button's onClick; what it throws is reported.
        public static void Click(GameObject target, string name, object value) => SendMessage(target, name, value, true);
        public static void Click(UI.Button button)
        {
            try { button.onClick?.Invoke(); }
            catch (Exception e) { Report(e, (MonoBehaviour)button.onClick.Target, button.onClick.Method.Name); }
        }
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour script in Scripts()) Send(script, "OnApplicationPause", paused);
        }

        public static void Print(string line)
        {
            Lines.Add(line);
            Output?.Invoke(line);
        }

        // Every component of type T on an active scene object.
        public static List<T> Components<T>() => FindAll(_ => true).SelectMany(go => go.GetComponents<T>()).ToList();

        internal static void AddRoot(GameObject go)
        {
            if (!go.sceneRoot) roots.Add(go);
            go.sceneRoot = true;
        }
        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
            go.sceneRoot = false;
        }

        internal static GameObject Find(Func<GameObject, bool> match) => FindAll(match).FirstOrDefault();
        internal static List<GameObject> FindAll(Func<GameObject, bool> match)
        {
            var found = new List<GameObject>();
            foreach (GameObject root in roots.ToArray()) Walk(root, match, found);
            return found;
        }
        static void Walk(GameObject go, Func<GameObject, bool> match, List<GameObject> found)
        {
            if (!go.active || go.destroyed) return;
            if (match(go)) found.Add(go);
            foreach (Transform child in go.transform.children) Walk(child.gameObject, match, found);
        }

        static List<MonoBehaviour> Scripts() => Components<MonoBehaviour>();
        static bool Alive(MonoBehaviour script) => !script.destroyed && script.gameObject.activeInHierarchy && script.gameObject.inScene;

        static void LoadScene(string name)
        {
            if (pendingLoad is object) pendingLoad.isDone = true;
            pendingLoad = null;
            if (!scenes.TryGetValue(name, out var scene))
            {
                Print("Scene '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject root in roots.ToArray())
                if (!root.keep) DestroyNow(root);
            var kept = new HashSet<GameObject>(roots);
            Application.loadedLevelName = name;
            Application.loadedLevel = scene.index;
            Print("Loaded scene " + name);
            building = true;
            try { scene.build(); }
            finally { building = false; }
            foreach (GameObject root in roots.ToArray())
                if (!kept.Contains(root) && root.active) Wake(root);
            foreach (MonoBehaviour script in Scripts())
                if (script.awoken) Send(script, "OnLevelWasLoaded", scene.index);
        }

        // Awake on first activation, then OnEnable, through the active part of the hierarchy.
        internal static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour script && !script.destroyed && go.activeInHierarchy)
                {
                    if (!script.awoken)
                    {
                        script.awoken = true;
                        Send(script, "Awake");
                    }
                    if (script.enabled && go.activeInHierarchy && !script.destroyed) Send(script, "OnEnable");
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.active && go.activeInHierarchy) Wake(child.gameObject);
        }

        // Deactivation sends OnDisable and stops the coroutines of the scripts below.
        internal static void Sleep(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour script && script.awoken && !script.destroyed)
                {
                    if (script.enabled) Send(script, "OnDisable");
                    foreach (Coroutine routine in coroutines)
                        if (ReferenceEquals(routine.owner, script)) routine.done = true;
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.active) Sleep(child.gameObject);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour script && !building && c.gameObject.inScene && c.gameObject.activeInHierarchy)
            {
                script.awoken = true;
                Send(script, "Awake");
                if (script.enabled) Send(script, "OnEnable");
            }
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target is object) destroys.Add((target, time + delay));
        }

        static void DestroyDue()
        {
            for (int due; (due = destroys.FindIndex(d => d.at <= time + 1e-9)) >= 0;)
            {
                Object target = destroys[due].target;
                destroys.RemoveAt(due);
                DestroyNow(target);
            }
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            // Only a GameObject can be destroyed here, since the target is cast to one; Unity's
            // Destroy also removes a single component from its object.
            var go = (GameObject)target;
            DestroyTree(go, go.activeInHierarchy && go.inScene);
            Transform parent = go.transform.parentTransform;
            if (parent is null) RemoveRoot(go);
            else parent.children.Remove(go.transform);
        }

        static void DestroyTree(GameObject go, bool live)
        {
            live &= go.active;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour script && script.awoken && !script.destroyed)
                {
                    if (live && script.enabled) Send(script, "OnDisable");
                    Send(script, "OnDestroy");
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject, live);
        }

        // Copies the whole hierarchy; references to objects inside it point at the copies.
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            AddRoot(copy);
            foreach (var pair in map)
                if (pair.Key is MonoBehaviour)
                    for (Type type = pair.Key.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                            field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
            if (!building && copy.active) Wake(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name, false) { tag = original.tag, active = original.active };
            Transform from = original.transform;
            if (from is RectTransform) go.AddComponent<RectTransform>();
            go.transform.localPosition = from.localPosition;
            go.transform.localRotation = from.localRotation;
            go.transform.localScale = from.localScale;
            map[original] = go;
            map[from] = go.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.Copy();
                if (copy is MonoBehaviour script) script.SetEnabledQuietly(((Behaviour)c).enabled);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in from.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
            if (value is Array array)
            {
                var copied = (Array)array.Clone();
                for (int i = 0; i < copied.Length; i++) copied.SetValue(Remap(array.GetValue(i), map), i);
                return copied;
            }
            return value;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine is null || owner.destroyed || owner.gameObject.destroyed) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Print("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in coroutines)
                if (ReferenceEquals(c.owner, owner) && (name is null || c.name == name)) c.done = true;
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float delay, float rate) =>
            repeats.Add(new Repeat { owner = owner, method = method, next = time + delay, rate = rate });

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                Report(e, c.owner, c.name ?? "coroutine");
                more = false;
            }
            if (!more)
            {
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frame;
            if (c.wait is WaitForSeconds wait) c.until = time + wait.seconds;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return frame > c.frame && time >= c.until - 1e-6;
                case WaitForEndOfFrame _: return false;
                case AsyncOperation operation: return operation.isDone;
                // A Coroutine yielded from another coroutine lands here too and resumes on the
                // next frame, whereas Unity waits until that inner coroutine has finished.
                default: return frame > c.frame;
            }
        }

        internal static void SendMessage(GameObject target, string name, object value, bool firstOnly = false)
        {
            bool received = false;
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
                if (Method(script.GetType(), name, value is object) is object)
                {
                    received = true;
                    Call(script, name, value);
                    if (firstOnly) break;
                }
            if (!received) Print("SendMessage " + name + " has no receiver!");
        }

        internal static void Send(MonoBehaviour script, string name, object arg = null) => Call(script, name, arg);

        // Finds the script's method by name, whatever its access, and reports what it throws.
        internal static object Call(MonoBehaviour script, string name, object arg = null)
        {
            MethodInfo method = Method(script.GetType(), name, arg is object);
            if (method is null) return null;
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
            {
                Type type = parameters[0].ParameterType;
                args = new[] { arg is IConvertible && type.IsPrimitive ? Convert.ChangeType(arg, type) : arg };
            }
            try { return method.Invoke(script, args); }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, script, name);
                return null;
            }
        }

        static MethodInfo Method(Type type, string name, bool withArg)
        {
            if (methods.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
            found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == name && m.GetParameters().Length <= 1 && m.DeclaringType.IsSubclassOf(typeof(MonoBehaviour)))
                .OrderBy(m => m.GetParameters().Length == (withArg ? 1 : 0) ? 0 : 1)
                .FirstOrDefault();
            return methods[(type, name, withArg)] = found;
        }

        static void Report(Exception e, MonoBehaviour script, string where)
        {
            Exceptions++;
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Print(e.GetType().Name + ": " + e.Message + " (" + script.GetType().Name + "." + where + ") " + at);
        }
    }
}
