// The game's two scenes, built in code as the editor would have saved them: 0 is the loading screen, 1 the main scene
// (the canvas with MainScreen and its parts, the siblings that screens find by name, the managers and the sound banks).
// Positions are for a 1920x1080 screen, relative to the centre of the canvas, which covers the screen. Each root is
// built inactive and switched on when its fields are bound, so Awake and OnEnable see the scene as they would in Unity.
using System;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds both scenes object by object in code and hands the builders to Host, which calls them
/// when a scene is loaded.
/// </summary>
public static class Scenes
{
	// Skeleton data (name=seconds, then :event@seconds) of the Spine characters, timed like the scripts expect.
	const string MainLionData = "M_M_Hi=1.2;M_M_Idle=1;M_M_Idle_EB=1.2;Step_1=1.5;Step_2=1";
	const string CraneData = "Idle_R=1;Up=1;Down=1.2:Object_Put@0.6";
	const string GiraffeData = "P_1=4:Pink_In@0.5,Pink_Out@1.5,Pink_Splash@2.2,Pink_Start@2.5;P_2=4:Blue_In@0.5,Blue_Out@1.5,Blue_Start@2.5;"
		+ "P_3=4:Orange_Start@2;P_4=4:Green_Start@2;P_Idle=2:Yellow_Start@0.5;P_Idle_2=2;P_Idle_3=2";
	const string GameLionData = "Idle=1.5;Idle_EB=1.2;Idle_New=1.5;Showing_Alphabets=2;Happy_Jumping=1.5;Blowing_Whistle=1.5;Dance_Pose=0.33;"
		+ "Dance_Loop=1;Dance_Loop_EB=1;Dance_Step=1.2;Clapping=1.2;Saying_No=1;Saying_No_1=1;Saying_No_2=1;Dance_Reverse=0.3;"
		+ "Running_Animation=2.2;Fan_On_Head_Step_1=0.6;Fan_On_Head_Step_2=1.6;Fan_On_Head_Step_3=0.6;Skateboard_1=0.5;Skateboard_2=0.9;Skateboard_3=0.6";
	const string RabbitData = "Dance_P=0.5;Dance=1;Dance_EB=1;Dance_R=0.7;Lion_Passing=2;Jump=1.1;Enter_With_Board=3";
	const string RabbitBottomData = "See_Board_Entry=1;See_Board_Idle=1.5;See_Board_Idle_2=1.5;See_Board_Go=0.5;Jump_Fly=1.5";
	const string RabbitGiftData = "Sketboard_Loop=2;Throw_Confetti=1.5:Confetti_Start@0.5;Sketboard_Kick=0.8;Sticker_Board=2.5";

	public static void Register()
	{
		// Index 0 maps to BuildLoading, so SceneManager.LoadScene(0) in Boot builds the loading
		// screen.
		Host.RegisterScene(0, "LoadingScreen", BuildLoading);
		Host.RegisterScene(1, "Main", BuildMain);
	}

	/// <summary>
	/// Registers the scenes, loads the loading screen and runs frames until the main screen has started.
	/// </summary>
	public static void Boot()
	{
		Register();
		SceneManager.LoadScene(0);
		// At most ten frames are run while waiting for a MainScreen to exist; if none appears,
		// Boot carries on without an error.
		for (int i = 0; i < 10 && UnityEngine.Object.FindObjectOfType<MainScreen>() == null; i++)
		{
			Host.Step();
		}
		// One more frame is run after the loop, whatever its outcome.
		Host.Step();
	}

	static void BuildLoading()
	{
		GameObject camera = Root("Main Camera");
		// Camera.main looks for the MainCamera tag, and Commands.ScreenRect relies on Camera.main.
		camera.tag = "MainCamera";
		Add<Camera>(camera);
		GameObject loading = Root("LoadingScreen");
		Add<LoadingScreen>(loading);
		// Both objects are activated only after their components are added, so LoadingScreen wakes
		// up complete.
		camera.SetActive(true);
		loading.SetActive(true);
	}

