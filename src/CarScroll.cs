/*
 * Scrolls the garage car carousel sideways by touch drag, lets it coast after release, then snaps
 * it to the nearest car's snap point and records that car as the current vehicle. Start picks the
 * first snap point from the current vehicle ID. Update moves the container while
 * MenuEvents.IsScrolling is set, which OnMouseDown and OnMouseUp control. Once the drag ends,
 * Update either slows the leftover speed or eases toward the snap point. Clearing closestSnapPoint
 * makes the next slow frame search again, and that search also updates GameInfo.CurrentVehicle and
 * CarPrefab.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CarScroll : MonoBehaviour 
{
    private static CarScroll _instance;

    public static CarScroll instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CarScroll>();
            }
            return _instance;
        }
    }

    public GameObject ScrollContainer;

    private GameObject[] snapPoints;
    private GameObject closestSnapPoint;

    /// <summary>
    /// Horizontal world distance moved in the last frame. After release it serves as the coasting
    /// speed per frame.
    /// </summary>
    private float translation;

    private Transform containerTransform;
    private Vector3 velocity;

    private Vector3 startPosition;

    // Use this for initialization
    void Start () {
        containerTransform = ScrollContainer.transform;

        startPosition = containerTransform.transform.position;
        snapPoints = GameObject.FindGameObjectsWithTag("snap_point");
        // An ID past the last snap point falls back to the last one, and CarPrefab is left
        // unchanged in that case.
        if ((int)GameInfo.CurrentVehicle.GetID() >= snapPoints.Length)
        {
            closestSnapPoint = snapPoints[snapPoints.Length - 1];
            return;
        }
        closestSnapPoint = snapPoints[(int)GameInfo.CurrentVehicle.GetID()];
        GameInfo.CarPrefab = closestSnapPoint.transform.parent.GetComponentInChildren<UpgradeGraphics>().gameObject;
    }

    // Update is called once per frame
    void Update () {
        // Stationary touches also take this branch. They give a translation near zero, so the
        // carousel holds still under the finger instead of coasting or snapping.
        if (MenuEvents.IsScrolling && Input.touchCount > 0 && ((Input.touches[0].phase == TouchPhase.Moved && GameInfo.CurrentWindow == Enums.Window.Garage) ||
            (Input.touches[0].phase == TouchPhase.Stationary && GameInfo.CurrentWindow == Enums.Window.Garage)))
        {
            Vector2 mousePos = Input.GetTouch(0).position;

            MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(mousePos);
            translation = MenuEvents.MouseWP.x - MenuEvents.OldMouseWP.x;
            closestSnapPoint = null;
            
            containerTransform.Translate(Vector2.right * translation);
            MenuEvents.OldMouseWP = MenuEvents.MouseWP;
        }
        else
        {
            // At below 0.2 units per frame the carousel stops coasting and snaps.
            if (Mathf.Abs(translation) < 0.2f)
            {
                if (closestSnapPoint == null)
                {
                    closestSnapPoint = GetClosestSnapPoint();

                }

                // The target is the container position minus the snap point's position. With the
                // snap point at x = 3 and the container at x = 1, the container eases toward x =
                // -2, which brings a snap point that moves with the container to x = 0.
                Vector3 smoothDampPosition = Vector3.SmoothDamp(containerTransform.position, containerTransform.position - closestSnapPoint.transform.position, ref velocity, 0.2f);
                smoothDampPosition.y = startPosition.y;
                smoothDampPosition.z = startPosition.z;
                containerTransform.transform.position = smoothDampPosition;

            }
            else
            {
                // Coasting brings the speed toward zero by Time.deltaTime each frame. At 0.5 and
                // 60 fps it falls below 0.2 after about 18 frames.
                if (translation < 0)
                {
                    translation += Time.deltaTime;
                }
                else if (translation > 0)
                {
                    translation -= Time.deltaTime;
                }
                // Coasting stops once the first snap point is right of x = 0 or the last one is
                // left of it.
                if (snapPoints[0].transform.position.x > 0f || snapPoints[snapPoints.Length - 1].transform.position.x < 0f)
                {
                    translation = 0.0f;
                }
                containerTransform.Translate(Vector2.right * translation);
            }
        }
	}

    void OnMouseDown()
    {
        MenuEvents.IsScrolling = true;
        Vector2 mousePos = Input.mousePosition;
        MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(mousePos);
        // Seeds the previous position with the press point, so the first drag delta starts from
        // zero.
        MenuEvents.OldMouseWP = MenuEvents.MouseWP;
        closestSnapPoint = null;
    }

    void OnMouseUp()
    {
        MenuEvents.IsScrolling = false;
        closestSnapPoint = null;
    }

    public void SetSnapPoint(CarItem carItem)
    {
        // Uses the vehicle ID as a direct index into snapPoints, as Start does.
        closestSnapPoint = snapPoints[(int)carItem.Vehicle.GetID()];
        GameInfo.CurrentVehicle = carItem.Vehicle;
        GameInfo.CarPrefab = carItem.GetComponentInChildren<UpgradeGraphics>().gameObject;
    }

    private GameObject GetClosestSnapPoint()
    {
        GameObject closestPoint = null;

        // Distances are dictionary keys, so two snap points at exactly the same distance from the
        // origin make Add throw.
        Dictionary<float, GameObject> lookup = new Dictionary<float, GameObject>();
        foreach (GameObject item in snapPoints)
        {
            lookup.Add(Vector2.Distance(item.transform.position,Vector2.zero), item);
        }

        closestPoint = lookup[lookup.Keys.Min()];

        // The parent's name carries a number counted from 1. A parent numbered 3 selects
        // PlayerProgression.Vehicles[2].
        int id = BellariaUtils.ParseNumber(closestPoint.transform.parent.gameObject.name) - 1;

        GameInfo.CurrentVehicle = PlayerProgression.Vehicles[id];

        UpgradeGraphics model = closestPoint.transform.parent.GetComponentInChildren<UpgradeGraphics>();

        if (model != null)
        {
            GameInfo.CarPrefab = model.gameObject;
        }

        
        return closestPoint;

    }
}
