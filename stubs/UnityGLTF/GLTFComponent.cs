// UnityGLTF.GLTFComponent: plain stand-in (a glTF model in the scene), state only.
namespace UnityGLTF
{
	public class GLTFComponent : UnityEngine.MonoBehaviour
	{
	}
}
