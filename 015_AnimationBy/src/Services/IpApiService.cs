/*
 * Fetches the device's geolocation as JSON from a public IP lookup service and turns it into a
 * GeoData for the caller's callback. Each of the two callbacks stores its result in the shared
 * static field and passes it on. A failed download or an unreadable body gives a GeoData with no
 * country.
 */
using System;
using System.Collections.Generic;
using Raldetra;
using Newtonsoft.Json;
using UnityEngine;

namespace Services
{
    public static class IpApiService
    {
        /// <summary>
        /// This reports only whether Unity sees a network, not whether the lookup service will
        /// answer.
        /// </summary>
        public static bool HasInternet => Application.internetReachability != NetworkReachability.NotReachable;

        private static GeoData m_geoData;
        /// <summary>
        /// Two-letter codes matched exactly, so a null or lower-case CountryCode gives false.
        /// </summary>
        private static readonly List<string> EUROPEAN_COUNTRIES = new List<string>
            { "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE", "IT", "LV", "LT", "LU", "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE" };

        public static void GeoDataRequest(Action<GeoData> response)
        {
            // get geodata by "http://ip-api.com/json"   
            const string url = "http://ip-api.com/json";
            
            LocalStorage.GetRoutine(url, result =>
            {
                Debug.Log($"GeoData download DONE. Result: {result}");
                // A body that is empty or no JSON (a captive portal's page) gives an empty GeoData.
                try { m_geoData = JsonConvert.DeserializeObject<GeoData>(result) ?? new GeoData(); }
                catch (JsonException) { m_geoData = new GeoData(); }
                // InEu is set here, not read from the JSON.
                m_geoData.InEu = IsEuropeanUser(m_geoData.CountryCode);
                // The callback may be null; the result is still kept in m_geoData.
                response?.Invoke(m_geoData);
            }, exception =>
            {
                Debug.Log($"GeoData download FAILED. Error: {exception}");
                m_geoData = new GeoData();
                response?.Invoke(m_geoData);
            });
        }
        
        private static bool IsEuropeanUser(string countryCode)
        {
            return EUROPEAN_COUNTRIES.Contains(countryCode);
        }
    }
}
