using System;
using System.Text;
using UnityEngine;

namespace HT.Common.Unity
{
    public static class HTSecuredPlayerPrefs
    {
        // Kept in PlayerPrefs as Base64, not as plain text; a key never set reads as string.Empty.
        public static string GetString(string key)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(PlayerPrefs.GetString(key)));
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
        }
    }
}
