/*
 * Slides a window in each time it is enabled. OnEnable records the home position once, moves the
 * window off to the StartPoint side and sets an overshoot point OffLap past home. Update then
 * SmoothDamps to the overshoot and, once within 0.1 of it, back home.
 */
using UnityEngine;

public class WindowAnimation : MonoBehaviour 
{
   public Enums.Direction StartPoint;

   /// <summary>
   /// Slow is the SmoothDamp smooth time in seconds, used for both the approach and the return.
   /// </summary>
   [Range(0f, 1f)]
   public float Slow = 0.125f;
   [Range(0.5f, 2f)]
   public float OffLap = 1f;
   /// <summary>
   /// The offset is applied with Translate, which uses the transform's own axes.
   /// </summary>
   float distance = 15f;
   bool throwBack = false;
   bool isAnimating = false;

   Transform myTransform;
   Vector3 startPosition = Vector3.zero;
   bool startCaptured;
   Vector3 overshootPosition;
   Vector3 velocity;
   Vector3 returnVelocity;

   void OnEnable()
   {
      isAnimating = true;
      throwBack = false;
      myTransform = transform;

      // Each slide starts at rest, without the last slide's speed.
      velocity = Vector3.zero;
      returnVelocity = Vector3.zero;

      // The rest position is captured on the first enable only, so an offset position is not taken
      // as home, also for a rest position of exactly zero.
      if (!startCaptured)
      {
         startPosition = new Vector3(myTransform.localPosition.x, myTransform.localPosition.y, myTransform.localPosition.z);
         startCaptured = true;
      }
         
      switch(StartPoint)
      {
         case Enums.Direction.Left:
            // With no rotation, home x 0 and OffLap 1, Left starts at x -15, moves to 1, then
            // settles back at 0.
            myTransform.Translate(Vector3.right * -distance);
            overshootPosition = new Vector3(startPosition.x + OffLap, startPosition.y, startPosition.z);
            break;
         case Enums.Direction.Right:
            myTransform.Translate(Vector3.right * distance);
            overshootPosition = new Vector3(startPosition.x - OffLap, startPosition.y, startPosition.z);
            break;
         case Enums.Direction.Up:
            myTransform.Translate(Vector3.up * distance);
            overshootPosition = new Vector3(startPosition.x, startPosition.y - OffLap, startPosition.z);
            break;
         case Enums.Direction.Down:
            myTransform.Translate(Vector3.up * -distance);
            overshootPosition = new Vector3(startPosition.x, startPosition.y + OffLap, startPosition.z);
            break;
         // Other directions have no overshoot target and keep the last overshootPosition.
         default:
            myTransform.Translate(Vector3.up * distance); 
            break;
      }
   }
	
   void Update() 
   {
      if (isAnimating)
      {
         if(!throwBack)
         {
            myTransform.localPosition = Vector3.SmoothDamp(myTransform.localPosition, overshootPosition, ref velocity, Slow );
            if(Vector3.Distance(myTransform.localPosition, overshootPosition) < 0.1f)
            {
               throwBack = true;   
            }
         }
         else
         {
            // isAnimating stays true, so after the throw back the window keeps easing toward home
            // every frame.
            myTransform.localPosition = Vector3.SmoothDamp(myTransform.localPosition, startPosition, ref returnVelocity, Slow );
         }
         
      }
   }
}
