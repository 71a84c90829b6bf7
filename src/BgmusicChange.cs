/*
 * Swaps and cross-fades the looping background clip on one AudioSource as the game moves between
 * menu, gameplay, toy and sticker, stamp and task-complete screens. It also starts or stops that
 * clip when the music setting changes. Every transition is a coroutine that tweens the shared
 * static BgSource volume down to 0.3 with DOTween, waits, sets a new clip, plays it and tweens the
 * volume back up. Apart from startGamePlayMusic, callers must start these coroutines themselves
 * with StartCoroutine. Each transition does nothing while AudioManager reports music disabled, and
 * BgSource and MainScreen are only set in Start, so no transition may run before it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BgmusicChange : MonoBehaviour
{

    //it is the audio source of the main camera 
    public static AudioSource BgSource;

    /// <summary>
    /// Set to the first instance that wakes; later copies leave it unchanged and are not destroyed.
    /// </summary>
    public static BgmusicChange   instance;

    //it is the object when the game is first loaded
    GameObject MainScreen;

    //one time fade effect when the game is function completed like coloring,painting
    public static bool DoFadeBg=false;

    //it is the object to handle bg music

    [Header ("BGAudio :")]
    public AudioClip Bg1;
    public AudioClip GamePlayBg1;
    public AudioClip ToyAndStickerBgMusic;
    public AudioClip TaskCompleteBg1;
    public AudioClip TaskCompleteBg234;

    private void Awake()
    {

        if (instance == null)
        {
            //if not, set instance to this
            instance = this;
        }
    }




    void Start()
    {
      // Caches the AudioSource on this same object; MainScreen must be a direct child of this
      // object's parent named exactly MainScreen, or Find returns null and reading gameObject
      // throws.
      BgSource=  this.transform.GetComponent<AudioSource>();
      MainScreen = this.transform.parent.Find("MainScreen").gameObject;
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the handler attached only while
        // this object is active; reading AudioManager.Instance creates an AudioManager
        // object if none is in the scene.
        AudioManager.Instance.OnMusicStatusChangedEvent += AudioManager_OnMusicStatusChangedEvent;
    }

    void OnDisable()
    {
        AudioManager.Instance.OnMusicStatusChangedEvent -= AudioManager_OnMusicStatusChangedEvent;

    }

    void AudioManager_OnMusicStatusChangedEvent(bool obj)
    {

        // The event argument is ignored; the current isMusicEnabled flag decides whether the
        // source restarts its clip from the beginning or stops.
        if (AudioManager.Instance.isMusicEnabled)
        {
            BgSource.PlayDelayed(0f);
            transform.GetComponent<AudioSource>().Play();
        }
        else
        {
            BgSource.Stop();
            transform.GetComponent<AudioSource>().Stop();
        }
    }

    public void startGamePlayMusic()
    {
        StartCoroutine(ChangeToGamePlayMusic());
    }

    IEnumerator  ChangeToGamePlayMusic()
    {
        if (AudioManager.Instance.isMusicEnabled)
        {

            // we fade out the currrent bg music  source with in 1.1f
          BgSource.DOFade (0.3f, 1.1f).SetEase(Ease.InCubic);
          // The wait is 0.1 s shorter than the 1.1 s fade, so the clip is swapped just before the
          // volume reaches 0.3 and the new clip starts quietly.
          yield  return new WaitForSeconds(1f);


            //then we change the  clip and set new volume with in 0.9f 
            BgSource.clip = GamePlayBg1;
            BgSource.Play();
           

            // Gameplay music settles at 0.7, lower than the full volume used for task-complete and
            // menu music.
            BgSource.DOFade (0.7f, 0.9f).SetEase(Ease.InCubic);

        }
    }

    //it is the function call when a game is completed  that is painting,dressing,etc
    public IEnumerator TaskComplete(bool Mode=false)
    {
        if (AudioManager.Instance.isMusicEnabled)
        {
            // we fade out the currrent bg music  source with in 1.1f
            BgSource.DOFade(0.3f, 1.1f).SetEase(Ease.InCubic);
            yield return new WaitForSeconds(1f);


            //then we change the  clip and set new volume with in 0.9f 
            if (Mode)
            {
                // Mode true selects TaskCompleteBg1; the default false selects TaskCompleteBg234,
                // the same clip TaskComplete23 uses.
                BgSource.clip = TaskCompleteBg1;

            }
            else
            {
                BgSource.clip = TaskCompleteBg234;
            }
            BgSource.loop = true;
            BgSource.Play();
            // DoFadeBg is a one-shot flag: when true the new clip stays at volume 0.3 and the flag
            // is cleared, so the next task-complete fades up to 1 as usual.
            if (DoFadeBg)
            {
                BgSource.DOFade(0.3f, 0.9f).SetEase(Ease.InCubic);
                DoFadeBg = false;
            }
            else
            {
                BgSource.DOFade(1f, 0.9f).SetEase(Ease.InCubic);
            }
        }
    }

    //rest view of the task complete  
    public IEnumerator TaskComplete23()
    {
        if (AudioManager.Instance.isMusicEnabled)
        {
            // we fade out the currrent bg music  source with in 1.1f
            BgSource.DOFade(0.3f, 1.1f).SetEase(Ease.InCubic);
            yield return new WaitForSeconds(1f);


            //then we change the  clip and set new volume with in 0.9f 
            BgSource.clip = TaskCompleteBg234;
            BgSource.loop = true;
            BgSource.Play();

            BgSource.DOFade(1f, 0.9f).SetEase(Ease.InCubic);
        }
    }


    //it is function call when's we are the bg music for toy and sticker 
    public IEnumerator ToyStickerBgMusic()
    {
        if (AudioManager.Instance.isMusicEnabled)
        {
            // we fade out the currrent bg music  source with in 1.1f
            BgSource.DOFade(0.3f, 1.1f).SetEase(Ease.InCubic);
            // The wait is 0.8 s and the source is stopped before the swap, so the old clip cuts
            // off partway through the 1.1 s fade-out instead of at its end.
            yield return new WaitForSeconds(0.8f);
            BgSource.Stop();

            //then we change the  clip and set new volume with in 0.9f 
            BgSource.clip = ToyAndStickerBgMusic;
            BgSource.loop = true;
            BgSource.Play();

            BgSource.DOFade(0.8f, 0.9f).SetEase(Ease.InCubic);
        }
    }

       //it is function call when's we are the bg music for stamp 
    public IEnumerator StampBgMusic()
    {
        if (AudioManager.Instance.isMusicEnabled)
        {
            // we fade out the currrent bg music  source with in 1.1f
            BgSource.DOFade(0.3f, 1.1f).SetEase(Ease.InCubic);
            // Same stop-then-swap pattern as ToyStickerBgMusic, but it returns to the menu clip
            // Bg1 at 0.8 volume.
            yield return new WaitForSeconds(0.8f);
            BgSource.Stop();

            //then we change the  clip and set new volume with in 0.9f 
            BgSource.clip = Bg1;
            BgSource.loop = true;
            BgSource.Play();

            BgSource.DOFade(0.8f, 0.9f).SetEase(Ease.InCubic);
        }
    }

    public IEnumerator MainMenuMusic()
    {
        if (AudioManager.Instance.isMusicEnabled)
        {
            // we fade out the currrent bg music  source with in 0.6f
            BgSource.DOFade (0.3f, 0.6f).SetEase(Ease.InCubic);
            // The menu transition is quicker: a 0.6 s fade-out, the clip swapped after 0.4 s, then
            // a 1 s fade up to full volume.
            yield return new WaitForSeconds(0.4f);
      
            BgSource.clip = Bg1;
         
            BgSource.loop = true;
            BgSource.Play();
            BgSource.DOFade (1f, 1f).SetEase(Ease.InCubic);
        } 
    }
    public IEnumerator StartPlayAgain()
    {
        // The 0.3 s delay comes before the music check, so the setting is read after the delay.
        yield return new WaitForSeconds(0.3f);
        if (AudioManager.Instance.isMusicEnabled)
        {
            // When MainScreen is inactive the gameplay transition runs; when it is active, Bg1
            // fades back in at 0.8 after a 0.9 s fade-out.
            if (MainScreen.activeSelf==false)
            {

                startGamePlayMusic();
            }
            else
            {
                BgSource.DOFade (0.3f, 0.9f).SetEase(Ease.InCubic);
                yield return new WaitForSeconds(0.8f);

                BgSource.clip = Bg1;

                BgSource.loop = true;
                BgSource.Play();
                BgSource.DOFade (0.8f, 0.8f).SetEase(Ease.InCubic);


            }
        }

    }

    public void AnyBtnClick (int MusicNum)
    {
    }
}
