using Commands;
using Commands.custom;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Zenject;

public partial class FirebaseWaiter : Waiting
{
    /// <summary>
    /// Time limit for waiting on remote settings; it is serialized, so it is set in the Unity
    /// inspector, not in code.
    /// </summary>
    [SerializeField]
    private float m_timeout;
    [Inject]
    private ActionCommand.Factory m_commandFactory;
    private bool m_isTimeOut;
    private List<IDisposable> m_subscribers;
    public override AbstractCommand GetWaiter()
    {
        return m_commandFactory.Create(CommandExecutor);
    }

    /// <summary>
    /// Completes once, on whichever comes first: the fetched values (applied here), a tried fetch,
    /// or the timeout. Values fetched after the timeout are still applied, reported as late.
    /// </summary>
    private void CommandExecutor(Action<bool> action)
    {
        bool isCompleted = false;
        Action complete = () =>
        {
            if (isCompleted)
                return;
            isCompleted = true;
            action(true);
        };

        ClearSubscribers();
        m_isTimeOut = false;
        m_subscribers = new List<IDisposable>();
        m_subscribers.Add(FirebaseManager.Instance.IsFetched.Subscribe(isFetched =>
        {
            if (!isFetched)
                return;
            FirebaseManager.Instance.UpdateConfigs(m_isTimeOut);
            complete();
        }));
        m_subscribers.Add(FirebaseManager.Instance.IsFetchTried.Subscribe(isFetchTried =>
        {
            if (isFetchTried)
                complete();
        }));
        StartCoroutine(WaitTimeOut(() =>
        {
            if (isCompleted)
                return;
            m_isTimeOut = true;
            FirebaseEventsHandler.LogTimeOutEvent();
            complete();
        }));
    }

    private IEnumerator WaitTimeOut(Action onTimeOut)
    {
        yield return new WaitForSeconds(m_timeout);
        onTimeOut();
    }

    private void ClearSubscribers()
    {
        if (m_subscribers == null)
            return;
        foreach (IDisposable subscriber in m_subscribers)
            subscriber.Dispose();
        m_subscribers.Clear();
    }
}

[Serializable]
public struct AffectedParameter
{
    public string parameterName; /// The Name of parameter
    public string receivedValue; /// The value which received from Firebase
    public string appliedValue; /// The value which applied to app
}

/// <summary>
/// One report per application version, listing every setting whose received value differed from the
/// value the app used.
/// </summary>
public struct RemoteConfigIssue
{
    public string applicationVersion;
    public List<AffectedParameter> affectedParameters;
}
