/*
 * Builds and edits a Java CustomProperties object through Unity's Android JNI bridge. Create makes
 * the object, and the same object must be passed to every later call. Each setter wraps its C#
 * value in a matching Java type (String, a Number from JavaNumberHelper, Boolean or Date) and
 * hands it to the object's "set" with the key. Clear calls "clear" for a key.
 */
using System;
using Microsoft.AppCenter.Unity.Internal.Utility;
using UnityEngine;

namespace Microsoft.AppCenter.Unity.Internal
{
    internal class CustomPropertiesInternal
    {
        public static AndroidJavaObject Create()
        {
            return new AndroidJavaObject("com.microsoft.appcenter.CustomProperties");
        }

        public static void SetString(AndroidJavaObject properties, string key, string val)
        {
            var javaString = new AndroidJavaObject("java.lang.String", val);
            // The Java return value is discarded; only the change made to properties is wanted.
            properties.Call<AndroidJavaObject>("set", key, javaString);
        }

        public static void SetNumber(AndroidJavaObject properties, string key, int val)
        {
            // The int, long, float and double overloads differ only in which Java number type the
            // helper builds.
            var javaNumber = JavaNumberHelper.Convert(val);
            properties.Call<AndroidJavaObject>("set", key, javaNumber);
        }

        public static void SetNumber(AndroidJavaObject properties, string key, long val)
        {
            var javaNumber = JavaNumberHelper.Convert(val);
            properties.Call<AndroidJavaObject>("set", key, javaNumber);
        }

        public static void SetNumber(AndroidJavaObject properties, string key, float val)
        {
            var javaNumber = JavaNumberHelper.Convert(val);
            properties.Call<AndroidJavaObject>("set", key, javaNumber);
        }

        public static void SetNumber(AndroidJavaObject properties, string key, double val)
        {
            var javaNumber = JavaNumberHelper.Convert(val);
            properties.Call<AndroidJavaObject>("set", key, javaNumber);
        }

        public static void SetBool(AndroidJavaObject properties, string key, bool val)
        {
            var javaBoolean = new AndroidJavaObject("java.lang.Boolean", val);
            properties.Call<AndroidJavaObject>("set", key, javaBoolean);
        }

        public static void SetDate(AndroidJavaObject properties, string key, DateTime val)
        {
            // DateTime.Kind is not consulted, so the raw tick count is used whether the value is
            // local or UTC.
            var ticks = val.Ticks;
            
            // Zero millisecond in DateTime is the year 1 but in java.util.Date it's the year 1970.
            // This 'magic number' is the number of ticks in 62135596800000 millisecond.
            ticks -= 621355968000000000;
            
            // Ticks are 100-nanosecond units and TicksPerMillisecond is 10000, so 25000 ticks past
            // the epoch become 2 ms. Integer division drops the remainder, and times before the
            // epoch give a negative count.
            var javaDate = new AndroidJavaObject("java.util.Date", ticks / TimeSpan.TicksPerMillisecond);
            properties.Call<AndroidJavaObject>("set", key, javaDate);
        }

        public static void Clear(AndroidJavaObject properties, string key)
        {
            properties.Call<AndroidJavaObject>("clear", key);
        }
    }
}
