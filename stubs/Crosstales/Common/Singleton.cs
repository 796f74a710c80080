// Stand-in for Crosstales Common's Singleton<T> (Crosstales.Common.Util): a component with one shared
// instance, found in the scene or made on a new object on first use.
using UnityEngine;

namespace Crosstales.Common.Util
{
    public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        GameObject go = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(go);
                        instance = go.AddComponent<T>();
                    }
                }
                return instance;
            }
        }

        protected virtual void Awake()
        {
            if (instance == null) instance = (T)this;
        }
    }
}
