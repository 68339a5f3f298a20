using FMOD.Studio;
using UnityEngine;

/// <summary>
/// The helicopter that brings the clown juice. Sent off, it follows its CarrotToCatch up past the
/// car, drops the juice DropDistance ahead of it (ClownJuice.SpawnJuice), then flies back out of
/// sight and waits for the next delivery. Its engine is an FMOD event that plays while it flies.
/// </summary>
public class GyroCaptain : MonoBehaviour
{
    public static GyroCaptain instance;

    public FMODAsset EngineSound;

    public EventInstance engineEvent;

    public float DropDistance = 100f;

    public float FollowSpeed = 5f;

    private Transform player;

    private Transform target;

    private CarrotToCatch carrot;

    private bool flying;

    private bool delivered;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        player = FindObjectOfType<Car>().transform;
        engineEvent = FMOD_StudioSystem.instance.GetEvent(EngineSound);
    }

    public void SetObjectToFollow(GameObject target)
    {
        this.target = target.transform;
        carrot = target.GetComponent<CarrotToCatch>();
    }

    public void StartToFly()
    {
        flying = true;
        delivered = false;
        carrot.moveCarrot = true;
        carrot.FlyToFrontline();

        if (GameInfo.SFXEnabled)
        {
            engineEvent.start();
        }
    }

    void Update()
    {
        if (!flying)
        {
            return;
        }

        transform.position = Vector3.Lerp(transform.position, new Vector3(target.position.x, target.position.y, transform.position.z), Time.deltaTime * FollowSpeed);

        if (!delivered && transform.position.x > player.position.x + DropDistance)
        {
            delivered = true;
            ClownJuice.instance.SpawnJuice();
            carrot.FlyToBase();
        }
        else if (delivered && transform.position.x < player.position.x - DropDistance)
        {
            // Back out of sight: the carrot stops and the engine goes quiet until the next call.
            flying = false;
            carrot.moveCarrot = false;
            engineEvent.stop(STOP_MODE.ALLOWFADEOUT);
        }
    }

    void OnDisable()
    {
        if (engineEvent != null)
        {
            engineEvent.stop(STOP_MODE.IMMEDIATE);
            engineEvent.release();
        }
    }
}
