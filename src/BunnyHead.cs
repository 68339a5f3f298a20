/*
 * Head variant of a body part that swaps its face to a scared sprite the first time a collider
 * tagged "Head" enters its trigger, and re-arms each time it is enabled.
 */
using UnityEngine;

public class BunnyHead : BunnyBodyPart
{
    public SpriteRenderer face;
    public Sprite scared;

    void OnEnable()
    {
        ToggleCollider(true);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Head")
        {
            face.sprite = scared;
            ToggleCollider(false);
        }
    }

    void ToggleCollider(bool active)
    {
        if(GetComponent<BoxCollider2D>() !=null)
        {
            GetComponent<BoxCollider2D>().enabled = active;
        }
    }
}
