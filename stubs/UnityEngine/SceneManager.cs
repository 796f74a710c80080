// Stand-in for UnityEngine.SceneManagement: the host registers a builder for each scene name;
// loading runs it (asynchronous loads complete on the next frame), unloading destroys the scene's
// objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class AsyncOperation : YieldInstruction
    {
        private static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
        private Action work;

        public bool isDone { get; private set; }
        /// <summary>
        /// Only 0 or 1 here, unlike Unity, where progress rises through fractional values while the
        /// operation runs.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        /// <summary>
        /// Stored but never read, so pending operations run in the order they were created; Unity
        /// uses priority to order queued asynchronous operations.
        /// </summary>
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;

        public AsyncOperation() { }

        internal AsyncOperation(Action work)
        {
            this.work = work;
            pending.Add(this);
        }

        protected void Complete()
        {
            isDone = true;
            completed?.Invoke(this);
        }

        internal static void CompletePending()
        {
            foreach (AsyncOperation op in pending.ToArray())
            {
                pending.Remove(op);
                op.work?.Invoke();
                op.Complete();
            }
        }

        internal static void Reset() { pending.Clear(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneData
    {
        public string name;
        public bool loaded;
        public int index;
    }

    public struct Scene
    {
        internal SceneData data;

        internal Scene(SceneData data) { this.data = data; }

        public string name => data?.name;
        public bool IsValid() { return data != null; }

        public GameObject[] GetRootGameObjects()
        {
            SceneData d = data;
            return EngineLoop.AllGameObjects().Where(g => g.transform.parent == null && g.sceneRef.data == d).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) { return a.data == b.data; }
        public static bool operator !=(Scene a, Scene b) { return a.data != b.data; }
        public override bool Equals(object other) { return other is Scene s && s.data == data; }
        public override int GetHashCode() { return data == null ? 0 : data.GetHashCode(); }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<SceneData> loaded = new List<SceneData>();
        private static SceneData active;
        private static SceneData building;
        private static readonly SceneData dontDestroy = new SceneData { name = "DontDestroyOnLoad", loaded = true, index = -1 };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        // The host: the builder that makes a scene's objects.
        public static void Register(string name, Action builder) { builders[name] = builder; }

        internal static bool IsRegistered(string name) { return name != null && builders.ContainsKey(name); }

        internal static Scene DontDestroyScene => new Scene(dontDestroy);

        internal static Scene SceneForNewObjects
        {
            get
            {
                if (active == null)
                {
                    active = new SceneData { name = "Untitled", loaded = true, index = 0 };
                    loaded.Add(active);
                }
                return new Scene(building ?? active);
            }
        }

        internal static void Reset()
        {
            builders.Clear();
            loaded.Clear();
            active = null;
            building = null;
            sceneLoaded = null;
            sceneUnloaded = null;
            AsyncOperation.Reset();
        }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        /// <summary>
        /// The builder runs and sceneLoaded fires before this returns, unlike Unity, where a scene
        /// loaded this way is only in place on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!IsRegistered(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (mode == LoadSceneMode.Single)
                foreach (SceneData s in loaded.ToArray()) Unload(s);

            SceneData data = new SceneData { name = sceneName, loaded = true, index = builders.Keys.ToList().IndexOf(sceneName) };
            loaded.Add(data);
            if (mode == LoadSceneMode.Single || active == null) active = data;
            SceneData outer = building;
            building = data;
            try
            {
                EngineLoop.Build(builders[sceneName]);
            }
            finally
            {
                building = outer;
            }
            sceneLoaded?.Invoke(new Scene(data), mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!IsRegistered(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            return new AsyncOperation(() => LoadScene(sceneName, mode));
        }

        /// <summary>
        /// This stub unloads a scene even when it is the only one loaded; Unity does not unload the
        /// last loaded scene.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            SceneData data = loaded.FirstOrDefault(s => s.name == sceneName);
            if (data == null) return null;
            return new AsyncOperation(() => Unload(data));
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene) { return UnloadSceneAsync(scene.name); }

        private static void Unload(SceneData data)
        {
            foreach (GameObject g in new Scene(data).GetRootGameObjects()) EngineLoop.DestroyNow(g);
            data.loaded = false;
            loaded.Remove(data);
            if (active == data) active = loaded.FirstOrDefault();
            sceneUnloaded?.Invoke(new Scene(data));
        }
    }
}
