// Stand-in for the Unity engine (UnityEngine): preferences in memory, and in the file that the
// environment variable UNITY_PLAYERPREFS names, so a later run sees them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly string file = Environment.GetEnvironmentVariable ("UNITY_PLAYERPREFS");
		static readonly Dictionary<string, object> prefs = File.Exists (file)
			? File.ReadAllLines (file).Select (l => l.Split ('\t')).ToDictionary (p => p [0], p => p [1] == "int" ? int.Parse (p [2]) : (object)float.Parse (p [2], CultureInfo.InvariantCulture))
			: new Dictionary<string, object> ();

		public static bool HasKey (string key) => prefs.ContainsKey (key);
		public static int GetInt (string key) => prefs.GetValueOrDefault (key) is int value ? value : 0;
		public static float GetFloat (string key) => prefs.GetValueOrDefault (key) is float value ? value : 0;
		public static void SetInt (string key, int value) => Set (key, value);
		public static void SetFloat (string key, float value) => Set (key, value);

		public static void DeleteKey (string key)
		{
			prefs.Remove (key);
			Save ();
		}

		public static void DeleteAll ()
		{
			prefs.Clear ();
			Save ();
		}

		static void Set (string key, object value)
		{
			prefs [key] = value;
			// Every change is written to the file at once, unlike Unity, which keeps changes in
			// memory until PlayerPrefs.Save or quit.
			Save ();
		}

		static void Save ()
		{
			if (file != null)
				File.WriteAllLines (file, prefs.Select (p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString (p.Value, CultureInfo.InvariantCulture)));
		}
	}
}