	static void BuildMain()
	{
		// The canvases are sized from the current screen, while the child positions below stay in
		// 1920x1080 units.
		int w = Screen.width, h = Screen.height;

		GameObject camera = Root("Main Camera");
		camera.tag = "MainCamera";
		Add<Camera>(camera);

		GameObject eventSystem = Root("EventSystem");
		Add<EventSystem>(eventSystem);

		// Sorting order 0 places this canvas below LeavesCanvas.
		GameObject canvas = ScreenCanvas("Canvas", 0, w, h);

		GameObject gamePlayBg = Ui("GamePlayBg", canvas, 0, 0, 1920, 1080, typeof(Image), typeof(Animator));
		Ui("Img-Sky", gamePlayBg, 0, 270, 1920, 540, typeof(Image));

		GameObject lion = Ui("GamePlay-Lion", canvas, 125, -230, 10, 12, typeof(SkeletonAnimation), typeof(MeshRenderer), typeof(AudioSource));
		lion.GetComponent<SkeletonAnimation>().AnimationData = GameLionData;
		// The lion is deactivated before GamePlay_Lion is added, so it stays off when the canvas
		// is switched on, and its scripts don't wake until something activates it.
		lion.SetActive(false);
		GamePlay_Lion gamePlayLion = Add<GamePlay_Lion>(lion);
		gamePlayLion.LionShadow = Ui("LionShadow", lion, 0, -6, 8, 2, typeof(Image), typeof(Animator));

		GameObject rabbit = Ui("RabbitMoving", canvas, 400, -280, 100, 100, typeof(SkeletonAnimation), typeof(MeshRenderer), typeof(AudioSource));
		rabbit.GetComponent<SkeletonAnimation>().AnimationData = RabbitData;
		// The rabbit gets a DOTweenAnimation with id Dance: a 0.6-second upward punch of 30 units.
		// It is not started on its own and is kept after finishing, so it can be played again by
		// id.
		DOTweenAnimation dance = Add<DOTweenAnimation>(rabbit);
		dance.id = "Dance";
		dance.animationType = DOTweenAnimationType.PunchPosition;
		dance.endValueV3 = new Vector3(0, 30, 0);
		dance.duration = 0.6f;
		dance.autoPlay = false;
		dance.autoKill = false;
		RabbitMoving rabbitMoving = Add<RabbitMoving>(rabbit);
		// The praise banners sit 400 above the rabbit and start hidden.
		rabbitMoving.GoodJob = Inactive(Ui("GoodJob", rabbit, 0, 400, 500, 200, typeof(Image)));
		rabbitMoving.WellDone = Inactive(Ui("WellDone", rabbit, 0, 400, 500, 200, typeof(Image)));

		GameObject rabbitBottom = Ui("RabbitBottomGamePlay", canvas, 0, -440, 100, 100, typeof(AudioSource));
		RabbitBottomGamePlay bottom = Add<RabbitBottomGamePlay>(rabbitBottom);
		// The skeleton sits on a child object, which RabbitBottomGamePlay holds through its
		// RabbitBottom field.
		bottom.RabbitBottom = Ui("RabbitBottom", rabbitBottom, 0, -100, 100, 100, typeof(SkeletonAnimation), typeof(MeshRenderer));
		bottom.RabbitBottom.GetComponent<SkeletonAnimation>().AnimationData = RabbitBottomData;

		GameObject rabbitGift = Ui("RabbitStickerAndGift", canvas, 0, 0, 100, 100, typeof(AudioSource));
		RabbitStickerAndGift gift = Add<RabbitStickerAndGift>(rabbitGift);
		// The gift rabbit starts hidden, 900 to the right of centre.
		gift.Rabbit = Inactive(Ui("Rabbit", rabbitGift, 900, -50, 100, 100, typeof(SkeletonAnimation), typeof(MeshRenderer)));
		gift.Rabbit.GetComponent<SkeletonAnimation>().AnimationData = RabbitGiftData;

		GameObject music = Ui("BgMusic", canvas, 0, 0, 100, 100);
		AudioSource musicSource = Add<AudioSource>(music);
		BgmusicChange bgMusic = Add<BgmusicChange>(music);
		// The clip is read from BgmusicChange's Bg1 field after Add has passed the new component
		// to Host.FillBlankArt.
		musicSource.clip = bgMusic.Bg1;
		musicSource.loop = true;

		Add<ParticleSpawner>(Ui("ParticlePool", canvas, 0, 0, 100, 100));

		// Over the gameplay characters, which the main screen covers until a mode is opened.
		BuildMainScreen(canvas);

		// Sorting order 10 draws the leaves over everything on Canvas. The Leaves object starts
		// hidden and is handed to GameUIController.
		GameObject leavesCanvas = ScreenCanvas("LeavesCanvas", 10, w, h);
		GameObject leaves = Inactive(Ui("Leaves", leavesCanvas, 0, 0, 1920, 1080, typeof(Image), typeof(Animator)));

		GameObject managers = Root("Managers");
		// Manager objects are plain children made with Child instead of Ui, so they get no size or
		// position.
		Add<ConstantData>(Child("ConstantData", managers));
		Add<AudioManager>(Child("AudioManager", managers));
		Add<InputController>(Child("InputController", managers));
		Add<StackManager>(Child("StackManager", managers));
		Add<GameUIController>(Child("GameUIController", managers)).Leaves = leaves;
		// GameDataManager is given the Animator of the gameplay background.
		Add<GameDataManager>(Child("GameDataManager", managers)).Bg = gamePlayBg.GetComponent<Animator>();
		Add<ResolutionDetector>(Child("ResolutionDetector", managers));
		Add<LocaleManager>(Child("LocaleManager", managers));

		GameObject sounds = Root("SoundBanks");
		Add<ShapeNameSound>(Child("ShapeNameSound", sounds, typeof(AudioSource)));
		Add<FillColorSounds>(Child("FillColorSounds", sounds));
		Add<LearnColorSounds>(Child("LearnColorSounds", sounds, typeof(AudioSource)));
		Add<ObjSound>(Child("ObjSound", sounds, typeof(AudioSource)));
		Add<CreatePairSounds>(Child("CreatePairSounds", sounds));

		// The managers wake first, as the screens reach them from OnEnable; made last, they go last when the scene ends.
		foreach (GameObject root in new[] { managers, sounds, camera, eventSystem, canvas, leavesCanvas })
		{
			root.SetActive(true);
		}
	}

