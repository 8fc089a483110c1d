using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A loose part that moves between its disassembled and assembled transforms and, once connected
/// last, runs its follow-up modules in list order.
/// </summary>
public class IkeaPartItem : MonoBehaviour
{
    [SerializeField] private Animator m_anim;
    [SerializeField] private GameObject m_item;
    [SerializeField] private IkeaPartItemTrigger m_trigger;
    [SerializeField] private bool m_canDisassemble;

    [SerializeField] private Transform m_assemblePosition;
    [SerializeField] private Transform m_disassemblePosition;
    [SerializeField] private float m_maxDisassembleAngle;
    [SerializeField] List<ModuleClass> m_progressions;

    public event Action<IkeaPartItem> OnTriggeringEvent;
    public GameObject Item => m_item;
    public bool CanDisassemble => m_canDisassemble;
    private float m_progress;
    private float m_assembleTime;
    private Vector3 m_startItemPosition;
    private Vector3 m_startDisassemblePosition;
    private Vector3 m_startProgressionPosition;
    private Quaternion m_startRotation;
    private Quaternion m_targetRotation;
    private Coroutine m_assembleCoroutine;

    public void Initialize(float assembleTime)
    {
    }

    public void DeInitialize()
    {
    }

    #region Animations

    public void StartDisassemble()
    {
    }

    public void StartAssemble()
    {
    }
    private IEnumerator AssebleCoroutine(Vector3 startPosition, Quaternion startRotation, Vector3 endPosition, Quaternion endRotation, bool isAssemble)
    {
        yield return null;
    }
    
    private void StopAssebleCoroutine()
    {
    }

    /// <summary>
    /// Forwards the trigger hit as this part, so the listener knows which part connected.
    /// </summary>
    private void OnTriggering(GameObject obj)
    {
        OnTriggeringEvent?.Invoke(this);
    }

    #endregion Animations

    #region Progressions

    public void StartRepairProgression()
    {
    }

    /// <summary>
    /// Starts the first remaining module only while progress is below 1 and the list is not empty.
    /// </summary>
    private void OnProgressChange(float progress)
    {
        if (progress >= 1) return;
        if (m_progressions.Count <= 0) return;
        m_progressions[0].StartModule();
        ApplyProgress();
    }

    /// <summary>
    /// When the current module ends it is dropped from the front, so index 0 always holds the next
    /// module to start.
    /// </summary>
    private void ApplyProgress()
    {
        m_progressions[0].OnModuleEnded += (module) =>
        {
                m_progressions.RemoveAt(0);
        };
    }

    #endregion Progressions
}
