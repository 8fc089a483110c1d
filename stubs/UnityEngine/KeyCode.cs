// UnityEngine.KeyCode: working replacement of the key names the code reads.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		LeftControl = 306
	}
}
