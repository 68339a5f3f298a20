/*
 * Scrolls the credits container sideways by touch drag, lets it coast after release, and eases it
 * back when it passes either bound. The drag state comes from MenuEvents, which OnMouseDown and
 * OnMouseUp set. OnEnable readies the scroll camera with this object's "Drag Area" collider.
 */
using UnityEngine;

public class CreditScroll : MonoBehaviour
{
    public GameObject ScrollCamera;

    public GameObject ScrollContainer;

    public GameObject LeftSnapPoint;
    public GameObject RightSnapPoint;

    private float translation;

    /// <summary>
    /// Each bound keeps its own SmoothDamp velocity, so easing toward one bound does not carry the
    /// other's speed.
    /// </summary>
    private Vector3 velocity;
    private Vector3 velocity2;

    private Transform containerTransform;

    // Use this for initialization
    void Start()
    {
        containerTransform = ScrollContainer.transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (MenuEvents.IsScrolling && Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved)
        {
            Vector2 mousePos = Input.GetTouch(0).position;

            MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(mousePos);
            translation = MenuEvents.MouseWP.x - MenuEvents.OldMouseWP.x;

            containerTransform.Translate(Vector2.right * translation);
            MenuEvents.OldMouseWP = MenuEvents.MouseWP;
        }
        else
        {
            // Coasting shrinks the speed by Time.deltaTime per frame and stops applying it at 0.1
            // or below. A speed of 0.3 at 60 fps coasts for about 12 frames.
            if (Mathf.Abs(translation) > 0.1f)
            {
                if (translation < 0)
                {
                    translation += Time.deltaTime;
                }
                else if (translation > 0)
                {
                    translation -= Time.deltaTime;
                }

                containerTransform.Translate(Vector2.right * translation);
            }

            // Past a bound, coasting is cancelled and the container eases its whole position, y
            // and z included, to that snap point.
            if (containerTransform.position.x < LeftSnapPoint.transform.position.x)
            {
                translation = 0.0f;
                containerTransform.position = Vector3.SmoothDamp(containerTransform.position, LeftSnapPoint.transform.position, ref velocity, 0.2f);
            }
            else if (containerTransform.position.x > RightSnapPoint.transform.position.x)
            {
                translation = 0.0f;
                containerTransform.position = Vector3.SmoothDamp(containerTransform.position, RightSnapPoint.transform.position, ref velocity2, 0.2f);
            }
        }
    }

    void OnMouseDown()
    {
        MenuEvents.IsScrolling = true;

        Vector2 mousePos = Input.mousePosition;
        MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(mousePos);
        MenuEvents.OldMouseWP = MenuEvents.MouseWP;
    }

    void OnMouseUp()
    {
        MenuEvents.IsScrolling = false;
    }

    void OnEnable()
    {
        ScrollCamera.SetActive(true);
        ScrollCamera.GetComponent<ScrollCamera>().SetDrawCollider(transform.FindChild("Drag Area").GetComponent<BoxCollider2D>());
        ScrollCamera.GetComponent<Camera>().orthographicSize = 2f;
    }

    void OnDisable()
    {
        // Unity reports a destroyed object as null, so this skips the camera if it is already
        // gone.
        if (ScrollCamera != null)
        {
            ScrollCamera.SetActive(false);
        }
    }
}
