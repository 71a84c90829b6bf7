/*
 * Runs a two-board colour-matching round. Start caches the buttons and the lion, then LoadData
 * picks a target colour and four distinct objects, fills the board with three target-colour
 * sprites and one odd-coloured sprite, and arms the prompt sounds and hint timers. The static
 * WindowCount selects the board: on 1 the child taps items of the target colour (Update →
 * OnTouchStart → ToDidGreenCheckMark); on 2 the child drags them into a basket (OnDragObject →
 * ToCheckInBasket, with OnDragObjectEnd sending rejects back). A third correct item starts
 * BoardParticle, which fades the odd item, loops a wave animation and slides in the next button.
 * OnNext then runs Next, which either shows a reward screen chosen by GameUIController or flips
 * WindowCount, spawns a new MainPanel and calls LoadData again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SelectColorObj : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the first instance only; later instances leave it unchanged.
    /// </summary>
    public static SelectColorObj instance;
    [HideInInspector]
    public bool AnimLeft, AnimRight;

    [HideInInspector]
    private bool isNextPressed;

    [Header("Sound - SelectColorMode :")]

    public AudioClip ModeName;
    public AudioClip ObjIntroSound;
    public AudioClip ObjHintZoomSound;
    public AudioClip ObjectPickSound;
    public AudioClip RightMatchSound;
    public AudioClip WrongMatchSound;
    public AudioClip BoardParticleSound;
    public AudioClip WaveSound;
    public AudioClip IBeliveInU;
    public AudioClip UcanDoIt;
    public AudioClip PerfectVoice;
    public AudioClip NiceVoice;
    public AudioClip SuperbVoice;
    public AudioClip UdidItVoice;
    public AudioClip ThatWasAwesome;
    public AudioClip Basket1;
    public AudioClip Basket2;
    public AudioClip Basket3;
    public AudioClip DissaperSound;
    public AudioClip Basket1Out;

    /// <summary>
    /// Slots of the tap board. LoadData replaces each entry with the MainBoard/FirstBoard/Obj-n
    /// child (n counting from 1), so the entries assigned here are overwritten each round. Slot i
    /// shows LoadImagesForSelectColor[i] unless it is the odd slot.
    /// </summary>
    public List<GameObject> FirstObjImg = new List<GameObject>();
    /// <summary>
    /// Slots of the basket board, refreshed the same way from MainBoard/SecondBoard/Obj-n.
    /// </summary>
    public List<GameObject> SecondObjImg = new List<GameObject>();
    /// <summary>
    /// Target-colour sprites, built up to four per round and cleared at the end of LoadData.
    /// </summary>
    private List<Sprite> LoadImagesForSelectColor = new List<Sprite>();
    /// <summary>
    /// Object ids (1–22) already used this round, so the odd item is always a different object from
    /// the four matching ones. Cleared at the end of LoadData.
    /// </summary>
    private List<int> LoadObject = new List<int>();
    /// <summary>
    /// Scratch list of the slots that are not the odd one. It is rebuilt before each wave animation
    /// and cleared after it.
    /// </summary>
    private List<GameObject> Uppr = new List<GameObject>();

    /// <summary>
    /// Finger that owns the current touch, or -1 when there is none. A new touch is only accepted
    /// while this is -1.
    /// </summary>
    private int targetFingerId = -1;

    /// <summary>
    /// Lets only one ResetDanceCount run after a wave cycle ends.
    /// </summary>
    private bool IsDelayCalled = true;
    /// <summary>
    /// True while a board is in play. The completion coroutines clear it so that hint timers stop
    /// re-arming and stop showing hints.
    /// </summary>
    private bool StartHint;
    /// <summary>
    /// Correct taps on the tap board; the third one completes it.
    /// </summary>
    private int GreenTickCount;
    /// <summary>
    /// Correct items dropped in the basket; the count picks each item's basket spot, and the third
    /// completes the board.
    /// </summary>
    private int InBasketCount;

    /// <summary>
    /// Static, so it survives across instances. Next counts it up; it is reset after gift or stamp
    /// screens, and by OnClose when a stamp screen exists.
    /// </summary>
    private static int CompletionCount;
    /// <summary>
    /// Its parity selects which encouragement clip LionMotivation plays.
    /// </summary>
    private int LionMotivationCount;

    private Vector3 ray;
    private RaycastHit2D hit;

    private GameObject BoardImage;
    private GameObject NxtBtn;
    private GameObject closeBtn;
    private GameObject mainPanel;
    private GameObject StampCollection;
    private GameObject FirstBoardObj;
    private GameObject SecondBoardObj;
    private GameObject CloseHandle;
    /// <summary>
    /// Holds the GameObject hit by the current touch. It is cleared when a basket drag ends without
    /// a drop.
    /// </summary>
    private GameObject TargetObjectPosition;
    private GameObject Lion;
    private GameObject Basket;
    private GameObject ObjectInArea;
    private GameObject ImageHeader;
    private GameObject GoodJob;
    private GameObject Hand;

    private Transform Firework;
    private Transform Conffitee;
    private Transform basketObjParent;
    private Transform HelpObject;

    /// <summary>
    /// Target colour code 1–8. It is only drawn when WindowCount is 1, so the basket board that
    /// follows keeps the previous tap board's colour.
    /// </summary>
    private int RunningColor;
    private int WaveCount;
    /// <summary>
    /// Slot index (0–3) of the odd-coloured item on the current board.
    /// </summary>
    private int WrongColorPosition;
    private string ColorName;

    public static bool isRabbitBoard;
    private List<string> ListOfObject;

    /// <summary>
    /// Static board selector: 1 is the tap board, 2 the basket board. Next flips it between rounds
    /// and OnClose resets it to 1, so the value carries over to a new instance.
    /// </summary>
    private static int WindowCount = 1;
    public static bool RightMatch, IsmatchRightPlace;

    private bool ismousepress;
    /// <summary>
    /// False only during this instance's first LoadData. That round gives the rabbit a 1.2s entry
    /// delay instead of 2s.
    /// </summary>
    private bool IsGameLoadFirst;


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    /// <summary>
    /// Removes the fireworks spawned by GoodJobScreen if they are still alive. This also runs when
    /// a reward screen disables this component.
    /// </summary>
    void OnDisable()
    {
        if (Firework != null)
        {
            Destroy(Firework.gameObject);
        }
    }
    /// <summary>
    /// Called every 13s through InvokeRepeating, armed in LoadData and OnTouchStart. If the child
    /// is not interacting, it shows the lion and alternates clips: the first call (count 1) plays
    /// IBeliveInU, the second plays UcanDoIt, and so on.
    /// </summary>
    void LionMotivation()
    {
        if (!GamePlay_Lion.Instance.userIntract)
        {
            StartCoroutine(GamePlay_Lion.Instance.ShowingAlphabats(0));
            LionMotivationCount++;
            if (LionMotivationCount % 2 == 0)
            {
                StartCoroutine(PlayClip(UcanDoIt, 0));
            }
            else
            {
                StartCoroutine(PlayClip(IBeliveInU, 0));
            }
        }

    }

    /// <summary>
    /// Caches the close slider, its handle, the next button and the lion sibling. It then loads the
    /// first board with afterNext 0, so the first tap board skips the 2.5s wait.
    /// </summary>
    void Start()
    {
        NxtBtn = (transform.Find("GamePlayClose/NextButton")).gameObject;
        closeBtn = (transform.Find("GamePlayClose/Slider")).gameObject;
        CloseHandle = (closeBtn.transform.Find("Handle Slide Area/Handle")).gameObject;
        Lion = (transform.parent.Find("GamePlay-Lion")).gameObject;
        Lion.SetActive(true);
        StartCoroutine(LoadData(0));

    }
    /// <summary>
    /// Builds a board for the current WindowCount. afterNext keeps its default of 1 when called
    /// from LoadNewMain, and only the tap board waits on it.
    /// </summary>
    IEnumerator LoadData(int afterNext = 1)
    {
        int ColorObject = 0;
        int PositionOfDifferentColor = 0;
        int DifferentColor = 0;
        int DifferentColorObject = 0;
        // These lookups repeat every round because Next destroys the old MainPanel and NextCall
        // spawns a new one.
        mainPanel = (transform.Find("MainPanel")).gameObject;
        BoardImage = (mainPanel.transform.Find("MainBoard")).gameObject;
        Basket = (BoardImage.transform.Find("Basket")).gameObject;
        ObjectInArea = (BoardImage.transform.Find("ObjectInArea")).gameObject;
        FirstBoardObj = (BoardImage.transform.Find("FirstBoard")).gameObject;
        SecondBoardObj = (BoardImage.transform.Find("SecondBoard")).gameObject;
        ImageHeader = (mainPanel.transform.Find("MainBoard/Top-Board/BackGround/Img-Page/Img-Title/Text-Title")).gameObject;
        for (int i = 1; i <= FirstObjImg.Count; i++)
        {
            FirstObjImg[i - 1] = (mainPanel.transform.Find("MainBoard/FirstBoard/Obj-" + i)).gameObject;
        }
        for (int i = 1; i <= SecondObjImg.Count; i++)
        {
            SecondObjImg[i - 1] = (mainPanel.transform.Find("MainBoard/SecondBoard/Obj-" + i)).gameObject;
        }
        // Draws objects until four target-colour sprites are collected. On a repeated object, j--
        // followed by the loop's j++ leaves j unchanged, so j counts accepted objects. Example:
        // draws 5, 5, 12 give j = 0 for 5, j stays 0 on the repeat, and j = 1 for 12.
        for (int j = 0; LoadImagesForSelectColor.Count < 4; j++)
        {
            ColorObject = GetRandomObject();
            if (!LoadObject.Contains(ColorObject))
            {
                LoadObject.Add(ColorObject);
            }
            else
            {
                j--;
                continue;
            }
            // The target colour is chosen on the first accepted object, and only on the tap board.
            if (j == 0 && WindowCount == 1)
            {
                RunningColor = GetObjectColor();
                ColorName = ConstantData.Instance.ColorIs(RunningColor);
            }
            // The path follows object_colour_U; object 12 in colour 3 loads .../12_3_U. FindColor
            // later reads the colour back from this pattern in the sprite name.
            Sprite ObjImage = Resources.Load("Textures/Mode-5/Upper Images/" + ColorObject.ToString() + "_" + RunningColor.ToString() + "_U", typeof(Sprite)) as Sprite;
            if (!LoadImagesForSelectColor.Contains(ObjImage))
            {
                LoadImagesForSelectColor.Add(ObjImage);
            }
        }
        // The header and the spoken prompt differ by board: TOUCH for the tap board, COLLECT for
        // the basket board.
        if (WindowCount == 1)
        {
            PlayHintSoundMode1(RunningColor);
            ImageHeader.GetComponent<Text>().text = "TOUCH " + ColorName.ToUpper() + " COLOR";
        }
        else
        {
            PlayHintSoundMode2(RunningColor);
            ImageHeader.GetComponent<Text>().text = "COLLECT " + ColorName.ToUpper() + " ITEMS";
        }
        StartHint = true;


        // Only the first load of this instance uses the shorter 1.2s rabbit entry.
        if (!IsGameLoadFirst)
        {
            IsGameLoadFirst = true;
            StartCoroutine(RabbitBottomGamePlay.instance.RabbitBottomEntry(1.2f));
        }
        else
        {
            StartCoroutine(RabbitBottomGamePlay.instance.RabbitBottomEntry(2f));
        }
        if (WindowCount == 1)
        {
            Basket.SetActive(false);
            FirstBoardObj.SetActive(true);
            // Only rounds started from Next wait here, while the new panel slides in. The input
            // block starts after the wait.
            if (afterNext == 1)
            {
                yield return new WaitForSeconds(2.5f);
                InputController.Instance.DisableInputForDelay(2.5f);
            }
            // The pass for slot 0 first draws the odd item. It retries (i-- then continue keeps i
            // at 0) until the object is not one of the four already used and its colour differs
            // from RunningColor. That slot, chosen from 0–3, then gets the odd sprite.
            for (int i = 0; i < FirstObjImg.Count; i++)
            {
                if (i == 0)
                {
                    DifferentColor = GetObjectColor();
                    DifferentColorObject = GetRandomObject();
                    PositionOfDifferentColor = Random.Range(0, 4);
                    if (LoadObject.Contains(DifferentColorObject))
                    {
                        i--;
                        continue;
                    }
                    if (RunningColor == DifferentColor)
                    {
                        i--;
                        continue;
                    }
                }

                if (i == PositionOfDifferentColor)
                {
                    (FirstObjImg[i].transform.Find("Img-Obj")).GetComponent<Image>().sprite = Resources.Load("Textures/Mode-5/Upper Images/" + DifferentColorObject.ToString() + "_" + DifferentColor.ToString() + "_U",
                        typeof(Sprite)) as Sprite;
                    WrongColorPosition = PositionOfDifferentColor;
                }
                else
                {
                    (FirstObjImg[i].transform.Find("Img-Obj")).GetComponent<Image>().sprite = LoadImagesForSelectColor[i];
                }
                // Slots appear one at a time, 0.2s apart, each with the intro sound and the intro
                // trigger.
                yield return new WaitForSeconds(0.2f);
                (FirstObjImg[i].transform.Find("Img-Obj")).GetComponent<Image>().enabled = true;
                (FirstObjImg[i].transform.Find("Img-Obj")).GetComponent<Image>().SetNativeSize();
                StartCoroutine(PlayClip(ObjIntroSound,0));
                (FirstObjImg[i].transform.Find("Img-Obj")).GetComponent<Animator>().SetTrigger("intro");
            }

            // On the first tap board ever played on this device, the PlayerPrefs flag is set and a
            // pooled tap hint is placed on the first non-odd slot. Otherwise the 12s hint timer is
            // armed instead.
            if (PlayerPrefs.GetInt("MatchHintForLearnColor", 0) == 0)
            {
                PlayerPrefs.SetInt("MatchHintForLearnColor", 1);
                HelpObject = ParticleSpawner.ParticlePool.Spawn("HelpClick");
                HelpObject.Find("hand_click").GetComponent<Animator>().enabled = false;
                HelpObject.GetComponent<RectTransform>().localScale = Vector3.one;
                for (int i = 0; i < FirstObjImg.Count; i++)
                {

                    if (i != WrongColorPosition)
                    {
                        HelpObject.SetParent(FirstObjImg[i].transform.Find("Img-Obj"));
                        HelpObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(20f, -30f, 0f);
                        break;
                    }
                }
                HelpObject.Find("hand_click").gameObject.SetActive(false);
                HelpObject.GetComponent<HandClick_Anim>().hintNumber = 1;
                HelpObject.GetComponent<HandClick_Anim>().StartHint();
            }
            else
            {
                // The remaining checks stop the timer from re-arming once three items are found or
                // the board is finished.
                if (WindowCount == 1 && GreenTickCount < 3 && StartHint)
                {
                    if (IsInvoking("StartHintForWindow1"))
                        CancelInvoke("StartHintForWindow1");
                    Invoke("StartHintForWindow1", 12f);
                }

            }

        }
        else if (WindowCount == 2)
        {
            // Basket board: the basket and the board appear after 0.5s, and items start their
            // intro 2s later.
            yield return new WaitForSeconds(0.5f);
            Basket.SetActive(true);
            SecondBoardObj.SetActive(true);
            basketObjParent = Basket.transform.Find("ColorObjParent").transform;
            yield return new WaitForSeconds(2f);
            for (int i = 0; i < SecondObjImg.Count; i++)
            {
                if (i == 0)
                {
                    DifferentColor = GetObjectColor();
                    DifferentColorObject = GetRandomObject();
                    // While the first-time drag demo is still pending, the odd item goes in slot
                    // 1–3. This keeps slot 0, which the demo uses, holding a target-colour item.
                    if (PlayerPrefs.GetInt("MatchHintForLearnColor1", 0) == 0)
                    {
                        PositionOfDifferentColor = Random.Range(1, 4);
                    }
                    else
                    {
                        PositionOfDifferentColor = Random.Range(0, 4);
                    }

                    if (LoadObject.Contains(DifferentColorObject))
                    {
                        i--;
                        continue;
                    }
                    if (RunningColor == DifferentColor)
                    {
                        i--;
                        continue;
                    }
                }
                if (i == PositionOfDifferentColor)
                {
                    (SecondObjImg[i].transform.Find("Img-Obj")).GetComponent<Image>().sprite = Resources.Load("Textures/Mode-5/Upper Images/" + DifferentColorObject.ToString() + "_" + DifferentColor.ToString() + "_U",
                        typeof(Sprite)) as Sprite;
                    WrongColorPosition = PositionOfDifferentColor;
                }
                else
                {
                    (SecondObjImg[i].transform.Find("Img-Obj")).GetComponent<Image>().sprite = LoadImagesForSelectColor[i];
                }
                yield return new WaitForSeconds(0.2f);
                (SecondObjImg[i].transform.Find("Img-Obj")).GetComponent<Image>().enabled = true;
                (SecondObjImg[i].transform.Find("Img-Obj")).GetComponent<Image>().SetNativeSize();
                StartCoroutine(PlayClip(ObjIntroSound, 0));
                (SecondObjImg[i].transform.Find("Img-Obj")).GetComponent<Animator>().SetTrigger("intro");
            }
            // The one-time drag demo shows slot 0's sprite moving from its glow point to the
            // basket's pos_obj. The hand keeps its own z, so only x and y follow the glow.
            if (PlayerPrefs.GetInt("MatchHintForLearnColor1", 0) == 0)
            {
                PlayerPrefs.SetInt("MatchHintForLearnColor1", 1);
                Hand = Instantiate(Resources.Load("Prefabs/hand_click_2")) as GameObject;
                Hand.transform.SetParent(ObjectInArea.transform);
                Hand.transform.Find("hand_click/shape").GetComponent<Image>().sprite = SecondObjImg[0].transform.Find("Img-Obj").GetComponent<Image>().sprite;
                Hand.transform.Find("hand_click/shape").GetComponent<Image>().SetNativeSize();
                Hand.GetComponent<RectTransform>().localScale = Vector3.one;
                Hand.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                Vector3 handPosition = SecondObjImg[0].transform.Find("Img-Obj/Img-Glow").position;
                handPosition.z = Hand.transform.position.z;
                Hand.transform.position = handPosition;
                Hand.transform.Find("hand_click").GetComponent<HandClick_Anim>().StartPoint = SecondObjImg[0].transform.Find("Img-Obj/Img-Glow");
                Hand.transform.Find("hand_click").GetComponent<HandClick_Anim>().EndPoint = GameObject.Find("Basket").transform.Find("pos_obj");
                Hand.transform.Find("hand_click").GetComponent<Animator>().enabled = true;
                Hand.transform.Find("hand_click").GetComponent<Animator>().SetTrigger("ObjInBasket");
            }
            else
            {
                // Without the demo, the 12s drag hint is armed instead.
                if (WindowCount == 2 && InBasketCount < 3 && StartHint)
                {
                    if (IsInvoking("StartHintAgain"))
                        CancelInvoke("StartHintAgain");
                    Invoke("StartHintAgain", 12f);
                }
            }
        }
        // Clearing these lists lets the next LoadData draw fresh objects and sprites.
        closeBtn.SetActive(true);
        LoadObject.Clear();
        LoadImagesForSelectColor.Clear();
        yield return new WaitForSeconds(0.78f);
        // Cancelling before InvokeRepeating keeps only one 13s motivation repeat active.
        if (IsInvoking("LionMotivation"))
            CancelInvoke("LionMotivation");
        InvokeRepeating("LionMotivation", 13, 13);
    }
    /// <summary>
    /// Called on every accepted touch start. It cancels the pending basket hint and removes the
    /// hint object for the current board: the hand on the basket board, the pooled tap hint on the
    /// tap board.
    /// </summary>
    public void DestroyHintifAvailable()
    {
        CancelInvoke("StartHintAgain");
        
            if (WindowCount ==2)
            {
                if (Hand != null)
                {
                    Destroy(Hand);
                }
            }
            else
            {
                if (HelpObject != null)
                {
                    Destroy(HelpObject.gameObject);
                }
            }

    }
    #region Hints
    /// <summary>
    /// Timed tap hint. It finds the first slot that is not the odd one and whose collider is still
    /// on. Correct taps turn colliders off, so repeated hints move on to untapped items.
    /// </summary>
    public void StartHintForWindow1()
    {
        if (WindowCount == 1)
        {
            if (HelpObject != null)
            {
                Destroy(HelpObject.gameObject);
            }
            Transform NonClickObj = null;
            for (int i = 0; i < FirstObjImg.Count; i++)
            {
                if (FirstObjImg[i].transform.Find("Img-Obj").GetComponent<BoxCollider2D>().enabled && WrongColorPosition != i)
                {
                    NonClickObj = FirstObjImg[i].transform;
                    break;
                }
            }
            if (NonClickObj != null && StartHint)
            {
                HelpObject = ParticleSpawner.ParticlePool.Spawn("HelpClick");
                HelpObject.Find("hand_click").GetComponent<Animator>().enabled = false;
                HelpObject.GetComponent<RectTransform>().localScale = Vector3.one;
                for (int i = 0; i < FirstObjImg.Count; i++)
                {
                    if (i != WrongColorPosition)
                    {
                        HelpObject.SetParent(NonClickObj.transform.Find("Img-Obj"));
                        HelpObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(20f, -30f, 0f);
                        break;
                    }
                }
                HelpObject.Find("hand_click").gameObject.SetActive(false);
                HelpObject.GetComponent<HandClick_Anim>().hintNumber = 1;
                HelpObject.GetComponent<HandClick_Anim>().StartHint();
            }
        }

    }
    /// <summary>
    /// Timed drag hint. A slot with no Img-Obj child has already had its item moved into the
    /// basket, so the first non-odd slot that still holds one becomes the demo's start point.
    /// </summary>
    public void StartHintAgain()
    {
        if (Hand != null)
        {
            Destroy(Hand);
        }
        if (InBasketCount < 3 && StartHint)
        {
            Transform NonClickObj = null;
            for (int i = 0; i < SecondObjImg.Count; i++)
            {
                if (SecondObjImg[i].transform.Find("Img-Obj") != null && WrongColorPosition != i)
                {
                    NonClickObj = SecondObjImg[i].transform;
                    break;
                }
            }
            if (NonClickObj != null)
            {
                Hand = Instantiate(Resources.Load("Prefabs/hand_click_2")) as GameObject;
                Hand.transform.SetParent(ObjectInArea.transform);
                Hand.transform.Find("hand_click/shape").GetComponent<Image>().sprite = NonClickObj.transform.Find("Img-Obj").GetComponent<Image>().sprite;
                Hand.transform.Find("hand_click/shape").GetComponent<Image>().SetNativeSize();
                Hand.GetComponent<RectTransform>().localScale = Vector3.one;
                Hand.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                Vector3 handPosition = NonClickObj.transform.Find("Img-Obj/Img-Glow").position;
                handPosition.z = Hand.transform.position.z;
                Hand.transform.position = handPosition;
                Hand.transform.Find("hand_click").GetComponent<HandClick_Anim>().StartPoint = NonClickObj.transform.Find("Img-Obj/Img-Glow");
                Hand.transform.Find("hand_click").GetComponent<HandClick_Anim>().EndPoint = GameObject.Find("Basket").transform.Find("pos_obj");
                Hand.transform.Find("hand_click").GetComponent<Animator>().enabled = true;
                Hand.transform.Find("hand_click").GetComponent<Animator>().SetTrigger("ObjInBasket");
            }
        }

    }
    #endregion

    #region PlayClip
    /// <summary>
    /// Plays the TOUCH prompt and the lion after 2.2s. Codes map 1 yellow, 2 purple, 3 red, 4
    /// orange, 5 brown, 6 blue, 7 green and 8 pink; any other code plays nothing.
    /// </summary>
    void PlayHintSoundMode1(int Color)
    {
        StartCoroutine(GamePlay_Lion.Instance.ShowingAlphabats(2.2f));
        switch (Color)
        {
            case 1:
                StartCoroutine(PlayClip(LearnColorSounds.instance.TouchYellow, 2.2f));
                break;
            case 2:
                StartCoroutine(PlayClip(LearnColorSounds.instance.TouchPurple, 2.2f));
                break;
            case 3:
                StartCoroutine(PlayClip(LearnColorSounds.instance.TouchRed, 2.2f));
                break;
            case 4:
                StartCoroutine(PlayClip(LearnColorSounds.instance.TouchOrange, 2.2f));
                break;
            case 5:
                StartCoroutine(PlayClip(LearnColorSounds.instance.TouchBrown, 2.2f));
                break;
            case 6:
                StartCoroutine(PlayClip(LearnColorSounds.instance.TouchBlue, 2.2f));
                break;
            case 7:
                StartCoroutine(PlayClip(LearnColorSounds.instance.TouchGreen, 2.2f));
                break;
            case 8:
                StartCoroutine(PlayClip(LearnColorSounds.instance.TouchPink, 2.2f));
                break;
        }

    }
    /// <summary>
    /// Same mapping as PlayHintSoundMode1, using the COLLECT clips and a 2.8s delay.
    /// </summary>
    void PlayHintSoundMode2(int Color)
    {
        StartCoroutine(GamePlay_Lion.Instance.ShowingAlphabats(2.8f));
        switch (Color)
        {
            case 1:
                StartCoroutine(PlayClip(LearnColorSounds.instance.CollectYellow, 2.8f));
                break;
            case 2:
                StartCoroutine(PlayClip(LearnColorSounds.instance.CollectPurple, 2.8f));
                break;
            case 3:
                StartCoroutine(PlayClip(LearnColorSounds.instance.CollectRed, 2.8f));
                break;
            case 4:
                StartCoroutine(PlayClip(LearnColorSounds.instance.CollectOrange, 2.8f));
                break;
            case 5:
                StartCoroutine(PlayClip(LearnColorSounds.instance.CollectBrown, 2.8f));
                break;
            case 6:
                StartCoroutine(PlayClip(LearnColorSounds.instance.CollectBlue, 2.8f));
                break;
            case 7:
                StartCoroutine(PlayClip(LearnColorSounds.instance.CollectGreen, 2.8f));
                break;
            case 8:
                StartCoroutine(PlayClip(LearnColorSounds.instance.CollectPink, 2.8f));
                break;
        }
    }
    /// <summary>
    /// After a zero-second wait, shows the hand inside the tap hint and triggers its ClickHint
    /// animation.
    /// </summary>
    IEnumerator ShowHelp()
    {
        yield return new WaitForSeconds(0);
        HelpObject.Find("hand_click").gameObject.SetActive(true);
        HelpObject.Find("hand_click").GetComponent<Animator>().enabled = true;
        HelpObject.Find("hand_click").GetComponent<Animator>().SetTrigger("ClickHint");
    }
    #endregion

    /// <summary>
    /// Returns an object id from 1 to 22, because Unity's integer Random.Range excludes the upper
    /// bound.
    /// </summary>
    int GetRandomObject()
    {
        return UnityEngine.Random.Range(1, 23);
    }
    /// <summary>
    /// Returns a colour code from 1 to 8, matching the cases of the prompt switches.
    /// </summary>
    int GetObjectColor()
    {
        return UnityEngine.Random.Range(1, 9);
    }
    IEnumerator MatchHint()
    {
        yield return new WaitForSeconds(0.78f);

    }



    /// <summary>
    /// Handles every active touch each frame. A new touch is only taken while no finger is tracked,
    /// input is allowed and the close slider is not pressed. Moves only count for the tracked
    /// finger. Any touch that ends re-arms the 6s tap hint on the tap board.
    /// </summary>
    void Update()
    {
       
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began && targetFingerId == -1)
                {
                    if (InputController.canInput && !ConstantData.isClosePressed)
                    {
                        OnTouchStart(touch.position, touch.fingerId);
                        DestroyHintifAvailable();
                    }

                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    if (targetFingerId == touch.fingerId)
                    {
                        if (InputController.canInput)
                        {
                            OnDragObject(touch.position, touch.fingerId);

                        }
                    }
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    // An ending touch from the tracked finger is handled even while input is
                    // blocked, so the drag state is released whenever that finger lifts.
                    if (InputController.canInput || targetFingerId == touch.fingerId)
                    {
                        OnDragObjectEnd(touch.fingerId);
                    }
                    if (WindowCount == 1 && GreenTickCount < 3 && StartHint)
                    {
                        if (IsInvoking("StartHintForWindow1"))
                            CancelInvoke("StartHintForWindow1");
                        Invoke("StartHintForWindow1", 6f);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Casts a zero-length 2D ray at the touch point to find the item under it. Any hit counts as
    /// interaction: the lion's userIntract flag is set and the 13s motivation timer restarts from
    /// now. On the tap board the item is judged at once; on the basket board it is enlarged to 1.2
    /// with its Animator off, so the scale holds during the drag.
    /// </summary>
    void OnTouchStart(Vector3 position, int fingerid)
    {
        if (InputController.canInput)
        {
            position.z = 0;
            ray = Camera.main.ScreenToWorldPoint(new Vector2(position.x, position.y));
            hit = Physics2D.Raycast(ray, Vector2.zero);
            if (hit.collider != null)
            {
                ismousepress = true;
                TargetObjectPosition = ReturnClickedObjects(hit, position, fingerid);
                GamePlay_Lion.Instance.userIntract = true;
                if (IsInvoking("LionMotivation"))
                    CancelInvoke("LionMotivation");
                InvokeRepeating("LionMotivation", 13, 13);
                if (FirstBoardObj.activeInHierarchy)
                {
                    if (TargetObjectPosition != null)
                    {
                        if (HelpObject != null)
                        {
                            Destroy(HelpObject.gameObject);
                        }
                        ToDidGreenCheckMark(TargetObjectPosition);
                    }

                }
                else
                {
                    TargetObjectPosition.GetComponent<Animator>().enabled = false;
                    TargetObjectPosition.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);
                }
            }
        }
    }
    void DisableInputForDelay()
    {
        InputController.Instance.DisableInputForDelay(0.3f);
    }
    /// <summary>
    /// Reads the colour from the tapped sprite's name. A correct tap turns that item's collider
    /// off, so the ray cannot hit it again and it cannot be counted twice. The first correct tap
    /// triggers the rabbit, the second a random praise clip and the lion, and the third completes
    /// the board. Example: with RunningColor 3, a sprite named 12_3_U is correct.
    /// </summary>
    void ToDidGreenCheckMark(GameObject TapObject)
    {
        int TapObjColor = FindColor((TapObject.GetComponent<Image>().sprite).name);
        if (TapObjColor == RunningColor)
        {
            StartCoroutine(CheckMark(TapObject));
            StartCoroutine(PlayClip(RightMatchSound, 0f));
            GreenTickCount++;
            TapObject.GetComponent<BoxCollider2D>().enabled = false;
            if (GreenTickCount == 1)
            {
                RabbitBottomGamePlay.instance.RabbitBottomCompleteRandom(6);
                isRabbitBoard = false;
            }
            else if (GreenTickCount == 3)
            {
                StartCoroutine(BoardParticle());
            }
            else if (GreenTickCount == 2)
            {
                switch (Random.Range(0, 3))
                {
                    case 0:
                        StartCoroutine(PlayClip(PerfectVoice, 0f));
                        break;
                    case 1:
                        StartCoroutine(PlayClip(NiceVoice, 0f));
                        break;
                    case 2:
                        StartCoroutine(PlayClip(SuperbVoice, 0f));
                        break;
                }
                GamePlay_Lion.Instance.MotivateAnimation(2);
            }
        }
        else
        {
            StartCoroutine(WrongCheck(TapObject));
        }
    }
    /// <summary>
    /// Attaches a pooled selection particle to the item and fires its toy_select animation.
    /// </summary>
    IEnumerator CheckMark(GameObject RightObject)
    {
        Transform Toytrail = ParticleSpawner.ParticlePool.Spawn("toy_select");
        Toytrail.SetParent(RightObject.transform);
        Toytrail.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        Toytrail.GetComponent<RectTransform>().localScale = Vector3.one;
        RightObject.GetComponent<Animator>().SetTrigger("toy_select");
        yield return new WaitForSeconds(1.33f);
    }
    /// <summary>
    /// Plays the lion's wrong reaction and the item's WrongMatch animation; the tap counter is not
    /// changed.
    /// </summary>
    IEnumerator WrongCheck(GameObject WrongObject)
    {
        GamePlay_Lion.Instance.WrongAnimationCall();
        WrongObject.GetComponent<Animator>().SetTrigger("WrongMatch");
        yield return new WaitForSeconds(0f);
    }
    /// <summary>
    /// Splits the name on '_' and parses the second part, so "12_3_U" gives 3. A name without an
    /// underscore or without a number in that position throws.
    /// </summary>
    int FindColor(string Name)
    {
        string[] words = Name.Split('_');
        return int.Parse(words[1]);

    }
    /// <summary>
    /// On the basket board only, moves the held item with the finger and raises its canvas order to
    /// 8 so it draws above the others. It also turns off the close handle's raycaster during the
    /// drag. Every move checks the basket area, so an item is accepted as soon as it enters, before
    /// the finger lifts.
    /// </summary>
    void OnDragObject(Vector3 position, int fingerId)
    {
        if (TargetObjectPosition != null && targetFingerId == fingerId && !FirstBoardObj.activeInHierarchy
            && ismousepress)
        {
            CloseHandle.GetComponent<GraphicRaycaster>().enabled = false;
            position.z = 0;
            Vector3 TouchPos = Camera.main.ScreenToWorldPoint(position);
            TargetObjectPosition.GetComponent<Canvas>().sortingOrder = 8;
            TargetObjectPosition.transform.position = new Vector3(TouchPos.x, TouchPos.y, 0);
            ToCheckInBasket(TargetObjectPosition, TouchPos);
        }
    }
    /// <summary>
    /// Accepts a target-colour item inside the basket area: within one world unit of ObjectInArea
    /// vertically, with x from -1.5 to 4.6. The vertical difference is truncated, so 0.8 or -0.6
    /// becomes 0 and passes, while 1.2 becomes 1 and fails. Items of other colours in the area stay
    /// under the finger.
    /// </summary>
    void ToCheckInBasket(GameObject DragObject, Vector3 ObjectPostion)
    {
        int TapObjColor = FindColor((DragObject.GetComponent<Image>().sprite).name);
        if ((int)(ObjectInArea.transform.position.y - ObjectPostion.y) == 0 && ObjectPostion.x >= -1.5f && ObjectPostion.x <= 4.6f)
        {
            if (TapObjColor == RunningColor)
            {
                // Input pauses for 0.3s and ismousepress is cleared, so later move events no
                // longer drag the item out of the basket.
                DisableInputForDelay();
                if (Hand != null)
                {
                    Destroy(Hand.gameObject);
                }
                ismousepress = false;
                // With its collider off, the item is excluded from later raycasts, hints and the
                // release handling in OnDragObjectEnd.
                TargetObjectPosition.GetComponent<BoxCollider2D>().enabled = false;
                TargetObjectPosition.transform.SetParent(basketObjParent);
                Basket.GetComponent<Animator>().SetTrigger("ObjIn");
                TargetObjectPosition.GetComponent<Canvas>().sortingOrder = 1;
                TargetObjectPosition.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                // The count sets the item's spot in the basket (x -75, 0, 75) and the reaction.
                // The second item also triggers the rabbit, and the third starts board completion.
                InBasketCount++;
                if (InBasketCount == 1)
                {
                    TargetObjectPosition.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-75f, 17f, 0f);
                    BasketParticle(TargetObjectPosition);
                    GamePlay_Lion.Instance.MotivateAnimation(1);
                    StartCoroutine(PlayClip(Basket1));
                }
                else if (InBasketCount == 2)
                {
                    switch (Random.Range(0, 3))
                    {
                        case 0:
                            StartCoroutine(PlayClip(PerfectVoice, 0f));
                            break;
                        case 1:
                            StartCoroutine(PlayClip(NiceVoice, 0f));
                            break;
                        case 2:
                            StartCoroutine(PlayClip(SuperbVoice, 0f));
                            break;
                    }
                    GamePlay_Lion.Instance.MotivateAnimation(2);
                    TargetObjectPosition.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 17f, 0f);
                    BasketParticle(TargetObjectPosition);
                    RabbitBottomGamePlay.instance.RabbitBottomCompleteRandom(6);
                    isRabbitBoard = false;
                    StartCoroutine(PlayClip(Basket2));
                }
                else if (InBasketCount == 3)
                {
                    switch (Random.Range(0, 2))
                    {
                        case 0:
                            StartCoroutine(PlayClip(UdidItVoice, 0f));
                            break;
                        case 1:
                            StartCoroutine(PlayClip(ThatWasAwesome, 0f));
                            break;
                    }
                    GamePlay_Lion.Instance.MotivateAnimation(3);
                    TargetObjectPosition.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(75f, 17f, 0f);
                    BasketParticle(TargetObjectPosition);
                    StartCoroutine(PlayClip(Basket3));
                    StartCoroutine(BoardParticle());
                }
            }
            // Any move inside the area re-arms the basket hint for 6s from now.
            if (WindowCount == 2 && InBasketCount < 3 && StartHint)
            {
                if (IsInvoking("StartHintAgain"))
                    CancelInvoke("StartHintAgain");
                Invoke("StartHintAgain", 6f);
            }
        }
    }
    /// <summary>
    /// Spawns the pooled effect named collect_ followed by the current colour's name.
    /// </summary>
    void BasketParticle(GameObject ParticleParent)
    {
        if (ParticleParent != null)
        {
            Transform ToyContainerTrail = ParticleSpawner.ParticlePool.Spawn("collect_"+ColorName);
            ToyContainerTrail.SetParent(ParticleParent.transform);
            ToyContainerTrail.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 30, -1);
            ToyContainerTrail.GetComponent<RectTransform>().localScale = Vector3.one;
        }
    }
    /// <summary>
    /// Runs when a touch ends. If no finger is tracked, it only re-arms the hint. For the tracked
    /// finger it clears the drag state and, on the basket board, returns an undropped item
    /// (collider still on) to its slot at scale 1. The lion's wrong reaction and the WrongMatch
    /// trigger apply only to other colours; the wrong-match sound plays for any undropped item.
    /// </summary>
    void OnDragObjectEnd(int fingerId)
    {
        if(targetFingerId == -1)
        {
            if (WindowCount == 2 && InBasketCount < 3 && StartHint)
            {
                if (IsInvoking("StartHintAgain"))
                    CancelInvoke("StartHintAgain");
                Invoke("StartHintAgain", 6f);
            }
        }
        if (targetFingerId == fingerId)
        {
            targetFingerId = -1;
            ismousepress = false;
            GamePlay_Lion.Instance.userIntract = false;
            CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
            if (SecondBoardObj.activeInHierarchy && TargetObjectPosition != null && TargetObjectPosition.GetComponent<BoxCollider2D>().enabled)
            {
                if (RunningColor != FindColor((TargetObjectPosition.GetComponent<Image>().sprite).name))
                {
                    GamePlay_Lion.Instance.WrongAnimationCall();
                    TargetObjectPosition.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                    TargetObjectPosition.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
                    TargetObjectPosition.GetComponent<Animator>().enabled = true;
                    TargetObjectPosition.GetComponent<Animator>().SetTrigger("WrongMatch");
                }
                StartCoroutine(PlayClip(WrongMatchSound, 0f));
                TargetObjectPosition.GetComponent<Canvas>().sortingOrder = 3;
                TargetObjectPosition.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                TargetObjectPosition.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
                TargetObjectPosition.GetComponent<Animator>().enabled = true;
                TargetObjectPosition = null;
            }
            if (WindowCount == 2 && InBasketCount < 3 && StartHint)
            {
                if (IsInvoking("StartHintAgain"))
                    CancelInvoke("StartHintAgain");
                Invoke("StartHintAgain", 6f);
            }
        }
    }
    /// <summary>
    /// Completion sequence for both boards. Colliders go off and motivation stops first. At about
    /// 0.95s the music fades, at 1.25s the lion jumps, at 1.75s the wave sequence starts, at 2.75s
    /// the board particles appear, and at 5.25s the next button slides to y -275 and then
    /// highlights.
    /// </summary>
    IEnumerator BoardParticle()
    {
        OffBoxCollider();
        CancelInvoke("LionMotivation");
        yield return new WaitForSeconds(0.95f);
        BgmusicChange.DoFadeBg = true;
        StartCoroutine(BgmusicChange.instance.TaskComplete(false));
        yield return new WaitForSeconds(0.3f);
        GamePlay_Lion.Instance.HappyJump();
        yield return new WaitForSeconds(0.5f);
        if (WindowCount == 1)
        {
            StartCoroutine(WaveAnimationMode1());
        }
        else if (WindowCount == 2)
        {
            StartCoroutine(waveAnimationMode2());
        }
        yield return new WaitForSeconds(1f);
        StartCoroutine(PlayClip(BoardParticleSound, 0f));
        Transform CompleteBoardParticle = ParticleSpawner.ParticlePool.Spawn("board_particles");
        CompleteBoardParticle.SetParent(BoardImage.transform);
        CompleteBoardParticle.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        CompleteBoardParticle.GetComponent<RectTransform>().localScale = Vector3.one;
        yield return new WaitForSeconds(2.5f);
        NxtBtn.transform.DOLocalMoveY(-275f, 0.45f, true).SetEase(Ease.Linear).OnComplete(() =>
        {
            NxtBtn.GetComponent<Animator>().SetTrigger("NextHighlight");
        });

    }
    /// <summary>
    /// On the basket board, slots whose item moved into the basket have no Img-Obj child, so they
    /// are skipped.
    /// </summary>
    void OffBoxCollider()
    {
        if (WindowCount == 1)
        {
            for (int i = 0; i < FirstObjImg.Count; i++)
            {
                FirstObjImg[i].transform.Find("Img-Obj").GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        else if (WindowCount == 2)
        {
            foreach (GameObject item in SecondObjImg)
            {
                if (item.transform.Find("Img-Obj") != null)
                {
                    item.transform.Find("Img-Obj").GetComponent<BoxCollider2D>().enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// Fades and scales down the odd item, adds a disappear particle and passes the slot to
    /// OnFirstBoardObjectiveComplete. The tween callback reads i after the loop has broken, so it
    /// still sees the odd slot's index. Uppr is filled at about 0.75s, before
    /// OnFirstBoardObjectiveComplete reads it at 1.1s. The colour name is spoken 1.2s later, and
    /// then WaveMode1 repeats every 2s.
    /// </summary>
    IEnumerator WaveAnimationMode1()
    {
        StartHint = false;
        if (IsInvoking("StartHintForWindow1"))
            CancelInvoke("StartHintForWindow1");
        Uppr.Clear();
        if (WindowCount == 1)
        {
            ImageHeader.GetComponent<Text>().text = ColorName.ToUpper();
        }
        for (int i = 0; i < FirstObjImg.Count; i++)
        {
            if (i == WrongColorPosition)
            {
                FirstObjImg[i].transform.Find("Img-Obj").GetComponent<Image>().DOFade(0.0f, 0.7f).OnStart(() =>
                {
                    FirstObjImg[i].transform.Find("Img-Obj").GetComponent<Animator>().SetTrigger("ScaleDown");
                });
                yield return new WaitForSeconds(0.25f);
                Transform LastFadeOut = ParticleSpawner.ParticlePool.Spawn("TracingSpineDisable");
                LastFadeOut.transform.SetParent(FirstObjImg[i].transform);
                LastFadeOut.GetComponent<RectTransform>().anchoredPosition = new Vector3(0.0f, 0.0f, -1f);
                LastFadeOut.GetComponent<RectTransform>().localScale = Vector3.one;
                StartCoroutine(OnFirstBoardObjectiveComplete(i));
                StartCoroutine(PlayClip(DissaperSound, 0f));
                yield return new WaitForSeconds(0.5f);
                break;
            }

        }
        for (int i = 0; i < FirstObjImg.Count; i++)
        {
            if (i != WrongColorPosition)
            {
                Uppr.Add(FirstObjImg[i].gameObject);
            }
        }

        yield return new WaitForSeconds(1.2f);
        if (AudioManager.Instance.isSoundEnabled)
        {
            StartCoroutine(LearnColorSounds.instance.LastColorSound(ColorName));
        }
        InvokeRepeating("WaveMode1", 2f, 2f);
        yield return null;
    }

    /// <summary>
    /// After 0.9s, hides the odd slot and enables the layout group, so the remaining items close up
    /// in a 600 by 225 board. It then fades them to full opacity over 5s.
    /// </summary>
    IEnumerator OnFirstBoardObjectiveComplete (int i)
    {
        yield return new WaitForSeconds(0.9f);
        FirstObjImg[i].gameObject.SetActive(false);
        Transform WhiteBoardParticle = ParticleSpawner.ParticlePool.Spawn("white_board_effect");
        WhiteBoardParticle.SetParent(mainPanel.transform.Find("MainBoard").transform);
        WhiteBoardParticle.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, -1);
        WhiteBoardParticle.GetComponent<RectTransform>().localScale = Vector3.one;
        yield return new WaitForSeconds(0.2f);
        for (int j = 0; j < Uppr.Count; j++)
        {
            Uppr[j].transform.Find("Img-Obj").GetComponent<Image>().DOFade(1f, 5f);
            Uppr[j].transform.Find("Img-Obj").GetComponent<Animator>().SetTrigger("FadeIN");
        }
        FirstBoardObj.GetComponent<RectTransform>().sizeDelta = new Vector2(600f, 225f);
        FirstBoardObj.GetComponent<HorizontalLayoutGroup>().enabled = true;
    }
   
    /// <summary>
    /// Starts the coroutine by name, so OnNext can stop it with StopCoroutine("WaveAnimMode1").
    /// </summary>
    void WaveMode1()
    {
        StartCoroutine("WaveAnimMode1");
    }
    /// <summary>
    /// One tick of the dance. Each of the first three ticks waves the three items 0.45s apart, and
    /// the first tick also plays WaveSound. The fourth tick starts ResetDanceCount, which restarts
    /// the repeat with a 2.7s delay and sets WaveCount back to 0, so the cycle and its sound begin
    /// again.
    /// </summary>
    IEnumerator WaveAnimMode1()
    {
        if (WaveCount == 0)
        {
            StartCoroutine(PlayClip(WaveSound, 0f));
        }
        if (WaveCount < 3)
        {
            WaveCount++;
            for (int i = 0; i < FirstObjImg.Count; i++)
            {
                if (i != WrongColorPosition)
                {
                    Uppr.Add(FirstObjImg[i].gameObject);
                }
            }
            Uppr[0].transform.Find("Img-Obj").GetComponent<Animator>().SetTrigger("Wave");
            yield return new WaitForSeconds(0.45f);
            Uppr[1].transform.Find("Img-Obj").GetComponent<Animator>().SetTrigger("Wave");
            yield return new WaitForSeconds(0.45f);
            Uppr[2].transform.Find("Img-Obj").GetComponent<Animator>().SetTrigger("Wave");
            Uppr.Clear();
        }
        else
        {
            if (IsDelayCalled)
            {
                IsDelayCalled = false;
                StartCoroutine(ResetDanceCount());
            }
        }

    }
    /// <summary>
    /// On the tap board, restarts WaveMode1 with a longer first delay. On the basket board it only
    /// waits 2.7s, while WaveMode2 keeps firing but does nothing because WaveCount is still 3. Both
    /// paths then clear the guard and the count.
    /// </summary>
    IEnumerator ResetDanceCount(bool IsMode1 = true)
    {
        if (IsMode1)
        {
            if (IsInvoking("WaveMode1"))
                CancelInvoke("WaveMode1");
            InvokeRepeating("WaveMode1", 2.7f, 2f);
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(2.7f);
        }

        IsDelayCalled = true;
        WaveCount = 0;
    }
    /// <summary>
    /// Basket-board completion. The odd item fades out, and about 1.7s later its slot hides and the
    /// layout group closes the gap. Each item in the basket then flies back to a slot that lost its
    /// Img-Obj, growing to 1.2, settling at 1, and ending with canvas order 3.
    /// </summary>
    IEnumerator waveAnimationMode2()
    {
        StartHint = false;
        if (IsInvoking("StartHintAgain"))
            CancelInvoke("StartHintAgain");
        Uppr.Clear();

        for (int i = 0; i < SecondObjImg.Count; i++)
        {
            if (i == WrongColorPosition)
            {
                SecondObjImg[i].transform.Find("Img-Obj").GetComponent<Image>().DOFade(0.0f, 0.7f).OnStart(() =>
                {
                    SecondObjImg[i].transform.Find("Img-Obj").GetComponent<Animator>().SetTrigger("ScaleDown");
                });
                StartCoroutine(PlayClip(DissaperSound, 0f));
                yield return new WaitForSeconds(0.25f);
                Transform LastFadeOut = ParticleSpawner.ParticlePool.Spawn("TracingSpineDisable");
                LastFadeOut.transform.SetParent(SecondObjImg[i].transform);
                LastFadeOut.GetComponent<RectTransform>().anchoredPosition = new Vector3(0.0f, 0.0f, -1f);
                LastFadeOut.GetComponent<RectTransform>().localScale = Vector3.one;
                yield return new WaitForSeconds(0.45f);
                yield return new WaitForSeconds(1f);
                SecondObjImg[i].gameObject.SetActive(false);
                SecondBoardObj.GetComponent<RectTransform>().sizeDelta = new Vector2(600f, 225f);
                SecondObjImg[i].GetComponentInParent<HorizontalLayoutGroup>().enabled = true;
                break;
            }
        }
        yield return new WaitForSeconds(0.8f);
        ImageHeader.GetComponent<Text>().text = ColorName.ToUpper();
        // For each slot the inner loop moves at most one basket child. Reparenting changes the
        // basket's child list, so the loop breaks straight afterwards. Slots that still have an
        // Img-Obj take nothing.
        foreach (GameObject item in SecondObjImg)
        {
            foreach (Transform obj in basketObjParent)
            {
                if (obj != null)
                {
                    if (item.transform.Find("Img-Obj") == null)
                    {
                        obj.SetParent(item.transform);
                        obj.gameObject.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f, 0f), 0.5f, false).
                        OnStart(() =>
                        {
                            obj.gameObject.GetComponent<RectTransform>().DOScale(1.2f, 0.35f).OnComplete(() =>
                            {
                                obj.gameObject.GetComponent<RectTransform>().DOScale(1f, 0.2f).SetEase(Ease.Linear);
                            });
                            obj.gameObject.GetComponent<Canvas>().sortingOrder = 2;
                        }).OnComplete(() =>
                        {
                            obj.gameObject.GetComponent<Canvas>().sortingOrder = 3;
                        });
                        StartCoroutine(PlayClip(Basket1Out, 0f));
                        yield return new WaitForSeconds(0.2f);
                        break;
                    }
                }
            }
        }
        for (int i = 0; i < SecondObjImg.Count; i++)
        {
            if (i != WrongColorPosition)
            {
                Uppr.Add(SecondObjImg[i].gameObject);
            }
        }
        // Animators are switched off so that the wave tweens in WaveAnimMode2 control scale and
        // position.
        for (int i = 0; i < Uppr.Count; i++)
        {
            Uppr[i].transform.Find("Img-Obj").GetComponent<Animator>().enabled = false;
            Uppr[i].transform.Find("Img-Obj").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }

        yield return new WaitForSeconds(0.5f);
        if (AudioManager.Instance.isSoundEnabled)
        {
            StartCoroutine(LearnColorSounds.instance.LastColorSound(ColorName));
        }

        yield return new WaitForSeconds(1f);
        // Waves start 1s later and repeat every 2s, started by name so OnNext can cancel them.
        InvokeRepeating("WaveMode2", 1f, 2f);
        yield return null;
    }
    void WaveMode2()
    {
        StartCoroutine("WaveAnimMode2");
    }
    /// <summary>
    /// Works like WaveAnimMode1, but each item bounces with DOTween. It rises to y 25 while growing
    /// to 1.2 over 0.4s, then returns to y 0 and scale 1. Items start 0.5s apart.
    /// </summary>
    IEnumerator WaveAnimMode2()
    {
        if (WaveCount == 0)
        {
            StartCoroutine(PlayClip(WaveSound, 0f));
        }
        if (WaveCount < 3)
        {
            WaveCount++;
            for (int i = 0; i < SecondObjImg.Count; i++)
            {
                if (i != WrongColorPosition)
                {
                    Uppr.Add(SecondObjImg[i].gameObject);
                }
            }
            for (int i = 0; i < 3; i++)
            {
                if (Uppr[i] != null)
                {
                    RectTransform ObjRect = Uppr[i].transform.Find("Img-Obj").GetComponent<RectTransform>();
                    ObjRect.DOScale(1.2f, 0.4f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        ObjRect.DOScale(1f, 0.4f).SetDelay(0.05f).SetEase(Ease.Linear).OnStart(() =>
                        {
                            ObjRect.DOAnchorPosY(0f, 0.4f, false).SetEase(Ease.Linear);
                        });
                    }).OnStart(() =>
                    {
                        ObjRect.DOAnchorPosY(25f, 0.4f, false).SetEase(Ease.Linear);
                    });

                    yield return new WaitForSeconds(0.5f);
                }
            }
            Uppr.Clear();
        }
        else
        {
            if (IsDelayCalled)
            {
                IsDelayCalled = false;
                StartCoroutine(ResetDanceCount(false));
            }

        }
    }

    /// <summary>
    /// Records the finger that owns the drag, zeroes the collider offset, and turns on the item's
    /// canvas overrideSorting so the sortingOrder values set during the drag take effect. With no
    /// hit it returns null and leaves the state as it was.
    /// </summary>
    GameObject ReturnClickedObjects(RaycastHit2D hit, Vector3 _touch, int fingerId)
    {
        GameObject targetObject = null;
        if (hit.collider != null)
        {
            targetFingerId = fingerId;
            targetObject = hit.collider.gameObject;
            ismousepress = true;
            targetObject.GetComponent<BoxCollider2D>().offset = new Vector3(0f, 0f);
            if (targetObject.GetComponent<Canvas>())
            {
                targetObject.GetComponent<Canvas>().overrideSorting = true;
            }

        }

        return targetObject;
    }
    /// <summary>
    /// Close path. It resets the completion count if a stamp screen exists, clears the gift and
    /// interaction flags, and blocks input for 1.5s. After 0.7s it idles the lion, sets WindowCount
    /// back to 1 and destroys this object.
    /// </summary>
    public IEnumerator OnClose()
    {
        if (StampCollection != null)
        {
            CompletionCount = 0;
        }
        CancelInvoke("LionMotivation");
        CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
        ConstantData.isGiftBoxPressed = false;
        GamePlay_Lion.Instance.userIntract = false;
        InputController.Instance.DisableInputForDelay(1.5f);
        yield return new WaitForSeconds(0.7f);
        GamePlay_Lion.Instance.Idle();
        WindowCount = 1;
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Ignored while input is blocked. It stops every wave timer and coroutine by name, moves the
    /// next button down to y -610, sets isNextPressed to mute pending delayed clips, and continues
    /// in Next.
    /// </summary>
    public void OnNext()
    {
        if (InputController.canInput)
        {
            WaveCount = 0;
            Uppr.Clear();
            isNextPressed = true;
            InputController.Instance.DisableInputForDelay(3f);
            AudioManager.Instance.PlayButtonClickSound();
            GamePlay_Lion.Instance.userIntract = false;
            NxtBtn.transform.DOLocalMoveY(-610f, 0.2f, true).SetEase(Ease.Linear);
            CancelInvoke("WaveTopObj");

            StopCoroutine("WaveAnimMode1");
            StopCoroutine("WaveAnimMode2");
            CancelInvoke("WaveMode1");
            CancelInvoke("WaveMode2");
            StopCoroutine("ResetDanceCount");
            CheckingSound();
            StartCoroutine(Next());
        }

    }
    /// <summary>
    /// Stops this object's AudioSource and plays its assigned clip again from the start.
    /// </summary>
    void CheckingSound()
    {
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Moves on from a finished board. It first destroys the old panel and resets both counters. It
    /// then clears whatever reward overlay the previous call left (sticker, good job, gift or
    /// stamp); if there was none, the level counter goes up.
    /// </summary>
    IEnumerator Next()
    {
        CancelInvoke("GlowUperImg");
        closeBtn.SetActive(false);
        CompletionCount++;
        if (mainPanel != null)
        {
            InBasketCount = 0;
            GreenTickCount = 0;
            Destroy(mainPanel.gameObject);
        }
        if (transform.Find("CollectSticker"))
        {
            transform.GetComponent<SelectColorObj>().enabled = true;
            Destroy(transform.Find("CollectSticker").gameObject);
        }
        else if (GoodJob)
        {
            GoodJob.GetComponent<RectTransform>().DOAnchorPosX(-1400f, 3.2f, false).
            SetDelay(0.77f).OnComplete(() =>
            {
                Destroy(GoodJob.gameObject);
            });
            RabbitMoving.instance.rabbitNextCalling(0.7f);

            if (Firework != null)
            {
                Destroy(Firework.gameObject);
            }
        }
        else if (transform.Find("GiftBox"))
        {
            transform.GetComponent<SelectColorObj>().enabled = true;
            ConstantData.isGiftBoxPressed = false;
            Destroy(transform.Find("GiftBox").gameObject);
            CompletionCount = 0;
        }
        else if (StampCollection != null)
        {
            transform.GetComponent<SelectColorObj>().enabled = true;
            Destroy(StampCollection);
            CompletionCount = 0;
        }
        else
        {
            GameUIController.Instance.LevelCompleteCount++;
        }

        // When GameUIController asks for a reward screen, only that screen is shown and no board
        // is loaded in this call.
        int ScreenId = GameUIController.Instance.GetLevelCompleteScreen(GameUIController.GameModes.CollectColorObj);
        if (ScreenId != -1)
        {
            GameUIController.LevelCompleteScreens screenName = (GameUIController.LevelCompleteScreens)ScreenId;
            switch (screenName)
            {
                case GameUIController.LevelCompleteScreens.good_job:
                    yield return StartCoroutine("GoodJobScreen");
                    break;

                case GameUIController.LevelCompleteScreens.stickers:
                    yield return StartCoroutine("CollectStickersScreen");
                    break;

                case GameUIController.LevelCompleteScreens.gift:
                    yield return StartCoroutine("GiftScreen");
                    break;

                case GameUIController.LevelCompleteScreens.stamp:
                    yield return StartCoroutine("StampScreen");
                    break;
            }
        }
        else
        {
            // With no reward screen, the board type alternates between tap and basket.
            if (WindowCount == 1)
            {
                WindowCount = 2;
            }
            else if (WindowCount == 2)
            {
                WindowCount = 1;
            }

            StartCoroutine(BgmusicChange.instance.StartPlayAgain());
            StartCoroutine(GamePlay_Lion.Instance.LionTransation());
            yield return new WaitForSeconds(0.7f);
            GameDataManager.Instance.Bg.SetTrigger("AnimGamePlayBg");
            InputController.Instance.DisableInputForDelay(4.5f);
            // NextCall spawns the new MainPanel 0.5s before LoadNewMain runs, because LoadData
            // looks up MainPanel under this transform.
            Invoke("NextCall", 0f);
            yield return new WaitForSeconds(0.5f);
            LoadNewMain();
        }
    }
    /// <summary>
    /// Adds the GoodJob banner, with (Clone) removed from its name, and 0.5s later a fireworks
    /// effect on the sky. The next Next call slides the banner off and destroys both.
    /// </summary>
    public IEnumerator GoodJobScreen()
    {
        GoodJob = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/GoodJob"));
        GoodJob.transform.SetParent(transform);
        GoodJob.name = GoodJob.name.Replace("(Clone)", string.Empty);
        GoodJob.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-92, 0, 0);
        GoodJob.GetComponent<RectTransform>().localScale = Vector3.one;
        yield return new WaitForSeconds(0.5f);
        Firework = ParticleSpawner.ParticlePool.Spawn("blast_color_fireworks");
        Firework.SetParent(transform.parent.Find("GamePlayBg/Img-Sky"));
        Firework.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2, -363, 180);
        Firework.GetComponent<RectTransform>().localScale = Vector3.one;
    }
    /// <summary>
    /// Disables this component, which stops Update from handling touches, and slides the sticker
    /// panel in from x 1200. Next re-enables the component when it finds CollectSticker under this
    /// transform; removing (Clone) from the name lets that lookup match.
    /// </summary>
    public IEnumerator CollectStickersScreen()
    {
        transform.GetComponent<SelectColorObj>().enabled = false;
        GameObject StickerCollect = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/CollectSticker"));
        StickerCollect.transform.SetParent(transform);
        StickerCollect.name = StickerCollect.name.Replace("(Clone)", string.Empty);
        StickerCollect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1200f, 0, 0);
        StickerCollect.GetComponent<RectTransform>().localScale = Vector3.one;
        StickerCollect.transform.DOLocalMoveX(0f, 1f, false);
        yield return new WaitForSeconds(0f);
    }
    /// <summary>
    /// Same pattern as the sticker screen, for the GiftBox panel placed at the origin.
    /// </summary>
    public IEnumerator GiftScreen()
    {
        transform.GetComponent<SelectColorObj>().enabled = false;
        GameObject GiftCollection = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/GiftBox"));
        GiftCollection.transform.SetParent(transform);
        GiftCollection.name = GiftCollection.name.Replace("(Clone)", string.Empty);
        GiftCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        GiftCollection.GetComponent<RectTransform>().localScale = Vector3.one;
        GiftCollection.transform.DOLocalMoveX(0f, 1f, false);
        yield return new WaitForSeconds(0f);
    }
    /// <summary>
    /// Same pattern again. The panel is kept in StampCollection, which Next and OnClose check
    /// directly.
    /// </summary>
    public IEnumerator StampScreen()
    {
        transform.GetComponent<SelectColorObj>().enabled = false;
        StampCollection = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/StampCollect/StampCollection"));
        StampCollection.transform.SetParent(transform);
        StampCollection.name = StampCollection.name.Replace("(Clone)", string.Empty);
        StampCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        StampCollection.GetComponent<RectTransform>().localScale = Vector3.one;
        StampCollection.transform.DOLocalMoveX(0f, 1f, false);
        yield return new WaitForSeconds(0f);
    }
    /// <summary>
    /// Spawns a fresh MainPanel under this object. On the tap board the whole panel slides in from
    /// x 1452 over 2.5s; on the basket board only MainBoard slides from x 1500 to 50.
    /// </summary>
    void NextCall()
    {
        
        isNextPressed = false;
        mainPanel = StackManager.Instance.SpawnPrefabFromResources("Prefabs/GameplayPrefab/Mode6/MainPanel",false);
        mainPanel.transform.SetParent(transform);
        mainPanel.SetActive(false);
        mainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        mainPanel.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        if (WindowCount == 1)
        {
            mainPanel.SetActive(true);
            mainPanel.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1452, 0, 0);
            mainPanel.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear);
        }
        else if (WindowCount == 2)
        {
            mainPanel.transform.Find("MainBoard").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1500, 70, 0);
            mainPanel.transform.Find("MainBoard").DOLocalMoveX(50, 2.5f, true).SetEase(Ease.Linear);
            mainPanel.SetActive(true);
        }
    }
    void LoadNewMain()
    {
        StartCoroutine(LoadData());
    }
    /// <summary>
    /// When focus returns, clears the drag state as if the tracked finger had lifted. On the basket
    /// board an undropped item goes back to its slot, and items of other colours get the wrong
    /// reaction.
    /// </summary>
    void OnApplicationFocus(bool status)
    {
        if (status)
        {
            targetFingerId = -1;
            ismousepress = false;
            GamePlay_Lion.Instance.userIntract = false;
            CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
            if (FirstBoardObj != null && FirstBoardObj.activeInHierarchy)
            {

            }
            else
            {
                if (TargetObjectPosition != null && TargetObjectPosition.GetComponent<BoxCollider2D>().enabled)
                {
                    if (RunningColor != FindColor((TargetObjectPosition.GetComponent<Image>().sprite).name))
                    {
                        GamePlay_Lion.Instance.WrongAnimationCall();
                        TargetObjectPosition.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                        TargetObjectPosition.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
                        TargetObjectPosition.GetComponent<Animator>().enabled = true;
                        TargetObjectPosition.GetComponent<Animator>().SetTrigger("WrongMatch");
                    }
                    TargetObjectPosition.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                    TargetObjectPosition.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
                    TargetObjectPosition.GetComponent<Animator>().enabled = true;
                    TargetObjectPosition = null;
                }

            }

        }
    }
    /// <summary>
    /// Plays a clip on this object's AudioSource when sound is enabled. Clips with no delay always
    /// play. Delayed clips are skipped if Next was pressed during the wait, or if the clip is
    /// WaveSound, so WaveSound is only heard when it is passed with no delay.
    /// </summary>
    IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0)
    {
        if (AudioManager.Instance.isSoundEnabled)
        {
            if (Delay != 0)
            {
                yield return new WaitForSeconds(Delay);
                if (!isNextPressed && CurrentClip != WaveSound)
                {
                    GetComponent<AudioSource>().PlayOneShot(CurrentClip);
                }
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot(CurrentClip);
            }
        }
    }
}
