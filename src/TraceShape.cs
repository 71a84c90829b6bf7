/*
 * Runs a shape-tracing round: loads a shape's sprites and path prefab, turns each named iTween
 * path into a dense list of target points, and lays green guide dots and white dots along the
 * current stroke. Start and NextFunCalling set a shape up through ShapeLoad,
 * GenerateGreenDotLogic, TracingSpineAnimation and setDots. Update then follows one finger through
 * drawlineContinue and DestrotGreenDots, which advance LetterIndex and raise linetracinddone when
 * the stroke ends. Lifting the finger lays out the next stroke, starts LetterTracingComplete after
 * the last one, or resets an unfinished stroke. OnBtnNext then shows a reward screen or moves on
 * to the next shape.
 */
using System.Collections;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Progress on a stroke lives in CurrentLine (1-based), LetterIndex and DestroyGreenCount. The dot
/// lists are instance fields. shapeNum, CompletionCount and TeachCount are static, so the place in
/// the shape order, the character rotation and the teach index carry over to the next TraceShape
/// that is created.
/// </summary>
public class TraceShape : MonoBehaviour
{
    /// <summary>
    /// Set in Awake only when still empty, so with two live TraceShape objects the first one keeps
    /// the slot.
    /// </summary>
    public static TraceShape instance;
    float AspectRatio;
    public ShapeDataScripatable ShapeData;
    /// <summary>
    /// 1-based id looked up in ShapeData outside teach mode. OnNextFun steps it and wraps 14 back
    /// to 1, so ids 1 to 13 are visited in turn.
    /// </summary>
    public static int shapeNum = 1;
    /// <summary>
    /// Selects the tracing character in TracingSpineAnimation. It counts 1 to 4 and resets to 0 on
    /// the fourth, so bee, dog, butterfly and rabbit take turns across shapes and instances.
    /// </summary>
    static int CompletionCount = 0;
    /// <summary>
    /// Number of strokes in the current shape, read from ShapeData. Path names run from ShapeName_1
    /// to ShapeName_LineCount.
    /// </summary>
    public static int LineCount;
    /// <summary>
    /// Index into lineCTemp[CurrentLine - 1] of the next dot the finger must reach. It goes back to
    /// 0 when a stroke ends, restarts or the shape changes.
    /// </summary>
    public static int LetterIndex;

    public static int DestroyCount;          // Count For Green Dot
    /// <summary>
    /// Index j of the next l_k_j green dot to hide. While a stroke is traced it rises in step with
    /// LetterIndex, one step per reached dot, so the two point at the same dense point.
    /// </summary>
    public static int DestroyGreenCount;     // count green Spot

    /// <summary>
    /// Guards the stroke-finished handling in Update so it runs once per stroke. setDots clears it
    /// when a new stroke becomes traceable.
    /// </summary>
    bool TracingDoneRepeat = true;
    /// <summary>
    /// True while the current stroke takes no tracing: before setDots has placed the end object,
    /// and after the last dot is reached. Update ignores new touches while it is set.
    /// </summary>
    bool linetracinddone = true;

    /// <summary>
    /// 1-based stroke number. List indexes, container names and object names use CurrentLine - 1.
    /// </summary>
    public static int CurrentLine;
    public static int FreeHandCount;
    /// <summary>
    /// One recorded finger path per finished stroke, appended on finger lift when TracingFirstTime
    /// is set.
    /// </summary>
    List<List<Vector3>> letterListHW = new List<List<Vector3>>();   // For Checking Is Tracing Regular
    public static int ShapeId;

    string ShapeName;
    public static int LetterCompletedCount;

    public static int MAXTEACH;    // For Finding How Much Shape We are going To Select
    /// <summary>
    /// Static index into SelectedData. OnDisable resets it to 0, and OnNextFun wraps it at
    /// MAXTEACH.
    /// </summary>
    public static int TeachCount = 0;

    GameObject MainPanel;
    GameObject ShapeImage;
    GameObject ShapeCap;
    GameObject ShapePanel;
    GameObject BackGround;
    GameObject ShapeParent;
    GameObject ShapePath;

    GameObject NxtBtn;
    GameObject closeBtn;
    public GameObject ShapeCompleteConfetti;

    GameObject CompleteConfettiPart;
    GameObject GoodJob;

    GameObject Lion;
    GameObject FreeHandLine;

    /// Temp Dot Logic
    List<Vector3> TempDotList = new List<Vector3>();

    string DotPath;
    /// <summary>
    /// Finger positions sampled in drawlineContinue for the current stroke. Once two are stored,
    /// each new sample is at least 0.45 units from the previous one.
    /// </summary>
    List<Vector3> pointsListHW = new List<Vector3>();
    /// <summary>
    /// Dot positions already sampled into pointsListHW, so a dot adds at most one finger point.
    /// </summary>
    List<Vector3> pointsListHWTemp = new List<Vector3>();

    /// <summary>
    /// Empty list that GenerateGreenDotLogic uses as the dot list of a path with fewer than two
    /// nodes. OnNextFun clears it.
    /// </summary>
    List<Vector3> points = new List<Vector3>();
    /// <summary>
    /// Dense points per stroke, built by GenerateGreenDotLogic and used for finger sampling.
    /// LetterTracingComplete clears it, which turns sampling off through the Count guard in
    /// drawlineContinue.
    /// </summary>
    List<List<Vector3>> lineC = new List<List<Vector3>>();      // To user for increasing Count
    /// <summary>
    /// Copies of the lists in lineC, used for hit tests and progress. They survive the clear of
    /// lineC and stay until OnNextFun empties them.
    /// </summary>
    List<List<Vector3>> lineCTemp = new List<List<Vector3>>();  // for Conveting To List Vector
    /// <summary>
    /// Set on the first touch that lands on the next dot. drawlineContinue samples finger points
    /// only after that.
    /// </summary>
    bool dragstart = false;
    /// <summary>
    /// Marks that tracing has begun, which lets a finished stroke's points be stored in
    /// letterListHW.
    /// </summary>
    bool TracingFirstTime = false;

    /// <summary>
    /// Raised by LetterTracingComplete so the completion sequence can't be started twice. OnNextFun
    /// and OnClose clear it.
    /// </summary>
    bool particalbool = false;
    /// <summary>
    /// Blocks the early-lift reset in Update once the whole shape is done. nextLetterProcess clears
    /// it.
    /// </summary>
    bool LetterCompleted = false;

    public GameObject HeaderBrush;
    /// <summary>
    /// True while the tracked finger is dragging. Update calls drawlineContinue only then.
    /// </summary>
    bool ismousepress;
    public GameObject HandObj;
    GameObject CloseHandle;



    List<string> SelectedData = new List<string>();  // Find Selected Shape from Given Data
    bool IsTeachMode = false;    // to Check Is Teach Mode

    /// <summary>
    /// The start object is the character dragged along the stroke, and the end object marks the
    /// stroke's last node. TracingSpineAnimation creates both, and setDots reparents them under
    /// Dots.
    /// </summary>
    GameObject DragObjectEnd;
    GameObject DragObjectStart;
    string GreenDotName = string.Empty;
    /// <summary>
    /// After setDots it holds the nodes of the current stroke. startsetposition and the finger-lift
    /// code read its first and last entries.
    /// </summary>
    Vector3[] itweenArray;      // To Save All Points
    /// <summary>
    /// World positions of the children of the current LineP_ container in sibling order, filled by
    /// createLetterDotArray.
    /// </summary>
    Vector3[] WhitePointsArray;    // For Hand Animation

    private Vector3 mousepos;
    /// <summary>
    /// Id of the finger being tracked, or -1 when none. Only that finger's moves and lift are
    /// handled.
    /// </summary>
    int finger_ID = -1;
    private AudioSource audioSource;
    /// <summary>
    /// Trail particle spawned when a touch starts on an open stroke, and destroyed when the tracked
    /// finger lifts.
    /// </summary>
    Transform DragParticle;
    GameObject StampCollection;
    /// <summary>
    /// Ticks of repeatSayHi since the last touch. Update zeroes it on every frame that has a touch.
    /// </summary>
    int LionIdleCounter = 0;

    [Header("SoundTraceMode :")]
    public AudioClip ModeName;
    public AudioClip trace_1, trace_2, trace_3, trace_4, trace_5, trace_6, trace_7, trace_8, trace_9, trace_10, trace_11, trace_12, trace_last;

    [Header("PositiveSound:")]
    public AudioClip Fantastic, outStanding, Perfect, superb, WonderFul, Nice, Amazing, YouDidIt, proudOfYou, thtWasAwesum, Great, AudianceCheers, dotpresent;
    public AudioClip ToneTaskComplete, WaveSound;
    public AudioClip UcanDoIt, IBeliveInU;

    /// <summary>
    /// Counts hidden white dots to pick the rising trace_1 to trace_11 clips in TraceDotMusic,
    /// wrapping after 11.
    /// </summary>
    int dotsRemoved = 0;
    /// <summary>
    /// Number of strokes praised so far. PlayPositiveSound wraps it after 8.
    /// </summary>
    int PositiveSoundCount = 0;

    /// <summary>
    /// The LineP_ container of the stroke just laid out, read by HandAnimation.
    /// </summary>
    GameObject ParentObject;
    /// <summary>
    /// Firework particle from GoodJobScreen. It is destroyed on Next, on close and in OnDisable.
    /// </summary>
    Transform Firework;
    /// <summary>
    /// Odd values play IBeliveInU and even values play UcanDoIt.
    /// </summary>
    int LionMotivationCount = 0;

    /// <summary>
    /// Sprite swapped onto selected green dots. Start loads it before GenerateGreenDotLogic runs,
    /// so GreenDotPositionChanges can use it.
    /// </summary>
    Sprite Square;
    #region All Functions Call

