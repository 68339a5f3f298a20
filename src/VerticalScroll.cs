/*
 * Scrolls the Target list vertically by touch drag in the tuning window's FreakStuff tab, coasting
 * after release and easing back when dragged past TopSnap or BottomSnap. ShouldEnable is checked
 * each frame to switch the scroll camera, root container, own collider and drag area on or off.
 * OnMouseDown and OnMouseUp set the shared MenuEvents flag and start point that Update reads.
 */
using UnityEngine;

public class VerticalScroll : MonoBehaviour 
{
   public GameObject ScrollCamera;
   public Transform Target;         //children of self, what gets moved
   public Transform TopSnap;        //top position of limit
   public Transform BottomSnap;
   public float ScrollCameraSize;
   public float offSet;

   float translation;
   Vector3 velocity;         //SmoothDamp reference position update/used internally
   BoxCollider2D DragArea;
   public Vector3 scrollCamOffset;//camera's position
   

   Transform rootContainer;

	// Use this for initialization
	void Start ()
   {
      if (TopSnap == null)
         TopSnap = transform.FindChild("Top Snap Point");
      if (BottomSnap == null)
         BottomSnap = transform.FindChild("Bottom Snap Point");
      // rootContainer is found by its child name, separately from the Target field.
      rootContainer = transform.Find("Target");
      // TopSnap y equals child count times offSet, plus BottomSnap y, minus the drag area height.
      // For example, 10 children, offSet 2, bottom y -5 and height 8 give 20 - 5 - 8 = 7. DragArea
      // comes from OnEnable, which Unity runs before Start.
      TopSnap.transform.localPosition = new Vector3(0,
      (float) Target.childCount * offSet + BottomSnap.localPosition.y - DragArea.size.y); 

   }

   bool ShouldEnable()
   { 
      bool shouldenable = false;
      if (GameInfo.CurrentWindow == Enums.Window.Tuning && GameInfo.CurrentTab == Enums.Tab.FreakStuff)
         shouldenable = true;
      return shouldenable;
   }
	
	// Update is called once per frame
	void Update ()
   {
      var shouldEnable = ShouldEnable();
      
      if (ScrollCamera != null && rootContainer != null)
      {
         if (ScrollCamera.transform.position != scrollCamOffset)
            ScrollCamera.transform.position = scrollCamOffset;
         if (ScrollCamera.gameObject.activeSelf != shouldEnable)
            ScrollCamera.gameObject.SetActive(shouldEnable);
         collider2D.enabled = shouldEnable;
         if (rootContainer.gameObject.activeSelf != shouldEnable)
            rootContainer.gameObject.SetActive(shouldEnable);
         if (DragArea.gameObject.activeSelf != shouldEnable)
            DragArea.gameObject.SetActive(shouldEnable);
      }

      if (!shouldEnable)
         return;

      // A moved first touch scrolls while either scroll flag is set, applying the finger's world y
      // change since the last frame directly.
      if ((MenuEvents.IsScrolling && Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved ||
            MenuEvents.IsVerticalScrolling && Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved))
      {
         Vector2 touchPosition = Input.GetTouch(0).position;
         MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(touchPosition);
         translation = MenuEvents.MouseWP.y - MenuEvents.OldMouseWP.y;
         Target.Translate(Vector2.up * translation);
         MenuEvents.OldMouseWP = MenuEvents.MouseWP;
      }
      else
      {
         // After release the leftover step shrinks by deltaTime each frame until it is within 0.1.
         // For example, 0.5 at 60 fps takes about 24 frames.
         if (Mathf.Abs(translation) > .1f)
         {
            if (translation < 0)
            {
               translation += Time.deltaTime;
            }
            else if (translation > 0)
            {
               translation -= Time.deltaTime;
            }
            Target.Translate(Vector2.up * translation);
         }

         // Past a snap point the drift stops and SmoothDamp pulls Target back over about 0.2
         // seconds; both ends share one velocity.
         if (Target.position.y > TopSnap.position.y)
         {
            translation = 0;
            Target.position = Vector3.SmoothDamp(Target.position, TopSnap.position, ref velocity, .2F);
         }
         else if (Target.position.y < BottomSnap.position.y)
         {
            translation = 0;
            Target.position = Vector3.SmoothDamp(Target.position, BottomSnap.position, ref velocity, .2F);
         }
      }
	}



   void OnMouseDown()
   {
      if (!ShouldEnable())
         return;
      MenuEvents.IsVerticalScrolling = true;
      // Sets the drag start so the first moved frame measures its delta from here and does not
      // jump.
      Vector2 touchPosition = Input.mousePosition;
      MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(touchPosition);
      MenuEvents.OldMouseWP = MenuEvents.MouseWP;
   }

   void OnMouseUp()
   {
      if (!ShouldEnable())
         return;
      MenuEvents.IsVerticalScrolling = false;
   }

   void OnEnable()
   {
      // DragArea is found here, before Start uses it, and is handed to ScrollCamera.
      DragArea = transform.FindChild("Drag Area").GetComponent<BoxCollider2D>();
      ScrollCamera.SetActive(true);
      ScrollCamera.GetComponent<ScrollCamera>().SetDrawCollider(DragArea);
      ScrollCamera.transform.position = scrollCamOffset;

      ScrollCamera.GetComponent<Camera>().orthographicSize = ScrollCameraSize;
   }

   void OnDisable()
   {
      
      if (ScrollCamera != null)
      {
         ScrollCamera.SetActive(false);
      }
   }
}
