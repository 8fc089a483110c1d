// UnityEngine.AndroidJavaClass: plain stand-in for a Java class reached over JNI (see AndroidJavaObject).
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
