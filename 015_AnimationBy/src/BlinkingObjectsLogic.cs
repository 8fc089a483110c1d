using System;
using UniRx;
using UnityEngine;
 
/// <summary>
/// Runs one timer chain at a time; every new timer disposes the previous one, so only the latest
/// step can fire.
/// </summary>
public class BlinkingObjectsLogic 
{
    public Action OnStartBlinking { get; set; }

    public Action OnStopBlinking { get; set; }

    private BlinkingObjectsConfig config;
    private CompositeDisposable compositeDisposable;

    public void StartLogic()
    {
        RemoveAllStreams();

        StartTimer(config.BlinkingRestartTime, null);
    }

    public void RestartLogic()
    {
        // Stopping first raises OnStopBlinking, so listeners reset before the restart delay
        // begins.
        StopLogic();
        StartLogic();
    }

    public void StopLogic()
    {
        RemoveAllStreams();
        OnStopBlinking?.Invoke();
    }

    private void RemoveAllStreams()
    {
        compositeDisposable?.Dispose();
        compositeDisposable = new CompositeDisposable();
    }

    private void StartTimer(float duration, Action onTick)
    {
        RemoveAllStreams();
        Observable
            .Timer(TimeSpan.FromSeconds(duration))
            .Subscribe(a =>
            {
                // A null callback means "start blinking next", so a first delay or an interval
                // leads into a blinking period.
                onTick = onTick ?? StartDurationTimer;
                onTick.Invoke();
            }).AddTo(compositeDisposable);
    }

    private void StartDurationTimer()
    {
        OnStartBlinking?.Invoke();
        // Callbacks fire as duration, then interval, then duration again, looping until StopLogic
        // or RestartLogic disposes the chain.
        StartTimer(config.BlinkingDurationTime, () =>
        {
            OnStopBlinking?.Invoke();
            StartTimer(config.BlinkingIntervalTime, null);
        });
    }
}
