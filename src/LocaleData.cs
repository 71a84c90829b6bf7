/*
 * Asset holding the list of languages the game can switch between.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class LocaleData : ScriptableObject
{
    public List<Locale> LocaleManagerData = new List<Locale>();
}
