// Stand-in for the engine's legacy Animation component, its clips and states, and ParticleSystem:
// they keep what is set on them and which state or effect was last played; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
    }

    public sealed class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public int layer { get; set; }
    }

    public sealed class Animation : Behaviour
    {
        private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        // The state Play last started.
        internal AnimationState playing;

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;

        // A state named newName playing the clip's frames firstFrame to lastFrame.
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame)
        {
            states[newName] = new AnimationState { name = newName, clip = clip };
        }

        public bool Play(string animation)
        {
            if (!states.TryGetValue(animation, out AnimationState s)) return false;
            playing = s;
            return true;
        }
    }

    public sealed class ParticleSystem : Component
    {
        // Set once Play has been called.
        internal bool played;

        public void Play() { played = true; }
    }
}
