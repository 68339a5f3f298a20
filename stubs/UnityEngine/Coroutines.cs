// Stand-in for the Unity engine's yield instructions (UnityEngine): YieldInstruction, Coroutine,
// WaitForSeconds, WaitForEndOfFrame, AsyncOperation. Engine's frame loop resumes coroutines on them.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal int lastStepFrame;
        internal bool atEndOfFrame;
        internal bool timed;
        internal float resumeTime;
        internal object waitFor;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Unity's AsyncOperation also has allowSceneActivation, priority and completed; here isDone
    /// and progress change only through Complete.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool finished;
        internal float loadProgress;

        public bool isDone { get { return finished; } }
        public float progress { get { return loadProgress; } }

        internal void Complete()
        {
            finished = true;
            loadProgress = 1f;
        }
    }
}
