/*
 * Plays a comic-strip cutscene. It fills up to six strip slots with sprites chosen by the episode
 * and, outside the prologue, by whether this is the pre-episode scene, then hides every strip and
 * reveals them on a timer. The prologue uses all six strips and slides the container away after
 * the third, while other episodes use the first three. The first strip also starts the cutscene
 * music. GameInfo supplies the episode and cutscene, except that Awake fills them from the
 * inspector fields when progression is not initialized.
 */
using UnityEngine;
using System.Collections;

public class CutSceneManager : MonoBehaviour
{
    /// <summary>
    /// Read only when PlayerProgression is not initialized, so the scene can run on its own.
    /// </summary>
    public Enums.Episode Episode;

    public Enums.CutScene CutScene;

    /// <summary>
    /// Must hold at least six sprites when non-empty, one for each strip slot.
    /// </summary>
    public Sprite[] PrologueStrips;

    /// <summary>
    /// The Start and Win arrays of each other episode fill only the first three slots.
    /// </summary>
    public Sprite[] HillbillyStartStrips;

    public Sprite[] HillbillyWinStrips;

    public Sprite[] GhettoStartStrips;

    public Sprite[] GhettoWinStrips;

    public Sprite[] ScifiStartStrips;

    public Sprite[] ScifiWinStrips;

    public Sprite[] CommunismStartStrips;

    public Sprite[] CommunismWinStrips;

    public Sprite[] EscobarStartStrips;

    public Sprite[] EscobarWinStrips;

    public Sprite[] NorvaVelStartStrips;

    public Sprite[] NorvaVelWinStrips;

    public static bool WinStrip = false;

    /// <summary>
    /// Each strip needs a SpriteRenderer on itself or a child, and its active flag is what reveals
    /// it.
    /// </summary>
    public GameObject FirstStrip;

    public GameObject SecondStrip;

    public GameObject ThirdStrip;

    public GameObject FourthStrip;

    public GameObject FifthStrip;

    public GameObject SixthStrip;

    /// <summary>
    /// Slid to x = -15 partway through the prologue.
    /// </summary>
    public GameObject CutsceneContainer;

    /// <summary>
    /// Makes sure the curtain is toggled only once, even if PlayScene runs again.
    /// </summary>
    private bool curtainOpen = false;
    /// <summary>
    /// Seconds after PlayScene for strips one to three, then the slide, then strips four to six.
    /// </summary>
    private float[] prologueInterval = new float[] { 1.0f, 2.0f, 3.0f, 5.5f, 6.5f, 7.5f, 9.0f };

    /// <summary>
    /// Seconds after PlayScene for strips one to three in every other episode: 1, 3.5 and 5.5.
    /// </summary>
    private float[] bossInterval = new float[] { 1.0f, 3.5f, 5.5f };

    /// <summary>
    /// SmoothDamp velocity carried across the frames of the slide.
    /// </summary>
    private Vector2 slideVelocity;

    void Awake()
    {
        if (!PlayerProgression.Initialized)
        {
            GameInfo.CurrentEpisodeData = BellariaUtils.CreateEpisode(Episode);
            GameInfo.CutScene = CutScene;
        }
    }

    void Start()
    {
        PlayScene();
    }

