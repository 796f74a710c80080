using UnityEngine;
using System.Collections;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace I2.Loc
{
	public class AutoChangeCultureInfo : MonoBehaviour
	{
		public void Start ()
		{
			LocalizationManager.EnableChangingCultureInfo(true);
		}
	}

    public class CoroutineManager : MonoBehaviour
    {
        private static CoroutineManager Silent;
        static CoroutineManager Coroutiner
        {
            get {
                if (Silent == null)
                {
                    var go = new GameObject("_Coroutiner");
			        go.hideFlags = HideFlags.HideAndDontSave;
                    Silent = go.AddComponent<CoroutineManager>();
			        if (Application.isPlaying) DontDestroyOnLoad(go);
                }
                return Silent;
            }
        }

        void Awake (){
            if (Application.isPlaying) DontDestroyOnLoad (gameObject);
        }

        public static Coroutine Start( IEnumerator coroutine )
        {
            return Coroutiner.StartCoroutine(coroutine);
        }
    }

    [AddComponentMenu("I2/Localization/I2 Localize Callback")]
    public class CustomLocalizeCallback : MonoBehaviour
	{
		public UnityEngine.Events.UnityEvent _OnLocalize = new UnityEngine.Events.UnityEvent();

		public void OnEnable ()
		{
			LocalizationManager.OnLocalizeEvent -= OnLocalize;
			LocalizationManager.OnLocalizeEvent += OnLocalize;
		}
		public void OnDisable ()
		{
			LocalizationManager.OnLocalizeEvent -= OnLocalize;
		}
		public void OnLocalize()
		{
			_OnLocalize.Invoke();
		}

	}
}
