// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs: plain PlayerPrefs; a missing key reads as false, 0, 0.0 or "".
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static bool HasKey(string key) => PlayerPrefs.HasKey(key);
		public static void DeleteAll() => PlayerPrefs.DeleteAll();
		public static int GetInt(string key) => PlayerPrefs.GetInt(key);
		public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
		public static float GetFloat(string key) => PlayerPrefs.GetFloat(key);
		public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);
		public static string GetString(string key) => PlayerPrefs.GetString(key);
		public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);
		public static bool GetBool(string key) => PlayerPrefs.GetInt(key) == 1;
		public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);
		/// <summary>
		/// Doubles are kept here as invariant-culture text under the plain key, unlike
		/// ObscuredPrefs, which stores values encrypted.
		/// </summary>
		public static double GetDouble(string key) => PlayerPrefs.HasKey(key) ? double.Parse(PlayerPrefs.GetString(key), CultureInfo.InvariantCulture) : 0;
		public static void SetDouble(string key, double value) => PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
	}
}
