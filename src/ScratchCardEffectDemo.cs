/*
 * Runs a scratch-to-reveal coloring round followed by a balloon-popping round on a UI canvas.
 * LoadData reads the stored "Color" index, advances it and starts one SelectFrom coroutine. That
 * coroutine copies the white overlay's pixels into a new texture shown by img. Dragging over
 * PaintImage clears alpha in that copy under the brush until more than 97% of the overlay's opaque
 * pixels are gone. Completion runs BoardParticle, which raises four balloons; taps or a 5-second
 * timer pop them, and the Next button leads to Next, which opens a reward screen or reloads
 * through LoadData. Pixel counters, the stored color index, finger locks and pop tallies are
 * shared fields that these steps read and reset in that order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class ScratchCardEffectDemo : MonoBehaviour, IPointerClickHandler, IDragHandler, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Set only by the first instance's Awake; a later instance leaves it pointing at the first
    /// one.
    /// </summary>
    public static ScratchCardEffectDemo instance = null;
    /// <summary>
    /// UI Image whose sprite is replaced each round by the editable copy from ConvertToSprite.
    /// SetTransparentArea and StartScratching read and write its texture directly.
    /// </summary>
    public Image img;
    /// <summary>
    /// Holds the latest copy built by ConvertToSprite, so the next round can destroy it and its
    /// texture before making a new one.
    /// </summary>
    Sprite DuplicatedSprite;
    /// <summary>
    /// Brush mask read once in Start. Its size sets the erase block, and its fully transparent
    /// pixels mark where erasing happens.
    /// </summary>
    public Texture2D brushImage;

    GameObject Brush;
    GameObject TargetObjectPosition, PaintImage, WhiteImage, Lion;
    GameObject StampCollection,NxtBtn;
    GameObject closeBtn, Woodenbg;
    GameObject BallonPanel, Ballon1, Ballon2, Ballon3, Ballon4;
    GameObject PaintParticle, ImageHeader, ScreatchHelp, CloseHandle, GoodJob;
    GameObject slider, HandObj, BlackBackground;
    Image Erase;
    Transform Firework, Conffitee_Blast, Conffitee, HelpObject;
    /// <summary>
    /// Width over height, fixed in Awake. OnDragObject uses it to pick one of two world-space boxes
    /// for the brush; a 2048×1536 screen gives 1.33 and the narrower box.
    /// </summary>
    private float AspectRatio;
    /// <summary>
    /// targetFingerId locks balloon taps to one finger: ReturnClickedBallon sets it on any hit,
    /// TapUpOnBallon clears it when that finger lifts, and Update ignores new touches while it is
    /// not -1. FingerID stores the pointer that began scratching, or -1 when there is none.
    /// </summary>
    private int targetFingerId = -1, FingerID = -1;
    /// <summary>
    /// Static, so the count survives across instances of this component. Next adds one per finished
    /// round, and the gift, stamp and close paths set it back to 0.
    /// </summary>
    private static int CompletionCount;
    /// <summary>
    /// TotalPixels is the number of non-transparent overlay pixels counted at load, and
    /// GetAlphaZeroPixels is the number cleared since then; PaintComplete compares the two.
    /// LionMotivationCount chooses which prompt clip plays.
    /// </summary>
    int TotalPixels, GetAlphaZeroPixels, LionMotivationCount;
    /// <summary>
    /// ismousepress is set on any touch begin and cleared only by the focus and pause handlers;
    /// OnDrag needs it both to move the brush and to scratch. IsComplete blocks further scratching
    /// and routes touches to balloon taps instead.
    /// </summary>
    bool ismousepress, IsScretch, IsComplete, IsGameLoadFirst;

    Vector2 ray;
    RaycastHit2D hit;
    PolygonCollider2D Image;
    /// <summary>
    /// Default size only; Start overwrites it with the brush texture's dimensions, so the erase
    /// block matches brushPixels index for index.
    /// </summary>
    int blockSizeX = 100;
    int blockSizeY = 100;
    private int tempBlockSizeX, tempBlockSizeY;
    /// <summary>
    /// Pixels of brushImage in GetPixels order (rows from the bottom-left), paired by index with
    /// each block read from the overlay.
    /// </summary>
    Color[] brushPixels;
    [Header("Sound - ScratchCardEffectMode :")]
    public AudioClip ModeName, BallonBlastSound1, BallonBlastSound2, BallonBlastSound3, WrongBallonTapSound, BallonApperSound,DrawSound,WaveSound,IBeliveInU,UcanDoIt,DrawComplete;
    /// <summary>
    /// The two edge flags are set by SetTransparentArea when the block reaches a texture edge band;
    /// they make it erase the whole block instead of the brush shape. IsEnableDrawSound throttles
    /// the draw sound.
    /// </summary>
    bool isLowerXDetected, isLowerYDetected,IsEnableDrawSound=true;
    /// <summary>
    /// Zero-based color of the current balloons (0 red through 10 gray), derived in SetRandomBallon
    /// from the stored index minus one.
    /// </summary>
    int ObjectColor;
    /// <summary>
    /// Last object hit in TapOnBallon; TapUpOnBallon needs it to be non-null before it releases the
    /// finger lock.
    /// </summary>
    GameObject ReturnBallon;
    /// <summary>
    /// BlastCount picks one of three pop sounds and is reset in OnNext. UserBlastCount counts the
    /// balloons the player popped this round and is reset in IdleBlastBallon.
    /// </summary>
    int BlastCount,UserBlastCount;
    /// <summary>
    /// Splash variants not yet used this round. GetRamdomSplash removes one per pop, and Next
    /// refills the list only on its no-reward path.
    /// </summary>
    List<int> SplashImagesInt = new List<int>() { 1, 2, 3, 4 };

    void Awake()
    {
        // Computed once, so a later change of orientation or window size is not seen by
        // OnDragObject.
        AspectRatio = (float)Screen.width / (float)Screen.height;
        if (instance == null)
        {  
            instance = this;
        }
    }
    /// <summary>
    /// Caches scene references by hierarchy path, reads the brush mask, then starts the first
    /// round.
    /// </summary>
    void Start()
    {
        // All lookups use child paths. If a child is renamed, Find returns null and the following
        // .gameObject access throws.
        BlackBackground = transform.Find("GamePlayClose/BlackBackGround").gameObject;
        HandObj = transform.Find("GamePlayClose/Slider/HandImage").gameObject;
        slider = transform.Find("GamePlayClose/Slider").gameObject;
        CloseHandle = transform.Find("GamePlayClose/Slider/Handle Slide Area/Handle").gameObject;
        NxtBtn = transform.Find("GamePlayClose/NextButton").gameObject;
        closeBtn = transform.Find("GamePlayClose/Slider").gameObject;
        // The lion sits beside this object under the same parent, not beneath it.
        Lion = transform.parent.Find("GamePlay-Lion").gameObject;
        Lion.SetActive(true);
        BallonPanel = transform.Find("BallonPanel").gameObject;
        Ballon1 = BallonPanel.transform.Find("Ballon1_1").gameObject;
        Ballon2 = BallonPanel.transform.Find("Ballon2_2").gameObject;
        Ballon3 = BallonPanel.transform.Find("Ballon3_3").gameObject;
        Ballon4 = BallonPanel.transform.Find("Ballon4_4").gameObject;

        // GetPixels needs the brush texture to be readable in its import settings. The pixels are
        // copied once, so replacing brushImage later has no effect.
        brushPixels = brushImage.GetPixels(0, 0, brushImage.width, brushImage.height);
        blockSizeX = brushImage.width;
        blockSizeY = brushImage.height;
        tempBlockSizeX = blockSizeX;
        tempBlockSizeY = blockSizeY;
        Brush = transform.Find("WoodenBg/PaintImage/Brush").gameObject;
        PaintImage = transform.Find("WoodenBg/PaintImage").gameObject;
        WhiteImage = transform.Find("WoodenBg/PaintImage/WhiteImage").gameObject;
        Woodenbg = transform.Find("WoodenBg").gameObject;
        ImageHeader = Woodenbg.transform.Find("BackGround/Img-Page/Img-Title/").gameObject;
        // LoadData starts only after every reference above is set, because it and the SelectFrom
        // coroutines use WhiteImage, PaintImage, Brush and ImageHeader.
        StartCoroutine(LoadData());
    }

    /// <summary>
    /// Fireworks are parented outside this object, under the sky image, so they are removed here
    /// explicitly when this component is disabled.
    /// </summary>
    private void OnDisable()
    {
        if (Firework != null)
            Destroy(Firework.gameObject);
        
    }

    /// <summary>
    /// Prepares one round: picks the color, lets its coroutine swap in the sprites and the editable
    /// copy, then reveals the board, header, rabbit and lion and starts the idle prompt timer.
    /// LoadNewMain runs it again for each later round.
    /// </summary>
    IEnumerator LoadData()
    {
        // The counters are reset before the SelectFrom coroutine writes TotalPixels, so a new
        // round never inherits the previous ratio.
        IsComplete = false;
        TotalPixels = 0;
        GetAlphaZeroPixels = 0;

        // The stored index names this round's color, and each branch stores the next one, wrapping
        // 10 back to 0. After loading, the stored value is therefore one ahead, which
        // PlayNameOfPicture and SetRandomBallon undo. A value outside 0–10 matches no branch, and
        // no color is loaded.
        if (PlayerPrefs.GetInt("Color") == 0) //RedColor
        {
            // A red round before the hint flag is set shows the help overlay, forces object 1 and
            // leaves the stored index at 0. Red therefore repeats until the balloon hint is
            // finished.
            if (PlayerPrefs.GetInt("MatchHintForScratchCard", 0) == 0)
            {
                ScreatchHelp = (GameObject)Instantiate(Resources.Load("Prefabs/GameplayPrefab/Mode4/ScretchpadHelp"));
                // SetParent keeps the world position, so the anchored position and scale are reset
                // right after. OnDrag and OnPointerDown destroy this overlay at the first touch.
                ScreatchHelp.transform.SetParent(Woodenbg.transform);
                ScreatchHelp.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
                ScreatchHelp.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                StartCoroutine(SelectFromRed(1));
            }
            else
            {
                StartCoroutine(SelectFromRed());
                PlayerPrefs.SetInt("Color", 1);
            }
        }
        else if (PlayerPrefs.GetInt("Color") == 1) //Green
        {
            PlayerPrefs.SetInt("Color", 2);
            StartCoroutine(SelectFromGreen());
        }
        else if (PlayerPrefs.GetInt("Color") == 2) //Yellow
        {
            PlayerPrefs.SetInt("Color", 3);
            StartCoroutine(SelectFromYellow());
        }
        else if (PlayerPrefs.GetInt("Color") == 3) //Blue
        {
            PlayerPrefs.SetInt("Color", 4);
            StartCoroutine(SelectFromBlue());
        }
        else if (PlayerPrefs.GetInt("Color") == 4) //Orange
        {
            PlayerPrefs.SetInt("Color", 5);
            StartCoroutine(SelectFromOrange());
        }
        else if (PlayerPrefs.GetInt("Color") == 5) //Violet
        {
            PlayerPrefs.SetInt("Color", 6);
            StartCoroutine(SelectFromViolet());
        }
        else if (PlayerPrefs.GetInt("Color") == 6) //Pink
        {
            PlayerPrefs.SetInt("Color", 7);
            StartCoroutine(SelectFromPink());
        }
        else if (PlayerPrefs.GetInt("Color") == 7) //Brown
        {
            PlayerPrefs.SetInt("Color", 8);
            StartCoroutine(SelectFromBrown());
        }
        else if (PlayerPrefs.GetInt("Color") == 8) //White
        {
            PlayerPrefs.SetInt("Color", 9);
            StartCoroutine(SelectFromWhite());
        }
        else if (PlayerPrefs.GetInt("Color") == 9) //black
        {
            PlayerPrefs.SetInt("Color", 10);
            StartCoroutine(SelectFromBlack());
        }
        else if (PlayerPrefs.GetInt("Color") == 10) //Gray
        {
            PlayerPrefs.SetInt("Color", 0);
            StartCoroutine(SelectFromGray());
        }

        // The SelectFrom coroutines do their work after a zero-second wait, on a later frame. This
        // 0.2-second pause lets that work finish before the board is shown.
        yield return new WaitForSeconds(0.2f);

        WhiteImage.SetActive(true);
        PaintImage.GetComponent<Image>().enabled = true;
        // Reads the first child under the brush's "Color" object, which is where the SelectFrom
        // coroutines parent the drops particle. PaintParticle stays null until this point, and the
        // null checks in the input handlers rely on that.
        PaintParticle = Brush.transform.Find("Color").transform.GetChild(0).transform.gameObject;
        BallonPanel.SetActive(true);

        // The header slides in to y 40; BoardParticle and OnNext slide it back to 400.
        ImageHeader.transform.GetComponent<RectTransform>().DOAnchorPosY(40f, 1f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.81f);

        // While IsGameLoadFirst is false, the lion's animation also runs, the rabbit enters with a
        // 0.7 delay and one extra second passes before the close slider appears.
        if (!IsGameLoadFirst)
        {
            StartCoroutine(GamePlay_Lion.Instance.ShowingAlphabats());
            StartCoroutine(RabbitBottomGamePlay.instance.RabbitBottomEntry(0.7f));
            yield return new WaitForSeconds(1f);
        }
        else
        {
            StartCoroutine(RabbitBottomGamePlay.instance.RabbitBottomEntry(0.5f));
        }

        yield return new WaitForSeconds(0.7f);
        closeBtn.SetActive(true);
        // First idle prompt comes 13 s after loading, then every 14 s. OnPointerDown restarts this
        // timer, and BoardParticle and OnClose cancel it.
        InvokeRepeating("LionMotivation", 13f, 14f);
    }

    /// <summary>
    /// Every SelectFrom coroutine follows these steps for its own folder: pick object 1–5, load the
    /// white and painted sprites, copy the white sprite into a new editable texture, count its
    /// opaque pixels, set up the brush, then set the title and voice. helpRound 1 forces object 1
    /// and skips the wave trigger.
    /// </summary>
    IEnumerator SelectFromRed(int helpRound = 0)
    {
        // Random.Range with integers excludes the upper bound, so No is 1 to 5, matching the five
        // asset names and WriteText's five cases.
        int No = Random.Range(1, 6);
        if (helpRound == 1)
        No = 1;
        // Defers the rest of the work to a later frame, which the 0.2 s wait in LoadData allows
        // for.
        yield return new WaitForSeconds(0);
        WhiteImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/red objects/WhiteImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        PaintImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/red objects/PaintImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        WhiteImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Animator>().enabled = true;
        // In the help round the animator is enabled, but the wave is not triggered.
        if(helpRound!=1)
        PaintImage.GetComponent<Animator>().SetTrigger("PuzzleWave");
        // The copy is RGBA32 without mipmaps and matches the source size. Erasing therefore edits
        // only this copy, and the source asset stays intact for later rounds.
        Texture2D DuplicateTexture = new Texture2D(WhiteImage.GetComponent<Image>().sprite.texture.width, WhiteImage.GetComponent<Image>().sprite.texture.height, TextureFormat.RGBA32, false);
        // GetPixels requires the source texture to be readable and returns the whole texture, not
        // only the sprite's rectangle.
        Color[] PixelArray = WhiteImage.GetComponent<Image>().sprite.texture.GetPixels();
        // Fixed here for the round. Only pixels with non-zero alpha count, so transparent margins
        // never need erasing for completion.
        TotalPixels = FindNonTransparentPixels(PixelArray);
        DuplicateTexture.SetPixels(WhiteImage.GetComponent<Image>().sprite.texture.GetPixels());
        DuplicateTexture.Apply();
        Sprite DuplicateSprite = ConvertToSprite(DuplicateTexture);
        // img now shows the copy, so SetTransparentArea writes into this copy through
        // img.sprite.texture.
        img.GetComponent<Image>().sprite = DuplicateSprite;
        Brush.transform.Find("Color").GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/Red", typeof(Sprite)) as Sprite;
        Brush.transform.Find("Color").GetComponent<Image>().SetNativeSize();
        // Drops particle taken from the pool, parented under the brush color and kept hidden until
        // OnDragObject shows it.
        Transform PaintRed = ParticleSpawner.ParticlePool.Spawn("paint_red_drops");
        PaintRed.SetParent(Brush.transform.Find("Color").transform);
        PaintRed.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        PaintRed.GetComponent<RectTransform>().localScale = Vector3.one;
        PaintRed.gameObject.SetActive(false);
        // WriteText takes the zero-based color (0 for red), unlike the stored index, which is
        // already one ahead.
        WriteText(0, No);
        // The color-and-object voice clip plays after one second.
        StartCoroutine(PlayClip(FillColorSounds.instance.FillRed, 1f));
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Green round: same steps as SelectFromRed with the "green objects" folder, the green drops
    /// and title index 1. There is no help variant.
    /// </summary>
    IEnumerator SelectFromGreen()
    {
        int No = Random.Range(1, 6);
        yield return new WaitForSeconds(0);
        WhiteImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/green objects/WhiteImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        PaintImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/green objects/PaintImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        WhiteImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Animator>().enabled = true;
        PaintImage.GetComponent<Animator>().SetTrigger("PuzzleWave");
        Texture2D DuplicateTexture = new Texture2D(WhiteImage.GetComponent<Image>().sprite.texture.width, WhiteImage.GetComponent<Image>().sprite.texture.height, TextureFormat.RGBA32, false);
        Color[] PixelArray = WhiteImage.GetComponent<Image>().sprite.texture.GetPixels();
        TotalPixels = FindNonTransparentPixels(PixelArray);
        DuplicateTexture.SetPixels(WhiteImage.GetComponent<Image>().sprite.texture.GetPixels());
        DuplicateTexture.Apply();
        Sprite DuplicateSprite = ConvertToSprite(DuplicateTexture);
        img.GetComponent<Image>().sprite = DuplicateSprite;
        Brush.transform.Find("Color").GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/green", typeof(Sprite)) as Sprite;
        Brush.transform.Find("Color").GetComponent<Image>().SetNativeSize();
        Transform PaintGreen = ParticleSpawner.ParticlePool.Spawn("paint_green_drops");
        PaintGreen.SetParent(Brush.transform.Find("Color").transform);
        PaintGreen.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        PaintGreen.GetComponent<RectTransform>().localScale = Vector3.one;
        PaintGreen.gameObject.SetActive(false);
        WriteText(1, No);
        StartCoroutine(PlayClip(FillColorSounds.instance.FillGreen, 1f));
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Yellow round: same steps with the "yellow objects" folder, the yellow drops and title index
    /// 2.
    /// </summary>
    IEnumerator SelectFromYellow()
    {
        int No = Random.Range(1, 6);
        yield return new WaitForSeconds(0);
        WhiteImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/yellow objects/WhiteImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        PaintImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/yellow objects/PaintImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        WhiteImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Animator>().enabled = true;
        PaintImage.GetComponent<Animator>().SetTrigger("PuzzleWave");
        Texture2D DuplicateTexture = new Texture2D(WhiteImage.GetComponent<Image>().sprite.texture.width, WhiteImage.GetComponent<Image>().sprite.texture.height, TextureFormat.RGBA32, false);
        Color[] PixelArray = WhiteImage.GetComponent<Image>().sprite.texture.GetPixels();
        TotalPixels = FindNonTransparentPixels(PixelArray);
        DuplicateTexture.SetPixels(WhiteImage.GetComponent<Image>().sprite.texture.GetPixels());
        DuplicateTexture.Apply();
        Sprite DuplicateSprite = ConvertToSprite(DuplicateTexture);
        img.GetComponent<Image>().sprite = DuplicateSprite;
        Brush.transform.Find("Color").GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/Yellow", typeof(Sprite)) as Sprite;
        Brush.transform.Find("Color").GetComponent<Image>().SetNativeSize();
        Transform PaintYellow = ParticleSpawner.ParticlePool.Spawn("paint_yellow_drops");
        PaintYellow.SetParent(Brush.transform.Find("Color").transform);
        PaintYellow.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        PaintYellow.GetComponent<RectTransform>().localScale = Vector3.one;
        PaintYellow.gameObject.SetActive(false);
        WriteText(2, No);
        StartCoroutine(PlayClip(FillColorSounds.instance.FillYellow, 1f));
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Blue round: same steps with the "blue objects" folder, the blue drops and title index 3.
    /// </summary>
    IEnumerator SelectFromBlue()
    {
        int No = Random.Range(1, 6);
        yield return new WaitForSeconds(0);
        WhiteImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/blue objects/WhiteImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        PaintImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/blue objects/PaintImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        WhiteImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Animator>().enabled = true;
        PaintImage.GetComponent<Animator>().SetTrigger("PuzzleWave");
        Texture2D DuplicateTexture = new Texture2D(WhiteImage.GetComponent<Image>().sprite.texture.width, WhiteImage.GetComponent<Image>().sprite.texture.height, TextureFormat.RGBA32, false);
        Color[] PixelArray = WhiteImage.GetComponent<Image>().sprite.texture.GetPixels();
        TotalPixels = FindNonTransparentPixels(PixelArray);
        DuplicateTexture.SetPixels(WhiteImage.GetComponent<Image>().sprite.texture.GetPixels());
        DuplicateTexture.Apply();
        Sprite DuplicateSprite = ConvertToSprite(DuplicateTexture);
        img.GetComponent<Image>().sprite = DuplicateSprite;
        Brush.transform.Find("Color").GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/blue", typeof(Sprite)) as Sprite;
        Brush.transform.Find("Color").GetComponent<Image>().SetNativeSize();
        Transform PaintBlue = ParticleSpawner.ParticlePool.Spawn("paint_blue_drops");
        PaintBlue.SetParent(Brush.transform.Find("Color").transform);
        PaintBlue.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        PaintBlue.GetComponent<RectTransform>().localScale = Vector3.one;
        PaintBlue.gameObject.SetActive(false);
        WriteText(3, No);
        StartCoroutine(PlayClip(FillColorSounds.instance.FillBlue, 1f));
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Orange round: same steps with the "orange objects" folder, the orange drops and title index
    /// 4.
    /// </summary>
    IEnumerator SelectFromOrange()
    {
        int No = Random.Range(1, 6);
        yield return new WaitForSeconds(0);
        WhiteImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/orange objects/WhiteImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        PaintImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/orange objects/PaintImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        WhiteImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Animator>().enabled = true;
        PaintImage.GetComponent<Animator>().SetTrigger("PuzzleWave");
        Texture2D DuplicateTexture = new Texture2D(WhiteImage.GetComponent<Image>().sprite.texture.width, WhiteImage.GetComponent<Image>().sprite.texture.height, TextureFormat.RGBA32, false);
        Color[] PixelArray = WhiteImage.GetComponent<Image>().sprite.texture.GetPixels();
        TotalPixels = FindNonTransparentPixels(PixelArray);
        DuplicateTexture.SetPixels(WhiteImage.GetComponent<Image>().sprite.texture.GetPixels());
        DuplicateTexture.Apply();
        Sprite DuplicateSprite = ConvertToSprite(DuplicateTexture);
        img.GetComponent<Image>().sprite = DuplicateSprite;
        Brush.transform.Find("Color").GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/Orange", typeof(Sprite)) as Sprite;
        Brush.transform.Find("Color").GetComponent<Image>().SetNativeSize();
        Transform PaintOrange = ParticleSpawner.ParticlePool.Spawn("paint_orange_drops");
        PaintOrange.SetParent(Brush.transform.Find("Color").transform);
        PaintOrange.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        PaintOrange.GetComponent<RectTransform>().localScale = Vector3.one;
        PaintOrange.gameObject.SetActive(false);
        WriteText(4, No);
        StartCoroutine(PlayClip(FillColorSounds.instance.FillOrange, 1f));
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Violet round: loads from the "purple objects" folder and "paint_purple_drops", with title
    /// index 5.
    /// </summary>
    IEnumerator SelectFromViolet()
    {
        int No = Random.Range(1, 6);
        yield return new WaitForSeconds(0);
        WhiteImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/purple objects/WhiteImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        PaintImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/purple objects/PaintImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        WhiteImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Animator>().enabled = true;
        PaintImage.GetComponent<Animator>().SetTrigger("PuzzleWave");
        Texture2D DuplicateTexture = new Texture2D(WhiteImage.GetComponent<Image>().sprite.texture.width, WhiteImage.GetComponent<Image>().sprite.texture.height, TextureFormat.RGBA32, false);
        Color[] PixelArray = WhiteImage.GetComponent<Image>().sprite.texture.GetPixels();
        TotalPixels = FindNonTransparentPixels(PixelArray);
        DuplicateTexture.SetPixels(WhiteImage.GetComponent<Image>().sprite.texture.GetPixels());
        DuplicateTexture.Apply();
        Sprite DuplicateSprite = ConvertToSprite(DuplicateTexture);
        img.GetComponent<Image>().sprite = DuplicateSprite;
        Brush.transform.Find("Color").GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/Violet", typeof(Sprite)) as Sprite;
        Brush.transform.Find("Color").GetComponent<Image>().SetNativeSize();
        Transform PaintViolet = ParticleSpawner.ParticlePool.Spawn("paint_purple_drops");
        PaintViolet.SetParent(Brush.transform.Find("Color").transform);
        PaintViolet.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        PaintViolet.GetComponent<RectTransform>().localScale = Vector3.one;
        PaintViolet.gameObject.SetActive(false);
        WriteText(5, No);
        StartCoroutine(PlayClip(FillColorSounds.instance.FillPurple, 1f));
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Pink round: same steps with the "pink objects" folder, the pink drops and title index 6.
    /// </summary>
    IEnumerator SelectFromPink()
    {
        int No = Random.Range(1, 6);
        yield return new WaitForSeconds(0);
        WhiteImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/pink objects/WhiteImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        PaintImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/pink objects/PaintImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        WhiteImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Animator>().enabled = true;
        PaintImage.GetComponent<Animator>().SetTrigger("PuzzleWave");
        Texture2D DuplicateTexture = new Texture2D(WhiteImage.GetComponent<Image>().sprite.texture.width, WhiteImage.GetComponent<Image>().sprite.texture.height, TextureFormat.RGBA32, false);
        Color[] PixelArray = WhiteImage.GetComponent<Image>().sprite.texture.GetPixels();
        TotalPixels = FindNonTransparentPixels(PixelArray);
        DuplicateTexture.SetPixels(WhiteImage.GetComponent<Image>().sprite.texture.GetPixels());
        DuplicateTexture.Apply();
        Sprite DuplicateSprite = ConvertToSprite(DuplicateTexture);
        img.GetComponent<Image>().sprite = DuplicateSprite;
        Brush.transform.Find("Color").GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/Pink", typeof(Sprite)) as Sprite;
        Brush.transform.Find("Color").GetComponent<Image>().SetNativeSize();
        Transform PaintPink = ParticleSpawner.ParticlePool.Spawn("paint_pink_drops");
        PaintPink.SetParent(Brush.transform.Find("Color").transform);
        PaintPink.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        PaintPink.GetComponent<RectTransform>().localScale = Vector3.one;
        PaintPink.gameObject.SetActive(false);
        WriteText(6, No);
        StartCoroutine(PlayClip(FillColorSounds.instance.FillPink, 1f));
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Brown round: "brown objects" folder, brush sprite "browns", brown drops and title index 7.
    /// </summary>
    IEnumerator SelectFromBrown()
    {
        int No = Random.Range(1, 6);
        yield return new WaitForSeconds(0);
        WhiteImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/brown objects/WhiteImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        PaintImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/brown objects/PaintImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        WhiteImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Animator>().enabled = true;
        PaintImage.GetComponent<Animator>().SetTrigger("PuzzleWave");
        Texture2D DuplicateTexture = new Texture2D(WhiteImage.GetComponent<Image>().sprite.texture.width, WhiteImage.GetComponent<Image>().sprite.texture.height, TextureFormat.RGBA32, false);
        Color[] PixelArray = WhiteImage.GetComponent<Image>().sprite.texture.GetPixels();
        TotalPixels = FindNonTransparentPixels(PixelArray);
        DuplicateTexture.SetPixels(WhiteImage.GetComponent<Image>().sprite.texture.GetPixels());
        DuplicateTexture.Apply();
        Sprite DuplicateSprite = ConvertToSprite(DuplicateTexture);
        img.GetComponent<Image>().sprite = DuplicateSprite;
        Brush.transform.Find("Color").GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/browns", typeof(Sprite)) as Sprite;
        Brush.transform.Find("Color").GetComponent<Image>().SetNativeSize();
        Transform PaintBrown = ParticleSpawner.ParticlePool.Spawn("paint_brown_drops");
        PaintBrown.SetParent(Brush.transform.Find("Color").transform);
        PaintBrown.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        PaintBrown.GetComponent<RectTransform>().localScale = Vector3.one;
        PaintBrown.gameObject.SetActive(false);
        WriteText(7, No);
        StartCoroutine(PlayClip(FillColorSounds.instance.FillBrown, 1f));
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// White round: "white objects" folder, white drops and title index 8.
    /// </summary>
    IEnumerator SelectFromWhite()
    {
        int No = Random.Range(1, 6);
        yield return new WaitForSeconds(0);
        WhiteImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/white objects/WhiteImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        PaintImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/white objects/PaintImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        WhiteImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Animator>().enabled = true;
        PaintImage.GetComponent<Animator>().SetTrigger("PuzzleWave");
        Texture2D DuplicateTexture = new Texture2D(WhiteImage.GetComponent<Image>().sprite.texture.width, WhiteImage.GetComponent<Image>().sprite.texture.height, TextureFormat.RGBA32, false);
        Color[] PixelArray = WhiteImage.GetComponent<Image>().sprite.texture.GetPixels();
        TotalPixels = FindNonTransparentPixels(PixelArray);
        DuplicateTexture.SetPixels(WhiteImage.GetComponent<Image>().sprite.texture.GetPixels());
        DuplicateTexture.Apply();
        Sprite DuplicateSprite = ConvertToSprite(DuplicateTexture);
        img.GetComponent<Image>().sprite = DuplicateSprite;
        Brush.transform.Find("Color").GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/white", typeof(Sprite)) as Sprite;
        Brush.transform.Find("Color").GetComponent<Image>().SetNativeSize();
        Transform PaintWhite = ParticleSpawner.ParticlePool.Spawn("paint_white_drops");
        PaintWhite.SetParent(Brush.transform.Find("Color").transform);
        PaintWhite.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        PaintWhite.GetComponent<RectTransform>().localScale = Vector3.one;
        PaintWhite.gameObject.SetActive(false);
        WriteText(8, No);
        StartCoroutine(PlayClip(FillColorSounds.instance.FillWhite, 1f));
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Black round: "black objects" folder, black drops and title index 9.
    /// </summary>
    IEnumerator SelectFromBlack()
    {
        int No = Random.Range(1, 6);
        yield return new WaitForSeconds(0);
        WhiteImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/black objects/WhiteImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        PaintImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/black objects/PaintImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        WhiteImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Animator>().enabled = true;
        PaintImage.GetComponent<Animator>().SetTrigger("PuzzleWave");
        Texture2D DuplicateTexture = new Texture2D(WhiteImage.GetComponent<Image>().sprite.texture.width, WhiteImage.GetComponent<Image>().sprite.texture.height, TextureFormat.RGBA32, false);
        Color[] PixelArray = WhiteImage.GetComponent<Image>().sprite.texture.GetPixels();
        TotalPixels = FindNonTransparentPixels(PixelArray);
        DuplicateTexture.SetPixels(WhiteImage.GetComponent<Image>().sprite.texture.GetPixels());
        DuplicateTexture.Apply();
        Sprite DuplicateSprite = ConvertToSprite(DuplicateTexture);
        img.GetComponent<Image>().sprite = DuplicateSprite;
        Brush.transform.Find("Color").GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/black", typeof(Sprite)) as Sprite;
        Brush.transform.Find("Color").GetComponent<Image>().SetNativeSize();
        Transform PaintBlack = ParticleSpawner.ParticlePool.Spawn("paint_black_drops");
        PaintBlack.SetParent(Brush.transform.Find("Color").transform);
        PaintBlack.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        PaintBlack.GetComponent<RectTransform>().localScale = Vector3.one;
        PaintBlack.gameObject.SetActive(false);
        WriteText(9, No);
        StartCoroutine(PlayClip(FillColorSounds.instance.FillBlack, 1f));
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Gray round: capitalised "Gray objects" folder, brush sprite "gray-1", gray drops and title
    /// index 10.
    /// </summary>
    IEnumerator SelectFromGray()
    {
        int No = Random.Range(1, 6);
        yield return new WaitForSeconds(0);
        WhiteImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/Gray objects/WhiteImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        PaintImage.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/Gray objects/PaintImage_" + No.ToString(), typeof(Sprite)) as Sprite;
        WhiteImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Image>().SetNativeSize();
        PaintImage.GetComponent<Animator>().enabled = true;
        PaintImage.GetComponent<Animator>().SetTrigger("PuzzleWave");
        Texture2D DuplicateTexture = new Texture2D(WhiteImage.GetComponent<Image>().sprite.texture.width, WhiteImage.GetComponent<Image>().sprite.texture.height, TextureFormat.RGBA32, false);
        Color[] PixelArray = WhiteImage.GetComponent<Image>().sprite.texture.GetPixels();
        TotalPixels = FindNonTransparentPixels(PixelArray);
        DuplicateTexture.SetPixels(WhiteImage.GetComponent<Image>().sprite.texture.GetPixels());
        DuplicateTexture.Apply();
        Sprite DuplicateSprite = ConvertToSprite(DuplicateTexture);
        img.GetComponent<Image>().sprite = DuplicateSprite;
        Brush.transform.Find("Color").GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/gray-1", typeof(Sprite)) as Sprite;
        Brush.transform.Find("Color").GetComponent<Image>().SetNativeSize();
        Transform PaintGray = ParticleSpawner.ParticlePool.Spawn("paint_gray_drops");
        PaintGray.SetParent(Brush.transform.Find("Color").transform);
        PaintGray.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        PaintGray.GetComponent<RectTransform>().localScale = Vector3.one;
        PaintGray.gameObject.SetActive(false);
        WriteText(10, No);
        StartCoroutine(PlayClip(FillColorSounds.instance.FillGray, 1f));
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Sets the header text from a zero-based color (0 red … 10 gray) and an object number from 1
    /// to 5. Any other pair leaves the previous title in place.
    /// </summary>
    void WriteText(int Color, int Object)
    {
        if (Color == 0)
        {
            if (Object == 1)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Red Apple";
            }
            else if (Object == 2)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Red Cap";
            }
            else if (Object == 3)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Red Car";
            }
            else if (Object == 4)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Red Diamond";
            }
            else if (Object == 5)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Red Strawberry";
            }
        }
        else if (Color == 1)
        {
            if (Object == 1)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Green Ball";
            }
            else if (Object == 2)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Green Frog";
            }
            else if (Object == 3)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Green Grapes";
            }
            else if (Object == 4)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Green Leaf";
            }
            else if (Object == 5)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Green Watermelon";
            }
        }
        else if (Color == 2)
        {
            if (Object == 1)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Yellow duck";
            }
            else if (Object == 2)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Yellow Banana";
            }
            else if (Object == 3)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Yellow Crown";
            }
            else if (Object == 4)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Yellow Star";
            }
            else if (Object == 5)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Yellow Sun";
            }
        }
        else if (Color == 3)
        {
            if (Object == 1)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Blue Balloon";
            }
            else if (Object == 2)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Blue Blueberry";
            }
            else if (Object == 3)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Blue Bird";
            }
            else if (Object == 4)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Blue Kite";
            }
            else if (Object == 5)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Blue Whale Fish";
            }
        }
        else if (Color == 4)
        {
            if (Object == 1)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Orange Basketball";
            }
            else if (Object == 2)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Orange Carrot";
            }
            else if (Object == 3)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Orange Fish";
            }
            else if (Object == 4)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Orange Orange";
            }
            else if (Object == 5)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Orange Wobble toy";
            }
        }
        else if (Color == 5)
        {
            if (Object == 1)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Purple Butterfly";
            }
            else if (Object == 2)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Purple Flower";
            }
            else if (Object == 3)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Purple Grapes";
            }
            else if (Object == 4)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Purple Mug";
            }
            else if (Object == 5)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Purple T-shirt";
            }
        }
        else if (Color == 6)
        {
            if (Object == 1)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Pink Bow";
            }
            else if (Object == 2)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Pink Icecream";
            }
            else if (Object == 3)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Pink Lotus";
            }
            else if (Object == 4)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Pink Piggy Bank";
            }
            else if (Object == 5)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Pink Rose";
            }
        }
        else if (Color == 7)
        {
            if (Object == 1)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Brown Chocolate";
            }
            else if (Object == 2)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Brown Deer";
            }
            else if (Object == 3)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Brown Donut";
            }
            else if (Object == 4)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Brown Teddy Bear";
            }
            else if (Object == 5)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Brown Log";
            }
        }
        else if (Color == 8)
        {
            if (Object == 1)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "White Cloud";
            }
            else if (Object == 2)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "White Egg";
            }
            else if (Object == 3)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "White Baby Bottle";
            }
            else if (Object == 4)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "White Shuttlecock";
            }
            else if (Object == 5)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "White Snowman";
            }
        }
        else if (Color == 9)
        {
            if (Object == 1)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Black Bat";
            }
            else if (Object == 2)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Black Board";
            }
            else if (Object == 3)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Black Cat";
            }
            else if (Object == 4)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Black Hat";
            }
            else if (Object == 5)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Black Bug";
            }
        }
        else if (Color == 10)
        {
            if (Object == 1)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Gray Dustbin";
            }
            else if (Object == 2)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Gray Elephant";
            }
            else if (Object == 3)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Gray Iglu";
            }
            else if (Object == 4)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Gray Key";
            }
            else if (Object == 5)
            {
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Gray Mouse";
            }
        }
    }

    /// <summary>
    /// Counts the entries with non-zero alpha. An empty array gives 0, which PaintComplete later
    /// divides by.
    /// </summary>
    int FindNonTransparentPixels(Color[] Pixels)
    {
        int count = 0;
        for (int i = 0; i < Pixels.Length; i++)
        {
            if (Pixels[i].a != 0)
            {
                count += 1;
            }
        }
        return count;
    }

    /// <summary>
    /// Handles touches only. OnTouchStart, reached from here, is the one place that sets
    /// ismousepress.
    /// </summary>
    void Update()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                // A new touch is accepted only while no finger holds a balloon (targetFingerId is
                // -1) and input is allowed. After completion, the same touch is also tested
                // against the balloons.
                if (touch.phase == TouchPhase.Began && targetFingerId == -1)
                {
                    if (InputController.canInput)
                    {
                        OnTouchStart(touch.position, touch.fingerId);
                        if (IsComplete)
                        {
                            StartCoroutine(TapOnBallon(touch.position, touch.fingerId));
                        }
                    }
                }

                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    // Scratching ends whether or not the round is complete, while the balloon
                    // release below happens only after completion.
                    if (InputController.canInput)
                    {
                        OnDragObjectEnd(touch.fingerId);
                    }

                    // The finger lock is released even when input is currently disabled.
                    if (IsComplete)
                    {
                        StartCoroutine(TapUpOnBallon(touch.position, touch.fingerId));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only sets the press flag; the position and finger id are not used.
    /// </summary>
    void OnTouchStart(Vector3 position, int fingerid)
    {
        ismousepress = true;
    }

    /// <summary>
    /// Guarded by PaintParticle because LoadData assigns it after a delay; before that, the brush
    /// is left alone. Re-enabling the close handle's raycaster undoes the disabling done in OnDrag.
    /// </summary>
    void OnDragObjectEnd(int fingerId)
    {
        if (PaintParticle != null)
        {
            PaintParticle.SetActive(false);
            Brush.SetActive(false);
            IsScretch = false;
            CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
        }
    }
    /// <summary>
    /// Moves the brush to the pointer in world space only when the point lies inside a fixed box,
    /// so the brush stays at its last inside point. Below aspect 1.5 (4:3 gives 1.33) the box is x
    /// −3.6…5.9 and y −3.1…3.2; otherwise it is one unit wider on each side.
    /// </summary>
    void OnDragObject(Vector3 position)
    {
        // TargetObjectPosition is also read by the focus and pause handlers, which can reset it
        // only after this method has run once.
        TargetObjectPosition = Brush;
        Vector2 mouseposition =
            (Vector2)Camera.main.ScreenToWorldPoint(position);
        if (AspectRatio < 1.5f)
        {
            if (mouseposition.x >= -3.6f && mouseposition.y >= -3.1f && mouseposition.x <= 5.9f && mouseposition.y <= 3.2f)
            {
                TargetObjectPosition.transform.position = new Vector3(mouseposition.x, mouseposition.y, 0);
            }
        }
        else
        {
            if (mouseposition.x >= -4.6f && mouseposition.y >= -4.1f && mouseposition.x <= 6.9f && mouseposition.y <= 4.2f)
            {
                TargetObjectPosition.transform.position = new Vector3(mouseposition.x, mouseposition.y, 0);
            }
        }
        // The particle is shown on every drag step and hidden by OnDragObjectEnd, OnPointerClick
        // and the focus and pause handlers.
        if (PaintParticle != null)
        {
            PaintParticle.SetActive(true);
        }
    }
    /// <summary>
    /// Hides the brush after a click. It clears the lion's interaction flag only for the pointer
    /// that started scratching, which lets LionMotivation prompt again.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (PaintParticle != null)
        {
            PaintParticle.SetActive(false);
            Brush.SetActive(false);
        }

        if ((FingerID == eventData.pointerId) && InputController.canInput)
        {
            GamePlay_Lion.Instance.userIntract = false;
        }
    }
    /// <summary>
    /// Acts only when the event's clickCount is 0. It then ends scratching as OnDragObjectEnd does
    /// and frees FingerID, which OnPointerClick and OnPointerEnter compare against.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (eventData.clickCount == 0)
        {
            CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
            Brush.SetActive(false);
            IsScretch = false;
            FingerID = -1;
        }
    }
    /// <summary>
    /// Maps a screen point to a texel of img's texture and erases there. The local point is shifted
    /// by rect.x and rect.y (the rect's lower-left corner) and scaled: with a 400-wide rect at x
    /// −200 and an 800-wide texture, local x 0 gives (0+200)·800/400 = 400.
    /// </summary>
    void StartScratching(Vector2 position)
    {
        Texture2D tex = img.sprite.texture;
        Rect rect = img.rectTransform.rect;
        Vector2 localPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(img.rectTransform, position, Camera.main, out localPosition);
        // Mathf.Clamp takes (value, min, max). With 0 as the value and the computed texel as the
        // minimum, the result is the texel when it is above 0 and 0 otherwise. The upper side is
        // left to SetTransparentArea's own bounds.
        int x = Mathf.Clamp(0, (int)((localPosition.x - rect.x) * tex.width / rect.width), tex.width);
        int y = Mathf.Clamp(0, (int)((localPosition.y - rect.y) * tex.height / rect.height), tex.height);
        SetTransparentArea(x, y);
        
        // PaintComplete runs after every stroke step. OnDrag calls this method only while
        // IsComplete is false, so the completion branch fires once per round.
        IsComplete = PaintComplete();
        if (IsComplete)
        {
            StartCoroutine(BoardParticle());
            // Passes the stored index, which is one ahead of the shown color; PlayNameOfPicture
            // maps it back.
            PlayNameOfPicture(PaintImage.GetComponent<Image>().sprite.name, PlayerPrefs.GetInt("Color"));
        }
    }



    /// <summary>
    /// Erases one brush-sized block centred on (px, py). Inside the texture, only texels under
    /// transparent brush pixels are cleared; once the block reaches an edge band, the whole block
    /// is cleared. Each texel whose alpha goes from non-zero to zero adds one to
    /// GetAlphaZeroPixels, so passing over cleared texels again adds nothing.
    /// </summary>
    void SetTransparentArea(int px, int py)
    {
        // The working sizes are reset to the full brush size on every call.
        tempBlockSizeX = blockSizeX;
        tempBlockSizeY = blockSizeY;

        // Shifts the start so the point is the block's centre: with a 100×100 brush, a touch at
        // texel 300 starts the block at 250.
        px -= blockSizeX / 2;
        py -= blockSizeY / 2;

        // Left or bottom overflow pins the block at 0 and sets the flag. The right and top sides
        // use bands of 50 and 10 texels: in a 512-wide texture, a start above 462 sets the X flag.
        if (px < 0)
        {
            px = 0;
            isLowerXDetected = true;
        }
        else if (px > img.sprite.texture.width - 50)
            isLowerXDetected = true;
        else
            isLowerXDetected = false;
        if (py < 0)
        {
            py = 0;
            isLowerYDetected = true;
        }
        else if (py > img.sprite.texture.height - 10)
            isLowerYDetected = true;
        else
            isLowerYDetected = false;

        // Pulls the block back inside the texture: a start of 470 with a 100-wide block in a 512
        // texture becomes 412, covering 412–511. The texture must be at least the brush size in
        // each dimension, or the start goes negative and the block read fails.
        px = (px + tempBlockSizeX) <= img.sprite.texture.width ? px : img.sprite.texture.width - tempBlockSizeX;
        py = (py + tempBlockSizeY) <= img.sprite.texture.height ? py : img.sprite.texture.height - tempBlockSizeY;
        
            // The block is read in the same bottom-left row order as brushPixels, so index i
            // refers to the same offset in both.
            Color[] colors = img.sprite.texture.GetPixels(px, py, tempBlockSizeX, tempBlockSizeY);
            Texture2D texture = img.sprite.texture;
            for (int i = 0; i < colors.Length; i++)
            {
                // Transparent brush texels form the eraser shape, while either edge flag erases
                // everything in the block.
                if (brushPixels[i].a == 0 || isLowerXDetected || isLowerYDetected)
                {
                    if (colors[i].a != 0)
                        GetAlphaZeroPixels += 1;
                    colors[i].a = 0;
                }
            }
            // Writes only this block back. Apply(false) uploads without rebuilding mipmaps, which
            // this texture was created without.
            texture.SetPixels(px, py, tempBlockSizeX, tempBlockSizeY, colors);
            texture.Apply(false);
    }

    /// <summary>
    /// Speaks the color at once and the object 0.5 s later. The sprite name is split on '_' and its
    /// second part parsed as the object number, so "PaintImage_3" gives 3; a name without '_' or
    /// without a number there throws. Color is the stored index, one ahead of the shown color: 1
    /// red … 10 black, and 0 gray.
    /// </summary>
    void PlayNameOfPicture(string Object, int Color)
    {
        string[] Name = Object.Split('_');
        
        // Any round before the hint is finished is the forced red apple, so its voice is fixed
        // whatever Color holds.
        if (PlayerPrefs.GetInt("MatchHintForScratchCard", 0) == 0)
        {
            StartCoroutine(PlayClip(FillColorSounds.instance.Red));
            StartCoroutine(PlayClip(FillColorSounds.instance.Apple, 0.5f));
        }
        else if (Color == 1) //Red
        {
            StartCoroutine(PlayClip(FillColorSounds.instance.Red));
            switch (int.Parse(Name[1]))
            {
                case 1:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Apple, 0.5f));
                    break;
                case 2:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Cap, 0.5f));
                    break;
                case 3:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Car, 0.5f));
                    break;
                case 4:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Diamond, 0.5f));
                    break;
                case 5:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Strawberry, 0.5f));
                    break;
            }
        }
        else if (Color == 2) //Green
        {
            StartCoroutine(PlayClip(FillColorSounds.instance.Green));
            switch (int.Parse(Name[1]))
            {
                case 1:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Ball, 0.5f));
                    break;
                case 2:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Frog, 0.5f));
                    break;
                case 3:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Grapes, 0.5f));
                    break;
                case 4:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Leaf, 0.5f));
                    break;
                case 5:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Watermelon, 0.5f));
                    break;
            }
        }
        else if (Color == 3) //Yellow
        {
            StartCoroutine(PlayClip(FillColorSounds.instance.Yellow));
            switch (int.Parse(Name[1]))
            {
                case 1:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Duck, 0.5f));
                    break;
                case 2:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Banana, 0.5f));
                    break;
                case 3:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Crown, 0.5f));
                    break;
                case 4:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Star, 0.5f));
                    break;
                case 5:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Sun, 0.5f));
                    break;
            }
        }
        else if (Color == 4) //Blue
        {
            StartCoroutine(PlayClip(FillColorSounds.instance.Blue));
            switch (int.Parse(Name[1]))
            {
                case 1:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Balloon, 0.5f));
                    break;
                case 2:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Blueberry, 0.5f));
                    break;
                case 3:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Bird, 0.5f));
                    break;
                case 4:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Kite, 0.5f));
                    break;
                case 5:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Wheal, 0.5f));
                    break;
            }
        }
        else if (Color == 5) //Orange
        {
            StartCoroutine(PlayClip(FillColorSounds.instance.Orange));
            switch (int.Parse(Name[1]))
            {
                case 1:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Basketball, 0.5f));
                    break;
                case 2:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Carrot, 0.5f));
                    break;
                case 3:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Fish, 0.5f));
                    break;
                case 4:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Orange, 0.5f));
                    break;
                case 5:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Toy, 0.5f));
                    break;
            }
        }
        else if (Color == 6) // Purple
        {
            StartCoroutine(PlayClip(FillColorSounds.instance.Purple));
            switch (int.Parse(Name[1]))
            {
                case 1:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Butterfly, 0.5f));
                    break;
                case 2:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Flower, 0.5f));
                    break;
                case 3:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Grapes, 0.5f));
                    break;
                case 4:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Mug, 0.5f));
                    break;
                case 5:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Tshirt, 0.5f));
                    break;
            }
        }
        else if (Color == 7) // Pink
        {
            StartCoroutine(PlayClip(FillColorSounds.instance.Pink));
            switch (int.Parse(Name[1]))
            {
                case 1:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Bow, 0.5f));
                    break;
                case 2:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Icecream, 0.5f));
                    break;
                case 3:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Lotus, 0.5f));
                    break;
                case 4:
                    StartCoroutine(PlayClip(FillColorSounds.instance.PigiBank, 0.5f));
                    break;
                case 5:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Rose, 0.5f));
                    break;
            }
        }
        else if (Color == 8) //Brown
        {
            StartCoroutine(PlayClip(FillColorSounds.instance.Brown));
            switch (int.Parse(Name[1]))
            {
                case 1:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Chocolate, 0.5f));
                    break;
                case 2:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Deer, 0.5f));
                    break;
                case 3:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Doughnut, 0.5f));
                    break;
                case 4:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Teddy, 0.5f));
                    break;
                case 5:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Wooden, 0.5f));
                    break;
            }
        }
        else if (Color == 9) //White
        {
            StartCoroutine(PlayClip(FillColorSounds.instance.White));
            switch (int.Parse(Name[1]))
            {
                case 1:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Cloud, 0.5f));
                    break;
                case 2:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Egg, 0.5f));
                    break;
                case 3:
                    StartCoroutine(PlayClip(FillColorSounds.instance.MilkBottle, 0.5f));
                    break;
                case 4:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Shuttlecock, 0.5f));
                    break;
                case 5:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Snowman, 0.5f));
                    break;
            }
        }
        else if (Color == 10) //Black
        {
            StartCoroutine(PlayClip(FillColorSounds.instance.Black));
            switch (int.Parse(Name[1]))
            {
                case 1:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Bat, 0.5f));
                    break;
                case 2:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Board, 0.5f));
                    break;
                case 3:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Cat, 0.5f));
                    break;
                case 4:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Hat, 0.5f));
                    break;
                case 5:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Insects, 0.5f));
                    break;
            }
        }
        else if (Color == 0) //Gray
        {
            StartCoroutine(PlayClip(FillColorSounds.instance.Gray));
            switch (int.Parse(Name[1]))
            {
                case 1:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Dustbin, 0.5f));
                    break;
                case 2:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Elephant, 0.5f));
                    break;
                case 3:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Iglu, 0.5f));
                    break;
                case 4:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Key, 0.5f));
                    break;
                case 5:
                    StartCoroutine(PlayClip(FillColorSounds.instance.Rat, 0.5f));
                    break;
            }
        }
    }

    /// <summary>
    /// Completion means more than 97% of the overlay's opaque pixels are cleared: with 200 000
    /// opaque pixels, 195 000 cleared (97.5%) passes and 190 000 (95%) does not. If TotalPixels is
    /// 0, the counter is 0 too, and the float division gives NaN, which is never greater than 97.
    /// On success the white overlay object is also hidden.
    /// </summary>
    bool PaintComplete()
    {
        float division = (float)GetAlphaZeroPixels / TotalPixels;
        float percentage = division * 100;
        if (percentage > 97)
        {
            WhiteImage.SetActive(false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Wraps the texture in a sprite with its pivot at the lower-left corner and 100 pixels per
    /// unit.
    /// </summary>
    Sprite ConvertToSprite(Texture2D tex)
    {
        if (DuplicatedSprite != null)   // the last round's copy is no longer shown
        {
            Destroy(DuplicatedSprite.texture);
            Destroy(DuplicatedSprite);
        }
        Rect rec = new Rect(0, 0, tex.width, tex.height);
        DuplicatedSprite = Sprite.Create(tex, rec, new Vector2(0, 0), 100);
        return DuplicatedSprite;
    }

    /// <summary>
    /// Moves the brush whenever a touch has begun. Scratching itself happens only when the raycast
    /// under the pointer hits an object named "PaintImage", a touch began, and the round is not
    /// complete.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (ismousepress)
        {
            OnDragObject(eventData.position);
        }

        {
            if (InputController.canInput)
            {
                // Any drag dismisses the help overlay.
                if (ScreatchHelp != null)
                {
                    Destroy(ScreatchHelp.gameObject);
                }
                if (eventData.pointerCurrentRaycast.gameObject != null)
                {
                    if (eventData.pointerCurrentRaycast.gameObject.name == "PaintImage" && ismousepress && !IsComplete)
                    {
                        {
                            // The close slider's raycaster is off while scratching, so a stroke
                            // cannot grab its handle. Pointer-up, drag end and completion turn it
                            // back on.
                            CloseHandle.GetComponent<GraphicRaycaster>().enabled = false;
                            Brush.GetComponent<Animator>().SetTrigger("Drag");
                            // The draw sound starts at most once per 0.47 s: the flag drops here
                            // and EnableDrawSound restores it.
                            if (IsEnableDrawSound)
                            {
                                IsEnableDrawSound = false;
                                StartCoroutine(PlayClip(DrawSound));
                                StartCoroutine("EnableDrawSound");
                            }
                        }

                        if (Brush)
                            Brush.SetActive(true);
                        StartScratching(eventData.position);
                    }
                }
            }
        }

    }
    /// <summary>
    /// Reopens the draw sound gate after 0.47 s.
    /// </summary>
    IEnumerator EnableDrawSound()
    {
        yield return new WaitForSeconds(0.47f);
        IsEnableDrawSound = true;
    }
    /// <summary>
    /// Begins a stroke when input is allowed, the round is not complete and the close slider has
    /// not been pulled. It records the pointer, marks the lion as busy and restarts the idle prompt
    /// so it fires 13 s after the last press. The brush jumps to the world position of
    /// Input.mousePosition.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (InputController.canInput && !IsComplete && ConstantData.isClosePressed ==false)
        {
            if (ScreatchHelp != null)
            {
                Destroy(ScreatchHelp.gameObject);
            }
            IsScretch = true;
            FingerID = eventData.pointerId;
            GamePlay_Lion.Instance.userIntract = true;
            // Cancelling first keeps each press from adding another repeating prompt.
            if (IsInvoking("LionMotivation"))
                CancelInvoke("LionMotivation");
            InvokeRepeating("LionMotivation", 13f, 14f);
            Vector2 mouseposition =
          (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);

            Brush.transform.position = new Vector3(mouseposition.x, mouseposition.y);
        }
    }
    /// <summary>
    /// Resumes scratching when the same pointer comes back over PaintImage and the close slider has
    /// not been pulled.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (eventData.pointerCurrentRaycast.gameObject != null && eventData.pointerCurrentRaycast.gameObject.name == "PaintImage" && FingerID == eventData.pointerId && ConstantData.isClosePressed == false)
        {
            IsScretch = true;
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Tears down this game: stops the prompt, restores the close handle and shared flags, blocks
    /// input for 1.5 s, then after 0.7 s idles the lion and destroys this object. A stamp panel
    /// still present also resets CompletionCount.
    /// </summary>
    public IEnumerator OnClose()
    {
        if (this.StampCollection != null)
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
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Completion sequence: sound, brush hidden, header out, confetti and the wave for 2 s. Then
    /// the rabbit leaves, the picture fades over 1 s, a confetti burst spawns on it, and the
    /// balloons start 0.2 s later through WaveTopObj. Nothing follows the final 3.5 s wait.
    /// </summary>
    IEnumerator BoardParticle()
    {
        CancelInvoke("LionMotivation");
        StartCoroutine(PlayClip(DrawComplete));

        CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
        Brush.SetActive(false);
        // Removes the first child of the brush's first child.
        Destroy(Brush.transform.GetChild(0).GetChild(0).gameObject);
        ImageHeader.transform.GetComponent<RectTransform>().DOAnchorPosY(400f, 1f).SetEase(Ease.Linear);
        transform.Find("confetti_numbers").transform.gameObject.SetActive(true);
        PaintImage.GetComponent<Animator>().SetTrigger("Wave");
        yield return new WaitForSeconds(2f);
        RabbitBottomGamePlay.instance.RabbitGoesDown();
        PaintImage.GetComponent<Animator>().enabled = false;
        PaintImage.GetComponent<Image>().DOFade(0f, 1f);
        transform.Find("confetti_numbers").transform.gameObject.SetActive(false);
        Transform Conffitee_Blast = ParticleSpawner.ParticlePool.Spawn("conffitee_Blast");
        Conffitee_Blast.SetParent(PaintImage.transform);
        Conffitee_Blast.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        Conffitee_Blast.GetComponent<RectTransform>().localScale = Vector3.one;
        // Invoked by name so that OnNext can cancel it with CancelInvoke.
        Invoke("WaveTopObj", 0.2f);
        yield return new WaitForSeconds(3.5f);
    }

    /// <summary>
    /// Handles the Next button once the balloon round is over. It blocks input for 5 s, sends the
    /// button off-screen, stops any pending balloon launch, restarts the AudioSource's clip,
    /// returns the four balloons to a hidden, clean state and then runs Next.
    /// </summary>
    public void OnNext()
    {
        if (InputController.canInput == true)
        {
            BlastCount = 0;
            InputController.Instance.DisableInputForDelay(5);
            AudioManager.Instance.PlayButtonClickSound();
            NxtBtn.transform.DOLocalMoveY(-610, 0.2f, true).SetEase(Ease.Linear);
            CancelInvoke("WaveTopObj");
            // WaveAnimTopObj was started with a string, which is what lets StopCoroutine stop it
            // by name.
            StopCoroutine("WaveAnimTopObj");
            GamePlay_Lion.Instance.userIntract = false;
            CheckingSound();

            // Clears the splash sprites and turns colliders, images and animators back on. This
            // undoes the splash and blast steps so NextCall can show the balloons again.
            Ballon1.transform.Find("Splash1").GetComponent<Image>().sprite = null;
            Ballon2.transform.Find("Splash2").GetComponent<Image>().sprite = null;
            Ballon3.transform.Find("Splash3").GetComponent<Image>().sprite = null;
            Ballon4.transform.Find("Splash4").GetComponent<Image>().sprite = null;

            // DOKill ends the endless bob tweens started by Updowncall.
            Ballon1.transform.DOKill();
            Ballon2.transform.DOKill();
            Ballon3.transform.DOKill();
            Ballon4.transform.DOKill();

            Ballon1.GetComponent<CircleCollider2D>().enabled = true;
            Ballon1.GetComponent<Image>().enabled = true;
            Ballon1.GetComponent<Animator>().enabled = true;
            Ballon2.GetComponent<CircleCollider2D>().enabled = true;
            Ballon2.GetComponent<Image>().enabled = true;
            Ballon2.GetComponent<Animator>().enabled = true;
            Ballon3.GetComponent<CircleCollider2D>().enabled = true;
            Ballon3.GetComponent<Image>().enabled = true;
            Ballon3.GetComponent<Animator>().enabled = true;
            Ballon4.GetComponent<CircleCollider2D>().enabled = true;
            Ballon4.GetComponent<Image>().enabled = true;
            Ballon4.GetComponent<Animator>().enabled = true;

            Ballon1.SetActive(false);
            Ballon2.SetActive(false);
            Ballon3.SetActive(false);
            Ballon4.SetActive(false);

            ImageHeader.transform.GetComponent<RectTransform>().DOAnchorPosY(400f, 1f).SetEase(Ease.Linear);
            ImageHeader.transform.Find("Text-Title").gameObject.transform.localScale = new Vector3(1f, 1f, 0);
            ImageHeader.transform.Find("Text-Title").gameObject.GetComponent<Animator>().enabled = false;
            StartCoroutine(Next());
        }
    }

    /// <summary>
    /// After a balloon's rise ends, starts an endless linear yo-yo between its current Y and a
    /// nearby one over 1.2 s: balloon 1 bobs 100↔105, balloon 2 103↔107, balloon 3 −140↔−145.
    /// Balloon 4's target equals the end of its rise, so it stays still. Its completion re-enables
    /// input, since it rises last.
    /// </summary>
    void Updowncall(int BalloonNum)
    {
        switch (BalloonNum)
        {
            case 1:

                Ballon1.transform.DOLocalMoveY(105, 1.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                break;
            case 2:
                Ballon2.transform.DOLocalMoveY(107, 1.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                break;
            case 3:
                Ballon3.transform.DOLocalMoveY(-145, 1.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                break;
            case 4:
                Ballon4.transform.DOLocalMoveY(-144, 1.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                InputController.Instance.EnableInput();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Wrapper so the launch can be scheduled with Invoke and cancelled with CancelInvoke.
    /// </summary>
    void WaveTopObj()
    {
        StartCoroutine("WaveAnimTopObj");
    }
    /// <summary>
    /// Launches the balloon round: sets the balloon sprites, parks the balloons at y −500 and
    /// resets the close-slider UI. It then raises them 0.2 s apart, each over 0.75 s, so the fourth
    /// lands 1.35 s in. Finally it shows the color name and arms the 5 s auto-pop.
    /// </summary>
    IEnumerator WaveAnimTopObj()
    {
        SetRandomBallon();
        Ballon1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-79, -500);
        Ballon2.GetComponent<RectTransform>().anchoredPosition = new Vector2(239f, -500f);
        Ballon3.GetComponent<RectTransform>().anchoredPosition = new Vector2(-79f, -500f);
        Ballon4.GetComponent<RectTransform>().anchoredPosition = new Vector2(239f, -500f);
        float BalloonUptime = 0.75f;
        float BalloonUpDelay = 0.2f;
        HandObj.SetActive(false);
        // Kills any tween with the id "HandAnim".
        DG.Tweening.DOTween.Kill("HandAnim");
        HandObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(37, 0);
        slider.GetComponent<UnityEngine.UI.Slider>().value = 0;
        BlackBackground.SetActive(false);
        // Clearing isClosePressed here lets OnPointerDown and OnPointerEnter accept input again in
        // the next round.
        ConstantData.isClosePressed = false;
        slider.transform.Find("Background").gameObject.SetActive(false);
        slider.transform.Find("CloseTargetImage").gameObject.SetActive(false);
        CloseHandle.GetComponent<GraphicRaycaster>().enabled = false;
        // Input is blocked while the balloons rise; Updowncall for balloon 4 also calls
        // EnableInput when its rise ends.
        InputController.Instance.DisableInputForDelay(2.2f);

        Ballon1.gameObject.SetActive(true);
        Ballon1.transform.DOLocalMoveY(100, BalloonUptime).OnComplete(delegate ()
        {
            Updowncall(1);
        });
         StartCoroutine(PlayClip(BallonApperSound));
        yield return new WaitForSeconds(BalloonUpDelay);
        Ballon2.gameObject.SetActive(true);
        Ballon2.transform.DOLocalMoveY(103, BalloonUptime).OnComplete(delegate ()
        {
            Updowncall(2);
        });
            StartCoroutine(PlayClip(BallonApperSound));

        yield return new WaitForSeconds(BalloonUpDelay);
        Ballon3.gameObject.SetActive(true);
        Ballon3.transform.DOLocalMoveY(-140, BalloonUptime).OnComplete(delegate ()
        {
            Updowncall(3);
        });
            StartCoroutine(PlayClip(BallonApperSound));

        yield return new WaitForSeconds(BalloonUpDelay);
        Ballon4.gameObject.SetActive(true);

        Ballon4.transform.DOLocalMoveY(-144, BalloonUptime).OnComplete(delegate ()
        {
            Updowncall(4);
        });
            StartCoroutine(PlayClip(BallonApperSound));

        // While the balloons are up, the header shows only the color word. A value outside 0–10
        // leaves the object title in place.
        switch (ObjectColor) {
            case 0:
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Red";
                break;
            case 1:
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Green";
                break;
            case 2:
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Yellow";
                break;
            case 3:
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Blue";
                break;
            case 4:
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Orange";
                break;
            case 5:
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Purple";
                break;
            case 6:
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Pink";
                break;
            case 7:
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Brown";
                break;
            case 8:
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "White";
                break;
            case 9:
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Black";
                break;
            case 10:
                ImageHeader.transform.Find("Text-Title").GetComponent<Text>().text = "Gray";
                break;
        }
        ImageHeader.transform.GetComponent<RectTransform>().DOAnchorPosY(40f, 1f).SetEase(Ease.Linear);
        // Auto-pop timer. TapOnBallon cancels it, and BallonGoesUp re-arms it.
        Invoke("BlastAllBallon", 5);
    }

    /// <summary>
    /// Works out the balloon color as the stored index minus one, then gives all four balloons the
    /// same sprite from "Textures/Mode-4/Ballon/&lt;index&gt;", so every balloon matches
    /// ObjectColor in TapOnBallon. In the hint round, a pooled hand pointer is parented to the
    /// first balloon whose sprite is named "0".
    /// </summary>
    void SetRandomBallon()
    {
        ObjectColor = PlayerPrefs.GetInt("Color");
        ObjectColor = ObjectColor - 1;
        // Example: stored 3 gives 2, yellow. Stored 0 gives −1, which becomes 10 (gray), or 0
        // (red) in the hint round.
        if (ObjectColor == -1)
        {
            if (PlayerPrefs.GetInt("MatchHintForScratchCard", 0) == 0)
                ObjectColor = 0;
            else
                ObjectColor = 10;
        }
        // The loop assigns the same path to each balloon in turn.
        for (int i = 0; i < 4; i++)
        {
            if (i == 0)
            {
                Ballon1.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/Ballon/" + ObjectColor.ToString(), typeof(Sprite)) as Sprite;
            }
            else if (i == 1)
            {
                Ballon2.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/Ballon/" + ObjectColor.ToString(), typeof(Sprite)) as Sprite;
            }
            else if (i == 2)
            {
                Ballon3.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/Ballon/" + ObjectColor.ToString(), typeof(Sprite)) as Sprite;
            }
            else if (i == 3)
            {
                Ballon4.GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/Ballon/" + ObjectColor.ToString(), typeof(Sprite)) as Sprite;
            }
        }

        if (PlayerPrefs.GetInt("MatchHintForScratchCard", 0) == 0)
        {
            HelpObject = ParticleSpawner.ParticlePool.Spawn("HelpClick");
            HelpObject.transform.Find("hand_click").GetComponent<Animator>().enabled = false;
            HelpObject.GetComponent<RectTransform>().localScale = Vector3.one;

            if (Ballon1.GetComponent<Image>().sprite.name == "0")
            {
                HelpObject.SetParent(Ballon1.transform);
            }
            else if (Ballon2.GetComponent<Image>().sprite.name == "0")
            {
                HelpObject.SetParent(Ballon2.transform);
            }
            else if (Ballon3.GetComponent<Image>().sprite.name == "0")
            {
                HelpObject.SetParent(Ballon3.transform);
            }
            else if (Ballon4.GetComponent<Image>().sprite.name == "0")
            {
                HelpObject.SetParent(Ballon4.transform);
            }
            // The hand stays hidden until ShowHelp places it one second later, while the balloons
            // are rising.
            HelpObject.gameObject.transform.Find("hand_click").gameObject.SetActive(false);
            StartCoroutine(ShowHelp());
        }
    }
    /// <summary>
    /// Places the hand with a per-balloon offset on the first balloon named "0", then shows it and
    /// triggers its "ClickHint" animation.
    /// </summary>
    IEnumerator ShowHelp()
    {
        yield return new WaitForSeconds(1f);
        if (Ballon1.GetComponent<Image>().sprite.name == "0")
        {
            HelpObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(25, -34, 0);
        }
        else if (Ballon2.GetComponent<Image>().sprite.name == "0")
        {
            HelpObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(32, -25, 0);
        }
        else if (Ballon3.GetComponent<Image>().sprite.name == "0")
        {
            HelpObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(25, -36, 0);
        }
        else if (Ballon4.GetComponent<Image>().sprite.name == "0")
        {
            HelpObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(25, -24, 0);
        }
        HelpObject.gameObject.transform.Find("hand_click").gameObject.SetActive(true);
        HelpObject.transform.Find("hand_click").GetComponent<Animator>().enabled = true;
        HelpObject.transform.Find("hand_click").GetComponent<Animator>().SetTrigger("ClickHint");
    }
    /// <summary>
    /// Integer range that excludes count, so it returns 0 to count − 1.
    /// </summary>
    int GetRandomNo(int count)
    {
        return Random.Range(0, count);
    }
    /// <summary>
    /// Tests a touch against the balloons with a zero-length 2D raycast, which returns the collider
    /// under the point. If the hit balloon's sprite name equals the ObjectColor number, it counts
    /// as a correct pop: auto-pop reset, hint finished, collider off so it cannot pop twice, splash
    /// chosen by the number after '_' in its name (Ballon3_3 gives 3), and a blast with the color
    /// word.
    /// </summary>
    IEnumerator TapOnBallon(Vector3 mouseposition, int fingerId)
    {
        if (InputController.canInput)
        {
            mouseposition.z = 0;
            ray = (Vector2)Camera.main.ScreenToWorldPoint(
        new Vector2(mouseposition.x, mouseposition.y));
            hit = Physics2D.Raycast(ray, Vector2.zero);
            ReturnBallon = ReturnClickedBallon(hit, mouseposition, fingerId);
            if (ReturnBallon != null && ReturnBallon.GetComponent<Image>().sprite.name == ObjectColor.ToString())
            {

                CancelInvoke("BlastAllBallon");
                StartCoroutine(BallonGoesUp());
                // Finishing the hint stores it as done and sets the next color to 1, green,
                // because the red help round left the stored index at 0.
                if (PlayerPrefs.GetInt("MatchHintForScratchCard", 0) == 0 && HelpObject != null)
                {
                    PlayerPrefs.SetInt("MatchHintForScratchCard", 1);
                    PlayerPrefs.SetInt("Color", 1);
                    Destroy(HelpObject.gameObject);
                }
                ReturnBallon.GetComponent<CircleCollider2D>().enabled = false;
                string[] name = ReturnBallon.name.Split('_');
                SetSplashImage(ReturnBallon.GetComponent<Image>().sprite.name, int.Parse(name[1]));
                OnBalloonBlast(ObjectColor, false, ReturnBallon);

            }

        }
        yield return null;
    }
    /// <summary>
    /// Frees the finger lock when the touch that hit a balloon ends; other fingers leave it set.
    /// </summary>
    IEnumerator TapUpOnBallon(Vector3 mouseposition, int fingerId)
    {
        if (ReturnBallon != null && targetFingerId == fingerId)
        {
            targetFingerId = -1;
            yield return new WaitForSeconds(0f);
        }
    }

    /// <summary>
    /// Invoke target, needed because IdleBlastBallon is a coroutine.
    /// </summary>
    void BlastAllBallon()
    {
        StartCoroutine(IdleBlastBallon());
    }
    /// <summary>
    /// Ends the balloon round. It finishes the hint if still pending and pops the remaining
    /// balloons, then runs the celebration: lion jump, music cue, picture fade with a 1.2 pulse,
    /// header back at 40, rabbit with board and header animation. After about 3.9 s plus the
    /// blasts, the Next button slides to −275.
    /// </summary>
    IEnumerator IdleBlastBallon()
    {
        if (PlayerPrefs.GetInt("MatchHintForScratchCard", 0) == 0 && HelpObject != null)
        {
            PlayerPrefs.SetInt("MatchHintForScratchCard", 1);
            PlayerPrefs.SetInt("Color", 1);
            Destroy(HelpObject.gameObject);
        }
        yield return StartCoroutine(RemainingBallonBlast());
        // Reset here so the next balloon round counts pops from zero.
        UserBlastCount = 0;
        if (GamePlay_Lion.Instance.gameObject.activeInHierarchy)
            GamePlay_Lion.Instance.HappyJump();
        BgmusicChange.DoFadeBg = true;
        StartCoroutine(BgmusicChange.instance.TaskComplete(false));
        PaintImage.GetComponent<Animator>().enabled = false;
        PaintImage.GetComponent<Image>().DOFade(0f, 1f);
        PaintImage.transform.DOScale(1.2f, 0.5f);
        yield return new WaitForSeconds(0.5f);
        PaintImage.transform.DOScale(1f, 0.5f);
        ImageHeader.transform.GetComponent<RectTransform>().DOAnchorPosY(40f, 1f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine(RabbitMoving.instance.RabbitEnterWithBoard());
        yield return new WaitForSeconds(0.5f);
        ImageHeader.transform.Find("Text-Title").gameObject.GetComponent<Animator>().enabled = true;
        ImageHeader.transform.Find("Text-Title").gameObject.GetComponent<Animator>().SetTrigger("HeaderAnim");
        yield return new WaitForSeconds(1.5f);
        CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
        yield return new WaitForSeconds(0.7f);
        NxtBtn.transform.DOLocalMoveY(-275, 0.45f, true).SetEase(Ease.Linear).OnComplete(delegate {
            NxtBtn.GetComponent<Animator>().SetTrigger("NextHighlight");

        });
    }

    /// <summary>
    /// Pops each balloon still shown, 0.5 s apart, and speaks the color word only on the first
    /// blast. Balloons the player already popped have their image disabled by SplashImage and are
    /// skipped. Example: if the player popped 1 and 3, balloons 2 and 4 blast over 1 s. When all
    /// four were tapped, the 0.2 s call from BallonGoesUp comes after the 0.1 s SplashImage delay,
    /// so nothing is blasted.
    /// </summary>
    IEnumerator RemainingBallonBlast()
    {
        InputController.Instance.DisableInputForDelay(2.5f);
        bool playedOnce = false;
        if (Ballon1.GetComponent<Image>().enabled)
        {
            OnBalloonBlast(ObjectColor, playedOnce, Ballon1);
            playedOnce = true;
            SetSplashImage(Ballon1.GetComponent<Image>().sprite.name, 1);
            yield return new WaitForSeconds(0.5f);
        }
        if (Ballon2.GetComponent<Image>().enabled)
        {
            OnBalloonBlast(ObjectColor, playedOnce, Ballon2);
            playedOnce = true;
            SetSplashImage(Ballon2.GetComponent<Image>().sprite.name, 2);
            yield return new WaitForSeconds(0.5f);
        }
        if (Ballon3.GetComponent<Image>().enabled)
        {
            OnBalloonBlast(ObjectColor, playedOnce, Ballon3);
            playedOnce = true;
            SetSplashImage(Ballon3.GetComponent<Image>().sprite.name, 3);
            yield return new WaitForSeconds(0.5f);
        }
        if (Ballon4.GetComponent<Image>().enabled)
        {
            OnBalloonBlast(ObjectColor, playedOnce, Ballon4);
            playedOnce = true;
            SetSplashImage(Ballon4.GetComponent<Image>().sprite.name, 4);
            yield return new WaitForSeconds(0.5f);
        }
        InputController.Instance.DisableInputForDelay(2.5f);
    }

    /// <summary>
    /// Maps a zero-based color to its voice clip and its blast and splash particle names, and
    /// starts both effects on the balloon. An index outside 0–10 does nothing. PlayedSound set to
    /// true suppresses the voice, so a chain of blasts says the color once.
    /// </summary>
    void OnBalloonBlast(int ObjectColor, bool PlayedSound, GameObject Ballon)
    {
        AudioClip ObjectClip = null;        
        switch (ObjectColor)
        {
            case 0:
                ObjectClip = FillColorSounds.instance.Red;
                StartCoroutine(GanerateBlastParticle("balloon_blast_red", Ballon));
                StartCoroutine(GanerateSplashParticle("balloon_clr_splash_red", Ballon));
                break;
            case 1:
                ObjectClip = FillColorSounds.instance.Green;
                StartCoroutine(GanerateBlastParticle("balloon_blast_green", Ballon));
                StartCoroutine(GanerateSplashParticle("balloon_clr_splash_green", Ballon));
                break;
            case 2:
                ObjectClip = FillColorSounds.instance.Yellow;
                StartCoroutine(GanerateBlastParticle("balloon_blast_yellow", Ballon));
                StartCoroutine(GanerateSplashParticle("balloon_clr_splash_yellow", Ballon));
                break;
            case 3:
                ObjectClip = FillColorSounds.instance.Blue;
                StartCoroutine(GanerateBlastParticle("balloon_blast_blue", Ballon));
                StartCoroutine(GanerateSplashParticle("balloon_clr_splash_blue", Ballon));
                break;
            case 4:
                ObjectClip = FillColorSounds.instance.Orange;
                StartCoroutine(GanerateBlastParticle("balloon_blast_orange", Ballon));
                StartCoroutine(GanerateSplashParticle("balloon_clr_splash_orange", Ballon));
                break;
            case 5:
                ObjectClip = FillColorSounds.instance.Purple;
                StartCoroutine(GanerateBlastParticle("balloon_blast_parpal", Ballon));
                StartCoroutine(GanerateSplashParticle("balloon_clr_splash_purple", Ballon));
                break;
            case 6:
                ObjectClip = FillColorSounds.instance.Pink;
                StartCoroutine(GanerateBlastParticle("balloon_blast_pink", Ballon));
                StartCoroutine(GanerateSplashParticle("balloon_clr_splash_pink", Ballon));
                break;
            case 7:
                ObjectClip = FillColorSounds.instance.Brown;
                StartCoroutine(GanerateBlastParticle("balloon_blast_brown", Ballon));
                StartCoroutine(GanerateSplashParticle("balloon_clr_splash_brown", Ballon));
                break;
            case 8:
                ObjectClip = FillColorSounds.instance.White;
                StartCoroutine(GanerateBlastParticle("balloon_blast_white", Ballon));
                StartCoroutine(GanerateSplashParticle("balloon_clr_splash_white", Ballon));
                break;
            case 9:
                ObjectClip = FillColorSounds.instance.Black;
                StartCoroutine(GanerateBlastParticle("balloon_blast_black", Ballon));
                StartCoroutine(GanerateSplashParticle("balloon_clr_splash_black", Ballon));
                break;
            case 10:
                ObjectClip = FillColorSounds.instance.Gray;
                StartCoroutine(GanerateBlastParticle("balloon_blast_gray", Ballon));
                StartCoroutine(GanerateSplashParticle("balloon_clr_splash_gray", Ballon));
                break;
        }

        if (ObjectClip != null && !PlayedSound)
        {
            StartCoroutine(PlayClip(ObjectClip));
        }
    }

    /// <summary>
    /// The splash particle lives for 1 s on the balloon and is then destroyed.
    /// </summary>
    IEnumerator GanerateSplashParticle(string ParticleName, GameObject Ballon)
    {
        Transform SplashParticle = ParticleSpawner.ParticlePool.Spawn(ParticleName);
        SplashParticle.SetParent(Ballon.transform);
        SplashParticle.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        SplashParticle.GetComponent<RectTransform>().localScale = Vector3.one;
        yield return new WaitForSeconds(1f);
        if (SplashParticle != null)
        {
            Destroy(SplashParticle.gameObject);
        }
    }
    /// <summary>
    /// Pop effect. With IsDisable left false the body always runs; when it is true, the body runs
    /// only while input is allowed and blocks input for 0.2 s. BlastCount picks pop sounds 1, 2 and
    /// 3, and reuses 1 from the fourth pop on. The balloon turns transparent at once, the blast
    /// particle plays for 0.7 s, then alpha returns to 1, by which time SplashImage has hidden the
    /// balloon image.
    /// </summary>
    IEnumerator GanerateBlastParticle(string Particle, GameObject Ballon, bool IsDisable = false)
    {
        if(InputController.canInput || IsDisable==false)
        {
            if(IsDisable==true)
            InputController.Instance.DisableInputForDelay(0.2f);
            BlastCount++;
            switch (BlastCount)
            {
                case 1:
                    StartCoroutine(PlayClip(BallonBlastSound1));
                    break;
                case 2:
                    StartCoroutine(PlayClip(BallonBlastSound2));
                    break;
                case 3:
                    StartCoroutine(PlayClip(BallonBlastSound3));
                    break;
                default:
                    StartCoroutine(PlayClip(BallonBlastSound1));
                    break;
            }

            Ballon.GetComponent<Image>().DOFade(0, 0);
            Transform BlastParticle = ParticleSpawner.ParticlePool.Spawn(Particle);
            BlastParticle.SetParent(Ballon.transform);
            BlastParticle.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
            BlastParticle.GetComponent<RectTransform>().localScale = Vector3.one;
            Ballon.GetComponent<CircleCollider2D>().enabled = false;
            yield return new WaitForSeconds(0.7f);
            Ballon.GetComponent<Image>().DOFade(1, 0);
            if (BlastParticle != null)
            {
                Destroy(BlastParticle.gameObject);
            }
        }
     
    }

    /// <summary>
    /// Routes to the balloon's own splash coroutine; numbers other than 1–4 do nothing.
    /// </summary>
    void SetSplashImage(string Name, int BalloonNum)
    {
        switch (BalloonNum)
        {
            case 1:
                StartCoroutine(SplashImage1(Name));
                break;
            case 2:
                StartCoroutine(SplashImage2(Name));
                break;
            case 3:
                StartCoroutine(SplashImage3(Name));
                break;
            case 4:
                StartCoroutine(SplashImage4(Name));
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Shows balloon 1's splash: draws an unused variant and enables the splash image. After 0.1 s
    /// it fades in over 0.3 s with sprite "Splash Images/&lt;color&gt;-&lt;variant&gt;", then the
    /// balloon image and animator are hidden and the bob stops. The disabled balloon image is what
    /// RemainingBallonBlast checks.
    /// </summary>
    IEnumerator SplashImage1(string Name)
    {
        int no = GetRamdomSplash(SplashImagesInt.Count);
        Ballon1.transform.Find("Splash1").GetComponent<Image>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        Ballon1.transform.Find("Splash1").GetComponent<Image>().DOFade(1, 0.3f);
        Ballon1.transform.Find("Splash1").GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/Splash Images/" + Name + "-" + no.ToString(), typeof(Sprite)) as Sprite;
        Ballon1.transform.Find("Splash1").GetComponent<Image>().SetNativeSize();
        Ballon1.GetComponent<Image>().enabled = false;
        Ballon1.GetComponent<Animator>().enabled = false;
        Ballon1.transform.DOKill();
    }
    /// <summary>
    /// Same steps for balloon 2 and its "Splash2" child.
    /// </summary>
    IEnumerator SplashImage2(string Name)
    {
        int no = GetRamdomSplash(SplashImagesInt.Count);
        Ballon2.transform.Find("Splash2").GetComponent<Image>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        Ballon2.transform.Find("Splash2").GetComponent<Image>().DOFade(1, 0.3f);
        Ballon2.transform.Find("Splash2").GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/Splash Images/" + Name + "-" + no.ToString(), typeof(Sprite)) as Sprite;
        Ballon2.transform.Find("Splash2").GetComponent<Image>().SetNativeSize();
        Ballon2.GetComponent<Image>().enabled = false;
        Ballon2.GetComponent<Animator>().enabled = false;
        Ballon2.transform.DOKill();
    }

    /// <summary>
    /// Same steps for balloon 3 and its "Splash3" child.
    /// </summary>
    IEnumerator SplashImage3(string Name)
    {
        int no = GetRamdomSplash(SplashImagesInt.Count);
        Ballon3.transform.Find("Splash3").GetComponent<Image>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        Ballon3.transform.Find("Splash3").GetComponent<Image>().DOFade(1, 0.3f);
        Ballon3.transform.Find("Splash3").GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/Splash Images/" + Name + "-" + no.ToString(), typeof(Sprite)) as Sprite;
        Ballon3.transform.Find("Splash3").GetComponent<Image>().SetNativeSize();
        Ballon3.GetComponent<Image>().enabled = false;
        Ballon3.GetComponent<Animator>().enabled = false;
        Ballon3.transform.DOKill();
    }

    /// <summary>
    /// Same steps for balloon 4 and its "Splash4" child.
    /// </summary>
    IEnumerator SplashImage4(string Name)
    {
        int no = GetRamdomSplash(SplashImagesInt.Count);
        Ballon4.transform.Find("Splash4").GetComponent<Image>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        Ballon4.transform.Find("Splash4").GetComponent<Image>().DOFade(1, 0.3f);
        Ballon4.transform.Find("Splash4").GetComponent<Image>().sprite = Resources.Load("Textures/Mode-4/Splash Images/" + Name + "-" + no.ToString(), typeof(Sprite)) as Sprite;
        Ballon4.transform.Find("Splash4").GetComponent<Image>().SetNativeSize();
        Ballon4.GetComponent<Image>().enabled = false;
        Ballon4.GetComponent<Animator>().enabled = false;
        Ballon4.transform.DOKill();
    }

    /// <summary>
    /// Draws a variant and removes it from SplashImagesInt, so a round does not repeat a splash. A
    /// ListNo above 0 maps to index ListNo − 1: with {1,2,3,4}, ListNo 0 or 1 takes 1, 2 takes 2
    /// and 3 takes 3. The last entry is picked only once it is the only one left. An empty list
    /// makes Random.Range(0,0) return 0, and the index access throws.
    /// </summary>
    int GetRamdomSplash(int count)
    {
        int No = 0;
        int ListNo = Random.Range(0, count);
        if (ListNo > 0)
        {
            No = SplashImagesInt[ListNo - 1];
            SplashImagesInt.RemoveAt(ListNo - 1);
        }
        else
        {
            No = SplashImagesInt[ListNo];
            SplashImagesInt.RemoveAt(ListNo);
        }
        return No;
    }
    /// <summary>
    /// Spawns the whip particle on a balloon and plays the wrong-tap sound; the particle is not
    /// removed here.
    /// </summary>
    IEnumerator GenerateWhipParticle(GameObject Ballon)
    {
        Transform WhipParticle = ParticleSpawner.ParticlePool.Spawn("whip particle");
        StartCoroutine(PlayClip(WrongBallonTapSound));
        WhipParticle.SetParent(Ballon.transform);
        WhipParticle.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        WhipParticle.GetComponent<RectTransform>().localScale = Vector3.one;
        yield return null;
    }

    /// <summary>
    /// Returns the hit object and takes the finger lock whenever any collider is hit, not only a
    /// balloon of the right color.
    /// </summary>
    GameObject ReturnClickedBallon(RaycastHit2D hit, Vector3 _touch, int fingerId)
    {
        GameObject ReturnBallon = null;
        if (hit.collider != null)
        {
            targetFingerId = fingerId;
            ReturnBallon = hit.collider.gameObject;
        }

        return ReturnBallon;
    }

    /// <summary>
    /// Counts player pops: the first three trigger lion encouragement 1–3. The fourth ends the
    /// round with a blast call 0.2 s later; any other count re-arms the 5 s auto-pop.
    /// </summary>
    IEnumerator BallonGoesUp()
    {
        UserBlastCount++;
        if (UserBlastCount == 1)
        {
            GamePlay_Lion.Instance.MotivateAnimation(1);
        }
        else if (UserBlastCount == 2)
        {
            GamePlay_Lion.Instance.MotivateAnimation(2);
        }
        else if (UserBlastCount == 3)
        {
            GamePlay_Lion.Instance.MotivateAnimation(3);
        }
        if (UserBlastCount == 4)
        {
            CancelInvoke("BlastAllBallon");
            Invoke("BlastAllBallon", 0.2f);
        }
        else
        {
            Invoke("BlastAllBallon", 5f);
        }
        yield return new WaitForSeconds(0f);
    }
    /// <summary>
    /// Finishes a round after Next is pressed. It first removes whichever reward overlay is already
    /// present (sticker, good job, gift or stamp) and re-enables this component, which the reward
    /// coroutines disabled. With no overlay present it adds to LevelCompleteCount instead. Then it
    /// either opens a reward screen by name or resets the board: splash list refilled, music and
    /// lion transition, balloons reset by NextCall, and LoadNewMain runs LoadData after 2.5 s.
    /// </summary>
    IEnumerator Next()
    {
        closeBtn.SetActive(false);
        CompletionCount++;
        Woodenbg.SetActive(false);

        // Overlays are found by name, which is why the reward coroutines strip "(Clone)" from
        // their instances.
        if (transform.Find("CollectSticker"))
        {
            GetComponent<ScratchCardEffectDemo>().enabled = true;
            Destroy(transform.Find("CollectSticker").gameObject);
        }
        else if (GoodJob)
        {   
            GetComponent<ScratchCardEffectDemo>().enabled = true;
   GoodJob.GetComponent<RectTransform>().DOAnchorPosX(-1400f, 3.2f).SetDelay(0.77f).OnComplete(delegate
            {
                Destroy(GoodJob.gameObject);
            });
            // The good job panel slides off and is destroyed when its tween ends, while the rabbit
            // moves on and the fireworks are removed.
            RabbitMoving.instance.rabbitNextCalling(0.7f);
            if (Firework != null)
            {
                Destroy(Firework.gameObject);
            }            
        }
        else if (transform.Find("GiftBox"))
        {
            GetComponent<ScratchCardEffectDemo>().enabled = true;
            ConstantData.isGiftBoxPressed = false;
            Destroy(transform.Find("GiftBox").gameObject);
            // Finishing the gift path resets CompletionCount.
            CompletionCount = 0; ;
        }
        else if (this.StampCollection != null)
        {
            GetComponent<ScratchCardEffectDemo>().enabled = true;
            Destroy(this.StampCollection);
            CompletionCount = 0;
        }
        else
        {
            GameUIController.Instance.LevelCompleteCount += 1;
        }

        // A result of -1 means no reward screen this time.
        int ScreenId = GameUIController.Instance.GetLevelCompleteScreen(GameUIController.GameModes.Painting);
        if (ScreenId != -1)
        {
            GameUIController.LevelCompleteScreens screenName = (GameUIController.LevelCompleteScreens)ScreenId;
            if (screenName == GameUIController.LevelCompleteScreens.good_job)
            {
                // Reward coroutines are started by name. Each finishes right after setting up its
                // panel, so these waits are short.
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
            // The fresh list gives the next balloon round all four splash variants again.
            SplashImagesInt = new List<int>() { 1, 2, 3, 4 };
            StartCoroutine(BgmusicChange.instance.StartPlayAgain());
            StartCoroutine(GamePlay_Lion.Instance.LionTransation());
            // Alpha goes back to 1 so the picture is visible once LoadData re-enables the image,
            // which is disabled below until then.
            PaintImage.GetComponent<Image>().DOFade(1, 0f);
            yield return new WaitForSeconds(0.7f);
            GameDataManager.Instance.Bg.SetTrigger("AnimGamePlayBg");
            Invoke("NextCall", 0f);
            PaintImage.GetComponent<Image>().enabled = false;
            Invoke("LoadNewMain", 2.5f);
        }
    }
    /// <summary>
    /// Disables this component, which stops Update, and shows the good job panel at x −92. After
    /// 0.5 s it spawns fireworks under the sibling sky image and keeps them in Firework, so Next
    /// and OnDisable can destroy them.
    /// </summary>
    public IEnumerator GoodJobScreen()
    {
        GetComponent<ScratchCardEffectDemo>().enabled = false;
        GoodJob = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/GoodJob"));
        GoodJob.transform.SetParent(transform);
        GoodJob.name = GoodJob.name.Replace("(Clone)", string.Empty);
        GoodJob.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-92f, 0, 0);
        GoodJob.GetComponent<RectTransform>().localScale = Vector3.one;
        yield return new WaitForSeconds(0.5f);
        Firework = ParticleSpawner.ParticlePool.Spawn("blast_color_fireworks");
        Firework.transform.SetParent(transform.parent.Find("GamePlayBg/Img-Sky"));
        Firework.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2f, -363, 180);
        Firework.GetComponent<RectTransform>().localScale = Vector3.one;
    }
    /// <summary>
    /// Disables this component and slides the sticker panel in from x 1200 over 1 s.
    /// </summary>
    public IEnumerator CollectStickersScreen()
    {
        GetComponent<ScratchCardEffectDemo>().enabled = false;
        GameObject StickerCollect = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/CollectSticker"));
        StickerCollect.transform.SetParent(transform);
        StickerCollect.name = StickerCollect.name.Replace("(Clone)", string.Empty);
        StickerCollect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1200f, 0, 0);
        StickerCollect.GetComponent<RectTransform>().localScale = Vector3.one;
        StickerCollect.transform.DOLocalMoveX(0, 1f);
        yield return new WaitForSeconds(0f);
    }
    /// <summary>
    /// Disables this component and adds the gift panel at anchored 0, tweened to local X 0 over 1
    /// s.
    /// </summary>
    public IEnumerator GiftScreen()
    {
        GetComponent<ScratchCardEffectDemo>().enabled = false;
        GameObject GiftCollection = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/GiftBox"));
        GiftCollection.transform.SetParent(transform);
        GiftCollection.name = GiftCollection.name.Replace("(Clone)", string.Empty);
        GiftCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        GiftCollection.GetComponent<RectTransform>().localScale = Vector3.one;
        GiftCollection.transform.DOLocalMoveX(0, 1f);
        yield return new WaitForSeconds(0f);
    }
    /// <summary>
    /// Disables this component and shows the stamp panel, kept in StampCollection, which OnClose
    /// and Next check.
    /// </summary>
    public IEnumerator StampScreen()
    {
        GetComponent<ScratchCardEffectDemo>().enabled = false;
        this.StampCollection = (GameObject)Instantiate(Resources.Load("Prefabs/ToysAndStickerCollection/StampCollect/StampCollection"));
        this.StampCollection.transform.SetParent(transform);
        this.StampCollection.name = this.StampCollection.name.Replace("(Clone)", string.Empty);
        this.StampCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        this.StampCollection.GetComponent<RectTransform>().localScale = Vector3.one;
        this.StampCollection.transform.DOLocalMoveX(0, 1f);
        yield return new WaitForSeconds(0f);
    }
    /// <summary>
    /// Puts the balloons back at their launch positions at full scale, with splash images hidden
    /// and transparent. The board then slides in from x 1500 to 70 over 2.5 s.
    /// </summary>
    void NextCall()
    {
        Ballon1.SetActive(true);
        Ballon1.transform.localScale = new Vector3(1f, 1f, 1f);
        Ballon1.GetComponent<Image>().enabled = true;
        Ballon1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-79, -500);
        Ballon1.transform.Find("Splash1").GetComponent<Image>().enabled = false;
        Ballon1.transform.Find("Splash1").GetComponent<Image>().DOFade(0, 0);
        Ballon2.SetActive(true);
        Ballon2.transform.localScale = new Vector3(1f, 1f, 1f);
        Ballon2.GetComponent<Image>().enabled = true;
        Ballon2.GetComponent<RectTransform>().anchoredPosition = new Vector2(239f, -500f);
        Ballon2.transform.Find("Splash2").GetComponent<Image>().enabled = false;
        Ballon2.transform.Find("Splash2").GetComponent<Image>().DOFade(0, 0);
        Ballon3.SetActive(true);
        Ballon3.transform.localScale = new Vector3(1f, 1f, 1f);
        Ballon3.GetComponent<Image>().enabled = true;
        Ballon3.GetComponent<RectTransform>().anchoredPosition = new Vector2(-79f, -500f);
        Ballon3.transform.Find("Splash3").GetComponent<Image>().enabled = false;
        Ballon3.transform.Find("Splash3").GetComponent<Image>().DOFade(0, 0);
        Ballon4.SetActive(true);
        Ballon4.transform.localScale = new Vector3(1f, 1f, 1f);
        Ballon4.GetComponent<Image>().enabled = true;
        Ballon4.GetComponent<RectTransform>().anchoredPosition = new Vector2(239f, -500f);
        Ballon4.transform.Find("Splash4").GetComponent<Image>().enabled = false;
        Ballon4.transform.Find("Splash4").GetComponent<Image>().DOFade(0, 0);
        Woodenbg.SetActive(true);
        Woodenbg.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1500, 0, 0);
        Woodenbg.transform.DOLocalMoveX(70, 2.5f, true).SetEase(Ease.Linear);
    }
    /// <summary>
    /// Invoke target, so LoadData can be delayed.
    /// </summary>
    void LoadNewMain()
    {
        StartCoroutine(LoadData());          
    }

    /// <summary>
    /// Stops and replays the AudioSource's assigned clip from its start.
    /// </summary>
    void CheckingSound()
    {
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Idle prompt that runs only while the player is not interacting. The lion animates and the
    /// voice alternates: the first call plays IBeliveInU, the second UcanDoIt.
    /// </summary>
    void LionMotivation()
    {
        if (!GamePlay_Lion.Instance.userIntract)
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
    }
    /// <summary>
    /// Plays a clip as a one-shot, so it overlaps others on the same AudioSource; nothing plays
    /// when sound is off. A non-zero Delay waits first, and the sound setting is checked before the
    /// wait, not after it.
    /// </summary>
    IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0)
    {
        if (AudioManager.Instance.isSoundEnabled)
        {
            if (Delay != 0)
            {
                yield return new WaitForSeconds(Delay);
                GetComponent<AudioSource>().PlayOneShot(CurrentClip);
            }
            else
                GetComponent<AudioSource>().PlayOneShot(CurrentClip);
        }

    }
    /// <summary>
    /// On regaining focus, resets pointer state and parks the brush, hidden, at anchored (206,
    /// −155). TargetObjectPosition is non-null only after the first drag.
    /// </summary>
    void OnApplicationFocus(bool status)
    {
        if (status)
        {
            GamePlay_Lion.Instance.userIntract = false;
            FingerID = -1;
            ismousepress = false;
            if (TargetObjectPosition != null)
            {
                TargetObjectPosition.GetComponent<RectTransform>().anchoredPosition = new Vector3(206, -155);
            }
            if (PaintParticle != null)
            {
                PaintParticle.SetActive(false);
                Brush.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Applies the same reset when the app is being paused.
    /// </summary>
    void OnApplicationPause(bool status)
    {
        if (status)
        {
            GamePlay_Lion.Instance.userIntract = false;
            FingerID = -1;
            ismousepress = false;
            if (TargetObjectPosition != null)
            {
                TargetObjectPosition.GetComponent<RectTransform>().anchoredPosition = new Vector3(206, -155);
            }
            if (PaintParticle != null)
            {
                PaintParticle.SetActive(false);
                Brush.SetActive(false);
            }
        }
    }
}