	static void BuildMainScreen(GameObject canvas)
	{
		// MainScreen is added to the screen object itself, and the buttons below wire their calls
		// to this object by target.
		GameObject screen = Ui("MainScreen", canvas, 0, 0, 1920, 1080, typeof(Image), typeof(AudioSource));
		MainScreen main = Add<MainScreen>(screen);

		main.Logo = Ui("Logo", screen, 0, 390, 800, 240, typeof(Image), typeof(Animator));

		GameObject anim = Ui("MainScreenAnim", screen, 0, 0, 1920, 1080, typeof(ScreenScale), typeof(AudioSource));
		MainScreen_Anim mainAnim = Add<MainScreen_Anim>(anim);
		GameObject house = Ui("House", anim, -560, -260, 420, 420);
		GameObject crane = Ui("Crane", anim, -630, -630, 300, 700, typeof(SkeletonAnimation), typeof(MeshRenderer));
		((RectTransform)crane.transform).pivot = new Vector2(0.5f, 0);
		crane.GetComponent<SkeletonAnimation>().AnimationData = CraneData;
		GameObject homeLion = Ui("Lion", anim, -250, -250, 300, 400, typeof(SkeletonAnimation), typeof(MeshRenderer));
		homeLion.GetComponent<SkeletonAnimation>().AnimationData = MainLionData;
		mainAnim.Obj_Lion = homeLion.transform;
		mainAnim.Obj_Crain = crane.transform;
		// The five crane parts all start at the same spot on the crane. The five house parts stack
		// 80 apart at y = -160, -80, 0, 80 and 160, each 80 high, so together they span -200 to
		// 200 inside the 420-high house.
		for (int i = 0; i < 5; i++)
		{
			mainAnim.CrainePart[i] = Inactive(Ui("CranePart" + (i + 1), crane, 60, 560, 160, 120, typeof(Image)));
			mainAnim.HomePart[i] = Inactive(Ui("HomePart" + (i + 1), house, 0, -160 + 80 * i, 400, 80, typeof(Image)));
		}

		GameObject giraffe = Ui("Giraffe", screen, 620, -250, 500, 560, typeof(SkeletonAnimation), typeof(MeshRenderer));
		giraffe.GetComponent<SkeletonAnimation>().AnimationData = GiraffeData;
		GiraffeMainScreen painter = Add<GiraffeMainScreen>(giraffe);
		// Board and PaintComplete share one rect above the giraffe's centre, and the two bowls sit
		// below it at x = -120 and 120.
		painter.BoardParticleParent = Ui("Board", giraffe, 0, 160, 300, 220);
		painter.Bowl1 = Ui("Bowl1", giraffe, -120, -240, 90, 60);
		painter.Bowl2 = Ui("Bowl2", giraffe, 120, -240, 90, 60);
		painter.PaintCompleteParent = Ui("PaintComplete", giraffe, 0, 160, 300, 220);

		main.ToyHome = Ui("ToyHome", screen, -820, 160, 200, 200, typeof(Image));

		GameObject modes = Ui("Modes", screen, 0, -110, 1100, 640);
		string[] names = { "TraceBtn", "MakeShapeBtn", "MatchShapeBtn", "FillColorBtn", "CreatePairBtn", "LearnColorBtn" };
		string[] methods = { "OnTrace", "OnMakeShape", "OnMatchShape", "OnFillColor", "OnCreatePair", "OnLearnColor" };
		for (int i = 0; i < names.Length; i++)
		{
			// The buttons form two rows of three. x = -360 + 360*(i%3) gives -360, 0 and 360; the
			// first three sit at y=160 and the rest at -160, so CreatePairBtn (i=4) lands at
			// (0,-160).
			GameObject button = Ui(names[i], modes, -360 + 360 * (i % 3), i < 3 ? 160 : -160, 300, 280, typeof(Image), typeof(Animator));
			// Each click calls the named method on MainScreen's object with the button as its
			// object argument, and ModeBtn keeps the buttons in the order of names.
			Wire(Add<Button>(button).onClick, screen, methods[i], button);
			main.ModeBtn.Add(button);
		}

		GameObject settings = Ui("SettingBtn", screen, 850, 430, 150, 150, typeof(Image));
		Wire(Add<Button>(settings).onClick, screen, "OnSettingsButtonPressed", null);

		main.ShowCaseBtn = Inactive(Ui("ShowCaseBtn", screen, -850, 430, 150, 150, typeof(Image)));
		// The showcase button is wired even though it starts inactive, so it works once it is
		// shown.
		Wire(Add<Button>(main.ShowCaseBtn).onClick, screen, "OnShowcaseButtonPressed", null);

		// The dim overlay has its own Canvas with sorting order 4, above the more-apps holder's 2,
		// plus a raycaster; its Image is black at 0.7 alpha.
		main.blackBg = Inactive(Ui("blackBg", screen, 0, 0, 1920, 1080, typeof(Canvas), typeof(GraphicRaycaster)));
		Add<Image>(main.blackBg).color = new Color(0, 0, 0, 0.7f);
		main.blackBg.GetComponent<Canvas>().sortingOrder = 4;

		GameObject holder = Ui("MoreAppsHolder", screen, 850, 250, 150, 150, typeof(Canvas), typeof(GraphicRaycaster), typeof(Animator));
		holder.GetComponent<Canvas>().sortingOrder = 2;
		GameObject moreApps = Ui("MoreAppBtn", holder, 0, 0, 150, 150, typeof(Image));
		EventTrigger trigger = Add<EventTrigger>(moreApps);
		// Pointer down and pointer up each get an entry that calls the matching MainScreen method.
		foreach ((EventTriggerType id, string method) in new[] { (EventTriggerType.PointerDown, "OnMoreAppBtnPointerDown"), (EventTriggerType.PointerUp, "OnMoreAppBtnPointerUp") })
		{
			EventTrigger.Entry entry = new EventTrigger.Entry { eventID = id };
			Wire(entry.callback, screen, method, null);
			trigger.triggers.Add(entry);
		}
		main.Loading1 = Inactive(Ui("Loading1", moreApps, 0, 0, 150, 150, typeof(Image)));
		main.Loading2 = Inactive(Ui("Loading2", moreApps, 0, 0, 150, 150, typeof(Image)));
		// Loading2 starts empty, so show lists it with fill=0.
		main.Loading2.GetComponent<Image>().fillAmount = 0;
		main.AlertMoreApps = Ui("AlertMoreApps", moreApps, 55, 55, 56, 56, typeof(Image));
		// The badge's text child reads "2".
		Add<Text>(Ui("Text", main.AlertMoreApps, 0, 0, 56, 56)).text = "2";
	}

