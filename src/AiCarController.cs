using UnityEngine;

/// <summary>
/// Keeps the boss car's ground state. The wheels' WheelTouchingGround report fWheelDown and
/// rWheelDown; from them and a ray under the frame this sets AiCarInfo's air flags.
/// </summary>
public class AiCarController : MonoBehaviour
{
    /// <summary>
    /// While on, FramePhysicsAdjustments applies the centre of mass marker every frame.
    /// </summary>
    public bool debugging;

    public bool fWheelDown;

    public bool rWheelDown;

    public GameObject frame;

    void Update()
    {
        AiCarInfo.isFrontAir = !fWheelDown;
        AiCarInfo.isRearAir = !rWheelDown;
        AiCarInfo.isWheeling = !fWheelDown && rWheelDown;
        AiCarInfo.isRearWheeling = fWheelDown && !rWheelDown;
        AiCarInfo.isBodyAir = !FrameNearGround();
    }

    /// <summary>
    /// Terrain within 1.5 units under the frame, as the player's CarBody measures it.
    /// </summary>
    bool FrameNearGround()
    {
        RaycastHit2D[] hits = Physics2D.RaycastAll(frame.transform.position, -Vector2.up, 1.5f);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].transform.name.Contains("Terrain"))
            {
                return true;
            }
        }
        return false;
    }
}
