// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject, written for this project: a small model of the device covering what
// SharingOnMedia calls. Installed apps are Host.InstalledPackages; startActivity prints the intent through Host.Print.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;
		string action, type, package;
		readonly List<KeyValuePair<string, string>> extras = new List<KeyValuePair<string, string>>();

		public AndroidJavaObject(string className) { this.className = className; }

		/// <summary>
		/// Unity reads the real Java static field, but this stub answers only the four names in its
		/// table and throws InvalidOperationException for any other.
		/// </summary>
		public T GetStatic<T>(string fieldName)
		{
			object value;
			switch (className + "." + fieldName)
			{
				case "com.unity3d.player.UnityPlayer.currentActivity": value = new AndroidJavaObject("android.app.Activity"); break;
				case "android.content.Intent.ACTION_SEND": value = "android.intent.action.SEND"; break;
				case "android.content.Intent.EXTRA_TEXT": value = "android.intent.extra.TEXT"; break;
				case "android.content.Intent.EXTRA_SUBJECT": value = "android.intent.extra.SUBJECT"; break;
				default: throw Missing(fieldName);
			}
			return (T)value;
		}

		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }

		public T Call<T>(string methodName, params object[] args)
		{
			object result = this;
			switch (className + "." + methodName)
			{
				case "android.app.Activity.getPackageManager": result = new AndroidJavaObject("android.content.pm.PackageManager"); break;
				case "android.content.pm.PackageManager.getLaunchIntentForPackage":
					// The intent returned here carries only the package; Android's launch intent
					// also sets action MAIN, category LAUNCHER and the component.
					result = Host.InstalledPackages.Contains((string)args[0]) ? new AndroidJavaObject("android.content.Intent") { package = (string)args[0] } : null;
					break;
				case "android.content.Intent.setAction": action = (string)args[0]; break;
				case "android.content.Intent.setType": type = (string)args[0]; break;
				case "android.content.Intent.setPackage": package = (string)args[0]; break;
				case "android.content.Intent.putExtra": extras.Add(new KeyValuePair<string, string>((string)args[0], Convert.ToString(args[1]))); break;
				case "android.app.Activity.startActivity":
					AndroidJavaObject i = (AndroidJavaObject)args[0];
					Host.Print("android: " + i.action + " type=" + i.type + " package=" + (i.package ?? "*") + " extras: "
						+ string.Join("; ", i.extras.Select(e => e.Key + "=" + e.Value.Replace("\n", "\\n"))));
					result = null;
					break;
				default: throw Missing(methodName);
			}
			return (T)result;
		}

		Exception Missing(string member) { return new InvalidOperationException("android stand-in: " + className + " has no " + member); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
