/*
 * Turns screen touches into car control on each physics step while the game is neither paused nor
 * over. Direction is reset to 0 and both pedals are drawn released. Each live touch is then
 * raycast from the GUI camera, and the collider's name decides the action: brake sets -1, gas sets
 * 1 unless brake already set -1, and boost and spring call GameEvents. The Down and Up helpers
 * swap each pedal's sprite and label between pressed and released.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour
{
    public Car car;
    public Camera GUICamera;
    public GameObject GasSprite;
    public GameObject BrakeSprite;
    public GameObject GasDownSprite;
    public GameObject BrakeDownSprite;
    public GameObject GasText;
    public GameObject GasDownText;
    public GameObject BrakeText;
    public GameObject BrakeDownText;
    void Start()
    {
        // Uses the object tagged Player when no car is set in the inspector.
        if (car == null) car = GameObject.FindGameObjectWithTag("Player").GetComponent<Car>();
    }

    void FixedUpdate()
    {
        if (!GameManager.IsPaused && !GameManager.IsDead)
        {
            Touch[] touches = Input.touches;
            // Because everything resets each step, lifting all fingers stops the car input and
            // shows both pedals released.
            car.Direction = 0;
            GasUp();
            BrakeUp();
            if (touches.Length > 0)
            {
                // Touches in the Ended or Canceled phase are skipped.
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Moved ||
                        Input.GetTouch(i).phase == TouchPhase.Stationary)
                    {
                        // A raycast with a zero direction hits whatever collider lies under the
                        // touch point.
                        RaycastHit2D hit = Physics2D.Raycast(GUICamera.ScreenToWorldPoint(touches[i].position), Vector2.zero);
                        if (hit.collider != null)
                        {
                            if (hit.collider.name == "Break")
                            {
                                BrakeDown();
                                // Brake wins over gas. A brake touch after a gas touch overwrites
                                // 1 with -1, and a gas touch processed later leaves -1 unchanged.
                                car.Direction = -1;
                            }
                            if (hit.collider.name == "Gas")
                            {
                                GasDown();
                                if (car.Direction != -1) car.Direction = 1;
                            }
                            if (hit.collider.name == "Boost")
                            {
                                // Boost and spring fire on every physics step while a touch stays
                                // on them, not once per tap.
                                GameEvents.instance.UseBoost();
                            }
                            if (hit.collider.name == "Spring")
                            {
                                GameEvents.instance.UseSpring();
                            }
                        }
                    }
                }
            }
        }
    }

    void GasDown()
    {
        GasSprite.transform.GetComponent<SpriteRenderer>().enabled = false;
        GasText.transform.GetComponent<MeshRenderer>().enabled = false;
        GasDownSprite.transform.GetComponent<SpriteRenderer>().enabled = true;
        GasDownText.transform.GetComponent<MeshRenderer>().enabled = true;
        // Pressing one pedal redraws the other as released, so with both touched, the pedal
        // processed last looks pressed.
        BrakeUp();
    }

    void GasUp()
    {
        GasSprite.transform.GetComponent<SpriteRenderer>().enabled = true;
        GasText.transform.GetComponent<MeshRenderer>().enabled = true;
        GasDownSprite.transform.GetComponent<SpriteRenderer>().enabled = false;
        GasDownText.transform.GetComponent<MeshRenderer>().enabled = false;
    }

    void BrakeDown()
    {

        BrakeSprite.transform.GetComponent<SpriteRenderer>().enabled = false;
        BrakeText.transform.GetComponent<MeshRenderer>().enabled = false;
        BrakeDownSprite.transform.GetComponent<SpriteRenderer>().enabled = true;
        BrakeDownText.transform.GetComponent<MeshRenderer>().enabled = true;
        GasUp();
    }

    void BrakeUp()
    {
        BrakeSprite.transform.GetComponent<SpriteRenderer>().enabled = true;
        BrakeText.transform.GetComponent<MeshRenderer>().enabled = true;
        BrakeDownSprite.transform.GetComponent<SpriteRenderer>().enabled = false;
        BrakeDownText.transform.GetComponent<MeshRenderer>().enabled = false;
    }
}
