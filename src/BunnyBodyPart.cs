/*
 * Drives one sprite piece of a bunny through its reset and kill cycle, reacting to notifications
 * that the parent CollectableBunny posts. Awake records the part's local pose and its idle sprite.
 * Start subscribes to OnBunnyReset and OnBunnyKill. Every part hears every bunny's posts, so each
 * handler first drops those whose sender is not its own parent. A kill swaps in the dead sprite,
 * fires the particles and flings the part with physics and iTween scaling, and a reset puts back
 * the recorded pose.
 */
using UnityEngine;
using System.Collections;

public class BunnyBodyPart : MonoBehaviour
{
    /// <summary>
    /// Taken from the direct parent in Awake. The notification handlers compare senders against it,
    /// and the kill forces read killForceFactor from it.
    /// </summary>
    CollectableBunny bunny;
    public Sprite idle;
    public Sprite dead;
    public SpriteRenderer spriteHolder;
    public bool showOnlyOnDeath = false;


    ParticleSystem particleEffect;

    Vector3 originScale, originRot, originPos;

    void Awake()
    {
        // Kept kinematic while the bunny is alive, so the part moves with the bunny rather than
        // falling on its own.
        if (rigidbody2D != null)
        {
            rigidbody2D.isKinematic = true;
        }
        bunny = transform.parent.GetComponent<CollectableBunny>();
        originScale = transform.localScale;
        originRot = transform.localEulerAngles;
        originPos = transform.localPosition;

        if (spriteHolder == null)
        {
            spriteHolder = transform.GetComponent<SpriteRenderer>();
        }

        // Whatever sprite is shown at wake-up becomes the idle sprite, replacing any value already
        // set on the field.
        idle = spriteHolder.sprite;
    }

    void Start()
    {
        particleEffect = transform.GetComponentInChildren<ParticleSystem>();
        ResetParticle();
        NotificationCenter.DefaultCenter.AddObserver(this, "OnBunnyReset");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnBunnyKill");
        if (showOnlyOnDeath)
        {
            spriteHolder.enabled = false;
        }
    }

    void OnBunnyReset(NotificationCenter.Notification n)
    {
        CollectableBunny sentBunny = n.sender as CollectableBunny;
        if (sentBunny != bunny)
            return;

        StartCoroutine(ResetRoutine());
    }

    IEnumerator ResetRoutine()
    {
        if (rigidbody2D != null)
        {
            rigidbody2D.isKinematic = true;
        }
        // One frame passes with the body kinematic before the pose is restored.
        yield return null;

        spriteHolder.sprite = idle;
        ResetParticle();
        transform.localScale = originScale;
        transform.localEulerAngles = originRot;
        transform.localPosition = originPos;
    }

    void ResetParticle()
    {
        if (particleEffect == null)
            return;
        particleEffect.Clear();
        particleEffect.Stop();
    }

    public void OnBunnyKill(NotificationCenter.Notification n)
    {
        CollectableBunny sentBunny = n.sender as CollectableBunny;
        if (sentBunny != bunny)
            return;
        Debug.Log(spriteHolder.name);
        // These casts need the exact boxed types, and CollectableBunny posts hitForce as a float
        // and carDirection as an int.
        float hitForce = (float)n.data["hitForce"];
        int direction = (int)n.data["carDirection"];

        if (dead != null)
        {
            spriteHolder.sprite = dead;
        }
        
        if (showOnlyOnDeath && spriteHolder.enabled == false)
        {
            spriteHolder.enabled = true;
        }

        if (particleEffect != null)
            particleEffect.Play();
        if (rigidbody2D != null)
        {
            rigidbody2D.isKinematic = false;
            float upForce = Random.Range(0.5f, 1.5f) * hitForce;
            float horizontalForce = Random.Range(0f,2f) * hitForce;
            rigidbody2D.AddForce(Vector2.up * bunny.killForceFactor * upForce, ForceMode2D.Impulse);
            // Direction 1 pushes right, and any other value, including -1, pushes left.
            Vector2 appliedForce = (direction == 1) ? Vector2.right * bunny.killForceFactor * horizontalForce : -Vector2.right * bunny.killForceFactor * horizontalForce;
            rigidbody2D.AddForce(appliedForce, ForceMode2D.Impulse);
            // The Max with 70 keeps the torque between 70 and 200. A roll of -0.4 gives -80, which
            // is raised to 70, and a roll of 0.9 gives 180.
            float randomTorqueForce = Mathf.Max(Random.Range(-1f, 1f)* 200f, 70f);
            rigidbody2D.AddTorque(randomTorqueForce);
        }

        iTween.ScaleTo(gameObject, iTween.Hash("time", 0.5f, 
                                                "scale", Vector3.one * 3f));
        // The part grows to triple size over 0.5 s, then shrinks to nothing over 0.75 s, starting
        // 0.75 s in.
        iTween.ScaleTo(gameObject, iTween.Hash("time", 0.75f,
                                                "scale", Vector3.zero,"delay", 0.75f));

        Invoke("ResetParticle", 1f);

        
    }
}
