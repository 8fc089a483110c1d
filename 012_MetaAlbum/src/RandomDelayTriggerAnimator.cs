/*
 * Each time the object is enabled, it waits a random time within m_RandomDelayRange and then fires
 * one animator trigger; disabling it stops a pending wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomDelayTriggerAnimator : MonoBehaviour
{
    [SerializeField]
    protected Animator m_Animator;

    [SerializeField]
    protected string m_TriggerName;

    [SerializeField]
    protected Vector2 m_RandomDelayRange;

    private Coroutine m_SetupTriggerCoroutine;

    private void Start()
    {

    }

    private void OnEnable()
    {
        m_SetupTriggerCoroutine = StartCoroutine(SetupTriggerCoroutine());
    }

    private void OnDisable()
    {
        StopCoroutine(m_SetupTriggerCoroutine);
    }

    private IEnumerator SetupTriggerCoroutine()
    {
        // This is the float overload, so with x 0.5 and y 2 the delay is some value from 0.5 to 2
        // seconds.
        var randomDelay = UnityEngine.Random.Range(m_RandomDelayRange.x, m_RandomDelayRange.y);
        yield return new WaitForSeconds(randomDelay);
        m_Animator.SetTrigger(m_TriggerName);
    }
}
