/*
 * Holds the game's current language and its strings. The languages come from the LocaleData asset
 * (Resources/DataFiles/LocaleData); the first is used, and its strings are read from
 * Resources/DataFiles/Locale/<languageLocale> into xDocLocale as <string name="id">text</string>
 * elements, where labels look up their text by id. OnLocaleChangedEvent tells labels that a
 * language has been loaded.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

public class LocaleManager : Singleton<LocaleManager>
{
	public Locale currentLocale;
	public XDocument xDocLocale;
	public static event Action<Locale> OnLocaleChangedEvent;

	void Awake()
	{
		LocaleData localeData = Resources.Load("DataFiles/LocaleData", typeof(LocaleData)) as LocaleData;
		currentLocale = localeData.LocaleManagerData[0];
		TextAsset strings = Resources.Load("DataFiles/Locale/" + currentLocale.languageLocale, typeof(TextAsset)) as TextAsset;
		xDocLocale = XDocument.Parse(strings.text);
		if (OnLocaleChangedEvent != null)
		{
			OnLocaleChangedEvent(currentLocale);
		}
	}

	/// <summary>
	/// The id of the string whose text is exactly this, or string.Empty when there is none.
	/// </summary>
	public string GetIDFromText(string text)
	{
		XElement found = xDocLocale.Descendants("string").FirstOrDefault(element => element.Value == text);
		return found != null ? found.Attribute("name").Value : string.Empty;
	}
}
