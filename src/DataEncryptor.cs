/*
 * Converts strings to and from Base64 text, either after Rijndael encryption under a fixed
 * built-in key or directly from their UTF-8 bytes. Encrypt and Decrypt form one inverse pair, and
 * EncryptBase64 and DecryptBase64 form another; output from one pair can't be read by the other.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public class DataEncryptor : MonoBehaviour {

	public static string Encrypt(string toEncrypt)
	{
		try
		{
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes("ENCRYPTION_KEY_PLACEHOLDER_32BYT");
		byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
	
		var rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		ICryptoTransform cTransform = rDel.CreateEncryptor();
		// PKCS7 padding always adds 1 to 16 bytes, so a 5-byte input yields one 16-byte block,
		// which Base64 turns into 24 characters.
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return Convert.ToBase64String(resultArray, 0, resultArray.Length);
		}
		catch(FormatException e) 
		{
			Debug.LogError(e.StackTrace); 
			return toEncrypt; 
		}
	}

	public static string Decrypt(string toDecrypt)
	{
	
		try
		{
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes("ENCRYPTION_KEY_PLACEHOLDER_32BYT");
		// Input that isn't valid Base64 throws FormatException here and is returned unchanged;
		// other exception types propagate to the caller.
		byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);
		var rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		ICryptoTransform cTransform = rDel.CreateDecryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
		return UTF8Encoding.UTF8.GetString(resultArray);
		}
		catch(FormatException e) 
		{
			Debug.LogError(e.StackTrace); 
			return toDecrypt; 
		}
	}

	public static string EncryptBase64(string toEncrypt)
	{
		try
		{
			byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
			return Convert.ToBase64String(toEncryptArray);
		}
		catch(FormatException e) 
		{
			Debug.LogError(e.StackTrace); 
			return toEncrypt; 
		}
	}

	public static string DecryptBase64(string toDecrypt)
	{
		try
		{
			byte[] resultArray = Convert.FromBase64String(toDecrypt);
			return UTF8Encoding.UTF8.GetString(resultArray);
		}
		catch(FormatException e) 
		{
			Debug.LogError(e.StackTrace); 
			return toDecrypt; 
		}
	}
}
