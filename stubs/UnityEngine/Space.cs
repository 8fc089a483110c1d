// UnityEngine.Space: working replacement; whether a transform moves in the world's or its own axes.
namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}
}
