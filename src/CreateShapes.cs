/*
 * Runs a drag-and-drop shape-building mode. It loads a shape prefab chosen by the static shapeNum,
 * numbers its "Part" children, and lets one finger at a time drag a piece onto the slot of the
 * same name under the "<ShapeName>_Bg" child. A drop within 1 world unit of that slot snaps the
 * piece in. Other drops flash the nearest wrong slot or send the piece back. When every part is
 * matched, a completion sequence plays. Pressing Next then either shows a reward screen or loads
 * the next shape. Hints and lion prompts run on Invoke timers that a touch cancels and a release
 * restarts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
/*
* Script Name:CreateShapes.cs
* Scipt Description: This script is used for create shape mode. 
*/

public class CreateShapes : Singleton<CreateShapes>
{
    /// <summary>
    /// Id of the current shape, matched against ShapeId in ShapeData.TraceShapeData. It is static,
    /// so it outlives this object, which OnClose destroys, and a new instance resumes at the same
    /// shape. OnNextFun moves it through 1..13 and then wraps it back to 1.
    /// </summary>
    static int shapeNum = 1;
    /// <summary>
    /// Static counter that rises by one on each Next press and is set back to 0 when a stamp screen
    /// is dismissed, or on close while a stamp screen exists.
    /// </summary>
    static int CompletionCount;
    public ShapeDataScripatable ShapeData;	//shapedata scripatble script variable.
    public GameObject ShapeObjParent;	// objects are stores under this varible
    public GameObject Header; // // header images are stored under this variable
    public GameObject HintParent; // Hint images are stored under this variable
    public Text HeaderText;	// Header text of the scene
    /// <summary>
    /// Filled with the slots under ObjMain on each load and cleared in OnNextFun before the next
    /// load.
    /// </summary>
    List<Transform> ShapeChild = new List<Transform>(); // List to store ChapeObjParent children
    /// <summary>
    /// Holds the 1-based numbers of parts not yet solved. OnShowHint picks from it at random, and
    /// OnRightSetPiece removes an entry per match, so hints stop once it is empty.
    /// </summary>
    List<int> ShapePartNumber = new List<int>();	
    /// <summary>
    /// For shapes listed here, a hint lights two slots at once (children 0 and 1, or children 2 and
    /// 3) instead of a single named slot.
    /// </summary>
    public List<string> ShapeOfSameLine = new List<string>(); // Add shape names to this list  like triangle from (square => triangle, triangle =>square) , (heart=> square, square => heart)
    bool ismousepress;
    /// <summary>
    /// -1 means no finger owns a drag. Only the finger stored here may move or drop the selected
    /// piece.
    /// </summary>
    int targetFingerId = -1;
    /// <summary>
    /// False until the first load of this instance has played ModeNameSound, so later loads skip
    /// the mode name and use shorter delays.
    /// </summary>
    bool IsGameLoadFirst;
    /// <summary>
    /// World position captured when a piece is picked; a wrong drop tweens the piece back to it.
    /// </summary>
    Vector3 oldposition; // stores old position of the drag objects
    GameObject ShapePref; //Clone of the loaded prefab
    GameObject SelectedShapePiece; // Selected shape object child Of clone prefeb.
    GameObject StampCollection;
    GameObject ChangeShapeImg;
    GameObject Lion;
    GameObject NxtBtn;
    GameObject closeBtn;
    GameObject Hand;
    GameObject GoodJob;
    GameObject CloseHandle;
    /// <summary>
    /// The "&lt;ShapeName&gt;_Bg" child whose children are the target slots. A slot's name must
    /// equal the dragged piece's name for a match.
    /// </summary>
    Transform ObjMain;		
    /// <summary>
    /// Also serves as a guard: OnTouchStart only sets up a new drag while this is null. It is
    /// cleared once a drop has been resolved.
    /// </summary>
    Transform DragTrail; // Drag Trail particle will instantiate under this variable
    Transform Firework;
    Transform RightPiece;
    /// <summary>
    /// Count of "Part" children in the loaded prefab. The shape is complete when MatchedCount
    /// reaches it. Both counters are reset in OnNextFun before the next load, because loading adds
    /// onto the current value.
    /// </summary>
    int NumberOfParts;
    int MatchedCount;
    /// <summary>
    /// Its parity picks which of the two lion clips plays.
    /// </summary>
    int LionMotivationCount;
    /// <summary>
    /// Cycles 0, 1, 2 to rotate the praise clips played on every second match.
    /// </summary>
    int soundCount;
    float MatchedDistance;

    #region AudioClips
    /******************** Sound File Declarations**********************/
    [Header("Sound - CreateShapeMode :")]
    //Level Audio Clips
    public AudioClip ModeNameSound;
    //Object Pickup
    public AudioClip ObjectPickSound;
    //On Correct and Wrong Match
    public AudioClip RightMatchSound;
    public AudioClip WrongMatchSound;
    //On Completion
    public AudioClip BoardParticleSound;
    /// <summary>
    /// Praise clips rotated by soundCount in OnRightSetPiece.
    /// </summary>
    public AudioClip PerfectVoice;
    public AudioClip NiceVoice;
    public AudioClip SuperbVoice;
    public AudioClip UdidItVoice;
    public AudioClip ProudOfUVoice;
    /// <summary>
    /// Picked in OnCompletion by whether the shape name starts with a vowel.
    /// </summary>
    public AudioClip ItIs_A;
    public AudioClip ItIs_An;
    public AudioClip ThatWasAwesome;
    public AudioClip CompleteTone;
    //Lion
    public AudioClip UcanDoIt;
    public AudioClip IBeliveInU;
    //If Task Completion is completed
    public AudioClip TaskCompleteTone;
    #endregion

