// Stand-in for Addressables (UnityEngine.AddressableAssets, UnityEngine.ResourceManagement): an
// asset key such as "Assets/Bitmaps/Luts/Name.png" is loaded on the next frame from the Resources
// folder beside the program (Resources/Bitmaps/Luts/Name.png); a missing file fails.
using System;
using System.Collections;
using System.IO;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    // The shared state of one load; handles are copies that point to it.
    internal sealed class LoadOperation<T>
    {
        public AsyncOperationStatus status;
        public T result;
        public Exception exception;
        public bool done;
        public event Action<AsyncOperationHandle<T>> completed;

        public void Finish(T value, Exception error)
        {
            result = value;
            exception = error;
            status = error == null ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed;
            done = true;
            Action<AsyncOperationHandle<T>> callbacks = completed;
            completed = null;
            if (callbacks == null) return;
            foreach (Action<AsyncOperationHandle<T>> callback in callbacks.GetInvocationList())
            {
                try
                {
                    callback(new AsyncOperationHandle<T>(this));
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
        }
    }

    // Yielding a handle from a coroutine waits until the load is done.
    public struct AsyncOperationHandle<TObject> : IEnumerator
    {
        private readonly LoadOperation<TObject> op;

        internal AsyncOperationHandle(LoadOperation<TObject> op) { this.op = op; }

        /// <summary>
        /// In this stub a default handle with no load behind it reads as None, with a default
        /// result and no exception; Addressables throws on an invalid handle instead.
        /// </summary>
        public AsyncOperationStatus Status => op == null ? AsyncOperationStatus.None : op.status;
        public TObject Result => op == null ? default(TObject) : op.result;
        public Exception OperationException => op?.exception;

        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add
            {
                // Adding a callback to a default handle is silently ignored here, where
                // Addressables throws for an invalid handle.
                if (op == null || value == null) return;
                if (op.done) value(this);
                else op.completed += value;
            }
            remove
            {
                if (op != null) op.completed -= value;
            }
        }

        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() { return op != null && !op.done; }
        void IEnumerator.Reset() { }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key)
        {
            LoadOperation<TObject> op = new LoadOperation<TObject>();
            // Any key that is not a string becomes null here, so the load fails; Addressables also
            // takes other key types, such as asset references.
            string k = key as string;
            // Runs with the engine's pending operations at the start of the next frame.
            new AsyncOperation(() => Load(op, k));
            return new AsyncOperationHandle<TObject>(op);
        }

        private static void Load<TObject>(LoadOperation<TObject> op, string key)
        {
            string file = null;
            if (!string.IsNullOrEmpty(key))
            {
                string path = key.StartsWith("Assets/", StringComparison.Ordinal) ? key.Substring("Assets/".Length) : key;
                file = Path.Combine(Resources.root, path.Replace('/', Path.DirectorySeparatorChar));
            }
            object asset = null;
            if (file != null && File.Exists(file))
            {
                if (typeof(TObject) == typeof(Texture2D) || typeof(TObject) == typeof(Texture))
                {
                    Texture2D tex = new Texture2D(2, 2);
                    tex.LoadImage(File.ReadAllBytes(file));
                    tex.name = Path.GetFileNameWithoutExtension(file);
                    asset = tex;
                }
                else if (typeof(Object).IsAssignableFrom(typeof(TObject)))
                {
                    string rel = Path.GetRelativePath(Resources.root, file);
                    rel = Path.ChangeExtension(rel, null).Replace(Path.DirectorySeparatorChar, '/');
                    asset = Resources.Load(rel, typeof(TObject));
                }
            }
            if (asset is TObject found)
                op.Finish(found, null);
            else
                op.Finish(default(TObject), new InvalidKeyException(key));
        }
    }

    internal sealed class InvalidKeyException : Exception
    {
        public InvalidKeyException(object key) : base("No Location found for Key=" + key) { }
    }
}
