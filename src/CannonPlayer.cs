/*
 * Runs the cannon round. After a 4 s delay the camera moves to the cannon and the boom button is
 * armed. A tap on the button spawns a cannonball with an impulse, and the ball's collision script
 * calls back into pickDiamond, GameFinish and InjurePlayer. GameFinish shows a result window 3 s
 * later, and the gems window adds the picked diamonds to PlayerProgression.PremiumCredits. Update
 * then counts the "+ N" label up, and afterwards moves those diamonds one per frame onto the
 * credits counter.
 */
using UnityEngine;

public class CannonPlayer : MonoBehaviour {
	
	const int MAX_POWER = 100;
	const float POWER_SETUP = 0.58f; // multiplier on power to set right
	GameObject cannon;
	GameObject cannonpipe;
	 
	private Transform Head;
	public GameObject cannonballPrefab;
	private Transform cannonballSpawn;

	private Animator powerAnim;
	
	public Sprite Push_button;
	private Camera GUICamera;

	private SpriteRenderer cannonHead;
	private SpriteRenderer FaceSpr;
	private SpriteRenderer HeadSpr;
	
	private SpriteRenderer boom_button;

	private bool gameFinish;
	private bool readyToShot;
	private bool Add_diamonds;
	private bool Show_PickedDiamonds;

	private bool HeadHitPlayed;
	private bool exitingMenu;
	
	
	public Sprite injuredFace;
	public Sprite injuredHead;

	private int Diamonds;
	private DailySoundManager SoundManager;

	public ParticleSystem CannonSmoke;
	public GameObject CannonSmokeObj;

	public TextMesh diamonds_pick;
	private int counting_diamonds; 
	
	public GameObject ResultWindow;
	public GameObject ExitWindow;
	public GameObject BoomButton;
	public GameObject ResultWindowNoGEMs;
	public GameObject ResultWindowGEMs;

    public GameObject BlinkingButton;

	public TextMesh currentPremiumCredits;

	void Awake ()
	{
		Translatable.Init ();	
	}
	
	// Use this for initialization
	void Start () {
		// Hack fills the localized title and intro texts, so Translatable.Init in Awake must have
		// run first.
		Hack ();
		CurtainPanel.instance.Toggle();
		SoundManager = GameObject.Find ("SoundManager").GetComponent<DailySoundManager>();
		currentPremiumCredits.text = PlayerProgression.PremiumCredits.ToString();

		cannonHead = GameObject.Find ("pipe/head").GetComponent<SpriteRenderer>();
		GUICamera = GameObject.Find ("GUI Camera").GetComponent<Camera> ();
		
		// The pipe and spawn point are looked up under this object's own name, so these child
		// names must stay in the hierarchy.
		cannonpipe = GameObject.Find (gameObject.name + "/pipe");
		cannonballSpawn = GameObject.Find (gameObject.name + "/pipe/CannonballSpawn").GetComponent<Transform>();
		// readyToShot stays false until setCameraTargetCannon runs 4 s later, so the button cannot
		// fire before then.
		Invoke ("setCameraTargetCannon", 4f);
	}

