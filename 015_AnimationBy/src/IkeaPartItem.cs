/*
 * Moves one piece of the object between its assembled and disassembled poses and passes its place
 * trigger on to the owning module. Initialize must run first: it stores the time both motions use
 * and subscribes to the trigger. DeInitialize, called on destroy, undoes both. Only one motion
 * coroutine runs at a time, because starting a motion stops the previous one. Once the module
 * reports the last part connected, StartRepairProgression starts the first module in the follow-up
 * list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IkeaPartItem : MonoBehaviour
{
    [SerializeField] private Animator m_anim;
    [SerializeField] private GameObject m_item;
    [SerializeField] private IkeaPartItemTrigger m_trigger;
    /// <summary>
    /// Parts left false here stay connected when the module comes apart.
    /// </summary>
    [SerializeField] private bool m_canDisassemble;

    [SerializeField] private Transform m_assemblePosition;
    [SerializeField] private Transform m_disassemblePosition;
    /// <summary>
    /// Extra roll about z, added on top of the disassembled rotation.
    /// </summary>
    [SerializeField] private float m_maxDisassembleAngle;
    /// <summary>
    /// Follow-up modules; the first one leaves the list when it completes.
    /// </summary>
    [SerializeField] List<ModuleClass> m_progressions;

    public event Action<IkeaPartItem> OnTriggeringEvent;
    public GameObject Item => m_item;
    public bool CanDisassemble => m_canDisassemble;
    public Vector3 AssemblePosition => m_assemblePosition.position;
    private float m_progress;
    private float m_assembleTime;
    private Vector3 m_startItemPosition;
    private Vector3 m_startDisassemblePosition;
    private Vector3 m_startProgressionPosition;
    private Quaternion m_startRotation;
    private Quaternion m_targetRotation;
    /// <summary>
    /// Kept so that a new motion can stop the one still running.
    /// </summary>
    private Coroutine m_assembleCoroutine;

    /// <summary>The part listens to its place's trigger and keeps where it stands assembled.</summary>
    public void Initialize(float assembleTime)
    {
        m_assembleTime = assembleTime;
        m_startItemPosition = m_item.transform.position;
        m_startRotation = m_item.transform.rotation;
        m_trigger.OnTriggeringEvent += OnTriggering;
    }

    public void DeInitialize()
    {
        m_trigger.OnTriggeringEvent -= OnTriggering;
        StopAssembleCoroutine();
    }

    private void OnDestroy()
    {
        DeInitialize();
    }

    #region Animations

    /// <summary>The part flies from its place to its disassembled place, tilted up to its largest angle.</summary>
    public void StartDisassemble()
    {
        StopAssembleCoroutine();
        m_startDisassemblePosition = m_item.transform.position;
        // The roll is applied in the disassembled transform's own frame.
        m_targetRotation = m_disassemblePosition.rotation * Quaternion.Euler(0f, 0f, m_maxDisassembleAngle);
        m_assembleCoroutine = StartCoroutine(AssembleCoroutine(m_startDisassemblePosition, m_item.transform.rotation, m_disassemblePosition.position, m_targetRotation, false));
    }

    public void StartAssemble()
    {
        StopAssembleCoroutine();
        m_assembleCoroutine = StartCoroutine(AssembleCoroutine(m_item.transform.position, m_item.transform.rotation, m_assemblePosition.position, m_assemblePosition.rotation, true));
    }
    private IEnumerator AssembleCoroutine(Vector3 startPosition, Quaternion startRotation, Vector3 endPosition, Quaternion endRotation, bool isAssemble)
    {
        // Progress runs from 0 to just below 1, and the end pose is set exactly afterwards; with a
        // time of 0 the loop is skipped and the part snaps.
        for (float time = 0f; time < m_assembleTime; time += Time.deltaTime)
        {
            m_item.transform.position = Vector3.Lerp(startPosition, endPosition, time / m_assembleTime);
            m_item.transform.rotation = Quaternion.Slerp(startRotation, endRotation, time / m_assembleTime);
            yield return null;
        }
        m_item.transform.position = endPosition;
        m_item.transform.rotation = endRotation;
        // Cleared so that StopAssembleCoroutine does not stop a coroutine that has already
        // finished.
        m_assembleCoroutine = null;
    }
    
    private void StopAssembleCoroutine()
    {
        if (m_assembleCoroutine != null)
            StopCoroutine(m_assembleCoroutine);
        m_assembleCoroutine = null;
    }

    private void OnTriggering(GameObject obj)
    {
        // The entering object is not checked, so any collider reaching the trigger reports this
        // part.
        OnTriggeringEvent?.Invoke(this);
    }

    #endregion Animations

    #region Progressions

    /// <summary>The follow-up modules start from the first, with no progress made.</summary>
    public void StartRepairProgression()
    {
        m_progress = 0f;
        OnProgressChange(m_progress);
    }

    private void OnProgressChange(float progress)
    {
        // The progress was just reset to 0, so this passes when called from
        // StartRepairProgression.
        if (progress >= 1) return;
        // With an empty list, nothing starts.
        if (m_progressions.Count <= 0) return;
        m_progressions[0].StartModule();
        ApplyProgress();
    }

    private void ApplyProgress()
    {
        // When the first module completes, it is removed and the next one moves to index 0.
        m_progressions[0].OnCompleted += (module) =>
        {
                m_progressions.RemoveAt(0);
        };
    }

    #endregion Progressions
}
