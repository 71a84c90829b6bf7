/*
 * Holds app-wide settings in static fields, loads them from PlayerPrefs and fills the review and
 * cross-promotion links for the chosen store. When the component is enabled, CheckToggleStatus
 * runs first and then SetMarketPlaceLinks, so every static field is set before other scripts read
 * it. Settings screens write toggles back through SaveToggleData or SaveHIdeImageToggleData, which
 * save the choice and return the new flag for the caller to store. ColorIs turns a numeric colour
 * code into its English name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConstantData : Singleton<ConstantData> {

    /// <summary>
    /// These flags are static, so every scene sees one shared value. The initial values are only
    /// defaults until CheckToggleStatus overwrites them from saved prefs.
    /// </summary>
    public static bool isMagneticEffect = true;
    public static bool isRandomSequencePiece;
	/// <summary>
	/// Selects the link set in SetMarketPlaceLinks. It is compared after lowercasing, so "Google"
	/// works too, and only "google", "ios", "amazon" and "samsung" are recognised.
	/// </summary>
	public static string MarketPlace = "google";
	public static bool IsMoreAppKids = true;

    public static bool isTraceModeVisible = true;
    public static bool isCreateShapeModeVisible = true;
    public static bool isMatchShapeModeVisible = true;
    public static bool isFillColorModeModeVisible = true;
    public static bool isPairModeVisible = true;
    public static bool isLearnColorModeVisible = true;
    /// <summary>
    /// These four start false and this class never reads them from prefs, so they hold only
    /// run-time state.
    /// </summary>
    public static bool isClosePressed;
    public static bool IsGameLoadFirstTime;
    public static bool isGiftBoxPressed;
    public static bool MoreAPPLoaded;
    public static bool IsMoreAppBtn = true;
    public static bool StopBtwn = true;

    public static bool IsShowModel = true;

    /// <summary>
    /// Stays empty until SetMarketPlaceLinks runs with a recognised marketplace.
    /// </summary>
    public static string RATE_US_URL = string.Empty;
    public static string RateUSTxt = string.Empty;

    //for all-more app
    public static string ABCKIDSURL = " ";
    /// <summary>
    /// Each cross-promotion link holds a single space until a branch of SetMarketPlaceLinks assigns
    /// it.
    /// </summary>
    public static string MATHKIDSURL = " ";
    public static string SPELLKIDSURL = " ";
    public static string KIDS123NumbersURL = " ";
    public static string PUZZLEKIDSURL = " ";
    public static string FRUITCUBEBLASTURL = " ";
    public static string GUMMYPARADISEURL = " ";
    public static string BALLOONPARADISEURL = " ";
    public static string ICECREANPARADISEURL = " ";

    /// <summary>
    /// Unity calls this every time the object is enabled, so re-enabling reloads the toggles from
    /// prefs and rebuilds the links.
    /// </summary>
    void OnEnable()
    {
        CheckToggleStatus();
		SetMarketPlaceLinks();
    }

    /// <summary>
    /// Public and static so other code can call it again after changing MarketPlace. Each branch
    /// overwrites only the fields it assigns. Any field a branch skips keeps its previous value,
    /// and so does every field when the marketplace is not recognised.
    /// </summary>
    public static void SetMarketPlaceLinks()
    {
		// The lowercase value is written back to the field, so MarketPlace stays lowercase
		// afterwards.
		ConstantData.MarketPlace = ConstantData.MarketPlace.ToLower();
        if (ConstantData.MarketPlace == "google")
        {
            ConstantData.RateUSTxt = "Please Visit Google Play Store to Review";
            ConstantData.RATE_US_URL = "https://play.google.com/store/apps/details?id=com.lannolin.shapes.colors.toddler";

            //for all more app
            ConstantData.SPELLKIDSURL = "https://play.google.com/store/apps/details?id=com.lannolin.abc.spelling.toddler.spell.phonics";
            ConstantData.KIDS123NumbersURL = "https://play.google.com/store/apps/details?id=com.lannolin.numbers123.toddler.counting.tracing";
            ConstantData.PUZZLEKIDSURL = "https://play.google.com/store/apps/details?id=com.lannolin.jigsaw.puzzles.kids";
            ConstantData.ABCKIDSURL = "https://play.google.com/store/apps/details?id=com.lannolin.abc_kids_toddler_tracing_phonics";
            ConstantData.MATHKIDSURL = "https://play.google.com/store/apps/details?id=com.lannolin.math.kids.counting";
            ConstantData.FRUITCUBEBLASTURL = "https://play.google.com/store/apps/details?id=com.lannolin.tap.blast.match3.puzzle";
            ConstantData.GUMMYPARADISEURL = "https://play.google.com/store/apps/details?id=com.lannolin.gummy.paradise.drag.match";
            ConstantData.BALLOONPARADISEURL = "https://play.google.com/store/apps/details?id=com.lannolin.match3_balloon_puzzle_game";
            ConstantData.ICECREANPARADISEURL = "https://play.google.com/store/apps/details?id=com.lannolin.ice.cream.paradise.match3";
        }
        else if (ConstantData.MarketPlace == "ios")
        {
            ConstantData.RateUSTxt = "Please Visit App Store to Review";
            ConstantData.RATE_US_URL = "http://itunes.apple.com/app/idSHAPES_APP_ID";

            //for all more app
            ConstantData.ABCKIDSURL = "http://itunes.apple.com/app/idABC_KIDS_APP_ID";
            ConstantData.SPELLKIDSURL = "http://itunes.apple.com/app/idSPELL_KIDS_APP_ID";
            ConstantData.KIDS123NumbersURL = "http://itunes.apple.com/app/idNUMBERS_KIDS_APP_ID";
            ConstantData.PUZZLEKIDSURL = "http://itunes.apple.com/app/idPUZZLE_KIDS_APP_ID";
            ConstantData.MATHKIDSURL = "http://itunes.apple.com/app/idMATH_KIDS_APP_ID";
            ConstantData.GUMMYPARADISEURL = "http://itunes.apple.com/app/idGUMMY_PARADISE_APP_ID";
            ConstantData.BALLOONPARADISEURL = "http://itunes.apple.com/app/idBALLOON_PARADISE_APP_ID";
            ConstantData.ICECREANPARADISEURL = "http://itunes.apple.com/app/idICE_CREAM_PARADISE_APP_ID";
        }
        else if (ConstantData.MarketPlace == "amazon")
        {
            ConstantData.RateUSTxt = "Please Visit Amazon Appstore To Review";
            ConstantData.RATE_US_URL = "http://www.amazon.com/gp/mas/dl/android?p=com.lannolin.shapes.colors.toddler";

            //for all more app
            ConstantData.SPELLKIDSURL = "http://www.amazon.com/gp/mas/dl/android?p=com.lannolin.abc.spelling.toddler.spell.phonics";
            ConstantData.KIDS123NumbersURL = "http://www.amazon.com/gp/mas/dl/android?p=com.lannolin.numbers123.toddler.counting.tracing";
            ConstantData.PUZZLEKIDSURL = "http://www.amazon.com/gp/mas/dl/android?p=com.lannolin.jigsaw.puzzles.kids";
            ConstantData.ABCKIDSURL = "http://www.amazon.com/gp/mas/dl/android?p=com.lannolin.abc_kids_toddler_tracing_phonics";
            ConstantData.MATHKIDSURL = "http://www.amazon.com/gp/mas/dl/android?p=com.lannolin.math.kids.counting";
            ConstantData.GUMMYPARADISEURL = "http://www.amazon.com/gp/mas/dl/android?p=com.lannolin.gummy.paradise.drag.match";
            ConstantData.BALLOONPARADISEURL = "http://www.amazon.com/gp/mas/dl/android?p=com.lannolin.match3_balloon_puzzle_game";
            ConstantData.ICECREANPARADISEURL = "http://www.amazon.com/gp/mas/dl/android?p=com.lannolin.ice.cream.paradise.match3";
        }
        else if (ConstantData.MarketPlace == "samsung")
        {
            ConstantData.RateUSTxt = "Please Visit Samsung App Store To Review";
            ConstantData.RATE_US_URL = "samsungapps://ProductDetail/com.lannolin.shapes.colors.toddler";
			
			//for all more app
            ConstantData.SPELLKIDSURL = "samsungapps://ProductDetail/com.lannolin.abc.spelling.toddler.spell.phonics";
            ConstantData.KIDS123NumbersURL = "samsungapps://ProductDetail/com.lannolin.numbers123.toddler.counting.tracing";
            ConstantData.PUZZLEKIDSURL = "samsungapps://ProductDetail/com.lannolin.jigsaw.puzzles.kids";
            ConstantData.ABCKIDSURL = "samsungapps://ProductDetail/com.lannolin.abc_kids_toddler_tracing_phonics";
            ConstantData.MATHKIDSURL = "samsungapps://ProductDetail/com.lannolin.math.kids.counting";
            ConstantData.GUMMYPARADISEURL = "samsungapps://ProductDetail/com.lannolin.gummy.paradise.drag.match";
            ConstantData.BALLOONPARADISEURL = "samsungapps://ProductDetail/com.lannolin.match3_balloon_puzzle_game";
            ConstantData.ICECREANPARADISEURL = "samsungapps://ProductDetail/com.lannolin.ice.cream.paradise.match3";
        }
    }
    /// <summary>
    /// Every key follows one rule: a missing key or a stored 0 makes the flag true, and any other
    /// number makes it false. On a fresh install this shows all modes and turns on random order,
    /// the magnetic effect, stopping between and the more-apps button. The 0-means-on encoding
    /// matches SaveToggleData.
    /// </summary>
    void CheckToggleStatus()
	{
        if (PlayerPrefs.GetInt("isRandomSequencePiece", 0) == 0)
        {
            ConstantData.isRandomSequencePiece = true;
        }
        else
        {
            ConstantData.isRandomSequencePiece = false;
        }

        if (PlayerPrefs.GetInt("isMagneticEffect", 0) == 0)
        {
            ConstantData.isMagneticEffect = true;
        }
        else
        {
            ConstantData.isMagneticEffect = false;
        }

        if (PlayerPrefs.GetInt("isTraceMode", 0) == 0)
        {
            ConstantData.isTraceModeVisible = true;
        }
        else
        {
            ConstantData.isTraceModeVisible = false;
        }

        if (PlayerPrefs.GetInt("isCreateMode", 0) == 0)
        {
            ConstantData.isCreateShapeModeVisible = true;
        }
        else
        {
            ConstantData.isCreateShapeModeVisible = false;
        }

        // The key string is "isMaTchMode", so a save must pass exactly this string to reach the
        // same setting.
        if (PlayerPrefs.GetInt("isMaTchMode", 0) == 0)
        {
            ConstantData.isMatchShapeModeVisible = true;
        }
        else
        {
            ConstantData.isMatchShapeModeVisible = false;
        }

        if (PlayerPrefs.GetInt("isFillMode", 0) == 0)
        {
            ConstantData.isFillColorModeModeVisible = true;
        }
        else
        {
            ConstantData.isFillColorModeModeVisible = false;
        }

        if (PlayerPrefs.GetInt("isPairMode", 0) == 0)
        {
            ConstantData.isPairModeVisible = true;
        }
        else
        {
            ConstantData.isPairModeVisible = false;
        }

        if (PlayerPrefs.GetInt("isLearnColorMode", 0) == 0)
        {
            ConstantData.isLearnColorModeVisible = true;
        }
        else
        {
            ConstantData.isLearnColorModeVisible = false;
        }

        if (PlayerPrefs.GetInt("isAllowStopBetween", 0) == 0)
        {
            ConstantData.StopBtwn = true;
        }
        else
        {
            ConstantData.StopBtwn = false;
        }
        if (PlayerPrefs.GetInt("IsMoreAppBtn", 0) == 0)
        {
            ConstantData.IsMoreAppBtn = true;
        }
        else
        {
            ConstantData.IsMoreAppBtn = false;
        }
    }

    /// <summary>
    /// Works the opposite way to SaveToggleData: a ticked toggle stores 1 and returns false, and an
    /// unticked one stores 0 and returns true. The incoming SetVar is overwritten before it is
    /// read, so callers must assign the result, e.g. flag = SaveHIdeImageToggleData(t, key, flag).
    /// Under CheckToggleStatus's rule, a toggle ticked here reads back as off.
    /// </summary>
    public bool SaveHIdeImageToggleData(Toggle Status, string PrefsName, bool SetVar)
    {
        if (Status.isOn)
        {
            PlayerPrefs.SetInt(PrefsName, 1);
            SetVar = false;
        }
        else
        {
            PlayerPrefs.SetInt(PrefsName, 0);
            SetVar = true;
        }
        // Writes the prefs to disk now, so the choice survives if the app is killed before it
        // quits normally.
        PlayerPrefs.Save();
        return SetVar;
    }
    
    /// <summary>
    /// Stores 0 for a ticked toggle and 1 for an unticked one, which CheckToggleStatus reads as on
    /// and off, and returns the matching flag. For example, unticking a toggle saved under
    /// "isTraceMode" stores 1 and returns false, and the next load also gives false.
    /// </summary>
    public bool SaveToggleData(Toggle Status, string PrefsName, bool SetVar)
	{
        if (Status.isOn)
        {
            PlayerPrefs.SetInt(PrefsName, 0);
            SetVar = true;
        }
        else
        {
            PlayerPrefs.SetInt(PrefsName,1);
            SetVar = false ;
        }
        PlayerPrefs.Save();
        return SetVar;
	}

    /// <summary>
    /// Maps codes 1 to 8 to English colour names. Zero, negative numbers and anything above 8 match
    /// no case and return null, so callers must handle null.
    /// </summary>
    public string ColorIs(int colorCode)
    {
        string color = null;
        switch (colorCode)
        {
            case 1:
            color = "Yellow";
                break;
            case 2:
            color = "Purple";
                break;
            case 3:
            color = "Red";
                break;
            case 4:
            color = "Orange";
                break;
            case 5:
            color = "Brown";
                break;
            case 6:
            color ="Blue";
                break;
            case 7:
            color = "Green";
                break;
            case 8:
            color = "Pink";
                break;
        }
        return color;
    }

}
