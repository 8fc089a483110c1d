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

    [SerializeField] private int m_shakeAngle;
    [SerializeField] private float m_shakeForce;
    [SerializeField] private int m_disassembleSpinCount;
    [SerializeField] private AnimationCurve m_disassembleCurve;

    [SerializeField] private List<IkeaPartItem> m_items;

    private List<IkeaPartItem> m_connectedItems;

    private bool m_isPressed;
    private int m_fingerIndex;
    private float m_startCameraView;
    private Quaternion m_targetRotation;
    private Quaternion m_startModuleRotation;
    public override ModuleType ModuleType => default;
    /// <summary>
    /// Index of the last item; with an empty list this is -1.
    /// </summary>
    private long Lenght => m_items.Count - 1;
    protected override void Awake()
    {
    }
    private void OnDestroy()
    {
    }

    private void OnDisable()
    {
    }

    public override void StartModule()
    {
    }
    public override void DeactivateModule()
    {
    }
    private void Deactivate()
    {
    }
    public override void Update()
    {
    }

    private IEnumerator StartDisassembleCoroutine()
    {
        yield return null;
    }
    private void SetAngle(float angle, float shake)
    {
    }
    /// <summary>
    /// Records the finger and the camera field of view and local rotation at press time, so later
    /// drags can be measured from this starting state.
    /// </summary>
    private void OnFingerDown(LeanFinger finger)
    {
        m_isPressed = true;
        m_fingerIndex = finger.Index;
        m_startCameraView = Camera.main.fieldOfView;
        m_startModuleRotation = this.transform.localRotation;

        SoundManager.instance.Play(Sound.Buttons);
    }
    /// <summary>
    /// Only clears the pressed flag and the looping sound; the finger index and start values stay
    /// until the next press.
    /// </summary>
    private void OnFingerUp(LeanFinger finger)
    {
        m_isPressed = false;
        SoundManager.instance.Stop(Sound.Buttons);
    }

    /// <summary>
    /// Unsubscribes from every remaining part before the lists change, so one trigger connects one
    /// part and further trigger events from other parts are no longer handled here.
    /// </summary>
    private void OnTriggering(IkeaPartItem item)
    {
        foreach(IkeaPartItem part in m_items)
        {
            part.OnTriggeringEvent -= OnTriggering;
        }
        // Moves the part from the loose list to the connected list; removing it also shortens the
        // remaining count checked next.
        m_connectedItems.Add(item);
        m_items.Remove(item);

        // While parts remain, each connection replays the sounds and returns early.
        if (m_items.Count != 0)
        {
            SoundManager.instance.Play(Sound.Buttons);
            SoundManager.instance.Play(Sound.noice_liquid_aqua_gargle_wobble);
            SoundManager.instance.Play(Sound.Impact_01);
            return;
        }

        // Reached only when the last part connects: that part alone starts the repair sequence and
        // the sounds are stopped.
        SoundManager.instance.Stop(Sound.Buttons);
        item.StartRepairProgression();
        SoundManager.instance.Stop(Sound.noice_liquid_aqua_gargle_wobble);
        SoundManager.instance.Stop(Sound.Impact_01);
    }

    private void UpdateRotation(Vector2 delta)
    {
    }

    private bool IsPointerOverInteractableObject(Vector2 position)
    {
        return default;
    }

    private IEnumerator ConnectingPartCoroutine(GameObject item, Vector3 targetPosition)
    {
        yield return null;
    }
    private IEnumerator ApplyRotationCoroutine(float time)
    {
        yield return null;
    }
}
