/*
 * Runs a curtain overlay that survives scene loads and moves between Idle, Open and Close states
 * through animator triggers, showing the mask when closed. Toggle is the step between states.
 * Leaving Idle also hides the play and Facebook buttons three seconds later. Awake schedules a
 * ten-second check that drops the loading mask and shows the play button again when progression is
 * initialized but TriedConnection is still false. ToggleLoadingIndicator switches UIManagerMenu's
 * loading mask rather than LoadingIndicator itself.
 */
using UnityEngine;
using Parse;

public class CurtainPanel : MonoBehaviour
{
    public Animator CurtainAnimation;
    public GameObject PlayButton;
    public GameObject FacebookButton;
    public GameObject Mask;
    public GameObject LoadingIndicator;
    private const string OPEN = "Open";
    private const string CLOSE = "Close";
    private const string IDLE = "Idle";

    /// <summary>
    /// Starts in Idle. Idle() only plays that animation, and nothing sets this field back to Idle
    /// once it leaves.
    /// </summary>
    private string currentState = IDLE;
    private static CurtainPanel _instance;

    public static CurtainPanel instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CurtainPanel>();
            }


            return _instance;
        }
    }

    public static bool TriedConnection
    {
        get;set;
    }

    void Awake()
    {
        GameObject.DontDestroyOnLoad(gameObject);
        Invoke("TimeOutConnection", 10f);
    }

    public void Idle()
    {
            CurtainAnimation.Play(IDLE);
    }

    public void Close()
    {
        CurtainAnimation.SetTrigger("close");
        currentState = CLOSE;
        Mask.SetActive(true);

    }

    public void Open()
    {
        if (LoadingIndicator.activeSelf)
        {
            LoadingIndicator.SetActive(false);
        }
        // Opening restores normal time, so it also undoes any timeScale of 0 set before.
        Time.timeScale = 1;
        CurtainAnimation.SetTrigger("open");
        currentState = OPEN;
        Mask.SetActive(false);
    }

    public void Toggle()
    {
        switch (currentState)
        {
            case IDLE:
                
                if (Mask != null)
                {
                    Mask.SetActive(false);
                }

                // The buttons are hidden three seconds after the first opening, not right away.
                Invoke("DestroyButtons", 3f);
                Open();
                break;

            case OPEN:
                Close();
                break;

            case CLOSE:
                Open();
                break;

            default:
                break;
        }
    }

    public void ShowButtons()
    {
        PlayButton.SetActive(true);
        FacebookButton.SetActive(true);
    }

    public void DestroyButtons()
    {
        if (PlayButton != null)
        {
            PlayButton.SetActive(false);
        }
        if (FacebookButton != null)
        {
            FacebookButton.SetActive(false);
        }
    }

    public void EnableFacebookButton()
    {
        FacebookButton.SetActive(true);
    }

    public void ToggleLoadingIndicator(bool value)
    {
        if (value)
        {
            // LoadingIndicator only gates the call here; the object itself is not switched.
            if (LoadingIndicator != null && UIManagerMenu.instance != null)
            {
                UIManagerMenu.instance.SetLoadingMask(true, "Facebook.Processing");
            }

            if (PlayButton != null)
            {
                PlayButton.SetActive(false);
            }
        }
        else
        {
            if (LoadingIndicator != null && UIManagerMenu.instance != null)
            {
                UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");
            }

            if (PlayButton != null)
            {
                PlayButton.SetActive(true);
            }
        }

    }

    void TimeOutConnection()
    {
        if(PlayerProgression.Initialized && !TriedConnection)
        {
            ToggleLoadingIndicator(false);
        }
    }
}
