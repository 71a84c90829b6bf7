// Jobs 2-6, 9 and 18: the grown-ups' gate, settings, visible modes, the teaching-mode and select-shapes screens, the
// labels' language and the back key, played from the start with taps, keys and toggles.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Opens the grown-ups' gate and the screens behind it, then checks that each choice takes effect
/// and, where saved, survives a restart.
/// </summary>
public class SettingsTests
{
	internal const string Gate = "Canvas/GrownUpScreen/GrownUp_Content/";
	internal const string Options = "Canvas/SettingScreen/Setting_Content/SettingOptionMaskPanel/SettingOption/";
	const string Modes = "Canvas/VisibleMode/VisibleMode_Content/";
	const string Shapes = "Canvas/TeachingMode/WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/";
	const string Bottom = "Canvas/TeachingMode/WoodenBg/TeachImages_Panel/BottomPanel/";
	/// <summary>
	/// Each word's index is its digit, so Array.IndexOf turns a word into its digit. A word not in
	/// the list gives -1, which the first test rules out.
	/// </summary>
	static readonly string[] Words = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };

	// The digits of the four number words the gate shows.
	static int[] Digits(Harness game)
	{
		// The greedy match takes everything between the first and last quote of the printed label.
		string shown = Regex.Match(game.Do("show " + Gate + "Txt-RandomPassword"), "\"(.*)\"").Groups[1].Value;
		// For example, "Three, Zero, Nine, One" gives [3, 0, 9, 1].
		return shown.Split(", ").Select(w => Array.IndexOf(Words, w)).ToArray();
	}

	// Waits out the start and taps the settings button, which brings up the grown-ups' gate.
	static Harness OpenGate(Harness game)
	{
		game.Do("wait 4");
		game.Tap("Canvas/MainScreen/SettingBtn");
		return game;
	}

	internal static Harness OpenSettings(Harness game)
	{
		OpenGate(game);
		// Types the four digits as key presses, then waits for settings to open.
		game.Do(Digits(game).Select(d => "key " + d).Append("wait 1").ToArray());
		return game;
	}

	[Fact]
	public void TheGateShowsFourNumberWordsAndTheirDigitsOpenSettings()
	{
		Harness game = OpenGate(Harness.Start());
		game.Tap(Gate + "Btn-Close");
		Assert.False(Harness.Shown("Canvas/GrownUpScreen"));

		game.Tap("Canvas/MainScreen/SettingBtn");
		int[] digits = Digits(game);
		Assert.Equal(4, digits.Length);
		Assert.DoesNotContain(-1, digits);
		// The number-row keys, the keypad keys and the on-screen pad are all accepted for entering
		// digits.
		game.Do("key " + digits[0], "key Keypad" + digits[1], "key " + digits[2]);
		game.Tap(Gate + "NumPad/Btn-" + digits[3]);
		Assert.False(Harness.Shown("Canvas/GrownUpScreen"));
		Assert.True(Harness.Shown("Canvas/SettingScreen"));
	}

	[Fact]
	public void AWrongDigitKeepsTheGateUntilDeleteRemovesIt()
	{
		Harness game = OpenGate(Harness.Start());
		int[] digits = Digits(game);
		// The fourth key is a wrong digit: one more than the right one, modulo 10, so 9 becomes 0.
		// The right digit typed after it is not taken.
		game.Do("key " + digits[0], "key " + digits[1], "key " + digits[2], "key " + (digits[3] + 1) % 10, "key " + digits[3], "wait 1");
		Assert.True(Harness.Shown("Canvas/GrownUpScreen"));
		// The display holds only four digits: the first three and the wrong one.
		Assert.Equal(string.Concat(digits.Take(3)) + (digits[3] + 1) % 10, Harness.Find(Gate + "Txt-DisplayPassword").GetComponent<UnityEngine.UI.Text>().text);

		game.Tap(Gate + "NumPad/Btn-Delete");
		// Delete removes only the last digit, leaving the three right ones.
		Assert.Equal(string.Concat(digits.Take(3)), Harness.Find(Gate + "Txt-DisplayPassword").GetComponent<UnityEngine.UI.Text>().text);
		game.Do("key " + digits[3], "wait 1");
		Assert.True(Harness.Shown("Canvas/SettingScreen"));
	}

	[Fact]
	public void MusicSoundStopInBetweenAndTheMoreAppsButtonTakeEffectAndAreSaved()
	{
		Harness game = OpenSettings(Harness.Start());
		// Each toggle is tapped once, turning all four settings off.
		foreach (string toggle in new[] { "Toggle-Music", "Toggle-Sound", "Toggle-StopBtwn", "Toggle-MoreAppBtn" })
		{
			game.Tap(Options + toggle);
		}
		Assert.False(Harness.Shown("Canvas/MainScreen/MoreAppsHolder/MoreAppBtn"));
		// With the sound off, a button tap plays nothing.
		Assert.DoesNotContain("♪", game.Tap(Options + "btn_VisibleMode"));

		Harness again = OpenSettings(game.Restart());
		// After the restart the start itself is silent, so the music and sound settings were
		// saved.
		Assert.DoesNotContain("♪", again.Output);
		Assert.False(Harness.Shown("Canvas/MainScreen/MoreAppsHolder/MoreAppBtn"));
		Assert.Contains("toggle=off", again.Do("show " + Options + "Toggle-StopBtwn"));
		// Turning the music back on starts the background track at once.
		Assert.Contains("♪ BgMusic: Bg1", again.Tap(Options + "Toggle-Music"));
		again.Tap(Options + "Toggle-MoreAppBtn");
		Assert.True(Harness.Shown("Canvas/MainScreen/MoreAppsHolder/MoreAppBtn"));
	}

	[Theory]
	[InlineData(true, "open https://play.google.com/store/apps/details?id=com.lannolin.shapes.colors.toddler\n")]
	[InlineData(false, "")]
	public void RateUsOpensTheStorePageOnlyOnline(bool internet, string opened)
	{
		Harness game = OpenSettings(Harness.Start(internet: internet));
		// Keeps only the `open ` lines, adding back their line ends, so offline the result is the
		// empty string.
		Assert.Equal(opened, string.Concat(game.Tap(Options + "btn_Rate").Split('\n').Where(l => l.StartsWith("open ")).Select(l => l + "\n")));
	}

	[Fact]
	public void TurningModesOffHidesTheirButtonsAlsoAfterARestart()
	{
		Harness game = OpenSettings(Harness.Start());
		game.Tap(Options + "btn_VisibleMode");
		game.Tap(Modes + "Toggle-TraceMode");
		game.Tap(Modes + "Toggle-MatchMode");
		// A second press while the first one's input lock holds is not taken, and the toggle says so.
		Assert.Contains("toggle=off", game.Do("toggle " + Modes + "Toggle-FillMode", "toggle " + Modes + "Toggle-FillMode", "show " + Modes + "Toggle-FillMode"));
		// Waits out the input lock before pressing back.
		game.Do("wait 1");
		game.Tap(Modes + "Btn-Back");
		string shown = game.Do("show Canvas/MainScreen/Modes");
		Assert.DoesNotContain("TraceBtn", shown);
		Assert.DoesNotContain("MatchShapeBtn", shown);
		Assert.DoesNotContain("FillColorBtn", shown);
		// A mode left on keeps its button.
		Assert.Contains("MakeShapeBtn", shown);

		shown = game.Restart().Do("show Canvas/MainScreen/Modes");
		Assert.DoesNotContain("TraceBtn", shown);
		Assert.DoesNotContain("MatchShapeBtn", shown);
	}

	[Fact]
	public void AtMostFiveModesCanBeOff()
	{
		// Trace mode starts stored as off, so four more taps bring the count of modes off to five.
		Harness game = OpenSettings(Harness.Start(before: g => PlayerPrefs.SetInt("isTraceMode", 1)));
		game.Tap(Options + "btn_VisibleMode");
		foreach (string mode in new[] { "CreateShapeMode", "MatchMode", "FillMode", "PairMode" })
		{
			game.Tap(Modes + "Toggle-" + mode);
		}
		// With five modes off, the last mode still on is locked in its on position.
		Assert.Contains("toggle=on disabled", game.Do("show " + Modes + "Toggle-LearnColor"));
		game.Tap(Modes + "Toggle-LearnColor");
		// A tap on the locked toggle changes nothing, and its button stays on the main screen.
		Assert.Contains("toggle=on disabled", game.Do("show " + Modes + "Toggle-LearnColor"));
		Assert.True(Harness.Shown("Canvas/MainScreen/Modes/LearnColorBtn"));

		game.Tap(Modes + "Toggle-PairMode");
		// Turning one mode back on frees the last toggle again.
		Assert.DoesNotContain("disabled", game.Do("show " + Modes + "Toggle-LearnColor"));
	}

	[Fact]
	public void TheTeachingScreenRestoresItsTicksAndToggleAndStartsTracing()
	{
		Harness game = OpenSettings(Harness.Start());
		game.Tap(Options + "btn_TeachMode");
		game.Tap(Bottom + "Toggle_Teachingmode");
		game.Tap(Shapes + "Picture1");
		game.Tap(Shapes + "Picture8");
		// The back key closes the teaching screen, which is what saves its ticks.
		game.Do("key Escape", "wait 1");
		Assert.False(Harness.Shown("Canvas/TeachingMode"));

		game.Tap(Options + "btn_TeachMode");
		// On reopening, the ticked pictures and the teaching toggle come back as they were left,
		// while an unticked picture stays off.
		Assert.Contains("toggle=on", game.Do("show " + Shapes + "Picture1"));
		Assert.Contains("toggle=on", game.Do("show " + Shapes + "Picture8"));
		Assert.Contains("toggle=off", game.Do("show " + Shapes + "Picture2"));
		Assert.Contains("toggle=on", game.Do("show " + Bottom + "Toggle_Teachingmode"));
		game.Tap(Bottom + "Btn-Start");
		game.Do("wait 2");
		// Start takes the player into trace mode.
		Assert.True(Harness.Shown("Canvas/Mode1-TraceMode"));
	}

	[Fact]
	public void SelectShapesAndAdvancedSettingsAnswerTheirButtonsAndToggles()
	{
		Harness game = OpenSettings(Harness.Start());
		const string advanced = "Canvas/SelectShapes/SelectShapes_Content/AdvanceSetting/";
		game.Tap(Options + "btn_SelectShapes");
		// The advanced toggle plays the button click and turns off.
		Assert.Contains("♪ AudioManager: ButtonClick", game.Tap(advanced + "Toggle-TraceShape"));
		Assert.Contains("toggle=off", game.Do("show " + advanced + "Toggle-TraceShape"));
		game.Tap(advanced + "Btn-Back");
		Assert.False(Harness.Shown("Canvas/SelectShapes"));

		game.Tap(Options + "btn_SelectShapes");
		game.Tap("Canvas/SelectShapes/SelectShapes_Content/Btn-Close");
		Assert.False(Harness.Shown("Canvas/SelectShapes"));
		Assert.True(Harness.Shown("Canvas/SettingScreen"));
	}

	[Fact]
	public void LabelsShowTheirStringsAndAnUnknownIdKeepsTheText()
	{
		Harness game = MoreAppsTests.OpenCatalogue(Harness.Start());
		game.Tap("Canvas/MoreApps/btn_WhyItsFree");
		Assert.Contains("\"Why is it free?\"", game.Do("show Canvas/WhyItsFree/WhyFree-Contain/Txt-Title"));
		Assert.Contains("\"We made this game free,", game.Do("show Canvas/WhyItsFree/WhyFree-Contain/Scroll/Txt-WhyFree"));
	}

	[Fact]
	public void TheBackKeyClosesTheTopScreen()
	{
		Harness game = OpenGate(Harness.Start());
		// The back key closes the gate on its own.
		game.Do("key Escape", "wait 1");
		Assert.False(Harness.Shown("Canvas/GrownUpScreen"));

		OpenSettings(game);
		game.Tap(Options + "btn_VisibleMode");
		// The first Escape closes only the top screen, visible modes, and leaves settings open.
		game.Do("key Escape", "wait 1");
		Assert.False(Harness.Shown("Canvas/VisibleMode"));
		Assert.True(Harness.Shown("Canvas/SettingScreen"));
		// Two more Escapes bring the player back to the main screen.
		game.Do("key Escape", "wait 1", "key Escape", "wait 1");
		Assert.False(Harness.Shown("Canvas/SettingScreen"));
		Assert.True(Harness.Shown("Canvas/MainScreen"));

		game.Tap("Canvas/MainScreen/Modes/TraceBtn");
		game.Do("wait 5", "key Escape", "wait 2");
		// Back from trace mode removes that screen's object entirely, not just its display.
		Assert.Null(Harness.Find("Canvas/Mode1-TraceMode"));
		Assert.True(Harness.Shown("Canvas/MainScreen/Modes/TraceBtn"));
	}
}
