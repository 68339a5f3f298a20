/*
 * Shares the player car's air, wheelie, engine and speed state through static fields. The car
 * counts as airborne only when the rear, front and body flags are all set. While airborne, airTime
 * grows, and with balloons enabled UseBallon is called every frame.
 */
using UnityEngine;

public class CarInfo : MonoBehaviour
{
	public static bool isRearAir;
	public static bool isFrontAir;
	public static bool isWheeling;
	public static bool isRearWheeling;
	public static bool isBodyAir;
	public static bool isAir;
	public static bool isScreeching;
	public static bool isBraking;

	public static float RPM;
	public static float MaxRPM;
	public static float Speed;
	public static float MaxSpeed;
	public static float airTime;
	public static float gravityScale;

	public static bool CanUseBallon = true;

    void Update()
    {
		if (isRearAir && isFrontAir && isBodyAir)
		{
			isAir = true;
			airTime += Time.deltaTime;
			if(GameInfo.BallonEnabled)
			{
				Car.instance.UseBallon();
			}
		}
		else
		{
			isAir = false;
			if(GameInfo.BallonEnabled)
			{
				if(!CanUseBallon)
				{
					Car.instance.WithoutBallon();
				}
				// On landing, WithoutBallon runs only if CanUseBallon had been cleared, and then
				// the flag is restored.
				CanUseBallon = true;
			}
			airTime = 0;
		}
    }
	void OnDisable()
	{
		Reset();
	}
	/// <summary>
	/// Leaves isBraking, gravityScale and CanUseBallon untouched.
	/// </summary>
	public static void Reset()
	{
		isRearAir = false;
		isFrontAir = false;
		isWheeling = false;
		isRearWheeling = false;
		isBodyAir = false;
		isAir = false;
		isScreeching = false;
		RPM = 0;
		MaxRPM = 0;
		Speed = 0;
		MaxSpeed = 0;
		airTime = 0;
	}
}
