// UnityEngine.AndroidJavaObject: plain stand-in for a Java object reached over JNI; it keeps the calls made to it and answers with defaults, or through the stand-in of its Java class where one is registered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		/// <summary>Not Unity's API: stand-ins of a device's Java classes by class name; a new object of such a class answers through its own stand-in.</summary>
		public static Dictionary<string, Func<JavaObjectStandIn>> JavaClasses { get; } = new Dictionary<string, Func<JavaObjectStandIn>>();

		private readonly JavaObjectStandIn m_java;

		public AndroidJavaObject(string className, params object[] args)
		{
			ClassName = className;
			m_java = JavaClasses.TryGetValue(className, out Func<JavaObjectStandIn> make) ? make() : null;
		}

		public string ClassName { get; }

		/// <summary>The methods called on this object, with their arguments, in order.</summary>
		public List<(string Method, object[] Args)> Calls { get; } = new List<(string, object[])>();

		public void Call(string methodName, params object[] args)
		{
			Calls.Add((methodName, args));
			m_java?.Call(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Calls.Add((methodName, args));
			return m_java != null ? (T)m_java.Call(methodName, args) : Answer<T>(methodName);
		}

		public T GetStatic<T>(string fieldName) => Answer<T>(fieldName);

		/// <summary>A Java object asked for is a new stand-in named after the member; any other answer is the default.</summary>
		private static T Answer<T>(string member) =>
			typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(member) : default;
	}

	/// <summary>Not Unity's API: the Java side of an object of a registered Java class; it answers the methods called.</summary>
	public abstract class JavaObjectStandIn
	{
		public abstract object Call(string methodName, object[] args);
	}
}
