// Stand-in for the Unity engine's legacy Animation, AnimationState and AnimationPlayMode (UnityEngine).
// No clips ship here: a state is made for each clip name asked for, and nothing advances on its own —
// an animation plays from Play until Stop, and a state's time moves only when the game sets it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> states = new List<AnimationState>();

        public bool isPlaying { get; private set; }

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState state in states)
                {
                    if (state.name == name)
                    {
                        return state;
                    }
                }
                AnimationState created = new AnimationState(name);
                states.Add(created);
                return created;
            }
        }

        // Plays the default clip: the first state if one is known.
        public bool Play()
        {
            if (states.Count > 0)
            {
                states[0].enabled = true;
            }
            isPlaying = true;
            return true;
        }

        public bool Play(string animation)
        {
            this[animation].enabled = true;
            isPlaying = true;
            return true;
        }

        // A queued clip would start after the current one; as nothing ends here, it plays at once.
        public bool Play(string animation, AnimationPlayMode mode)
        {
            return Play(animation);
        }

        // Stops every state and rewinds it, as Unity does.
        public void Stop()
        {
            foreach (AnimationState state in states)
            {
                state.enabled = false;
                state.time = 0f;
            }
            isPlaying = false;
        }

        public IEnumerator GetEnumerator()
        {
            return states.ToArray().GetEnumerator();
        }
    }

    public class AnimationState : TrackedReference
    {
        internal AnimationState(string name)
        {
            this.name = name;
        }

        public string name { get; private set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }

        // The clip's length in seconds; no clip data ships, so 0 unless the host sets it.
        public float length { get; set; }
    }

    public enum AnimationPlayMode
    {
        Stop = 0,
        Queue = 1
    }
}
