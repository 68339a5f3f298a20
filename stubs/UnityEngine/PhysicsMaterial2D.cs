// Stand-in for the Unity engine's PhysicsMaterial2D (UnityEngine): friction and bounciness a collider shares.
namespace UnityEngine
{
    public class PhysicsMaterial2D : Object
    {
        public float friction { get; set; } = 0.4f;
        public float bounciness { get; set; }
    }
}
