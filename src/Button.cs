/*
 * Turns a sprite with a 2D box collider into a menu button: pressing squashes and tints its
 * sprite, releasing restores it, and a release on the button runs the action chosen by the
 * collider's tag. Press, drag and release state is shared with MenuEvents through its static
 * MouseWP, OldMouseWP and IsScrolling fields and its instance's PressedButton. OnMouseDown records
 * where the drag starts, Update turns a touch drag past a small threshold into scrolling, and
 * OnMouseUpAsButton then skips the tag action so a scroll gesture does not also press the button.
 * Most tag branches log the press to analytics, hand off to a MenuEvents handler and end with one
 * click sound, which some handlers replace through a ref argument.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

/// <summary>
/// Unity sends the OnMouse callbacks only to objects with a collider, so every Button is given a
/// BoxCollider2D to receive its presses.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class Button : MonoBehaviour {

	//UI Button Rescale
	public GameObject ButtonSpriteObject; //Note this is optional depend on the prefab.

	/// <summary>
	/// Backing field for Disabled; the collider state matters more than this flag, because it is
	/// what stops the mouse callbacks.
	/// </summary>
	private bool _disabled = false;

	public string EpisodeName = string.Empty;
	/// <summary>
	/// Picks which axis Update measures a drag along; any value other than Vertical measures along
	/// x.
	/// </summary>
	public Enums.ScrollDirection ScrollDirection;
	public bool Selected;
	/// <summary>
	/// When true, a press scales the sprite object's y to 80 percent and a release restores it.
	/// </summary>
	public bool Rescale = true;
	/// <summary>
	/// When true and the sprite object has a SpriteRenderer, a press tints it with
	/// Constants.FADE_COLOR and a release sets it back to white.
	/// </summary>
	public bool Recolor = true;
	/// <summary>
	/// Only Scrollable buttons are checked in Update for a drag that turns into scrolling.
	/// </summary>
	public bool Scrollable;
	/// <summary>
	/// Passed to the credits and premium credits handlers when those buttons are released.
	/// </summary>
	public int Parameter;

	/// <summary>
	/// Passed to the gem, fuel, reclaim and buy-part handlers; fuel buttons expect a ShopItem here,
	/// and any other type reaches the handler as null through the as cast.
	/// </summary>
	public Component ComponentParameter { get; set; }
	/// <summary>
	/// Passed with ComponentParameter to the reclaim handler.
	/// </summary>
	public object ObjectParameter { get; set; }

	public bool Disabled {
		
		get{
		
			return _disabled;		
		}
		set{
		
			_disabled = value;
			// Turning the collider off is what makes a disabled button ignore presses, since no
			// collider means no OnMouse callbacks.
			var collider2D = gameObject.GetComponent<BoxCollider2D>();
			if(collider2D != null){
				collider2D.enabled = !value;
			}
		}	
	}
	/// <summary>
	/// Set on press and cleared by Reset or once a drag passes the scroll threshold; OnMouseEnter
	/// and OnMouseExit react only while it is set.
	/// </summary>
	bool isDragging = false;
	//originalSize is our original scale
	Vector3 originalSize = new Vector3();
	//currentSize is the size we change to when we click the button
	Vector3 currentSize = new Vector3();

	Vector2 originalPosition = new Vector2();
	Vector2 newPosition = new Vector2();


	/// <summary>
	/// Picks the sprite object and stores its rest scale, which every release restores.
	/// </summary>
	void Start (){

		if (ButtonSpriteObject == null)
		{
			var spriteRenderer = gameObject.GetComponentInChildren<SpriteRenderer> ();
			if (spriteRenderer != null)
				ButtonSpriteObject = spriteRenderer.gameObject;

		}
		// A placeholder object keeps ButtonSpriteObject non-null so the transform calls in the
		// mouse handlers can run.
		if (ButtonSpriteObject == null) {
			ButtonSpriteObject = new GameObject();
			ButtonSpriteObject.name = "SpurdoButton";
		}
		originalSize = ButtonSpriteObject.transform.localScale;

	}

	private bool HasSpriteRenderer(GameObject o){
	
		if(o != null && o.GetComponent<SpriteRenderer>() != null) return true;	
		return false;	
	}

	
	private GameObject pressedButton;
	/// <summary>
	/// Signed distance from dragStart along the scroll axis, in world units.
	/// </summary>
	private float distanceScrolled = 0.0f;
	void Update () {
		// Only the first touch is read, so a drag done with a mouse and no touches is never
		// measured here.
		if (Scrollable && isDragging && Input.touchCount > 0) {
			Vector2 touchPos = Input.GetTouch(0).position;
			MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(touchPos);
			// Example for a horizontal button: a press at x 1.00 and a touch now at x 1.10 give
			// 0.10, which passes the 0.075 check below and starts scrolling.
			switch(ScrollDirection){
				case Enums.ScrollDirection.Horizontal:
					distanceScrolled = MenuEvents.MouseWP.x - dragStart.x;
					break;
				case Enums.ScrollDirection.Vertical:
					distanceScrolled = MenuEvents.MouseWP.y - dragStart.y;
					break;
				default: 
					distanceScrolled = MenuEvents.MouseWP.x - dragStart.x;
					break;
			}
			// Keeps MenuEvents' previous pointer position in step with the current one after each
			// measured frame.
			MenuEvents.OldMouseWP = MenuEvents.MouseWP;
			
			// Crossing the threshold in either direction ends the press state; IsScrolling then
			// makes OnMouseUpAsButton skip the action and keeps OnMouseEnter from pressing again
			// until Reset clears it.
			if(Mathf.Abs(distanceScrolled) > 0.075f)
			{
				isDragging = false;
				MenuEvents.IsScrolling = true;
			}

		}

	}
	
	/// <summary>
	/// World point of the press, the origin that Update measures drag distance from.
	/// </summary>
	Vector2 dragStart = Vector2.zero;

	void OnMouseDown ()
	{
			// Marks this object as the one being held, which OnMouseEnter and OnMouseExit check
			// before changing the sprite.
			MenuEvents.instance.PressedButton = this.gameObject;
			dragStart = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			isDragging = true;

			// The pressed scale is built from the stored rest scale, so a rest scale of (1, 1, 1)
			// gives (1, 0.8, 1).
			currentSize.Set (originalSize.x, originalSize.y, originalSize.z);
			currentSize.y *= 0.8f;
			
			if(Rescale)
				ButtonSpriteObject.transform.localScale = currentSize;
			
			// Buttons whose sprite object has no SpriteRenderer skip the tint and only rescale.
			if(Recolor && ButtonSpriteObject.GetComponent<SpriteRenderer>() != null)
				ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Constants.FADE_COLOR;

	}

	/// <summary>
	/// Runs on any release, on or off the button, and undoes the press look and the shared press
	/// state.
	/// </summary>
	void OnMouseUp ()
	{
		// Clears drag and scroll state first so the next press starts at zero distance.
		Reset();
		MenuEvents.OldMouseWP = MenuEvents.MouseWP;
		
		MenuEvents.instance.PressedButton = null;
		
		if(Rescale)
			ButtonSpriteObject.transform.localScale = originalSize;
		
		if(Recolor && ButtonSpriteObject.GetComponent<SpriteRenderer>() != null)
			ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Color.white;

		
	}

	
	/// <summary>
	/// Brings back the pressed look when the held pointer comes back over the button after leaving
	/// it.
	/// </summary>
	void OnMouseEnter ()
	{

		//if the gamebject is the one pressed
		if (isDragging && MenuEvents.instance.PressedButton == gameObject && currentSize == originalSize && !MenuEvents.IsScrolling) {
			
			// The rest scale is read again from the transform, which OnMouseExit has just put back
			// when Rescale is on.
			originalSize = ButtonSpriteObject.transform.localScale;
			
			currentSize.Set (originalSize.x, originalSize.y, originalSize.z);
			currentSize.y *= 0.8f;
			
			if(Rescale)
				ButtonSpriteObject.transform.localScale = currentSize;
			
			if(Recolor && ButtonSpriteObject.GetComponent<SpriteRenderer>() != null)
				ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Constants.FADE_COLOR;

		}

	}

	/// <summary>
	/// While the button is held, moving off it restores the rest look without cancelling the press.
	/// </summary>
	void OnMouseExit ()
	{
		if (isDragging && MenuEvents.instance.PressedButton == gameObject) {

			if(Rescale)
				ButtonSpriteObject.transform.localScale = originalSize;

			// Setting currentSize back to the rest scale lets OnMouseEnter squash the sprite again
			// on return.
			currentSize = originalSize;

			if(Recolor && ButtonSpriteObject.GetComponent<SpriteRenderer>() != null)
				ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Color.white;

		}
	}
	
	
	//This gets activated when you lift your finger ON the button
	void OnMouseUpAsButton ()
	{

		// Restores the rest look before acting, the same way OnMouseUp does.
		if (ButtonSpriteObject != null) {
			
			if(Rescale)
				ButtonSpriteObject.transform.localScale = originalSize;
			
			if(Recolor && ButtonSpriteObject.GetComponent<SpriteRenderer>() != null)
				ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Color.white;
			
		}

		//if we are not scrolling activate the button
		if (!MenuEvents.IsScrolling) {
			
			// Sound played at the end unless a branch below, or a handler through a ref argument,
			// picks another one.
			Enums.UISounds currentSound = Enums.UISounds.Default;
			
			// The tag on the button's collider picks the action; the first tag that matches wins,
			// and a tag with no branch only plays the default click.
			if (collider2D.CompareTag ("play_button")) {
				
				AnalyticsUI.Instance.ButtonPress("play_button");
				
				currentSound = Enums.UISounds.Curtain;
				MenuEvents.instance.OnPlayButtonClicked(gameObject);

			}  else if (collider2D.CompareTag ("close_button")) {

				AnalyticsUI.Instance.ButtonPress("close_button");

				MenuEvents.instance.OnCloseButtonClick (transform.parent.gameObject);
				// A button whose name contains this text closes its grandparent as well as its
				// parent.
				if (collider2D.gameObject.name.Contains("Take A Break Button")) {
					MenuEvents.instance.OnCloseButtonClick (transform.parent.parent.gameObject);

				} 

			} else if (collider2D.CompareTag ("options_button")) {

				AnalyticsUI.Instance.ButtonPress("options_button");

				MenuEvents.instance.OnOptionsButtonClick();
				
			} else if (collider2D.CompareTag ("checkpoint_button")) {

				AnalyticsUI.Instance.ButtonPress("checkpoint_button");

				MenuEvents.instance.CheckCheckpointButtonClick(gameObject);
				
			} else if (collider2D.CompareTag ("next_button")) {

				AnalyticsUI.Instance.ButtonPress("next_button");

				// Handlers that take currentSound by ref may replace the sound played at the end.
				MenuEvents.instance.OnNextButtonClick(ref currentSound);
				
			} else if (collider2D.CompareTag ("previous_button")) {
				
				AnalyticsUI.Instance.ButtonPress("previous_button");
				
				MenuEvents.instance.OnPreviousButtonClick();
				
			} else if (collider2D.CompareTag ("shop_button")) {
				
				AnalyticsUI.Instance.ButtonPress("shop_button");
				
				MenuEvents.instance.OnShopButtonClick(transform.parent.gameObject);
				
			} else if (collider2D.CompareTag ("next_flag_button")) {
				
				AnalyticsUI.Instance.ButtonPress("next_flag_button");
				
				MenuEvents.instance.OnNextFlagButtonClick();
				
			} else if (collider2D.CompareTag ("previous_flag_button")) {
				
				AnalyticsUI.Instance.ButtonPress("previous_flag_button");
				
				MenuEvents.instance.OnPreviousFlagButtonClick();	

			} else if (collider2D.CompareTag ("sfx_button")) {
				
				AnalyticsUI.Instance.ButtonPress("sfx_button");
				
				MenuEvents.instance.OnSFXButtonClick(gameObject);
				
			} else if (collider2D.CompareTag ("music_button")) {
				
				AnalyticsUI.Instance.ButtonPress("music_button");
				
				MenuEvents.instance.OnMusicButtonClick(gameObject);

			} else if (collider2D.CompareTag ("gore_button")) {
				
				AnalyticsUI.Instance.ButtonPress("gore_button");
				
				MenuEvents.instance.OnGoreButtonClick(gameObject);

			}else if (collider2D.CompareTag ("gore_map_button")) {
				
				AnalyticsUI.Instance.ButtonPress("gore_map_button");
				
				MenuEvents.instance.OnGoreMapButtonClick();
			
			}else if (collider2D.CompareTag ("gore_map_yes_button")) {
				
				AnalyticsUI.Instance.ButtonPress("gore_map_button");
				
				MenuEvents.instance.OnGoreMapYesButtonClick();
				
			}else if (collider2D.CompareTag ("gore_map_no_button")) {
				
				AnalyticsUI.Instance.ButtonPress("gore_map_button");
				
				MenuEvents.instance.OnGoreMapNoButtonClick();
				
			}else if (collider2D.CompareTag ("exit_button")) {
				
				AnalyticsUI.Instance.ButtonPress("exit_button");

				MenuEvents.instance.OnExitButtonClick(transform.parent.gameObject);

			} else if (collider2D.CompareTag ("more_games_button")) {
				
				AnalyticsUI.Instance.ButtonPress("more_games_button");
				
				Application.OpenURL ("market://search?q=pub:Bellaria Games");
				
			} else if (collider2D.CompareTag ("privacy_button")) {
				
				AnalyticsUI.Instance.ButtonPress("privacy_button");

				Application.OpenURL ("http://game-site.example/privacypolicy.html");
				
			} else if (collider2D.CompareTag ("team_button")) {
				
				AnalyticsUI.Instance.ButtonPress("team_button");

				Application.OpenURL ("http://game-site.example/credits.html");	
			
			} else if (collider2D.CompareTag ("google_play_button")) {
			
				MenuEvents.instance.OnGooglePlayButtonClicked();					

			} else if (collider2D.CompareTag ("credits_button")) {
				
				AnalyticsUI.Instance.ButtonPress("credits_button");
				
				// GetComponent<Button> returns a Button on this object, which is this one when it
				// is the only Button there.
				MenuEvents.instance.OnCreditButtonClick(gameObject.GetComponent<Button>().Parameter);	

			} else if (collider2D.CompareTag ("premium_credits_button")) {
				
				// Only the button with this exact name passes no item; others look up their item
				// through IAPItems on the grandparent.
				if (collider2D.gameObject.name != "Secret Buy Gems Button")
				{
					MenuEvents.instance.OnPremiumCreditButtonClick(gameObject.GetComponent<Button>().Parameter,transform.parent.parent.GetComponent<IAPItems>() .GetPurchasableItem(transform));	
				}else{
					MenuEvents.instance.OnPremiumCreditButtonClick(gameObject.GetComponent<Button>().Parameter,null);
				}
				
				AnalyticsUI.Instance.ButtonPress("premium_credits_button");
				
			} else if(collider2D.CompareTag("car_button")) {

				AnalyticsUI.Instance.ButtonPress("car_button");

				// The CarItem on this same object tells the handler which car was chosen.
				MenuEvents.instance.OnCarButtonClick(gameObject.GetComponent<CarItem>(), ref currentSound);

			} else if(collider2D.CompareTag("garage_button")) {
				
				AnalyticsUI.Instance.ButtonPress("garage_button");

				currentSound = Enums.UISounds.Splitter;
				MenuEvents.instance.OnGarageButtonClick();
				
			} else if(collider2D.CompareTag("upgrade_button")) {
				
				AnalyticsUI.Instance.ButtonPress("upgrade_button");
				MenuEvents.instance.OnUpgradeButtonClick(gameObject.GetComponent<UpgradeItem>(), ref currentSound);
				
				// The shop tutorial moves on only when it is waiting at the Tuning step.
				if(!PlayerProgression.ShopTutorialCompleted && GameInfo.TutorialShop == Enums.TutorialShopState.Tuning){
					
					TutorialShopManager.instance.ChangeState ();
				}
			}
			else if(collider2D.CompareTag("freakstuff_button")) {
				
				AnalyticsUI.Instance.ButtonPress("freakstuff_button");

				MenuEvents.instance.OnFreakStuffButtonClick(gameObject.GetComponent<FreakShopItem>() ,ref currentSound);
				
				// As with the Tuning step above, the shop tutorial moves on here only while it
				// waits at the Helmet step.
				if(!PlayerProgression.ShopTutorialCompleted && GameInfo.TutorialShop == Enums.TutorialShopState.Helmet){
					
					TutorialShopManager.instance.ChangeState ();
				}
				
			} else if(collider2D.CompareTag("car_tab")) {
				
				AnalyticsUI.Instance.ButtonPress("car_tab_button");

				currentSound = Enums.UISounds.Tab;
				MenuEvents.instance.TabButtonClick(Enums.Tab.Car);
				
			} else if(collider2D.CompareTag("character_tab")) {
				
				AnalyticsUI.Instance.ButtonPress("character_tab_button");
				
				currentSound = Enums.UISounds.Tab;
				MenuEvents.instance.TabButtonClick(Enums.Tab.Character);
				
			} else if(collider2D.CompareTag("freak_tab")) {
				
				AnalyticsUI.Instance.ButtonPress("freak_tab_button");
				
				currentSound = Enums.UISounds.Tab;

				MenuEvents.instance.TabButtonClick(Enums.Tab.FreakStuff);
				
				// The tab click moves the shop tutorial on only while it waits at the FreakShop
				// step.
				if(!PlayerProgression.ShopTutorialCompleted && GameInfo.TutorialShop == Enums.TutorialShopState.FreakShop){
					
					TutorialShopManager.instance.ChangeState ();
				}
				
			} else if(collider2D.CompareTag("upgrade_tuning_button")) {
				
				AnalyticsUI.Instance.ButtonPress("upgrade_tuning_button");
				
				currentSound = Enums.UISounds.Splitter;
				MenuEvents.instance.OnGoToGarageButtonClick();
				
			} else if(collider2D.CompareTag("upgrade_play_button")) {
				
				AnalyticsUI.Instance.ButtonPress("play_checkpoint_button");
				
				MenuEvents.instance.OnPlayAnywayButtonClick(gameObject);
				
			} else if(collider2D.CompareTag("play_checkpoint_button")) {
				
				AnalyticsUI.Instance.ButtonPress("play_checkpoint_button");
				
				MenuEvents.instance.OnPlayCheckpointButtonClick(ref currentSound);
				
			} else if(collider2D.CompareTag("stats_button")) {
				
				AnalyticsUI.Instance.ButtonPress("stats_button");
				
				MenuEvents.instance.OnStatsButtonClick();
				
			}else if(collider2D.CompareTag("mask")) {

				AnalyticsUI.Instance.ButtonPress("mask_button");
				
				MenuEvents.instance.OnCloseButtonClick(this.transform.parent.gameObject);
				
			} else if(collider2D.CompareTag("fuel_button")) {
				
				AnalyticsUI.Instance.ButtonPress("fuel_button");
				
				currentSound = Enums.UISounds.Gasoline;
				MenuEvents.instance.OnFuelButtonClick();
				
			} else if(collider2D.CompareTag("extra_levels_open_button")) {
				
				AnalyticsUI.Instance.ButtonPress("extra_levels_open_button");
				
				MenuEvents.instance.OnExtraLevelsToggleClicked();
				
			} else if(collider2D.CompareTag("extra_levels_close_button")) {
				
				AnalyticsUI.Instance.ButtonPress("extra_levels_close_button");
				
				MenuEvents.instance.OnExtraLevelsToggleClicked();
				
			} else if(collider2D.CompareTag("extra_levels_notification_button")) {
				
				AnalyticsUI.Instance.ButtonPress("extra_levels_notification_button");
				
				// Only EndlessButton instances carry an Episode, so plain buttons with this tag do
				// nothing beyond the analytics call.
				if(this is EndlessButton)
					MenuEvents.instance.OnExtraLevelsNotificationClicked(gameObject.GetComponent<EndlessButton>().Episode.ToString());
				
			} else if(collider2D.CompareTag("extra_levels_notification_close_button")) {
				
				AnalyticsUI.Instance.ButtonPress("extra_levels_notification_close_button");
				
				MenuEvents.instance.OnExtraLevelsNotificationCloseClicked();
				
			} else if(collider2D.CompareTag("game_center_button")) {

				// When already connected, pending achievements are sent; otherwise the cloud
				// services are started first, and the achievements UI is shown in both cases.
				if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
				{
					MenuEvents.instance.ReclaimAchievementsToSendForGooglePlay();
					
				}else{
					CloudPlayServices.instance.Init(true);
				}
			
				CloudPlayServices.instance.ShowAchievementsUI();
				
			} else if (collider2D.CompareTag ("daily_challenge_button")) {
				
				// The spin wheel button returns at once, so for it neither the click sound nor
				// Reset below runs.
				if (collider2D.gameObject.name.Contains("Spin"))
				{
					MenuEvents.instance.OnSpinWheelClicked();
					return;
					
				}else{
				
					DateTime nextChallengeTime;
					// If nothing is stored or the text does not parse, TryParse leaves
					// DateTime.MinValue, so the first ever press always counts as ready.
					DateTime.TryParse(PlayerPrefs.GetString("NextDailyChallenge"), out nextChallengeTime);
					if (DateTime.Now.CompareTo(nextChallengeTime) > 0)  
					{
						Debug.Log("Daily");
						// The next challenge opens one day after this press, and that time is
						// saved straight away so a restart cannot skip the wait.
						nextChallengeTime = DateTime.Now.AddDays(1);
						PlayerPrefs.SetString("NextDailyChallenge", nextChallengeTime.ToString());
						PlayerPrefs.Save();
						MenuEvents.instance.OnDailyChallengeButtonClicked();
						// The reminder fires after the seconds left until nextChallengeTime, about
						// 86400 for a one-day wait.
						LocalNotificationService.Instance.ScheculeLocalNotification((int)Enums.NotificationType.DailyChallenge, Constants.GAME_TITLE, "Daily Challenge is ready to launch!", (int)nextChallengeTime.Subtract(DateTime.Now).TotalSeconds);
						Debug.Log(nextChallengeTime.Subtract(DateTime.Now).TotalSeconds + " To next daily open");
						// Hides the parent panel that holds this button once the challenge has
						// started.
						transform.parent.gameObject.SetActive(false);		
						
					}else{
						
						Debug.Log("Not Ready yet" + nextChallengeTime.Subtract(DateTime.Now).Seconds);
					}
					
					// Logged both when the challenge opens and when it is not ready yet.
					AnalyticsUI.Instance.ButtonPress("daily_challenge_button");	
				}
			} else if (collider2D.CompareTag("use_gems_button")) {
				AnalyticsUI.Instance.ButtonPress("use_gems_button");
			
				// The handler's return value becomes the sound played below.
				currentSound = MenuEvents.instance.OnUseGemsButtonClicked(ComponentParameter);
				
			}else if(collider2D.CompareTag("watch_store_reward_ad")){
				DateTime timeToWatchAgain;
				// Same stored-time check as the daily challenge: a missing or unreadable value
				// means the reward ad can be shown now.
				DateTime.TryParse(PlayerPrefs.GetString("NextStoreRewardAd"), out timeToWatchAgain);
				if (Advertisement.isReady("noSkipAd"))
				{
					if (DateTime.Now.CompareTo(timeToWatchAgain) > 0)
					{
						Debug.Log("Trying to show add!");
						// The callback runs later, when the ad ends, so it plays its own sound
						// instead of relying on the one played at the end of this method.
						var options = new ShowOptions { pause = true, resultCallback = result => {
							
							Debug.Log("result: " + result.ToString());
							// Only a finished ad pays; after a failed or skipped one the reward
							// can be tried again at once.
							if (result != ShowResult.Finished) return;
							// A finished ad pays 5000 credits, refreshes the shown stats and saves
							// player data at once.
							PlayerProgression.Credits +=5000;
							UIManagerMenu.instance.UpdateStats();
							BellariaUtils.SavePlayerData();
							MenuEvents.instance.ADWatched();
							// The next reward ad is allowed 5 minutes after this one finishes.
							timeToWatchAgain = DateTime.Now.AddMinutes(5);
							PlayerPrefs.SetString("NextStoreRewardAd", timeToWatchAgain.ToString());
							PlayerPrefs.Save();
							currentSound = Enums.UISounds.CashRegister;
							MenuEvents.instance.PlayClickSound(currentSound);
							// Hides the ad reward character once the reward has been given.
							UIManagerMenu.instance.AdRewardGuy.SetActive(false);
						}};
						Advertisement.Show("noSkipAd", options);
					}
					
				}
			}else if (collider2D.CompareTag("fuel_refill_button")) {
				
				
				// The component must be a ShopItem; any other type reaches the handler as null.
				MenuEvents.instance.OnBuyRefillFuelClicked(ComponentParameter as ShopItem, ref currentSound);
				
				
				
			} else if(collider2D.CompareTag("watch_ad_button")) {
				
				AnalyticsUI.Instance.ButtonPress("watch_ad_button");

				DateTime timeToWatchAgain;
				// Cooldown for the fuel ad, stored under its own key apart from the store reward
				// ad's.
				DateTime.TryParse(PlayerPrefs.GetString("NextAdWatch"), out timeToWatchAgain);
				Debug.Log("Watch ad button pressed");
				if (Advertisement.isReady("noSkipAd"))
				{
					if (DateTime.Now.CompareTo(timeToWatchAgain) > 0){
						
						Debug.Log("Trying to show add!");
						var options = new ShowOptions { pause = true, resultCallback = result => {
							
							Debug.Log("result: " + result.ToString());
							if (result != ShowResult.Finished) return;
							// A finished ad refills fuel to MaxFuel, and the next watch is allowed 12
							// hours later.
							PlayerProgression.Fuel = PlayerProgression.MaxFuel;
							MenuEvents.instance.ADWatched();
							timeToWatchAgain = DateTime.Now.AddHours(12);
							PlayerPrefs.SetString("NextAdWatch", timeToWatchAgain.ToString());
							PlayerPrefs.Save();
							// With fuel full, the pending refill reminder is cancelled.
							LocalNotificationService.Instance.CancelScheculedLocalNotification((int)Enums.NotificationType.Refilled);
						}};
						Advertisement.Show("noSkipAd", options);
						
					}else{
						
						Debug.Log("Not Ready yet" + timeToWatchAgain.Subtract(DateTime.Now).Seconds);
					}
				}else{
					
					// Reached when no ad is ready; the cooldown is not checked on this path.
					Debug.Log("Not Ready yet" + timeToWatchAgain.Subtract(DateTime.Now).Seconds);
				}
				
			} else if(collider2D.CompareTag("facebook_button")) {
				
				AnalyticsUI.Instance.ButtonPress("facebook_button");
				
				MenuEvents.instance.OnFacebookLikeButtonClicked(gameObject);
				
			} else if(collider2D.CompareTag("achievements_tab_button")) {
				
				MenuEvents.instance.OnAchievementsTabClicked();
				
			} else if(collider2D.CompareTag("stats_tab_button")) {
				
				MenuEvents.instance.OnStatsTabClicked();
				
			} else if(collider2D.CompareTag("options_tab_button")) {
				
				MenuEvents.instance.OnOptionsTabClicked();
				
			} else if(collider2D.CompareTag("services_tab_button")) {
				
				MenuEvents.instance.OnServicesTabClicked();
				
			} else if(collider2D.CompareTag("credits_tab_button")) {
				
				MenuEvents.instance.OnCreditsTabClicked();	
						
			} else if(collider2D.CompareTag("reclaim_button")) {
				
				MenuEvents.instance.OnReclaimButtonClicked(ObjectParameter, ComponentParameter);
				currentSound = Enums.UISounds.CashRegister;
			
			} else if(collider2D.CompareTag("buy_shot_button")) {
				
				MenuEvents.instance.OnBuyShotButtonClicked(ComponentParameter, ref currentSound);
			
			} else if(collider2D.CompareTag("buy_grip_button")) {
				
				MenuEvents.instance.OnBuyGripButtonClicked(ComponentParameter, ref currentSound);
				
			} else if(collider2D.CompareTag("buy_spring_button")) {
				
				MenuEvents.instance.OnBuySpringButtonClicked(ComponentParameter, ref currentSound);			
				
			} else if(collider2D.CompareTag("connect_facebook_button") ) {
				
				MenuEvents.instance.OnFacebookButtonClicked();	
				// Until the reward flag is stored as nonzero, an extra click sound plays here
				// besides the one at the end.
				int isFacebookRewardClaimed = PlayerPrefs.GetInt("isFacebookRewardClaimed", 0);
				if (isFacebookRewardClaimed == 0)
				{
					currentSound = Enums.UISounds.Default;
					MenuEvents.instance.PlayClickSound(currentSound);
				}
			} else if(collider2D.CompareTag("unlimited_fuel_button") ) {
				
				MenuEvents.instance.OnBuyUnlimitedFuelClicked(ComponentParameter as ShopItem, ref currentSound); 
				
			} else if(collider2D.CompareTag("facebook_share_button") ) {
				
				MenuEvents.instance.OnFacebookShareButtonClicked(gameObject);
				
			} else if(collider2D.CompareTag("twitter_share_button") ) {
				
				MenuEvents.instance.OnTwitterShareButtonClicked(gameObject);
			
			} else if(collider2D.CompareTag("cancel_share") ) {
				
				MenuEvents.instance.OnShareCancelButtonClicked(gameObject);
				
			} else if (collider2D.CompareTag ("endless_button")) {
				// The episode enum is passed as its int value to pick the endless preview.
				if (this is EndlessButton) 
					MenuEvents.instance.OnEndlessPreviewButtonClicked((int)GetComponent<EndlessButton>().Episode);
				
			} else if(collider2D.CompareTag ("play_endless_button")){
				MenuEvents.instance.OnEndlessPlayButtonClicked();
			}

			
			// One sound per release, for every branch that did not return early.
			MenuEvents.instance.PlayClickSound(currentSound);
			
		}
		// Runs after a release whether or not the button acted, so a scroll gesture leaves no drag
		// state behind.
		Reset ();
	}
	/// <summary>
	/// Clears the drag state and MenuEvents' shared scrolling flag so the next press starts fresh.
	/// </summary>
	void Reset(){
		
		distanceScrolled = 0.0f;
		isDragging = false;
		dragStart = Vector3.zero;
		MenuEvents.IsScrolling = false;
		distanceScrolled = 0.0f;
	}
}
