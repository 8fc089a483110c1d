/*
 * Runs a module in which the object is shaken apart and then rebuilt by dragging its loose parts
 * back onto their places. StartModule hooks the LeanTouch finger events and runs the shake
 * coroutine. Update takes drags only after that coroutine ends and waits one assemble time. Each
 * loose part raises its event when its place's trigger is entered. The module then unsubscribes
 * every loose part, slides that part home, and resubscribes the rest once the slide ends. m_items
 * holds the parts still loose and m_connectedItems those in place; when m_items empties, the
 * module turns back to its rest rotation and tries to complete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Lean.Touch;
using System.Collections;

public class Ikea : ModuleClass
{
    [SerializeField] private float m_cameraView;
    [SerializeField] private float m_rotationSensitivity;
    [SerializeField] private GameObject m_assembleGroup;
    [SerializeField] private GameObject m_disassembleGroup;

    [SerializeField] private float m_assembleTime;
    [SerializeField] private float m_disassembleTime;

    /// <summary>
    /// Peak roll of the shake in degrees, about the local z axis.
    /// </summary>
    [SerializeField] private int m_shakeAngle;
    /// <summary>
    /// Pitch about x, scaled by the curve's progress, so a progress of 0.5 tilts by half of it.
    /// </summary>
    [SerializeField] private float m_shakeForce;
    /// <summary>
    /// Number of full sine swings made as the curve's progress goes from 0 to 1.
    /// </summary>
    [SerializeField] private int m_disassembleSpinCount;
    [SerializeField] private AnimationCurve m_disassembleCurve;

    [SerializeField] private List<IkeaPartItem> m_items;

    /// <summary>
    /// Parts in place: those that cannot come apart, plus each one dropped onto its place.
    /// </summary>
    private List<IkeaPartItem> m_connectedItems;

    private bool m_isPressed;
    private int m_fingerIndex;
    private float m_startCameraView;
    /// <summary>
    /// Rest rotation taken at start; the shake is applied on top of it and the final turn-back
    /// returns to it.
    /// </summary>
    private Quaternion m_targetRotation;
    private Quaternion m_startModuleRotation;
    /// <summary>
    /// Set as a side effect of IsPointerOverInteractableObject; cleared on finger up and when a
    /// part connects.
    /// </summary>
    private IkeaPartItem m_draggedItem;
    /// <summary>
    /// Stays false until the disassemble coroutine has finished, so input is ignored during the
    /// shake and the flight.
    /// </summary>
    private bool m_isDisassembled;
    public override ModuleType ModuleType => ModuleType.Ikea;
    private long Lenght => m_items.Count - 1;
    protected override void Awake()
    {
        base.Awake();
        m_connectedItems = new List<IkeaPartItem>();
        // Each part stores the assemble time and starts listening to its own place trigger.
        foreach (IkeaPartItem item in m_items)
            item.Initialize(m_assembleTime);
    }
    private new void OnDestroy()
    {
        base.OnDestroy();
        // The LeanTouch events are static, so handlers stay attached until they are removed here.
        Deactivate();
    }

    private void OnDisable()
    {
        Deactivate();
    }

    /// <summary>The bomb turns to the module, which shakes its loose parts apart.</summary>
    public override void StartModule()
    {
        base.StartModule();
        ChangeBombCameraView(m_cameraView);
        // Captured before the shake starts, so every later rotation is relative to this pose.
        m_targetRotation = transform.localRotation;
        LeanTouch.OnFingerDown += OnFingerDown;
        LeanTouch.OnFingerUp += OnFingerUp;
        StartCoroutine(StartDisassembleCoroutine());
    }
    public override void DeactivateModule()
    {
        base.DeactivateModule();
        Deactivate();
        ResetBombCameraView();
    }
    private void Deactivate()
    {
        LeanTouch.OnFingerDown -= OnFingerDown;
        LeanTouch.OnFingerUp -= OnFingerUp;
        foreach (IkeaPartItem part in m_items)
            part.OnTriggeringEvent -= OnTriggering;
        m_isPressed = false;
    }

    /// <summary>
    /// Once apart, a finger that went down on a loose part drags it at its depth; any other drag turns
    /// the module.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (!m_isPressed || !m_isDisassembled || !IsModuleActive)
            return;
        // The finger is looked up by the index recorded in OnFingerDown; once it is gone, nothing
        // happens.
        LeanFinger finger = LeanTouch.Fingers.Find(f => f.Index == m_fingerIndex);
        if (finger == null)
            return;
        // While no part is held, each frame raycasts from where the press began: a hit on a loose
        // part picks it for dragging, otherwise the drag turns the module.
        if (m_draggedItem == null && !IsPointerOverInteractableObject(finger.StartScreenPosition))
        {
            UpdateRotation(finger.ScreenPosition - finger.StartScreenPosition);
            return;
        }
        if (m_draggedItem == null)
            return;
        Transform part = m_draggedItem.Item.transform;
        Vector3 screen = finger.ScreenPosition;
        // Keeps the part at its current distance from the camera; with z left at 0 it would be
        // placed at the camera.
        screen.z = Camera.main.WorldToScreenPoint(part.position).z;
        part.position = Camera.main.ScreenToWorldPoint(screen);
    }

    /// <summary>
    /// The module shakes back and forth, spinning its count of times along the curve; then the parts
    /// that can come apart fly to their places and the others stay connected.
    /// </summary>
    private IEnumerator StartDisassembleCoroutine()
    {
        for (float time = 0f; time < m_disassembleTime; time += Time.deltaTime)
        {
            float progress = m_disassembleCurve.Evaluate(time / m_disassembleTime);
            // Example: spin count 3 and progress 0.25 give sin(1.5π) = -1, a roll of minus
            // m_shakeAngle, with a pitch of a quarter of m_shakeForce.
            SetAngle(Mathf.Sin(progress * m_disassembleSpinCount * 2f * Mathf.PI) * m_shakeAngle, progress * m_shakeForce);
            yield return null;
        }
        // The loop ends on the last frame before the full time, so the pose is snapped back to
        // rest here.
        SetAngle(0f, 0f);
        m_assembleGroup.SetActive(false);
        m_disassembleGroup.SetActive(true);
        // Iterates over a copy, because items are removed from m_items inside the loop.
        foreach (IkeaPartItem item in m_items.ToArray())
        {
            if (item.CanDisassemble)
            {
                item.StartDisassemble();
                item.OnTriggeringEvent += OnTriggering;
            }
            else
            {
                m_items.Remove(item);
                m_connectedItems.Add(item);
            }
        }
        // Matches the parts' flight time, since each part was given the same m_assembleTime.
        yield return new WaitForSeconds(m_assembleTime);
        m_isDisassembled = true;
    }
    private void SetAngle(float angle, float shake)
    {
        // The shake is multiplied after the rest rotation, so it acts in the module's own axes.
        transform.localRotation = m_targetRotation * Quaternion.Euler(shake, 0f, angle);
    }
    private void OnFingerDown(LeanFinger finger)
    {
        m_isPressed = true;
        m_fingerIndex = finger.Index;
        m_startCameraView = Camera.main.fieldOfView;
        m_startModuleRotation = this.transform.localRotation;

        PlayAudioByName("Buttons");
    }
    private void OnFingerUp(LeanFinger finger)
    {
        m_isPressed = false;
        m_draggedItem = null;
    }

    private void OnTriggering(IkeaPartItem item)
    {
        // Every loose part, including this one, stops listening, so no second part can connect
        // during the slide.
        foreach(IkeaPartItem part in m_items)
        {
            part.OnTriggeringEvent -= OnTriggering;
        }
        m_connectedItems.Add(item);
        m_items.Remove(item);
        m_draggedItem = null;
        // Ends the press, so nothing drags or turns until the next finger down.
        m_isPressed = false;
        StartCoroutine(ConnectingPartCoroutine(item.Item, item.AssemblePosition));

        if (m_items.Count != 0)
        {
            PlayAudioByName("Buttons");
            PlayAudioByName("noice_liquid_aqua_gargle_wobble");
            PlayAudioByName("Impact_01");
            return;
        }

        // Reached only when the last part connects: that part alone starts the repair sequence.
        item.StartRepairProgression();
    }

    /// <summary>The drag from the press turns the module from its rotation at press time; completing turns it back.</summary>
    private void UpdateRotation(Vector2 delta)
    {
        // Example: a drag of 100 px right and 50 px up at sensitivity 0.2 gives a pitch of 10° and
        // a yaw of -20°.
        transform.localRotation = m_startModuleRotation * Quaternion.Euler(delta.y * m_rotationSensitivity, -delta.x * m_rotationSensitivity, 0f);
    }

    /// <summary>Whether a loose part lies under the position; that part is the one dragged.</summary>
    private bool IsPointerOverInteractableObject(Vector2 position)
    {
        Ray ray = Camera.main.ScreenPointToRay(position);
        // RaycastAll returns hits in no set order, so when two loose parts lie under the point,
        // either may be picked.
        foreach (RaycastHit hit in Physics.RaycastAll(ray))
        {
            // Only loose parts match, so connected parts cannot be picked up again.
            m_draggedItem = m_items.Find(item => item.Item == hit.collider.gameObject);
            if (m_draggedItem != null)
                return true;
        }
        return false;
    }

    /// <summary>
    /// The connected part slides into its place; then the loose parts listen for their places again,
    /// or, with none left, the module turns back and completes.
    /// </summary>
    private IEnumerator ConnectingPartCoroutine(GameObject item, Vector3 targetPosition)
    {
        Vector3 start = item.transform.position;
        for (float time = 0f; time < m_assembleTime; time += Time.deltaTime)
        {
            // The slide is linear, starting from wherever the drag left the part.
            item.transform.position = Vector3.Lerp(start, targetPosition, time / m_assembleTime);
            yield return null;
        }
        item.transform.position = targetPosition;
        foreach (IkeaPartItem part in m_items)
            part.OnTriggeringEvent += OnTriggering;
        if (m_items.Count == 0)
            yield return ApplyRotationCoroutine(m_assembleTime);
    }
    private IEnumerator ApplyRotationCoroutine(float time)
    {
        Quaternion start = transform.localRotation;
        for (float elapsed = 0f; elapsed < time; elapsed += Time.deltaTime)
        {
            // Slerps from whatever rotation the drags left back to the rest rotation.
            transform.localRotation = Quaternion.Slerp(start, m_targetRotation, elapsed / time);
            yield return null;
        }
        transform.localRotation = m_targetRotation;
        m_assembleGroup.SetActive(true);
        m_disassembleGroup.SetActive(false);
        // Called only after the assembled group is shown again.
        TryCompleteModule();
    }
}
