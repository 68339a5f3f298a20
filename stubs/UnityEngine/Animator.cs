// Stand-in for the Unity engine's Animator (UnityEngine): keeps the parameters the game sets
// (a trigger is a bool that is set, as in Unity). No state machine runs, so Play switches nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName)
        {
        }

        public void SetTrigger(string name)
        {
            bools[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }
}
