/*
 * Fades this sprite in from transparent to the alpha it was authored with, using unscaled time,
 * and keeps the object at x 0, y 0 every frame. With ScreenShot set, each enable waits for the end
 * of the frame and copies the whole screen into a new texture. That texture becomes the sprite,
 * scaled to fill the main camera's orthographic view. Disabling then destroys the texture and
 * sprite. Without ScreenShot, disabling resets the fade so the next enable fades in again.
 */
using UnityEngine;
using System.Collections;

public class Mask : MonoBehaviour 
{
	private GameObject topBar;
	private GameObject bottomBar;
	private GameObject background;

	private Transform originalParent;

	public bool ScreenShot;
	public bool Instant;

	private SpriteRenderer spriteRenderer;
	private Color originalColor;

	private float fader;

	private void Awake()
	{
	}

	private void Start()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		// The authored color is kept as the fade target before alpha is zeroed; Update and
		// OnDisable both rebuild the color from it.
		originalColor = spriteRenderer.color;
		spriteRenderer.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0f);
	}

	private void OnEnable()
	{
		if(ScreenShot)
			StartCoroutine(TakeScreenshot());
	}

	private void OnDisable()
	{
		if(ScreenShot)
		{
			// The texture and sprite are made at runtime in TakeScreenshot and stay in memory
			// until destroyed, so each enable and disable cycle releases its own pair.
			Destroy(gameObject.GetComponent<SpriteRenderer>().sprite.texture);
			Destroy(gameObject.GetComponent<SpriteRenderer>().sprite);
		}
		else
		{
			fader = 0f;
			spriteRenderer.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0f);
		}
	}

	private void Update()
	{
		// Rises by 5 per unscaled second, so alpha reaches 1 in about 0.2 s even while
		// Time.timeScale is 0; it stops at the sprite's own alpha.
		fader += Time.unscaledDeltaTime * 5f;

		if(spriteRenderer.color.a < originalColor.a)
			spriteRenderer.color = new Color(originalColor.r, originalColor.g, originalColor.b, Mathf.Min(fader, originalColor.a));
	}

	private void LateUpdate()
	{
		// Runs after all Update calls, so any x or y movement made this frame is undone; only z is
		// kept.
		transform.position = new Vector3(0f, 0f, transform.position.z);
	}

	private IEnumerator TakeScreenshot()
	{
		// ReadPixels copies from what has been rendered, so waiting for the end of the frame
		// captures the finished image.
		yield return new WaitForEndOfFrame();

		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0,0);
		texture.Apply();

		SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer>();
		sr.sprite = Sprite.Create(texture, new Rect(0, 0, Screen.width, Screen.height), new Vector2(0.5f, 0.5f));
		
		float width = sr.sprite.bounds.size.x;
		float height = sr.sprite.bounds.size.y;
		
		// Example: orthographicSize 5 gives a view 10 units high; on a 1920 by 1080 screen the
		// width is 10 / 1080 * 1920, about 17.78 units.
		float worldScreenHeight = (float)(Camera.main.orthographicSize * 2.0);
		float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		
		// The sprite's world size depends on its pixels per unit, so dividing the view size by the
		// sprite's bounds gives the scale that makes it cover the view exactly on each axis.
		sr.transform.localScale = new Vector2(worldScreenWidth / width / 1f, sr.transform.localScale.y);
		
		sr.transform.localScale = new Vector2(sr.transform.localScale.x, worldScreenHeight / height / 1f);
	}
}
