/*
 * Describes one selectable language by three strings and is serializable, so a list of them can be
 * stored in the LocaleData asset.
 */
using UnityEngine;

[System.Serializable]
public class Locale
{
    public string languageName;
    public string languageTitle;
	public string languageLocale;

    public Locale(string _languageName, string _languageTitle, string _languageLocale)
    {
        this.languageName = _languageName;
        this.languageTitle = _languageTitle;
		this.languageLocale = _languageLocale;
    }
}
