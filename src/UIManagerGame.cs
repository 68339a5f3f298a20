/*
 * Drives the in-race HUD: the RPM and speed needles, the score, timer and credit texts, the boost
 * and spring buttons, the start countdown lights, and the pause, game over, out-of-fuel and
 * victory panels. Other scripts reach it through the static instance and call its public setters,
 * while Update eases the gauges every frame and watches GameManager for death. Death shows a
 * notification only once, because notificationCalled stays set until HideGameOverNotification
 * clears it. The boost and spring buttons are faded and disabled when used up, then re-checked
 * after a five-second Invoke. Victory stars are timed Invoke calls that run after the panel is
 * shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIManagerGame : MonoBehaviour {

	/// <summary>
	/// Cached scene instance, filled on first access to the instance property.
	/// </summary>
	private static UIManagerGame _instance;

    public GameObject TopBar;
    public GameObject BottomBar;
    public GameObject PausePanel;
	public GameObject OutOfFuelPanel;
    public GameObject GameOverNotification;
    public GameObject EndlessGameOverNotification;
    public GameObject RPMPointer;
    public GameObject SpeedPointer;
	public GameObject VictoryPanel;
	public GameObject StarContainer;
	public GameObject SampoNotification;
	public GameObject BoostButton;
    public GameObject TrafficLights;
    public GameObject SpringButton;

    public NotificationBox NotificationBox;

    public Transform ProgressBar;
    public TextMesh Timer;
    public TextMesh AirScore;
    public TextMesh SpinScore;
    public TextMesh Credits;
    public TextMesh PremiumCredits;
    public TextMesh PlayerLevel;
    public TextMesh Countdown;
    public TextMesh SpecialDeliveryText;
    public TextMesh BrakeText;
    public TextMesh GasText;
    public TextMesh BrakeDownText;
    public TextMesh GasDownText;

    public Stars StarsScript;
    public Sprite FlagIcon;
    public Sprite ClockIcon;
    public Sprite NoDamageIcon;
    public Sprite BallSackIcon;
		public Sprite FireWindowsIcon;

	/// <summary>
	/// Target needle angles (degrees around Z) computed each frame before smoothing.
	/// </summary>
	private float eulerZRpm;
	private float eulerZSpeed;
	/// <summary>
	/// Set once a death or out-of-fuel panel has been triggered, so Update does not post the death
	/// notification again; only HideGameOverNotification clears it.
	/// </summary>
	private bool notificationCalled = false;
    private Animation TrafficAnim;

	/// <summary>
	/// The three victory star objects, taken in Start from the first three children of
	/// StarContainer, so that container needs at least three children.
	/// </summary>
	GameObject firstStar;
	GameObject secondStar;
	GameObject thirdStar;

    /// <summary>
    /// Previous smoothed needle angles; SmoothDamp starts from these each frame.
    /// </summary>
    private float oldEulerZRpm;
    private float oldEulerZSpeed;
    /// <summary>
    /// SmoothDamp velocity state for the RPM needle; velocity2 holds the same for the speed needle.
    /// </summary>
    private float velocity;
    private float velocity2;
    private float velocity3;
    private float velocity4;
    /// <summary>
    /// Boost button slide end points in local space; the hidden position is 5 units left of the
    /// position it has in the scene.
    /// </summary>
    private Vector3 boostPedalShowPosition;
    private Vector3 boostPedalHidePosition;
    /// <summary>
    /// True while the boost pedal is slid in or sliding in, so show and hide slides are not started
    /// twice in a row.
    /// </summary>
    private bool boostPedal;

    /// <summary>
    /// Lazy scene lookup: the first read searches the scene with FindObjectOfType and caches the
    /// result, so it is null when no UIManagerGame exists.
    /// </summary>
    public static UIManagerGame instance
    {
      get
      {
        if (_instance == null)
        {
          _instance = GameObject.FindObjectOfType<UIManagerGame>();
        }
        return _instance;
      }
    }

    void Start()
    {
        // Enable Boost Button
        if (GameInfo.BoostEnabled)
        {
			BoostButton.SetActive (true);
            boostPedalShowPosition = BoostButton.transform.localPosition;
            // The pedal starts off-screen at the hide position; ShowFartButton slides it in later
            // through ShowBoostPedalCoroutine.
            boostPedalHidePosition = BoostButton.transform.localPosition + new Vector3(-5f, 0f, 0f);
            BoostButton.transform.localPosition = boostPedalHidePosition;
            // Show the fart amount
            BoostButton.transform.FindChild("Boost Sprite/Boost Icon").GetComponent<TextMesh>().text = GameInfo.BoostCount.ToString();
            // With boosts left or at least 5 premium credits the button is restored; otherwise it
            // is faded. In the faded case boostPedal is still false, so HideFartButton schedules a
            // ShowFartButton retry after 5 seconds instead of sliding.
            if (GameInfo.BoostCount > 0 || PlayerProgression.PremiumCredits >= 5) {
                ShowFartButton();
            } else if (GameInfo.BoostCount <= 0 && PlayerProgression.PremiumCredits < 5) {
                HideFartButton(GameInfo.BoostCount);
            }
		}
        else
        {
			BoostButton.SetActive (false);
		}

        // The spring button may be missing from the scene, so each branch checks for null and only
        // logs a warning.
        if (GameInfo.SpringEnabled)
        {
            if (SpringButton != null)
            {
                SpringButton.SetActive(true);
                SpringButton.transform.FindChild("amount").GetComponent<TextMesh>().text = GameInfo.SpringCount.ToString();
                // A zero count fades the button; the ShowSpringButton it schedules returns early
                // while SpringCount stays at or below zero, so the button stays faded.
                if (GameInfo.SpringCount <= 0)
                {
                    HideSpringButton(GameInfo.SpringCount);
                }
            }
            else
            {
                Debug.LogWarning("No Spring button");
            }
        }
        else if (SpringButton != null)
        {
            SpringButton.SetActive(false);
        }

		firstStar = StarContainer.transform.GetChild(0).gameObject;
		secondStar = StarContainer.transform.GetChild(1).gameObject;
		thirdStar = StarContainer.transform.GetChild(2).gameObject;

		// Fills the experience bar and level text from PlayerProgression at once.
		UpdateExperience ();
		// Boss and endless levels hide the star counter by disabling its sprites and making its
		// texts fully transparent, which keeps the objects and their scripts active.
		if (GameInfo.BossBattle || GameInfo.EndlessLevel) {
			foreach (SpriteRenderer sr in GameObject.Find("Left Corner/Stars").transform.GetComponentsInChildren<SpriteRenderer>()) {
				sr.enabled = false;
			}
			foreach (TextMesh tm in GameObject.Find("Left Corner/Stars").transform.GetComponentsInChildren<TextMesh>()) {
				tm.color = new Color(0f, 0f, 0f, 0f);
			}
			// A boss battle in episode 5 re-shows the counter background, the boss delivery icon
			// and SpecialDeliveryText, so the sack count stays visible.
			if (GameInfo.CurrentEpisode == 5 && !GameInfo.EndlessLevel) {
				GameObject.Find("Left Corner/Stars").transform.GetComponent<SpriteRenderer>().enabled = true;
				GameObject.Find("Left Corner/Stars/Boss Special Delivery Icon").transform.GetComponent<SpriteRenderer>().enabled = true;
				SpecialDeliveryText.GetComponent<MeshRenderer>().enabled = true;
			}


		}

		// Both the normal and the pressed pedal labels get the same translated text.
		BrakeText.GetComponent<TextMesh>().text = Translatable.GetTranslation("UI.Brake", false);
		GasText.GetComponent<TextMesh>().text = Translatable.GetTranslation("UI.Gas", false);
		BrakeDownText.GetComponent<TextMesh>().text = Translatable.GetTranslation("UI.Brake", false);
		GasDownText.GetComponent<TextMesh>().text = Translatable.GetTranslation("UI.Gas", false);
        // The countdown lights start inactive; the first SetCountdownSprite call activates them
        // and plays their animation.
        TrafficLights.SetActive(false);
	}

    private void Update()
    {
        // The gauges freeze while paused because neither angle nor SmoothDamp state is advanced.
        if (!GameManager.IsPaused)
        {
            // Update the RPM gauge
            if (CarInfo.MaxRPM != 0)
            {
                eulerZRpm = Mathf.LerpAngle(75.0f, -88.0f, CarInfo.RPM / CarInfo.MaxRPM);
                // Half-second smoothing makes the needle lag behind RPM changes; the result is
                // stored so the next frame continues from it.
                eulerZRpm = Mathf.SmoothDamp(oldEulerZRpm, eulerZRpm, ref velocity, 0.5f);
                RPMPointer.transform.localEulerAngles = new Vector3(0.0f, 0.0f, eulerZRpm);
                oldEulerZRpm = eulerZRpm;
            }

            // Update the Speed gauge
            if (CarInfo.MaxSpeed != 0)
            {
                // Linear map from 105 degrees at rest to -110 at MaxSpeed, with t clamped to 0..1.
                // Example: half speed gives -2.5 degrees. The 0.05 second smoothing makes this
                // needle follow almost at once.
                eulerZSpeed = Mathf.Lerp(105.0f, -110.0f, CarInfo.Speed / CarInfo.MaxSpeed);
                eulerZSpeed = Mathf.SmoothDamp(oldEulerZSpeed, eulerZSpeed, ref velocity2, 0.05f);
                SpeedPointer.transform.localEulerAngles = new Vector3(0.0f, 0.0f, eulerZSpeed);
                oldEulerZSpeed = eulerZSpeed;
            }
            // The bool check on BoostButton is Unity's null or destroyed check.
            if (PlayerProgression.PremiumCredits > 4 && !BoostButton) {
                ShowFartButton(); 
            }
        }

        // Show the dead notification
        if (GameManager.IsDead && !notificationCalled && !GameManager.IsPaused)
        {
			notificationCalled = true;
            GameInfo.CurrentWindow = Enums.Window.Dead;
            GameSoundManager.instance.PlayExplodeMix();
            NotificationCenter.DefaultCenter.PostNotification(this, "OnLevelCompleted");
			if (GameInfo.EndlessLevel) {
				Invoke("ShowEndlessGameOverNotification", 4.0f);	
			} else {
           		Invoke("ShowGameOverNotification", 4.0f);
			}
        }
    }

    /// <summary>
    /// Opens the pause panel and fills its restart button with the fuel cost that a restart takes.
    /// </summary>
    public void ShowPauseMenu()
    {
        PausePanel.SetActive(true);
        // The Disabled overlays are only switched off here when the sound is on; they are not
        // switched back on in this method.
        if (GameInfo.SFXEnabled) {
            GameObject.Find("SFX Button/SFX Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = false;
        }
        if (GameInfo.MusicEnabled) {
            GameObject.Find("Music Button/Music Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = false;
        }
        // Fuel cost depends on endless mode and episode 1 to 6; any other episode leaves the text
        // as it was. With unlimited fuel, the fuel text and icon are hidden instead.
        if (!PlayerProgression.UnlimitedFuel) {
            TextMesh FuelText = PausePanel.transform.FindChild("Restart Button/Restart Sprite/Fuel Text").GetComponent<TextMesh>();
            if (GameInfo.EndlessLevel) {
                switch (GameInfo.CurrentEpisode) {
                    case 1:
                        FuelText.text = Constants.HILLBILLY_ENDLESS_FUEL_COST.ToString();
                        break;
                    case 2:
                        FuelText.text = Constants.GHETTO_ENDLESS_FUEL_COST.ToString();
                        break;
                    case 3:
                        FuelText.text = Constants.SCIFI_ENDLESS_FUEL_COST.ToString();
                        break;
                    case 4:
                        FuelText.text = Constants.COMMUNISM_ENDLESS_FUEL_COST.ToString();
                        break;
                    case 5:
                        FuelText.text = Constants.ESCOBAR_ENDLESS_FUEL_COST.ToString();
                        break;
                    case 6:
                        FuelText.text = Constants.NORVAVEL_ENDLESS_FUEL_COST.ToString();
                        break;
                }
            } else {
                switch (GameInfo.CurrentEpisode) {
                    case 1:
                        FuelText.text = Constants.HILLBILLY_FUEL_COST.ToString();
                        break;
                    case 2:
                        FuelText.text = Constants.GHETTO_FUEL_COST.ToString();
                        break;
                    case 3:
                        FuelText.text = Constants.SCIFI_FUEL_COST.ToString();
                        break;
                    case 4:
                        FuelText.text = Constants.COMMUNISM_FUEL_COST.ToString();
                        break;
                    case 5:
                        FuelText.text = Constants.ESCOBAR_FUEL_COST.ToString();
                        break;
                    case 6:
                        FuelText.text = Constants.NORVAVEL_FUEL_COST.ToString();
                        break;
                }
            }
        } else {
            PausePanel.transform.FindChild("Restart Button/Restart Sprite/Fuel Text").gameObject.SetActive(false);
            PausePanel.transform.FindChild("Restart Button/Restart Sprite/Fuel Icon").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Restarts the score effect first, then writes the score with a trailing dash.
    /// </summary>
    public void SetAirScore(int score)
    {
        AirScore.GetComponent<ScoreEffect>().Restart();
        AirScore.text = score.ToString() + "-";
    }

    /// <summary>
    /// Shows the spin score text and plays its effect; HideSpinScore reverses this and clears the
    /// text.
    /// </summary>
    public void ShowSpinScore()
    {
        SpinScore.GetComponent<MeshRenderer>().enabled = true;
        SpinScore.GetComponent<ScoreEffect>().Play();
    }

    /// <summary>
    /// Clears the text as well as hiding it, so the next ShowSpinScore shows nothing until
    /// SetSpinScore writes a value.
    /// </summary>
    public void HideSpinScore()
    {
        SpinScore.text = String.Empty;
        SpinScore.GetComponent<MeshRenderer>().enabled = false;
        SpinScore.GetComponent<ScoreEffect>().Stop();
    }

    public void SetSpinScore(int score)
    {
        SpinScore.GetComponent<ScoreEffect>().Restart();
        SpinScore.text = score.ToString() + "-";
    }

    public void ShowAirScore()
    {
        AirScore.GetComponent<MeshRenderer>().enabled = true;
        AirScore.GetComponent<ScoreEffect>().Play();
    }

    /// <summary>
    /// Clears the text as well as hiding it, so a stale score is not seen when the renderer is
    /// enabled again.
    /// </summary>
    public void HideAirScore()
    {
        AirScore.text = String.Empty;
        AirScore.GetComponent<MeshRenderer>().enabled = false;
        AirScore.GetComponent<ScoreEffect>().Stop();
    }

    public void HidePauseMenu()
    {
        PausePanel.SetActive(false);
    }

    /**
     * Method for updating the level bar on the TopBar
     */
    public void UpdateExperience()
    {
        if (PlayerProgression.Initialized)
        {
            // The bar is scaled on X from 0 to 0.17 by the share of experience gained toward the
            // next level; Lerp clamps the share. Example: 50 of 200 experience gives 0.25 and an X
            // scale of 0.0425.
            ProgressBar.localScale = new Vector3(Mathf.Lerp(0.0f, 0.17f, ((float)PlayerProgression.Experience / GameInfo.ExpNeededForNextLevel)), ProgressBar.localScale.y, ProgressBar.localScale.z);
            PlayerLevel.text = PlayerProgression.Level.ToString();
        }
    }

    /**
     * Method for updating the credit TextMesh
     * @param value of the credit value
     */
    public void UpdateCredits(int value)
    {
        this.Credits.text = value.ToString();
    }


    /**
     * Method for updating the premium credit TextMesh
     * @param value of the premium credit value
     */
    public void UpdatePremiumCredits(int value)
    {
        this.PremiumCredits.text = value.ToString();
    }

    /**
     * Method is called after player is dead and 4sec passes.
     * Shows the game over notification window.
     */
    private void ShowGameOverNotification()
    {
        GameOverNotification.SetActive(true);
        // In story mode the restart cost is taken from CurrentEpisodeData, not from the
        // per-episode constants the pause menu uses.
        GameOverNotification.transform.FindChild("Restart Button/Restart Sprite/Fuel Text").GetComponent<TextMesh>().text = GameInfo.CurrentEpisodeData.FuelCost.ToString();
        // Random.Range with ints excludes the upper bound, so every index into Tips is valid.
        GameOverNotification.transform.FindChild("ProTip Text").GetComponent<TextMesh>().text = Translatable.GetTranslation(Constants.Tips[UnityEngine.Random.Range(0, Constants.Tips.Length)], false);
        // Shows the translated map name followed by the checkpoint number.
        GameOverNotification.transform.FindChild("Episode Text").GetComponent<TextMesh>().text = Translatable.GetTranslation(Constants.Maps[GameInfo.CurrentEpisode], false) + " " + GameInfo.CurrentCheckpoint;
		// At three or more fails the counter is reset and SampoNotification is also shown, so it
		// appears on every third fail.
		if (GameManager.FailCounter >= 3) {
			GameManager.FailCounter = 0;
			SampoNotification.SetActive(true);
		}
    }

    /**
     * Hides the game over notification window.
     */
    public void HideGameOverNotification()
    {
        GameOverNotification.SetActive(false);
        this.notificationCalled = false;
    }

    /**
     * Method is called after player is dead and 4sec passes.
     * Shows the endless game over notification window.
     */
    private void ShowEndlessGameOverNotification()
    {
        EndlessGameOverNotification.SetActive(true);
        EndlessGameOverNotification.transform.FindChild("Episode Text").GetComponent<TextMesh>().text = Translatable.GetTranslation(Constants.Maps[GameInfo.CurrentEpisode], false);
		EndlessGameOverNotification.transform.FindChild("Result Text").GetComponent<TextMesh>().text = EndlessManager.instance.Result.ToString("F2");
		EndlessGameOverNotification.transform.FindChild("Best Text").GetComponent<TextMesh>().text = GameInfo.CurrentEpisodeData.EndlessScore.ToString("F2");
    }

    /// <summary>
    /// Hides the top bar without deactivating it: sprites are disabled, texts made transparent and
    /// colliders disabled, so scripts on it keep running and it cannot be tapped.
    /// </summary>
    public void HideTopBar()
    {
        // Hide TopBar visuals (not the scripts) First parts's TopBar sprites
        foreach (SpriteRenderer sr in TopBar.transform.GetComponentsInChildren<SpriteRenderer>())
        {
            sr.enabled = false;
        }
        // Hide Experince and Level Text, first parts credit (text resets to default weird...)
        foreach (TextMesh tm in TopBar.transform.GetComponentsInChildren<TextMesh>())
        {
            tm.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        }
        foreach (Collider2D col in TopBar.transform.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = false;
        }
    }

    /// <summary>
    /// Reverses HideItem on any object. Every text is set to opaque white whatever its colour was
    /// before.
    /// </summary>
    public void ShowItem(GameObject item) {
        foreach (SpriteRenderer sr in item.transform.GetComponentsInChildren<SpriteRenderer>())
        {
            sr.enabled = true;
        }
        // Show Experince and Level Text, first parts credit (text resets to default weird...)
        foreach (TextMesh tm in item.transform.GetComponentsInChildren<TextMesh>())
        {
            tm.color = new Color(1f, 1f, 1f, 1f);
        }
        foreach (Collider2D col in item.transform.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = true;
        }
    }

    /// <summary>
    /// Same hiding method as HideTopBar, applied to any given object and its children.
    /// </summary>
    public void HideItem(GameObject item)
    {
        foreach (SpriteRenderer sr in item.transform.GetComponentsInChildren<SpriteRenderer>())
        {
            sr.enabled = false;
        }
        // Hide Experince and Level Text, first parts credit (text resets to default weird...)
        foreach (TextMesh tm in item.transform.GetComponentsInChildren<TextMesh>())
        {
            tm.color = new Color(0f, 0f, 0f, 0f);
        }
        foreach (Collider2D col in item.transform.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = false;
        }
    }

    /// <summary>
    /// Restores the bottom bar after HideBottomBar, with all texts set to opaque white.
    /// </summary>
    public void ShowBottomBar()
    {
        // Show BottomBar visuals (not the scripts)
        foreach (SpriteRenderer sr in BottomBar.transform.GetComponentsInChildren<SpriteRenderer>())
        {
            sr.enabled = true;
        }
        // Show Experince and Level Text, first parts credit (text resets to default weird...)
        foreach (TextMesh tm in BottomBar.transform.GetComponentsInChildren<TextMesh>())
        {
            tm.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        foreach (Collider2D col in BottomBar.transform.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = true;
        }
    }

    public void HideBottomBar()
    {
        // Hide BottomBar visuals (not the scripts)
        foreach (SpriteRenderer sr in BottomBar.transform.GetComponentsInChildren<SpriteRenderer>())
        {
            sr.enabled = false;
        }
        // Hide Experince and Level Text, first parts credit (text resets to default weird...)
        foreach (TextMesh tm in BottomBar.transform.GetComponentsInChildren<TextMesh>())
        {
            tm.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        }
        foreach (Collider2D col in BottomBar.transform.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = false;
        }
    }

    /**
     * Method for hiding UI elements
     */
    public void DisableUI()
    {
        TopBar.SetActive(false);
        BottomBar.SetActive(false);
    }

    /// <summary>
    /// Deactivates only the bottom bar; boost restore is skipped while it stays inactive.
    /// </summary>
    public void DisableBottomUI()
    {
        BottomBar.SetActive(false);
    }

    /**
     * Sets the dialog text visible at the bottom of the screen
     * @param The text
     */
    public void SetDialogueText(string value)
    {
        // Looks up the Dialog Text object by name on each call, so it must be active in the scene.
        GameObject.Find("Dialog Text").GetComponent<TextMesh>().text = value;
    }

    /// <summary>
    /// Fills the victory panel and schedules star effects. The panel is left inactive at the end
    /// and TriggerWin shows it after 1 second. Stars start at 2.5 seconds, and each done objective
    /// adds 0.5 seconds in list order. Example: Completed, FastTime and NoDamage all done give
    /// stars at 2.5, 3.0 and 3.5 seconds.
    /// </summary>
    public void ShowVictoryWindow(int objectivesCompleted, List<Objective> objectives, bool newBestTime = false, bool firstTime = true) {
		float animationDuration = 2.5f;
			VictoryPanel.SetActive(true);
			VictoryPanel.transform.FindChild("Episode Text").GetComponent<TextMesh>().text = Translatable.GetTranslation(Constants.Maps[GameInfo.CurrentEpisode], false) + " " + GameInfo.CurrentCheckpoint.ToString();
			foreach (Objective obj in objectives) {
				// Completed maps to the first star, FastTime to the second, and NoDamage, BallSack
				// and FireWindows all to the third star slot.
				if (obj is Completed && obj.Done) {
					Invoke("FirstBling", animationDuration);
                    animationDuration += 0.5f;
				}
				if (obj is FastTime) {
					// The challenge text shows the required time in Basic clock format after the
					// translated label.
					VictoryPanel.transform.FindChild("Challenge Container/Challenge 2/Challenge Text").GetComponent<TextMesh>().text = Translatable.GetTranslation("Challenge.BeatTime", false) + " " + BellariaUtils.GetClockFormat((obj as FastTime).Requirement, Enums.ClockFormat.Basic);
					if (obj.Done) {
						Invoke("SecondBling", animationDuration);
                        animationDuration += 0.5f;
					}
                    
				}

				if (obj is NoDamage) {
					VictoryPanel.transform.FindChild("Challenge Container/Challenge 3/Challenge Icon").GetComponent<SpriteRenderer>().sprite = this.NoDamageIcon;
					VictoryPanel.transform.FindChild("Challenge Container/Challenge 3/Challenge Text").GetComponent<TextMesh>().text = Translatable.GetTranslation("Challenge.NoDamage", false);
					if (obj.Done) {
						Invoke("ThirdBling", animationDuration);
                        animationDuration += 0.5f;
					}
				}

				if (obj is BallSack) {
					string text = String.Empty;
					VictoryPanel.transform.FindChild("Challenge Container/Challenge 3/Challenge Icon").GetComponent<SpriteRenderer>().sprite = this.BallSackIcon;
					// The sack requirement is cast to int; only 1, 2 and 3 have a text, and any
					// other value leaves the challenge text empty.
					switch((int)(obj as BallSack).Requirement) {
						case 1:
							text = Translatable.GetTranslation("Challenge.DeliverOneSack", false);
							break;
						case 2: 
							text = Translatable.GetTranslation("Challenge.DeliverTwoSacks", false);
							break;
						case 3: 
							text = Translatable.GetTranslation("Challenge.DeliverThreeSacks", false);
							break;
					}
					VictoryPanel.transform.FindChild("Challenge Container/Challenge 3/Challenge Text").GetComponent<TextMesh>().text = text;
					if (obj.Done) {
						Invoke("ThirdBling", animationDuration);
                        animationDuration += 0.5f;
					}
				}

				if (obj is FireWindows) {
					VictoryPanel.transform.FindChild("Challenge Container/Challenge 3/Challenge Text").GetComponent<TextMesh>().text = "BENSAA TULEEN!";
					if (obj.Done) {
						Invoke("ThirdBling", animationDuration);
                        animationDuration += 0.5f;
					}
				}

				// The road kill counter is filled inside the loop, so it is only shown when the
				// objectives list has at least one entry.
				if (GameInfo.GoreEnabled) {
					VictoryPanel.transform.FindChild("RoadKills Container").gameObject.SetActive(true);
					VictoryPanel.transform.FindChild("RoadKills Container/RoadKills Text").GetComponent<TextMesh>().text = GameManager.instance.RoadKills + "/" + GameManager.instance.Bunnies;
				}
			}
			// The best time is read from CurrentCheckpointData, so it must already hold the new
			// record when this runs.
			if (newBestTime) {
				VictoryPanel.transform.FindChild("Best Time Container").gameObject.SetActive(true);
				VictoryPanel.transform.FindChild("Best Time Container/Best Time Value").GetComponent<TextMesh>().text = BellariaUtils.GetClockFormat(GameInfo.CurrentCheckpointData.BestTime, Enums.ClockFormat.WatchClock);
			}
			VictoryPanel.SetActive(false);
			Invoke("TriggerWin", 1.0f);
    }

	/// <summary>
	/// Invoked by ShowVictoryWindow one second after filling the panel.
	/// </summary>
	private void TriggerWin() {
		VictoryPanel.SetActive(true);
	}

	/// <summary>
	/// Shows the first star, plays its child particle system and the star sound; SecondBling and
	/// ThirdBling do the same for their stars.
	/// </summary>
	private void FirstBling() {
		firstStar.SetActive(true);
		firstStar.GetComponentInChildren<ParticleSystem>().Play();
        GameSoundManager.instance.PlayStarHit();

	}

	private void SecondBling() {
		secondStar.SetActive(true);
		secondStar.GetComponentInChildren<ParticleSystem>().Play();
		GameSoundManager.instance.PlayStarHit();
	}

	private void ThirdBling() {
		thirdStar.SetActive(true);
		thirdStar.GetComponentInChildren<ParticleSystem>().Play();
		GameSoundManager.instance.PlayStarHit();
	}

	/// <summary>
	/// Updates are skipped while paused or dead, so the shown time freezes at its last value.
	/// </summary>
	public void UpdateTimer(int time) {
		if (!GameManager.IsPaused && !GameManager.IsDead) {
			this.Timer.text = BellariaUtils.GetClockFormat(time, Enums.ClockFormat.Basic);
		}
	}

	/// <summary>
	/// Shows count/target in red until the target is reached, then in white. Example: 1/3 is red,
	/// 3/3 is white.
	/// </summary>
	public void UpdateSpecialDeliveryText(int count, int target) {
		this.SpecialDeliveryText.text = count + "/" + target;
		if (count < target) {
			SpecialDeliveryText.color = Constants.TEXT_RED;
		} else {
			SpecialDeliveryText.color = Constants.TEXT_WHITE;
		}
	}

	public void ChangeTimerColor(Color color) {
		Timer.color = color;
	}

	/// <summary>
	/// Sets notificationCalled so the death notification cannot appear over this panel, turns back
	/// and GUI buttons on again, and closes pause and victory before showing the fuel panel.
	/// </summary>
	public void OutOfFuel() {
		notificationCalled = true;
        GameEvents.instance.BackButtonDisabled = false;
        GameEvents.instance.GUIButtonsDisabled = false;
		if (PausePanel.activeSelf) {
			PausePanel.SetActive(false);
		}
		if (VictoryPanel.activeSelf) {
			VictoryPanel.SetActive(false);
		}
		OutOfFuelPanel.SetActive(true);
	}

	/// <summary>
	/// Writes the remaining count, fades the button and disables its collider. At zero with the
	/// pedal shown, it slides out and stays out. Otherwise ShowFartButton is retried after 5
	/// seconds, which gives a cooldown.
	/// </summary>
	public void HideFartButton(int shotsLeft) {
		BoostButton.transform.FindChild("Boost Sprite/Boost Icon").GetComponent<TextMesh>().text = shotsLeft.ToString();
		BoostButton.GetComponentInChildren<SpriteRenderer>().color = Constants.FADE_COLOR;
		BoostButton.GetComponentInChildren<Collider2D>().enabled = false;
        if (shotsLeft == 0 && boostPedal)
        {
            boostPedal = false;
            StartCoroutine(HideBoostPedalCoroutine());
        }
        else 
        {
            Invoke("ShowFartButton", 5.0f);
        }
	}

    /// <summary>
    /// Fades and disables the spring button, then re-checks it after 5 seconds through
    /// ShowSpringButton.
    /// </summary>
    public void HideSpringButton(int amount)
    {
        if (SpringButton != null)
        {
            SpringButton.transform.FindChild("amount").GetComponent<TextMesh>().text = amount.ToString();
            SpringButton.GetComponentInChildren<SpriteRenderer>().color = Constants.FADE_COLOR;
            SpringButton.GetComponentInChildren<Collider2D>().enabled = false;
            Invoke("ShowSpringButton", 5.0f);
        }
        else
        {
            Debug.LogWarning("No Spring button");
        }
    }

	/// <summary>
	/// Restores the spring button only while SpringCount is above zero.
	/// </summary>
	private void ShowSpringButton() {
        if (GameInfo.SpringCount <= 0)
        {
            return;
        }
        try
        {
            if (SpringButton != null)
            {
                SpringButton.GetComponentInChildren<SpriteRenderer>().color = Color.white;
                SpringButton.GetComponentInChildren<Collider2D>().enabled = true;
            }
        }
        catch (Exception) { }
	}

    public void ShowNotification() {
        NotificationBox.ShowNotification(Translatable.GetTranslation("UI.Achievement", false), Translatable.GetTranslation("UI.AchievementUnlocked", false));
    }

	/// <summary>
	/// Builds the translation key from the achievement type. Types containing AllStar show only the
	/// name; others append LevelsCompleted, e.g. name followed by " 10".
	/// </summary>
	public void ShowNotification(Achievement achievement) {
		string achievementName = "Achievement." + achievement.AchievementType.ToString();
		if (achievementName.Contains("AllStar")) { 
			NotificationBox.ShowNotification(Translatable.GetTranslation("UI.Achievement", false), Translatable.GetTranslation(achievementName, false));
		} else {
			NotificationBox.ShowNotification(Translatable.GetTranslation("UI.Achievement", false), Translatable.GetTranslation(achievementName, false) + " " + achievement.LevelsCompleted);
		}
	}

	/// <summary>
	/// Does nothing while the bottom bar or the button is inactive. In normal play it restores the
	/// button only when boosts remain and slides the pedal in if it is out. In the tutorial, or
	/// before progression is initialized, it restores the button without a count check or slide.
	/// </summary>
	public void ShowFartButton() {
		if (!BottomBar.activeSelf || !BoostButton.activeSelf) {
			return;
		}
		if (!GameInfo.Tutorial && PlayerProgression.Initialized) {
			// Restore Boost button visibility
			if (GameInfo.BoostCount > 0) {
				BoostButton.GetComponentInChildren<SpriteRenderer>().color = Color.white;
				BoostButton.GetComponentInChildren<Collider2D>().enabled = true;
                if (!boostPedal)
                {
                    boostPedal = true;
                    StartCoroutine(ShowBoostPedalCoroutine());
                }
			}
		} else {
			BoostButton.GetComponentInChildren<SpriteRenderer>().color = Color.white;
			BoostButton.GetComponentInChildren<Collider2D>().enabled = true;
		}
	}

    public void SetCountdownText(string text)
    {
        // Turns the renderer on if HideCountdownText turned it off, then sets the text.
        if (!Countdown.GetComponent<MeshRenderer>().enabled)
        {
            this.Countdown.GetComponent<MeshRenderer>().enabled = true;
        }
        this.Countdown.text = text;
    }

    /// <summary>
    /// The first call after the lights were deactivated activates them and plays TrafficLightFull
    /// once. The count then sets the lamps: above 3 red on, 3 red off, 2 red on, 1 red off and
    /// yellow on, 0 yellow off and green on. Negative counts change no lamp.
    /// </summary>
    public void SetCountdownSprite(int count) {
        if (!TrafficLights.activeSelf) {
            TrafficLights.SetActive(true);
            TrafficAnim = TrafficLights.GetComponent<Animation>();
            TrafficAnim.Play("TrafficLightFull");
        }

        if (count > 3) {
            TrafficLights.transform.FindChild("TrafficLights/Red/Red On").gameObject.GetComponent<SpriteRenderer>().enabled = true;
            TrafficLights.transform.FindChild("TrafficLights/Red/Red On/Glow").gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
        if (count == 3) {
            TrafficLights.transform.FindChild("TrafficLights/Red/Red On").gameObject.GetComponent<SpriteRenderer>().enabled = false;
            TrafficLights.transform.FindChild("TrafficLights/Red/Red On/Glow").gameObject.GetComponent<SpriteRenderer>().enabled = false;
        } else if (count == 2) {
            TrafficLights.transform.FindChild("TrafficLights/Red/Red On").gameObject.GetComponent<SpriteRenderer>().enabled = true;
            TrafficLights.transform.FindChild("TrafficLights/Red/Red On/Glow").gameObject.GetComponent<SpriteRenderer>().enabled = true;
        } else if (count == 1) {
            TrafficLights.transform.FindChild("TrafficLights/Red/Red On").gameObject.GetComponent<SpriteRenderer>().enabled = false;
            TrafficLights.transform.FindChild("TrafficLights/Red/Red On/Glow").gameObject.GetComponent<SpriteRenderer>().enabled = false;
            TrafficLights.transform.FindChild("TrafficLights/Yellow/Yellow On").gameObject.GetComponent<SpriteRenderer>().enabled = true;
            TrafficLights.transform.FindChild("TrafficLights/Yellow/Yellow On/Glow").gameObject.GetComponent<SpriteRenderer>().enabled = true;
        } else if (count == 0) {
            TrafficLights.transform.FindChild("TrafficLights/Yellow/Yellow On").gameObject.GetComponent<SpriteRenderer>().enabled = false;
            TrafficLights.transform.FindChild("TrafficLights/Yellow/Yellow On/Glow").gameObject.GetComponent<SpriteRenderer>().enabled = false;
            TrafficLights.transform.FindChild("TrafficLights/Green/Green On").gameObject.GetComponent<SpriteRenderer>().enabled = true;
            TrafficLights.transform.FindChild("TrafficLights/Green/Green On/Glow").gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    public void HideCountdownText()
    {
        this.Countdown.GetComponent<MeshRenderer>().enabled = false;
    }

    /// <summary>
    /// Deactivating the lights makes the next SetCountdownSprite replay the full animation.
    /// </summary>
    public void HideCountdownSprite()
    {
        TrafficLights.SetActive(false);
    }

	/// <summary>
	/// Shows progress for the checkpoint's sack or fire objective. Live counts come from
	/// SackCounter or Firehose only when the matching vehicle is driven; any other vehicle shows 0
	/// against the requirement. When both objectives exist, the one later in the list sets the
	/// text.
	/// </summary>
	public void SetSpecialObjectiveCount(int count) {
		if (GameInfo.CurrentCheckpointData != null) {
			foreach (Objective obj in GameInfo.CurrentCheckpointData.Objectives) {
				if (obj is BallSack) {
					BallSack sackObj = obj as BallSack;
					if (GameInfo.CurrentVehicle is FreakData.EscobarCar) {
						UpdateSpecialDeliveryText(SackCounter.instance.SackCount, (int)sackObj.Requirement);
					} else {
						UpdateSpecialDeliveryText(0, (int)sackObj.Requirement);
					}
				}

				if (obj is FireWindows) {
					FireWindows fwObj = obj as FireWindows;
					if (GameInfo.CurrentVehicle is FreakData.FiretruckCar) {
						UpdateSpecialDeliveryText(Firehose.instance.ExtunguishedFiresCount, (int)fwObj.Requirement);
					} else {
						UpdateSpecialDeliveryText(0, (int)fwObj.Requirement);
					}
				}
				
			}
		}
	}

    /// <summary>
    /// Slides the pedal from the hide to the show position in half a second, because time is
    /// doubled before clamping. Example: 0.25 seconds in gives t 0.5, halfway. The loop ends at t
    /// 1, exactly at the show position.
    /// </summary>
    private IEnumerator ShowBoostPedalCoroutine()
    {
        float animTime = 0f;
        float startTime = Time.time;
        while (animTime < 1f)
        {
            animTime = 2f * (Time.time - startTime);
            animTime = Mathf.Clamp01(animTime);
            BoostButton.transform.localPosition = Vector3.Lerp(boostPedalHidePosition, boostPedalShowPosition, animTime);
            yield return null;
        }
    }

    /// <summary>
    /// The reverse slide, also half a second, ending exactly at the hide position.
    /// </summary>
    private IEnumerator HideBoostPedalCoroutine()
    {
        float animTime = 0f;
        float startTime = Time.time;
        while (animTime < 1f)
        {
            animTime = 2f * (Time.time - startTime);
            animTime = Mathf.Clamp01(animTime);
            BoostButton.transform.localPosition = Vector3.Lerp(boostPedalShowPosition, boostPedalHidePosition, animTime);
            yield return null;
        }
    }
}
