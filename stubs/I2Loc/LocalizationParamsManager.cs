// I2 Localization's LocalizationParamsManager (I2.Loc): small replacement; keeps the parameter values set.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public class LocalizationParamsManager : MonoBehaviour
	{
		public readonly Dictionary<string, string> Parameters = new Dictionary<string, string>();

		public void SetParameterValue(string ParamName, string ParamValue, bool localize = true) => Parameters[ParamName] = ParamValue;

		public string GetParameterValue(string ParamName) => Parameters.TryGetValue(ParamName, out string value) ? value : null;
	}
}
