// Stand-in for the Unity engine's player loop: the life of objects (Awake, OnEnable, Start,
// OnDisable, OnDestroy), the per-frame messages (Update, LateUpdate), coroutines, Invoke, deferred
// Destroy and Instantiate. Time is simulated: each Frame() advances it by FrameStep.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static float FrameStep = 1f / 30f;
        public static bool QuitRequested;
        private static bool inFrame, quitSent;

        // Runs at the start of each frame, before Start and Update (input devices hang off it).
        public static event Action FrameStarted;

        // Runs after the Update messages of each frame (tween engines hang off it).
        public static event Action Updated;

        // Runs when the program quits, before the scripts hear OnApplicationQuit.
        public static event Action Quitting;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> running = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static List<Component> deferred;
        private static bool endOfFramePhase;

        internal sealed class InvokeEntry
        {
            public string method;
            public float due;
            public float repeat;
        }

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static IEnumerable<GameObject> AllGameObjects() { return objects.Where(g => !g.destroyed).ToList(); }

        // Forgets every object and timer: a fresh engine for the next start (tests run several).
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            running.Clear();
            pendingDestroy.Clear();
            deferred = null;
            QuitRequested = quitSent = false;
            Updated = null;
            FrameStarted = null;
            Quitting = null;
            Time.Reset();
            SceneManagement.SceneManager.Reset();
            Application.Reset();
        }

        #region Messages

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        // Sends a message found by name, as the engine does; an exception is logged, not thrown.
        internal static object Send(MonoBehaviour b, string message, object arg = null)
        {
            MethodInfo m = FindMethod(b.GetType(), message);
            if (m == null) return null;
            try
            {
                // Any message whose method returns an IEnumerator runs as a coroutine in this
                // stub, including Update and Awake, while Unity starts such a coroutine for Start
                // but reports an error for Update.
                object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) b.StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
            return null;
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour d && !(c is MonoBehaviour) && c.gameObject.activeInHierarchy) d.Enabled();
            if (!(c is MonoBehaviour b)) return;
            if (deferred != null) deferred.Add(b);
            else if (c.gameObject.activeInHierarchy) Wake(b);
        }

        private static void Wake(MonoBehaviour b)
        {
            if (b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabledFlag && !b.enableSent && b.gameObject != null && b.gameObject.activeInHierarchy)
            {
                b.enableSent = true;
                Send(b, "OnEnable");
            }
        }

        private static void Disable(MonoBehaviour b)
        {
            if (!b.enableSent) return;
            b.enableSent = false;
            Send(b, "OnDisable");
        }

        internal static void HierarchyActivationChanged(GameObject go, bool active)
        {
            List<MonoBehaviour> list = go.Descendants(true)
                .Where(g => g.activeInHierarchy == active)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in list)
            {
                if (active) Wake(b);
                else
                {
                    Disable(b);
                    foreach (Coroutine c in b.coroutines.ToArray()) c.Stop();
                }
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!(behaviour is MonoBehaviour b) || !b.awoken) return;
            if (b.isActiveAndEnabled) Wake(b);
            else Disable(b);
        }

        // Builds a scene: the objects are made first; then the blank serialized references are
        // filled and every new script gets Awake and OnEnable, as when a scene is loaded.
        public static void Build(Action builder)
        {
            List<Component> outer = deferred;
            deferred = new List<Component>();
            List<Component> built = deferred;
            try
            {
                builder();
            }
            finally
            {
                deferred = outer;
            }
            foreach (Component c in built.ToList()) FillBlankReferences(c);
            foreach (MonoBehaviour b in built.OfType<MonoBehaviour>())
                if (b.gameObject != null && b.gameObject.activeInHierarchy) Wake(b);
        }

        private static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))
                && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
        }

        // A public or [SerializeField] field of an engine or package type that the scene builder
        // left null gets a fresh blank object, as the scene would have held one.
        private static void FillBlankReferences(Component c)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = c.GetType(); t != null && t.Assembly != engine; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f) || f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    if (ft.IsArray && ft.GetElementType().Assembly == engine)
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && ft.GetGenericArguments()[0].Assembly == engine)
                        f.SetValue(c, Activator.CreateInstance(ft));
                    else if (ft.Assembly == engine && typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract)
                        f.SetValue(c, BlankObject(ft, f.Name, c.gameObject));
                }
            }
        }

        private static Object BlankObject(Type type, string name, GameObject owner)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name);
                go.transform.SetParent(owner.transform, false);
                if (type == typeof(GameObject)) return go;
                if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
                return go.AddComponent(type);
            }
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        #endregion

        #region Frame

        // One frame: scene operations, Start, Update, Start of the scripts enabled during Update,
        // Invoke, coroutines, LateUpdate, end-of-frame coroutines, then the objects destroyed
        // during the frame go.
        public static void Frame()
        {
            inFrame = true;
            // Every frame advances time by exactly FrameStep, unlike Unity, where deltaTime
            // follows the real length of each frame.
            Time.Advance(FrameStep);
            FrameStarted?.Invoke();
            AsyncOperation.CompletePending();

            // No FixedUpdate message is sent and there is no physics step anywhere in this loop,
            // unlike Unity, which runs FixedUpdate on a fixed timestep before Update.
            RunStarts();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            RunStarts();

            Updated?.Invoke();
            RunInvokes();
            RunCoroutines(false);

            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled) Send(b, "LateUpdate");

            RunCoroutines(true);
            // Objects destroyed during the frame go only after the end-of-frame coroutines, so
            // those coroutines still see them; Unity destroys them before rendering, which is
            // before WaitForEndOfFrame resumes.
            RunDestroys();
            inFrame = false;
            if (QuitRequested) Quit();
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started || !b.awoken || !b.isActiveAndEnabled) continue;
                b.started = true;
                Send(b, "Start");
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++) Frame();
        }

        // Runs frames for the given simulated time.
        public static void Run(float seconds)
        {
            float end = Time.time + seconds - FrameStep / 2f;
            while (Time.time < end && !QuitRequested) Frame();
        }

        // Sends OnApplicationQuit to every script, as the engine does when it quits: a quit asked
        // during a frame comes at the frame's end.
        public static void Quit()
        {
            QuitRequested = true;
            if (inFrame || quitSent) return;
            quitSent = true;
            Quitting?.Invoke();
            foreach (MonoBehaviour b in Behaviours())
                if (b.awoken) Send(b, "OnApplicationQuit");
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList();
        }

        #endregion

        #region Invoke

        internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeat)
        {
            b.invokes.Add(new InvokeEntry { method = method, due = Time.time + time, repeat = repeat });
        }

        private static void RunInvokes()
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                foreach (InvokeEntry i in b.invokes.ToArray())
                {
                    if (i.due > Time.time + 0.0001f || !b.invokes.Contains(i)) continue;
                    if (i.repeat > 0f) i.due += i.repeat;
                    else b.invokes.Remove(i);
                    Send(b, i.method);
                }
            }
        }

        #endregion

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy || owner.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            owner.coroutines.Add(c);
            running.Add(c);
            c.Step();
            return c;
        }

        internal static void Finished(Coroutine c)
        {
            running.Remove(c);
            c.owner.coroutines.Remove(c);
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            endOfFramePhase = endOfFrame;
            foreach (Coroutine c in running.ToArray())
                if (!c.done && c.Ready(endOfFrame)) c.Step();
            endOfFramePhase = false;
        }

        internal static bool InEndOfFramePhase => endOfFramePhase;

        #endregion

        #region Destroy and Instantiate

        internal static void Destroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null)) return;
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> p in pendingDestroy.ToArray())
            {
                if (p.Value > Time.time + 0.0001f) continue;
                pendingDestroy.Remove(p);
                DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> all = go.Descendants(true).ToList();
                foreach (GameObject g in all)
                    foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>())
                        Disable(b);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray()) RemoveComponent(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parentRef?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b) Disable(b);
                RemoveComponent(c);
                c.gameObject?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                foreach (Coroutine r in b.coroutines.ToArray()) r.Stop();
                b.invokes.Clear();
                if (b.awoken) Send(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject go) return CloneGameObject(go, parent);
            if (original is Component c)
            {
                GameObject copy = CloneGameObject(c.gameObject, parent);
                int index = c.gameObject.components.IndexOf(c);
                return copy.components[index];
            }
            Object asset = original.CloneAsset();
            asset.name = original.name + "(Clone)";
            return asset;
        }

        private static GameObject CloneGameObject(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> outer = deferred;
            deferred = new List<Component>();
            List<Component> made = deferred;
            GameObject root;
            try
            {
                root = CopyTree(original, map);
                root.name = original.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
                // The copy of an object below another starts at the root, not below the same parent.
                root.transform.parentRef = null;
                if (parent != null) root.transform.SetParent(parent, false);
            }
            finally
            {
                deferred = outer;
            }
            if (outer != null) outer.AddRange(made);
            else
                foreach (MonoBehaviour b in made.OfType<MonoBehaviour>())
                    if (b.gameObject.activeInHierarchy) Wake(b);
            return root;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name);
            copy.activeSelfFlag = original.activeSelfFlag;
            copy.tag = original.tag;
            copy.layer = original.layer;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObjectRef = copy;
                nc.name = copy.name;
                if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
                copy.components.Add(nc);
                map[c] = nc;
                ComponentAdded(nc);
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentRef = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        // Copies what the engine would serialize: all state of engine and package components, and
        // the public or [SerializeField] fields of the program's own; references into the copied
        // tree point at the copies, lists are copied.
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsStatic || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    // Delegate and UnityEvent fields are not copied, so the copy keeps what its
                    // own field initializers give, while Unity's Instantiate copies an event's
                    // serialized persistent listeners.
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    if (t.Assembly != engine && !IsSerialized(f)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
            if (from is Transform tf)
            {
                Transform tt = (Transform)to;
                tt.localPosition = tf.localPosition;
                tt.localRotation = tf.localRotation;
                tt.localScale = tf.localScale;
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }

        #endregion
    }

    public partial class Object
    {
        internal virtual Object CloneAsset()
        {
            // A shallow copy: arrays, lists and other referenced objects are shared with the
            // original, whereas Unity's Instantiate of an asset gives it its own copy of the
            // serialized data.
            Object copy = (Object)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }
    }

    public partial class Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool enableSent;
        [NonSerialized] internal bool started;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float end;
        public WaitForSecondsRealtime(float time) { end = Time.realtimeSinceStartup + time; }
        /// <summary>
        /// The end time is measured on the simulated clock, since realtimeSinceStartup follows
        /// Time.time here, so this wait lasts simulated seconds rather than wall-clock seconds as
        /// in Unity.
        /// </summary>
        public override bool keepWaiting => Time.realtimeSinceStartup < end;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    // A running coroutine: a stack of enumerators, the top one advanced until it yields something
    // to wait for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingOn;
        private int waitFrame;
        private float waitUntil;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            methodName = NameOf(routine);
            stack.Push(routine);
        }

        private static string NameOf(IEnumerator routine)
        {
            string n = routine.GetType().Name;
            int start = n.IndexOf('<'), end = n.IndexOf('>');
            return start >= 0 && end > start ? n.Substring(start + 1, end - start - 1) : n;
        }

        internal bool Runs(IEnumerator routine) { return stack.Contains(routine); }

        internal void Stop()
        {
            if (done) return;
            done = true;
            EngineLoop.Finished(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            switch (waitingOn)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame && Time.frameCount >= waitFrame;
                case WaitForSeconds _:
                    return !endOfFrame && Time.time + 0.0001f >= waitUntil;
                case Coroutine c:
                    return !endOfFrame && c.done;
                case AsyncOperation op:
                    return !endOfFrame && op.isDone;
                default:
                    // WaitForFixedUpdate lands here and resumes on the next frame like a plain
                    // yield null, while Unity resumes it after the next fixed physics step.
                    return !endOfFrame && Time.frameCount > waitFrame;
            }
        }

        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    Stop();
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is Coroutine))
                {
                    stack.Push(nested);
                    continue;
                }
                waitingOn = y;
                waitFrame = Time.frameCount + (y is WaitForEndOfFrame && EngineLoop.InEndOfFramePhase ? 1 : 0);
                if (y is WaitForSeconds w) waitUntil = Time.time + w.seconds;
                return;
            }
        }
    }

    public static partial class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Advance applies no time scale, so unscaled time is the same as scaled time here; in
        /// Unity they differ whenever timeScale is not 1.
        /// </summary>
        public static float unscaledTime => time;
        /// <summary>
        /// Simulated too: real time never passes between frames in this stub, unlike Unity, where
        /// this is the wall-clock time since the player started.
        /// </summary>
        public static float realtimeSinceStartup => time;
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step;
            time += step;
        }

        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            frameCount = 0;
        }
    }
}
