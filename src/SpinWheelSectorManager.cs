/*
 * Builds the spin wheel's sectors and resolves each spin. InitSectors places tempSectors around
 * the wheel and fills empty slots with available freak sectors first, then backups. When the spin
 * stops, the sector whose check point is nearest the flipper wins. Its prize is awarded, the win
 * effect is shown, and helmet or gas sectors are swapped for backups. ExecuteInEditMode plus the
 * initSectors flag let the layout be rebuilt from the inspector, while notification observers
 * register only in play mode.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BellariaExtensions;

[ExecuteInEditMode]
public class SpinWheelSectorManager : MonoBehaviour {
	
	public SpinWheelFlipper flipper;
	
	public List<SpinWheelSector> sectors;
	public List<SpinWheelSector> tempSectors;
	public List<SpinWheelSector> freakSectors;
	public List<SpinWheelSector> backupSectors;
	
	public Transform winEffect;
	
	public static SpinWheelSectorManager Instance;
	public int creditFactor = 100;
	public int premiumFactor = 5; 
	SpinWheelSector winSector;
	int backupIndex;
	int availableFreakCount;
	
	public bool initSectors;
		
	void Awake() {
		Instance = this;
	}
	
	void Start() {
		if (Application.isPlaying) {
			NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStopped");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnShowSpinReward");
		}
	}
	
	/// <summary>
	/// Sent by WinRoutine with the winning sector as sender. A helmet or gas sector is hidden and
	/// replaced, in the same list slot and at the same angle, by the next backup. backupIndex
	/// advances even if the sector is not found in the list.
	/// </summary>
	void OnShowSpinReward(NotificationCenter.Notification n) { //remove helmets or fuel
		SpinWheelSector sector = n.sender as SpinWheelSector;
		if (sector.prizeType == SpinPrizeType.Helmet || sector.prizeType == SpinPrizeType.Gas) {
			sector.gameObject.SetActive(false);
			int count = 0;
			foreach (SpinWheelSector wheelSector in sectors) {
				if (wheelSector == sector) {
					SpinWheelSector sectorNext = backupSectors[backupIndex];
					sectorNext.transform.localEulerAngles = sector.transform.localEulerAngles;
					sectorNext.gameObject.SetActive(true);
					sectors[count] = sectorNext;
					break;
				}
				count ++;
			}
			backupIndex ++;
		}
	}
	
	void OnSpinStopped(NotificationCenter.Notification n) {
		// Sorting by descending distance and taking the last element picks the nearest sector: for
		// distances 2.0, 1.2 and 0.4, the sector at 0.4 wins.
		winSector = sectors.OrderByDescending(o => Vector3.Distance(o.checkPoint.position, flipper.checkPoint.position)).Last();
		Debug.Log("winning sector: " + winSector);
		StartCoroutine(WinRoutine());
	}
	
	/// <summary>
	/// The prize is credited before any visuals. The effect is placed at the sector's check point
	/// with z 0, given the sector's rotation and moved 0.75 down along its own axis.
	/// OnShowSpinReward, which may swap the sector out, fires half a second after the effect
	/// appears, and the effect hides two seconds later.
	/// </summary>
	IEnumerator WinRoutine() {
		CollectPrize();
		yield return null;
		Vector3 pos = winSector.checkPoint.position;
		pos.z = 0f;
		winEffect.position = pos;
		winEffect.eulerAngles = winSector.transform.eulerAngles;
		winEffect.Translate(Vector3.down * .75f);
		winEffect.FindChild("prize").renderer.material.mainTexture = winSector.image;
		yield return null;
		NotificationCenter.DefaultCenter.PostNotification (winSector, "OnShowSpinEffect");
		winEffect.gameObject.SetActive(true);
		yield return new WaitForSeconds(.5f);
		NotificationCenter.DefaultCenter.PostNotification (winSector, "OnShowSpinReward");
		yield return new WaitForSeconds(2f);
		winEffect.gameObject.SetActive(false);		
	}
	
	void CollectPrize() {
		// With no freak item list loaded, nothing is awarded.
		if (PlayerProgression.FreakItems == null) return;
		switch(winSector.prizeType) {
		case SpinPrizeType.Credit:
			// Prize counts are scaled: a prize of 3 gives 300 credits with the default factor, or
			// 15 premium credits for a premium sector.
			PlayerProgression.Credits += winSector.prize * creditFactor;
			break;
		case SpinPrizeType.Premium:
			PlayerProgression.PremiumCredits += winSector.prize * premiumFactor;
			break;
		case SpinPrizeType.Gas:
			PlayerProgression.Fuel = PlayerProgression.MaxFuel;
			break;
		case SpinPrizeType.Helmet:
			BellariaUtils.GetFreakItem<FreakData.Helmet>().Bought = true;
			GameInfo.HelmetEnabled = true;
			break;
		case SpinPrizeType.Ghost:
			BellariaUtils.GetFreakItem<FreakData.GhostCar>().Bought = true;
			GameInfo.GhostEnabled = true;
			break;
		case SpinPrizeType.Grip:
			GameInfo.PowerGripEnabled = true;
			BellariaUtils.GetFreakItem<FreakData.PowerGrip>().Bought = true;
			BellariaUtils.GetFreakItem<FreakData.PowerGrip>().Count += winSector.prize;
			break;
		case SpinPrizeType.Boost:
			BellariaUtils.GetFreakItem<FreakData.Boost>().Bought = true;
			GameInfo.BoostEnabled = true;
			BellariaUtils.GetFreakItem<FreakData.Boost>().Count += winSector.prize;
			break;
		}
		
		// Player data is saved only when the wheel reports the player enabled, while PlayerPrefs
		// are always flushed.
		if (SpinWheel.Instance.IsPlayerEnabled()) BellariaUtils.SavePlayerData();
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Empty slots in tempSectors receive random available freak sectors up to availableFreakCount,
	/// and the remaining empty slots take backups in order. Slot i is rotated by (360 / count) * i
	/// using integer division, so 8 slots step 45 degrees and 7 slots step 51.
	/// </summary>
	public IEnumerator InitSectors() {
		sectors = new List<SpinWheelSector>();
		availableFreakCount = 0;
		backupIndex = 0;
		int i = 0;
		int freakIndex = 0;
		
		InitFreaks();
		foreach(SpinWheelSector sector in tempSectors) {
			var newSector = sector;
			if (sector == null) {
				if (freakIndex < availableFreakCount) {
					newSector = GetFreakItem();
				} else {
		            newSector = backupSectors[backupIndex];
					backupIndex ++;
				}
				freakIndex ++;
			}
			newSector.transform.localEulerAngles = new Vector3(0, 0, (360/tempSectors.Count)*i);
			newSector.gameObject.SetActive(true);
			sectors.Add(newSector);
			i ++;
		}
		yield return null;
	}
	
	/// <summary>
	/// Hides every freak and backup sector, then flags which freak sectors can be won. Helmet
	/// counts only when the helmet is not enabled, boost only when it is enabled, grip and ghost
	/// whenever their item is in the list, and gas whenever fuel is below max, provided the list
	/// has at least one item. If there is no item list, all freak sectors are available.
	/// </summary>
	void InitFreaks() {
		foreach(SpinWheelSector f in freakSectors) {
			f.gameObject.SetActive(false);
			if (PlayerProgression.FreakItems != null) {
				bool available = false;
				foreach(var freak in PlayerProgression.FreakItems) {
					if (freak == BellariaUtils.GetFreakItem<FreakData.Helmet>() &&
						f.prizeType == SpinPrizeType.Helmet && 
						!GameInfo.HelmetEnabled) available = true;
					
					if (freak == BellariaUtils.GetFreakItem<FreakData.Boost>() && f.prizeType == SpinPrizeType.Boost && GameInfo.BoostEnabled) available = true;
					
					if (freak == BellariaUtils.GetFreakItem<FreakData.PowerGrip>() && f.prizeType == SpinPrizeType.Grip) available = true;
					
					if (freak == BellariaUtils.GetFreakItem<FreakData.GhostCar>() && f.prizeType == SpinPrizeType.Ghost) available = true;
										
					if (f.prizeType == SpinPrizeType.Gas && PlayerProgression.Fuel < PlayerProgression.MaxFuel) available = true;
				}
				f.available = available;
			} else f.available = true;

			if (f.available) availableFreakCount ++;
		}
		
		foreach(SpinWheelSector b in backupSectors) {
			b.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Draws random indexes until it finds an available freak sector not yet on the wheel;
	/// InitSectors calls it only while fewer than availableFreakCount picks have been made.
	/// </summary>
	SpinWheelSector GetFreakItem() {
		int r = UnityEngine.Random.Range(0, freakSectors.Count);
		while (sectors.Contains(freakSectors[r]) || !freakSectors[r].available) {
			r = UnityEngine.Random.Range(0, freakSectors.Count);
		}
		return freakSectors[r];
	}
	
	// Update is called once per frame
	void Update () {
		// The flag is cleared before starting, so each setting of it rebuilds the sectors once.
		if (initSectors) {
			initSectors = false;
			StartCoroutine(InitSectors());
		}
	}
}
