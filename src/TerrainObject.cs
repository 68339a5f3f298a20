using UnityEngine;

/// <summary>
/// Base of the triggers placed along the road (CoinTrigger, TimeTrigger, TutorialTrigger).
/// </summary>
public class TerrainObject : MonoBehaviour
{
}
