// UnityEngine.AndroidJavaProxy: plain stand-in for a C# object that implements a Java interface; the Java side calls its methods by name.
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaProxy
	{
		public AndroidJavaProxy(string javaInterface)
		{
		}

		/// <summary>Calls the C# method of the Java method's name, as the Java side does.</summary>
		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);
			return null;
		}
	}
}
