// Stand-in for the Unity engine (not Unity itself): the player loop and scene loading. Host is this
// stand-in's own entry point, for a start program to build scenes, feed input and advance time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool loading;
        internal static string pendingScene;

        /// <summary>Builds the named scene's objects; set by the start.</summary>
        public static Action<string> sceneBuilder;
        public static string activeScene { get; private set; }
        /// <summary>The GUI labels drawn in the last OnGUI pass.</summary>
        public static readonly List<string> labels = new List<string>();

        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void SetAxis(string axis, float value) { axes[axis] = value; }

        /// <summary>Unloads all but the DontDestroyOnLoad objects, builds the scene, then wakes it.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) Destroy(go);
            activeScene = name;
            int first = objects.Count;
            loading = true;
            try { sceneBuilder(name); }
            finally { loading = false; }
            foreach (GameObject go in objects.Skip(first).ToArray())
                if (go.transform.parent == null && go.activeInHierarchy) Activate(go);
        }

        /// <summary>One frame: Start, FixedUpdate steps, Update, coroutines, OnGUI, then a pending scene load.</summary>
        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.realtimeSinceStartup += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.frameTime += Time.deltaTime;
            foreach (MonoBehaviour mb in Live())
                if (!mb.started)
                {
                    mb.started = true;
                    mb.Send("Start");
                }
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.frameTime)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                foreach (MonoBehaviour mb in Live()) if (mb.started) mb.Send("FixedUpdate");
                foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.Integrate(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            foreach (MonoBehaviour mb in Live()) if (mb.started) mb.Send("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && Time.frameCount >= c.resumeFrame && Time.frameTime >= c.resumeTime)
                    Advance(c);
            coroutines.RemoveAll(c => c.done);
            labels.Clear();
            foreach (MonoBehaviour mb in Live()) mb.Send("OnGUI");
            keysDown.Clear();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        public static void Pause(bool pause)
        {
            foreach (MonoBehaviour mb in Live()) mb.Send("OnApplicationPause", pause);
        }

        public static void Quit()
        {
            foreach (MonoBehaviour mb in Live()) mb.Send("OnApplicationQuit");
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return behaviours.ToArray().Where(mb => mb && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy);
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time.</summary>
        internal static void Advance(Coroutine c)
        {
            bool more = false;
            if (c.owner && c.owner.gameObject.activeInHierarchy)
            {
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            // A routine stopped while it ran stays stopped.
            c.done |= !more;
            if (c.done) return;
            c.resumeFrame = Time.frameCount + 1;
            c.resumeTime = c.routine.Current is WaitForSeconds wait ? Time.frameTime + wait.seconds : 0;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (c is Collider col) colliders.Add(col);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                mb.Send("Awake");
            }
            if (mb && mb.enabled && mb.gameObject.activeInHierarchy) mb.Send("OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) Wake(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void Destroy(GameObject go)
        {
            if (!go) return;
            foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
            behaviours.RemoveAll(mb => mb.gameObject == (object)go);
            colliders.RemoveAll(col => col.gameObject == (object)go);
        }

        internal static IEnumerable<Object> Find(Type type, bool includeInactive)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) yield return c;
            }
        }

        /// <summary>Copies a GameObject, its components and children; map pairs each original with its copy.</summary>
        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            Type[] types = source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0];
            GameObject copy = new GameObject(source.name + "(Clone)", types);
            copy.active = source.active;
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform ct = copy.transform;
            ct.parent = parent;
            ct.localPosition = source.transform.localPosition;
            ct.localRotation = source.transform.localRotation;
            ct.localScale = source.transform.localScale;
            if (ct is RectTransform rt) rt.sizeDelta = ((RectTransform)source.transform).sizeDelta;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)c.CloneFresh();
                if (cc is MonoBehaviour mb) mb.awoken = mb.started = false;
                Attach(copy, cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children.ToArray()) Clone(child.gameObject, ct, map);
            return copy;
        }

        /// <summary>Points the copies' references to the original hierarchy at the copies, as Unity does.</summary>
        internal static void Remap(Dictionary<Object, Object> map)
        {
            foreach (Object copy in map.Values.ToArray())
            {
                if (!(copy is Component) || copy is Transform) continue;
                for (Type t = copy.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(copy) is Object o && map.TryGetValue(o, out Object mapped))
                            f.SetValue(copy, mapped);
                        else if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()) && f.GetValue(copy) is Array array)
                        {
                            Array fresh = (Array)array.Clone();
                            for (int i = 0; i < fresh.Length; i++)
                                if (fresh.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) fresh.SetValue(m, i);
                            f.SetValue(copy, fresh);
                        }
                    }
            }
        }
    }
}