	// A root object, inactive until its scene is bound.
	static GameObject Root(string name)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	static GameObject Child(string name, GameObject parent, params Type[] components)
	{
		GameObject g = new GameObject(name);
		// worldPositionStays is false, so the child keeps its local values instead of being moved
		// to hold its world position.
		g.transform.SetParent(parent.transform, false);
		foreach (Type t in components)
		{
			// Every component given here goes through Host.FillBlankArt, as Add does for the
			// components it creates.
			Host.FillBlankArt(g.AddComponent(t));
		}
		return g;
	}

	static GameObject Ui(string name, GameObject parent, float x, float y, float width, float height, params Type[] components)
	{
		GameObject g = Child(name, parent, components);
		RectTransform rect = (RectTransform)g.transform;
		// Position and size are in the parent's units, relative to its anchor.
		rect.anchoredPosition3D = new Vector3(x, y, 0);
		rect.sizeDelta = new Vector2(width, height);
		return g;
	}

	// A canvas covering the screen as the game's orthographic camera (size 5, at the origin) sees it: the screen's centre is
	// the world's origin and its height 10 world units, the units the scripts' distances are written in (1.4 for a drop).
	static GameObject ScreenCanvas(string name, int sortingOrder, int width, int height)
	{
		GameObject g = Root(name);
		Canvas canvas = Add<Canvas>(g);
		canvas.renderMode = RenderMode.ScreenSpaceCamera;
		canvas.sortingOrder = sortingOrder;
		Add<GraphicRaycaster>(g);
		RectTransform rect = (RectTransform)g.transform;
		rect.anchoredPosition3D = Vector3.zero;
		// For a screen 1080 pixels high the scale is 10/1080, about 0.00926, so the canvas's 1080
		// units span 10 world units.
		rect.localScale = Vector3.one * (10f / height);
		rect.sizeDelta = new Vector2(width, height);
		return g;
	}

	// A call wired in the editor: the method of a script on the target object, with an object as its argument if given.
	static void Wire(UnityEventBase e, GameObject target, string method, GameObject argument)
	{
		// The call is stored as a persistent call by target object and method name, with
		// objectArgument null when no argument is given.
		e.calls.Add(new PersistentCall { target = target, method = method, objectArgument = argument });
	}

	static GameObject Inactive(GameObject g)
	{
		// Returns the object so it can be hidden and assigned in one expression.
		g.SetActive(false);
		return g;
	}

	static T Add<T>(GameObject g) where T : Component
	{
		// A component that already exists, for example one added through Ui's list, is reused;
		// only a newly added one goes through Host.FillBlankArt.
		T c = g.GetComponent<T>();
		if (c == null)
		{
			c = g.AddComponent<T>();
			Host.FillBlankArt(c);
		}
		return c;
	}
}
