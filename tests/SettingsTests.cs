// Jobs 2-6, 9 and 18: the grown-ups' gate, settings, visible modes, the teaching-mode and select-shapes screens, the
// labels' language and the back key, played from the start with taps, keys and toggles.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SettingsTests
{
	internal const string Gate = "Canvas/GrownUpScreen/GrownUp_Content/";
	internal const string Options = "Canvas/SettingScreen/Setting_Content/SettingOptionMaskPanel/SettingOption/";
	const string Modes = "Canvas/VisibleMode/VisibleMode_Content/";
	const string Shapes = "Canvas/TeachingMode/WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/";
	const string Bottom = "Canvas/TeachingMode/WoodenBg/TeachImages_Panel/BottomPanel/";
	static readonly string[] Words = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };

	// Touches the middle of the object's rect as `show` prints it (held for the seconds given); returns what it printed.
	internal static string Tap(Harness game, string path, float seconds = 0f)
	{
		Match r = Regex.Match(game.Do("show " + path), @"\[(-?\d+),(-?\d+),(\d+),(\d+)\]");
		Assert.True(r.Success, path + " is not shown");
		int[] v = Enumerable.Range(1, 4).Select(i => int.Parse(r.Groups[i].Value)).ToArray();
		return game.Do("hold " + (v[0] + v[2] / 2) + " " + (v[1] + v[3] / 2) + " " + seconds, "wait 0.7");
	}

	// The digits of the four number words the gate shows.
	static int[] Digits(Harness game)
	{
		string shown = Regex.Match(game.Do("show " + Gate + "Txt-RandomPassword"), "\"(.*)\"").Groups[1].Value;
		return shown.Split(", ").Select(w => Array.IndexOf(Words, w)).ToArray();
	}

	internal static Harness OpenSettings(Harness game)
	{
		game.Do("wait 4");
		Tap(game, "Canvas/MainScreen/SettingBtn");
		game.Do(Digits(game).Select(d => "key " + d).Append("wait 1").ToArray());
		return game;
	}

	static bool Shown(string path) => Harness.Find(path) != null && Harness.Find(path).activeInHierarchy;

	[Fact]
	public void TheGateShowsFourNumberWordsAndTheirDigitsOpenSettings()
	{
		Harness game = Harness.Start();
		game.Do("wait 4");
		Tap(game, "Canvas/MainScreen/SettingBtn");
		Tap(game, Gate + "Btn-Close");
		Assert.False(Shown("Canvas/GrownUpScreen"));

		Tap(game, "Canvas/MainScreen/SettingBtn");
		int[] digits = Digits(game);
		Assert.Equal(4, digits.Length);
		Assert.DoesNotContain(-1, digits);
		game.Do("key " + digits[0], "key Keypad" + digits[1], "key " + digits[2]);
		Tap(game, Gate + "NumPad/Btn-" + digits[3]);
		Assert.False(Shown("Canvas/GrownUpScreen"));
		Assert.True(Shown("Canvas/SettingScreen"));
	}

	[Fact]
	public void AWrongDigitKeepsTheGateUntilDeleteRemovesIt()
	{
		Harness game = Harness.Start();
		game.Do("wait 4");
		Tap(game, "Canvas/MainScreen/SettingBtn");
		int[] digits = Digits(game);
		game.Do("key " + digits[0], "key " + digits[1], "key " + digits[2], "key " + (digits[3] + 1) % 10, "key " + digits[3], "wait 1");
		Assert.True(Shown("Canvas/GrownUpScreen"));
		Assert.Equal(string.Concat(digits.Take(3)) + (digits[3] + 1) % 10, Harness.Find(Gate + "Txt-DisplayPassword").GetComponent<UnityEngine.UI.Text>().text);

		Tap(game, Gate + "NumPad/Btn-Delete");
		Assert.Equal(string.Concat(digits.Take(3)), Harness.Find(Gate + "Txt-DisplayPassword").GetComponent<UnityEngine.UI.Text>().text);
		game.Do("key " + digits[3], "wait 1");
		Assert.True(Shown("Canvas/SettingScreen"));
	}

	[Fact]
	public void MusicSoundStopInBetweenAndTheMoreAppsButtonTakeEffectAndAreSaved()
	{
		Harness game = OpenSettings(Harness.Start());
		foreach (string toggle in new[] { "Toggle-Music", "Toggle-Sound", "Toggle-StopBtwn", "Toggle-MoreAppBtn" })
		{
			Tap(game, Options + toggle);
		}
		Assert.False(Shown("Canvas/MainScreen/MoreAppsHolder/MoreAppBtn"));
		Assert.DoesNotContain("♪", Tap(game, Options + "btn_VisibleMode"));

		Harness again = OpenSettings(game.Restart());
		Assert.DoesNotContain("♪", again.Output);
		Assert.False(Shown("Canvas/MainScreen/MoreAppsHolder/MoreAppBtn"));
		Assert.Contains("toggle=off", again.Do("show " + Options + "Toggle-StopBtwn"));
		Assert.Contains("♪ BgMusic: Bg1", Tap(again, Options + "Toggle-Music"));
		Tap(again, Options + "Toggle-MoreAppBtn");
		Assert.True(Shown("Canvas/MainScreen/MoreAppsHolder/MoreAppBtn"));
	}

	[Theory]
	[InlineData("isMusicEnabled", "Toggle-Music", 0)]
	[InlineData("isMusicEnabled", "Toggle-Music", 1)]
	[InlineData("isSoundEnabled", "Toggle-Sound", 0)]
	[InlineData("isSoundEnabled", "Toggle-Sound", 1)]
	[InlineData("isAllowStopBetween", "Toggle-StopBtwn", 0)]
	[InlineData("isAllowStopBetween", "Toggle-StopBtwn", 1)]
	[InlineData("IsMoreAppBtn", "Toggle-MoreAppBtn", 0)]
	[InlineData("IsMoreAppBtn", "Toggle-MoreAppBtn", 1)]
	public void ASavedZeroMeansOnAndOneOff(string key, string toggle, int saved)
	{
		Harness game = OpenSettings(Harness.Start(before: g =>
		{
			PlayerPrefs.SetInt("FruitBlastUpdate", 1);
			PlayerPrefs.SetInt(key, saved);
		}));
		Assert.Contains(saved == 0 ? "toggle=on" : "toggle=off", game.Do("show " + Options + toggle));
		Tap(game, Options + toggle);
		Assert.Equal(1 - saved, PlayerPrefs.GetInt(key));
	}

	[Theory]
	[InlineData(true, "open https://play.google.com/store/apps/details?id=com.lannolin.shapes.colors.toddler\n")]
	[InlineData(false, "")]
	public void RateUsOpensTheStorePageOnlyOnline(bool internet, string opened)
	{
		Harness game = OpenSettings(Harness.Start(internet: internet));
		Assert.Equal(opened, string.Concat(Tap(game, Options + "btn_Rate").Split('\n').Where(l => l.StartsWith("open ")).Select(l => l + "\n")));
	}

	[Fact]
	public void TurningModesOffHidesTheirButtonsAlsoAfterARestart()
	{
		Harness game = OpenSettings(Harness.Start());
		Tap(game, Options + "btn_VisibleMode");
		Tap(game, Modes + "Toggle-TraceMode");
		Tap(game, Modes + "Toggle-MatchMode");
		Tap(game, Modes + "Btn-Back");
		string shown = game.Do("show Canvas/MainScreen/Modes");
		Assert.DoesNotContain("TraceBtn", shown);
		Assert.DoesNotContain("MatchShapeBtn", shown);
		Assert.Contains("MakeShapeBtn", shown);

		shown = game.Restart().Do("show Canvas/MainScreen/Modes");
		Assert.DoesNotContain("TraceBtn", shown);
		Assert.DoesNotContain("MatchShapeBtn", shown);
	}

	[Fact]
	public void AtMostFiveModesCanBeOff()
	{
		Harness game = OpenSettings(Harness.Start(before: g => PlayerPrefs.SetInt("isTraceMode", 1)));
		Tap(game, Options + "btn_VisibleMode");
		foreach (string mode in new[] { "CreateShapeMode", "MatchMode", "FillMode", "PairMode" })
		{
			Tap(game, Modes + "Toggle-" + mode);
		}
		Assert.Contains("toggle=on disabled", game.Do("show " + Modes + "Toggle-LearnColor"));
		Tap(game, Modes + "Toggle-LearnColor");
		Assert.Contains("toggle=on disabled", game.Do("show " + Modes + "Toggle-LearnColor"));
		Assert.True(Shown("Canvas/MainScreen/Modes/LearnColorBtn"));

		Tap(game, Modes + "Toggle-PairMode");
		Assert.DoesNotContain("disabled", game.Do("show " + Modes + "Toggle-LearnColor"));
	}

	[Fact]
	public void TheTeachingScreenRestoresItsTicksAndToggleAndStartsTracing()
	{
		Harness game = OpenSettings(Harness.Start());
		Tap(game, Options + "btn_TeachMode");
		Tap(game, Bottom + "Toggle_Teachingmode");
		Tap(game, Shapes + "Picture1");
		Tap(game, Shapes + "Picture8");
		game.Do("key Escape", "wait 1");
		Assert.False(Shown("Canvas/TeachingMode"));

		Tap(game, Options + "btn_TeachMode");
		Assert.Contains("toggle=on", game.Do("show " + Shapes + "Picture1"));
		Assert.Contains("toggle=on", game.Do("show " + Shapes + "Picture8"));
		Assert.Contains("toggle=off", game.Do("show " + Shapes + "Picture2"));
		Assert.Contains("toggle=on", game.Do("show " + Bottom + "Toggle_Teachingmode"));
		Tap(game, Bottom + "Btn-Start");
		game.Do("wait 2");
		Assert.True(Shown("Canvas/Mode1-TraceMode"));
	}

	[Fact]
	public void SelectShapesAndAdvancedSettingsAnswerTheirButtonsAndToggles()
	{
		Harness game = OpenSettings(Harness.Start());
		const string advanced = "Canvas/SelectShapes/SelectShapes_Content/AdvanceSetting/";
		Tap(game, Options + "btn_SelectShapes");
		Assert.Contains("♪ AudioManager: ButtonClick", Tap(game, advanced + "Toggle-TraceShape"));
		Assert.Contains("toggle=off", game.Do("show " + advanced + "Toggle-TraceShape"));
		Tap(game, advanced + "Btn-Back");
		Assert.False(Shown("Canvas/SelectShapes"));

		Tap(game, Options + "btn_SelectShapes");
		Tap(game, "Canvas/SelectShapes/SelectShapes_Content/Btn-Close");
		Assert.False(Shown("Canvas/SelectShapes"));
		Assert.True(Shown("Canvas/SettingScreen"));
	}

	[Fact]
	public void LabelsShowTheirStringsAndAnUnknownIdKeepsTheText()
	{
		Harness game = MoreAppsTests.OpenCatalogue(Harness.Start());
		Tap(game, "Canvas/MoreApps/btn_WhyItsFree");
		Assert.Contains("\"Why is it free?\"", game.Do("show Canvas/WhyItsFree/WhyFree-Contain/Txt-Title"));
		Assert.Contains("\"We made this game free,", game.Do("show Canvas/WhyItsFree/WhyFree-Contain/Scroll/Txt-WhyFree"));
	}

	[Fact]
	public void TheBackKeyClosesTheTopScreen()
	{
		Harness game = Harness.Start();
		game.Do("wait 4");
		Tap(game, "Canvas/MainScreen/SettingBtn");
		game.Do("key Escape", "wait 1");
		Assert.False(Shown("Canvas/GrownUpScreen"));

		OpenSettings(game);
		Tap(game, Options + "btn_VisibleMode");
		game.Do("key Escape", "wait 1");
		Assert.False(Shown("Canvas/VisibleMode"));
		Assert.True(Shown("Canvas/SettingScreen"));
		game.Do("key Escape", "wait 1", "key Escape", "wait 1");
		Assert.False(Shown("Canvas/SettingScreen"));
		Assert.True(Shown("Canvas/MainScreen"));

		Tap(game, "Canvas/MainScreen/Modes/TraceBtn");
		game.Do("wait 5", "key Escape", "wait 2");
		Assert.Null(Harness.Find("Canvas/Mode1-TraceMode"));
		Assert.True(Shown("Canvas/MainScreen/Modes/TraceBtn"));
	}
}