	private void Hack()
	{
        GameObject.Find("Daily Bonus Text").GetComponent<TextMesh>().text = Translatable.GetTranslation("Common.DailyChallenge", false);
        GameObject.Find("Introduction Text").GetComponent<TextMesh>().text = Translatable.GetTranslation("DailyChallenge.CannonInfo", false);
    }
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0)) {
			// A zero-length ray cast from the tap's world point on the GUI camera returns the
			// collider under the finger.
			RaycastHit2D hit = Physics2D.Raycast(GUICamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
		
			if(hit.collider != null) {	
				// Fires only when no cannonball exists yet, the cannon is armed, the tapped
				// collider's parent is Boom_button and the exit dialog is closed.
				if(GameObject.Find("CannonBall(Clone)") == null
				&& readyToShot
				&& hit.collider.transform.parent.name.Equals("Boom_button") && !ExitWindow.activeSelf) {					
                    
                    boom_button.sprite = Push_button;
					BlinkingButton.SetActive(false);
		            hideCannonHead();
					
	
					if(LauncherManager.Instance == null)
					{
						cannonballPrefab = Resources.Load ("Episodes/Bonus/Cannonball") as GameObject;
					}
	
					CannonSmokeObj.SetActive(true);
					CannonSmoke.Play();

					GameObject cannonball = Instantiate (cannonballPrefab, cannonballSpawn.position, new Quaternion(cannonpipe.transform.rotation.x, cannonpipe.transform.rotation.y, cannonpipe.transform.rotation.z - 1f, cannonpipe.transform.rotation.w)) as GameObject;
		           
		            

		            // The impulse is 120 × 0.58 = 69.6 along the spawn point's right axis.
		            cannonball.GetComponentInChildren<Rigidbody2D> ().rigidbody2D.AddForce(cannonballSpawn.right*120f*POWER_SETUP, ForceMode2D.Impulse);				
					GameObject.Find("Main Camera").GetComponent<SmoothCameraDailyBonus>().setNewTarget(GameObject.Find("Head/cameraPoint").transform);
		            readyToShot = false;
                    SoundManager.PlayCannonBoom();
                    
                    // InjurePlayer uses these cached renderers. They are found by the clone name,
                    // so a shot must be fired before InjurePlayer is called.
                    FaceSpr = GameObject.Find ("CannonBall(Clone)/Head/Face").GetComponent<SpriteRenderer>();
		            HeadSpr = GameObject.Find ("CannonBall(Clone)/Head").GetComponent<SpriteRenderer>();
				}
				else if(hit.collider.name.Equals("yes_button"))
			    {
					// Confirms leaving: the curtain closes and the menu loads after 0.75 s.
					// Disabling the collider keeps a second tap from starting another load.
					GameInfo.NextScene = Enums.Scene.Menu;
					CurtainPanel.instance.Toggle();
					hit.collider.enabled = false;
					Invoke ("LoadMenu", 0.75f);
				}
				else if(hit.collider.name.Equals("no_button"))
				{
					ExitWindow.SetActive(false);
				}
			}
		
		}	

		if(Input.GetKeyUp(KeyCode.Escape)) {
			// Escape opens the dialog only while aiming and closes it at any other time.
			if(!ExitWindow.activeSelf && readyToShot)
			{
				ExitWindow.SetActive(true);					
			}
			else
			{
				ExitWindow.SetActive(false);					
			}
				
			// Once results are shown, Escape leaves for the menu, and exitingMenu makes later
			// presses do nothing.
			if(ResultWindow.activeSelf && !exitingMenu)
			{
				exitingMenu = true;
				GameInfo.NextScene = Enums.Scene.Menu;
				CurtainPanel.instance.Toggle();
				Invoke ("LoadMenu", 0.75f);
			}
		}


		// Second phase: the shown balance starts at the old value while PremiumCredits already
		// includes the diamonds. Each frame moves one diamond across until the two match.
		if(Add_diamonds == true)
		{

			if(int.Parse(currentPremiumCredits.text) < PlayerProgression.PremiumCredits)
			{
				currentPremiumCredits.text = (int.Parse(currentPremiumCredits.text)+ 1).ToString() ;
				SoundManager.PlayPickDiamond();
				counting_diamonds--;
				// Shows the diamonds still to count: with 5 picked, the first frame shows "+ 4".
				diamonds_pick.text = "+ " + counting_diamonds.ToString();
			}
			else
			{
				// Snaps to the stored total and stops, which also covers a balance that already
				// matched.
				currentPremiumCredits.text = PlayerProgression.PremiumCredits.ToString();
				SoundManager.PlayPickDiamond();
				diamonds_pick.text = "+ " + "0";
				counting_diamonds  = 0;
				Add_diamonds = false ;
			}
			

		}
		
		// First phase: the label climbs by one per frame from 0 to Diamonds, then addDiamonds
		// starts the second phase 1 s later.
		if(Show_PickedDiamonds == true)
		{
			SoundManager.PlayPickDiamond();
			if(counting_diamonds < Diamonds)
			{
				counting_diamonds++;
				diamonds_pick.text = "+ " + counting_diamonds.ToString();
			}
			else
			{
				diamonds_pick.text = "+ " + Diamonds.ToString();
				Show_PickedDiamonds = false;
				SoundManager.PlayPickDiamond();
				counting_diamonds = Diamonds;
				Invoke("addDiamonds", 1f);
			}
		}
			
	}

	private void setCameraTargetCannon()
    {		
		// The button's renderer is found only after BoomButton is activated, because
		// GameObject.Find skips inactive objects.
		GameObject.Find("Main Camera").GetComponent<SmoothCameraDailyBonus>().setNewTarget(GameObject.Find("Cannon/CameraSpot").GetComponent<Transform>());
		readyToShot = true;
		BoomButton.SetActive (true);
	    boom_button = GameObject.Find("Boom_button/button").GetComponent<SpriteRenderer>();
	}

	public void pickDiamond(GameObject pickedDiamond)
	{
		// Each diamond counts only once, because its collider is disabled right after the pick.
		Diamonds++;
		pickedDiamond.GetComponentInChildren<ParticleSystem>().Play();
		pickedDiamond.GetComponent<CircleCollider2D>().enabled = false;
		pickedDiamond.GetComponent<SpriteRenderer>().enabled = false;
		SoundManager.PlayPickDiamond();
	}	  
	
	/// <summary>
	/// Runs once; later calls from other body parts or the net are ignored. Diamonds picked during
	/// the 3 s delay still turn the no-gems window into the gems window, which credits them.
	/// </summary>
	public void GameFinish()
	{
		if(!gameFinish)
		{
			gameFinish = true;
			
			if(Diamonds > 0)
			{
				Invoke ("showResultWindowWithGEMs", 3f);
			}
			else
			{
				Invoke ("showResultNoGEMsWindow", 3f);
			}
			
			// The event reports the count at finish time, so diamonds picked during the 3 s delay
			// are not included.
			AnalyticsServices.Instance.CustomEvent("daily_bonus", new System.Collections.Generic.Dictionary<string, object> { {"collected_gems", Diamonds} });    
		}
	}


	private void hideCannonHead()
	{
		cannonHead.enabled = false;
	}

	
	public void InjurePlayer()
	{								
		FaceSpr.sprite = injuredFace;
		HeadSpr.sprite = injuredHead;	
	}

	public bool isCannonReadyToShot()
	{
		return readyToShot;
	}

	private void showResultWindowWithGEMs()
	{
		ResultWindow.SetActive(true);
		SoundManager.PlayWindowShow();
		ResultWindowGEMs.SetActive(true);
		BoomButton.SetActive(false);
		
		setCurrentPremiumCredits();
	}

	private void showResultNoGEMsWindow()
	{
		if (Diamonds > 0) { showResultWindowWithGEMs(); return; }
		ResultWindow.SetActive(true);
		SoundManager.PlayWindowShow();
		ResultWindowNoGEMs.SetActive(true);
		BoomButton.SetActive(false);
	}

	private void setCurrentPremiumCredits()
	{
		// The credits are stored at once. The counter on screen catches up only through Update's
		// two phases, which start 1 s later.
		PlayerProgression.PremiumCredits += Diamonds;
		Invoke ("showPickedDiamonds", 1f);
	}

	private void addDiamonds()
	{
		
		Add_diamonds = true;
		
	}

	private void showPickedDiamonds()
	{
		Show_PickedDiamonds = true;
	}
	
	private void LoadMenu()
	{
		GameInfo.PreviousWindow = Enums.Window.Daily;
		Application.LoadLevel(Constants.PRELOADER_SCENE);
	}
	
	public void PlayHeadHitSound(float force)
	{
		// The first head hit plays at volume 1. Later hits use the force from the ball.
		if(!HeadHitPlayed)
		{
			SoundManager.PlayHeadHitEffect(1f);
			HeadHitPlayed = true;
		}
		else
		{
			SoundManager.PlayHeadHitEffect(force);
		}
	}
	
	public void PlayRopeBreakSound()
	{
		SoundManager.PlayRope();
	}
	
}
