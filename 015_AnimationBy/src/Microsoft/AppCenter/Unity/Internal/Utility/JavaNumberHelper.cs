/*
 * Boxes C# numbers as the Java number object of the same width over JNI. Each overload picks its
 * own type: int gives Integer, long gives Long and keeps all 64 bits, float gives Float and double
 * gives Double.
 */
using UnityEngine;

namespace Microsoft.AppCenter.Unity.Internal.Utility
{
    public class JavaNumberHelper
    {
        public static AndroidJavaObject Convert(int val)
        {
            return new AndroidJavaObject("java.lang.Integer", val);
        }

        public static AndroidJavaObject Convert(long val)
        {
            return new AndroidJavaObject("java.lang.Long", val);
        }

        public static AndroidJavaObject Convert(float val)
        {
            return new AndroidJavaObject("java.lang.Float", val);
        }

        public static AndroidJavaObject Convert(double val)
        {
            return new AndroidJavaObject("java.lang.Double", val);
        }
    }
}
