// Stand-in for the Unity engine's AnimationCurve and Keyframe (UnityEngine): a curve through keys, evaluated as Unity does (cubic Hermite with the keys' tangents).
namespace UnityEngine
{
    public struct Keyframe
    {
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    public class AnimationCurve
    {
        private Keyframe[] sortedKeys = new Keyframe[0];

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get { return (Keyframe[])sortedKeys.Clone(); }
            set
            {
                sortedKeys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                System.Array.Sort(sortedKeys, (a, b) => a.time.CompareTo(b.time));
            }
        }

        // Before the first key and after the last the curve holds the end values; no keys gives 0.
        public float Evaluate(float time)
        {
            Keyframe[] k = sortedKeys;
            if (k.Length == 0)
            {
                return 0f;
            }
            if (time <= k[0].time)
            {
                return k[0].value;
            }
            for (int i = 1; i < k.Length; i++)
            {
                if (time <= k[i].time)
                {
                    Keyframe a = k[i - 1];
                    Keyframe b = k[i];
                    float dt = b.time - a.time;
                    if (dt <= 0f)
                    {
                        return b.value;
                    }
                    float s = (time - a.time) / dt;
                    float s2 = s * s;
                    float s3 = s2 * s;
                    // Tangents are used exactly as given. Unity treats an infinite tangent as a
                    // step that holds the earlier key's value, but here an infinite tangent makes
                    // the result infinite or NaN.
                    return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
                        + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
                }
            }
            return k[k.Length - 1].value;
        }
    }
}