    /// <summary>
    /// Zeroes the saved "ShapeNumber" so that OnNextFun's first progress check (pref &lt; shapeNum)
    /// passes. It then caches the lion, the next button and the close slider, and starts the first
    /// load. The lion is looked up on the parent, so this object must sit beside "GamePlay-Lion".
    /// Any missing path makes Find return null, and the .gameObject access then throws.
    /// </summary>
    void Start()
    {
        if (PlayerPrefs.GetInt("ShapeNumber", 0) != 0)
        {
            PlayerPrefs.SetInt("ShapeNumber", 0);
        }
        targetFingerId = -1;
        Lion = transform.parent.Find("GamePlay-Lion").gameObject;
        Lion.SetActive(true);
        NxtBtn = transform.Find("GamePlayClose/NextButton").gameObject;		// get next button object
        closeBtn = transform.Find("GamePlayClose/Slider").gameObject;		// get next close button object
        CloseHandle = closeBtn.transform.Find("Handle Slide Area/Handle").gameObject;		// scroll close functionality object
        StartCoroutine("OnLoadShapeImage");	  // OnLoadShapeImage is coroutine to instantiate the shapes on GamePlay Canvas.
    }
    /// <summary>
    /// The firework is parented to the sky image outside this object, so it would not go away with
    /// this object. It is destroyed here instead.
    /// </summary>
    private void OnDisable()
    {
        if (Firework != null) // Destroy Firework  particle system object on disable of shape
        {
            Destroy(Firework.gameObject);
        }
    }
    /// <summary>
    /// Invoked every 14 s and does nothing while a piece is being dragged. The count is raised
    /// before the parity test, so the first call plays IBeliveInU (count 1, odd) and the second
    /// plays UcanDoIt.
    /// </summary>
    void LionMotivation()
    {
        if(!GamePlay_Lion.Instance.userIntract)
        {
            StartCoroutine(GamePlay_Lion.Instance.ShowingAlphabats(0f));
            LionMotivationCount++;
            if (LionMotivationCount % 2 == 0)
                StartCoroutine(PlayClip(UcanDoIt));
            else
                StartCoroutine(PlayClip(IBeliveInU));
        }
    }
    /// <summary>
    /// Input is locked for 2.3 s during the intro. The prefab is loaded from
    /// "Prefabs/GameplayPrefab/Mode2/&lt;ShapeName&gt;", using the entry whose ShapeId equals
    /// shapeNum. If no such entry exists, Find returns null and the load throws.
    /// </summary>
    IEnumerator OnLoadShapeImage()		// Display the Instantiated shapes on Gameplay canvas.
    {
        InputController.Instance.DisableInputForDelay(2.3f);
        CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
        // The lion appears after 0.8 s on the first load and after 0.55 s on later ones.
        StartCoroutine(GamePlay_Lion.Instance.ShowingAlphabats(IsGameLoadFirst == false ? 0.8f : 0.55f));
        StartCoroutine(RabbitBottomGamePlay.instance.BottomEntry1());
        ShapePref = (GameObject)Instantiate(Resources.Load("Prefabs/GameplayPrefab/Mode2/" + ShapeData.TraceShapeData.Find(o => o.ShapeId == shapeNum).ShapeName));
        ShapePref.transform.SetParent(ShapeObjParent.transform);	// Loaded trace from resource instantiated to parent 
        // The clone suffix is removed because the name is later used to build child paths
        // ("<name>Part<n>"), to check ShapeOfSameLine, to choose the article and to look up sounds
        // and textures.
        ShapePref.name = ShapePref.name.Replace("(Clone)", string.Empty); // to remove (clone) from loaded trace name
        ShapePref.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        ShapePref.GetComponent<RectTransform>().localScale = Vector3.one;
        ChangeShapeImg = ShapePref.transform.Find("Img-ShapeSample/Shape").gameObject;
        // Each direct child whose name contains "Part" gets the next number. For example, three
        // such children give NumberOfParts 3 and ShapePartNumber [1, 2, 3].
        foreach (Transform item in ShapePref.transform)
        {
            if (item.name.Contains("Part"))
            {
                NumberOfParts++;        // get count of parts from loaded traces
                ShapePartNumber.Add(NumberOfParts);
            }
        }
        // On the first load it waits 0.5 s, plays the mode name, waits for that clip to end and
        // then says the shape name. Later loads say the shape name after 0.45 s.
        if (!IsGameLoadFirst)		// on gameload 
        {
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(PlayClip(ModeNameSound));
            IsGameLoadFirst = true;
            yield return new WaitForSeconds(ModeNameSound.length);
            ShapeNameSound.instance.ShapeNameIs(ShapePref.name);
        }
        else
        {
            yield return new WaitForSeconds(0.45f);
            ShapeNameSound.instance.ShapeNameIs(ShapePref.name);
        }

        ObjMain = ShapePref.transform.Find(ShapeData.TraceShapeData.Find(o => o.ShapeId == shapeNum).ShapeName + "_Bg").transform;
        foreach (Transform child in ObjMain)
        {
            ShapeChild.Add(child);		//all childs stored in to this list and used this list to determine whether shapes are completed or not.
        }
        yield return new WaitForSeconds(0.78f);
        closeBtn.SetActive(true); // Close slider button on canvas
        // Until the first correct match sets "MakeObjPlayFirstTime" to 1, a looping hand pointer
        // is shown instead of the timed hints. OnDragObjectEnd destroys the hand on that first
        // match.
        if (PlayerPrefs.GetInt("MakeObjPlayFirstTime", 0) == 0) // to get Firsttime animation
        {
            Hand = Instantiate(Resources.Load("Prefabs/hand_click")) as GameObject; // Instantiate the Hand prefab
            Hand.transform.SetParent(HintParent.transform);
            Hand.GetComponent<RectTransform>().localScale = Vector3.one;
            Hand.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            Hand.GetComponent<Animator>().enabled = true;
            Hand.GetComponent<Animator>().SetTrigger("CreateShape"); // to play pointer animation on start of the Level-1.
        }
        else
        {
            if (ShapePartNumber.Count > 0)
            {
                // Random.Range with int arguments excludes its upper bound, so the repeat interval
                // is 5 or 6 seconds.
                float hintDelay = Random.Range(5, 7);
                InvokeRepeating("Hint", 4, hintDelay);  // it should repeat for every five and seven seconds after 4 seconds 
            }
        }
        // Arms the repeating lion prompts half a second after the board is ready.
        Invoke("LionHint",0.5f);

    }
    /// <summary>
    /// Skipped while the player is dragging a piece.
    /// </summary>
    void Hint()
    {
        if (!GamePlay_Lion.Instance.userIntract)
            StartCoroutine("OnShowHint");

    }
    /// <summary>
    /// Cancelling first keeps a single repeating schedule: the first prompt comes after 11 s, then
    /// one every 14 s.
    /// </summary>
    void LionHint()
    {
        CancelInvoke("LionMotivation");
        InvokeRepeating("LionMotivation", 11, 14);
    }
    /// <summary>
    /// Runs only when no piece is held and the tutorial pointer has finished (pref is 1). The
    /// chosen slot's mask fades in over 0.5 s and out over 0.5 s, then is disabled, while
    /// AnimalShake pulses the matching piece.
    /// </summary>
    IEnumerator OnShowHint()
    {
        if (ShapePartNumber.Count > 0)
        {
            int RandomGenerateNumber;
            // For same-line shapes, a random number of 1 or 3 lights slots 0 and 1 and shakes
            // piece 1. A number of 2 or 4 lights slots 2 and 3 and shakes piece 2. Any other
            // number shows nothing.
            if (ShapeOfSameLine.Contains(ShapePref.name))
            {
                RandomGenerateNumber = ShapePartNumber[Random.Range(0, ShapePartNumber.Count)];
                if (SelectedShapePiece == null && PlayerPrefs.GetInt("MakeObjPlayFirstTime") == 1)
                {
                    if (RandomGenerateNumber == 1 || RandomGenerateNumber == 3)
                    {
                        ObjMain.GetChild(0).transform.Find("MaskImg").GetComponent<Image>().enabled = true;
                        ObjMain.GetChild(1).transform.Find("MaskImg").GetComponent<Image>().enabled = true;
                        ObjMain.GetChild(0).transform.Find("MaskImg").GetComponent<Image>().color = new Color(1, 1, 1, 0f);
                        ObjMain.GetChild(1).transform.Find("MaskImg").GetComponent<Image>().color = new Color(1, 1, 1, 0f);
                        ObjMain.GetChild(0).transform.Find("MaskImg").GetComponent<Image>().DOColor(new Color(1, 1, 1, 1f), 0.5f);
                        ObjMain.GetChild(1).transform.Find("MaskImg").GetComponent<Image>().DOColor(new Color(1, 1, 1, 1f), 0.5f);
                        StartCoroutine("AnimalShake", 1);
                        yield return new WaitForSeconds(0.5f);
                        ObjMain.GetChild(0).transform.Find("MaskImg").GetComponent<Image>().DOColor(new Color(1, 1, 1, 0f), 0.5f);
                        ObjMain.GetChild(1).transform.Find("MaskImg").GetComponent<Image>().DOColor(new Color(1, 1, 1, 0f), 0.5f);
                        yield return new WaitForSeconds(0.5f);
                        ObjMain.GetChild(0).transform.Find("MaskImg").GetComponent<Image>().enabled = false;
                        ObjMain.GetChild(1).transform.Find("MaskImg").GetComponent<Image>().enabled = false;
                    }
                    else if (RandomGenerateNumber == 2 || RandomGenerateNumber == 4)
                    {
                        ObjMain.GetChild(2).transform.Find("MaskImg").GetComponent<Image>().enabled = true;
                        ObjMain.GetChild(3).transform.Find("MaskImg").GetComponent<Image>().enabled = true;
                        ObjMain.GetChild(2).transform.Find("MaskImg").GetComponent<Image>().color = new Color(1, 1, 1, 0f);
                        ObjMain.GetChild(3).transform.Find("MaskImg").GetComponent<Image>().color = new Color(1, 1, 1, 0f);
                        ObjMain.GetChild(2).transform.Find("MaskImg").GetComponent<Image>().DOColor(new Color(1, 1, 1, 1f), 0.5f);
                        ObjMain.GetChild(3).transform.Find("MaskImg").GetComponent<Image>().DOColor(new Color(1, 1, 1, 1f), 0.5f);
                        StartCoroutine("AnimalShake", 2);
                        yield return new WaitForSeconds(0.5f);
                        ObjMain.GetChild(2).transform.Find("MaskImg").GetComponent<Image>().DOColor(new Color(1, 1, 1, 0f), 0.5f);
                        ObjMain.GetChild(3).transform.Find("MaskImg").GetComponent<Image>().DOColor(new Color(1, 1, 1, 0f), 0.5f);
                        yield return new WaitForSeconds(0.5f);
                        ObjMain.GetChild(2).transform.Find("MaskImg").GetComponent<Image>().enabled = false;
                        ObjMain.GetChild(3).transform.Find("MaskImg").GetComponent<Image>().enabled = false;
                    }
                }
            }
            else
            {
                RandomGenerateNumber = ShapePartNumber[Random.Range(0, ShapePartNumber.Count)];
                // The path lookup fails for a solved slot, because OnRightSetPiece renames it
                // "Solved". In that case no hint is shown.
                if (SelectedShapePiece == null && PlayerPrefs.GetInt("MakeObjPlayFirstTime") == 1 && ObjMain.transform.Find(ShapePref.name + "Part" + RandomGenerateNumber + "/MaskImg") != null)
                {
                    ObjMain.transform.Find(ShapePref.name + "Part" + RandomGenerateNumber + "/MaskImg").GetComponent<Image>().enabled = true;
                    ObjMain.transform.Find(ShapePref.name + "Part" + RandomGenerateNumber + "/MaskImg").GetComponent<Image>().color = new Color(1, 1, 1, 0f);
                    ObjMain.transform.Find(ShapePref.name + "Part" + RandomGenerateNumber + "/MaskImg").GetComponent<Image>().DOColor(new Color(1, 1, 1, 1f), 0.5f);
                    StartCoroutine("AnimalShake", RandomGenerateNumber);
                    yield return new WaitForSeconds(0.5f);
                    ObjMain.transform.Find(ShapePref.name + "Part" + RandomGenerateNumber + "/MaskImg").GetComponent<Image>().DOColor(new Color(1, 1, 1, 0f), 0.5f);
                    yield return new WaitForSeconds(0.5f);
                    ObjMain.transform.Find(ShapePref.name + "Part" + RandomGenerateNumber + "/MaskImg").GetComponent<Image>().enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// Looks up the draggable piece "&lt;name&gt;Part&lt;n&gt;" directly under ShapePref, not the
    /// slot under ObjMain. It grows the piece to 1.085 over 0.2 s, punch-rotates it for 0.5 s and
    /// returns it to scale 1 over 0.2 s, about 0.93 s in all.
    /// </summary>
    IEnumerator AnimalShake(int randomHintPiece = 0)
    {
        ShapePref.transform.Find(ShapePref.name + "Part" + randomHintPiece).DOScale(new Vector2(1.085f, 1.085f), 0.2f);
        yield return new WaitForSeconds(0.23f);
        ShapePref.transform.Find(ShapePref.name + "Part" + randomHintPiece).DOPunchRotation(new Vector3(2.8f, 2.8f, 2.8f), 0.5f, 10, 1f);
        yield return new WaitForSeconds(0.5f);
        ShapePref.transform.Find(ShapePref.name + "Part" + randomHintPiece).DOScale(new Vector2(1f, 1f), 0.2f);
        yield return new WaitForSeconds(0.2f);
    }
    /// <summary>
    /// A Began touch starts a drag only when no finger is tracked, input is enabled and close has
    /// not been pressed. Move and End events from other fingers are ignored, because the called
    /// methods compare the finger id.
    /// </summary>
    void Update()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if ((touch.phase == TouchPhase.Began) && (targetFingerId == -1))
                {
                    if (InputController.canInput && !ConstantData.isClosePressed)
                    {
                        OnTouchStart(touch.position, touch.fingerId);
                    }
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    if ((targetFingerId == touch.fingerId) && InputController.canInput)
                    {
                        OnDragObject(touch.position, touch.fingerId);
                    }
                }
                else if ((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))
                {
                    if (InputController.canInput)
                    {
                        OnDragObjectEnd(touch.fingerId);
                    }
                }
            }
        }
    }
    /// <summary>
    /// The touch is converted to world space and raycast with a zero direction, so only a collider
    /// under the touch point is reported. Only colliders whose names contain "Part" can be picked
    /// up.
    /// </summary>
    void OnTouchStart(Vector3 position, int fingerid)
    {
        if (InputController.canInput)
        {
            Vector2 EventPoint = Camera.main.ScreenToWorldPoint(position);
            RaycastHit2D hit = Physics2D.Raycast(EventPoint, new Vector3(0, 0, 0));
            if (hit.collider != null)
            {
                if (hit.collider.name.Contains("Part"))
                {
                    CancelInvoke("Hint");
                    CancelInvoke("LionHint");
                    // The board swells to 1.07 while a piece is held and goes back to 1 in
                    // OnDragObjectEnd.
                    ObjMain.transform.DOScale(new Vector3(1.07f, 1.07f, 1.07f), 0.09f);
                    ismousepress = true;
                    // The close slider's raycaster is switched off during a drag so the slider
                    // cannot be grabbed mid-drag. It is switched back on at drop.
                    CloseHandle.GetComponent<GraphicRaycaster>().enabled = false;
                    SelectedShapePiece = ReturnClickedObjects(hit, position,fingerid);
                    // While a trail still exists, the previous drop is not yet resolved. No new
                    // trail is made and oldposition is not overwritten.
                    if (SelectedShapePiece != null && DragTrail == null)
                    {
                        GamePlay_Lion.Instance.userIntract = true;
                        if (IsInvoking("LionMotivation"))
                            CancelInvoke("LionMotivation");
                        // Pushes the next lion prompt back to 13 s after the pick.
                        InvokeRepeating("LionMotivation", 13, 14);
                        StartCoroutine(PlayClip(ObjectPickSound));
                        DragTrail = ParticleSpawner.ParticlePool.Spawn("toy_trail");
                        DragTrail.SetParent(SelectedShapePiece.transform);
                        DragTrail.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
                        DragTrail.GetComponent<RectTransform>().localScale = Vector3.one;
                        oldposition = SelectedShapePiece.transform.position;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Claims the touch for this finger and returns the hit object, or null when nothing was hit.
    /// The piece's canvas sorting is raised to 10 so it draws above the other pieces while dragged,
    /// and the piece is set to scale 1 and then tweened to 1.15.
    /// </summary>
    GameObject ReturnClickedObjects(RaycastHit2D hit, Vector3 _touch, int fingerId)
    {
        GameObject Picked = null;
        SelectedShapePiece = null;
        if (hit.collider != null)
        {
            CancelInvoke("LionHint");
            CancelInvoke("LionMotivation");
            targetFingerId = fingerId;
            hit.collider.transform.localScale = new Vector3(1f, 1f, 1f);
            Picked = hit.collider.gameObject;
            ismousepress = true;
            Picked.GetComponentInParent<Canvas>().overrideSorting = true;
            Picked.GetComponentInParent<Canvas>().sortingOrder = 10;
            Picked.transform.DOScale(new Vector3(1.15f, 1.15f, 1.15f), 0.09f);
        }
        return Picked;
    }
    /// <summary>
    /// The piece follows the finger 0.2 world units above the touch point, so the finger does not
    /// cover it.
    /// </summary>
    void OnDragObject(Vector3 position, int fingerId)
    {

        if (SelectedShapePiece != null && targetFingerId == fingerId)
        {
            Vector2 _touch = Camera.main.ScreenToWorldPoint(position);
            SelectedShapePiece.transform.position = new Vector2(_touch.x, _touch.y + 0.2f);
        }


    }
    /// <summary>
    /// Releases the finger and user-interaction flag, then resolves the drop. A match needs a slot
    /// with the same name as the piece within 1 world unit. For example, "SquarePart2" dropped 0.6
    /// from slot "SquarePart2" matches, while the same drop 1.2 away does not.
    /// </summary>
    void OnDragObjectEnd(int fingerId)
    {
        if (targetFingerId == fingerId)
        {
            targetFingerId = -1;
            ismousepress = false;
            GamePlay_Lion.Instance.userIntract = false;
            if (SelectedShapePiece != null)
            {
                CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
                ObjMain.transform.DOScale(new Vector3(1f, 1f, 1f), 0.09f);
                SelectedShapePiece.transform.DOScale(new Vector3(1f, 1f, 1f), 0.09f);
                bool IsMatch = false;
                foreach (Transform child in ObjMain)
                {
                    if (SelectedShapePiece.name == child.name)
                    {
                        float distance = Vector2.Distance(SelectedShapePiece.transform.position, child.transform.position);
                        if (distance < 1f)
                        {
                            RightPiece = child;                            
                            IsMatch = true;
                            if (PlayerPrefs.GetInt("MakeObjPlayFirstTime") == 0)
                            {
                                Destroy(Hand.gameObject);
                                PlayerPrefs.SetInt("MakeObjPlayFirstTime", 1);
                            }
                            // MatchedCount still holds the count before this match. A value of 0
                            // means the first match (rabbit goes down), 2 means the third (board
                            // entry, skipped for "Triangle") and 4 means the fifth (jump). Neither
                            // later step runs if it would be the last part.
                            if (MatchedCount == 0)
                                RabbitBottomGamePlay.instance.RabbitGoesDown();
                            else if(MatchedCount==2 && MatchedCount!= NumberOfParts)
                            {
                                if (ShapePref.name != "Triangle")
                                    StartCoroutine(RabbitMoving.instance.RabbitEnterWithBoard());
                            }
                            else if (MatchedCount == 4 && MatchedCount != NumberOfParts)
                            {
                                StartCoroutine(RabbitMoving.instance.RabbitPassWithJump());
                            }
                            // OnRightSetPiece runs synchronously up to its first yield, so
                            // MatchedCount is already incremented by the next check. On the final
                            // piece the check is equal, and the timers are not re-armed.
                            StartCoroutine(OnRightSetPiece(RightPiece));
                            if (MatchedCount == NumberOfParts)
                            {
                                
                            }
                            else
                            {
                                CancelInvoke("LionMotivation");
                                CancelInvoke("LionHint");
                                InvokeRepeating("LionMotivation", 11, 14);
                                InvokeRepeating("LionHint", 14, 14);
                            }
                            SelectedShapePiece.GetComponentInParent<Canvas>().sortingOrder = 4;
                            StartCoroutine("LayerManage", SelectedShapePiece);
                        }
                    }
                }
                // With no match, the timers are re-armed and every slot's distance is recorded.
                // When two slots share a distance, the first one is kept. After sorting, the first
                // entry under 0.95 is the nearest slot.
                if (!IsMatch)
                {
                    CancelInvoke("LionMotivation");
                    CancelInvoke("LionHint");
                    InvokeRepeating("LionMotivation", 11, 14);
                    InvokeRepeating("LionHint", 14, 14);
                    Dictionary<float, Transform> keyValuePairs = new Dictionary<float, Transform>(36);  // dictionary used to store (parts with childs of shapes)
                    keyValuePairs.Clear();
                    foreach (Transform child in ObjMain)
                    {
                        float distance = Vector2.Distance(SelectedShapePiece.transform.position, child.transform.position);
                        if (!keyValuePairs.ContainsKey(distance))
                            keyValuePairs.Add(distance, child);
                    }
                    var sortedKeyValuePairs = keyValuePairs.OrderBy(pair => pair.Key); // get the shortest distance part and store in sortedKeyValuePairs
                    Transform WrongPiece = null;
                    foreach (KeyValuePair<float, Transform> item in sortedKeyValuePairs)
                    {
                        if (item.Key < 0.95f && WrongPiece == null)
                            WrongPiece = item.Value; // stored that shortest distance part to variable WrongPiece
                    }
                    // If the nearest slot within 0.95 belongs to another part, it flashes red. If
                    // no slot is that close, the piece just returns to oldposition.
                    if (WrongPiece != null && SelectedShapePiece.name != WrongPiece.name)
                    {
                        StartCoroutine(OnWrongSetPiece(WrongPiece));
                    }
                    else
                    {
                        StartCoroutine(OnWrongSetPiece()); // set the shape back to previous position.
                    }
                }
                // Cleared only after the coroutines above have used the piece in their synchronous
                // part. The hint timer is restarted because the touch cancelled it.
                SelectedShapePiece = null;
                float hintDelay = Random.Range(5, 7);
                InvokeRepeating("Hint", 4, hintDelay);  // it should repeat for every five and seven seconds after 4 seconds 
            }
        }
    }
    IEnumerator LayerManage(GameObject SelectedShape)
    {
        yield return new WaitForSeconds(0.99f);
    }
    IEnumerator OnCompleteObjectSoundName()
    {
        yield return new WaitForSeconds(2f);
    }
    /// <summary>
    /// Removes the first unsolved number whose digits appear in the slot name. This must happen
    /// before the slot is renamed "Solved", which keeps the slot out of later name matches and hint
    /// lookups. The piece is then reparented into the slot, centred, and its collider is disabled
    /// so it cannot be picked again.
    /// </summary>
    IEnumerator OnRightSetPiece(Transform RightPiece)
    {
        for (int i = 0; i < ShapePartNumber.Count; i++)
        {
            if (RightPiece.name.Contains(ShapePartNumber[i].ToString()))
            {
                ShapePartNumber.RemoveAt(i);
                break;
            }
        }
        SelectedShapePiece.transform.SetParent(RightPiece.transform);
        RightPiece.name = "Solved";
        // DoGlow gets the piece as an argument because SelectedShapePiece is set to null before
        // DoGlow's delayed steps run.
        StartCoroutine(DoGlow(SelectedShapePiece));
        StartCoroutine(PlayClip(RightMatchSound));
        SelectedShapePiece.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
        SelectedShapePiece.GetComponent<RectTransform>().localScale = Vector3.one;
        SelectedShapePiece.GetComponent<PolygonCollider2D>().enabled = false;
        SelectedShapePiece.GetComponentInParent<Canvas>().overrideSorting = true;
        RightPiece.transform.Find("MaskImg").gameObject.SetActive(false);
        if (DragTrail != null)
        {
            Destroy(DragTrail.gameObject);
            DragTrail = null;
        }
        Transform RightPutEffect = ParticleSpawner.ParticlePool.Spawn("toy_back_effect_New");
        RightPutEffect.SetParent(SelectedShapePiece.transform);
        RightPutEffect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, -1f);
        RightPutEffect.GetComponent<RectTransform>().localScale = Vector3.one;
        MatchedCount++;
        // Praise plays on even counts other than the last. With six parts, counts 2 and 4 play
        // Nice and Perfect, and count 6 goes to completion instead. With more parts, Superb
        // follows and then the cycle restarts.
        if (MatchedCount % 2 == 0 && MatchedCount != NumberOfParts)
        {
           switch (soundCount)
            {
                case 0:
                    StartCoroutine(PlayClip(NiceVoice));
                    soundCount += 1;
                    break;
                case 1:
                    StartCoroutine(PlayClip(PerfectVoice));
                    soundCount += 1;
                    break;
                case 2:
                    StartCoroutine(PlayClip(SuperbVoice));
                    soundCount += 1;
                    break;
            }
           if(soundCount>=3)
            {
                soundCount = 0;
            }
        }
        if (MatchedCount == NumberOfParts)
        {
            StartCoroutine("OnCompletion");
        }
        if(NumberOfParts!=MatchedCount)
        GamePlay_Lion.Instance.MotivateAnimation(MatchedCount);
        yield return new WaitForSeconds(0.1f);

    }
    /// <summary>
    /// Uses blendable scale tweens that add +0.2 to the piece and +0.08 to the board and then take
    /// it back, so they stack with the other scale tweens on those objects. The glow is a "GlowImg"
    /// under a child that shares the piece's name. It is shown for 0.2 s and then destroyed, and
    /// the piece's own canvas sorting settles at 3.
    /// </summary>
    IEnumerator DoGlow(GameObject SelectedPiece)
    {
        yield return new WaitForSeconds(0.1f);
        SelectedPiece.transform.DOBlendableScaleBy(new Vector3(0.2f, 0.2f, 0), 0.2F);
        ObjMain.transform.DOBlendableScaleBy(new Vector3(0.08f, 0.08f, 0), 0.2F);
        yield return new WaitForSeconds(0.1f);
        SelectedPiece.transform.DOBlendableScaleBy(new Vector3(-0.2f, -0.2f, -0.2f), 0.3f);
        ObjMain.transform.DOBlendableScaleBy(new Vector3(-0.08f, -0.08f, 0f), 0.3f);
        GameObject GlowImage = SelectedPiece.transform.Find(SelectedPiece.name + "/GlowImg").gameObject;
        GlowImage.GetComponent<Image>().enabled = true;
        GlowImage.GetComponent<Image>().color = new Color(1, 1, 1, 0f);
        GlowImage.GetComponent<Image>().DOFade(0.85f, 0.3f).OnComplete(() => GlowImage.GetComponent<Image>().DOFade(1, 0.3f));
        yield return new WaitForSeconds(0.2f);
        GlowImage.GetComponent<Image>().enabled = false;
        SelectedPiece.GetComponent<Canvas>().sortingOrder = 3;
        Destroy(GlowImage);
    }
    /// <summary>
    /// The header shows the upper-case shape name. The article clip depends on whether the name's
    /// first letter is one of the upper-case vowels: "Oval" gets ItIs_An and "Heart" gets ItIs_A.
    /// </summary>
    IEnumerator OnCompletion()
    {
        HeaderText.text = ShapeData.TraceShapeData.Find(o => o.ShapeId == shapeNum).ShapeName.ToUpper();
        string vowels = "AEIOU";
        if (!vowels.Contains(ShapePref.name.Substring(0, 1)))
        {
            StartCoroutine(PlayClip(ItIs_A));
        }
        else
        {
            StartCoroutine(PlayClip(ItIs_An));
        }
        yield return new WaitForSeconds(1f);
        ShapeNameSound.instance.ShapeNameIs(ShapePref.name);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine(BgmusicChange.instance.TaskComplete23());
        ObjMain.transform.DOLocalMove(new Vector3(0f, -10f, 0f), 0.7f , true);
        yield return new WaitForSeconds(0.5f);
        HeaderText.GetComponent<Animator>().enabled = true;
        HeaderText.GetComponent<Animator>().SetTrigger("HeaderAnim");
        yield return new WaitForSeconds(0.25f);
        StartCoroutine(PlayClip(CompleteTone));
        Transform Confetti_Blast = ParticleSpawner.ParticlePool.Spawn("conffitee_Blast");
        Confetti_Blast.transform.SetParent(ShapePref.transform);
        Confetti_Blast.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
        Confetti_Blast.GetComponent<RectTransform>().localScale = Vector3.one;
        // The added CanvasGroup copies the board image's alpha at each fade step, so the slots and
        // pieces fade together with it. The board is deactivated when the fade ends.
        ObjMain.gameObject.AddComponent<CanvasGroup>();

        ObjMain.GetComponent<Image>().DOFade(0, 0.5f).OnUpdate(() => { ObjMain.GetComponent<CanvasGroup>().alpha = ObjMain.GetComponent<Image>().color.a; }).OnComplete(() => { ObjMain.gameObject.SetActive(false); });

        ChangeShapeImg.SetActive(true);
        ChangeShapeImg.GetComponent<Image>().color = new Color(ChangeShapeImg.GetComponent<Image>().color.r, ChangeShapeImg.GetComponent<Image>().color.g, ChangeShapeImg.GetComponent<Image>().color.b, 0);
        ChangeShapeImg.GetComponent<Image>().DOFade(1, 0.8f).SetDelay(0.3f).OnComplete(() => { ShapePref.GetComponent<Animator>().SetTrigger("CompleteAnim"); }); 
        // Range's exclusive upper bound plus one picks a sprite from 1..ObjImageCount. For
        // example, a count of 3 gives 1, 2 or 3. The same number is passed to ObjSound so the
        // spoken object matches the picture.
        int ObjImgCount = ShapeData.TraceShapeData.Find(o => o.ShapeName == ShapePref.name).ObjImageCount + 1;
        int RandomObjImg = UnityEngine.Random.Range(1, ObjImgCount);
        ChangeShapeImg.GetComponent<Image>().sprite = (Sprite)Resources.Load("Textures/Mode2/" + ShapePref.name + "/" + RandomObjImg.ToString(), typeof(Sprite));
        ChangeShapeImg.GetComponent<Image>().SetNativeSize();
        yield return new WaitForSeconds(0.25f);
        ShapeNameSound.instance.ShapeNameIs(ShapePref.name);
        StartCoroutine(ObjSound.instance.ObjShapeIS(ShapePref.name, RandomObjImg,1.2f));
        yield return new WaitForSeconds(1.7f);
        GamePlay_Lion.Instance.HappyJump();
        Header.GetComponent<DOTweenAnimation>().DORestartById("HeaderDown");
        //toy_back_rays
        Transform OnCompleteParticle = ParticleSpawner.ParticlePool.Spawn("toy_back_rays");
        OnCompleteParticle.SetParent(ObjMain.transform.parent.transform);
        OnCompleteParticle.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
        OnCompleteParticle.GetComponent<RectTransform>().localScale = Vector3.one;
        StartCoroutine("OnCompleteObjectSoundName");
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(PlayClip(BoardParticleSound));
        Transform CompleteBoardParticle = ParticleSpawner.ParticlePool.Spawn("board_particles");
        CompleteBoardParticle.SetParent(ShapeObjParent.transform.parent.transform);
        CompleteBoardParticle.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 5f, 0f);
        CompleteBoardParticle.GetComponent<RectTransform>().localScale = new Vector3(0.95f, 1.5f, 1f);
        // Hint and lion timers are stopped so nothing prompts the player over the completed board.
        // The next button slides in 2.5 s later.
        CancelInvoke("Hint");
        StopCoroutine("OnShowHint");
        CancelInvoke("LionHint");
        CancelInvoke("LionMotivation");
        yield return new WaitForSeconds(2.5f);
        NxtBtn.transform.DOLocalMoveY(-275f, 0.45f, true).OnComplete(() =>
        {
            NxtBtn.GetComponent<Animator>().SetTrigger("NextHighlight");
        });
    }
    IEnumerator OnDisplayHeaderExit()
    {
        Header.GetComponent<DOTweenAnimation>().DORestartById("HeaderUp");
        yield return new WaitForSeconds(2f);
    }
    /// <summary>
    /// Every use of SelectedShapePiece here comes before the first yield, because the caller sets
    /// it to null right after starting this coroutine. With a slot given, input is locked for 0.3
    /// s, and a red tint fades in over 0.25 s and out over 0.3 s. In both branches the piece tweens
    /// back to oldposition in 0.1 s, and the trail is destroyed when that tween ends.
    /// </summary>
    IEnumerator OnWrongSetPiece(Transform WrongPiece = null)
    {
        SelectedShapePiece.GetComponentInParent<Canvas>().sortingOrder = 4;
        StartCoroutine(PlayClip(WrongMatchSound));
        if (WrongPiece != null && WrongPiece.transform.Find("MaskImg") != null)
        {
            InputController.Instance.DisableInputForDelay(0.3f);
            GamePlay_Lion.Instance.WrongAnimationCall();
            WrongPiece.transform.Find("MaskImg").GetComponent<Image>().enabled = true;
            WrongPiece.transform.Find("MaskImg").GetComponent<Image>().color = new Vector4(189f / 255f, 61f / 255f, 47f / 255f, 0f);
            WrongPiece.transform.Find("MaskImg").GetComponent<Image>().DOColor(new Vector4(189f / 255f, 61f / 255f, 47f / 255f, 1f), 0.25f);
            SelectedShapePiece.transform.DOMove(new Vector3(oldposition.x, oldposition.y, oldposition.z), 0.1f, false).SetEase(Ease.Linear).OnComplete(() =>
            {
                if (DragTrail != null)
                {
                    Destroy(DragTrail.gameObject);
                    DragTrail = null;
                }
            });
            yield return new WaitForSeconds(0.25f);

            WrongPiece.transform.Find("MaskImg").GetComponent<Image>().DOColor(new Vector4(189f / 255f, 61f / 255f, 47f / 255f, 0f), 0.3f);
            yield return new WaitForSeconds(0.3f);
            WrongPiece.transform.Find("MaskImg").GetComponent<Image>().enabled = false;
        }
        else
        {
            InputController.Instance.DisableInputForDelay(0.3f);
            SelectedShapePiece.transform.DOMove(new Vector3(oldposition.x, oldposition.y, oldposition.z), 0.1f, false).SetEase(Ease.Linear).OnComplete(() =>
            {
                if (DragTrail != null)
                {
                    Destroy(DragTrail.gameObject);
                    DragTrail = null;
                }
            });
        }
    }
    /// <summary>
    /// Stops completion and timers, restores the close handle, sends the rabbit down if it is on
    /// screen and locks input for 1.5 s. After 0.7 s it idles the lion and destroys this object.
    /// The static shapeNum is left unchanged.
    /// </summary>
    public IEnumerator OnClose()
    {
        if (StampCollection != null)
            CompletionCount = 0;
        CancelInvoke("LionMotivation");
        StopCoroutine("OnCompletion");
        GamePlay_Lion.Instance.userIntract = false;
        CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
        if (RabbitBottomGamePlay.instance.isRabbitInGamePlay)
        {
            RabbitBottomGamePlay.instance.RabbitGoesDown();
        }
        ConstantData.isGiftBoxPressed = false;
        InputController.Instance.DisableInputForDelay(1.5f); // to avoid other inputs during close
        IsGameLoadFirst = false; // to start from first lelel while close
        yield return new WaitForSeconds(0.7f);
        GamePlay_Lion.Instance.Idle();
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Ignored while input is locked. Input is locked for 2.5 s while the button slides off to y
    /// -610.
    /// </summary>
    public void OnBtnNext()
    {
        if (InputController.canInput)
        {
            AudioManager.Instance.PlayButtonClickSound();
            CancelInvoke("Hint");
            StopCoroutine("OnShowHint");
            GamePlay_Lion.Instance.userIntract = false;
            InputController.Instance.DisableInputForDelay(2.5f);
            StartCoroutine("OnNextFun");
            NxtBtn.transform.DOLocalMoveY(-610f, 0.2f, true).SetEase(Ease.Linear);
        }
    }
    /// <summary>
    /// If a reward screen is still showing, Next dismisses it (sticker, good job, gift, then stamp,
    /// in that order) without advancing the shape. Otherwise it advances the shape.
    /// </summary>
    IEnumerator OnNextFun()
    {
        CompletionCount++;
        GamePlay_Lion.Instance.Idle();
        closeBtn.SetActive(false);
        yield return new WaitForSeconds(0f);
        if (transform.Find("CollectSticker"))
        {
            Destroy(transform.Find("CollectSticker").gameObject);
        }
        else if (GoodJob)
        {
            GoodJob.GetComponent<RectTransform>().DOAnchorPosX(-1400f, 3.2f, false).SetDelay(0.77f).OnComplete(() => Destroy(GoodJob.gameObject));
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
        }
        else if (StampCollection != null)
        {
            Destroy(StampCollection);
            CompletionCount = 0;
        }
        else
        {
            // Worked progression: with pref 0 and shapeNum 1, the pref becomes 1 and shapeNum 2.
            // At shapeNum 12, the pref becomes 12 and shapeNum 13. At 13 the test fails, so
            // shapeNum wraps to 1 and the pref to 0.
            if (PlayerPrefs.GetInt("ShapeNumber") < shapeNum && shapeNum < 13)
            {
                PlayerPrefs.SetInt("ShapeNumber", shapeNum);
                shapeNum++;
            }
            else
            {
                shapeNum = 1;
                
                PlayerPrefs.SetInt("ShapeNumber", 0);
            }
            GameUIController.Instance.LevelCompleteCount++;
        }

        // A result of -1 means no reward screen is due. Otherwise the value is cast to a screen
        // and its coroutine runs, and this method ends without loading a shape, so the next press
        // reaches the dismiss branches above.
        var ScreenId = GameUIController.Instance.GetLevelCompleteScreen(GameUIController.GameModes.BuildShape);
        if (ScreenId != -1)
        {
            var screenName = (GameUIController.LevelCompleteScreens)ScreenId;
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
            // The board slides in from x 1873 to 80 over 2.6 s after 0.7 s. The counters are
            // zeroed and the old prefab is destroyed before the next load 2.45 s later.
            transform.Find("MainBoard").gameObject.SetActive(true);
            transform.Find("MainBoard").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1873, -10f, -5f);
            StartCoroutine(GamePlay_Lion.Instance.LionTransation());
            StartCoroutine(BgmusicChange.instance.StartPlayAgain());
            yield return new WaitForSeconds(0.7f);
            transform.Find("MainBoard").transform.DOLocalMoveX(80f, 2.6f, true).SetEase(Ease.Linear);
            GameDataManager.Instance.Bg.SetTrigger("AnimGamePlayBg");
            ShapePref.GetComponent<Animator>().enabled = false;
            HeaderText.GetComponent<Animator>().enabled = false;
            StartCoroutine(OnDisplayHeaderExit());
            MatchedCount = 0;
            NumberOfParts = 0;
            Destroy(ShapePref);
            ShapeChild.Clear();
            yield return new WaitForSeconds(2.45f);
            StartCoroutine(OnLoadShapeImage());
        }        
    }
    /// <summary>
    /// Kept in the GoodJob field, and its firework in Firework, so OnNextFun and OnDisable can
    /// remove both. The firework is parented to the sky image beside this object.
    /// </summary>
    public IEnumerator GoodJobScreen()
    {
        transform.Find("MainBoard").gameObject.SetActive(false);
        GoodJob = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/GoodJob"));
        GoodJob.transform.SetParent(transform);
        GoodJob.name = GoodJob.name.Replace("(Clone)", string.Empty);
        GoodJob.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-92f, 0f, 0f);
        GoodJob.GetComponent<RectTransform>().localScale = Vector3.one;
        yield return new WaitForSeconds(.5f);
        Firework = ParticleSpawner.ParticlePool.Spawn("blast_color_fireworks");
        Firework.transform.SetParent(transform.parent.Find("GamePlayBg/Img-Sky"));
        Firework.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2f, -363f, 180f);
        Firework.GetComponent<RectTransform>().localScale = Vector3.one;
    }
    /// <summary>
    /// The "(Clone)" suffix is removed so that OnNextFun's transform.Find("CollectSticker") can
    /// locate the screen. The screen slides in from x 1200 over 1 s.
    /// </summary>
    public IEnumerator CollectStickersScreen()
    {
        transform.Find("MainBoard").gameObject.SetActive(false);
        GameObject StickerCollect = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/CollectSticker"));
        StickerCollect.transform.SetParent(transform);
        StickerCollect.name = StickerCollect.name.Replace("(Clone)", string.Empty);
        StickerCollect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1200f, 0f, 0f);
        StickerCollect.GetComponent<RectTransform>().localScale = Vector3.one;
        StickerCollect.transform.DOLocalMoveX(0f, 1f, false);
        yield return new WaitForSeconds(0f);
    }
    /// <summary>
    /// Renamed to "GiftBox" so OnNextFun can find and destroy it.
    /// </summary>
    public IEnumerator GiftScreen()
    {
        transform.Find("MainBoard").gameObject.SetActive(false);
        GameObject GiftCollection = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/GiftBox"));
        GiftCollection.transform.SetParent(transform);
        GiftCollection.name = GiftCollection.name.Replace("(Clone)", string.Empty);
        GiftCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
        GiftCollection.GetComponent<RectTransform>().localScale = Vector3.one;
        GiftCollection.transform.DOLocalMoveX(0f, 1f, false);
        yield return new WaitForSeconds(0f);
    }
    /// <summary>
    /// Kept in a field because OnNextFun and OnClose test StampCollection for null instead of
    /// searching by name.
    /// </summary>
    public IEnumerator StampScreen()
    {
        transform.Find("MainBoard").gameObject.SetActive(false);
        StampCollection = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/StampCollect/StampCollection"));
        StampCollection.transform.SetParent(transform);
        StampCollection.name = StampCollection.name.Replace("(Clone)", string.Empty);
        StampCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
        StampCollection.GetComponent<RectTransform>().localScale = Vector3.one;
        StampCollection.transform.DOLocalMoveX(0f, 1f, false);
        yield return new WaitForSeconds(0f);
    }
    /// <summary>
    /// On any pause change, an active drag is ended as if the finger lifted, so the piece is
    /// matched or sent back. With no drag, targetFingerId is -1, the ids still match and only the
    /// flags are reset.
    /// </summary>
    void OnApplicationPause(bool Status)
    {
        GamePlay_Lion.Instance.userIntract = false;
        CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
        OnDragObjectEnd(targetFingerId);
    }
    /// <summary>
    /// Does nothing when sound is disabled. PlayOneShot on this object's AudioSource lets clips
    /// overlap instead of cutting each other off, and a non-zero Delay waits before playing.
    /// </summary>
    IEnumerator PlayClip(AudioClip CurrentClip, float Delay=0f)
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
}
