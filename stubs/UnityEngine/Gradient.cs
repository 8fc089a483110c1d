// UnityEngine.Gradient: plain stand-in; a colour gradient asset value, evaluated as its one colour.
namespace UnityEngine
{
	public class Gradient
	{
		public Color color = Color.white;

		public Color Evaluate(float time) => color;
	}
}
