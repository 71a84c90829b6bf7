/*
 * Keeps the toy, sticker and stamp collection data as XML documents in persistent storage. It
 * copies fresh files from bundled resources on first run or once enough hours have passed since
 * the last open. On Start it checks the saved last-open time and copies files as needed, then
 * parses the three persistent files into public XDocuments that other code edits and writes back
 * with the Save methods.
 */
using System;
using System.Globalization;
using UnityEngine;

using System.Xml.Linq;
public class GameDataManager : Singleton<GameDataManager> {



    System.DateTime OldTime;
    System.DateTime NewTime;

    public XDocument xDocStickers;
    public XDocument xDocToys;
    public XDocument xdocStamp;

    public Animator Bg;
  

    /// <summary>
    /// Compared against whole elapsed hours, so 24 means a daily reset.
    /// </summary>
    public int stickerResetHours = 24;

    void Start()
    {
      
        // Must run before InitializeDataXML so the persistent files exist when they are parsed.
        CheckForLastOpenedDate();
    
        InitializeDataXML();
    }

    void OnEnable()
    {
       
    }
    void CheckForWeek()
    {
        System.DateTime currentDateTime = GetCurrentDateTime();
        string lastOpenedDateString = PlayerPrefs.GetString("LastOpenedDay", currentDateTime.ToString(CultureInfo.InvariantCulture));
        System.DateTime lastOpenedDateTime = System.Convert.ToDateTime(lastOpenedDateString, CultureInfo.InvariantCulture);

        Debug.LogError("PLAYERDATA  lastOpenedDateString :: " + lastOpenedDateString);

        int dayCount = (int)(currentDateTime - lastOpenedDateTime).TotalDays;

        bool isResetWeekWise = (dayCount) >= 7 ? true : false;
        bool isReset = (dayCount) >= 14 ? true : false;

        Debug.LogError("PLAYERDATA    ResetCountMoreapp :: " + isReset);

        if (isReset && PlayerPrefs.GetInt("WeekCount", 0) == 1)
        {
            PlayerPrefs.DeleteKey("MoreAppParentClicked");
        }
        
        else if (PlayerPrefs.GetInt("WeekCount", 0) == 0)
        {
            ResetPlayerPrefs(isResetWeekWise);

        }

        PlayerPrefs.SetString("LastOpenedDay", currentDateTime.ToString(CultureInfo.InvariantCulture));
    }

    void ResetPlayerPrefs(bool isReset)
    {

        Debug.LogError("PLAYERDATA   isreset >> " + isReset);

        if (isReset)
        {
            PlayerPrefs.SetInt("WeekCount", 1);

            PlayerPrefs.DeleteKey("MoreAppKidsClicked");
            PlayerPrefs.DeleteKey("MoreAppParentClicked");
        }
    }
    void CheckForLastOpenedDate()
    {
        System.DateTime currentDateTime = GetCurrentDateTime();
        // With no saved value the default is now, so a first launch counts 0 hours and only copies
        // files that are missing.
        string lastOpenedDateString = PlayerPrefs.GetString("LastOpenedDate", currentDateTime.ToString(CultureInfo.InvariantCulture));
        System.DateTime lastOpenedDateTime = System.Convert.ToDateTime(lastOpenedDateString, CultureInfo.InvariantCulture);

        // The cast truncates: a last open 23.9 hours ago gives 23, so there is no reset with the
        // default 24, while 30 hours ago gives 30 and all three files are overwritten from
        // resources.
        int todayCount = (int)(currentDateTime - lastOpenedDateTime).TotalHours;

        bool isReset = todayCount >= stickerResetHours ? true : false;
        
     
        CreateDataXML("DataFiles", "ToyCollection", isReset);
        CreateDataXML("DataFiles", "StickerCollection", isReset);
        CreateDataXML("DataFiles", "StampData", isReset);
        
        PlayerPrefs.SetString("LastOpenedDate", currentDateTime.ToString(CultureInfo.InvariantCulture));
 
    }
 


    /// <summary>
    /// Returns true without copying when the persistent file exists and no reset is forced;
    /// otherwise it copies DataFiles/fileName from application resources, and returns false only
    /// when that bundled file is missing.
    /// </summary>
    bool CreateDataXML(string path, string fileName, bool doOverrightForced)
    {
        if (!doOverrightForced && XMLParser.fileExists(fileName + ".xml", XMLParser.FileLocation.PersistantResource))
        {
            return true;
        }

        if(XMLParser.fileExists(path + "/" + fileName + ".xml",XMLParser.FileLocation.ApplicationResource))
        {

           XDocument xDoc = XMLParser.ParseXML(path + "/" + fileName, XMLParser.FileLocation.ApplicationResource);
           XMLParser.SaveXMLToPath(xDoc, fileName + ".xml");

             return true;
        }

         return false;
    }

    void InitializeDataXML()
    {
        xDocStickers = XMLParser.ParseXML("StickerCollection.xml", XMLParser.FileLocation.PersistantResource, true, false);
        xDocToys = XMLParser.ParseXML("ToyCollection.xml", XMLParser.FileLocation.PersistantResource, true, false);
        xdocStamp = XMLParser.ParseXML("StampData.xml", XMLParser.FileLocation.PersistantResource, true, false);
    }

    void OnDestroy()
    {

        System.DateTime currentDateTime = GetCurrentDateTime();
        // Because the time is also saved here, elapsed hours are counted from the last close or
        // open, not from the last reset.
        PlayerPrefs.SetString("LastOpenedDate", currentDateTime.ToString(CultureInfo.InvariantCulture));
    }

    System.DateTime GetCurrentDateTime()
    {
        return System.DateTime.Now;
    }

    

    public void SaveStickerData()
    {
         // Writes under the same file name InitializeDataXML reads, so the edits load again next
         // launch unless a reset overwrites them.
         XMLParser.SaveXML(xDocStickers, "StickerCollection.xml" );
        
    }

    public void SaveToyData()
    {
         XMLParser.SaveXML(xDocToys, "ToyCollection.xml" );
    }


    public void SaveStampData()
    {
         XMLParser.SaveXML(xdocStamp, "StampData.xml" );
    }
   
}
