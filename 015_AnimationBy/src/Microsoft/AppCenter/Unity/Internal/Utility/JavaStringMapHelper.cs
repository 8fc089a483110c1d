/*
 * Converts string-to-string maps between C# dictionaries and Java maps over JNI, in both
 * directions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Microsoft.AppCenter.Unity.Internal.Utility
{
    public class JavaStringMapHelper
    {
        public static Dictionary<string, string> ConvertFromJava(AndroidJavaObject map)
        {
            var convertedMap = new Dictionary<string, string>();
            var mapKeySetIterator = map
                .Call<AndroidJavaObject>("keySet")
                .Call<AndroidJavaObject>("iterator");

            // Walks the iterator of the Java key set. An empty map gives an empty dictionary, and
            // keys arrive in the Java map's own order.
            while (mapKeySetIterator.Call<bool>("hasNext"))
            {
                var key = mapKeySetIterator.Call<string>("next");
                var jObject = map.Call<AndroidJavaObject>("get", key);
                // Keys whose value is null are left out, and every other value is stored as its
                // Java toString text.
                if (jObject != null)
                {
                    convertedMap.Add(key, jObject.Call<string>("toString"));
                }
            }

            return convertedMap;
        }

        public static AndroidJavaObject ConvertToJava(IDictionary<string, string> properties)
        {
            var map = new AndroidJavaObject("java.util.HashMap");

            foreach (var property in properties)
            {
                // Key and value are both wrapped as java.lang.String before being put into the
                // HashMap.
                map.Call<AndroidJavaObject>(
                    "put",
                    new AndroidJavaObject("java.lang.String", property.Key),
                    new AndroidJavaObject("java.lang.String", property.Value));
            }

            return map;
        }
    }
}
