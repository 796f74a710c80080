// Stand-in for Rewired's Input Manager component (Rewired.InputManager): holds the Input Manager
// data (actions, default keyboard map) and starts ReInput in its Awake.
using Rewired.Data;
using UnityEngine;

namespace Rewired
{
    public class InputManager : MonoBehaviour
    {
        // Filled by the host before the scene's Awake.
        public UserData userData = new UserData();

        private void Awake()
        {
            // One Input Manager at a time: a second one, while the first lives, stays idle.
            if (ReInput.manager != null && ReInput.manager != this) return;
            DontDestroyOnLoad(gameObject);
            ReInput.Initialize(this);
        }

        private void OnDestroy()
        {
            ReInput.Shutdown(this);
        }
    }
}
