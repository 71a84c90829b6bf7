/*
 * Sets uGUI Text and TextMesh labels either to literal strings or to the wording found by text
 * identifier in LocaleManager's current XML document. Every lookup goes through GetTextFromID,
 * which returns an empty string on any miss, and each setter then keeps the label's existing text
 * rather than blanking it. On a hit, the identifier is also stored on any attached
 * LocaleText_uGUI, so the label translates itself again after a language change.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml.Linq;
using System.Linq;

/// <summary>
/// One placeholder and its replacement, such as Key "{0}" with Value "12".
/// </summary>
public class TextFormation
{
    public TextFormation(string _Key, string _Value)
    {
        Key = _Key;
        Value = _Value;
    }

    public string Key { get; set; }
    public string Value { get; set; }
}
public static class LocalizationExtention
{
    public static void setText (this Text _txt, string _text) //widget is any object that derives from Text
    {
        _txt.text = _text;
    }

    public static void setText(this TextMesh _txt, string _text)
    {
        _txt.text = _text;
    }

    public static void setTextWithID(this Text _txt, string _txtID) //widget is any object that derives from Text
    {
        string value = GetTextFromID(_txtID);
        // Only a successful lookup records the identifier, so an unknown identifier never
        // overwrites the one the label already has.
        if (!value.Equals(string.Empty))
        {
            LocaleText_uGUI localeText = _txt.GetComponent<LocaleText_uGUI>();
            if (localeText != null)
            {
                localeText.txtID = _txtID;
            }
        }
        // An empty result keeps the current text, and a wording of exactly "@" clears the label.
        _txt.text = !value.Equals(string.Empty) ? (value.Equals( "@")? string.Empty:value) : _txt.text;
    }

    public static void setFormattedTextWithID(this Text _txt, string _txtID, TextFormation formation) //widget is any object that derives from Text
    {
        string value = GetTextFromID(_txtID);
        if (!value.Equals(string.Empty))
        {
            LocaleText_uGUI localeText = _txt.GetComponent<LocaleText_uGUI>();
            if (localeText != null)
            {
                localeText.txtID = _txtID;
            }
            // Every occurrence of the key is replaced, so the wording "Score: {0}" with Key "{0}"
            // and Value "12" becomes "Score: 12".
            if (value.Contains(formation.Key))
            {
                value = value.Replace(formation.Key, formation.Value);
            }
        }
        _txt.text = !value.Equals(string.Empty) ? value : _txt.text;
    }

    public static void setTextWithID(this TextMesh _txt, string _txtID)
    {
        string value = GetTextFromID(_txtID);
        if (!value.Equals(string.Empty))
        {
            LocaleText_uGUI localeText = _txt.GetComponent<LocaleText_uGUI>();
            if (localeText != null)
            {
                localeText.txtID = _txtID;
            }
        }
        _txt.text = !value.Equals(string.Empty) ? value : _txt.text;
    }

    public static void setFormattedTextWithID(this TextMesh _txt, string _txtID, TextFormation formation)
    {
        string value = GetTextFromID(_txtID);
        if (!value.Equals(string.Empty))
        {
            LocaleText_uGUI localeText = _txt.GetComponent<LocaleText_uGUI>();
            if (localeText != null)
            {
                localeText.txtID = _txtID;
            }
            if (value.Contains(formation.Key))
            {
                value = value.Replace(formation.Key, formation.Value);
            }
        }
        _txt.text = !value.Equals(string.Empty) ? value : _txt.text;
    }

    /// <summary>
    /// Returns the first string element whose name attribute equals the identifier. An empty
    /// identifier, no manager instance, no loaded document, no match or an empty element all give
    /// string.Empty.
    /// </summary>
    public static string GetTextFromID(string _txtID)
    {

        if (_txtID != string.Empty && LocaleManager.Instance)
        {
            if (LocaleManager.Instance.xDocLocale != null)
            {
                XElement found = LocaleManager.Instance.xDocLocale.Descendants("string").Where(element => element.Attribute("name").Value == _txtID).FirstOrDefault();

                if (found != null && found.Value != string.Empty)
                {
                    return found.Value;
                }
            }



            return string.Empty;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Returns null when the label has no LocaleText_uGUI; otherwise returns its stored identifier,
    /// which may be empty.
    /// </summary>
    public static string GetTextID(this Text _txt)
    {
        if (_txt.GetComponent<LocaleText_uGUI>() != null)
        {
            return _txt.GetComponent<LocaleText_uGUI>().txtID;
        }
        return null;
    }
}
