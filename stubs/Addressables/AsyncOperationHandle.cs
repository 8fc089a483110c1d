// UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationHandle: working replacement; an Addressables load that is already done when it is returned.
using System.Collections;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
	public struct AsyncOperationHandle<TObject> : IEnumerator
	{
		public AsyncOperationHandle(TObject result)
		{
			Result = result;
		}

		public TObject Result { get; }

		public System.Threading.Tasks.Task<TObject> Task => System.Threading.Tasks.Task.FromResult(Result);

		object IEnumerator.Current => null;

		bool IEnumerator.MoveNext() => false;

		void IEnumerator.Reset()
		{
		}
	}
}
