/*
 * Owns the wheel. It initialises the sectors and the saved spin state, spins the wheel along an
 * animation curve when a free spin is available, and leaves for the menu scene behind a curtain.
 * It broadcasts progress through the notifications OnSpinStarted, OnSpinStopped, OnWheelInitDone
 * and OnWheelMenuRoutine, which the pegs, sounds, timers and dialogs react to. Those scripts read
 * the static Instance and the spinning state, and wheelInfo is written back on quit.
 */
using UnityEngine;
using System.Collections;
using System;

public class SpinWheel : MonoBehaviour
{
    public AnimationCurve animationCurve;

    public float minAngle, maxAngle;

    private float angVel;
    private bool spinning;
    public SpinWheelFlipper flipper;
    public SpinWheelExitDialog exitDialog;

    public GameObject[] textContainers;
        

	public static SpinWheel Instance;
    public bool debug;

    private float spinTime;

	public float speed = 1;

    public SpinWheelInfo wheelInfo = new SpinWheelInfo();

    #region MonoBehaviour

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(InitRoutine());
    }

    private void Notification_OnSpinWheelPressed(NotificationCenter.Notification n)
    {
        if (wheelInfo != null)
        {
            wheelInfo.FreeSpins = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Inspector switch that grants one free spin and then clears itself.
        if(debug)
        {
            debug = false;
            if (wheelInfo != null)
            {
                wheelInfo.FreeSpins = 1;
            }
        }
    }

    /// <summary>
    /// Order matters here. Sectors are built before the saved info is read, and SpinTimeManager
    /// only becomes ready after the read, so its countdowns never run on unread data. The 0.75 s
    /// wait lets the curtain toggle play before OnWheelInitDone is posted.
    /// </summary>
    IEnumerator InitRoutine()
    {
        yield return StartCoroutine(SpinWheelSectorManager.Instance.InitSectors());
        wheelInfo.Read();
        TalvinoUtils.ToggleTranslatables(textContainers);
        yield return null;
        SpinTimeManager.Instance.IsReady = true;

        if (CurtainPanel.instance != null)
        {
            CurtainPanel.instance.Toggle();
        }
        yield return new WaitForSeconds(0.75f);
        NotificationCenter.DefaultCenter.PostNotification(this, "OnWheelInitDone");
    }

    public void SpinClicked()
    {
        if (!IsSpinPossible())
        {
            return;
        }
        spinning = true;
        // The spin is paid for before the coroutine starts, so OnSpinStarted listeners already see
        // the reduced count.
        wheelInfo.FreeSpins -= 1;
        NotificationCenter.DefaultCenter.PostNotification(this, "OnSpinStarted");
        // Ten curve-seconds long, with a random total turn between minAngle and maxAngle.
        StartCoroutine(DoSpin(10.0f, UnityEngine.Random.Range(minAngle, maxAngle)));
    }

    public IEnumerator DoSpin(float time, float angle)
    {
        yield return null;
        float timer = 0.0f;
        float startAngle = transform.localEulerAngles.z;

        while (timer < time)
        {
            // The curve maps the elapsed fraction to a fraction of the total turn. With angle 720
            // and a curve value of 0.8 at half time, the wheel sits 576° past its start. The
            // rotation is applied negated.
            float endAngle = animationCurve.Evaluate(timer / time) * angle;
            rigidbody2D.MoveRotation(-(endAngle + startAngle));
            // speed scales curve time, so speed 2 finishes the 10 s spin in 5 s of real time.
            timer += Time.deltaTime * speed;
            // spinTime, the flipper and the spin sounds are updated only when the flipper carries
            // an Animation component.
            if (flipper.gameObject.GetComponent<Animation>() != null)
            {
                spinTime = animationCurve.Evaluate(timer / time);
                flipper.HandleSpin(spinTime);
                SpinSoundManager.Instance.HandleSpinAudio(spinTime);
            }
            yield return null;
        }
        yield return null;
        flipper.rigidbody2D.isKinematic = true;

        // While the exit dialog is open, the wheel stays in its spinning state until the dialog
        // closes.
        while (exitDialog.root.activeSelf)
        {
            yield return null;
        }
        
        spinning = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "OnSpinStopped");
    }

    public float SpinTime
    {
        get { return spinTime; }
        set { spinTime = value; }
    }

    #endregion

    #region EventHandlers

    public void MenuClicked()
    {
        Debug.Log("MenuPressed");
        if (IsSpinning())
        {
            exitDialog.root.SetActive(true);
            return;
        }

        StartCoroutine(MenuRoutine());
    }

    private IEnumerator MenuRoutine()
    {
        yield return null;
        GameInfo.NextScene = Enums.Scene.Menu;

        if (CurtainPanel.instance != null)
        {
            CurtainPanel.instance.Toggle();
        }
        yield return new WaitForSeconds(0.75f);
        NotificationCenter.DefaultCenter.PostNotification(this, "OnWheelMenuRoutine");

        // PreviousWindow still holds the value it had on arrival here, because it is overwritten
        // only after this check.
        if (IsPlayerEnabled())
        {
            BellariaUtils.SavePlayerData();
        }

        yield return null;

        GameInfo.PreviousWindow = Enums.Window.SpinWheel;
        GameInfo.CurrentWindow = Enums.Window.EpisodeSelector;
        Application.LoadLevel(Constants.PRELOADER_SCENE);
    }

    #endregion

    public bool IsSpinPossible()
    {
        return !spinning && wheelInfo.FreeSpins > 0;
    }

    public bool IsSpinning()
    {
        return spinning;
    }

    public bool IsPlayerEnabled()
    {
        if (GameInfo.PreviousWindow == Enums.Window.EpisodeSelector)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Within this class, the saved spin state is written only here.
    /// </summary>
    void OnApplicationQuit()
    {
        wheelInfo.Write();
    }
}
