/*
 * Drives a repeating blink cycle for registered objects with UniRx timers. After StartLogic it
 * waits the restart time, raises OnStartBlinking, waits the duration, raises OnStopBlinking, waits
 * the interval and blinks again, until StopLogic. SetConfig must run before StartLogic, because
 * the timers read config. Only one timer is alive at a time, since each new one disposes the
 * previous stream set.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
 
public class BlinkingObjectsLogic 
{
    public Action OnStartBlinking { get; set; }

    public Action OnStopBlinking { get; set; }

    private BlinkingObjectsConfig config;
    private CompositeDisposable compositeDisposable;
    private readonly List<BlinkingObject> blinkingObjects = new List<BlinkingObject>();

    public void SetConfig(BlinkingObjectsConfig blinkingConfig)
    {
        config = blinkingConfig;
    }

    public void AddBlinkingObject(BlinkingObject blinkingObject)
    {
        if (blinkingObject == null || blinkingObjects.Contains(blinkingObject))
            return;
        blinkingObjects.Add(blinkingObject);
        // Each registered object hooks into both delegates, so one invoke toggles every object;
        // the Contains check above keeps an object from being hooked twice.
        OnStartBlinking += () => blinkingObject.SetBlinking(true);
        OnStopBlinking += () => blinkingObject.SetBlinking(false);
    }

    public void AddBlinkingObjects(IEnumerable<BlinkingObject> objects)
    {
        foreach (var blinkingObject in objects)
            AddBlinkingObject(blinkingObject);
    }

    /// <summary>The BlinkingObject components of the given parts.</summary>
    public void AddBlinkingObjects(IEnumerable<GameObject> objects)
    {
        foreach (var part in objects)
            if (part != null)
                AddBlinkingObject(part.GetComponent<BlinkingObject>());
    }

    public void StartLogic()
    {
        RemoveAllStreams();

        StartTimer(config.BlinkingRestartTime, null);
    }

    public void RestartLogic()
    {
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
                // A null callback marks a wait before a blink, so the restart and interval timers
                // both lead into StartDurationTimer; with restart 2, duration 1 and interval 3,
                // blinking runs over seconds 2–3, 6–7, 10–11.
                onTick = onTick ?? StartDurationTimer;
                onTick.Invoke();
            }).AddTo(compositeDisposable);
    }

    private void StartDurationTimer()
    {
        OnStartBlinking?.Invoke();
        StartTimer(config.BlinkingDurationTime, () =>
        {
            OnStopBlinking?.Invoke();
            StartTimer(config.BlinkingIntervalTime, null);
        });
    }
}
