using System.Collections;
using UnityEngine;

using Commands;

/// <summary>
/// Scene component that provides a command to wait on.
/// </summary>
public abstract class Waiting : MonoBehaviour, LoadingController.ILoadingWaiter
{
    public abstract AbstractCommand GetWaiter();

    /// <summary>
    /// A waiter that needs the loading screen is waited for before the modules start loading.
    /// </summary>
    public virtual bool NeedWaitLoadingScreen()
    {
        return false;
    }

    public IEnumerator WaitFinish()
    {
        var waiter = GetWaiter();
        waiter.Execute();
        yield return new WaitUntil(() => waiter.IsCompleted);
    }
}
