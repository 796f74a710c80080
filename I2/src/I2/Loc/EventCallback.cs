/*
 * Calls a named method on a chosen MonoBehaviour's GameObject through Unity's SendMessage, only in
 * play mode, and does nothing if the target or the method name is missing.
 */
using UnityEngine;

namespace I2.Loc
{
    [System.Serializable]
    public class EventCallback
    {
        public MonoBehaviour Target;

        public string MethodName = string.Empty;

        public void Invoke(Object argument = null)
        {
            // Both checks must pass; in edit mode or with an incomplete setup the call is skipped,
            // and DontRequireReceiver means a missing method on the object raises no error.
            if (IsValid() && Application.isPlaying)
            {
                Target.gameObject.SendMessage(MethodName, argument, SendMessageOptions.DontRequireReceiver);
            }
        }

        public bool IsValid()
        {
            if (Target != null)
            {
                return !string.IsNullOrEmpty(MethodName);
            }
            return false;
        }
    }
}
