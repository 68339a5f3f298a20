/*
 * Gives an in-game sprite button press feedback and, on a finished click, calls a GameEvents
 * handler chosen by the collider's tag. A press squashes the sprite's height to 80% and fades its
 * colour. Sliding off the pressed button restores the sprite, and sliding back on repeats the
 * effect, tracked through GameEvents.instance.PressedButton and isDragging. Clicks are ignored
 * while GameEvents.instance.GUIButtonsDisabled is set, and the handlers that leave the screen set
 * that flag first.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGameButton : MonoBehaviour
{
    public bool Rescale = true;
    public bool Recolor = true;
    private static InGameButton _instance;
    public GameObject ButtonSpriteObject;
    public bool Selected;
    public bool Scrollable;
    public int Parameter;
    private bool _disabled = false;
    private bool isDragging;
    private Vector3 originalSize;
    private Vector3 currentSize;
    private Vector2 originalPosition;
    private Vector2 newPosition;
    private GameObject pressedButton;
    private Vector2 dragStart;

    /// <summary>
    /// Lazily finds and caches whichever InGameButton FindObjectOfType returns first.
    /// </summary>
    public static InGameButton instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InGameButton>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Setting it turns the collider off, so the button gets no mouse events, and tints the first
    /// child SpriteRenderer with FADE_COLOR. Clearing it restores white. A missing collider or
    /// renderer is skipped.
    /// </summary>
    public bool Disabled
    {
        get
        {
            return _disabled;
        }
        set
        {
            _disabled = value;

            BoxCollider2D col = gameObject.GetComponent<BoxCollider2D>();
            if (col != null)
            {
                col.enabled = !value;
            }
            SpriteRenderer renderer = gameObject.GetComponentInChildren<SpriteRenderer>();
            if (value)
            {
                if (renderer != null)
                {
                    renderer.color = Constants.FADE_COLOR;
                }
            }
            else
            {
                if (renderer != null)
                {
                    gameObject.GetComponentInChildren<SpriteRenderer>().color = Color.white;
                }
            }
        }
    }

    public bool ButtonsDisabled
    {
        get;set;
    }

    void Start ()
    {
        // Falls back to the first child SpriteRenderer's object, then to a new empty GameObject,
        // so the scale reads below have a transform to use.
        if (ButtonSpriteObject == null)
        {
            SpriteRenderer sprite = gameObject.GetComponentInChildren<SpriteRenderer>();
            if (sprite != null)
            {
                ButtonSpriteObject = sprite.gameObject;
            }
        }
        if (ButtonSpriteObject == null)
        {
            ButtonSpriteObject = new GameObject();
        }

        // The resting scale that every release and exit restores.
        originalSize = ButtonSpriteObject.transform.localScale;
    }

    void OnMouseDown()
    {
        GameEvents.instance.PressedButton = gameObject;
        dragStart = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        isDragging = true;

        // For example, a resting scale of (1, 1, 1) becomes (1, 0.8, 1) while held.
        currentSize = new Vector3(originalSize.x, originalSize.y, originalSize.z);
        currentSize.y *= 0.8f;
        if (Rescale)
        {
            ButtonSpriteObject.transform.localScale = currentSize;
        }
        if (Recolor)
        {
            ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Constants.FADE_COLOR;
        }
    }

    void OnMouseUp()
    {
        Reset();
        GameEvents.instance.PressedButton = null;
        if (Rescale)
        {
            ButtonSpriteObject.transform.localScale = originalSize;
        }
        if (Recolor)
        {
            ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Color.white;
        }
    }

    void OnMouseEnter()
    {
        // currentSize equals originalSize only after OnMouseExit has restored it, so this
        // reapplies the press look once per re-entry, and not while a scroll is under way.
        // originalSize is first read again from the restored scale.
        if (isDragging && GameEvents.instance.PressedButton == gameObject && currentSize == originalSize && !GameEvents.IsScrolling)
        {
            originalSize = ButtonSpriteObject.transform.localScale;
            currentSize = new Vector3(originalSize.x, originalSize.y, originalSize.z);
            currentSize.y *= 0.8f;
            if (Rescale)
            {
                ButtonSpriteObject.transform.localScale = currentSize;
            }
            if (Recolor)
            {
                ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Constants.FADE_COLOR;
            }
        }
    }

    void OnMouseExit()
    {
        if (isDragging && GameEvents.instance.PressedButton == gameObject)
        {
            if (Rescale)
            {
                ButtonSpriteObject.transform.localScale = originalSize;
            }
            currentSize = originalSize;
            if (Recolor)
            {
                ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Color.white;
            }
        }
    }

    void OnMouseUpAsButton()
    {
        if (!GameEvents.instance.GUIButtonsDisabled)
        {
            if (Rescale)
            {
                ButtonSpriteObject.transform.localScale = originalSize;
            }
            if (Recolor)
            {
                ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Color.white;
            }

            Enums.UISounds sound = Enums.UISounds.Default;

            // The tag, not the object name, selects the handler. A tag with no branch still plays
            // the sound and resets.
            if (collider2D.CompareTag("ingame_pause"))
            {
                GameEvents.instance.OnPauseButtonClick();
                AnalyticsServices.Instance.CustomEvent("in_game_button", new Dictionary<string, object>
                {
                    { "pause",1}
                });

            }
            else if (collider2D.CompareTag("exit_button"))
            {
                // Exit, retry, next and boss set GUIButtonsDisabled before calling their handler,
                // so further taps are ignored from then on.
                GameEvents.instance.GUIButtonsDisabled = true;
                GameEvents.instance.OnExitButtonClick();

                
            }
            else if (collider2D.CompareTag("retry_button"))
            {
                GameEvents.instance.GUIButtonsDisabled = true;
                
                GameEvents.instance.OnRestartButtonClick();
                AnalyticsServices.Instance.CustomEvent("in_game_button", new Dictionary<string, object>
                {
                    { "retry",1}
                });

                
            }
            else if (collider2D.CompareTag("ingame_resume"))
            {
                GameEvents.instance.OnResumeButtonClick();

                
            }
            else if (collider2D.CompareTag("close_button"))
            {
                GameEvents.instance.OnResumeButtonClick();

                
            }
            else if (collider2D.CompareTag("sfx_button"))
            {
                GameEvents.instance.OnSFXButtonClick();

                
            }
            else if (collider2D.CompareTag("music_button"))
            {
                GameEvents.instance.OnMusicButtonClick();

                
            }
            else if (collider2D.CompareTag("next_button"))
            {
                GameEvents.instance.GUIButtonsDisabled = true;
                GameEvents.instance.OnNextButtonClick();

                
            }
            else if (collider2D.CompareTag("boss_button"))
            {
                GameEvents.instance.GUIButtonsDisabled = true;
                // Same as next, but marks the coming level as a boss battle first.
                GameInfo.BossBattle = true;
                GameEvents.instance.OnNextButtonClick();

                
            }
            else if (collider2D.CompareTag("in_game_button_revive"))
            {
                // Passes this object's ShopItem component, which is null if none is attached.
                GameEvents.instance.ReviceButtonClicked(GetComponent<ShopItem>());
            }
            
            // sound never changes from Default, so every tag plays the same UI sound.
            GameEvents.instance.PlayUISound(sound);

            Reset();
        }
    }

    private void ShowAd()
    {
    }

    private void Reset()
    {
        isDragging = false;
        dragStart = Vector2.zero;
        // Releasing a button also clears the shared scroll flag that OnMouseEnter checks.
        GameEvents.IsScrolling = false;
    }
}
