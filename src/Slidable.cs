/*
 * StartSlide places the object at local x 50 and starts it sliding left at 100 units per second.
 * Update stops moving it once local x is 0 or less.
 */
using UnityEngine;

public class Slidable : MonoBehaviour
{
    private float speed = 100f, translation;
    private bool isSliding { get; set; }

    private Transform myTransform;
	
	// Update is called once per frame
	private void Update()
    {
        if (isSliding)
        {
            // The last step can pass 0 by up to one frame's travel, for example 100 * 0.016 = 1.6
            // units at 60 frames per second.
            if (myTransform.localPosition.x > 0f)
            {
                translation = speed * Time.deltaTime;
                myTransform.Translate(Vector2.right * -1f * translation);
            }
        }
	}

    public void StartSlide(Enums.Direction direction)
    {
        myTransform = gameObject.transform;

        Vector2 pos = myTransform.localPosition;
        pos.x = 50f;
        myTransform.localPosition = pos;

        isSliding = true;
    }
}
