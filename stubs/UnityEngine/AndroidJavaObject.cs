// UnityEngine.AndroidJavaObject: plain stand-in for a Java object reached over JNI; it keeps the calls made to it and answers with defaults.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args)
		{
			ClassName = className;
		}

		public string ClassName { get; }

		/// <summary>The methods called on this object, with their arguments, in order.</summary>
		public List<(string Method, object[] Args)> Calls { get; } = new List<(string, object[])>();

		public void Call(string methodName, params object[] args) => Calls.Add((methodName, args));

		public T Call<T>(string methodName, params object[] args)
		{
			Calls.Add((methodName, args));
			return Answer<T>(methodName);
		}

		public T GetStatic<T>(string fieldName) => Answer<T>(fieldName);

		/// <summary>A Java object asked for is a new stand-in named after the member; any other answer is the default.</summary>
		private static T Answer<T>(string member) =>
			typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(member) : default;
	}
}
