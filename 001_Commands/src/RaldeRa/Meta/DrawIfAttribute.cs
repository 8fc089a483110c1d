using System;
using UnityEngine;
namespace RaldeRa.Meta
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method, Inherited = true, AllowMultiple = true)]
    public partial class DrawIfAttribute : PropertyAttribute
    {
        public string comparedPropertyName { get; private set; }
        public object comparedValue { get; private set; }
        public DisablingType disablingType { get; private set; }
        public DrawIfComparisonType comparisonType { get; private set; }

        /// <summary>
        /// Draws the field only when the named property compares to one of the values; a field that is not
        /// drawn stays visible read-only when readOnly is true.
        /// </summary>
        public DrawIfAttribute(string comparedPropertyName, object[] comparedValue, DrawIfComparisonType comparisonType, bool readOnly)
        {
            this.comparedPropertyName = comparedPropertyName;
            this.comparedValue = comparedValue;
            this.comparisonType = comparisonType;
            disablingType = readOnly ? DisablingType.ReadOnly : DisablingType.DontDraw;
        }
    }
}
