// Stand-in for the Unity engine's loop (not a Unity API): the scene, the lifecycle messages, coroutines, invokes, destroys
// and scene loads, plus the calls the player program and the tests use to run frames, click, press keys and read the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        static List<GameObject> roots = new List<GameObject>();
        static List<Component> behaviours = new List<Component>();
        static List<Routine> routines = new List<Routine>();
        static List<InvokeCall> invokes = new List<InvokeCall>();
        static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static List<Action> nextFrame = new List<Action>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static double fixedTime;
        internal static int frameCount;
        internal static int? pendingScene;

        /// <summary>Runs once a frame after coroutines (the DOTween stand-in hangs here).</summary>
        public static event Action LateTick;
        /// <summary>Clears what stand-ins built on the engine keep between tests.</summary>
        public static event Action OnReset;
        public static bool QuitRequested { get; internal set; }

        class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object wait; public float until; public int frame; public Coroutine handle = new Coroutine(); }
        class InvokeCall { public MonoBehaviour owner; public string method; public float due, repeat; }

        // ---- scene registry ----
        internal static void AddRoot(GameObject go) { if (!go.isAsset && !roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        internal static List<Transform> RootTransforms() { return roots.Select(r => r.transform).ToList(); }
        internal static void ReorderRoots(List<Transform> order) { roots = order.Select(t => t.gameObject).ToList(); }
        internal static IEnumerable<GameObject> Roots() { return roots.ToArray(); }
        internal static IEnumerable<GameObject> AllObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) Walk(r.transform, list);
            return list;
        }
        static void Walk(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform c in t.children.ToArray()) Walk(c, list);
        }

        // ---- lifecycle ----
        internal static void Attach(Component c)
        {
            if (c is Behaviour) behaviours.Add(c);
            RefreshComponent(c);
        }

        internal static void RefreshActive(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            Walk(go.transform, list);
            foreach (GameObject o in list)
            {
                if (o.destroyed || o.isAsset) continue;
                bool now = o.activeInHierarchy;
                if (now == o.activeCache) continue;
                o.activeCache = now;
                foreach (Component c in o.components.ToArray()) RefreshComponent(c);
            }
        }

        internal static void RefreshComponent(Component c)
        {
            if (c.destroyed || !(c is Behaviour b)) return;
            bool active = c.gameObject.activeInHierarchy;
            if (active && !c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (c.destroyed) return;
            bool on = active && b.enabled;
            if (on && !c.enableCalled) { c.enableCalled = true; Call(c, "OnEnable"); }
            else if (!on && c.enableCalled)
            {
                c.enableCalled = false;
                Call(c, "OnDisable");
                if (!active && c is MonoBehaviour mb) routines.RemoveAll(r => r.owner == mb);
            }
        }

        static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethod);
                if (found != null) break;
            }
            return methods[key] = found;
        }

        static void Call(Component c, string name, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name, args.Length);
            if (m == null) return;
            Invoke(c, m, args);
        }

        static object Invoke(Component c, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator e && c is MonoBehaviour mb) StartRoutine(mb, e);
                return result;
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            catch (ArgumentException ex) { Debug.LogException(ex); }
            return null;
        }

        /// <summary>SendMessage: a method by name with no argument or one; false when the component has none.</summary>
        internal static bool CallMessage(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 1);
            if (m != null)
            {
                ParameterInfo p = m.GetParameters()[0];
                Invoke(mb, m, new[] { hasValue ? value : p.HasDefaultValue ? p.DefaultValue : null });
                return true;
            }
            m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return false;
            Invoke(mb, m, new object[0]);
            return true;
        }

        static bool Live(Component c)
        {
            return !c.destroyed && c.gameObject.activeInHierarchy && ((Behaviour)c).enabled;
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            destroys.Add(new KeyValuePair<Object, float>(obj, t > 0 ? Time.time + t : -1));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.enableCalled) { c.enableCalled = false; Call(c, "OnDisable"); }
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            behaviours.Remove(c);
            if (c is MonoBehaviour mb) { routines.RemoveAll(r => r.owner == mb); invokes.RemoveAll(i => i.owner == mb); }
        }

        // ---- instantiate ----
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source.transform, map).gameObject;
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            foreach (Object o in map.Values) if (o is GameObject g) g.isAsset = false;
            AddRoot(copy);
            if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
            place?.Invoke(copy.transform);
            foreach (Object o in map.Values) if (o is Behaviour b) behaviours.Add(b);
            RefreshActive(copy);
            return original is GameObject ? copy : map[original];
        }

        static Transform CopyTree(Transform src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, true);
            go.tag = src.gameObject.tag;
            go.SetActiveSilently(src.gameObject.activeSelf);
            map[src.gameObject] = go;
            map[src] = go.transform;
            foreach (Component c in src.gameObject.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.children)
            {
                Transform n = CopyTree(child, map);
                n._parent = go.transform;
                go.transform.children.Add(n);
            }
            return go.transform;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>Copies what Unity serializes: public or [SerializeField] fields (all engine-side state of engine components);
        /// references into the copied hierarchy point at the copy.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsLiteral || f.IsInitOnly) continue;
                bool engineSide = f.DeclaringType.Assembly == typeof(Engine).Assembly;
                if (!engineSide && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                if (f.FieldType.IsSubclassOf(typeof(Delegate))) continue;
                f.SetValue(to, MapValue(f.GetValue(from), map));
            }
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(MapValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is Events.UnityEventBase e) return e.CloneMapped(x => (Object)MapValue(x, map));
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) n.Add(MapValue(item, map));
                return n;
            }
            // Any other reference value is shared with the original in this stub. Unity's
            // Instantiate deep-copies [Serializable] class values and does not copy non-serialized
            // types such as Dictionary.
            return v;
        }

        // ---- coroutines and invokes ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            Routine r = new Routine { owner = owner, frame = frameCount };
            r.stack.Push(e);
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines.Where(r => r.owner == owner).ToArray()) { r.handle.done = true; routines.Remove(r); }
        }

        static bool Waiting(Routine r)
        {
            if (r.wait is WaitForSeconds) return Time.time < r.until;
            if (r.wait is WWW w) return !w.isDone;
            if (r.wait is Coroutine c) return !c.done;
            return false;
        }

        static void Step(Routine r)
        {
            r.wait = null;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); more = false; r.stack.Clear(); break; }
                if (!more) { r.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.wait = y;
                if (y is WaitForSeconds ws) r.until = Time.time + ws.seconds;
                return;
            }
            r.handle.done = true;
            routines.Remove(r);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        /// <summary>Runs an action at the start of the next frame (the native side's answers).</summary>
        public static void NextFrame(Action action) { nextFrame.Add(action); }

        // ---- the frame ----
        public static void Frame()
        {
            frameCount++;
            Input.BeginFrame();
            foreach (Action a in nextFrame.ToArray()) { nextFrame.Remove(a); a(); }
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += Time.unscaledDeltaTime;

            fixedTime += Time.deltaTime;
            // This stub has no cap on fixed steps per frame, while Unity limits the time one frame
            // feeds to FixedUpdate with Time.maximumDeltaTime.
            while (fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                foreach (Component c in behaviours.ToArray()) if (c.started && Live(c)) Call(c, "FixedUpdate");
                Physics.Step();
            }
            foreach (Component c in behaviours.ToArray()) if (c.started && Live(c)) Call(c, "Update");
            // Update runs before this Start pass, so a component's first Update comes the frame
            // after its Start. Unity calls Start before the first Update in the same frame.
            foreach (Component c in behaviours.ToArray())
                if (!c.started && c.awoken && Live(c)) { c.started = true; Call(c, "Start"); }

            foreach (Routine r in routines.ToArray())
                if (r.frame != frameCount && routines.Contains(r) && r.owner.gameObject.activeInHierarchy && !Waiting(r)) Step(r);
            foreach (InvokeCall i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.due - 1e-5f || i.owner.destroyed) continue;
                if (i.repeat >= 0) i.due += Math.Max(i.repeat, 1e-4f); else invokes.Remove(i);
                if (i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method);
            }
            // This loop sends no LateUpdate message, unlike Unity, which calls LateUpdate after
            // Update every frame.
            LateTick?.Invoke();

            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
                if (d.Value < 0 || Time.time >= d.Value) { destroys.Remove(d); DestroyNow(d.Key); }

            if (pendingScene.HasValue)
            {
                int index = pendingScene.Value;
                pendingScene = null;
                foreach (GameObject r in roots.ToArray()) if (!r.keep) DestroyNow(r);
                SceneManagement.SceneManager.Loaded(index);
            }
        }

        /// <summary>Runs frames for the given seconds of real time (a frame is 0.02 s).</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.unscaledDeltaTime));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void PressKey(KeyCode key) { Input.pending = key; }

        /// <summary>The native side's UnitySendMessage: the method on the object found by name.</summary>
        public static bool Send(string objectName, string method, string arg = null)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null) return false;
            go.SendMessage(method, arg);
            return true;
        }

        // ---- the screen ----
        static bool Blocked(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && (!g.blocksRaycasts || !g.interactable)) return true;
            }
            return false;
        }

        static float Alpha(Transform t)
        {
            float a = 1;
            for (; t != null; t = t.parent) { CanvasGroup g = t.GetComponent<CanvasGroup>(); if (g != null && g.enabled) a *= g.alpha; }
            return a;
        }

        static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

        /// <summary>Clicks the topmost active, interactable Button or Toggle named so (or whose path ends so), then runs a frame.</summary>
        public static bool Click(string name)
        {
            UI.Selectable target = null;
            foreach (GameObject go in AllObjects())
            {
                if (!go.activeInHierarchy || (go.name != name && !PathOf(go.transform).EndsWith("/" + name))) continue;
                UI.Selectable s = go.GetComponent<UI.Selectable>();
                if (s != null && s.enabled && s.interactable && !Blocked(go.transform)) target = s;
            }
            if (target == null) return false;
            if (target is UI.Button b) b.onClick.Invoke();
            else if (target is UI.Toggle tg) tg.isOn = !tg.isOn;
            Frame();
            return true;
        }

        /// <summary>What a person would see: the visible UI with its texts, fills, sprites and toggles, what audio plays,
        /// and where the Player and Enemy objects stand.</summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in Roots()) ShowUI(root.transform, 0, sb);
            foreach (AudioSource s in AllObjects().SelectMany(g => g.GetComponents<AudioSource>()))
                if (s.isPlaying && !s.mute && s.clip != null) sb.AppendLine("audio: " + s.clip.name + (s.loop ? " (loop)" : ""));
            foreach (string shot in AudioSource.oneShots) sb.AppendLine("audio once: " + shot);
            AudioSource.oneShots.Clear();
            foreach (GameObject go in AllObjects())
                if (go.activeInHierarchy && (go.tag == "Player" || go.tag == "Enemy"))
                    sb.AppendLine(go.tag + " " + go.name + " at " + go.transform.position);
            return sb.ToString();
        }

        static void ShowUI(Transform t, int depth, StringBuilder sb)
        {
            GameObject go = t.gameObject;
            if (!go.activeInHierarchy || Alpha(t) <= 0.001f) return;
            UI.Graphic graphic = go.GetComponent<UI.Graphic>();
            UI.Selectable sel = go.GetComponent<UI.Selectable>();
            StringBuilder line = new StringBuilder(new string(' ', depth * 2) + go.name);
            if (graphic is UI.Text text && text.color.a > 0.001f && !string.IsNullOrEmpty(text.text)) line.Append(" \"" + text.text + "\"");
            if (graphic is UI.Image img && img.color.a > 0.001f)
            {
                if (img.sprite != null) line.Append(" [" + img.sprite.name + "]");
                if (img.fillAmount < 1) line.Append(" fill " + img.fillAmount.ToString("0.00"));
            }
            if (sel is UI.Toggle tg) line.Append(tg.isOn ? " (on)" : " (off)");
            if (sel != null && (!sel.interactable || Blocked(t))) line.Append(" (not clickable)");
            StringBuilder below = new StringBuilder();
            foreach (Transform c in t.children.ToArray()) ShowUI(c, depth + 1, below);
            bool seen = sel != null || (graphic != null && graphic.color.a > 0.001f) || go.GetComponent<CanvasGroup>() != null;
            if (seen || below.Length > 0) sb.AppendLine(line.ToString()).Append(below);
        }

        // ---- reset for the next test ----
        public static void Reset()
        {
            foreach (GameObject go in AllObjects()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            roots.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); nextFrame.Clear();
            fixedTime = 0; frameCount = 0; pendingScene = null; QuitRequested = false;
            Time.time = 0; Time.unscaledTime = 0; Time.timeScale = 1; Time.deltaTime = 0;
            Input.pending = null; Input.BeginFrame();
            PlayerPrefs.DeleteAll();
            AndroidJavaObject.Calls.Clear();
            AudioSource.oneShots.Clear();
            Physics.Reset();
            SceneManagement.SceneManager.Reset();
            OnReset?.Invoke();
        }
    }
}
