using UnityEngine;

/// <summary>
/// Marks the boss car's body, whose layer AiBossBase switches.
/// </summary>
public class AiCarBody : MonoBehaviour
{
}
