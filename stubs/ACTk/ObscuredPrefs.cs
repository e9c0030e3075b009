// Stand-in for ACTk's ObscuredPrefs (CodeStage.AntiCheat.Storage): each value is kept through
// PlayerPrefs under the same key as a string obscured with CryptoKey (XOR, then Base64) and read back
// through the same key; ints and floats as their invariant text, bools as 0/1.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.Storage
{
    public static class ObscuredPrefs
    {
        public static string CryptoKey = "";
        public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
        public static int GetInt(string key, int defaultValue = 0) => int.Parse(GetString(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
        public static float GetFloat(string key, float defaultValue = 0) => float.Parse(GetString(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        public static void SetBool(string key, bool value) => SetString(key, value ? "1" : "0");
        public static bool GetBool(string key, bool defaultValue = false) => GetString(key, defaultValue ? "1" : "0") != "0";

        public static void SetString(string key, string value) => PlayerPrefs.SetString(key, Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(value ?? ""))));

        public static string GetString(string key, string defaultValue = "")
        {
            string stored = PlayerPrefs.GetString(key, null);
            return stored == null ? defaultValue : Encoding.UTF8.GetString(Xor(Convert.FromBase64String(stored)));
        }

        static byte[] Xor(byte[] data)
        {
            byte[] key = Encoding.UTF8.GetBytes(CryptoKey);
            for (int i = 0; i < data.Length && key.Length > 0; i++) data[i] ^= key[i % key.Length];
            return data;
        }
    }
}
