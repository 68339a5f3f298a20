/*
 * Shares an AI car's air, wheelie and engine state through static fields, so every instance reads
 * and writes the same values.
 */
using UnityEngine;

public class AiCarInfo : MonoBehaviour
{
    public static bool isRearAir;
    public static bool isFrontAir;
    public static bool isWheeling;
    public static bool isRearWheeling;
    public static bool isBodyAir;
    public static bool isAir;
    public static bool isScreeching;

    public static float RPM;
    public static float MaxRPM;
    public static float Speed;
    public static float MaxSpeed;
    public static float airTime;

    void Update()
    {
        if (isRearAir && isFrontAir && isBodyAir)
        {
            isAir = true;
            // airTime counts only while all three air flags are set; thirty frames at 60 fps add
            // about 0.5.
            airTime += Time.deltaTime;
        }
        else
        {
            isAir = false;
            airTime = 0;
        }
    }
}
