/*
 * Keeps a uGUI Text label translated: while enabled, it listens for locale changes and rewrites
 * the text from its stored identifier.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocaleText_uGUI : MonoBehaviour
{

    public string txtID=string.Empty;
    Text thisText;

    void Awake()
    {
        thisText = GetComponent<Text>();

    }

    void OnEnable()
    {
        LocaleManager.OnLocaleChangedEvent += OnLocaleChanged;
        // With no identifier set, it asks LocaleManager for one that matches the label's current
        // text.
        if (txtID == string.Empty && LocaleManager.Instance != null)
        {
            txtID = LocaleManager.Instance.GetIDFromText(thisText.text);
        }
        if (LocaleManager.Instance != null) 
		OnLocaleChanged(LocaleManager.Instance.currentLocale);

    }

    void OnDisable()
    {
        // Unsubscribing stops the static event from calling this disabled component.
        LocaleManager.OnLocaleChangedEvent -= OnLocaleChanged;
    }

    void OnLocaleChanged(Locale locale)
    {
		if(txtID != string.Empty)
        	thisText.setTextWithID(txtID);
        
    }


}
