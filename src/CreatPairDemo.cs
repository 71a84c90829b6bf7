/*
 * Runs one colour-pair matching round on a UI board and deals new rounds. Three object sprites
 * with distinct object ids and distinct colour ids go into an upper panel in order and into a
 * lower panel in shuffled order, and the player drags a line from one circle to the circle with
 * the same object id. The pointer handlers keep the drag state in shared fields (Pointer_ID,
 * FirstBlockGameobject, SecondBlockGameobject, SecondGameobject, MyLine, IsMatch, MatchSprite),
 * and the highlight, match and wrong-match coroutines read and clear those same fields. The third
 * match starts BoardParticle, which brings in the Next button. OnNext then either shows a reward
 * screen chosen by GameUIController or clears the board with ResetData and deals again through
 * LoadData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class CreatPairDemo : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IPointerExitHandler, IPointerEnterHandler
{
	/// <summary>
	/// LineRenderer child of the circle where the current drag began. It is set back to null when
	/// the drag ends or matches, and OnDrag stops drawing while it is null.
	/// </summary>
	private GameObject MyLine;
	private GameObject Lion;
	/// <summary>
	/// closeBtn is shown when a deal finishes and hidden in Next. NxtBtn slides in after the third
	/// match. StampCollection and GoodJob keep the reward screens so that the next call to Next can
	/// find and remove them.
	/// </summary>
	private GameObject closeBtn, NxtBtn , StampCollection , GoodJob;
	/// <summary>
	/// FirstBlockGameobject is the circle where the drag started. SecondBlockGameobject is the
	/// circle compared against it in OnDrag. SecondGameobject is the circle last entered while
	/// pressed; it drives the wrong-match feedback and is cleared on exit.
	/// </summary>
	private GameObject FirstBlockGameobject, SecondBlockGameobject, SecondGameobject;
	/// <summary>
	/// HelpLine exists only after the one-time hint in LoadData. The GraphicRaycaster on
	/// CloseHandle is turned off while a drag is in progress and back on when the drag ends.
	/// </summary>
	private GameObject HelpLine , CloseHandle;
	private Transform Firework;
	/// <summary>
	/// PopUp_Present is the pooled popup shown after a match. HandClick is the pooled hand that
	/// goes with the hint line.
	/// </summary>
	private Transform PopUp_Present,HandClick;

	[HideInInspector]
	public Vector3 position;
	/// <summary>
	/// LionMotivationCount chooses between the two encouragement clips. MatchCount counts matches
	/// in the current round and goes back to 0 in BoardParticle after the third.
	/// </summary>
	private int LionMotivationCount , MatchCount;
	/// <summary>
	/// Static, so the value outlives this instance. Next adds one per round, and it returns to 0
	/// after a gift or stamp screen, or in OnClose while a stamp screen exists.
	/// </summary>
	private static int CompletionCount;
	/// <summary>
	/// Number of lower circles checked while looking for the hint partner, counting up to and
	/// including the partner.
	/// </summary>
	public int HelpCount;
	/// <summary>
	/// -1 means no pointer owns a drag. Any other value is the id of the only pointer whose events
	/// the drag handlers accept.
	/// </summary>
	private int Pointer_ID = -1;
	private List<Sprite> LoadImagesTop = new List<Sprite>();
	private List<Sprite> LoadImagesBottom = new List<Sprite>();
	/// <summary>
	/// LoadObject and LoadColor hold the ids already used in the current deal, so the three pairs
	/// never share an object id or a colour id.
	/// </summary>
	private List<int> LoadObject = new List<int>();
	private List<int> LoadColor = new List<int>();
	/// <summary>
	/// Sprites already paired. A circle whose object sprite is in this list ignores presses, enters
	/// and drags. The list is cleared on every deal.
	/// </summary>
	private List<Sprite> MatchSprite = new List<Sprite>();
	/// <summary>
	/// Static flag, set false by the first match of each round.
	/// </summary>
	public static bool isRabbitBoard = false;
	public bool isGameNexted;

	private Vector3 StartPoint, EndPoint;
	/// <summary>
	/// Set false while a drag owns the board. ResetPointerId sets it back to true together with
	/// Pointer_ID.
	/// </summary>
	bool domatchAgain = true;
	public Sprite DarkCircle;
	private Sprite First, Second;
	/// <summary>
	/// IsGameLoadFirst is false only until the first deal, which plays the longer intro.
	/// </summary>
	private bool InMousePressed, IsMatch, IsGameLoadFirst;
	/// <summary>
	/// The first instance to run Awake keeps this static reference. Later instances leave it
	/// unchanged.
	/// </summary>
	public static CreatPairDemo instance = null;
	#region ColorPairSounds..


	[Header("Sound - CreatePairMode :")]
	public AudioClip RightMatchSound;
	public AudioClip WrongMatchSound, WaveSound, IBeliveInU, UcanDoIt, LetterSelect , PopUpIn, PopUpOut , UdidItVoice , ThatWasAwesome;
	#endregion
	/// <summary>
	/// WaveCount counts celebration waves in the current burst. IsDelayCalled stops more than one
	/// ResetDanceCount from being started for the same burst.
	/// </summary>
	private int WaveCount;
	bool IsDelayCalled = true;
	/// <summary>
	/// A later instance does not replace an existing static instance, so instance keeps pointing at
	/// the first one.
	/// </summary>
	void Awake(){
		if (instance == null) {
			instance = this;		
		}
	}

	// Use this for initialization
	void Start ()
	{
		// These paths are relative to this object. The lion is looked up on the parent, so it is a
		// sibling of this board.
		CloseHandle = transform.Find ("GamePlayClose/Slider/Handle Slide Area/Handle").gameObject;
		NxtBtn = transform.Find ("GamePlayClose/NextButton").gameObject;
		closeBtn = transform.Find ("GamePlayClose/Slider").gameObject;
		Lion = transform.parent.Find ("GamePlay-Lion").gameObject;
		Lion.SetActive (true);
		// The deal runs as a coroutine because it waits a frame and later waits on timed delays.
		StartCoroutine (LoadData ());
	}
		
	/// <summary>
	/// Removes the fireworks that GoodJobScreen parented outside this object. Destroying the board
	/// in OnClose also reaches this method.
	/// </summary>
	void OnDisable(){
		if (Firework != null) {
			Destroy (Firework.gameObject);
		}
	}

	/// <summary>
	/// Builds three distinct object and colour sprites and assigns them to both panels. It then
	/// clears the working lists, shows the hint the first time it runs on a device, plays the intro
	/// and starts the encouragement timer. Next calls it again, through LoadNewMain, after
	/// ResetData has cleared the board.
	/// </summary>
	IEnumerator LoadData ()
	{
		// Waits until the end of the first frame before the panels are touched.
		yield return new WaitForEndOfFrame ();
		CloseHandle.GetComponent<GraphicRaycaster>().enabled=true;
		// tries does not limit the loop; only the count of top sprites does. Each pass picks a
		// random object id and colour id and skips the pass if either was already used. An object
		// id accepted just before a colour clash stays in LoadObject, so later passes do not pick
		// it again.
		for (int tries = 0; LoadImagesTop.Count < 3 ; tries++) {
			int Object = GetObject();
			if (!LoadObject.Contains (Object))
				LoadObject.Add (Object);
			else {
				// The decrement cancels the loop's increment, so a skipped pass leaves tries
				// unchanged.
				tries--;
				continue;
			}
			int Color = GetObjectColor ();
			if (!LoadColor.Contains (Color))
				LoadColor.Add (Color);
			else {
				tries--; continue;
			}

			// Both lists load the same path, "Object_Color_U". For example, object 12 with colour
			// 4 gives "Textures/Mode-5/Upper Images/12_4_U". Each object therefore appears once in
			// each row, and a match is found by comparing object ids.
			Sprite TopSprite = Resources.Load ("Textures/Mode-5/Upper Images/" + Object.ToString () + "_" + (Color).ToString () + "_U", typeof(Sprite)) as Sprite;
			Sprite BottomSprite = Resources.Load ("Textures/Mode-5/Upper Images/" + Object.ToString () + "_" + (Color).ToString () + "_U", typeof(Sprite)) as Sprite;

			// The Contains checks keep a sprite from being added twice. Together with the distinct
			// ids, each list ends with three different sprites.
			if (!LoadImagesTop.Contains (TopSprite))
				LoadImagesTop.Add (TopSprite);
			
			if (!LoadImagesBottom.Contains (BottomSprite))
				LoadImagesBottom.Add (BottomSprite);
		}

		// count indexes LoadImagesTop in child order, so the upper panel is expected to have
		// exactly three children, one for each loaded sprite.
		int count = 0;
		foreach (Transform child in transform.Find ("UpperObj-Panel").transform) {
			// The ring image is chosen by the colour field of the sprite name, so each ring
			// carries its object's colour. A ring sprite is named by that number alone, and
			// HighLight relies on this.
			int RingColor = GetRingColor (LoadImagesTop [count].name);
			// Sends the circle's animator back to Idle in case it is still showing a state from
			// the last round.
			child.Find ("CircleImage").GetComponent<Animator>().SetTrigger("Idle");
			child.Find ("CircleImage").GetComponent<Image> ().sprite = Resources.Load ("Textures/Mode-5/Rings/" + RingColor.ToString (), typeof(Sprite)) as Sprite;
			child.Find ("CircleImage").GetComponent<Image> ().SetNativeSize ();
			child.Find ("CircleImage/ChildElement").GetComponent<Image> ().sprite = LoadImagesTop [count];
			// The first field of the sprite name is the object id, and it selects a fixed size for
			// the object image. Id 1 is also rotated -45 degrees; ResetData turns it back before
			// the next deal so the rotation does not add up across rounds.
			string[] splitStr = child.Find ("CircleImage/ChildElement").GetComponent<Image> ().sprite.name.Split('_');
			if (splitStr [0] == "1") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (57f, 114f);
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().Rotate (0f, 0f, -45f);
			} else if (splitStr [0] == "2") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (100f, 105f);
			}
				else if (splitStr [0] == "3") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (80f, 108f);
			}
				else if (splitStr [0] == "4") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (108f, 97f);
			}
				else if (splitStr [0] == "5") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (85f, 112f);
			}
				else if (splitStr [0] == "6") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (170f, 115f);
			}
				else if (splitStr [0] == "7") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (104f, 88f);
			}
				else if (splitStr [0] == "8") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (85f, 110f);
			}
				else if (splitStr [0] == "9") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (100f, 100f);
			}
				else if (splitStr [0] == "10") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (114f, 110f);
			}
				else if (splitStr [0] == "11") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (100f, 88f);
			}
				else if (splitStr [0] == "12") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (126f, 150f);
			}
				else if (splitStr [0] == "13") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (109f, 106f);
			}
				else if (splitStr [0] == "14") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (120f, 63f);
			}
				else if (splitStr [0] == "15") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (93f, 88f);
			}
				else if (splitStr [0] == "16") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (150f, 120f);
			}
				else if (splitStr [0] == "17") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (107f, 93f);
			}
				else if (splitStr [0] == "18") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (76f, 96f);
			}
				else if (splitStr [0] == "19") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (82f, 112f);
			}
				else if (splitStr [0] == "20") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (140f, 130f);
			}
				else if (splitStr [0] == "21") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (91f, 106f);
			}
				else if (splitStr [0] == "22") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (93f, 99f);
			}
				else if (splitStr [0] == "23") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (133f, 170f);
			}
				else if (splitStr [0] == "24") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (91f, 107f);
			}
				else if (splitStr [0] == "25") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (109f, 85f);
			}
				else if (splitStr [0] == "26") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (94f, 121f);
			}
				else if (splitStr [0] == "27") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (86f, 104f);
			}
				else if (splitStr [0] == "28") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (123f, 69f);
			}
				else if (splitStr [0] == "29") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (111f, 81f);
			}
				else if (splitStr [0] == "30") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (131f, 100f);
			}
				else if (splitStr [0] == "31") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (107f, 104f);
			}
				else if (splitStr [0] == "32") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (112f, 116f);
			}
				else if (splitStr [0] == "33") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (119f, 90f);
			}
			// Moves on to the next top sprite for the next upper child.
			count++;
		}

		foreach (Transform child in transform.Find ("LowerObj-Panel").transform) {

			// Picks from the list that remains and removes the pick at the end of the body, so
			// each lower circle gets a different sprite. For example, with [A,B,C] a pick of 1
			// gives B and leaves [A,C]; a pick of 1 then gives C and leaves [A].
			int RandomIndex = Random.Range (0, LoadImagesBottom.Count);
			int RingColor = GetRingColor (LoadImagesBottom [RandomIndex].name);

			child.Find ("CircleImage").GetComponent<Animator>().SetTrigger("Idle");
			child.Find ("CircleImage").GetComponent<Image> ().sprite = Resources.Load ("Textures/Mode-5/Rings/" + RingColor.ToString (), typeof(Sprite)) as Sprite;
			child.Find ("CircleImage").GetComponent<Image> ().SetNativeSize ();
			child.Find ("CircleImage/ChildElement").GetComponent<Image> ().sprite = LoadImagesBottom [RandomIndex];
			string[] splitStr = child.Find ("CircleImage/ChildElement").GetComponent<Image> ().sprite.name.Split('_');
			if (splitStr [0] == "1") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (57f, 114f);
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().Rotate (0f, 0f, -45f);
			} else if (splitStr [0] == "2") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (100f, 105f);
			}
			else if (splitStr [0] == "3") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (80f, 108f);
			}
			else if (splitStr [0] == "4") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (108f, 97f);
			}
			else if (splitStr [0] == "5") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (85f, 112f);
			}
			else if (splitStr [0] == "6") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (170f, 115f);
			}
			else if (splitStr [0] == "7") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (104f, 88f);
			}
			else if (splitStr [0] == "8") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (85f, 110f);
			}
			else if (splitStr [0] == "9") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (100f, 100f);
			}
			else if (splitStr [0] == "10") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (114f, 110f);
			}
			else if (splitStr [0] == "11") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (100f, 88f);
			}
			else if (splitStr [0] == "12") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (126f, 150f);
			}
			else if (splitStr [0] == "13") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (109f, 106f);
			}
			else if (splitStr [0] == "14") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (120f, 63f);
			}
			else if (splitStr [0] == "15") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (93f, 88f);
			}
			else if (splitStr [0] == "16") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (150f, 120f);
			}
			else if (splitStr [0] == "17") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (107f, 93f);
			}
			else if (splitStr [0] == "18") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (76f, 96f);
			}
			else if (splitStr [0] == "19") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (82f, 112f);
			}
			else if (splitStr [0] == "20") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (140f, 130f);
			}
			else if (splitStr [0] == "21") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (91f, 106f);
			}
			else if (splitStr [0] == "22") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (93f, 99f);
			}
			else if (splitStr [0] == "23") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (133f, 170f);
			}
			else if (splitStr [0] == "24") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (91f, 107f);
			}
			else if (splitStr [0] == "25") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (109f, 85f);
			}
			else if (splitStr [0] == "26") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (94f, 121f);
			}
			else if (splitStr [0] == "27") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (86f, 104f);
			}
			else if (splitStr [0] == "28") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (123f, 69f);
			}
			else if (splitStr [0] == "29") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (111f, 81f);
			}
			else if (splitStr [0] == "30") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (131f, 100f);
			}
			else if (splitStr [0] == "31") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (107f, 104f);
			}
			else if (splitStr [0] == "32") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (112f, 116f);
			}
			else if (splitStr [0] == "33") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().sizeDelta = new Vector2 (119f, 90f);
			}
			// Removing the used sprite is what makes the lower row a shuffle of the upper one
			// rather than a random draw with repeats.
			LoadImagesBottom.RemoveAt (RandomIndex);
		}

		// All working lists are emptied so the next deal starts fresh. Clearing MatchSprite also
		// lets sprites from the last round be pressed again.
		LoadImagesTop.Clear ();
		LoadImagesBottom.Clear ();
		MatchSprite.Clear ();
		LoadObject.Clear ();
		LoadColor.Clear ();
		yield return new WaitForSeconds (0.2f);

		// The flag in PlayerPrefs is set before the hint is built, so the hint is shown only on
		// the first deal for a stored profile.
		if (PlayerPrefs.GetInt ("MatchHintCreatePairDemo", 0) == 0) {
			string Name = string.Empty;
			PlayerPrefs.SetInt ("MatchHintCreatePairDemo", 1);
			// The loop breaks after the first child, so only the first upper circle gets the hint
			// line and the hand.
			foreach (Transform child in transform.Find ("UpperObj-Panel").transform) {
				HelpLine = (GameObject)Instantiate(Resources.Load("Prefabs/GameplayPrefab/Mode5/LineNew"));
				HandClick = ParticleSpawner.ParticlePool.Spawn ("Hand_ClikObject");
				HelpLine.transform.SetParent (child.transform.Find ("CircleImage"));
				HelpLine.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0f, 0f, 0f);
				HandClick.SetParent (transform);
				// Name is the ring sprite name, which is the colour number. Because every pair has
				// its own colour, the lower circle with the same ring name holds the matching
				// object.
				Name = child.Find ("CircleImage").GetComponent<Image> ().sprite.name;
				HandClick.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
				break;
			}
			foreach (Transform child in transform.Find ("LowerObj-Panel").transform) {
				// Counts each lower circle checked until the partner is found.
				HelpCount++;
				if (child.Find ("CircleImage").GetComponent<Image> ().sprite.name == Name) {
					// The partner's world position becomes the end point of the hint line, with z
					// flattened to 0.
					position = child.Find ("CircleImage").gameObject.GetComponent<RectTransform> ().position;
					position.z = 0f;
					HelpLine.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
					HelpLine.GetComponent<LineRenderer> ().sortingOrder = 1;
					HelpLine.GetComponent<LineRenderer> ().SetPosition (1, position);
					break;
				}
			}
		}

		// The first deal waits 2.2 seconds and plays the spoken instruction, the lion's intro and
		// the rabbit's entry. Later deals wait 0.7 seconds and only bring the rabbit in.
		if (!IsGameLoadFirst) {
			IsGameLoadFirst = true;
			yield return new WaitForSeconds (2.2f);
			StartCoroutine (PlayClip(CreatePairSounds.instance.MatchColor));
			StartCoroutine(GamePlay_Lion.Instance.ShowingAlphabats (0f));
			StartCoroutine (RabbitBottomGamePlay.instance.RabbitBottomCreatePairEntry (0f));
		} else {
			yield return new WaitForSeconds (0.7f);
			StartCoroutine (RabbitBottomGamePlay.instance.RabbitBottomCreatePairEntry (1f));
		}

		closeBtn.SetActive (true);
		// LionMotivation first runs after 13 seconds and then every 14 seconds. OnPointerDown
		// restarts this timer, and BoardParticle and OnClose cancel it.
		InvokeRepeating ("LionMotivation", 13f, 14f);
		yield return null;
	}

	/// <summary>
	/// Reads the colour field, the second field of the sprite name. "1" to "7" map to themselves
	/// and any other value gives 8. For example, "12_4_U" gives 4 and "3_8_U" gives 8.
	/// </summary>
	int GetRingColor(string ObjectName)
	{
		string[] SplitString = ObjectName.Split ('_');
		if (SplitString [1] == "1")
			return 1;
		else if (SplitString [1] == "2")
			return 2;
		else if (SplitString [1] == "3")
			return 3;
		else if (SplitString [1] == "4")
			return 4;
		else if (SplitString [1] == "5")
			return 5;
		else if (SplitString [1] == "6")
			return 6;
		else if (SplitString [1] == "7")
			return 7;
		return 8;
	}

	/// <summary>
	/// The integer overload of Random.Range excludes its upper bound, so this returns 1 to 33, the
	/// same range as the size table and WriteText.
	/// </summary>
	int GetObject()
	{
		return Random.Range (1, 34);
	}

	/// <summary>
	/// Returns 1 to 8, the eight colours used by GetRingColor, PlayColorName and WriteText.
	/// </summary>
	int GetObjectColor()
	{
		return Random.Range (1, 9);
	}

	/// <summary>
	/// Starts a drag, but only when no pointer owns one, input is allowed and closing has not
	/// begun. It records the pressed circle, its sprite and its world position, then turns on that
	/// circle's line.
	/// </summary>
	public void OnPointerDown (PointerEventData data)
	{
		if (Pointer_ID == -1 && domatchAgain && InputController.canInput && !GamePlayCloseHandling.Instance.isCloseClicked) { 
			if (data.pointerCurrentRaycast.gameObject != null) {
				// Turns off the raycaster on the close handle so the slider does not respond while
				// a line is being drawn.
				CloseHandle.GetComponent<GraphicRaycaster>().enabled=false;
				GamePlay_Lion.Instance.userIntract = true;
				// Restarts the encouragement timer only if it is already running, so the next
				// prompt comes 13 seconds after this touch.
				if (IsInvoking ("LionMotivation")) {
					CancelInvoke ("LionMotivation");				
					InvokeRepeating ("LionMotivation", 13f, 14f);
				}
				// GetItemSprite returns null for anything not named CircleImage. The pressed
				// object is expected to be a circle that has a LineRenderer child.
				Sprite itemSprite = GetItemSprite (data.pointerCurrentRaycast.gameObject);
					if (!MatchSprite.Contains (itemSprite)) {
					CloseHandle.GetComponent<GraphicRaycaster>().enabled=false;
					Pointer_ID = data.pointerId;
					domatchAgain = false;
					// StartPoint is the world position of the pressed circle with z flattened. It
					// stays the fixed start of the line for the whole drag.
					StartPoint = data.pointerCurrentRaycast.gameObject.transform.GetComponent<RectTransform>().position;
						FirstBlockGameobject = data.pointerCurrentRaycast.gameObject;
						First = itemSprite;
						StartPoint.z = 0f;
						MyLine = data.pointerCurrentRaycast.gameObject.transform.Find ("LineRenderer").gameObject;
						MyLine.SetActive (true);
						// HighLight(true) speaks the ring's colour, plays the select sound and
						// triggers the selected animation.
						StartCoroutine (HighLight (true));
						InMousePressed = true;
						IsMatch = false;
					}
				}
			}
		}

	/// <summary>
	/// Gives hover feedback on a second circle. It acts only for the pointer that owns the drag,
	/// while it is pressed and no match has been made, and only for a circle that is neither the
	/// start circle nor already paired.
	/// </summary>
	public void OnPointerEnter (PointerEventData data)
	{
		if (Pointer_ID == data.pointerId && !IsMatch && !GamePlayCloseHandling.Instance.isCloseClicked) {
			if (data.pointerCurrentRaycast.gameObject != null && InMousePressed) {
				if (FirstBlockGameobject != data.pointerCurrentRaycast.gameObject) {
					// The entered object is expected to have a ChildElement child; its sprite is
					// the one checked against MatchSprite.
					if (!MatchSprite.Contains (data.pointerCurrentRaycast.gameObject.transform.Find ("ChildElement").GetComponent<Image> ().sprite)) {
						SecondGameobject = data.pointerCurrentRaycast.gameObject;
						StartCoroutine (LetterEnter ());
					}
				}
			}
		}
	}

	/// <summary>
	/// Follows the owning pointer. Over a circle other than the start circle, it compares object
	/// ids. After a match it draws a fixed line between the two circle centres and starts the match
	/// effects. Otherwise it stretches the line to the pointer.
	/// </summary>
	public void OnDrag (PointerEventData data)
	{
		if (Pointer_ID == data.pointerId && !IsMatch && MyLine != null && InputController.canInput && !GamePlayCloseHandling.Instance.isCloseClicked) {
			if (data.pointerCurrentRaycast.gameObject != null && FirstBlockGameobject != null) {
				if (FirstBlockGameobject != data.pointerCurrentRaycast.gameObject) {
					InMousePressed = true;
					// SecondBlock runs straight to its first yield, so Second and
					// SecondBlockGameobject are set before the next line.
					StartCoroutine (SecondBlock (data.pointerCurrentRaycast.gameObject));
					Second = GetItemSprite (data.pointerCurrentRaycast.gameObject);
					if (!MatchSprite.Contains (Second)) {
						CloseHandle.GetComponent<GraphicRaycaster>().enabled=false;
						SecondBlockGameobject = data.pointerCurrentRaycast.gameObject;
						// A match requires the same object id, the first field of the sprite name.
						// For example, "7_2_U" matches "7_2_U", but "7_2_U" does not match
						// "9_5_U". The Contains check on First stops a circle that is already
						// paired from pairing again.
						if (First != null && Second != null && !MatchSprite.Contains (First)) {
							string[] FirstSplit = First.name.Split ('_');
							string[] SecondSplit = Second.name.Split ('_');
							if (FirstSplit [0] == SecondSplit [0]) {
								MatchSprite.Add (First);
								MatchSprite.Add (Second);
								IsMatch = true;
							}
						}
					}
				}
			}
		
		// MatchCount decides the reaction. The first match removes the hint and brings in the
		// rabbit, the second plays the second lion animation, and the third also starts
		// BoardParticle.
		if (IsMatch) {
			MatchCount++;
			if (MatchCount == 3) {
				GamePlay_Lion.Instance.LionAnimationForCreatePair (3);
				StartCoroutine (BoardParticle ());
			}
			else
			if (MatchCount == 2) {
				GamePlay_Lion.Instance.LionAnimationForCreatePair (2);
			}
			else {
				// HelpLine is not null only after the one-time hint, and HandClick was spawned
				// together with it, so both are destroyed together.
				if (HelpLine != null) {
					Destroy (HelpLine.gameObject);
					Destroy (HandClick.gameObject);
				}
				
				GamePlay_Lion.Instance.LionAnimationForCreatePair (1);
				RabbitBottomGamePlay.instance.RabbitCreatePairRandomEntry ();
				isRabbitBoard = false;
			}
			CloseHandle.GetComponent<GraphicRaycaster>().enabled=true;
			// The end point snaps to the centre of the matched circle instead of the pointer
			// position.
			EndPoint = data.pointerCurrentRaycast.gameObject.GetComponent<RectTransform> ().position;
			EndPoint.z = 0f;
			DrawALine (StartPoint, EndPoint, true);
			
			// ChangeSprite runs while MyLine is still set. MyLine is then cleared so later drag
			// events do not move the finished line.
			ChangeSprite (FirstBlockGameobject, SecondBlockGameobject);
			MyLine = null;
			// Frees the board for the next drag. Because Pointer_ID is now -1, the OnPointerUp for
			// this same gesture skips its release branch.
			ResetPointerId ();
			InMousePressed = false;
			StartCoroutine (ShowPopUp (First, Second));
		} else {
			// Converts the pointer's screen position to world space with the main camera, so the
			// line end uses the same space as StartPoint.
			Vector3 mousePos = Camera.main.ScreenToWorldPoint (data.position);
			mousePos.z = 0f;
			EndPoint = mousePos;
			if (!MatchSprite.Contains (First)) {
				DrawALine (StartPoint, EndPoint, false);
			}
		}
		}
	}

	/// <summary>
	/// Clears IsMatch on every exit event. This is what resets the flag that a match set, before
	/// the next drag checks it.
	/// </summary>
	public void OnPointerExit (PointerEventData data)
	{
		IsMatch = false;
		if (SecondGameobject != null && !GamePlayCloseHandling.Instance.isCloseClicked) {
			if (FirstBlockGameobject != SecondGameobject) {
				if (InMousePressed)
					StartCoroutine (LetterExit ());
			}
		}
	}

	/// <summary>
	/// Frees the board for a new drag. Every path that ends a drag reaches this method.
	/// </summary>
	void ResetPointerId ()
	{
		Pointer_ID = -1;
		domatchAgain = true;
	}

	/// <summary>
	/// Ends a drag that did not match. The line is collapsed to zero length and hidden. If a second
	/// circle is still entered, a wrong match is played; otherwise only the start circle's
	/// highlight is released.
	/// </summary>
	public void OnPointerUp (PointerEventData data)
	{
		// Turns the close handle's raycaster back on for every pointer release, including releases
		// from pointers that do not own a drag.
		CloseHandle.GetComponent<GraphicRaycaster>().enabled=true;
		if (Pointer_ID == data.pointerId) {
			InMousePressed = false;
			GamePlay_Lion.Instance.userIntract = false;
			if (!IsMatch && MyLine != null) {
				MyLine.GetComponent<LineRenderer> ().SetPosition (0, new Vector3 (0f,0f, 0f));
				MyLine.GetComponent<LineRenderer> ().SetPosition (1, new Vector3 (0f, 0f, 0f));
				MyLine.SetActive (false);
				MyLine = null;
				if (FirstBlockGameobject != null && SecondGameobject != null) {
					StartCoroutine (MatchDone (false));
				} else {
					StartCoroutine (HighLight (false));
				}
			}
			ResetPointerId ();
			// Blocks input for 0.3 seconds so the release animations can start before the next
			// press.
			DisableInput ();
		}
	}

	/// <summary>
	/// Starts MatchDone(true) first. Its opening steps run at once and use the FirstBlockGameobject
	/// and SecondBlockGameobject fields, which in OnDrag's call are the same objects as these
	/// parameters. The rings then change to DarkCircle and the right_match marks are shown.
	/// </summary>
	void ChangeSprite (GameObject First, GameObject Second)
	{
		StartCoroutine (MatchDone (true));
		First.transform.Find ("select_ring").gameObject.SetActive (false);
		Second.transform.Find ("select_ring").gameObject.SetActive (false);
		First.transform.Find ("right_match").gameObject.SetActive (true);
		Second.transform.Find ("right_match").gameObject.SetActive (true);
		First.transform.GetComponent<Image> ().sprite = DarkCircle;
		Second.transform.GetComponent<Image> ().sprite = DarkCircle;
	}

	/// <summary>
	/// Records the sprite under the drag. It also records that object as SecondBlockGameobject, but
	/// only if it is an unpaired circle other than the start circle.
	/// </summary>
	IEnumerator SecondBlock (GameObject GameObject)
	{
		Second = GetItemSprite (GameObject);
		if (GameObject.name == "CircleImage") {
			if (FirstBlockGameobject != GameObject) {
				if(!MatchSprite.Contains (GameObject.transform.Find("ChildElement").GetComponent<Image>().sprite))
				SecondBlockGameobject = GameObject;
			}
		}
		yield return null;
	}

	/// <summary>
	/// Short input lock shared by OnPointerUp and OnApplicationFocus.
	/// </summary>
	void DisableInput () {
		InputController.Instance.DisableInputForDelay(0.3f);
	}


	//Pointer highlight...

	IEnumerator HighLight(bool Pressed) {
		// When pressed and the start circle is unpaired, speaks its colour and selects it.
		// Otherwise it plays the release animation, waits 0.3 seconds, returns the circle to Idle
		// and clears FirstBlockGameobject.
		if (Pressed && FirstBlockGameobject != null && !MatchSprite.Contains (FirstBlockGameobject.transform.Find ("ChildElement").GetComponent<Image> ().sprite)) {
			// The ring sprite's name is its colour number, set by LoadData. For example, ring "6"
			// speaks Blue.
			PlayColorName(FirstBlockGameobject.GetComponent<Image>().sprite.name);
			StartCoroutine (PlayClip(LetterSelect));
			FirstBlockGameobject.transform.GetComponent<Animator> ().SetTrigger ("LetterSelected");
		} else if (FirstBlockGameobject != null) {
			FirstBlockGameobject.transform.GetComponent<Animator> ().SetTrigger ("LetterRelease");
			yield return new WaitForSeconds (0.3f);
			FirstBlockGameobject.transform.GetComponent<Animator> ().SetTrigger ("Idle");
			FirstBlockGameobject = null;
		}
	}

	/// <summary>
	/// Parses the name as a number and plays the matching colour clip. The numbers follow the same
	/// colour order as WriteText. int.Parse throws on a name that is not a number, and the only
	/// caller passes it a ring sprite name.
	/// </summary>
	void PlayColorName(string Name){
		switch (int.Parse(Name)) {
		case 1:
			StartCoroutine (PlayClip(CreatePairSounds.instance.Yellow));
			break;
		case 2:
			StartCoroutine (PlayClip(CreatePairSounds.instance.Purple));
			break;
		case 3:
			StartCoroutine (PlayClip(CreatePairSounds.instance.Red));
			break;
		case 4:
			StartCoroutine (PlayClip(CreatePairSounds.instance.Orange));
			break;
		case 5:
			StartCoroutine (PlayClip(CreatePairSounds.instance.Brown));
			break;
		case 6:
			StartCoroutine (PlayClip(CreatePairSounds.instance.Blue));
			break;
		case 7:
			StartCoroutine (PlayClip(CreatePairSounds.instance.Green));
			break;
		case 8:
			StartCoroutine (PlayClip(CreatePairSounds.instance.Pink));
			break;
		}
	}

	/// <summary>
	/// For a match, both circles are selected, released and returned to Idle over 0.3 + 0.4 + 0.3 =
	/// 1.0 second. Their animators are then turned off and their scale and position reset, and all
	/// three circle references are cleared. A wrong match hands off to WrongMatch.
	/// </summary>
	IEnumerator MatchDone(bool match)
	{
		if (match) {
			StartCoroutine (PlayClip(LetterSelect));
			FirstBlockGameobject.transform.GetComponent<Animator> ().SetTrigger ("LetterSelected");
			SecondBlockGameobject.transform.GetComponent<Animator> ().SetTrigger ("LetterSelected");
			yield return new WaitForSeconds (0.3f);
			FirstBlockGameobject.transform.GetComponent<Animator> ().SetTrigger ("LetterRelease");
			SecondBlockGameobject.GetComponent<Animator> ().SetTrigger ("LetterRelease");
			yield return new WaitForSeconds (0.4f);
			FirstBlockGameobject.transform.GetComponent<Animator> ().SetTrigger ("Idle");
			SecondBlockGameobject.GetComponent<Animator> ().SetTrigger ("Idle");
			yield return new WaitForSeconds (0.3f);
			// The animators are turned off so the reset scale and position are not overwritten.
			// ResetData and WaveAnimTopObj turn them back on.
			SecondBlockGameobject.GetComponent<Animator> ().enabled = false;
			SecondBlockGameobject.transform.localScale = new Vector3(1f , 1f ,1f);
			SecondBlockGameobject.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0f, 0f, 0f);
			FirstBlockGameobject.GetComponent<Animator> ().enabled = false;
			FirstBlockGameobject.transform.localScale = new Vector3(1f , 1f ,1f);
			FirstBlockGameobject.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0f, 0f, 0f);
			FirstBlockGameobject = null;
			SecondBlockGameobject = null;
			SecondGameobject = null;
		} else {
			// The wrong-match sound and lion reaction start before the circle animations.
			GamePlay_Lion.Instance.WrongAnimationCall ();
			StartCoroutine (PlayClip(WrongMatchSound));
			yield return StartCoroutine (WrongMatch ());
		}
	}

	/// <summary>
	/// Plays the release and wrong-match animations on both circles, 0.3 seconds apart, then
	/// returns them to Idle and clears both references. It does nothing if either circle is already
	/// paired.
	/// </summary>
	IEnumerator WrongMatch()
	{
		if (!MatchSprite.Contains (FirstBlockGameobject.transform.Find ("ChildElement").GetComponent<Image> ().sprite) && !MatchSprite.Contains (SecondGameobject.transform.Find ("ChildElement").GetComponent<Image> ().sprite)) {
			FirstBlockGameobject.transform.GetComponent<Animator> ().SetTrigger ("LetterRelease");
			SecondGameobject.transform.GetComponent<Animator> ().SetTrigger ("LetterRelease");
			yield return new WaitForSeconds(0.3f);
			FirstBlockGameobject.transform.GetComponent<Animator> ().SetTrigger ("WrongMatch");
			if(SecondGameobject !=null)
				SecondGameobject.transform.GetComponent<Animator> ().SetTrigger ("WrongMatch");
			yield return new WaitForSeconds (0.3f);
			FirstBlockGameobject.transform.GetComponent<Animator> ().SetTrigger ("Idle");
			FirstBlockGameobject = null;
			if(SecondGameobject !=null)
			SecondGameobject.transform.GetComponent<Animator> ().SetTrigger ("Idle");
			SecondGameobject = null;
		}
	}

	IEnumerator LetterEnter() {
		// Plays the select sound and animation on the entered circle only while it is still set,
		// unpaired and pressed. Otherwise it only starts the empty Idle wait.
		if (SecondGameobject != null && !MatchSprite.Contains (SecondGameobject.transform.Find ("ChildElement").GetComponent<Image> ().sprite) && InMousePressed) {
			StartCoroutine (PlayClip(LetterSelect));
			SecondGameobject.transform.GetComponent<Animator> ().SetTrigger ("LetterSelected");
		} else {
			StartCoroutine (Idle ());
		}
		yield return null;
	}

	/// <summary>
	/// Only waits 0.3 seconds; it changes no state.
	/// </summary>
	IEnumerator Idle() {
		yield return new WaitForSeconds (0.3f);
	}

	/// <summary>
	/// Sends an unpaired circle that the pointer has left to its ReleaseInstance state and clears
	/// it, so a release after leaving does not count as a wrong match.
	/// </summary>
	IEnumerator LetterExit () {
		if (SecondGameobject != null) {
			if (!MatchSprite.Contains (SecondGameobject.transform.Find ("ChildElement").GetComponent<Image> ().sprite)) {
				SecondGameobject.transform.GetComponent<Animator> ().SetTrigger ("ReleaseInstance");
				SecondGameobject = null;
			}
		}
		yield return null;
	}

	/// <summary>
	/// Sets both ends of MyLine on the Default sorting layer at order 1. Both branches draw the
	/// same way; Match=true also sets IsMatch.
	/// </summary>
	void DrawALine (Vector3 StartPoint, Vector3 EndPoint , bool Match=false) {		
		if (Match) {
			IsMatch = true;
			MyLine.GetComponent<LineRenderer>().sortingLayerName = "Default";
			MyLine.GetComponent<LineRenderer>().sortingOrder = 1;
			MyLine.GetComponent<LineRenderer>().SetPosition (0, StartPoint);
			MyLine.GetComponent<LineRenderer>().SetPosition (1, EndPoint);
		} else {
			MyLine.GetComponent<LineRenderer>().sortingLayerName = "Default";
			MyLine.GetComponent<LineRenderer>().sortingOrder = 1;
			MyLine.GetComponent<LineRenderer>().SetPosition (0, StartPoint); 
			MyLine.GetComponent<LineRenderer>().SetPosition (1, EndPoint);
		}
	}

	/// <summary>
	/// Timeline from the match: PopUpIn is requested for 0.7 seconds and input is locked for 3.7
	/// seconds. At 0.8 seconds the popup is spawned and labelled, and PopUpOut is requested 2.3
	/// seconds later, at about 3.1 seconds. At 3.8 seconds the popup is destroyed.
	/// </summary>
	IEnumerator ShowPopUp(Sprite First, Sprite Second) {
		string[] SplitLetter = First.name.Split('_');
		StartCoroutine (PlayClip (PopUpIn, 0.7f));
		InputController.Instance.DisableInputForDelay(3.7f);
		yield return new WaitForSeconds (0.8f);
		PopUp_Present = ParticleSpawner.ParticlePool.Spawn ("ShowPopUp");
		PopUp_Present.Find ("girl/PopUpImage").GetComponent<Image> ().sprite = First;
		PopUp_Present.Find ("girl/PopUpImage").GetComponent<Image> ().SetNativeSize ();
		WriteText (First, PopUp_Present);
		PopUp_Present.transform.SetParent (transform);
		PopUp_Present.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (70f, 40f, 0f);
		PopUp_Present.GetComponent<RectTransform> ().localScale = Vector3.one;	
		// Object 1 gets the same -45 degree turn it has on the board.
		if (SplitLetter [0] == "1") {
			PopUp_Present.Find ("girl/PopUpImage").GetComponent<RectTransform> ().Rotate (0f, 0f, -45f);		
		}
		StartCoroutine (PlayClip (PopUpOut, 2.3f));

		yield return new WaitForSeconds (3f);
		if (PopUp_Present != null) {
			// The turn is reversed before the popup is destroyed.
			if (SplitLetter [0] == "1") {
				PopUp_Present.Find ("girl/PopUpImage").GetComponent<RectTransform> ().Rotate (0f, 0f, 45f);		
			}
			Destroy (PopUp_Present.gameObject);
		}
	}

	/// <summary>
	/// Builds the popup label from the colour name and the object name and speaks both, with the
	/// object clip 0.5 seconds after the colour clip. For example, a sprite named "5_3_U" shows
	/// "Red Ice Cream".
	/// </summary>
	void WriteText(Sprite ItemSprite , Transform PopUp) {
		// 1_1 , --> 1- Object , 1 -color
		string[] SplitText = ItemSprite.ToString ().Split ('_');
		string colorName = string.Empty;
		switch (int.Parse(SplitText [1])) {
		case 1:
			colorName = "Yellow";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Yellow));
			break;
		case 2:
			colorName = "Purple";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Purple));
			break;
		case 3:
			colorName = "Red";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Red));
			break;
		case 4:
			colorName = "Orange";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Orange));
			break;
		case 5:
			colorName = "Brown";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Brown));
			break;
		case 6:
			colorName = "Blue";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Blue));
			break;
		case 7:
			colorName = "Green";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Green));
			break;
		case 8:
			colorName = "Pink";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Pink));
			break;
		}
		// The object ids match the range of GetObject, 1 to 33. An id outside the cases leaves the
		// label text unchanged.
		switch (int.Parse(SplitText [0])) {
		case 1:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Flashlight";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Tourch, 0.5f));
			break;
		case 2:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Dart";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Dart, 0.5f));
			break;
		case 3:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Flower";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Flower,0.5f));
			break;
		case 4:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Stroller";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Stroller, 0.5f));
			break;
		case 5:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Ice Cream";
			StartCoroutine (PlayClip (CreatePairSounds.instance.IceCream, 0.5f));
			break;
		case 6:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Cycle";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Bicycle, 0.5f));
			break;
		case 7:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Key";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Key, 0.5f));
			break;
		case 8:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Book";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Book, 0.5f));
			break;
		case 9:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Pencil";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Pencil, 0.5f));
			break;
		case 10:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " T-Shirt";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Shirt, 0.5f));
			break;
		case 11:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Sock";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Socks, 0.5f));
			break;
		case 12:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Bathtub";
			StartCoroutine (PlayClip (CreatePairSounds.instance.BathTub, 0.5f));
			break;
		case 13:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " T-Shirt";
			StartCoroutine (PlayClip (CreatePairSounds.instance.TShirt, 0.5f));
			break;
		case 14:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Shoes";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Shoes, 0.5f));
			break;
		case 15:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Sharpner";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Sharpner, 0.5f));
			break;
		case 16:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Toothbrush";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Toothbrush, 0.5f));
			break;
		case 17:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Pant";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Pant, 0.5f));
			break;
		case 18:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Lock";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Lock, 0.5f));
			break;
		case 19:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Pot";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Vas, 0.5f));
			break;
		case 20:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Boat";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Boat, 0.5f));
			break;
		case 21:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Paintbrush";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Brush, 0.5f));
			break;
		case 22:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Bagpack";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Bag, 0.5f));
			break;
		case 23:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Car";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Car, 0.5f));
			break;
		case 24:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Alarm Clock";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Clock, 0.5f));
			break;
		case 25:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Comb";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Comb, 0.5f));
			break;
		case 26:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Kite";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Kite, 0.5f));
			break;
		case 27:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Lamp";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Lamp, 0.5f));
			break;
		case 28:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Pan";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Pan, 0.5f));
			break;
		case 29:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Pillow";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Pillow, 0.5f));
			break;
		case 30:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Airplane";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Plane, 0.5f));
			break;
		case 31:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Slippers";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Slippers, 0.5f));
			break;
		case 32:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Swing";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Swing, 0.5f));
			break;
		case 33:
			PopUp.Find ("ribbon/Text").GetComponent<Text> ().text = colorName + " Kettle";
			StartCoroutine (PlayClip (CreatePairSounds.instance.Kettle, 0.5f));
			break;
		}
		colorName = string.Empty;

	}


	/// <summary>
	/// Returns the object image of a circle, or null for any object that is not named CircleImage.
	/// </summary>
	Sprite GetItemSprite (GameObject GameObject) {
		Sprite itemSprite = null;
		if (GameObject.name == "CircleImage") {
			itemSprite = GameObject.transform.Find ("ChildElement").GetComponent<Image> ().sprite;
		}
		return itemSprite;
	}


	/// <summary>
	/// Undoes the per-object layout from LoadData, then clears every circle's sprites, transforms,
	/// marks and lines and turns the animators back on. It waits 0.7 seconds at the end.
	/// </summary>
	IEnumerator ResetData() {

		// These loops read the sprite names before the later loops set them to null, so they must
		// run first. Turning object 1 back by 45 degrees cancels the -45 degrees that LoadData
		// applies on each deal.
		foreach (Transform child in transform.Find ("UpperObj-Panel").transform) {
			string[] splitStr = child.Find ("CircleImage/ChildElement").GetComponent<Image> ().sprite.name.Split ('_');
			if (splitStr [0] == "4") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, 0f);
			}
			if (splitStr [0] == "1") {			
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().Rotate (0f, 0f, 45f);
			}
		}
		foreach (Transform child in transform.Find ("LowerObj-Panel").transform) {
			string[] splitStr = child.Find ("CircleImage/ChildElement").GetComponent<Image> ().sprite.name.Split ('_');
			if (splitStr [0] == "4") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, 0f);
			}
			if (splitStr [0] == "1") {
				child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().Rotate (0f, 0f, 45f);
			}
		}
		foreach (Transform child in transform.Find ("UpperObj-Panel").transform) {
			child.Find ("CircleImage").GetComponent<Image> ().sprite = null;
			child.Find ("CircleImage").GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0f, 0f, 0f);
			// Turns back on the animators that MatchDone turned off, so the next deal's Idle
			// triggers take effect.
			child.Find ("CircleImage").GetComponent<Animator> ().enabled = true;
			child.Find ("CircleImage").localScale = new Vector3 (1f, 1f, 1f);
			child.Find ("CircleImage").Find ("right_match").gameObject.SetActive (false);
			child.Find ("CircleImage/ChildElement").GetComponent<Image> ().sprite = null;
			// Hides the lines and collapses them to zero length, including lines left drawn by
			// matches.
			child.Find ("CircleImage/LineRenderer").gameObject.SetActive(false);
			child.Find ("CircleImage/LineRenderer").GetComponent<LineRenderer> ().SetPosition (0, new Vector3 (0f,0f, 0f));
			child.Find ("CircleImage/LineRenderer").GetComponent<LineRenderer> ().SetPosition (1,new Vector3 (0f,0f, 0f));
			child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0f, 0f, 0f);
		}
		foreach (Transform child in transform.Find ("LowerObj-Panel").transform) {
			child.Find ("CircleImage").GetComponent<Image> ().sprite = null;
			child.Find ("CircleImage").GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0f, 0f, 0f);
			child.Find ("CircleImage").GetComponent<Animator> ().enabled = true;
			child.Find ("CircleImage").localScale = new Vector3 (1f, 1f, 1f);
			child.Find ("CircleImage").Find ("right_match").gameObject.SetActive (false);
			child.Find ("CircleImage/ChildElement").GetComponent<Image> ().sprite = null;
			child.Find ("CircleImage/LineRenderer").gameObject.SetActive(false);
			child.Find ("CircleImage/LineRenderer").GetComponent<LineRenderer> ().SetPosition (0, new Vector3 (0f, 0f, 0f));
			child.Find ("CircleImage/LineRenderer").GetComponent<LineRenderer> ().SetPosition (1,new Vector3 (0f, 0f, 0f));
			child.Find ("CircleImage/ChildElement").GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0f, 0f, 0f);
		}
		yield return new WaitForSeconds (0.7f);
	}

	// Reset Scene...

	public IEnumerator OnClose()
	{
	
		// Clears the static completion count only when a stamp screen is open, then cancels the
		// encouragement timer and locks input.
		if (StampCollection != null)
			CompletionCount = 0;
		if (IsInvoking ("LionMotivation"))
			CancelInvoke ("LionMotivation");
		ConstantData.isGiftBoxPressed = false;
		GamePlay_Lion.Instance.userIntract = false;
		InputController.Instance.DisableInputForDelay(1.5f);
		yield return new WaitForSeconds (0.7f);
		GamePlay_Lion.Instance.Idle ();
		// Destroying the board also runs OnDisable, which removes any fireworks.
		Destroy (gameObject);
	}

	/// <summary>
	/// Acts only when the player is not touching the board. The count alternates the clips: call 1
	/// plays IBeliveInU, call 2 plays UcanDoIt, call 3 plays IBeliveInU again.
	/// </summary>
	void LionMotivation()
	{
		if (GamePlay_Lion.Instance.userIntract == false) {
			StartCoroutine(GamePlay_Lion.Instance.ShowingAlphabats (0f));
			LionMotivationCount++;
			if (LionMotivationCount % 2 == 0) {
				StartCoroutine (PlayClip (UcanDoIt));
			} else {
				StartCoroutine (PlayClip (IBeliveInU));
			}
		}
	}

	/// <summary>
	/// Runs after the third match. It resets MatchCount and stops the prompts. After 2.5 seconds it
	/// starts the lion jump, the completion music and the waves. About 4.5 seconds later it slides
	/// the Next button to y = -275 over 0.3 seconds and highlights it.
	/// </summary>
	IEnumerator BoardParticle()
	{
		MatchCount = 0;
		if (IsInvoking ("LionMotivation"))
			CancelInvoke ("LionMotivation");
		CloseHandle.GetComponent<GraphicRaycaster>().enabled = true;
		yield return new WaitForSeconds (2.5f);
		GamePlay_Lion.Instance.HappyJump ();
		BgmusicChange.DoFadeBg = true;
		StartCoroutine (BgmusicChange.instance.TaskComplete (false));
		// Waves start 3 seconds after this call and repeat every 2 seconds until OnNext cancels
		// them.
		InvokeRepeating ("WaveTopObj", 3f, 2f);
		yield return new WaitForSeconds(1f);
		yield return new WaitForSeconds (3.5f);
		NxtBtn.transform.DOLocalMoveY (-275f, 0.3f, true).SetEase(Ease.Linear).OnComplete(()=> {
			NxtBtn.GetComponent<Animator>().SetTrigger("NextHighlight");});
	}

	void WaveTopObj(){
		// Started by name so that OnNext can stop it by name.
		StartCoroutine ("WaveAnimTopObj");
	}

	/// <summary>
	/// Each call waves the circles of both panels in pairs by index, 0.45 seconds apart, and the
	/// sound plays only on the first wave of a burst. With calls every 2 seconds, the calls at 0, 2
	/// and 4 seconds wave. The call at 6 seconds starts ResetDanceCount, which resets the count at
	/// 8.7 seconds. The call at 8 seconds does nothing, and the call at 10 seconds starts the next
	/// burst.
	/// </summary>
	IEnumerator WaveAnimTopObj() {
		if (WaveCount == 0)
			StartCoroutine (PlayClip (WaveSound));
		if (WaveCount < 3) {
			WaveCount++;
			FirstBlockGameobject = null;
			SecondBlockGameobject = null;
			List<GameObject> Uppr = new List<GameObject>();
			List<GameObject> Lower = new List<GameObject>();

			foreach (Transform child in transform.Find ("UpperObj-Panel").transform) {
				child.Find ("CircleImage").transform.GetComponent<Animator>().enabled = true;
				Uppr.Add(child.Find ("CircleImage").gameObject);
			}
			foreach (Transform child in transform.Find ("LowerObj-Panel").transform) {
				child.Find ("CircleImage").transform.GetComponent<Animator>().enabled = true;
				Lower.Add(child.Find ("CircleImage").gameObject);
			}
			// Indexes 0 to 2 are read directly, so each panel is expected to have at least three
			// circles.
			Uppr[0].GetComponents<Animator>()[0].SetTrigger("Wave");
			Lower[0].GetComponents<Animator>()[0].SetTrigger("Wave");
			yield return new WaitForSeconds (0.45f);
			Uppr[1].GetComponents<Animator>()[0].SetTrigger("Wave");
			Lower[1].GetComponents<Animator>()[0].SetTrigger("Wave");
			yield return new WaitForSeconds (0.45f);
			Uppr[2].GetComponents<Animator>()[0].SetTrigger("Wave");
			Lower[2].GetComponents<Animator>()[0].SetTrigger("Wave");
			Uppr.Clear ();
			Lower.Clear ();
		} else {
			// IsDelayCalled makes sure only one reset is waiting at a time.
			if (WaveCount >= 3 && IsDelayCalled) {
				IsDelayCalled = false;
				StartCoroutine (ResetDanceCount ());
			}
		}
	}

	/// <summary>
	/// Reopens the wave cycle after a 2.7 second pause.
	/// </summary>
	IEnumerator ResetDanceCount() {
		yield return new WaitForSeconds (2.7f);
		IsDelayCalled = true;
		WaveCount = 0;
	}
		
	// Next Button Click Event...

	public void OnNext()
	{
		// Acts only while input is allowed. It locks input for 5.5 seconds, slides the Next button
		// off to y = -610, stops the waves, restarts the AudioSource and moves on to Next.
		if (InputController.canInput == true) {
			WaveCount=0;
			InputController.Instance.DisableInputForDelay(5.5f);
			AudioManager.Instance.PlayButtonClickSound();
			NxtBtn.transform.DOLocalMoveY(-610f,0.2f,true).SetEase(Ease.Linear);
			CancelInvoke ("WaveTopObj");
			StopCoroutine ("WaveAnimTopObj");
			CheckingSound ();
			GamePlay_Lion.Instance.userIntract = false;
			StartCoroutine (Next());
		}
	}

	// Next Scene Creation...

	IEnumerator Next()
	{

		// Hides the board while the round changes, then removes whatever reward screen was left
		// from the previous Next.
		transform.Find ("UpperObj-Panel").gameObject.SetActive(false);
		transform.Find("LowerObj-Panel").gameObject.SetActive(false);
		closeBtn.SetActive (false);

		CompletionCount++;
		// The reward screens turn this component off, so it is turned back on here before the
		// screen object is destroyed.
		if (transform.Find ("CollectSticker")) {
			transform.GetComponent<CreatPairDemo> ().enabled = true;
			Destroy (transform.Find ("CollectSticker").gameObject);
		} 
		else if (GoodJob) {
			// The good-job banner slides off to x = -1400 after 0.77 seconds and destroys itself
			// when the slide ends, and the rabbit moves on.
			GoodJob.GetComponent<RectTransform> ().DOAnchorPosX (-1400f, 3.2f).SetDelay (0.77f).OnComplete(()=> {Destroy(GoodJob.gameObject);});
			RabbitMoving.instance.rabbitNextCalling (0.7f);
			if (Firework != null)
				Destroy (Firework.gameObject);
		}
		else if (transform.Find ("GiftBox")) {
			transform.GetComponent<CreatPairDemo> ().enabled = true;
			ConstantData.isGiftBoxPressed = false;
			Destroy (transform.Find ("GiftBox").gameObject);
			CompletionCount = 0;
		}else if (StampCollection != null) {
			transform.GetComponent<CreatPairDemo> ().enabled = true;
			Destroy (StampCollection);
			CompletionCount = 0;
		}else {
			// The level-complete count goes up only when no reward screen was open.
			GameUIController.Instance.LevelCompleteCount++;
		}
		// -1 means no reward is due and a new deal follows. Any other value is cast to
		// LevelCompleteScreens and selects a reward coroutine, and this call then ends without
		// dealing; the next OnNext removes the reward.
		int ScreenId = GameUIController.Instance.GetLevelCompleteScreen (GameUIController.GameModes.ColorPair);
		if(ScreenId != -1){
			GameUIController.LevelCompleteScreens screenName = (GameUIController.LevelCompleteScreens)ScreenId;
			if (screenName == GameUIController.LevelCompleteScreens.good_job)
				yield return  StartCoroutine ("GoodJobScreen");
			else if (screenName ==GameUIController.LevelCompleteScreens .stickers)
				yield return  StartCoroutine ("CollectStickersScreen");
			else if (screenName == GameUIController.LevelCompleteScreens.gift)
				yield return  StartCoroutine ("GiftScreen");
			else if (screenName == GameUIController.LevelCompleteScreens.stamp)
				yield return  StartCoroutine ("StampScreen");
		}
		else{
			// Clears the board and marks the round as moved on, then starts the music and the lion
			// transition. After 0.7 seconds it triggers the background animation and slides the
			// panels in, and after 0.5 more seconds it deals.
			StartCoroutine (ResetData ());
			isGameNexted = true;
			StartCoroutine (BgmusicChange.instance.StartPlayAgain ());
			StartCoroutine (GamePlay_Lion.Instance.LionTransation ());
			yield return new WaitForSeconds (0.7f);

			GameDataManager.Instance.Bg.SetTrigger ("AnimGamePlayBg");
			Invoke ("NextCall", 0f);
			yield return new WaitForSeconds (0.5f);
			LoadNewMain ();
		}
	}

	/// <summary>
	/// Unlike the other reward screens, it leaves this component on. The fireworks are parented to
	/// the sky image outside this object, so OnDisable and Next destroy them explicitly.
	/// </summary>
	public IEnumerator GoodJobScreen(){
		isGameNexted = false;
		GoodJob = (GameObject)Instantiate (Resources.Load("Prefabs/ToysAndStickerCollection/GoodJob"));
		GoodJob.transform.SetParent (transform);
		// The "(Clone)" suffix is removed so that transform.Find in Next can find the object by
		// its plain name.
		GoodJob.name = GoodJob.name.Replace ("(Clone)", string.Empty);
		GoodJob.GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (-92f,0f, 0f);
		GoodJob.GetComponent<RectTransform> ().localScale = Vector3.one;
		yield return new WaitForSeconds (0.5f);
		Firework = ParticleSpawner.ParticlePool.Spawn ("blast_color_fireworks");
		Firework.transform.SetParent (transform.parent.Find("GamePlayBg/Img-Sky"));
		Firework.GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (2f, -363f, 180f);
		Firework.GetComponent<RectTransform> ().localScale = Vector3.one;
	}

	public IEnumerator CollectStickersScreen()
	{
		// The component stays off until Next finds the CollectSticker child and turns it back on.
		this.enabled=false;
		isGameNexted = false;
		GameObject StickerCollect = (GameObject)Instantiate (Resources.Load("Prefabs/ToysAndStickerCollection/CollectSticker"));
		StickerCollect.transform.SetParent (transform);
		StickerCollect.name = StickerCollect.name.Replace ("(Clone)", string.Empty);
		StickerCollect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (1200f,0f, 0f);
		StickerCollect.GetComponent<RectTransform> ().localScale = Vector3.one;
		StickerCollect.transform.DOLocalMoveX (0f,1f);
		yield return new WaitForSeconds (0f);
	}

	public IEnumerator GiftScreen()
	{
		// Turned off like the sticker screen. Next turns it back on through the GiftBox child.
		this.enabled=false;
		isGameNexted = false;
		GameObject GiftCollection = (GameObject)Instantiate (Resources.Load("Prefabs/ToysAndStickerCollection/GiftBox"));
		GiftCollection.transform.SetParent (transform);
		GiftCollection.name = GiftCollection.name.Replace ("(Clone)", string.Empty);
		GiftCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (0f,0f, 0f);
		GiftCollection.GetComponent<RectTransform> ().localScale = Vector3.one;
		GiftCollection.transform.DOLocalMoveX (0f,1f);
		yield return new WaitForSeconds (0f);
	}

	public IEnumerator StampScreen()
	{
		this.enabled=false;
		// Kept in StampCollection so that Next and OnClose can find it; it is not found by name
		// like the others.
		StampCollection = (GameObject)Instantiate (Resources.Load("Prefabs/ToysAndStickerCollection/StampCollect/StampCollection"));
		StampCollection.transform.SetParent (transform);
		StampCollection.name = StampCollection.name.Replace ("(Clone)", string.Empty);
		StampCollection.GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (0f,0f, 0f);
		StampCollection.GetComponent<RectTransform> ().localScale = Vector3.one;
		StampCollection.transform.DOLocalMoveX (0f,1f);
		yield return new WaitForSeconds (0f);
	}
	/// <summary>
	/// Shows both panels again, places them at x = 1522 (upper at y = 140, lower at y = -140) and
	/// slides both to x = 0 over 2.5 seconds.
	/// </summary>
	void NextCall() {
		transform.Find ("UpperObj-Panel").gameObject.SetActive (true);
		transform.Find("LowerObj-Panel").gameObject.SetActive(true);
		transform.Find ("UpperObj-Panel").transform.GetComponent<RectTransform>().anchoredPosition3D= new Vector3(1522f,140f,0f);
		transform.Find ("LowerObj-Panel").transform.GetComponent<RectTransform>().anchoredPosition3D= new Vector3(1522f,-140f,0f);
		transform.Find ("UpperObj-Panel").transform.DOLocalMoveX (0f, 2.5f, true).SetEase(Ease.Linear);
		transform.Find ("LowerObj-Panel").transform.DOLocalMoveX (0f, 2.5f, true).SetEase(Ease.Linear);
	}

	/// <summary>
	/// Starts a new deal on the cleared board.
	/// </summary>
	void LoadNewMain () {
		StartCoroutine (LoadData ());
	}

	// Audio Checking...

	void CheckingSound() {
		// Stops and restarts the AudioSource's assigned clip. One-shot clips from PlayClip use the
		// same source.
		GetComponent<AudioSource> ().Stop ();
		GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// Plays a clip only when the game's sound setting is on. A non-zero Delay waits first.
	/// PlayOneShot lets clips overlap instead of replacing each other.
	/// </summary>
	IEnumerator PlayClip(AudioClip CurrentClip,float Delay=0f) {
		if (AudioManager.Instance.isSoundEnabled) {
			if (Delay != 0f) {
				yield return new WaitForSeconds (Delay);
				GetComponent<AudioSource> ().PlayOneShot (CurrentClip);
			} else {
				GetComponent<AudioSource> ().PlayOneShot (CurrentClip);
			}
		}
	}

	/// <summary>
	/// On regaining focus, cancels any drag that was in progress, in the same way as OnPointerUp. A
	/// line that did not match is cleared, wrong-match or release feedback is played, and the
	/// pointer and input state are reset.
	/// </summary>
	void OnApplicationFocus(bool status) {
		if (status == true) {
			InMousePressed = false;
			CloseHandle.GetComponent<GraphicRaycaster>().enabled=true;
			GamePlay_Lion.Instance.userIntract = false;

			if (!IsMatch) {
				if (MyLine != null) {
					MyLine.GetComponent<LineRenderer> ().SetPosition (0, new Vector3 (0f, 0f, 0f));
					MyLine.GetComponent<LineRenderer> ().SetPosition (1, new Vector3 (0f, 0f, 0f));
					MyLine.SetActive (false);
					MyLine = null;
					if (FirstBlockGameobject != null && SecondGameobject != null) {
						StartCoroutine (MatchDone (false));
					} else {
						StartCoroutine (HighLight (false));
					}
				}
			}
			ResetPointerId ();
			DisableInput ();
		}
	}
}
