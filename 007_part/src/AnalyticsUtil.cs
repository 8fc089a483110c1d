using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Firebase.Analytics;
using Newtonsoft.Json;

/// <summary>
/// Turns event parameters into the shapes the analytics SDKs take.
/// </summary>
public static class AnalyticsUtil
{
	/// <summary>Whole numbers and bools go as long, other numbers as double, the rest as text.</summary>
	public static Parameter[] ConvertToFirebaseParams(Dictionary<string, object> parameters)
	{
		if (parameters == null)
		{
			return new Parameter[0];
		}
		return parameters.Select(p => p.Value switch
		{
			int or long or short or byte => new Parameter(p.Key, Convert.ToInt64(p.Value)),
			bool b => new Parameter(p.Key, b ? 1L : 0L),
			float or double or decimal => new Parameter(p.Key, Convert.ToDouble(p.Value, CultureInfo.InvariantCulture)),
			_ => new Parameter(p.Key, Convert.ToString(p.Value, CultureInfo.InvariantCulture))
		}).ToArray();
	}

	/// <summary>The parameters as a JSON object, or null when there are none.</summary>
	public static string ConvertToAppMetricaParams(Dictionary<string, object> parameters)
	{
		return parameters == null ? null : JsonConvert.SerializeObject(parameters);
	}
}
