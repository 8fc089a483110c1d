/*
 * Static wrappers over Unity PlayerPrefs that add bool and DateTime storage on top of the native
 * int and string slots.
 */
using System;
using UnityEngine;

namespace NotificationSystem.Scripts.Extensions
{
    public static class CustomPlayerPrefs
    {
        #region Public methods

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public static void SetBool(string key, bool value)
        {
            // Stored as 1 or 0; GetBool treats any stored value other than 1 as false.
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        public static DateTime GetDateTime(string key, DateTime defaultValue)
        {
            // The default is serialized the same way, so both cases share one parse. ToBinary
            // keeps the DateTime Kind. A stored string that is not an integer makes
            // Convert.ToInt64 throw.
            long binaryTime = Convert.ToInt64(PlayerPrefs.GetString(key, defaultValue.ToBinary().ToString()));

            DateTime result = DateTime.FromBinary(binaryTime);

            return result;
        }

        public static void SetDateTime(string key, DateTime value)
        {
            PlayerPrefs.SetString(key, value.ToBinary().ToString());
        }

        #endregion
    }
}
