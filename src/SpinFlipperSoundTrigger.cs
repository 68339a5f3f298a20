using UnityEngine;

public class SpinFlipperSoundTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerExit2D(Collider2D collision)
    {
        // Clicks per peg only late in the spin, when the curve value is at least 0.9, and never
        // over a clip that is already playing.
        if (collision.gameObject.name.Contains("peg") && SpinWheel.Instance.SpinTime >= 0.9f)
        {
            if (!SpinSoundManager.Instance.audioFlipper.isPlaying)
            {
                SpinSoundManager.Instance.OnFlipperPassed();
            }
        }
    }
}
