// The glTF models' loader over UnityGLTF (a model downloaded from a web address and saved on the device): a plain stand-in with no network; nothing is loaded.
using System.Collections;
using System.Threading.Tasks;

namespace UnityGLTF
{
	public class GLTFManager
	{
		public static GLTFManager Instance { get; } = new GLTFManager();

		public Task LoadMeshFromUrl(string path, string url) => Task.CompletedTask;

		public IEnumerator LoadGLTFModelFromUrlCoroutine(string path, string url)
		{
			yield break;
		}
	}
}