    /// <summary>
    /// Caches the aspect ratio and claims the singleton slot before Start runs.
    /// </summary>
    private void Awake()
    {
        // Width over height: 1920x1080 gives 1.78 and 1024x768 gives 1.33. Values under 1.5 choose
        // the shrunken layout, and the Small path prefabs for Rectangle and Oval.
        AspectRatio = (float)Screen.width / (float)Screen.height;
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Runs as a coroutine. The UI lookups and the first shape setup happen in the first frame; 0.2
    /// s later the character is created and the first stroke is laid out. TracingSpineAnimation
    /// must come before setDots and HighLightSpine, which use the objects it creates.
    /// </summary>
    private IEnumerator Start()
    {
        audioSource = transform.GetComponent<AudioSource>();
        // Child names are fixed. If a child is renamed, Find returns null and the lookups after it
        // fail.
        MainPanel = transform.Find("MainPanel").gameObject;
        ShapePanel = MainPanel.transform.Find("ShapePanel").gameObject;
        ShapeParent = ShapePanel.transform.Find("ShapeParent").gameObject;
        ShapeImage = ShapeParent.transform.Find("Shape").gameObject;
        ShapeCap = ShapeParent.transform.Find("ShapeCover").gameObject;
        BackGround = ShapeImage.transform.Find("BackGround").gameObject;
        NxtBtn = transform.Find("GamePlayClose/NextButton").gameObject;
        closeBtn = transform.Find("GamePlayClose/Slider").gameObject;
        CloseHandle = closeBtn.transform.Find("Handle Slide Area/Handle").gameObject;
        Square = Resources.Load("Textures/Shapes/Square", typeof(Sprite)) as Sprite;
        // Narrow screens (ratio under 1.5) shrink Rectangle and Oval to 0.85 and move the panel 30
        // units right; every other case uses scale 1 at the origin. ShapeLoad applies the same
        // rule once ShapeName is set.
        if (AspectRatio < 1.5f)
        {
            if (ShapeName == "Rectangle" || ShapeName == "Oval")
            {
                MainPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(30, 0, 0);
                MainPanel.GetComponent<RectTransform>().localScale = new Vector3(0.85f, 0.85f, 0.85f);
            }
            else
            {
                MainPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
                MainPanel.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }
        }
        else
        {
            MainPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
            MainPanel.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }
        Lion = transform.parent.Find("GamePlay-Lion").gameObject;
        Lion.SetActive(true);

        LetterIndex = 0;
        DestroyCount = 0;
        DestroyGreenCount = 0;

        CurrentLine = 1;
        particalbool = false;

        linetracinddone = true;
        TracingFirstTime = false;
        dragstart = false;

        // A teachmode value of 1 limits play to the shapes saved in SelectedShape. With 0 or no
        // key, shapes follow ShapeData in id order.
        if (PlayerPrefs.GetInt("teachmode", 0) == 0)
        {
            IsTeachMode = false;
        }
        else if (PlayerPrefs.GetInt("teachmode", 0) == 1)
        {
            IsTeachMode = true;
            MAXTEACH = 0;
            // The saved value is a '/'-separated list of shape names. For example, 'Star/Heart/'
            // splits into Star, Heart and an empty entry that is dropped, so MAXTEACH is 2. A
            // value of a single space leaves the list empty.
            if (PlayerPrefs.GetString("SelectedShape") != string.Empty)
            {
                string[] shapeNames = { };
                string savedShapes = PlayerPrefs.GetString("SelectedShape");

                if (savedShapes != " ")
                {
                    shapeNames = savedShapes.Split('/');
                }

                shapeNames.ToList().ForEach(o =>
                {
                    if (o != null && o != string.Empty)
                    {
                        SelectedData.Add(o);
                    }
                });
                MAXTEACH = SelectedData.Count;
                IsTeachMode = MAXTEACH > 0;   // nothing chosen: the shapes in their order
            }
        }
        // ShapeLoad must run first, because GenerateGreenDotLogic needs the ShapeName and
        // LineCount it sets.
        ShapeLoad();
        GenerateGreenDotLogic();

        StartCoroutine(SayingHI());
        // Ticks once a second from 2 s on, driving the idle prompts in repeatSayHi.
        InvokeRepeating("repeatSayHi", 2f, 1.0f);

        yield return new WaitForSeconds(0.2f);
        TracingSpineAnimation();
        StartCoroutine("setDots");        // setting up all dots
        HeaderBrush.GetComponent<Animator>().SetTrigger("BrushDown");
        // Started by name so that StopCoroutine("HighLightSpine") in Update can cancel it when the
        // first touch lands.
        StartCoroutine("HighLightSpine");    // target end Start Highlight
    }

    /// <summary>
    /// Makes the teach list start from its first entry when the next TraceShape starts, and removes
    /// a firework left from the Good Job screen.
    /// </summary>
    private void OnDisable()
    {
        TeachCount = 0;
        if (Firework != null)
        {
            Destroy(Firework.gameObject);
        }
    }
    /// <summary>
    /// Plays the mode name after 0.5 s and shows the lion 1.5 s later. It then says the shape name,
    /// if ShapeLoad has set one.
    /// </summary>
    IEnumerator SayingHI()
    {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(PlayClip(ModeName));
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(GamePlay_Lion.Instance.ShowingAlphabats());
        yield return new WaitForSeconds(0.2f);
        if (ShapeName != null)
        {
            ShapeNameSound.instance.ShapeNameIs(ShapeName);
        }
    }


    /// <summary>
    /// Invoked each second. At 15 ticks without a touch it shows the lion, which zeroes the
    /// counter, unless the lion reports user interaction; it plays a motivation clip either way.
    /// With the first call at 2 s and no touches, the prompt comes about 16 s in and then every 15
    /// s. If userIntract is true the counter isn't zeroed and runs past 15, so no further prompt
    /// plays until a touch resets it.
    /// </summary>
    void repeatSayHi()
    {
        LionIdleCounter++;
        if (LionIdleCounter == 15)
        {
            if (!GamePlay_Lion.Instance.userIntract)
            {
                showalphabet();
            }
            LionMotivationCount++;
            if (LionMotivationCount % 2 == 0)
            {
                StartCoroutine(PlayClip(UcanDoIt));
            }
            else
            {
                StartCoroutine(PlayClip(IBeliveInU));
            }
        }

    }

    /// <summary>
    /// Shows the lion and restarts the idle count.
    /// </summary>
    void showalphabet()
    {
        StartCoroutine(GamePlay_Lion.Instance.ShowingAlphabats());
        LionIdleCounter = 0;
    }

    /// <summary>
    /// Intro for the start character: a sparkle appears, then the character pops from scale 0 to
    /// 0.88. DoScaleUp fires 0.4 s later, past the 0.3 s tween's length, and sets 0.88 directly, so
    /// the final size holds even if the tween is cut short.
    /// </summary>
    IEnumerator HighLightSpine()
    {
        if (DragObjectStart != null)
        {
            yield return new WaitForSeconds(0.4f);
            Transform spineparticles = ParticleSpawner.ParticlePool.Spawn("sticker_effect");
            spineparticles.transform.SetParent(DragObjectStart.transform);
            spineparticles.transform.localScale = Vector3.one;
            spineparticles.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
            yield return new WaitForSeconds(0.2f);

            DragObjectStart.transform.localScale = Vector3.zero;
            DragObjectStart.SetActive(true);
            yield return new WaitForSeconds(0.2f);

            Invoke("DoScaleUp", 0.4f);
            DragObjectStart.transform.DOScale(new Vector3(0.88f, 0.88f, 0.88f), 0.3f);
            yield return new WaitForSeconds(0.15f);
            DragObjectStart.SetActive(true);
        }
    }

    void DoScaleUp()
    {
        if (DragObjectStart != null)
        {
            DragObjectStart.transform.localScale = new Vector3(0.88f, 0.88f, 0.88f);
        }
    }

    /// <summary>
    /// Same lion display and alternating clip as the idle prompt in repeatSayHi, without the idle
    /// count.
    /// </summary>
    void LionMotivation()
    {
        StartCoroutine(GamePlay_Lion.Instance.ShowingAlphabats());
        LionMotivationCount++;
        if (LionMotivationCount % 2 == 0)
        {
            StartCoroutine(PlayClip(UcanDoIt));
        }
        else
        {
            StartCoroutine(PlayClip(IBeliveInU));
        }
    }

    /// <summary>
    /// Pops the end object from scale 0 to 0.9 over 0.4 s with a sparkle. About 0.2 s later it
    /// shows the guiding hand if the hand is hidden.
    /// </summary>
    IEnumerator HighLightTargetSpine()
    {
        if (DragObjectEnd != null)
        {
            var spineparticles = ParticleSpawner.ParticlePool.Spawn("sticker_effect");
            spineparticles.transform.SetParent(DragObjectEnd.transform);
            spineparticles.transform.localScale = Vector3.one;
            spineparticles.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

            DragObjectEnd.SetActive(true);
            DragObjectEnd.transform.localScale = Vector3.zero;

            iTween.ScaleTo(DragObjectEnd, iTween.Hash("x", 0.9f, "y", 0.9f, "z", 0.9f, "time", 0.4f,
                              "easeType", iTween.EaseType.easeInSine));
            yield return new WaitForSeconds(0.15f);
            DragObjectEnd.SetActive(true);
            yield return new WaitForSeconds(0.05f);
            if (!HandObj.activeSelf)
            {
                HandObj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Chooses the shape for this round and loads its art. Outside teach mode the name comes from
    /// the ShapeData entry whose id is shapeNum; in teach mode it is SelectedData[TeachCount]. The
    /// id and stroke count are then read back by name, so the name must match a ShapeData entry.
    /// </summary>
    void ShapeLoad()
    {
        // Random.Range with ints excludes the upper bound, so the background pattern is one of 1
        // to 4.
        int bgnum = UnityEngine.Random.Range(1, 5);
        if (!IsTeachMode)
        {
            ShapeName = ShapeData.TraceShapeData.Find(o => o.ShapeId == shapeNum).ShapeName;
        }
        else if (IsTeachMode)
        {
            ShapeName = SelectedData[TeachCount];
        }
        ShapeId = ShapeData.TraceShapeData.Find(o => o.ShapeName == ShapeName).ShapeId;
        LineCount = ShapeData.TraceShapeData.Find(o => o.ShapeName == ShapeName).LineCount;
        HeaderBrush.transform.Find("Text").GetComponent<Text>().text = ShapeName.ToUpper();

        if (AspectRatio < 1.5f)
        {
            if (ShapeName == "Rectangle" || ShapeName == "Oval")
            {
                MainPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(30, 0, 0);
                MainPanel.GetComponent<RectTransform>().localScale = new Vector3(0.85f, 0.85f, 0.85f);
            }
            else
            {
                MainPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
                MainPanel.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }
        }
        else
        {
            MainPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
            MainPanel.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }

        BackGround.GetComponent<Image>().sprite = Resources.Load("Textures/Shapes/Pattern/" + bgnum, typeof(Sprite)) as Sprite;
        // Sprites are found by id. For example, ShapeId 5 loads Textures/Shapes/Shape/shape-5, and
        // the matching cover comes from the ShapeCaps folder.
        ShapeImage.GetComponent<Image>().sprite = Resources.Load("Textures/Shapes/Shape/shape-" + ShapeId, typeof(Sprite)) as Sprite;
        ShapePanel.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        ShapeImage.GetComponent<Image>().SetNativeSize();


        ShapeCap.GetComponent<Image>().sprite = Resources.Load("Textures/Shapes/ShapeCaps/shape-" + ShapeId, typeof(Sprite)) as Sprite;
        ShapeCap.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        ShapeCap.GetComponent<Image>().SetNativeSize();

        // The close slider appears 3 s after a shape loads.
        Invoke("setCloseOn", 3f);
    }
    void setCloseOn()
    {
        closeBtn.SetActive(true);
    }


    /// <summary>
    /// Builds the point list for each stroke. The path prefab is instantiated first, with the Small
    /// variant for Rectangle and Oval on narrow screens. Each stroke's nodes are then read from the
    /// iTween path named ShapeName_i. Gaps of more than 1 unit on either axis are filled, so
    /// neighbouring points stay within reach of the ±1 hit boxes used while tracing.
    /// </summary>
    void GenerateGreenDotLogic()
    {
        List<Vector3> pathPoints = new List<Vector3>();

        // To Generate Redirect Traing shape
        if (AspectRatio < 1.5f)
        {
            if (ShapeName == "Rectangle" || ShapeName == "Oval")
            {
                ShapePath = Instantiate(Resources.Load("Prefabs/GameplayPrefab/DotweenShapes/" + ShapeName + "Small")) as GameObject;
            }
            else
            {
                ShapePath = Instantiate(Resources.Load("Prefabs/GameplayPrefab/DotweenShapes/" + ShapeName)) as GameObject;
            }
        }
        else
        {
            ShapePath = Instantiate(Resources.Load("Prefabs/GameplayPrefab/DotweenShapes/" + ShapeName)) as GameObject;
        }
        ShapePath.transform.SetParent(transform);
        ShapePath.name = ShapeName;
        // Parented to this object rather than the panel, so sliding MainPanel doesn't move the
        // path. OnNextFun and OnClose destroy it.
        ShapePath.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -30f, 0);

        for (int i = 1; i <= LineCount; i++)
        {
            itweenArray = null;
            var pathName = ShapeName + "_" + i;
            // GetPath returns the node positions of the named path. For example, Square with
            // LineCount 4 reads Square_1 to Square_4.
            itweenArray = new Vector3[iTweenPath.GetPath(pathName).Length];
            itweenArray = iTweenPath.GetPath(pathName);
            pathPoints.Clear();
            for (int k = 0; k < itweenArray.Length; k++)
            {
                pathPoints.Add(itweenArray[k]);
            }

            List<Vector3> lineDots = new List<Vector3>();
            lineDots.Clear();

            // With fewer than two nodes, the dot list becomes the points field itself, so the
            // single node is written into points.
            if (pathPoints.Count < 2)  // for Single Dot
            {
                lineDots = points;
            }

            for (int j = 0; j < pathPoints.Count; j++)
            {
                if (j > 0)
                {

                    var xx = Mathf.Abs(pathPoints[j].x - pathPoints[j - 1].x);
                    var yy = Mathf.Abs(pathPoints[j].y - pathPoints[j - 1].y);
                    // A gap is filled when either axis differs by more than 1. Worked example from
                    // (0,0) to (4,0): the filled points are 1, 1.75, 2.3125, 3.15625 and 3.578125.
                    // The node 4 itself follows once the last span is under 1.
                    if (xx > 1 || yy > 1)
                    {
                        Vector3 p1 = pathPoints[j];
                        Vector3 p2 = pathPoints[j - 1];
                        while (true)
                        {
                            // Halves the span toward p2 until the midpoint lies within 1 of p2,
                            // and keeps that midpoint. The search then restarts from the kept
                            // point toward the node. The node itself is added once the span being
                            // halved is 1 unit or less. Midpoints take p1's z.
                            Vector3 mid = new Vector3((p1.x + p2.x) / 2, (p1.y + p2.y) / 2, p1.z);
                            var d2 = Mathf.Sqrt(Mathf.Pow(mid.x - p2.x, 2) + Mathf.Pow(mid.y - p2.y, 2));
                            if (d2 > 1)
                            {
                                p1 = mid;
                                continue;
                            }
                            else
                            {
                                lineDots.Add(mid);
                                var d3 = Mathf.Sqrt(Mathf.Pow(p1.x - p2.x, 2) + Mathf.Pow(p1.y - p2.y, 2));
                                if (d3 > 1)
                                {
                                    p1 = pathPoints[j];
                                    p2 = mid;
                                    continue;
                                }
                                else
                                {
                                    lineDots.Add(pathPoints[j]);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        lineDots.Add(pathPoints[j]);
                    }
                }

                else
                {
                    lineDots.Add(pathPoints[j]);
                }
            }

            // lineC index k holds stroke k + 1, matching the green container Green_k built next.
            lineC.Add(lineDots);
        }


        // lineCTemp gets new lists holding the same points, so clearing lineC later leaves these
        // intact.
        lineCTemp.Clear();
        for (int i = 0; i < lineC.Count; i++)
        {
            List<Vector3> lineDots = new List<Vector3>();
            for (int j = 0; j < lineC[i].Count; j++)
            {
                lineDots.Add(lineC[i][j]);
            }
            lineCTemp.Add(lineDots);
        }

        GenerateGreenDots();
    }

    /// <summary>
    /// Makes one Green_k container per stroke under the shape image, with a MaskImage dot named
    /// l_k_j at each dense point. DestrotGreenDots and ReGenarateGreen find the dots by these
    /// names.
    /// </summary>
    void GenerateGreenDots()
    {
        for (int k = 0; k < lineC.Count; k++)
        {
            GameObject go = new GameObject();
            go.AddComponent<RectTransform>();
            go.name = "Green_" + k;
            go.transform.SetParent(ShapeImage.transform);
            go.GetComponent<RectTransform>().localScale = Vector3.one;
            go.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            for (int j = 0; j < lineC[k].Count; j++)
            {
                GameObject dot = Instantiate(Resources.Load("MaskImage")) as GameObject;
                dot.name = "l_" + k + "_" + j;
                dot.transform.SetParent(go.transform);
                dot.SetActive(true);
                dot.GetComponent<RectTransform>().localScale = Vector3.one;
                // Uses the world position from the path, keeping the container's z.
                dot.transform.position = new Vector3(lineC[k][j].x, lineC[k][j].y, go.transform.position.z);
                GreenDotPositionChanges(k, j, dot);
            }
        }
    }

    /// <summary>
    /// Per-shape styling of particular green dots: chosen indices get the Square sprite, and some
    /// also get a fixed size and rotation. i is the stroke and j the dense-point index, so these
    /// tables follow the output of the gap filling in GenerateGreenDotLogic; editing a path's nodes
    /// shifts which dot each entry hits. Where only j is tested, as for Square, the change applies
    /// on every stroke.
    /// </summary>
    public void GreenDotPositionChanges(int i, int j, GameObject dot)
    {
        //p Line Change For Given Shape

        if (ShapeName == "Square")
        {
            if (j == 0 || j == 1 || j == 9 || j == 10 || j == 11)
            {
                dot.GetComponent<Image>().sprite = Square;
            }


        }
        else if (ShapeName == "Triangle")
        {
            if (j == 0 || j == 1 || j == 13 || j == 14 || j == 15)
            {
                dot.GetComponent<Image>().sprite = Square;

                if (i == 0)
                {
                    if (j == 14 || j == 15)
                    {
                        dot.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
                    }
                    dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 31);


                }
                else if (i == 1 && j == 13)
                {
                    dot.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 60);
                }
            }
            // Stroke 2's dot 13 also passes the test above; this block then gives it its own size
            // and rotation.
            if (i == 2 && j == 13)
            {
                dot.GetComponent<Image>().sprite = Square;
                dot.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 80);
                dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, -51);
            }
        }
        else if (ShapeName == "Rectangle")
        {
            if (j == 0 || j == 15 || j == 17)
            {
                dot.GetComponent<Image>().sprite = Square;
                dot.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 65);
            }
        }
        else if (ShapeName == "Oval")
        {
            if (j == 29)
            {
                dot.GetComponent<Image>().sprite = Square;
            }
        }
        else if (ShapeName == "Semicircle")
        {
            if (j == 0 || j == 19 || j == 25)
            {
                dot.GetComponent<Image>().sprite = Square;
                dot.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 80);
            }
        }
        else if (ShapeName == "Crescent")
        {
            if (i == 1)
            {
                if (j == 0 || j == 19)
                {
                    dot.GetComponent<Image>().sprite = Square;
                    dot.GetComponent<RectTransform>().sizeDelta = new Vector2(45, 42);
                    dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, -40);
                }
            }
        }
        else if (ShapeName == "Pentagon")
        {
            if (j == 0 || j == 7 || j == 9)
            {
                dot.GetComponent<Image>().sprite = Square;

                if (i == 0 && j == 0)
                {
                    dot.GetComponent<RectTransform>().sizeDelta = new Vector2(65, 80);
                    dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 52);
                }
                else if (i == 1 && j == 0)
                {
                    dot.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 80);
                    dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, -19);
                }
                else if (i == 3 && j == 0)
                {
                    dot.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 80);
                    dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 19);
                }
                else if (i == 4)
                {
                    if (j == 0 || j == 7)
                    {
                        dot.GetComponent<RectTransform>().sizeDelta = new Vector2(65, 80);
                        dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 42);
                    }
                }
            }
        }
        else if (ShapeName == "Rhombus")
        {
            if (j == 0 || j == 13 || j == 15)
            {
                dot.GetComponent<Image>().sprite = Square;
                dot.GetComponent<RectTransform>().sizeDelta = new Vector2(65, 80);
                dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 45);
            }

        }
        else if (ShapeName == "Heart")
        {
            if (i == 1)
            {
                if (j == 0 || j == 17)
                {
                    dot.GetComponent<Image>().sprite = Square;
                    dot.GetComponent<RectTransform>().sizeDelta = new Vector2(45, 90);
                }
            }
        }
        else if (ShapeName == "Hexagon")
        {
            // Dots 0, 9 and 11 of each stroke start at 80 by 90. The stroke cases below replace
            // the size or angle of some of them.
            if (j == 0 || j == 9 || j == 11)
            {
                dot.GetComponent<Image>().sprite = Square;
                dot.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 90);
                if (i == 0)
                {
                    if (j == 0)
                    {
                        dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 25);
                    }
                    else if (j == 11)
                    {
                        dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, -28);
                    }
                }
                else if (i == 1)
                {
                    if (j == 0)
                    {
                        dot.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 80);
                        dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 60); ;
                    }
                    else if (j == 9)
                    {
                        dot.GetComponent<RectTransform>().sizeDelta = new Vector2(90, 45);
                    }
                }
                else if (i == 2)
                {
                    if (j == 0)
                    {
                        dot.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 80);
                    }
                    else if (j == 9)
                    {
                        dot.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 90);
                        dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 33);
                    }
                }
                else if (i == 3)
                {
                    if (j == 0)
                    {
                        dot.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 100);
                        dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 30);
                    }
                    else if (j == 9)
                    {
                        dot.GetComponent<RectTransform>().sizeDelta = new Vector2(70, 100);
                        dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, -33);
                    }
                }
                else if (i == 4)
                {
                    if (j == 0)
                    {
                        dot.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 100);
                        dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, -30);
                    }
                    else if (j == 9)
                    {
                        dot.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 60); ;
                    }
                }
                else if (i == 5)
                {
                    if (j == 0)
                    {
                        dot.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 60); ;
                    }
                    else if (j == 9)
                    {
                        dot.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 90);
                        dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 28);
                    }
                }
            }
        }
        else if (ShapeName == "Star")
        {
            // Dot 0 of each stroke gets the sprite, with a size and angle set for strokes 1 to 4.
            // Stroke 0's dot 0 keeps its prefab size. Dot 10 on stroke 4 is handled separately.
            if (j == 0)
            {
                dot.GetComponent<Image>().sprite = Square;
                if (i == 1)
                {
                    dot.GetComponent<RectTransform>().sizeDelta = new Vector2(90, 45);
                    dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 51.6f);
                }
                else if (i == 2)
                {
                    dot.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 90);
                    dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 70.4f);
                }
                else if (i == 3)
                {
                    dot.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 90);
                }
                else if (i == 4)
                {
                    dot.GetComponent<RectTransform>().sizeDelta = new Vector2(90, 50);
                    dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 15.2f);
                }
            }
            if (j == 10 && i == 4)
            {
                dot.GetComponent<Image>().sprite = Square;
                dot.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 90);
                dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 40f);
            }
        }
        else if (ShapeName == "Arrow")
        {
            // Dots 1 to 3 are resized on every stroke, before the stroke-specific cases below.
            if (j == 1 || j == 2 || j == 3)
            {
                dot.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 60);
            }

            if (i == 1)
            {
                if (j == 0)
                {
                    dot.GetComponent<Image>().sprite = Square;
                    dot.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 100);
                    dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 66.5f);
                }
                else if (j == 11)
                {
                    dot.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 80);
                }
            }
            if (i == 2 && j == 0)
            {
                dot.GetComponent<Image>().sprite = Square;
                dot.GetComponent<RectTransform>().sizeDelta = new Vector2(140, 40);
            }
            if (i == 3 && j == 0)
            {
                dot.GetComponent<Image>().sprite = Square;
                dot.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 66.65f);
                dot.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 32.6f);
            }
            if (i == 4)
            {
                if (j == 0 || j == 4)
                {
                    dot.GetComponent<Image>().sprite = Square;
                    dot.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 31);
                }
            }
        }
    }

    /// <summary>
    /// Reactivates the current stroke's green dots after an early lift, undoing the
    /// SetActive(false) done by DestrotGreenDots.
    /// </summary>
    void ReGenarateGreen()
    {
        if (CurrentLine > LineCount)
        {
            GreenDotName = "MainPanel/ShapePanel/ShapeParent/Shape/Green_" + (CurrentLine - 1);
        }
        else
        {
            GreenDotName = "MainPanel/ShapePanel/ShapeParent/Shape/Green_" + (CurrentLine - 1);
        }

        if (transform.Find(GreenDotName).transform)
        {
            foreach (Transform child in transform.Find(GreenDotName).transform)
            {
                child.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Moves the character to the start of a later stroke over 0.5 s. Input is off for 0.78 s and
    /// the close handle for 0.9 s meanwhile. Some shape ids and strokes use fixed world
    /// coordinates, a few with one axis taken from itweenArray[0]; the others go to itweenArray[0].
    /// For ids 1, 3 and 7, a stroke without an entry leaves the character where it is.
    /// </summary>
    void startsetposition()
    {
        CloseHandle.GetComponent<GraphicRaycaster>().enabled = false;
        InputController.Instance.DisableInputForDelay(0.78f);
        switch (ShapeId)
        {
            case 1:
                if (CurrentLine == 2)
                {
                    DragObjectStart.transform.DOMove(new Vector3(itweenArray[0].x, 1.8f, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                else if (CurrentLine == 3)
                {
                    DragObjectStart.transform.DOMove(new Vector3(2.32f, itweenArray[0].y, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                else if (CurrentLine == 4)
                {
                    DragObjectStart.transform.DOMove(new Vector3(itweenArray[0].x, -2.8f, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                break;
            case 3:
                if (CurrentLine == 2)
                {
                    DragObjectStart.transform.DOMove(new Vector3(2.32f, itweenArray[0].y, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                else if (CurrentLine == 3)
                {
                    DragObjectStart.transform.DOMove(new Vector3(itweenArray[0].x, -2.8f, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                break;
            case 4:
                if (CurrentLine == 3)
                {
                    DragObjectStart.transform.DOMove(new Vector3(3.4f, itweenArray[0].y, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                else if (CurrentLine == 4)
                {
                    DragObjectStart.transform.DOMove(new Vector3(itweenArray[0].x, -2.8f, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                else
                {
                    SetNormalDragStartHandPosition();
                }
                break;
            case 6:
                if (CurrentLine == 3)
                {
                    DragObjectStart.transform.DOMove(new Vector3(1.33f, itweenArray[0].y, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                else if (CurrentLine == 4)
                {
                    DragObjectStart.transform.DOMove(new Vector3(-2.1f, -2.58f, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                else if (CurrentLine == 5)
                {
                    DragObjectStart.transform.DOMove(new Vector3(-2.58f, 0.58f, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                else
                {
                    SetNormalDragStartHandPosition();
                }
                break;
            case 7:
                if (CurrentLine == 2)
                {
                    DragObjectStart.transform.DOMove(new Vector3(-3.88f, -1.59f, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                break;
            case 9:
                if (CurrentLine == 3)
                {
                    DragObjectStart.transform.DOMove(new Vector3(-0.58f, -2.87f, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                else if (CurrentLine == 4)
                {
                    DragObjectStart.transform.DOMove(new Vector3(-2.18f, 0.043f, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                else
                {
                    SetNormalDragStartHandPosition();
                }
                break;
            case 11:
                if (CurrentLine == 2)
                {
                    DragObjectStart.transform.DOMove(new Vector3(1.93f, 2.2f, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                else if (CurrentLine == 3)
                {
                    DragObjectStart.transform.DOMove(new Vector3(3.2f, -0.9f, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                else if (CurrentLine == 4)
                {
                    DragObjectStart.transform.DOMove(new Vector3(1.3f, itweenArray[0].y, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                else if (CurrentLine == 5)
                {
                    DragObjectStart.transform.DOMove(new Vector3(-1.95f, -3f, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                else if (CurrentLine == 6)
                {
                    DragObjectStart.transform.DOMove(new Vector3(-3.3f, -0.28f, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
                }
                else
                {
                    SetNormalDragStartHandPosition();
                }
                break;
            default:
                SetNormalDragStartHandPosition();
                break;
        }
        // The raycaster comes back 0.9 s later, after the 0.5 s move.
        Invoke("setRaycasterOn", 0.9f);
    }
    void setRaycasterOn()
    {
        CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
    }

    void SetNormalDragStartHandPosition()
    {
        DragObjectStart.transform.DOMove(new Vector3(itweenArray[0].x, itweenArray[0].y, itweenArray[0].z), 0.5f).SetEase(Ease.Linear);
    }
    /// <summary>
    /// Lays out the current stroke's white dots in a new LineP_(CurrentLine - 1) container. Node 0
    /// places the character: directly on stroke 1, otherwise through startsetposition 1.1 s later.
    /// The last node places and highlights the end object, and the middle node gets a target_End
    /// arrow. Other even nodes get a dot, 0.035 s apart with a sound; odd nodes get nothing. The
    /// stroke opens for tracing only once the end object is placed.
    /// </summary>
    IEnumerator setDots()
    {
        var pathName = ShapeName + "_" + CurrentLine;
        itweenArray = new Vector3[iTweenPath.GetPath(pathName).Length];
        itweenArray = iTweenPath.GetPath(pathName);

        GameObject go = new GameObject();
        go.AddComponent<RectTransform>();
        go.name = "LineP_" + (CurrentLine - 1);
        go.transform.SetParent(ShapeParent.transform.Find("Dots").transform);
        go.GetComponent<RectTransform>().localScale = Vector3.one;
        go.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

        for (int i = 0; i < itweenArray.Length; i++)
        {
            if (i == 0)
            {
                // The close handle is on for the first stroke. Later strokes switch it off until
                // startsetposition's delayed re-enable.
                CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
                if (DragObjectStart != null)
                {
                    DragObjectStart.transform.SetParent(ShapeParent.transform.Find("Dots").transform);
                    if (CurrentLine == 1)
                    {
                        DragObjectStart.transform.position = itweenArray[i];
                    }
                    else
                    {
                        CloseHandle.GetComponent<GraphicRaycaster>().enabled = false;
                        Invoke("startsetposition", 1.1f);
                    }

                    DragObjectStart.transform.localScale = new Vector3(0.88f, 0.88f, 0.88f);
                }
            }
            else if (i == itweenArray.Length - 1)
            {
                if (DragObjectEnd != null)
                {

                    DragObjectEnd.SetActive(false);
                    DragObjectEnd.transform.SetParent(ShapeParent.transform.Find("Dots").transform);
                    DragObjectEnd.transform.position = itweenArray[i];
                    DragObjectEnd.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);


                    StartCoroutine("HighLightTargetSpine");
                    yield return new WaitForSeconds(0.2f);

                    linetracinddone = false;
                    TracingDoneRepeat = false;
                }
            }
            else if (i == itweenArray.Length / 2)
            {
                // The arrow follows the step arriving at the middle node: Atan2 of that step plus
                // 90°. A step of (1, 0) gives 0°, so the arrow is set to 90°; a step of (0, 1)
                // gives 90° and 180°.
                Vector3 point = itweenArray[itweenArray.Count() / 2];
                Vector3 pointB = itweenArray[(itweenArray.Count() / 2) - 1];
                Vector3 tempPoint = point - pointB;
                float degree = Mathf.Atan2(tempPoint.y, tempPoint.x) * Mathf.Rad2Deg;
                GameObject targetEnd = Instantiate(Resources.Load("Prefabs/GameplayPrefab/target_End")) as GameObject;
                targetEnd.name = "targetend";
                targetEnd.transform.SetParent(go.transform);
                targetEnd.GetComponent<RectTransform>().localScale = Vector3.one;
                targetEnd.transform.position = itweenArray[i];
                targetEnd.transform.eulerAngles = new Vector3(0, 0, 90f + degree);
            }
            else
            {
                if (i % 2 == 0)
                {
                    yield return new WaitForSeconds(0.035f);

                    StartCoroutine(PlayClip(dotpresent));

                    GameObject dot = Instantiate(Resources.Load("Prefabs/GameplayPrefab/Dot")) as GameObject;
                    dot.name = "d_" + (CurrentLine - 1) + "_" + i;
                    dot.transform.SetParent(go.transform);
                    dot.GetComponent<RectTransform>().localScale = Vector3.one;
                    dot.transform.position = itweenArray[i];

                    if (i == itweenArray.Length - 1)
                    {
                        dot.SetActive(false);
                    }
                }
            }
        }

        // HandAnimation runs after the loop, once the container's children exist.
        ParentObject = go;
        HandAnimation();
        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// Loops the hint hand along the container's children every 3 s, in creation order: the dots,
    /// with the arrow at the middle. DOKill removes the previous stroke's path tween before the new
    /// one starts.
    /// </summary>
    public void HandAnimation()
    {
        createLetterDotArray(ParentObject);
        HandObj.transform.DOKill();
        HandObj.transform.position = WhitePointsArray[0];
        if (HandObj != null)
        {
            HandObj.GetComponent<RectTransform>().DOPath(WhitePointsArray, 3f, PathType.Linear, PathMode.Full3D, resolution: 10).SetLoops(-1, LoopType.Restart);
        }
    }

    /// <summary>
    /// Copies the world positions of Parent's children, in sibling order, into WhitePointsArray.
    /// </summary>
    public void createLetterDotArray(GameObject Parent)
    {
        WhitePointsArray = new Vector3[Parent.transform.childCount];
        int i = 0;
        foreach (Transform child in Parent.transform)
        {
            WhitePointsArray[i] = child.transform.position;
            i++;
        }
    }

    private void OnApplicationFocus(bool status)
    {
        if (status)
        {
        }
    }

    /// <summary>
    /// Touch input for tracing, one finger at a time. A touch begins a drag only when input is
    /// allowed, the stroke is open, and the touch lies within 1.1 units of the next dot. The
    /// tracked finger's moves feed drawlineContinue, and its lift either completes the stroke or
    /// resets it.
    /// </summary>
    void Update()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                LionIdleCounter = 0;
                // Requiring finger_ID == -1 keeps a second finger from starting a parallel drag.
                if (touch.phase == TouchPhase.Began && finger_ID == -1 && InputController.canInput)
                {
                    if (!linetracinddone)
                    {
                        if (lineCTemp[CurrentLine - 1] != null && lineCTemp[CurrentLine - 1].Count > 0)
                        {
                            if (!ConstantData.isClosePressed)
                            {
                                // Screen to world, with z zeroed so the x/y box tests below
                                // compare world units.
                                mousepos = Camera.main.ScreenToWorldPoint(touch.position);
                                mousepos.z = 0;

                                // The trail is spawned for a started touch on an open stroke,
                                // before the hit test decides whether a drag begins.
                                DragParticle = ParticleSpawner.ParticlePool.Spawn("toy_trail");
                                DragParticle.SetParent(transform);
                                DragParticle.localScale = Vector3.one;

                                // pointsListHW is created on the first touch only; later touches
                                // keep adding to it until a stroke is stored or reset.
                                if (!TracingFirstTime)
                                {
                                    TracingFirstTime = true;
                                    pointsListHW = new List<Vector3>();
                                }
                            }
                        }

                        if (!linetracinddone && lineCTemp[CurrentLine - 1] != null && lineCTemp[CurrentLine - 1].Count > 0)
                        {
                            // Hit box around the next dot. A dot at (2, 3) accepts touches with x
                            // from 0.9 to 3.1 and y from 1.9 to 4.1.
                            var xmin = lineCTemp[CurrentLine - 1][LetterIndex].x - 1.1f;
                            var xmax = lineCTemp[CurrentLine - 1][LetterIndex].x + 1.1f;
                            var ymin = lineCTemp[CurrentLine - 1][LetterIndex].y - 1.1f;
                            var ymax = lineCTemp[CurrentLine - 1][LetterIndex].y + 1.1f;

                            if (isInRange(mousepos.x, xmin, xmax) && isInRange(mousepos.y, ymin, ymax))
                            {
                                if (pointsListHW.Count == 0)
                                {
                                    pointsListHW.Clear();
                                }

                                // Stopping by name works because HighLightSpine was started by
                                // name.
                                StopCoroutine("HighLightSpine");

                                if (DragObjectStart != null)
                                {
                                    DragObjectStart.SetActive(true);
                                    DragObjectStart.transform.localScale = new Vector3(0.88f, 0.88f, 0.88f);
                                    BeeSpineAnimation.instance.idle();

                                }

                                if (DragObjectStart.GetComponent<DOTweenAnimation>())
                                {
                                    BeeSpineAnimation.instance.idle();
                                }

                                dragstart = true;

                                if (!ConstantData.isClosePressed)
                                {
                                    // Snaps the character onto the dot the drag starts from.
                                    DragObjectStart.transform.position = lineCTemp[CurrentLine - 1][LetterIndex];
                                }
                                ismousepress = true;
                                finger_ID = touch.fingerId;
                                GamePlay_Lion.Instance.userIntract = true;
                                CloseHandle.GetComponent<GraphicRaycaster>().enabled = false;
                                if (IsInvoking("repeatSayHi"))
                                {
                                    CancelInvoke("repeatSayHi");
                                }
                                // Restarts the idle ticking, so the next prompt waits 2 s plus 15
                                // ticks.
                                InvokeRepeating("repeatSayHi", 2f, 1.0f);
                            }
                            else if (!ConstantData.isClosePressed)
                            {
                                // A touch on another part of the stroke plays the refusal
                                // animation. The loop doesn't break, so each neighbouring dot
                                // whose box overlaps the touch calls SayNo.
                                for (int n = 0; n < lineCTemp[CurrentLine - 1].Count(); n++)
                                {
                                    var xminn = lineCTemp[CurrentLine - 1][n].x - 1.1f;
                                    var xmaxn = lineCTemp[CurrentLine - 1][n].x + 1.1f;
                                    var yminn = lineCTemp[CurrentLine - 1][n].y - 1.1f;
                                    var ymaxn = lineCTemp[CurrentLine - 1][n].y + 1.1f;

                                    if (isInRange(mousepos.x, xminn, xmaxn) && isInRange(mousepos.y, yminn, ymaxn))
                                    {
                                        BeeSpineAnimation.instance.SayNo();
                                    }
                                }
                            }
                        }
                    }
                }
                else if (touch.phase == TouchPhase.Ended && finger_ID == touch.fingerId)
                {
                    // userIntract goes back to false 5 s after the lift, letting repeatSayHi show
                    // the lion again.
                    Invoke("ChangeIdeleNewCondtion", 5f);
                    if (DragParticle != null)
                    {
                        Destroy(DragParticle.gameObject);
                        DragParticle = null;
                    }
                    CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
                    ismousepress = false;
                    finger_ID = -1;

                    // Stroke finished and not yet handled: the character jumps to the path end and
                    // the white-dot container is destroyed. Then either the next stroke is
                    // prepared or, after the last stroke, the completion sequence starts.
                    if (linetracinddone && !TracingDoneRepeat)
                    {
                        TracingDoneRepeat = true;
                        if (DragObjectStart != null)
                        {
                            // itweenArray still holds this stroke's nodes, so the character lands
                            // on its last node.
                            DragObjectStart.transform.position = itweenArray[itweenArray.Length - 1];
                            BeeSpineAnimation.instance.Happy();
                            InputController.Instance.DisableInputForDelay(1f);

                        }

                        if (TracingFirstTime)
                        {
                            letterListHW.Add(pointsListHW);
                        }

                        pointsListHW = new List<Vector3>();
                        // Removes the finished stroke's white-dot container; its green dots stay
                        // hidden or destroyed.
                        Destroy(transform.Find("MainPanel/ShapePanel/ShapeParent/Dots/LineP_" + (CurrentLine - 1)).gameObject);

                        DestroyCount = 0;

                        // On a 4-stroke shape, strokes 1 to 3 come here, and finishing stroke 4
                        // takes the else branch.
                        if (CurrentLine < LineCount)
                        {
                            StartCoroutine(GamePlay_Lion.Instance.Tracing());
                            // The pre-increment passes 1 for the first praise, 2 for the next, and
                            // so on.
                            StartCoroutine(PlayPositiveSound(PositiveSoundCount += 1));

                            DestroyCount = 0;

                            // CurrentLine advances before callingSetdots, which lays out the
                            // stroke with the new number.
                            CurrentLine++;
                            FreeHandCount = 0;
                            LetterIndex = 0;
                            DestroyGreenCount = 0;
                            TempDotList.Clear();
                            pointsListHWTemp.Clear();

                            // callingSetdots clears the Dots containers and lays out the new
                            // CurrentLine after 0.1 s.
                            StartCoroutine(callingSetdots());

                            CancelInvoke("repeatSayHi");
                        }
                        else
                        {
                            FreeHandCount = 0;
                            LetterIndex = 0;
                            // particalbool keeps a later lift from starting the completion
                            // sequence again.
                            if (!particalbool)
                            {
                                CancelInvoke("repeatSayHi");
                                StartCoroutine(LetterTracingComplete());
                            }
                        }
                    }

                    else if (!ConstantData.StopBtwn && !LetterCompleted && !linetracinddone)
                    {
                        // Early lift on an open stroke: progress, green dots and white dots are
                        // rebuilt, so the child restarts from the first dot. With
                        // ConstantData.StopBtwn set this branch is skipped, so lifting keeps the
                        // progress already made.
                        LetterIndex = 0;
                        TempDotList.Clear();

                        ReGenarateGreen();
                        TracingFirstTime = true;
                        pointsListHW = new List<Vector3>();
                        pointsListHWTemp.Clear();

                        DestroyGreenCount = 0;
                        FreeHandCount = 0;

                        // Names without (Clone) are the LineP_ containers made with new
                        // GameObject. The characters were instantiated and keep the (Clone)
                        // suffix, so they survive this sweep.
                        foreach (Transform child in ShapeParent.transform.Find("Dots").transform)
                        {
                            if (!child.name.Contains("(Clone)"))
                            {
                                Destroy(child.gameObject);
                            }
                        }
                        // setDots1 rebuilds the stroke at once, without the timed reveal.
                        setDots1();
                    }
                    ismousepress = false;
                }
                else if (ismousepress && finger_ID == touch.fingerId)
                {
                    mousepos = Camera.main.ScreenToWorldPoint(touch.position);
                    mousepos.z = 0;
                    drawlineContinue(touch.position);
                    if (DragObjectStart.GetComponent<DOTweenAnimation>())
                    {
                        BeeSpineAnimation.instance.idle();
                    }
                }
            }
        }
    }
    void ChangeIdeleNewCondtion()
    {
        GamePlay_Lion.Instance.userIntract = false;
    }
    /// <summary>
    /// Completion sequence after the last stroke: the character celebrates and shrinks away, the
    /// header rises and the shape name is spoken. Confetti is then spawned and taskComplete runs.
    /// The Next button slides in about 3.8 s after the confetti.
    /// </summary>
    IEnumerator LetterTracingComplete()
    {
        CancelInvoke("repeatSayHi");

        LetterCompleted = true;
        if (DragObjectStart != null)
        {
            DragObjectStart.transform.position = itweenArray[itweenArray.Length - 1];
            BeeSpineAnimation.instance.Happy();
            InputController.Instance.DisableInputForDelay(1f);

            yield return new WaitForSeconds(1.3f);

            var SpineDisable = ParticleSpawner.ParticlePool.Spawn("TracingSpineDisable");
            SpineDisable.transform.SetParent(DragObjectStart.transform);
            SpineDisable.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, -5f);
            SpineDisable.transform.localScale = Vector3.one;

            // Shrinks the character to nothing over 0.8 s after the disable effect spawns.
            DragObjectStart.transform.DOScale(0f, 0.8f);
        }

        yield return new WaitForSeconds(1f);
        HeaderBrush.GetComponent<Animator>().SetTrigger("BrushUp");
        ShapeNameSound.instance.ShapeNameIs(ShapeName);
        yield return new WaitForSeconds(1f);
        StartCoroutine(PlayClip(ToneTaskComplete));

        CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;

        GameObject confettiBlast = ParticleSpawner.ParticlePool.Spawn("conffitee_Blast").gameObject;
        confettiBlast.transform.SetParent(transform);
        confettiBlast.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        confettiBlast.GetComponent<RectTransform>().localScale = Vector3.one;

        CompleteConfettiPart = Instantiate(ShapeCompleteConfetti);
        CompleteConfettiPart.transform.SetParent(gameObject.transform);
        CompleteConfettiPart.GetComponent<RectTransform>().localScale = Vector3.one;
        CompleteConfettiPart.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 320, 0);

        particalbool = true;
        // Clearing lineC makes the Count guard in drawlineContinue fail, which stops finger
        // sampling.
        lineC.Clear();

        StartCoroutine("taskComplete");
        yield return new WaitForSeconds(1.78f);
        StartCoroutine("onNext");
    }

    /// <summary>
    /// Slides the Next button up to local y -275 and starts its highlight when the move ends.
    /// </summary>
    IEnumerator onNext()
    {
        yield return new WaitForSeconds(2f);
        if (NxtBtn.gameObject != null)
        {
            NxtBtn.transform.DOLocalMoveY(-275, 0.45f, true).OnComplete(() => 
            {
                NxtBtn.GetComponent<Animator>().SetTrigger("NextHighlight");
            });
        }
    }
    /// <summary>
    /// Plays cheers after 0.5 s and shows the gift 1.5 s in. From 1.01 s after that, a wave sound
    /// plays every 8 s until OnNextFun cancels it. The shape and shadow animations start last.
    /// </summary>
    IEnumerator taskComplete()
    {
        StartCoroutine(PlayClip(AudianceCheers, 0.5f));
        yield return new WaitForSeconds(1.5f);

        GamePlay_Lion.Instance.GiftCollect();
        yield return new WaitForSeconds(0.5f);

        InvokeRepeating("PlayWaveSound", 1.01f, 8f);

        StartCoroutine(BgmusicChange.instance.TaskComplete(false));
        yield return new WaitForSeconds(1f);
        ShapeParent.GetComponent<Animator>().SetTrigger("start");
        ShapePanel.transform.Find("Shadow").GetComponent<Animator>().SetTrigger("ShadowAnimation");
    }

    /// <summary>
    /// Checked on each call, so turning music off silences later waves.
    /// </summary>
    void PlayWaveSound()
    {
        if (AudioManager.Instance.isMusicEnabled)
        {
            GetComponent<AudioSource>().PlayOneShot(WaveSound);
        }
    }

    /// <summary>
    /// Immediate rebuild of the current stroke after an early lift. The layout is the same as
    /// setDots, but with no delays or sounds: the character is placed directly on the start and the
    /// end object shows at once. linetracinddone is left false, so tracing stays open.
    /// </summary>
    void setDots1()
    {
        var pathName = ShapeName + "_" + CurrentLine;
        itweenArray = new Vector3[iTweenPath.GetPath(pathName).Length];
        itweenArray = iTweenPath.GetPath(pathName);

        GameObject go = new GameObject();
        go.AddComponent<RectTransform>();
        go.name = "LineP_" + (CurrentLine - 1);
        go.transform.SetParent(ShapeParent.transform.Find("Dots").transform);
        go.GetComponent<RectTransform>().localScale = Vector3.one;
        go.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        // The hand jumps to the stroke start, and HandAnimation then restarts its loop.
        HandObj.transform.position = itweenArray[0];
        for (int i = 0; i < itweenArray.Length; i++)
        {

            if (i == 0)
            {
                if (DragObjectStart != null)
                {
                    DragObjectStart.transform.SetParent(ShapeParent.transform.Find("Dots").transform);

                    DragObjectStart.transform.position = itweenArray[i];
                    DragObjectStart.transform.localScale = new Vector3(0.88f, 0.88f, 0.88f);
                }
            }
            else if (i == itweenArray.Length - 1)
            {
                if (DragObjectEnd != null)
                {
                    DragObjectEnd.SetActive(true);
                    DragObjectEnd.transform.SetParent(ShapeParent.transform.Find("Dots").transform);
                    DragObjectEnd.transform.position = itweenArray[i];
                    DragObjectEnd.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                }
            }
            else if (i == itweenArray.Length / 2)
            {
                Vector3 point = itweenArray[itweenArray.Count() / 2];
                Vector3 pointB = itweenArray[(itweenArray.Count() / 2) - 1];
                Vector3 tempPoint = point - pointB;
                float degree = Mathf.Atan2(tempPoint.y, tempPoint.x) * Mathf.Rad2Deg;
                GameObject targetEnd = Instantiate(Resources.Load("Prefabs/GameplayPrefab/target_End")) as GameObject;
                targetEnd.name = "targetend";
                targetEnd.transform.SetParent(go.transform);
                targetEnd.GetComponent<RectTransform>().localScale = Vector3.one;
                targetEnd.transform.position = itweenArray[i];
                targetEnd.transform.eulerAngles = new Vector3(0, 0, 90f + degree);
            }
            else if (i % 2 == 0)
                {
                    GameObject dot = Instantiate(Resources.Load("Prefabs/GameplayPrefab/Dot")) as GameObject;

                    dot.name = "d_" + (CurrentLine - 1) + "_" + i;
                    dot.transform.SetParent(go.transform);
                    dot.GetComponent<RectTransform>().localScale = Vector3.one;
                    dot.transform.position = itweenArray[i];

                    if (i == itweenArray.Length - 1)
                    {
                        dot.SetActive(false);
                    }

            }
        }
        ParentObject = go;
        HandAnimation();
    }

    /// <summary>
    /// Inclusive on both ends: 2.1 is in [1.1, 3.1], and so is 3.1.
    /// </summary>
    bool isInRange(float num, float min, float max)
    {
        if (num >= min && num <= max)
            return true;
        return false;
    }

    /// <summary>
    /// Waits 0.1 s, removes the LineP_ containers (keeping the (Clone) characters), and starts
    /// setDots by name for the new CurrentLine.
    /// </summary>
    IEnumerator callingSetdots()
    {
        yield return new WaitForSeconds(0.1f);

        foreach (Transform child in ShapeParent.transform.Find("Dots").transform)
        {
            if (!child.name.Contains("(Clone)"))
            {
                Destroy(child.gameObject);
            }
        }
        StartCoroutine("setDots");
    }

    /// <summary>
    /// Handles one move of the tracked finger in two passes. The first samples a finger point into
    /// pointsListHW when three things hold: the finger lies within 1 unit of the next dot in lineC,
    /// that dot hasn't been sampled, and the finger has moved at least 0.45 from the last sample.
    /// The second advances progress through lineCTemp. Each reached dot moves the character and
    /// trail there, raises LetterIndex, and hides the matching green and white dots through
    /// DestrotGreenDots.
    /// </summary>
    public void drawlineContinue(Vector2 touchPosition)
    {
        mousepos = Camera.main.ScreenToWorldPoint(touchPosition);
        mousepos.z = -9;

        if (dragstart)
        {
            // The Count guard also turns sampling off once LetterTracingComplete clears lineC.
            // Each pass of the loop below tests the same dot, since the box comes from
            // LetterIndex. Once a sample is taken, the Contains check blocks the rest, so one call
            // stores at most one point.
            if (lineC.Count > CurrentLine - 1)                // To Check List Not Out Of Range
                if (LetterIndex < lineC[CurrentLine - 1].Count)
                {
                    // Extra Point While Touching
                    for (int i2 = 0; i2 < lineC[CurrentLine - 1].Count - 2; i2++)
                    {
                        // To Find Rectangle Shape(Collider) of Dot Point
                        var xmin = lineC[CurrentLine - 1][LetterIndex].x - 1f;
                        var xmax = lineC[CurrentLine - 1][LetterIndex].x + 1f;
                        var ymin = lineC[CurrentLine - 1][LetterIndex].y - 1f;
                        var ymax = lineC[CurrentLine - 1][LetterIndex].y + 1f;

                        mousepos.z = 0;

                        // To Check Current Touch Postion Is Under Rectangle Shape (Collider) Of Dot Point
                        if (isInRange(mousepos.x, xmin, xmax) && isInRange(mousepos.y, ymin, ymax))
                        {
                            Vector3 dotPosition = lineC[CurrentLine - 1][LetterIndex];  // Current Dot Position
                            if (!pointsListHWTemp.Contains(dotPosition))
                            {
                                // 0.45 is the default, so the first two samples are taken without
                                // a distance test.
                                var dist = 0.45f;
                                if (pointsListHW.Count > 1)
                                {
                                    dist = Vector3.Distance(mousepos, pointsListHW[pointsListHW.Count - 1]);
                                }
                                if (dist >= 0.45f)
                                {
                                    pointsListHWTemp.Add(dotPosition);
                                    pointsListHW.Add(mousepos);
                                }
                            }
                        }
                    }
                }
        }
        // Runs Count + 1 passes with LetterIndex rising inside, so one move can take several dots.
        // On a horizontal run with dots at x 1, 1.75, 2.3125 and 3.15625 and the finger at x 1.9,
        // the first three boxes contain the finger and LetterIndex rises by 3. The box of 3.15625
        // starts at 2.15625, which stops the run.
        for (int i = 0; i <= lineCTemp[CurrentLine - 1].Count; i++)
        {
            if (LetterIndex < lineCTemp[CurrentLine - 1].Count)
            {
                var xmin = lineCTemp[CurrentLine - 1][LetterIndex].x - 1f;
                var xmax = lineCTemp[CurrentLine - 1][LetterIndex].x + 1f;
                var ymin = lineCTemp[CurrentLine - 1][LetterIndex].y - 1f;
                var ymax = lineCTemp[CurrentLine - 1][LetterIndex].y + 1f;

                if (isInRange(mousepos.x, xmin, xmax) && isInRange(mousepos.y, ymin, ymax))
                {
                    var dotPosition = lineCTemp[CurrentLine - 1][LetterIndex];
                    // TempDotList makes each dot count once. After a stroke ends and LetterIndex
                    // returns to 0, dot 0 is already listed and nothing more happens.
                    if (!TempDotList.Contains(dotPosition))
                    {
                        DragObjectStart.transform.position = dotPosition;

                        if (DragParticle != null)
                        {
                            DragParticle.position = dotPosition;
                        }

                        TempDotList.Add(dotPosition);
                        // Without StopBtwn, the index rises before DestrotGreenDots, which then
                        // detects the stroke's end. With StopBtwn it rises afterwards, and the end
                        // is detected below instead. Either way, one of the two places finishes
                        // the stroke.
                        if (!ConstantData.StopBtwn)
                        {
                            LetterIndex++;
                        }
                        // Cancels a pending startsetposition, so the delayed move can't pull the
                        // character back to the stroke start mid-trace.
                        CancelInvoke("startsetposition");
                        DestrotGreenDots();

                        if (HandObj.activeSelf)
                        {
                            HandObj.SetActive(false);
                        }
                        if (ConstantData.StopBtwn)
                        {
                            LetterIndex++;
                        }

                        // A stroke of 14 dots ends when LetterIndex reaches 14, passing Count - 1
                        // = 13.
                        if (ConstantData.StopBtwn && LetterIndex > lineCTemp[CurrentLine - 1].Count - 1 && !linetracinddone)
                        {
                            ismousepress = false;
                            int countList = lineCTemp[CurrentLine - 1].Count();
                            // Appends the stroke's last dot to the recorded path.
                            pointsListHW.Add(lineCTemp[CurrentLine - 1][countList - 1]);
                            linetracinddone = true;
                            DragObjectEnd.SetActive(false);
                            dotsRemoved = 0;
                            if (AudioManager.Instance.isSoundEnabled)
                            {
                                audioSource.PlayOneShot(trace_last);
                            }
                            var tracingLastEffect = ParticleSpawner.ParticlePool.Spawn("sticker_effect");
                            tracingLastEffect.transform.SetParent(DragObjectStart.transform);
                            tracingLastEffect.transform.localScale = Vector3.one;
                            tracingLastEffect.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                            LetterIndex = 0;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides the green dot l_(CurrentLine - 1)_(DestroyGreenCount) and the white dots near it, then
    /// moves to the next index. Without StopBtwn the dot is only deactivated, so ReGenarateGreen
    /// can bring it back after an early lift; with StopBtwn it is destroyed.
    /// </summary>
    public void DestrotGreenDots()
    {
        string greenDotPath = "MainPanel/ShapePanel/ShapeParent/Shape/Green_" + (CurrentLine - 1) + "/l_" + (CurrentLine - 1) + "_" + DestroyGreenCount;
        if (transform.Find(greenDotPath))
        {
            DestroyDots(transform.Find(greenDotPath).transform.position);
        }

        if (transform.Find(greenDotPath))
        {
            if (!ConstantData.StopBtwn)
            {
                transform.Find(greenDotPath).gameObject.SetActive(false);
            }
            else
            {
                Destroy(transform.Find(greenDotPath).gameObject);
            }
        }
        DestroyGreenCount++;

        // End-of-stroke check for the non-StopBtwn order, where LetterIndex was already raised.
        // The stroke then waits for the finger lift in Update to advance.
        if (!ConstantData.StopBtwn && LetterIndex > lineCTemp[CurrentLine - 1].Count - 1 && !linetracinddone)
        {
            ismousepress = false;
            int countList = lineCTemp[CurrentLine - 1].Count();
            pointsListHW.Add(lineCTemp[CurrentLine - 1][countList - 1]);
            linetracinddone = true;
            DragObjectEnd.SetActive(false);
            var spineparticles = ParticleSpawner.ParticlePool.Spawn("sticker_effect");
            spineparticles.transform.SetParent(DragObjectStart.transform);
            spineparticles.transform.localScale = Vector3.one;
            spineparticles.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
            LetterIndex = 0;
        }
    }

    /// <summary>
    /// Deactivates white dots within 0.83 units on each axis of the green dot; a green dot at (1,
    /// 1) covers x and y from 0.17 to 1.83. The activeSelf check makes a white dot play its sound
    /// once, even though it stays in the container. The middle arrow is a child too and can be
    /// hidden the same way.
    /// </summary>
    public void DestroyDots(Vector3 greenPos)
    {

        var xmin = greenPos.x - 0.83f;
        var xmax = greenPos.x + 0.83f;
        var ymin = greenPos.y - 0.83f;
        var ymax = greenPos.y + 0.83f;

        DotPath = "MainPanel/ShapePanel/ShapeParent/Dots/LineP_" + (CurrentLine - 1);

        if (transform.Find(DotPath))
        {
            Transform lineDots = transform.Find(DotPath);
            for (int i = 0; i < lineDots.childCount; i++)
            {
                Transform dot = lineDots.GetChild(i);
                if (isInRange(dot.position.x, xmin, xmax))
                {
                    if (isInRange(dot.position.y, ymin, ymax))
                    {
                        if (lineDots.GetChild(i).gameObject.activeSelf)
                        {
                            StartCoroutine(TraceDotMusic());
                        }
                        lineDots.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays the next clip in a rising series: dotsRemoved 1 to 11 selects trace_1 to trace_11, and
    /// the count returns to 0 at 11, so the 12th dot plays trace_1 again. Once the stroke is done,
    /// trace_last plays instead.
    /// </summary>
    IEnumerator TraceDotMusic()
    {
        if (AudioManager.Instance.isSoundEnabled)
        {
            if (!linetracinddone)
            {
                dotsRemoved++;
                switch (dotsRemoved)
                {
                    case 1:
                        audioSource.PlayOneShot(trace_1);
                        break;
                    case 2:
                        audioSource.PlayOneShot(trace_2);
                        break;
                    case 3:
                        audioSource.PlayOneShot(trace_3);
                        break;
                    case 4:
                        audioSource.PlayOneShot(trace_4);
                        break;
                    case 5:
                        audioSource.PlayOneShot(trace_5);
                        break;
                    case 6:
                        audioSource.PlayOneShot(trace_6);
                        break;
                    case 7:
                        audioSource.PlayOneShot(trace_7);
                        break;
                    case 8:
                        audioSource.PlayOneShot(trace_8);
                        break;
                    case 9:
                        audioSource.PlayOneShot(trace_9);
                        break;
                    case 10:
                        audioSource.PlayOneShot(trace_10);
                        break;
                    case 11:
                        audioSource.PlayOneShot(trace_11);
                        dotsRemoved = 0;
                        break;
                    default:
                        break;
                }
                yield return new WaitForSeconds(0f);
            }
            else if (linetracinddone && AudioManager.Instance.isSoundEnabled)
            {
                audioSource.PlayOneShot(trace_last);
            }
        }
    }
    /// <summary>
    /// Creates the hidden start and end characters for a shape. The static CompletionCount picks
    /// bee, dog, butterfly, then rabbit, and wraps, so consecutive shapes change character. setDots
    /// parents and places them later.
    /// </summary>
    public void TracingSpineAnimation()
    {
        CompletionCount++;
        if (CompletionCount == 1)
        {
            DragObjectStart = Instantiate(Resources.Load("Prefabs/Gameplayprefab/SpineCharacter/BeeClone", typeof(GameObject)) as GameObject);
            DragObjectEnd = Instantiate(Resources.Load("Prefabs/Gameplayprefab/SpineCharacter/BeeEnd", typeof(GameObject)) as GameObject);
            DragObjectEnd.SetActive(false);
            DragObjectEnd.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            DragObjectStart.SetActive(false);
        }
        else if (CompletionCount == 2)
        {
            DragObjectStart = Instantiate(Resources.Load("Prefabs/Gameplayprefab/SpineCharacter/DogClone", typeof(GameObject)) as GameObject);
            DragObjectEnd = Instantiate(Resources.Load("Prefabs/Gameplayprefab/SpineCharacter/DogEnd", typeof(GameObject)) as GameObject);
            DragObjectEnd.SetActive(false);
            DragObjectEnd.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            DragObjectStart.SetActive(false);
        }
        else if (CompletionCount == 3)
        {
            DragObjectStart = Instantiate(Resources.Load("Prefabs/Gameplayprefab/SpineCharacter/ButterFlyClone", typeof(GameObject)) as GameObject);
            DragObjectEnd = Instantiate(Resources.Load("Prefabs/Gameplayprefab/SpineCharacter/ButterFlyEnd", typeof(GameObject)) as GameObject);
            DragObjectEnd.SetActive(false);
            DragObjectEnd.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            DragObjectStart.SetActive(false);
        }
        else if (CompletionCount == 4)
        {
            CompletionCount = 0;
            DragObjectStart = Instantiate(Resources.Load("Prefabs/Gameplayprefab/SpineCharacter/RabbitClone", typeof(GameObject)) as GameObject);
            DragObjectEnd = Instantiate(Resources.Load("Prefabs/Gameplayprefab/SpineCharacter/RabbitEnd", typeof(GameObject)) as GameObject);
            DragObjectEnd.SetActive(false);
            DragObjectEnd.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            DragObjectStart.SetActive(false);
        }
    }
    /// <summary>
    /// Does nothing while input is blocked. Otherwise the button drops to y -610 and input stays
    /// off for 3 s while OnNextFun runs.
    /// </summary>
    public void OnBtnNext()
    {
        if (InputController.canInput)
        {
            NxtBtn.transform.DOLocalMoveY(-610f, 0.2f, true).SetEase(Ease.Linear);
            InputController.Instance.DisableInputForDelay(3f);
            AudioManager.Instance.PlayButtonClickSound();
            CancelInvoke("Hint");
            StartCoroutine("OnNextFun");
        }
    }

    void DestroyGoodJob()
    {
        if (GoodJob != null)
        {
            Destroy(GoodJob.gameObject);
        }
    }

    /// <summary>
    /// Handles a Next press after a shape. If a reward object from a previous press exists
    /// (CollectSticker, GoodJob, GiftBox or the stamp collection), the first one found is removed;
    /// otherwise LevelCompleteCount rises. GetLevelCompleteScreen then either names a reward screen
    /// to show, or returns -1 and the next shape is set up.
    /// </summary>
    IEnumerator OnNextFun()
    {
        CancelInvoke("repeatSayHi");
        CancelInvoke("PlayWaveSound");

        transform.GetComponent<AudioSource>().Stop();
        transform.GetComponent<AudioSource>().Play();
        closeBtn.SetActive(false);
        // Restores ShapeParent's scale, position and rotation for the next shape.
        ShapeParent.GetComponent<RectTransform>().localScale = Vector3.one;
        ShapeParent.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, -30f, 0f);
        ShapeParent.GetComponent<RectTransform>().localRotation = Quaternion.Euler(Vector3.zero);

        if (transform.Find("toy_trail"))
        {
            Destroy(transform.Find("toy_trail").gameObject);
        }

        if (CompleteConfettiPart != null)
        {
            Destroy(CompleteConfettiPart);
        }

        // Reward objects are found by the plain names the screen coroutines give them after
        // stripping (Clone).
        if (transform.Find("CollectSticker"))
        {
            Destroy(transform.Find("CollectSticker").gameObject);
        }
        else if (GoodJob)
        {
            // Slides the Good Job panel off to the left after 1.145 s, and destroys it 4.3 s after
            // the press.
            GoodJob.GetComponent<RectTransform>().DOAnchorPosX(-1400f, 3.2f).SetDelay(1.145f);      
            RabbitMoving.instance.rabbitNextCalling(1.05f);
            Invoke("DestroyGoodJob", 4.3f);

            if (Firework != null)
            {
                Destroy(Firework.gameObject);
            }
        }
        else if (transform.Find("GiftBox"))
        {
            ConstantData.isGiftBoxPressed = false;
            Destroy(transform.Find("GiftBox").gameObject);

        }
        else if (StampCollection != null)
        {
            Destroy(StampCollection);
        }
        else
        {
            GameUIController.Instance.LevelCompleteCount++;
        }
        int ScreenId = GameUIController.Instance.GetLevelCompleteScreen(GameUIController.GameModes.Tracing);

        if (ScreenId != -1)
        {
            GameUIController.LevelCompleteScreens screenName = (GameUIController.LevelCompleteScreens)ScreenId;

            if (screenName == GameUIController.LevelCompleteScreens.good_job)
            {
                yield return StartCoroutine("GoodJobScreen");
            }
            else if (screenName == GameUIController.LevelCompleteScreens.stickers)
            {
                yield return StartCoroutine("CollectStickersScreen");
            }
            else if (screenName == GameUIController.LevelCompleteScreens.gift)
            {
                yield return StartCoroutine("GiftScreen");
            }
            else if (screenName == GameUIController.LevelCompleteScreens.stamp)
            {
                yield return StartCoroutine("StampScreen");
            }
        }
        else
        {
            // Input stays off for 4 s while the next shape loads and slides in.
            InputController.Instance.DisableInputForDelay(4f);
            if (AspectRatio < 1.5f)
            {
                if (ShapeName == "Oval" || ShapeName == "Rectangle")
                {
                    MainPanel.GetComponent<RectTransform>().localScale = new Vector3(0.85f, 0.85f, 0.85f);
                    MainPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(30, 0, 0);
                }
                else
                {
                    MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
                    MainPanel.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                }
            }
            else
            {
                MainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
                MainPanel.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            }
            MainPanel.SetActive(true);

            // Removes the instantiated path prefab, matched by the name GenerateGreenDotLogic gave
            // it.
            foreach (Transform child in transform)
            {
                if (child.gameObject.name == ShapePath.name)
                {
                    Destroy(child.gameObject);
                }
            }
            ShapeParent.GetComponent<Animator>().SetTrigger("stop");
            ShapePanel.transform.Find("Shadow").GetComponent<Animator>().SetTrigger("AnimationEnd");

            // Empties the per-shape lists and counters, so GenerateGreenDotLogic starts from empty
            // lineC and lineCTemp rather than adding to the last shape's strokes.
            pointsListHW.Clear();
            pointsListHWTemp.Clear();
            TempDotList.Clear();
            points.Clear();
            lineC.Clear();
            lineCTemp.Clear();
            letterListHW.Clear();

            TracingFirstTime = false;
            dragstart = false;
            FreeHandCount = 0;
            particalbool = false;

            LetterIndex = 0;
            DestroyCount = 0;
            DestroyGreenCount = 0;
            CurrentLine = 1;

            if (!IsTeachMode)
            {
                shapeNum++;
            }
            else if (IsTeachMode)
            {
                TeachCount++;
            }

            // Wraps the teach index at MAXTEACH; with 3 selected shapes the order runs 0, 1, 2, 0.
            if (IsTeachMode)
            {
                if (TeachCount >= MAXTEACH)
                {
                    TeachCount = 0;
                }
                nextLetterProcess(TeachCount);
            }
            else if (!IsTeachMode)
            {
                // Id 14 wraps to 1, so ids 1 to 13 cycle.
                if (shapeNum >= 14)
                {
                    shapeNum = 1;
                    nextLetterProcess(shapeNum);
                }
                else
                {
                    nextLetterProcess(shapeNum);
                }
            }
        }

    
    }
    /// <summary>
    /// Shows the Good Job panel in place of the shape, shifted for the screen ratio. A firework
    /// follows 0.5 s later under the background's sky image.
    /// </summary>
    public IEnumerator GoodJobScreen()
    {
        MainPanel.SetActive(false);
        GoodJob = Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/GoodJob")) as GameObject;
        GoodJob.transform.SetParent(transform);
        GoodJob.name = GoodJob.name.Replace("(Clone)", string.Empty);
        if (AspectRatio < 1.5f)
        {
            GoodJob.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-20f, 0f, 0f);
        }
        else
        {
            GoodJob.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-92f, 0f, 0f);
        }
        GoodJob.GetComponent<RectTransform>().localScale = Vector3.one;

        yield return new WaitForSeconds(0.5f);

        Firework = ParticleSpawner.ParticlePool.Spawn("blast_color_fireworks");
        Firework.SetParent(transform.parent.Find("GamePlayBg/Img-Sky"));
        Firework.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2, -363, 180);
        Firework.GetComponent<RectTransform>().localScale = Vector3.one;
    }

    /// <summary>
    /// Hides the shape and slides the sticker screen in from x 1200 over 1 s.
    /// </summary>
    public IEnumerator CollectStickersScreen()
    {
        MainPanel.SetActive(false);
        GameObject StickerCollect = Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/CollectSticker")) as GameObject;
        StickerCollect.transform.SetParent(transform);
        // The plain name lets OnNextFun find this object with transform.Find("CollectSticker").
        StickerCollect.name = StickerCollect.name.Replace("(Clone)", string.Empty);
        StickerCollect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1200f, 0f, 0f);
        StickerCollect.GetComponent<RectTransform>().localScale = Vector3.one;
        StickerCollect.transform.DOLocalMoveX(0, 1f);
        yield return new WaitForSeconds(0f);


    }
    /// <summary>
    /// Hides the shape and shows the gift box at the origin.
    /// </summary>
    public IEnumerator GiftScreen()
    {
        MainPanel.SetActive(false);

        GameObject GiftCollection = Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/GiftBox")) as GameObject;
        GiftCollection.transform.SetParent(transform);
        // The plain name lets OnNextFun find this object with transform.Find("GiftBox").
        GiftCollection.name = GiftCollection.name.Replace("(Clone)", string.Empty);
        GiftCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
        GiftCollection.GetComponent<RectTransform>().localScale = Vector3.one;
        GiftCollection.transform.DOLocalMoveX(0, 1f);
        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// Hides the shape and shows the stamp screen, kept in StampCollection so OnNextFun can remove
    /// it.
    /// </summary>
    public IEnumerator StampScreen()
    {
        MainPanel.SetActive(false);

        StampCollection = Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/StampCollect/StampCollection")) as GameObject;
        StampCollection.transform.SetParent(transform);
        StampCollection.name = StampCollection.name.Replace("(Clone)", string.Empty);
        StampCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
        StampCollection.GetComponent<RectTransform>().localScale = Vector3.one;
        StampCollection.transform.DOLocalMoveX(0, 1f);
        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// Clears the previous shape's green containers (keeping BackGround) and everything under Dots.
    /// It then picks the next ShapeName from shapeNum or TeachCount and starts NextFunCalling.
    /// </summary>
    private void nextLetterProcess(int shapenum)
    {
        MainPanel.SetActive(false);
        foreach (Transform child in ShapeImage.transform)
        {
            if (child.gameObject.name != "BackGround")
            {
                Destroy(child.gameObject);
            }
        }
        foreach (Transform child in ShapeParent.transform.Find("Dots").transform)
        {
            Destroy(child.gameObject);
        }

        //set up custem tranceing
        if (!IsTeachMode)
        {
            ShapeName = ShapeData.TraceShapeData.Find(o => o.ShapeId == shapeNum).ShapeName;
        }
        else if (IsTeachMode)
        {
            // Keeps TeachCount inside SelectedData; index 3 with 3 names becomes 0.
            if (TeachCount > SelectedData.Count - 1)
            {
                TeachCount = 0;
            }
            ShapeName = SelectedData[TeachCount];
        }
        StartCoroutine("NextFunCalling");
        LetterCompleted = false;
    }
    /// <summary>
    /// Set-up for the next shape. New characters, ShapeLoad and GenerateGreenDotLogic run while the
    /// panel is hidden; the panel then enters from x 1050 and slides in over 1.75 s. setDots runs
    /// only when the slide ends, so the white dots are positioned with the panel at rest.
    /// </summary>
    IEnumerator NextFunCalling()
    {

        if (DragObjectStart != null)
        {
            Destroy(DragObjectStart);
        }
        if (DragObjectEnd != null)
        {
            Destroy(DragObjectEnd);
        }

        yield return new WaitForSeconds(0.2f);
        if (AspectRatio < 1.5f)
        {
            if (ShapeName == "Rectangle" || ShapeName == "Oval")
            {
                MainPanel.GetComponent<RectTransform>().localScale = new Vector3(0.85f, 0.85f, 0.85f);
            }
            else
            {
                MainPanel.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            }
        }
        else
        {
            MainPanel.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
        MainPanel.SetActive(false);
        HandObj.SetActive(false);
        // TracingSpineAnimation creates the new characters before setDots needs them.
        TracingSpineAnimation();
        ShapeLoad();
        // Green dots are placed right after ShapeLoad has set the panel layout. As children of the
        // panel, they travel with it during the slide.
        GenerateGreenDotLogic();
        yield return new WaitForSeconds(0f);

        #region Lion Transation

        StartCoroutine(GamePlay_Lion.Instance.LionTransation());
        StartCoroutine(BgmusicChange.instance.StartPlayAgain());

        #endregion Lion Transation
        yield return new WaitForSeconds(0.7f); //Data Change
        GameDataManager.Instance.Bg.SetTrigger("AnimGamePlayBg");

        MainPanel.SetActive(true);
        MainPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1050f, 0);

        yield return new WaitForSeconds(0.8f);   // Animation Not Affelict the function

        if (AspectRatio < 1.5f)
        {
            if (ShapeName == "Rectangle" || ShapeName == "Oval")
            {
                MainPanel.GetComponent<RectTransform>().localScale = new Vector3(0.85f, 0.85f, 0.85f);
                MainPanel.transform.DOLocalMoveX(30, 1.75f, true).SetEase(Ease.Linear).OnComplete(() =>
                {

                    StartCoroutine("setDots");        // Setting UP Dot Along the line

                    HeaderBrush.GetComponent<Animator>().SetTrigger("BrushDown");

                    ShapeNameSound.instance.ShapeNameIs(ShapeName);
                });
            }
            else
            {
                MainPanel.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                MainPanel.transform.DOLocalMoveX(0, 1.75f, true).SetEase(Ease.Linear).OnComplete(() =>
                {
                  
                    StartCoroutine("setDots");        // Setting UP Dot Along the line

                    HeaderBrush.GetComponent<Animator>().SetTrigger("BrushDown");

                    ShapeNameSound.instance.ShapeNameIs(ShapeName);
                });
            }
        }
        else
        {
            MainPanel.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            MainPanel.transform.DOLocalMoveX(0, 1.75f, true).SetEase(Ease.Linear).OnComplete(() =>
            {

                StartCoroutine("setDots");        // Setting UP Dot Along the line

                HeaderBrush.GetComponent<Animator>().SetTrigger("BrushDown");

                ShapeNameSound.instance.ShapeNameIs(ShapeName);
            });
        }

        // The lion intro plays after 2 s, and idle prompts resume with their first tick at 4 s.
        Invoke("LionShowingIntroDuction", 2f);
        InvokeRepeating("repeatSayHi", 4f, 1.0f);

        StartCoroutine("startNextContent");
    }
    void LionShowingIntroDuction()
    {
        StartCoroutine(GamePlay_Lion.Instance.ShowingAlphabats());
    }
    /// <summary>
    /// Highlights the start character 1 s after the next shape begins its entry.
    /// </summary>
    IEnumerator startNextContent()
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine("HighLightSpine");    // target end Start Highlight
        yield return new WaitForSeconds(1.65f);
    }
    /// <summary>
    /// Tears down the round: stops the shape animation, clears the firework and destroys the path
    /// prefab. 0.7 s later it idles the lion and destroys this object.
    /// </summary>
    public IEnumerator OnClose()
    {
        ShapeParent.GetComponent<Animator>().SetTrigger("stop");
        if (GoodJob)
        {
            if (Firework != null)
            {
                Destroy(Firework.gameObject);
            }
        }
        particalbool = false;

        Destroy(ShapePath);


        yield return new WaitForSeconds(0.7f);

        GamePlay_Lion.Instance.Idle();
        Destroy(gameObject);
    }

    /// <summary>
    /// Picks a praise clip for counts 1 to 8; Nice comes at both 2 and 7. Above 8, the counter goes
    /// back to 0 and the call repeats with 1, so the 9th praise is Fantastic again.
    /// </summary>
    IEnumerator PlayPositiveSound(int count)
    {
        if (count <= 8)
        {
            switch (count)
            {
                case 1:
                    StartCoroutine(PlayClip(Fantastic));
                    break;
                case 2:
                    StartCoroutine(PlayClip(Nice));
                    break;
                case 3:
                    StartCoroutine(PlayClip(outStanding));
                    break;
                case 4:
                    StartCoroutine(PlayClip(Perfect));
                    break;
                case 5:
                    StartCoroutine(PlayClip(superb));
                    break;
                case 6:
                    StartCoroutine(PlayClip(WonderFul));
                    break;
                case 7:
                    StartCoroutine(PlayClip(Nice));
                    break;
                case 8:
                    StartCoroutine(PlayClip(Amazing));
                    break;
            }
        }
        else
        {
            PositiveSoundCount = 0;
            StartCoroutine(PlayPositiveSound(PositiveSoundCount += 1));
        }

        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// One-shot playback with an optional delay. The sound setting is read before the delay, so a
    /// clip already waiting still plays if sound is turned off meanwhile.
    /// </summary>
    IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0f)
    {
        if (AudioManager.Instance.isSoundEnabled)
        {
            if (Delay != 0)
            {
                yield return new WaitForSeconds(Delay);
                GetComponent<AudioSource>().PlayOneShot(CurrentClip);
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot(CurrentClip);
            }
        }
    }
    #endregion
}
