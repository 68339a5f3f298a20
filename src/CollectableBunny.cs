/*
 * Controls one pooled bunny: it hops along the terrain, dies when the car hits it, and returns to
 * the pool by deactivating itself. Each enable runs a reset that tells its body parts, through the
 * OnBunnyReset notification, to restore themselves. A car hit counts the kill, posts OnBunnyKill
 * with the hit force and the car's direction, and deactivates the bunny 2.5 s later. Update tracks
 * which way the car moves and FixedUpdate tracks which way the bunny moves; the kill uses the
 * car's direction and each jump uses the bunny's.
 */
using UnityEngine;
using System.Collections;

public class CollectableBunny : MonoBehaviour
{

    public float jumpFactor;
    public float killForceFactor;
    Vector3 originalScale;
    float previousX;
    int jumpDirection;

    /// <summary>
    /// Set to 1 while the car's x is rising or unchanged since the last frame, and to -1 while it
    /// falls.
    /// </summary>
    int carDirection;
    float lastCarPosition;

    bool collected;
    BunnyBodyPart[] bodyParts;

    public Transform Car
    {
        get;
        set;
    }

    public AudioClip hitBunny;

    float flyTime;
    bool onTheAir;

    void Start()
    {
        bodyParts = transform.GetComponentsInChildren<BunnyBodyPart>();
        this.Car = FindObjectOfType<Car>().transform;

        originalScale = transform.localScale;

        // Every 2 s the bunny checks whether the car has passed it by more than 100 units, and if
        // so deactivates itself.
        InvokeRepeating("CheckDistance", 0f, 2f);

    }

    void Update()
    {

        if (lastCarPosition > this.Car.position.x)
        {
            carDirection = -1;
        }
        else
        {
            carDirection = 1;
        }

        lastCarPosition = this.Car.position.x;
    }

    void OnEnable()
    {
        collected = false;
        StartCoroutine(SetPositionCouroutine());
    }

    void Destroy()
    {
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        gameObject.SetActive(false);
    }


    void FixedUpdate()
    {

        if (!collected)
        {
            // Keeps the bunny upright until it is hit. After a hit, its rotation is left to
            // physics.
            transform.localEulerAngles = Vector3.zero;
        }

        // jumpDirection becomes 1 after a move left and -1 after a move right, and keeps its value
        // when x is unchanged.
        if (previousX > transform.position.x)
        {
            jumpDirection = 1;
        }
        else if (previousX < transform.position.x)
        {
            jumpDirection = -1;
        }

        previousX = transform.position.x;

        if (onTheAir == true)
        {
            CheckFlyTime();
        }
        else
        {
            flyTime = 0;
        }


    }

    void CheckDistance()
    {
        if ((Car.position - transform.position).x > 100f)
        {
            gameObject.SetActive(false);
        }
    }

    void CheckFlyTime()
    {
        // After more than 2 s in the air, the jump animation is queued twice and the timer
        // restarts. FixedUpdate calls this only while onTheAir is set, and any collision clears
        // that flag.
        if (flyTime > 2f)
        {
            animation.Play("BunnyJump", AnimationPlayMode.Queue);
            animation.Play("BunnyJump", AnimationPlayMode.Queue);
            flyTime = 0;
        }
        flyTime += Time.deltaTime;
    }

    IEnumerator SetPositionCouroutine()
    {
        // Kinematic during the reset, so physics cannot move the bunny while its parts and scale
        // are restored one frame apart.
        rigidbody2D.isKinematic = true;
        yield return null;
        NotificationCenter.DefaultCenter.PostNotification(this, "OnBunnyReset");
        yield return null;
        transform.localScale = originalScale;
        yield return null;
        rigidbody2D.isKinematic = false;
    }

    IEnumerator KillBunnyCouroutine(float hitForce)
    {
        GameManager.instance.RoadKills++;
        StatsCounter.instance.AddRoadKill();
        rigidbody2D.isKinematic = true;
        // Hits slower than 8 still fling the parts with a force of 8.
        hitForce = Mathf.Max(8f, hitForce);
        yield return null;
        NotificationCenter.DefaultCenter.PostNotification(this, "OnBunnyKill", iTween.Hash("carDirection", carDirection, "hitForce", hitForce));
        // Calls this class's Destroy, which deactivates the bunny so the pool can hand it out
        // again.
        Invoke("Destroy", 2.5f);
        yield return null;

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        onTheAir = false;
        if (collision.transform.root.CompareTag("Car Container"))
        {
            collider2D.enabled = false; //disable to avoid more hits.

            if (!collected)
            {
                collected = true;
                animation.Stop();
                float hitForce = collision.rigidbody.velocity.magnitude;

                // Volume grows with car speed, and Lerp clamps it: a speed of 30 gives 0.5, and 60
                // or more gives 1.
                GameSoundManager.instance.PlayBunnyHitEffect(Mathf.Lerp(0, 1f, hitForce / 60f));

                StartCoroutine(KillBunnyCouroutine(hitForce));
            }

        }

        if (collision.transform.root.CompareTag("terrain"))
        {
            StartCoroutine(BunnyJump());
        }
    }

    IEnumerator BunnyJump()
    {
        animation.Play("BunnyJump");
        yield return new WaitForSeconds(0.1f);
        float upForce = Random.Range(1f, 1.2f) * jumpFactor;
        float horizontalForce = Random.Range(1f, 1.2f) * 5f;
        // A bunny that last moved right (jumpDirection -1) is pushed left, and one that last moved
        // left is pushed right.
        if (jumpDirection == -1)
        {
            horizontalForce = -horizontalForce;
        }
        rigidbody2D.AddForce(new Vector2(horizontalForce, upForce), ForceMode2D.Impulse);
        onTheAir = true;

        GameSoundManager.instance.PlayBunnyJumpEffect();
        yield return null;
        // A second horizontal impulse is applied one frame later, and then the velocity is
        // clamped.
        rigidbody2D.AddForce(new Vector2(horizontalForce, 0f), ForceMode2D.Impulse);

        Vector2 vel = rigidbody2D.velocity;
        float maxX = 8f;
        float maxY = jumpFactor * 1.2f;
        if (vel.x < 0)
        {
            maxX = -maxX;
        }
        // Keeps x within 8 of zero on its own side and y between 0 and 1.2 times jumpFactor. With
        // jumpFactor 10, a velocity of (-11, 14) becomes (-8, 12), and any downward y becomes 0.
        vel.x = Mathf.Clamp(vel.x, Mathf.Min(0, maxX), Mathf.Max(0, maxX));
        vel.y = Mathf.Clamp(vel.y, 0, maxY);
        rigidbody2D.velocity = vel;
    }

    private void PlayAudio(AudioClip clip, bool loop = false)
    {
        Debug.Log("splash");
        if (!GameInfo.SFXEnabled)
            return;

        AudioSource source = null;
        // Adds an AudioListener and an AudioSource to the sound manager's object the first time no
        // source is found, then reuses that source.
        if (GameSoundManager.instance.gameObject.GetComponent<AudioSource>() == null)
        {
            GameSoundManager.instance.gameObject.AddComponent<AudioListener>();
            GameSoundManager.instance.gameObject.AddComponent<AudioSource>();
        }
        source = GameSoundManager.instance.gameObject.GetComponent<AudioSource>();



        source.loop = loop;
        source.clip = clip;
        source.pitch = Random.Range(0.7f, 2f);
        source.Play();

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "gore_bunny_face")
        {
            return;
        }
        Debug.Log("parent goes ouch!");

    }
}
