/*
 * Holds the country fields read from a geolocation JSON reply, plus the InEu flag.
 */
using Newtonsoft.Json;

namespace Services
{
  public class GeoData
  {
    public const string SuccessResult = "success";
    public bool InEu { get; set; }
    [JsonProperty]
    public string Country { get; set; }
    [JsonProperty]
    public string CountryCode { get; set; }
  }
}
