/*
 * Tracks whether the car body is airborne. A timer counts up each frame and resets when the body
 * touches terrain or board; that contact also clears CarInfo's air and wheeling flags and plays a
 * hit sound. Every 0.15 s a downward raycast sets isBodyAir once ground lies more than 1.5 units
 * below and the timer exceeds 0.05 s.
 */
using UnityEngine;

public class CarBody : MonoBehaviour
{
    public ParticleSystem HitParticle;
    float bodyAirTime = 0;

    void Start()
    {
        InvokeRepeating("RayCast", 0, 0.15f);
    }

    void Update()
    {
        bodyAirTime += Time.deltaTime;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("terrain") || coll.gameObject.CompareTag("board"))
        {
            bodyAirTime = 0;
            CarInfo.isAir = false;
            CarInfo.isBodyAir = false;
            CarInfo.isWheeling = false;
            CarInfo.isRearWheeling = false;
            // Volume follows impact speed: a relative speed of 30 gives 0.5, and 60 or more gives
            // 1.
            GameSoundManager.instance.PlayBodyHitEffect(Mathf.Lerp(0, 1, coll.relativeVelocity.magnitude/60.0f));
        }
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        if (HitParticle != null)
        {
            if (coll.gameObject.CompareTag("terrain") || coll.gameObject.CompareTag("board"))
            {
                HitParticle.transform.position = coll.contacts[0].point;
                HitParticle.GetComponent<ParticleSystem>().Play();
            }
        }
    }

    private void RayCast()
    {
        RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, Vector2.up * -1);

        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider != null)
            {
                if (hits[i].collider.CompareTag("terrain") || hits[i].collider.CompareTag("board"))
                {
                    float fallDistance = Vector2.Distance(hits[i].point, transform.position);
                    // isBodyAir is only ever set true here; it is cleared only by a collision.
                    if (fallDistance > 1.5f && bodyAirTime > 0.05f)
                    {
                        CarInfo.isBodyAir = true;
                    }
                }
            }
        }
    }

}