    public void PlayScene()
    {
        // Cancelling pending Invokes first means a repeat call restarts the timeline instead of
        // stacking a second set of reveals.
        CancelInvoke();

        // An episode code with no case leaves the current sprites untouched and still runs the
        // timeline below.
        switch (GameInfo.CurrentEpisodeData.Code)
        {
            case Enums.Episode.Prologue:
                if (PrologueStrips != null && PrologueStrips.Length > 0)
                {
                    FirstStrip.transform.GetComponentInChildren<SpriteRenderer>().sprite = PrologueStrips[0];
                    SecondStrip.transform.GetComponentInChildren<SpriteRenderer>().sprite = PrologueStrips[1];
                    ThirdStrip.transform.GetComponentInChildren<SpriteRenderer>().sprite = PrologueStrips[2];
                    FourthStrip.transform.GetComponentInChildren<SpriteRenderer>().sprite = PrologueStrips[3];
                    FifthStrip.transform.GetComponentInChildren<SpriteRenderer>().sprite = PrologueStrips[4];
                    SixthStrip.transform.GetComponentInChildren<SpriteRenderer>().sprite = PrologueStrips[5];
                }
                break;

            case Enums.Episode.Hillbilly:
                // PreScene takes the Start strips; any other cutscene takes the Win strips. Only
                // the Start array is checked, so the Win array needs three entries whenever Start
                // is non-empty.
                if (HillbillyStartStrips != null && HillbillyStartStrips.Length > 0)
                {
                    if (GameInfo.CutScene == Enums.CutScene.PreScene)
                    {
                        FirstStrip.transform.GetComponentInChildren<SpriteRenderer>().sprite = HillbillyStartStrips[0];
                        SecondStrip.transform.GetComponentInChildren<SpriteRenderer>().sprite = HillbillyStartStrips[1];
                        ThirdStrip.transform.GetComponentInChildren<SpriteRenderer>().sprite = HillbillyStartStrips[2];
                    }
                    else
                    {
                        FirstStrip.transform.GetComponentInChildren<SpriteRenderer>().sprite = HillbillyWinStrips[0];
                        SecondStrip.transform.GetComponentInChildren<SpriteRenderer>().sprite = HillbillyWinStrips[1];
                        ThirdStrip.transform.GetComponentInChildren<SpriteRenderer>().sprite = HillbillyWinStrips[2];
                    }
                }
                break;

            case Enums.Episode.Ghetto:
                // Same Start-or-Win choice as the Hillbilly case.
                if (GhettoStartStrips != null && GhettoStartStrips.Length > 0)
                {
                    if (GameInfo.CutScene == Enums.CutScene.PreScene)
                    {
                        FirstStrip.GetComponentInChildren<SpriteRenderer>().sprite = GhettoStartStrips[0];
                        SecondStrip.GetComponentInChildren<SpriteRenderer>().sprite = GhettoStartStrips[1];
                        ThirdStrip.GetComponentInChildren<SpriteRenderer>().sprite = GhettoStartStrips[2];
                    }
                    else
                    {
                        FirstStrip.GetComponentInChildren<SpriteRenderer>().sprite = GhettoWinStrips[0];
                        SecondStrip.GetComponentInChildren<SpriteRenderer>().sprite = GhettoWinStrips[1];
                        ThirdStrip.GetComponentInChildren<SpriteRenderer>().sprite = GhettoWinStrips[2];
                    }
                }
                break;

            case Enums.Episode.Scifi:
                if (ScifiStartStrips != null && ScifiStartStrips.Length > 0)
                {
                    if (GameInfo.CutScene == Enums.CutScene.PreScene)
                    {
                        FirstStrip.GetComponentInChildren<SpriteRenderer>().sprite = ScifiStartStrips[0];
                        SecondStrip.GetComponentInChildren<SpriteRenderer>().sprite = ScifiStartStrips[1];
                        ThirdStrip.GetComponentInChildren<SpriteRenderer>().sprite = ScifiStartStrips[2];
                    }
                    else
                    {
                        FirstStrip.GetComponentInChildren<SpriteRenderer>().sprite = ScifiWinStrips[0];
                        SecondStrip.GetComponentInChildren<SpriteRenderer>().sprite = ScifiWinStrips[1];
                        ThirdStrip.GetComponentInChildren<SpriteRenderer>().sprite = ScifiWinStrips[2];
                    }
                }
                break;

            case Enums.Episode.Communism:
                if (CommunismStartStrips != null && CommunismStartStrips.Length > 0)
                {
                    if (GameInfo.CutScene == Enums.CutScene.PreScene)
                    {
                        FirstStrip.GetComponentInChildren<SpriteRenderer>().sprite = CommunismStartStrips[0];
                        SecondStrip.GetComponentInChildren<SpriteRenderer>().sprite = CommunismStartStrips[1];
                        ThirdStrip.GetComponentInChildren<SpriteRenderer>().sprite = CommunismStartStrips[2];
                    }
                    else
                    {
                        FirstStrip.GetComponentInChildren<SpriteRenderer>().sprite = CommunismWinStrips[0];
                        SecondStrip.GetComponentInChildren<SpriteRenderer>().sprite = CommunismWinStrips[1];
                        ThirdStrip.GetComponentInChildren<SpriteRenderer>().sprite = CommunismWinStrips[2];
                    }
                }
                break;

            case Enums.Episode.Escobar:
                if (EscobarStartStrips != null && EscobarStartStrips.Length > 0)
                {
                    if (GameInfo.CutScene == Enums.CutScene.PreScene)
                    {
                        FirstStrip.GetComponentInChildren<SpriteRenderer>().sprite = EscobarStartStrips[0];
                        SecondStrip.GetComponentInChildren<SpriteRenderer>().sprite = EscobarStartStrips[1];
                        ThirdStrip.GetComponentInChildren<SpriteRenderer>().sprite = EscobarStartStrips[2];
                    }
                    else
                    {
                        FirstStrip.GetComponentInChildren<SpriteRenderer>().sprite = EscobarWinStrips[0];
                        SecondStrip.GetComponentInChildren<SpriteRenderer>().sprite = EscobarWinStrips[1];
                        ThirdStrip.GetComponentInChildren<SpriteRenderer>().sprite = EscobarWinStrips[2];
                    }
                }
                break;

            case Enums.Episode.NorvaVel:
                if (NorvaVelStartStrips != null && NorvaVelStartStrips.Length > 0)
                {
                    if (GameInfo.CutScene == Enums.CutScene.PreScene)
                    {
                        FirstStrip.GetComponentInChildren<SpriteRenderer>().sprite = NorvaVelStartStrips[0];
                        SecondStrip.GetComponentInChildren<SpriteRenderer>().sprite = NorvaVelStartStrips[1];
                        ThirdStrip.GetComponentInChildren<SpriteRenderer>().sprite = NorvaVelStartStrips[2];
                    }
                    else
                    {
                        FirstStrip.GetComponentInChildren<SpriteRenderer>().sprite = NorvaVelWinStrips[0];
                        SecondStrip.GetComponentInChildren<SpriteRenderer>().sprite = NorvaVelWinStrips[1];
                        ThirdStrip.GetComponentInChildren<SpriteRenderer>().sprite = NorvaVelWinStrips[2];
                    }
                }
                break;
        }

        // Every strip starts hidden, whatever the episode, and the Invokes below reveal them.
        FirstStrip.SetActive(false);
        SecondStrip.SetActive(false);
        ThirdStrip.SetActive(false);
        FourthStrip.SetActive(false);
        FifthStrip.SetActive(false);
        SixthStrip.SetActive(false);

        // Without initialized progression the curtain call is skipped and curtainOpen stays false,
        // so a later PlayScene can still open it.
        if (PlayerProgression.Initialized && !curtainOpen)
        {
            CurtainPanel.instance.Toggle();
            curtainOpen = true;
        }
        // Non-prologue timeline: only strips one to three, while strips four to six stay hidden.
        if (GameInfo.CurrentEpisodeData.Code != Enums.Episode.Prologue)
        {
            Invoke("ShowFirstStrip", bossInterval[0]);
            Invoke("ShowSecondStrip", bossInterval[1]);
            Invoke("ShowThirdStrip", bossInterval[2]);
        }
        else
        {
            Invoke("ShowFirstStrip", prologueInterval[0]);
            Invoke("ShowSecondStrip", prologueInterval[1]);
            Invoke("ShowThirdStrip", prologueInterval[2]);
            // The slide at 5.5 s moves the container before strip four appears at 6.5 s.
            Invoke("SlideAway", prologueInterval[3]);
            Invoke("ShowFourthStrip", prologueInterval[4]);
            Invoke("ShowFifthStrip", prologueInterval[5]);
            Invoke("ShowSixthStrip", prologueInterval[6]);
        }
    }

    void ShowFirstStrip()
    {
        // Music begins with the first strip, one second after PlayScene in either timeline.
        CutSceneSoundManager.instance.StartMusic();
        FirstStrip.SetActive(true);
    }

    void ShowSecondStrip()
    {
        SecondStrip.SetActive(true);
    }

    void ShowThirdStrip()
    {
        ThirdStrip.SetActive(true);
    }

    void ShowFourthStrip()
    {
        FourthStrip.SetActive(true);
    }

    void ShowFifthStrip()
    {
        FifthStrip.SetActive(true);
    }

    void ShowSixthStrip()
    {
        SixthStrip.SetActive(true);
    }

    void SlideAway()
    {
        StartCoroutine(StartSlide());
    }

    public IEnumerator StartSlide()
    {
        // Takes one step per frame until the container's x reaches -15 or less.
        while(CutsceneContainer.transform.position.x > -15.0f)
        {
            // Assigning a Vector2 sets z to 0, so the container also moves to depth 0.
            CutsceneContainer.transform.position = Vector2.SmoothDamp(CutsceneContainer.transform.position, new Vector2(-15f, 0f), ref slideVelocity, 0.2f);
            yield return new WaitForEndOfFrame();
        }
    }

    void OnDisable()
    {

    }
}
