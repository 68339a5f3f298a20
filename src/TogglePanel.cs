using UnityEngine;
using System.Collections;

/// <summary>
/// Drops a panel to screen centre and raises it again. root is active while the panel is shown and
/// inactive once it is hidden.
/// </summary>
public class TogglePanel : MonoBehaviour 
{
   public Camera camera;
   public bool useMask;
   public bool awayAnim;
   public bool moveRoot;
   public Transform mask;
   public GameObject root; //the parent object, used to call SetActive correctly

	public float animTime = 0.75f;
   public float upPositionY = 10;
	private Vector3 upPosition;
   private Vector3 downPosition;

	private bool panelOn;
   private GameObject moveableObject;

	void Start () 
   {
      if (moveRoot)
         moveableObject = root;
      else
		   moveableObject = gameObject;

		upPosition = new Vector3(0, upPositionY, 0);

		//by using the camera we get the absolute center of the screen
		//regardless of distance or aspectratio
		downPosition = camera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 
		                                                transform.localPosition.z));
		panelOn = false;

      // Starts hidden, so the first Toggle shows the panel.
      root.SetActive(false);
	}

	public void Toggle()
	{
      if (!panelOn)
      {
         root.SetActive(true);
      }

		if(useMask && !panelOn)
		{
			mask.GetComponent<SpriteRenderer>().enabled = true;
		}
		else if(useMask && panelOn)
		{
			mask.GetComponent<SpriteRenderer>().enabled = false;
		}

		// panelOn flips only after animTime (at once when the panel hides without awayAnim), so a
		// Toggle within that time repeats the same direction.
		StartCoroutine(ToggleCoroutine());
	}

	IEnumerator ToggleCoroutine() 
	{
      
      if (!panelOn)
		{
			iTween.MoveTo(moveableObject,iTween.Hash("time",animTime,
												   "y",downPosition.y,
												   "easetype",iTween.EaseType.easeOutBack));
		}
      else if(panelOn && !awayAnim)
      {
         // Without awayAnim the panel jumps up and hides at once. panelOn flips first, since
         // hiding root stops this coroutine when this object is under it.
         root.transform.localPosition = upPosition;
         panelOn = false;
         root.SetActive(false);
         yield break;
      }
		else
		{
			iTween.MoveTo(moveableObject,iTween.Hash("time",animTime,
			                                         "y",upPosition.y,
			                                         "easetype",iTween.EaseType.easeInBack));
		}

		// Waits for the tween to finish before flipping the state.
		yield return new WaitForSeconds(animTime);

		if(panelOn)
		{
			//hide the panel
         panelOn = false;
		}
		else
		{
			panelOn = true;
		}

      if (!panelOn)
      {
         root.SetActive(false);
      }
	}
}
