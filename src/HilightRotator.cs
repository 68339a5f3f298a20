using UnityEngine;

public class HilightRotator : MonoBehaviour 
{
	/// <summary>
	/// For You Text. Tutorial battle textmesh with effect
	/// </summary>
	
	private float target; 
	private float target2; 
	
	private float velocity = 0f;
	private float velocity2 = 0f;
	
	private bool movingBack = true;
	
	private TextMesh textItem;
	
	// Use this for initialization
	void Start () 
	{
		// Rocks about z between +25 and -25 degrees. eulerAngles reads back in 0..360, so -25 is
		// written as 335.
		target = 25;
		target2 = 360-25;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (movingBack) 
		{
			float angle = Mathf.SmoothDampAngle(transform.eulerAngles.z, target, ref velocity, 0.15f);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);

			// Angles are compared across the 0/360 seam: reached within 0.01 degrees short of the
			// target.
			if (Mathf.DeltaAngle(transform.eulerAngles.z, target) <= 0.01f)
				movingBack = false;
		}
		else 
		{
			// Both directions share one velocity, so momentum carries over when the target flips.
			float angle = Mathf.SmoothDampAngle(transform.eulerAngles.z, target2, ref velocity, 0.15f);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
			
			if (Mathf.DeltaAngle(transform.eulerAngles.z, target2) >= -0.01f)
				movingBack = true;
		}
	}
}
