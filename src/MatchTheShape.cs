/*
 * Runs one round of a shape-matching game, then moves to the next round. It picks three distinct
 * shapes from ShapeData, labels three target slots on the main board with them, and fills the
 * bottom board with draggable pieces in shuffled order. Touches flow from Update into
 * OnTouchStart, OnDragObject (which calls CheckToZoom to enlarge a nearby slot) and
 * OnDragObjectEnd, which snaps a piece into the slot with its name or sends it back through
 * BacktoBottomBoard. After three correct drops, BoardParticle plays the finale; OnNext and Next
 * then show a reward screen or rebuild the panel through NextCall and LoadNewMain. The state these
 * steps share is TargetObjectPosition, targetFingerId, matchCount and the repeating invokes
 * GlowUperImg, RandomIdleExpression and LionMotivation.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class MatchTheShape : MonoBehaviour
{
    /// <summary>
    /// Awake assigns this only while it is still null, so the first instance to wake keeps the
    /// static reference.
    /// </summary>
    public static MatchTheShape instance = null;
    /// <summary>
    /// LoadData draws ShapeId values from 1 to TraceShapeData.Count and keeps each new ShapeName,
    /// so it needs at least three entries with distinct names and ids in that range before its
    /// selection loop can finish.
    /// </summary>
    public ShapeDataScripatable ShapeData;
    /// <summary>
    /// Holds the piece being dragged, which is the ChildElement object under a bottom slot, not a
    /// position. ReturnClickedObjects sets it, and it is null when nothing is held.
    /// </summary>
    public GameObject TargetObjectPosition;
    /// <summary>
    /// Its GraphicRaycaster is turned off when a piece is picked up and turned back on at release
    /// or pause, so the close slider can't be grabbed during a drag.
    /// </summary>
    public GameObject CloseHandle;
    /// <summary>
    /// Non-null only during a drag; GlowUperImg skips the hint animations of bottom pieces while it
    /// is set.
    /// </summary>
    public GameObject SelectedAnimaObj;

    Vector3 ray;
    RaycastHit2D hit;
    /// <summary>
    /// The three Img-Obj images on the bottom board. An index here matches the same index in
    /// SmileyObj and FaceAnim, and each object's name is set to its sprite name for matching.
    /// </summary>
    GameObject[] BottomObj = new GameObject[3];
    GameObject[] SmileyObj = new GameObject[3];
    /// <summary>
    /// Holds the glow Image that GlowUperImg is fading, so the fade-out callback can reach it.
    /// </summary>
    Image TopImgForHint;
    GameObject BoardImage;
    GameObject NxtBtn;
    GameObject closeBtn;
    GameObject mainPanel;
    GameObject BottomBoard;

    /// <summary>
    /// StampScreen sets this; when it is present, Next and OnClose reset CompletionCount.
    /// </summary>
    GameObject StampCollection;
    GameObject Lion;
    GameObject HintParent;
    GameObject HintHand;
    GameObject GoodJob;

    /// <summary>
    /// DragTrail holds the single pick-up trail, and drops destroy it and set it back to null.
    /// Firework is spawned by GoodJobScreen and is parented outside this object.
    /// </summary>
    Transform DragTrail;
    Transform Firework;
    Transform Conffitee;

    Animator[] FaceAnim = new Animator[3];
    /// <summary>
    /// The three target slots in child order Obj-1 to Obj-3. LoadData renames each to its shape
    /// name, and drops are judged against that name. Next clears the list and the following
    /// LoadData refills it.
    /// </summary>
    List<GameObject> TopObj = new List<GameObject>();
    /// <summary>
    /// The three chosen shape names. Their first order labels the targets; they are then shuffled
    /// and used to fill the bottom pieces.
    /// </summary>
    List<string> ListOfObject;
    /// <summary>
    /// RightMatch is set when a drop lands on the slot with the same name, and BacktoBottomBoard
    /// clears it. IsmatchRightPlace is cleared on pick-up and set on a correct drop, and
    /// OnApplicationPause reads it.
    /// </summary>
    public static bool RightMatch, IsmatchRightPlace;
    /// <summary>
    /// -1 means no finger owns a drag. Update starts a new touch only at -1, and only the owning
    /// finger's moves and releases act on the piece.
    /// </summary>
    int targetFingerId = -1;

    /// <summary>
    /// isZoomPlayed keeps the zoom sound to once per approach. isNextPressed makes PlayClip drop
    /// delayed clips while the round is ending.
    /// </summary>
    public bool AnimLeft, AnimRight, isUserTouched, isNextPressed, isZoomPlayed;
    /// <summary>
    /// Static, so it survives across instances. Next increments it, and closing a gift box or stamp
    /// collection zeroes it.
    /// </summary>
    static int CompletionCount;
    /// <summary>
    /// matchCount counts correct drops this round, from 0 to 3, and 3 starts BoardParticle. The
    /// parity of LionMotivationCount alternates the two encouragement clips.
    /// </summary>
    int matchCount, LionMotivationCount;
    /// <summary>
    /// IsGameLoadFirst stays false until the first LoadData intro ends, which gives the first round
    /// the ModeName clip and the longer rabbit delay. ShapeNamePlayed blocks repeat taps for 0.78
    /// seconds.
    /// </summary>
    bool ismousepress = false, IsGameLoadFirst, ShapeNamePlayed;
    /// <summary>
    /// Two counters that each cycle 1, 2, 3, 1 over successive correct matches, one choosing the
    /// happy animation and one choosing its sound.
    /// </summary>
    int happyAnimTurn = 1, happySoundTurn = 1;
    [Header("Sound - MatchShapeMode :")]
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
    [Header("Sound - AnimaSound:")]
    public AudioClip RightMatchAnimaSound1;
    public AudioClip RightMatchAnimaSound2;
    public AudioClip RightMatchAnimaSound3;
    public AudioClip WrongMatchAnimaSound;
    /// <summary>
    /// True while CheckToZoom finds the dragged piece within 1.4 world units of a slot.
    /// </summary>
    public bool NearUpperObj;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    /// <summary>
    /// Besides turning input back on, destroys the firework. GoodJobScreen parents it under the
    /// parent's GamePlayBg/Img-Sky, so it would not go away with this object.
    /// </summary>
    void OnDisable()
    {
        InputController.Instance.EnableInput();
        if (Firework != null)
        {
            Destroy(Firework.gameObject);
        }
    }

    /// <summary>
    /// Runs as a repeating invoke, first after 13 seconds and then every 15, and acts only while
    /// the lion is not flagged as interacting. Trace: the first call makes the count 1 (odd) and
    /// plays IBeliveInU; the second makes it 2 and plays UcanDoIt.
    /// </summary>
    void LionMotivation()
    {
        if (!GamePlay_Lion.Instance.userIntract)
        {
            StartCoroutine(GamePlay_Lion.Instance.ShowingAlphabats(0.0f));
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
    /// Caches the close and next controls, shows the lion, and spawns MainPanel as a child at scale
    /// one and the origin. LoadData must run only after mainPanel is assigned, because it looks
    /// everything up inside it.
    /// </summary>
    void Start()
    {
        NxtBtn = transform.Find("GamePlayClose/NextButton").gameObject;
        closeBtn = transform.Find("GamePlayClose/Slider").gameObject;
        CloseHandle = closeBtn.transform.Find("Handle Slide Area/Handle").gameObject;

        Lion = transform.parent.Find("GamePlay-Lion").gameObject;
        Lion.SetActive(true);
        mainPanel = StackManager.Instance.SpawnPrefabFromResources("Prefabs/GameplayPrefab/MatchShapes/MainPanel", false);
        mainPanel.transform.SetParent(transform);
        mainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        mainPanel.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

        StartCoroutine(LoadData());
    }

    IEnumerator LoadData()
    {
        BottomBoard = mainPanel.transform.Find("Bottom-Board").gameObject;
        BoardImage = mainPanel.transform.Find("MainBoard").gameObject;
        HintParent = BottomBoard.transform.Find("HintParent").gameObject;

        TopObj.Add(BoardImage.transform.Find("TopObj-Parent/Obj-1").gameObject);
        TopObj.Add(BoardImage.transform.Find("TopObj-Parent/Obj-2").gameObject);
        TopObj.Add(BoardImage.transform.Find("TopObj-Parent/Obj-3").gameObject);

        BottomObj[0] = BottomBoard.transform.Find("Img-BlackBg/Obj-1/ChildElement/Img-ObjParent/Img-Obj").gameObject;
        BottomObj[1] = BottomBoard.transform.Find("Img-BlackBg/Obj-2/ChildElement/Img-ObjParent/Img-Obj").gameObject;
        BottomObj[2] = BottomBoard.transform.Find("Img-BlackBg/Obj-3/ChildElement/Img-ObjParent/Img-Obj").gameObject;

        SmileyObj[0] = BottomObj[0].transform.parent.transform.Find("AnimaSmiley").gameObject;
        SmileyObj[1] = BottomObj[1].transform.parent.transform.Find("AnimaSmiley").gameObject;
        SmileyObj[2] = BottomObj[2].transform.parent.transform.Find("AnimaSmiley").gameObject;

        FaceAnim[0] = SmileyObj[0].transform.Find("Expression_Animation").GetComponent<Animator>();
        FaceAnim[1] = SmileyObj[1].transform.Find("Expression_Animation").GetComponent<Animator>();
        FaceAnim[2] = SmileyObj[2].transform.Find("Expression_Animation").GetComponent<Animator>();

        // Smileys stay hidden until their piece is revealed further down.
        for (int i = 0; i < 3; i++)
        {
            SmileyObj[i].SetActive(false);
        }
        matchCount = 0;
        ListOfObject = new List<string>();
        yield return new WaitForSeconds(0.2f);
        // Random.Range with int bounds excludes the maximum, so with 5 entries it yields 1 to 5.
        // Repeated or unknown ids add nothing, and the loop runs until three distinct names are
        // held.
        while (ListOfObject.Count != 3)
        {
            int RandomNumber = Random.Range(1, ShapeData.TraceShapeData.Count + 1);
            if (ShapeData.TraceShapeData != null)
            {
                TraceShapeData TraceShapeObj = ShapeData.TraceShapeData.Find(o => o.ShapeId == RandomNumber);
                if (TraceShapeObj != null)
                {
                    if (!ListOfObject.Contains(TraceShapeObj.ShapeName))
                    {
                        ListOfObject.Add(ShapeData.TraceShapeData.Find(o => o.ShapeId == RandomNumber).ShapeName);
                    }
                }
            }
        }
        // Expects one child image per slot, so count runs 0, 1, 2. Each slot gets the DummyImage
        // sprite for its shape and is renamed to that shape, and drops are later compared against
        // that name.
        int count = 0;
        foreach (Transform item in BoardImage.transform.Find("TopObj-Parent").transform)
        {
            foreach (Transform ChildItem in item)
            {
                ChildItem.GetComponent<Image>().sprite = Resources.Load("Textures/MatchObj/DummyImage/" + ListOfObject[count],
                                                                                typeof(Sprite)) as Sprite;
                ChildItem.GetComponent<Image>().SetNativeSize();
                item.name = ListOfObject[count];
                count++;
            }
        }
        // Swaps each position with a random one from 0 to 2. This reorders only the names used for
        // bottom pieces; the slots keep the order they got above.
        for (int i = 0; i < ListOfObject.Count; i++)
        {
            string tempStr = ListOfObject[i];
            int randomIndex = Random.Range(0, ListOfObject.Count);
            ListOfObject[i] = ListOfObject[randomIndex];
            ListOfObject[randomIndex] = tempStr;
        }
        yield return new WaitForSeconds(0.7f);
        // The first round plays the mode-name clip at once. Later rounds wait an extra second
        // before the lion and the bottom board's MoveUp tween.
        if (!IsGameLoadFirst)
        {
            StartCoroutine(PlayClip(ModeName));
            StartCoroutine(GamePlay_Lion.Instance.ShowingAlphabats(0.0f));
            BottomBoard.GetComponent<DOTweenAnimation>().DOPlayById("MoveUp");
        }
        else
        {
            yield return new WaitForSeconds(1f);
            StartCoroutine(GamePlay_Lion.Instance.ShowingAlphabats(0.0f));
            BottomBoard.GetComponent<DOTweenAnimation>().DOPlayById("MoveUp");
        }

        yield return new WaitForSeconds(0.75f);

        // shapeIndex advances in step with i over the shuffled names.
        int shapeIndex = 0;
        for (int i = 0; i < BottomObj.Length; i++)
        {
            // While MatchHint has never been saved as 1, the first piece always shows the middle
            // slot's shape, and MatchHint later copies this sprite into the hand demo.
            if (PlayerPrefs.GetInt("MatchHint", 0) == 0 && i == 0)
            {
                BottomObj[i].GetComponent<Image>().sprite = Resources.Load("Textures/MatchObj/OrignalImage/" + TopObj[1].transform.name,
                                                                          typeof(Sprite)) as Sprite;
                // Crescent sprites need their face shifted to sit on the shape.
                if (BottomObj[i].GetComponent<Image>().sprite.name == "Crescent")
                {
                    FaceAnim[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-22f, -10f, 0f);
                }
            }
            else
            {
                // If slot 0 already shows this name's sprite, ListOfObject[0] is used instead.
                // Trace with the hint active, the middle slot "B", and a shuffled list A, C, B:
                // i=0 shows B, i=1 takes C, and at i=2 "B" matches slot 0, so A is used. Each
                // shape appears once.
                if (BottomObj[0].GetComponent<Image>().sprite != Resources.Load("Textures/MatchObj/OrignalImage/" + ListOfObject[shapeIndex], typeof(Sprite)) as Sprite)
                {
                    BottomObj[i].GetComponent<Image>().sprite = Resources.Load("Textures/MatchObj/OrignalImage/" + ListOfObject[shapeIndex],
                                                                         typeof(Sprite)) as Sprite;
                }
                else
                {
                    BottomObj[i].GetComponent<Image>().sprite = Resources.Load("Textures/MatchObj/OrignalImage/" + ListOfObject[0],
                                                                      typeof(Sprite)) as Sprite;
                }
                if (BottomObj[i].GetComponent<Image>().sprite.name == "Crescent")
                {
                    FaceAnim[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-22f, -10f, 0f);
                }
            }
            // Pieces are revealed one by one: 0.13 seconds before each is shown and 0.07 seconds
            // before its smiley, so about 0.2 seconds per piece.
            yield return new WaitForSeconds(0.13f);
            BottomObj[i].GetComponent<Image>().enabled = true;
            BottomObj[i].GetComponent<Image>().SetNativeSize();
            StartCoroutine(PlayClip(ObjIntroSound));
            BottomObj[i].GetComponentInParent<Animator>().SetTrigger("Intro-HighLight");
            // The piece is renamed to its sprite name, which OnDragObjectEnd, GlowUperImg and
            // OnUpperObjTap compare with the slot names.
            BottomObj[i].name = BottomObj[i].GetComponent<Image>().sprite.name;
            yield return new WaitForSeconds(0.07f);
            SmileyObj[i].SetActive(true);
            shapeIndex++;
        }
        StartCoroutine(MatchHint());
        // Cancelling first keeps GlowUperImg on a single 10-second schedule instead of stacking
        // another one each round.
        CancelInvoke("GlowUperImg");
        InvokeRepeating("GlowUperImg", 10, 10);
        // The first-round flag flips only here, after the intro.
        if (!IsGameLoadFirst)
        {
            IsGameLoadFirst = true;
            StartCoroutine(RabbitBottomGamePlay.instance.RabbitBottomEntry(0.7f));
        }
        else
        {
            StartCoroutine(RabbitBottomGamePlay.instance.RabbitBottomEntry(0.5f));
        }
        InvokeRepeating("RandomIdleExpression", 3, 3);

        yield return new WaitForSeconds(0.7f);
        // Input is turned on and then blocked again for 1.5 seconds, so the first touch comes
        // after the reveal settles.
        InputController.Instance.EnableInput();
        yield return new WaitForSeconds(0.01f);
        InputController.Instance.DisableInputForDelay(1.5f);
        closeBtn.SetActive(true);
        // Cancelling and rescheduling restarts the 13-second countdown. The same pattern follows
        // every drop and return.
        if (IsInvoking("LionMotivation"))
        {
            CancelInvoke("LionMotivation");
        }
        InvokeRepeating("LionMotivation", 13, 15f);
    }

    /// <summary>
    /// Shows the hand demo only until a correct match saves MatchHint as 1. The hand goes under
    /// HintParent with the first piece's sprite, and the first correct drop destroys it.
    /// </summary>
    IEnumerator MatchHint()
    {
        yield return new WaitForSeconds(0.78f);
        if (PlayerPrefs.GetInt("MatchHint", 0) == 0)
        {
            HintHand = (GameObject)Instantiate(Resources.Load("Prefabs/hand_click", typeof(GameObject)));
            HintHand.transform.SetParent(HintParent.transform);
            HintHand.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
            HintHand.GetComponent<RectTransform>().localScale = Vector3.one;
            HintHand.transform.Find("shape").GetComponent<Image>().sprite = BottomObj[0].GetComponent<Image>().sprite;
            HintHand.transform.Find("shape").GetComponent<Image>().SetNativeSize();
            HintHand.GetComponent<Canvas>().sortingOrder = 3;
            HintHand.GetComponent<Animator>().enabled = true;
            HintHand.GetComponent<Animator>().SetTrigger("MatchHint");
        }
    }
    /// <summary>
    /// Reads touch only. A Began touch is taken only when no finger owns a drag, input is allowed
    /// and close isn't pressed. Moved needs the owning finger. Ended or Canceled always reach
    /// OnDragObjectEnd, which ignores any finger but the owner.
    /// </summary>
    void Update()
    {
        if (Input.touchCount > 0)
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began && targetFingerId == -1)
                {
                    if (InputController.canInput && !ConstantData.isClosePressed)
                    {
                        OnTouchStart(touch.position, touch.fingerId);
                        OnUpperObjTap(touch.position);
                    }
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    if (targetFingerId == touch.fingerId && InputController.canInput)
                    {
                        OnDragObject(touch.position, touch.fingerId);
                    }
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    OnDragObjectEnd(touch.fingerId);
                }
            }
    }
    /// <summary>
    /// A zero-length Physics2D ray at the touch's world point serves as a point query. Any collider
    /// hit sets the touch flags, but only bottom-board pieces become the target.
    /// </summary>
    void OnTouchStart(Vector3 position, int fingerid)
    {
        if (InputController.canInput)
        {
            position.z = 0f;
            ray = Camera.main.ScreenToWorldPoint(new Vector2(position.x, position.y));
            hit = Physics2D.Raycast(ray, Vector2.zero);
            if (hit.collider != null)
            {
                ismousepress = true;
                isUserTouched = true;
                TargetObjectPosition = ReturnClickedObjects(hit, position, fingerid);
                if (TargetObjectPosition != null)
                {
                    SelectedAnimaObj = TargetObjectPosition;
                    CancelInvoke("GlowUperImg");
                    InvokeRepeating("GlowUperImg", 10, 10);
                    InvokeRepeating("RandomIdleExpression", 3, 3);
                    GamePlay_Lion.Instance.userIntract = true;
                    // Lifts the dragged piece and its smiley above the board with sorting 8 and
                    // layers 9 and 10. Returns put back 3, 4 and 5.
                    TargetObjectPosition.GetComponentInChildren<Canvas>().sortingOrder = 8;
                    TargetObjectPosition.transform.Find("Img-ObjParent/AnimaSmiley").GetComponent<anima2DObjLayerManager>().ManageLayer(9, 10);
                    // The null check keeps to one trail and one pick-up sound even if a trail from
                    // an earlier drag is still alive.
                    if (DragTrail == null)
                    {
                        StartCoroutine(PlayClip(ObjectPickSound));
                        DragTrail = ParticleSpawner.ParticlePool.Spawn("toy_trail");
                        DragTrail.SetParent(TargetObjectPosition.transform);
                        DragTrail.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
                        DragTrail.GetComponent<RectTransform>().localScale = Vector3.one;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Moves the piece's world position to the finger with z forced to 0, then checks whether a
    /// slot should zoom.
    /// </summary>
    void OnDragObject(Vector3 position, int fingerId)
    {
        if (TargetObjectPosition != null && targetFingerId == fingerId)
        {
            position.z = 0f;
            Vector3 currPos = Camera.main.ScreenToWorldPoint(position);
            TargetObjectPosition.transform.position = new Vector3(currPos.x, currPos.y, 0f);
            CheckToZoom(currPos);
        }
    }

    /// <summary>
    /// Acts only for the finger that owns the drag. It frees that finger first, so a new touch can
    /// start even while the tweens below are still running.
    /// </summary>
    void OnDragObjectEnd(int fingerId)
    {
        if (targetFingerId == fingerId)
        {
            targetFingerId = -1;
            ismousepress = false;
            GamePlay_Lion.Instance.userIntract = false;
            CancelInvoke("GlowUperImg");
            InvokeRepeating("GlowUperImg", 10, 10);
            InvokeRepeating("RandomIdleExpression", 3, 3);
            if (TargetObjectPosition != null)
            {
                CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
                SelectedAnimaObj = null;
                AnimRight = false;
                AnimLeft = false;
                // Finds the slot whose name equals the dragged piece's shape and takes its first
                // child. This is the correct destination, found before knowing where the piece
                // landed, and used only when the drop is right.
                GameObject MatchObj = BoardImage.transform.Find("TopObj-Parent/" + (TargetObjectPosition.transform.GetChild(0).GetChild(0)).gameObject.name).transform.GetChild(0).gameObject;
                // Distances are in world units from the piece to each slot's child image. 1.4 is
                // the same snap range CheckToZoom uses.
                float Diss1 = Vector2.Distance(TargetObjectPosition.transform.position, TopObj[0].transform.GetChild(0).transform.position);
                float Diss2 = Vector2.Distance(TargetObjectPosition.transform.position, TopObj[1].transform.GetChild(0).transform.position);
                float Diss3 = Vector2.Distance(TargetObjectPosition.transform.position, TopObj[2].transform.GetChild(0).transform.position);

                // Slots are tested in order 0, 1, 2, so if two are within range the lower index
                // decides the drop. Input is blocked for a second while the result plays.
                if (Diss1 <= 1.4f || Diss2 <= 1.4f || Diss3 <= 1.4f)
                {
                    InputController.Instance.DisableInputForDelay(1f);
                    if (Diss1 <= 1.4f)
                    {
                        // The slot name and the piece's Img-Obj name were both set from the same
                        // shape name in LoadData.
                        if (TopObj[0].transform.name == TargetObjectPosition.transform.Find("Img-ObjParent").GetChild(0).name)
                        {
                            RightMatch = true;
                        }
                        else
                        {
                            // Wrong slot: the faces of pieces still on the board react, and the
                            // piece tweens back to its home point with the Sad triggers firing
                            // after the 0.2-second move.
                            NearUpperObj = false;
                            AfraidAnimation();
                            TargetObjectPosition.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.2f).SetEase(Ease.Linear).OnComplete(delegate ()
                            {
                                TargetObjectPosition.transform.Find("Img-ObjParent").GetComponent<Animator>().SetTrigger("Sad");
                                TargetObjectPosition.transform.Find("Img-ObjParent/AnimaSmiley/Expression_Animation").GetComponent<Animator>().SetTrigger("Sad");
                            });
                            // A slot image's only child is its Img-Glow until a piece is parented
                            // in, so a count of 1 means the slot is still empty. Only an empty
                            // slot flashes red and calls the lion's wrong animation.
                            if (TopObj[0].transform.GetChild(0).transform.childCount == 1)
                            {
                                GamePlay_Lion.Instance.WrongAnimationCall();
                                TopObj[0].transform.GetChild(0).GetComponent<Image>().DOBlendableColor(new Color(1f, 0.38f, 0.38f, 1f), 0.1f).OnComplete(delegate ()
                                {
                                    TargetObjectPosition.GetComponentInChildren<Canvas>().sortingOrder = 3;
                                    TargetObjectPosition.transform.Find("Img-ObjParent/AnimaSmiley").GetComponent<anima2DObjLayerManager>().ManageLayer(4, 5);
                                });
                            }
                            StartCoroutine(BacktoBottomBoard(TopObj[0]));
                        }
                    }
                    else if (Diss2 <= 1.4f)
                    {
                        // Same test for the middle slot. Here the Sad triggers fire at once rather
                        // than after the return tween.
                        if (TopObj[1].transform.name == TargetObjectPosition.transform.Find("Img-ObjParent").GetChild(0).name) { RightMatch = true; }
                        else
                        {
                            NearUpperObj = false;
                            AfraidAnimation();
                            TargetObjectPosition.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.2f).SetEase(Ease.Linear).OnComplete(delegate ()
                            {
                            });
                            TargetObjectPosition.transform.Find("Img-ObjParent").GetComponent<Animator>().SetTrigger("Sad");
                            TargetObjectPosition.transform.Find("Img-ObjParent/AnimaSmiley/Expression_Animation").GetComponent<Animator>().SetTrigger("Sad");
                            if (TopObj[1].transform.GetChild(0).transform.childCount == 1)
                            {
                                GamePlay_Lion.Instance.WrongAnimationCall();
                                TopObj[1].transform.GetChild(0).GetComponent<Image>().DOBlendableColor(new Color(1f, 0.38f, 0.38f, 1f), 0.1f).OnComplete(delegate ()
                                {
                                    TargetObjectPosition.GetComponentInChildren<Canvas>().sortingOrder = 3;
                                    TargetObjectPosition.transform.Find("Img-ObjParent/AnimaSmiley").GetComponent<anima2DObjLayerManager>().ManageLayer(4, 5);
                                });
                            }
                            StartCoroutine(BacktoBottomBoard(TopObj[1]));
                        }
                    }
                    else if (Diss3 <= 1.4f)
                    {
                        // Same test for the third slot.
                        if (TopObj[2].transform.name == TargetObjectPosition.transform.Find("Img-ObjParent").GetChild(0).name) { RightMatch = true; }
                        else
                        {
                            NearUpperObj = false;
                            AfraidAnimation();
                            TargetObjectPosition.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.2f).SetEase(Ease.Linear).OnComplete(delegate ()
                            {
                            });
                            TargetObjectPosition.transform.Find("Img-ObjParent").GetComponent<Animator>().SetTrigger("Sad");
                            TargetObjectPosition.transform.Find("Img-ObjParent/AnimaSmiley/Expression_Animation").GetComponent<Animator>().SetTrigger("Sad");
                            if (TopObj[2].transform.GetChild(0).transform.childCount == 1)
                            {
                                GamePlay_Lion.Instance.WrongAnimationCall();
                                TopObj[2].transform.GetChild(0).GetComponent<Image>().DOBlendableColor(new Color(1f, 0.38f, 0.38f, 1f), 0.1f).OnComplete(delegate ()
                                {
                                    TargetObjectPosition.GetComponentInChildren<Canvas>().sortingOrder = 3;
                                    TargetObjectPosition.transform.Find("Img-ObjParent/AnimaSmiley").GetComponent<anima2DObjLayerManager>().ManageLayer(4, 5);
                                });
                            }
                            StartCoroutine(BacktoBottomBoard(TopObj[2]));
                        }
                    }

                    // RightMatch stays set until BacktoBottomBoard clears it.
                    if (RightMatch)
                    {
                        IsmatchRightPlace = true;
                        // The first correct drop of a round brings the rabbit and a praise clip
                        // chosen from three by Random.Range(0, 3), which yields 0, 1 or 2.
                        if (matchCount == 0)
                        {
                            RabbitBottomGamePlay.instance.RabbitBottomCompleteRandom(1);
                        }
                        if (HintHand != null)
                        {
                            Destroy(HintHand.gameObject);
                        }
                        if (matchCount == 0)
                        {
                            switch (Random.Range(0, 3))
                            {
                                case 0:
                                    StartCoroutine(PlayClip(PerfectVoice, 0.3f));
                                    break;
                                case 1:
                                    StartCoroutine(PlayClip(NiceVoice, 0.3f));
                                    break;
                                case 2:
                                    StartCoroutine(PlayClip(SuperbVoice, 0.3f));
                                    break;
                            }
                        }
                        // matchCount has not been incremented yet, so the lion motivates on the
                        // first and second drops only.
                        if (matchCount < 2)
                        {
                            GamePlay_Lion.Instance.MotivateAnimation(matchCount);
                        }
                        // Saving 1 ends the tutorial, so later rounds skip the hand and the forced
                        // first piece.
                        PlayerPrefs.SetInt("MatchHint", 1);
                        // With its collider off, a placed piece can't be picked up again.
                        TargetObjectPosition.GetComponent<BoxCollider2D>().enabled = false;
                        // Reparents the piece into the correct slot image and tweens it to local
                        // (0.9, -3.8). Both then get a punch scale with vibrato 0, and the happy
                        // animation starts when that finishes.
                        TargetObjectPosition.transform.SetParent(MatchObj.transform);
                        MatchObj.transform.parent.GetComponent<Animator>().enabled = true;
                        TargetObjectPosition.transform.parent.parent.transform.localScale = Vector3.one;
                        TargetObjectPosition.transform.DOKill();
                        TargetObjectPosition.transform.DOLocalMove(new Vector3(0.9f, -3.8f, 0f), 0.1f).SetEase(Ease.Linear).OnComplete(delegate ()
                        {
                            TargetObjectPosition.GetComponent<RectTransform>().localScale = Vector3.one;
                            TargetObjectPosition.transform.parent.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.25f, 0, 0).OnStart(delegate ()
                            {
                                MatchObj.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.25f, 0, 0).OnComplete(delegate ()
                                {
                                    MatchObj.GetComponent<RectTransform>().localScale = Vector3.one;
                                });
                            }).OnComplete(delegate ()
                            {
                                TargetObjectPosition.GetComponent<RectTransform>().localScale = Vector3.one;
                                HappyAnimation(TargetObjectPosition);
                            });
                            StartCoroutine(PlayClip(RightMatchSound));
                        });

                        // The same target point is set straight away through centred anchors and
                        // pivot, so the final position doesn't depend on the tween finishing.
                        TargetObjectPosition.GetComponent<BoxCollider2D>().enabled = false;
                        TargetObjectPosition.transform.Find("Img-ObjParent").GetChild(0).GetComponent<Image>().SetNativeSize();
                        TargetObjectPosition.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                        TargetObjectPosition.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
                        TargetObjectPosition.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
                        TargetObjectPosition.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;
                        TargetObjectPosition.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0.9f, -3.8f, 0f);
                        // Sorting is first set to 4 with layers 5 and 6; a piece that has its own
                        // Canvas ends at 3 with layers 4 and 5 below.
                        TargetObjectPosition.GetComponentInChildren<Canvas>().sortingOrder = 4;
                        TargetObjectPosition.transform.Find("Img-ObjParent/AnimaSmiley").GetComponent<anima2DObjLayerManager>().ManageLayer(5, 6);
                        TargetObjectPosition.GetComponent<RectTransform>().localScale = Vector3.one;
                        Transform backEffect = ParticleSpawner.ParticlePool.Spawn("toy_back_effect");
                        backEffect.SetParent(TargetObjectPosition.transform);
                        backEffect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-5f, 0f, 0f);
                        backEffect.GetComponent<RectTransform>().localScale = Vector3.one;

                        if (DragTrail != null)
                        {
                            Destroy(DragTrail.gameObject);
                            DragTrail = null;
                        }
                        if (TargetObjectPosition.GetComponent<Canvas>())
                        {
                            TargetObjectPosition.GetComponent<Canvas>().overrideSorting = true;
                            TargetObjectPosition.GetComponent<Canvas>().sortingOrder = 3;
                            TargetObjectPosition.transform.Find("Img-ObjParent/AnimaSmiley").GetComponent<anima2DObjLayerManager>().ManageLayer(4, 5);
                        }
                        if (TargetObjectPosition.transform.Find("BorderShape"))
                        {
                            TargetObjectPosition.transform.Find("BorderShape").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-1f, 1f, 0f);
                        }
                        // The third correct drop starts the finale. Any other drop restarts the
                        // motivation countdown.
                        matchCount = matchCount + 1;

                        if (matchCount == 3)
                        {
                            StartCoroutine(BoardParticle());
                        }
                        else
                        {
                            if (IsInvoking("LionMotivation"))
                            {
                                CancelInvoke("LionMotivation");
                            }
                            InvokeRepeating("LionMotivation", 13, 15f);
                        }
                        // RandomIdleExpression skips faces that carry LookScript, so placed pieces
                        // stop random idle expressions.
                        TargetObjectPosition.transform.Find("Img-ObjParent/AnimaSmiley/Expression_Animation").gameObject.AddComponent<LookScript>();
                    }
                    else
                    {
                        // Reached after a wrong slot, because that branch leaves RightMatch false.
                        // It removes the trail at once and repeats the return tween.
                        if (DragTrail != null)
                        {
                            Destroy(DragTrail.gameObject);
                            DragTrail = null;
                        }
                        TargetObjectPosition.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.2f).SetEase(Ease.Linear).OnComplete(delegate ()
                        {
                        });
                    }
                }
                else
                {
                    // Dropped away from every slot. The wrong sound plays only when the piece
                    // travelled more than 145 local units from home. Releasing at local (100, 120)
                    // gives about 156 and plays it; releasing at (60, 80) gives 100 and stays
                    // silent.
                    NearUpperObj = false;
                    if (IsInvoking("LionMotivation"))
                    {
                        CancelInvoke("LionMotivation");
                    }
                    InvokeRepeating("LionMotivation", 13, 15f);
                    float Diss = Vector2.Distance(new Vector2(0, 0), TargetObjectPosition.transform.localPosition);
                    if (Diss > (115 + 30))
                    {
                        StartCoroutine(PlayClip(WrongMatchSound));
                    }
                    TargetObjectPosition.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.2f).SetEase(Ease.Linear).OnComplete(delegate ()
                    {
                        TargetObjectPosition.GetComponentInChildren<Canvas>().sortingOrder = 3;
                        TargetObjectPosition.transform.Find("Img-ObjParent/AnimaSmiley").GetComponent<anima2DObjLayerManager>().ManageLayer(4, 5);
                    });

                    StartCoroutine(BacktoBottomBoard());
                }
            }
        }
    }

    /// <summary>
    /// Cycles over correct matches: the 1st gets Happy with ToHappy, the 2nd Happy with
    /// HappyEyeClose, the 3rd EBRotation with EB, and the 4th starts over.
    /// </summary>
    void HappyAnimation(GameObject targetObj)
    {
        if (happyAnimTurn == 1)
        {
            happyAnimTurn++;
            targetObj.transform.Find("Img-ObjParent").GetComponent<Animator>().SetTrigger("Happy");
            PLAYHAPPYANIMASOUND();
            targetObj.transform.Find("Img-ObjParent/AnimaSmiley/Expression_Animation").GetComponent<Animator>().SetTrigger("ToHappy");
        }
        else if (happyAnimTurn == 2)
        {
            happyAnimTurn++;
            targetObj.transform.Find("Img-ObjParent").GetComponent<Animator>().SetTrigger("Happy");
            PLAYHAPPYANIMASOUND();
            targetObj.transform.Find("Img-ObjParent/AnimaSmiley/Expression_Animation").GetComponent<Animator>().SetTrigger("HappyEyeClose");
        }
        else if (happyAnimTurn == 3)
        {
            happyAnimTurn = 1;
            targetObj.transform.Find("Img-ObjParent").GetComponent<Animator>().SetTrigger("EBRotation");
            PLAYHAPPYANIMASOUND();
            targetObj.transform.Find("Img-ObjParent/AnimaSmiley/Expression_Animation").GetComponent<Animator>().SetTrigger("EB");
        }
    }

    /// <summary>
    /// Cycles the three match sounds on its own counter, which HappyAnimation advances in step.
    /// </summary>
    void PLAYHAPPYANIMASOUND()
    {
        if (happySoundTurn == 1)
        {
            happySoundTurn++;
            StartCoroutine(PlayClip(RightMatchAnimaSound1));
        }
        else if (happySoundTurn == 2)
        {
            happySoundTurn++;
            StartCoroutine(PlayClip(RightMatchAnimaSound2));
        }
        else if (happySoundTurn == 3)
        {
            happySoundTurn = 1;
            StartCoroutine(PlayClip(RightMatchAnimaSound3));
        }
    }

    /// <summary>
    /// For each smiley whose great-grandparent is named "Img-Obj", plays the afraid sound and
    /// trigger. With several matches the sound can play more than once.
    /// </summary>
    void AfraidAnimation()
    {
        if (SmileyObj[0].transform.parent.parent.parent.gameObject.name == "Img-Obj")
        {
            StartCoroutine(PlayClip(WrongMatchAnimaSound));
            FaceAnim[0].SetTrigger("Afraid");
        }
        if (SmileyObj[1].transform.parent.parent.parent.gameObject.name == "Img-Obj")
        {
            StartCoroutine(PlayClip(WrongMatchAnimaSound));
            FaceAnim[1].SetTrigger("Afraid");
        }
        if (SmileyObj[2].transform.parent.parent.parent.gameObject.name == "Img-Obj")
        {
            StartCoroutine(PlayClip(WrongMatchAnimaSound));
            FaceAnim[2].SetTrigger("Afraid");
        }
    }

    /// <summary>
    /// Runs every 10 seconds. It picks one slot with Random.Range(0, 3), and if that slot is filled
    /// the tick does nothing. Otherwise the glow fades in over 0.2 seconds and out over 0.35, and
    /// the bottom piece with the same name plays its hint unless a drag is active.
    /// </summary>
    void GlowUperImg()
    {
        int RandomNumber = Random.Range(0, 3);
        if (TopObj[RandomNumber].transform.GetChild(0).childCount == 1)
        {
            TopImgForHint = TopObj[RandomNumber].transform.GetChild(0).Find("Img-Glow").GetComponent<Image>();
            TopImgForHint.DOFade(1.0f, 0.2f).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                TopImgForHint.DOFade(0.0f, 0.35f).SetEase(Ease.Linear);
            });

            for (int i = 0; i < BottomObj.Length; i++)
            {
                if (BottomObj[i].GetComponent<Image>().name.Equals(TopObj[RandomNumber].name))
                {
                    if (SelectedAnimaObj == null)
                    {
                        FaceAnim[i].SetTrigger("Hint");
                        BottomObj[i].GetComponentInParent<Animator>().SetTrigger("Hint");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Random.Range(1, 3) yields 1 or 2, which chooses between the two idle triggers for one random
    /// face.
    /// </summary>
    void RandomIdleExpression()
    {
        int RandomNumber = Random.Range(0, 3);
        int RandomAnim = Random.Range(1, 3);
        if (FaceAnim[RandomNumber].gameObject.GetComponent<LookScript>() == null)
        {
            if (RandomAnim == 1)
            {
                FaceAnim[RandomNumber].SetTrigger("EyeBrowUpDown");
            }
            else
            {
                FaceAnim[RandomNumber].SetTrigger("IdleEB");
            }
        }
    }

    /// <summary>
    /// Finale timeline: lion jump at 0.95 seconds; bottom board down and idle faces stopped at
    /// 1.25; board centred and the dance scheduled 2 seconds later at 2.25; particles and music at
    /// 3.25; the next button slides to y -275 at 4.45, and the motivation invokes stop.
    /// </summary>
    IEnumerator BoardParticle()
    {
        yield return new WaitForSeconds(0.95f);
        GamePlay_Lion.Instance.HappyJump();
        BgmusicChange.DoFadeBg = true;
        yield return new WaitForSeconds(0.3f);
        BottomBoard.GetComponent<DOTweenAnimation>().DOPlayById("MoveDown");
        CancelInvoke("RandomIdleExpression");
        yield return new WaitForSeconds(1.0f);
        mainPanel.transform.Find("MainBoard").GetComponent<DOTweenAnimation>().DOPlayById("CenterBoard");
        Invoke("WaveTopObj", 2.0f);
        yield return new WaitForSeconds(1.0f);
        StartCoroutine(PlayClip(BoardParticleSound));
        Transform CompleteBoardParticle = ParticleSpawner.ParticlePool.Spawn("board_particles");
        CompleteBoardParticle.SetParent(BoardImage.transform);
        CompleteBoardParticle.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
        CompleteBoardParticle.GetComponent<RectTransform>().localScale = Vector3.one;
        StartCoroutine(BgmusicChange.instance.TaskComplete23());

        yield return new WaitForSeconds(1.2f);
        NxtBtn.transform.DOLocalMoveY(-275.0f, 0.45f, true).SetEase(Ease.Linear).OnComplete(delegate ()
        {
            NxtBtn.GetComponent<Animator>().SetTrigger("NextHighlight");
        });
        CancelInvoke("LionMotivation");
    }

    /// <summary>
    /// Invoke can't start a coroutine directly, so this wrapper lets BoardParticle delay the dance
    /// and lets OnNext cancel it by name.
    /// </summary>
    void WaveTopObj()
    {
        StartCoroutine("WaveAnimTopObj");
    }

    /// <summary>
    /// Turns on every slot's Animator and triggers Dance on the slots and on the faces.
    /// </summary>
    IEnumerator WaveAnimTopObj()
    {
        for (int i = 0; i < 3; i++)
        {
            TopObj[i].GetComponent<Animator>().enabled = true;
            TopObj[i].GetComponent<Animator>().SetTrigger("Dance");
            FaceAnim[i].GetComponent<Animator>().SetTrigger("Dance");
        }
        for (int i = 0; i < 4; i++)
        {
            yield return new WaitForSeconds(10);
        }
    }

    /// <summary>
    /// Only colliders whose grandparent is Img-BlackBg count, which means pieces still on the
    /// bottom board. TargetObjectPosition is cleared first, so a hit on anything else leaves no
    /// target. A hit piece claims the finger, grows to 1.2, and stops the motivation timer.
    /// </summary>
    GameObject ReturnClickedObjects(RaycastHit2D hit, Vector3 _touch, int fingerId)
    {
        GameObject targetObject = null;
        TargetObjectPosition = null;
        if (hit.collider != null)
        {
            if (hit.collider.transform.parent.parent.name.Equals("Img-BlackBg"))
            {
                IsmatchRightPlace = false;
                CloseHandle.GetComponent<GraphicRaycaster>().enabled = false;
                CancelInvoke("LionMotivation");
                targetFingerId = fingerId;
                hit.collider.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                targetObject = hit.collider.gameObject;
                ismousepress = true;
                targetObject.GetComponent<BoxCollider2D>().offset = new Vector3(0, 0);
                if (targetObject.GetComponent<Canvas>())
                {
                    targetObject.GetComponent<Canvas>().overrideSorting = true;
                }
            }
        }
        return targetObject;
    }

    /// <summary>
    /// Returns the piece to its rest scale of 0.8, resets slot zoom, and restarts the motivation
    /// countdown. After 0.5 seconds it removes the trail and fades tinted slots back to white.
    /// Bottom animators come back only before the first match. After 0.2 more seconds the wrongly
    /// hit slot's Animator is turned off if that slot is still empty.
    /// </summary>
    IEnumerator BacktoBottomBoard(GameObject LastWrongMatched = null)
    {
        InputController.Instance.DisableInputForDelay(0.7f);
        RightMatch = false;
        GamePlay_Lion.Instance.userIntract = false;
        TargetObjectPosition.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 0.8f);
        for (int i = 0; i < TopObj.Count; i++)
        {
            TopObj[i].transform.localScale = Vector3.one;
        }
        if (IsInvoking("LionMotivation"))
        {
            CancelInvoke("LionMotivation");
        }
        InvokeRepeating("LionMotivation", 13, 15f);
        yield return new WaitForSeconds(0.5f);
        if (DragTrail != null)
        {
            Destroy(DragTrail.gameObject);
            DragTrail = null;
        }
        foreach (GameObject item in TopObj)
        {
            if (item.transform.GetChild(0).GetComponent<Image>().color != Color.white)
            {
                item.transform.GetChild(0).GetComponent<Image>().DOBlendableColor(new Color(1f, 1f, 1f, 1f), 0.1f);
            }
        }
        if (matchCount == 0)
        {
            EnableAnimator();
        }
        yield return new WaitForSeconds(0.2f);
        if (LastWrongMatched != null)
        {
            if (LastWrongMatched.transform.GetChild(0).transform.childCount == 1)
            {
                LastWrongMatched.GetComponent<Animator>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Turns each bottom slot's Animator back on. Each Animator sits on the ChildElement parent of
    /// Img-ObjParent.
    /// </summary>
    void EnableAnimator()
    {
        for (int i = 0; i < BottomObj.Length; i++)
        {
            BottomObj[i].transform.parent.GetComponent<Animator>().enabled = true;
        }
    }

    /// <summary>
    /// Measures to the slot itself rather than its image, and the first slot in range wins.
    /// isZoomPlayed resets only when the piece is out of range of all three, so the zoom sound
    /// plays once per approach.
    /// </summary>
    void CheckToZoom(Vector3 ObjPosition)
    {
        if (TargetObjectPosition != null)
        {
            float Diss1 = Vector2.Distance(ObjPosition, TopObj[0].transform.position);
            float Diss2 = Vector2.Distance(ObjPosition, TopObj[1].transform.position);
            float Diss3 = Vector2.Distance(ObjPosition, TopObj[2].transform.position);
            if (Diss1 <= 1.4f && ismousepress == true)
            {
                TopObj[0].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                if (!isZoomPlayed)
                {
                    isZoomPlayed = true;
                    StartCoroutine(PlayClip(ObjHintZoomSound));
                }
                NearUpperObj = true;
            }
            else if (Diss2 <= 1.4f && ismousepress == true)
            {
                TopObj[1].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                if (!isZoomPlayed)
                {
                    isZoomPlayed = true;
                    StartCoroutine(PlayClip(ObjHintZoomSound));
                }
                NearUpperObj = true;
            }
            else if (Diss3 <= 1.4f && ismousepress == true)
            {
                TopObj[2].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                if (!isZoomPlayed)
                {
                    isZoomPlayed = true;
                    StartCoroutine(PlayClip(ObjHintZoomSound));
                }
                NearUpperObj = true;
            }
            else
            {
                for (int i = 0; i < TopObj.Count; i++)
                {
                    TopObj[i].transform.localScale = Vector3.one;
                    NearUpperObj = false;
                    isZoomPlayed = false;
                }
            }
        }
    }

    /// <summary>
    /// A public coroutine. The stamp check only resets CompletionCount. After 0.7 seconds it idles
    /// the lion and destroys this object, which runs OnDisable.
    /// </summary>
    public IEnumerator OnClose()
    {
        InputController.Instance.EnableInput();
        if (StampCollection != null)
        {
            CompletionCount = 0;
        }
        CancelInvoke("LionMotivation");
        ConstantData.isGiftBoxPressed = false;
        GamePlay_Lion.Instance.userIntract = false;
        InputController.Instance.DisableInputForDelay(1.5f);
        yield return new WaitForSeconds(0.7f);
        GamePlay_Lion.Instance.Idle();
        Destroy(gameObject);
    }

    /// <summary>
    /// Works only while input is allowed. It then turns input off, and it stays off until a reward
    /// screen or the next LoadData turns it back on.
    /// </summary>
    public void OnNext()
    {
        if (InputController.canInput)
        {
            isNextPressed = true;
            InputController.Instance.DisableInput();
            AudioManager.Instance.PlayButtonClickSound();
            NxtBtn.transform.DOLocalMoveY(-610.0f, 0.2f, true).SetEase(Ease.Linear);
            CancelInvoke("WaveTopObj");

            CheckingSound();
            isUserTouched = false;
            GamePlay_Lion.Instance.userIntract = false;
            StartCoroutine(Next());
        }
    }

    /// <summary>
    /// Restarts this object's AudioSource clip from the beginning.
    /// </summary>
    void CheckingSound()
    {
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Only one branch runs: a reward on screen (sticker, good job, gift box, stamp) is dismissed,
    /// or if none is showing the level count goes up. The game mode then decides which reward to
    /// show, if any.
    /// </summary>
    IEnumerator Next()
    {
        CancelInvoke("GlowUperImg");
        closeBtn.SetActive(false);
        CompletionCount++;
        TopObj.Clear();
        // The reward screens strip "(Clone)" from their names, which is what lets these path
        // lookups find them.
        if (transform.Find("CollectSticker"))
        {
            Destroy(transform.Find("CollectSticker").gameObject);
        }
        else if (GoodJob)
        {
            GoodJob.GetComponent<RectTransform>().DOAnchorPosX(-1400.0f, 3.2f, false).SetDelay(0.77f).OnComplete(delegate ()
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
            ConstantData.isGiftBoxPressed = false;
            Destroy(transform.Find("GiftBox").gameObject);
            CompletionCount = 0;
        }
        else if (StampCollection != null)
        {
            Destroy(StampCollection);
            CompletionCount = 0;
        }
        else
        {
            GameUIController.Instance.LevelCompleteCount += 1;
        }
        if (mainPanel != null)
        {
            Destroy(mainPanel);
        }

        int ScreenId = GameUIController.Instance.GetLevelCompleteScreen(GameUIController.GameModes.MatchShape);
        // -1 means no reward screen. A reward screen stays up until next is pressed again, which
        // comes back through the branches above.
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
            // NextCall spawns the new panel after 0.2 seconds, and LoadNewMain runs LoadData on it
            // at 1 second. The order matters because LoadData looks everything up in mainPanel.
            TargetObjectPosition = null;
            StartCoroutine(BgmusicChange.instance.StartPlayAgain());
            StartCoroutine(GamePlay_Lion.Instance.LionTransation());
            yield return new WaitForSeconds(0.7f);
            GameDataManager.Instance.Bg.SetTrigger("AnimGamePlayBg");
            Invoke("NextCall", 0.2f);
            Invoke("LoadNewMain", 1f);
        }
    }
    /// <summary>
    /// Turns input on so next can be pressed. Next slides this panel off to x -1400 and destroys
    /// it, and the firework is placed under the sky object beside this one.
    /// </summary>
    public IEnumerator GoodJobScreen()
    {
        InputController.Instance.EnableInput();
        GoodJob = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/GoodJob"));
        GoodJob.transform.SetParent(transform);
        GoodJob.name = GoodJob.name.Replace("(Clone)", string.Empty);
        GoodJob.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-92.0f, 0f, 0f);
        GoodJob.GetComponent<RectTransform>().localScale = Vector3.one;
        yield return new WaitForSeconds(0.5f);
        Firework = ParticleSpawner.ParticlePool.Spawn("blast_color_fireworks");
        Firework.transform.SetParent(transform.parent.Find("GamePlayBg/Img-Sky"));
        Firework.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2f, -363.0f, 180f);
        Firework.GetComponent<RectTransform>().localScale = Vector3.one;
    }

    /// <summary>
    /// Slides in from x 1200 to 0 over a second. The stripped name is what Next's
    /// Find("CollectSticker") looks for.
    /// </summary>
    public IEnumerator CollectStickersScreen()
    {
        InputController.Instance.EnableInput();
        GameObject StickerCollect = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/CollectSticker"));
        StickerCollect.transform.SetParent(transform);
        StickerCollect.name = StickerCollect.name.Replace("(Clone)", string.Empty);
        StickerCollect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1200.0f, 0f, 0f);
        StickerCollect.GetComponent<RectTransform>().localScale = Vector3.one;
        StickerCollect.transform.DOLocalMoveX(0.0f, 1.0f, false);
        yield return new WaitForSeconds(0.0f);
    }

    /// <summary>
    /// Placed at the centre. The stripped name is what Next's Find("GiftBox") looks for.
    /// </summary>
    public IEnumerator GiftScreen()
    {
        InputController.Instance.EnableInput();
        GameObject GiftCollection = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/GiftBox"));
        GiftCollection.transform.SetParent(transform);
        GiftCollection.name = GiftCollection.name.Replace("(Clone)", string.Empty);
        GiftCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
        GiftCollection.GetComponent<RectTransform>().localScale = Vector3.one;
        GiftCollection.transform.DOLocalMoveX(0.0f, 1.0f, false);
        yield return new WaitForSeconds(0.0f);
    }
    /// <summary>
    /// Kept in a field rather than found by name, because Next and OnClose test the field.
    /// </summary>
    public IEnumerator StampScreen()
    {
        InputController.Instance.EnableInput();
        StampCollection = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/StampCollect/StampCollection"));
        StampCollection.transform.SetParent(transform);
        StampCollection.name = StampCollection.name.Replace("(Clone)", string.Empty);
        StampCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
        StampCollection.GetComponent<RectTransform>().localScale = Vector3.one;
        StampCollection.transform.DOLocalMoveX(0.0f, 1.0f, false);
        yield return new WaitForSeconds(0.0f);
    }

    /// <summary>
    /// Invoked by name from Next so LoadData starts after the new panel is in place.
    /// </summary>
    void LoadNewMain()
    {
        StartCoroutine(LoadData());
    }
    /// <summary>
    /// Clears isNextPressed so delayed clips play again. The new panel is placed at x 1452 and
    /// slides to 0 over 2.5 seconds.
    /// </summary>
    void NextCall()
    {
        isNextPressed = false;
        mainPanel = StackManager.Instance.SpawnPrefabFromResources("Prefabs/GameplayPrefab/MatchShapes/MainPanel", false);
        mainPanel.transform.SetParent(transform);
        mainPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        mainPanel.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        mainPanel.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1452f, 0f, 0f);
        mainPanel.transform.DOLocalMoveX(0, 2.5f, true).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Reacts to any collider under the touch: an "Img-Obj" hit speaks its parent's name, and a
    /// bottom "ChildElement" speaks its piece's shape name. The 0.78-second block starts even when
    /// the hit matches neither name.
    /// </summary>
    public void OnUpperObjTap(Vector3 HitPos)
    {
        Vector3 ray = Camera.main.ScreenToWorldPoint(new Vector2(HitPos.x, HitPos.y));
        RaycastHit2D hit = Physics2D.Raycast(ray, Vector2.zero);
        if (hit.collider != null)
        {
            if (!ShapeNamePlayed)
            {
                ShapeNamePlayed = true;
                Invoke("setOnName", 0.78f);
                if (hit.transform.name == "Img-Obj")
                {
                    ShapeNameSound.instance.ShapeNameIs(hit.transform.parent.transform.name);
                }
                else if (hit.transform.name == "ChildElement")
                {
                    ShapeNameSound.instance.ShapeNameIs(hit.transform.Find("Img-ObjParent").GetChild(0).name);
                }
            }
        }
    }

    void setOnName()
    {
        ShapeNamePlayed = false;
    }

    /// <summary>
    /// Abandons a drag in progress by tweening the piece home. The callback sets the resting scale
    /// (0.8 if not placed, else 1) and clears TargetObjectPosition after the move.
    /// </summary>
    void OnApplicationPause()
    {
        ShapeNamePlayed = false;
        if (TargetObjectPosition != null)
        {
            GamePlay_Lion.Instance.userIntract = false;
            SelectedAnimaObj = null;
            AnimRight = false;
            AnimLeft = false;
            if (DragTrail != null)
            {
                Destroy(DragTrail.gameObject);
                DragTrail = null;
            }
            TargetObjectPosition.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.2f).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                if (!IsmatchRightPlace)
                {
                    TargetObjectPosition.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    TargetObjectPosition.GetComponentInChildren<Canvas>().sortingOrder = 3;
                    TargetObjectPosition.transform.Find("Img-ObjParent/AnimaSmiley").GetComponent<anima2DObjLayerManager>().ManageLayer(4, 5);
                }
                else
                {
                    TargetObjectPosition.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                }
                TargetObjectPosition = null;
            });

        }
        CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
    }

    /// <summary>
    /// Every sound in this class goes through here, and nothing plays when sound is off. A delayed
    /// clip is skipped if next was pressed during the wait or if the clip is WaveSound; an
    /// immediate clip has no such check. PlayOneShot lets clips overlap on the one AudioSource.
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
