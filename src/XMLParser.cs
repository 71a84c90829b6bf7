/*
 * Reads and writes the game's XML documents. ApplicationResource files are the text assets shipped
 * in Resources (path without Resources/, ".xml" optional); PersistantResource files live under
 * Application.persistentDataPath. Saved collections are kept encrypted with DataEncryptor: ParseXML
 * decrypts when asked (Rijndael and/or Base64, DataEncryptor's two pairs) unless the file is still
 * plain XML, as a copy of a shipped file is; SaveXMLToPath writes such a plain copy and SaveXML
 * writes a document encrypted.
 */
using System.IO;
using System.Xml.Linq;
using UnityEngine;

public static class XMLParser
{
	public enum FileLocation
	{
		ApplicationResource,
		PersistantResource
	}

	public static bool fileExists(string fileName, FileLocation location)
	{
		if (location == FileLocation.ApplicationResource)
		{
			return Resources.Load(ResourcePath(fileName), typeof(TextAsset)) != null;
		}
		return File.Exists(PersistentPath(fileName));
	}

	public static XDocument ParseXML(string fileName, FileLocation location)
	{
		return ParseXML(fileName, location, false, false);
	}

	public static XDocument ParseXML(string fileName, FileLocation location, bool isEncrypted, bool isBase64)
	{
		string text;
		if (location == FileLocation.ApplicationResource)
		{
			text = (Resources.Load(ResourcePath(fileName), typeof(TextAsset)) as TextAsset).text;
		}
		else
		{
			text = File.ReadAllText(PersistentPath(fileName));
		}
		if (!text.TrimStart().StartsWith("<"))
		{
			if (isEncrypted)
			{
				text = DataEncryptor.Decrypt(text);
			}
			if (isBase64)
			{
				text = DataEncryptor.DecryptBase64(text);
			}
		}
		return XDocument.Parse(text);
	}

	/// <summary>
	/// Writes the document as plain XML under persistentDataPath.
	/// </summary>
	public static void SaveXMLToPath(XDocument xDoc, string fileName)
	{
		File.WriteAllText(PersistentPath(fileName), xDoc.ToString());
	}

	/// <summary>
	/// Writes the document under persistentDataPath, encrypted for ParseXML(..., true, false).
	/// </summary>
	public static void SaveXML(XDocument xDoc, string fileName)
	{
		File.WriteAllText(PersistentPath(fileName), DataEncryptor.Encrypt(xDoc.ToString()));
	}

	static string ResourcePath(string fileName)
	{
		return fileName.EndsWith(".xml") ? fileName.Substring(0, fileName.Length - 4) : fileName;
	}

	static string PersistentPath(string fileName)
	{
		return Path.Combine(Application.persistentDataPath, fileName);
	}
}
