/*
 * Runs the in-game driving tutorial. Start hides the pedals and some HUD pieces and slides the gas
 * pedal in after two seconds. TutorialTrigger objects then call ShowBrakeSpin or ShowGasSpin to
 * point at a pedal. tutorialState decides which pedal Update listens for; a press on that pedal is
 * found by a 2D raycast through GUICamera, restores time and sets the state back to 0, and after
 * the gas lesson the boost pedal also slides in. While the spin object is shown, Update steps its
 * animations and the arrow's by real time, and OnDisable writes the tutorial results into GameInfo
 * and PlayerProgression.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour
{
	// Instance
	private static TutorialManager _instance;

	/// <summary>
	/// Lazily finds the scene's manager on first use, and again whenever the cached one has been
	/// destroyed, since Unity's == null is then true.
	/// </summary>
	public static TutorialManager instance
	{
		get
		{
			if (_instance == null)
				_instance = FindObjectOfType<TutorialManager>();
			return _instance;
		}
	}

	/* Tutorial */
	int spinDirection = 1;
	/// <summary>
	/// Unscaled time at which ShowGasSpin began; Update reads it to time the arrow's slide toward
	/// the gas pedal.
	/// </summary>
	float arrowStartTime = 0f;

	int tutorialState = 0;
	/*
	0 - wait for spin
	1 - wait for brake
	2 - wait for gas
	*/


	/* Public variables*/
	public Transform GasPedal;
	public Transform SpeedoMeter;
	public Transform BrakePedal;
	public Transform BoostPedal;

	public GameObject arrow;
	public GameObject spin;

	public Camera GUICamera;

  public int BoostShots = 3;

	// Private variables
	ArrayList states = new ArrayList();

	// Lifecycle functions

	void Start()
	{
		GameObject.Find("Reusable Token Stack").SetActive(false);
		UIManagerGame.instance.HideTopBar();
		FindObjectOfType<StatsCounter>().enabled = false;
		// Invoke counts scaled time, so the gas pedal appears after two game seconds.
		Invoke("ShowGas", 2f);

		arrow.SetActive(false);
		spin.SetActive(false);

		GasPedal.gameObject.SetActive(false);
		BrakePedal.gameObject.SetActive(false);
		SpeedoMeter.gameObject.SetActive(false);

		tutorialState = 0;
	}

	void Update()
	{
		if(tutorialState == 1)
		{
			//allow presses 
			if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
			{
				// Check brake pedal press
				if(BrakePedal.gameObject.activeSelf)
				{
					// Touches take precedence over the mouse, and every current touch is tested,
					// not only new ones, so a held finger is tested again each frame.
					if (Input.touchCount > 0) {
						for (var j = 0; j < Input.touchCount; j++) 
						{
							var touch = Input.GetTouch(j);
							BrakePedalPressed(touch.position);
						}
					} else {
						BrakePedalPressed(Input.mousePosition);
					}
				}
			}
		}

		if(tutorialState == 2)
		{
			//arrow lerping
			float t = Time.unscaledTime - arrowStartTime;
			// Doubling makes the slide last half a real second: at 0.25 s, t is 0.5, which puts
			// the arrow midway between the pedals at 270 degrees, halfway from 225 to 315.
			t *= 2f;
			// Once t reaches 1, the arrow is no longer moved and stays where the last frame put
			// it.
			if(t < 1)
			{
				Vector2 startPos = (Vector2)BrakePedal.position + new Vector2(2f,2f);
				Vector2 target = (Vector2)GasPedal.position + new Vector2(-1.8f,2f);
				arrow.transform.position = Vector2.Lerp(startPos, target, t);
				// Clears the Y mirroring that ShowBrakeSpin applied to the arrow.
				arrow.transform.localScale = new Vector3(1f,1f,1f);

				float startRot = 225f;
				float endRot = 315f;
				float angle = Mathf.Lerp (startRot, endRot, t);
				arrow.transform.eulerAngles = new Vector3(0,0,angle);
			}
			if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
			{
				// Check gas pedal press
				if(GasPedal.gameObject.activeSelf)
				{
					if (Input.touchCount > 0) {
						for (var j = 0; j < Input.touchCount; j++) 
						{
							var touch = Input.GetTouch(j);
							GasPedalPressed(touch.position);
						}
					} else {
						GasPedalPressed(Input.mousePosition);
					}
				}
			}


		}

		//frame by frame control of animation
		if(spin.activeSelf)
		{
			// Animations are stepped by hand with realtimeSinceStartup, so they advance
			// independently of Time.timeScale; each state is forced fully weighted and enabled,
			// and its time wraps to 0 once it passes its length.
			for(int i = 0; i < states.Count; i++)
			{
				AnimationState state = (AnimationState)states[i];
				state.weight = 1;
				state.enabled = true;
				// Both branches advance time by the same real delta and differ only in the speed
				// they set.
				if(spinDirection == -1)
				{
					state.speed = 1;
					state.time += Time.realtimeSinceStartup - lastRealTime;
					if(state.time > state.length)
					{
						state.time = 0;
					}
				}
				else
				{
					state.speed = -1;
					state.time += Time.realtimeSinceStartup - lastRealTime;
					if(state.time > state.length)
					{
						state.time = 0;
					}
				}
			}
			// Updated only while the spin is shown.
			lastRealTime = Time.realtimeSinceStartup;
		}
	}

	void BrakePedalPressed(Vector3 position)
	{
		// Attempt brake pedal press
		var worldPoint = GUICamera.ScreenToWorldPoint(position);
		// A zero-direction ray tests only the point under the press, and the hit must be the
		// BrakePedal transform itself, not one of its children.
		var hit = Physics2D.Raycast(worldPoint, Vector2.zero);
		if(hit.collider != null)
		{
			if(hit.collider.transform == BrakePedal)
			{
				// The arrow is left shown; the gas lesson's lerp in Update moves it from the brake
				// pedal toward the gas pedal.
				HideSpin();
				HalfTime();
				// The brake is learnt: wait for the next trigger.
				tutorialState = 0;
			}
		}
	}

	void GasPedalPressed(Vector3 position)
	{
		// Attempt gas pedal press
		var worldPoint = GUICamera.ScreenToWorldPoint(position);
		var hit = Physics2D.Raycast(worldPoint, Vector2.zero);
		if(hit.collider != null)
		{
			if(hit.collider.transform == GasPedal)
			{
				HideSpin();
				HideArrow();
				NormalTime();
				// Undoes the -5 gravity set by SlideBrakePedalCoroutine.
				ReturnGravity();
				// Both spins are learnt: wait for the next trigger, and bring in the boost pedal.
				tutorialState = 0;
				StartCoroutine(SlideBoostPedalCoroutine());
			}
		}
	}

	void ShowGas()
	{
		StartCoroutine(SlideGasPedalCoroutine());
	}

	void HideSpin()
	{
		spin.SetActive(false);
	}

	void HideArrow()
	{
		arrow.SetActive(false);
	}

	/// <summary>
	/// Remembers the resting position, drops the pedal 2.5 units, then raises it 3 units per
	/// unscaled second until it is back, about 0.83 s. Unscaled time keeps it moving whatever the
	/// time scale, and the last step may overshoot the start slightly.
	/// </summary>
	public IEnumerator SlideGasPedalCoroutine()
	{
		Vector3 gasPedalStartPosition = GasPedal.position;
		GasPedal.gameObject.SetActive(true);
		GasPedal.Translate(Vector3.down * 2.5f);
		while(GasPedal.position.y < gasPedalStartPosition.y)
		{
			GasPedal.Translate(Vector3.up * 3f * Time.unscaledDeltaTime);
			yield return new WaitForEndOfFrame();
		}
	}

	public IEnumerator SlideBrakePedalCoroutine()
	{
		Vector3 brakePedalStartPosition = BrakePedal.position;
		// Gravity is lowered to -5 for the brake lesson, and ReturnGravity restores it after the
		// gas press.
		Physics2D.gravity = new Vector2(0.0f,-5f);
		BrakePedal.gameObject.SetActive(true);
		BrakePedal.Translate(Vector3.down * 2.5f);
		while(BrakePedal.position.y < brakePedalStartPosition.y)
		{
			BrakePedal.Translate(Vector3.up * 3f * Time.unscaledDeltaTime);
			yield return new WaitForEndOfFrame();
		}
	}

	public IEnumerator SlideBoostPedalCoroutine()
	{
		Vector3 boostPedalStartPosition = BoostPedal.position;
		// Invoke counts scaled time, so this NormalTime call waits one game second.
		Invoke("NormalTime", 1f);
		UIManagerGame.instance.ShowItem(BoostPedal.gameObject);
		BoostPedal.gameObject.SetActive(true);
		BoostPedal.Translate(Vector3.left * 2.5f);
		// Same slide as the gas pedal, but horizontal, coming in from 2.5 units to the left.
		while(BoostPedal.position.x < boostPedalStartPosition.x)
		{
			BoostPedal.Translate(Vector3.right * 3f * Time.unscaledDeltaTime);
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Each time change runs a GameManager coroutine on this component, so it stops if this
	/// GameObject is deactivated.
	/// </summary>
	public void NormalTime()
	{
		StartCoroutine(GameManager.TimeFastener(1f));
	}

	public void HalfTime()
	{
		StartCoroutine(GameManager.SetTime(0.5f));
	}

	void ReturnGravity()
	{
		Physics2D.gravity = new Vector2(0.0f,Constants.NORMAL_GRAVITY);
	}

	public void ShowBrakeSpin()
	{
		Debug.Log("ShowBrakeSpin");
		tutorialState = 1; //wait for brake

		// Places the arrow above and to the right of the brake pedal, rotated 225 degrees and
		// flipped on Y.
		arrow.transform.position = (Vector2)BrakePedal.position + new Vector2(1.7f,2.3f);
		Quaternion rot = new Quaternion();
		rot.eulerAngles = new Vector3(0f,0f,225f);
		arrow.transform.rotation = rot;
		arrow.transform.localScale = new Vector3(1f,-1f,1f);
		arrow.SetActive(true);
		// The brake pedal, hidden since Start, slides in for this lesson.
		StartCoroutine(SlideBrakePedalCoroutine());

		// The spin appears at the rider's mouth; if any of these child names is missing, FindChild
		// returns null and the chained call throws.
		Vector2 spinPos = Car.instance.transform.FindChild("Dude").FindChild("Dude Head").FindChild("Dude Mouth").position;

		spinDirection = -1;
		spin.transform.position = spinPos;
		spin.SetActive(true);
		
		// Rebuilt for each lesson so Update steps only the current spin and arrow animations; the
		// arrow's animation sits on its first child.
		states.Clear();
		foreach (AnimationState state in spin.animation) {
         states.Add(state);
      }
		foreach (AnimationState state in arrow.transform.GetChild(0).animation) {
         states.Add(state);
      }

		StartCoroutine(GameManager.TimeStop());
	}

	public void ShowGasSpin()
	{
		Debug.Log("ShowGasSpin");
		tutorialState = 2; //wait for gas

		// Restarts the arrow slide timer that Update reads.
		arrowStartTime = Time.unscaledTime;

		Vector2 spinPos = Car.instance.transform.FindChild("Dude").FindChild("Dude Head").FindChild("Dude Mouth").position;

		spinDirection = 1;
		spin.transform.position = spinPos;
		// Mirrors the spin horizontally; ShowBrakeSpin leaves its scale unchanged.
		spin.transform.localScale = new Vector3(-1,1,1);
		spin.SetActive(true);
		
		states.Clear();
		foreach (AnimationState state in spin.animation) {
         states.Add(state);
     }
		foreach (AnimationState state in arrow.transform.GetChild(0).animation) {
         states.Add(state);
     }
		
		StartCoroutine(GameManager.TimeStop());
	}

	private void OnDisable()
	{
		// Runs when the tutorial object is disabled or destroyed: turns off the tutorial mode
		// flags, records completion and resets the vehicle to the first one.
		GameInfo.Tutorial = false;
		GameInfo.GoreEnabled = false;
		GameInfo.HelmetEnabled = false;
		GameInfo.BoostEnabled = false;

		PlayerProgression.TutorialCompleted = true;
		PlayerProgression.LastActiveVehicle = 0;
		GameInfo.CurrentVehicle = PlayerProgression.Vehicles[0];
	}

	/// <summary>
	/// Real-time stamp of the previous animation step in Update.
	/// </summary>
	private float lastRealTime = 0.0f;

}
