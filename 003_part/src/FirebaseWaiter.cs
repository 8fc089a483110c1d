using Commands;
using Commands.custom;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class FirebaseWaiter : Waiting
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
        return null;
    }

    private void CommandExcecuter(Action<bool> action)
    {

    }

    private void ClearSubscribers()
    {

    }
}
