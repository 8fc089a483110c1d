/*
 * A draggable screw module driven by LeanTouch finger events. StartModule briefly shows an effect,
 * raises the scene's Horde count, deactivates a linked module and subscribes to finger down and
 * finger up. A finger down whose ray hits the screw records the start position and finger index.
 * While the finger stays down and its ray misses the screw, Update moves the screw with the finger
 * and counts the bolt length down by one each frame. At zero or below, the screw completes and
 * deactivates: it adds itself to the screwdriver pool and the scene's list, unsubscribes, and asks
 * the UI to check completion.
 */
using System;
using Lean.Touch;
using UnityEngine;
using System.Collections;

public class ScrewCross : ModuleClass, ScrewDriversInterface
{
    /// <summary>
    /// Counts down one per dragged frame. m_stopScrew sets it to 1, and the x bounds set it to -1
    /// or 0.
    /// </summary>
    [SerializeField]
    private float m_leinghtBolt;
    [SerializeField]
    private GameObject m_fx;
    [SerializeField]
    private ModuleClass ModuleToDeactivate;
    [SerializeField]
    private float m_fxTime = 1f;

    public override ModuleType ModuleType => ModuleType.Screws;
    /// <summary>
    /// Read once by the next Update, which sets the bolt to 1, so the next dragged frame brings it
    /// to 0 and completes the screw.
    /// </summary>
    internal bool m_stopScrew = false;
    Vector3 m_originalPosition;
    private bool m_isPressed;
    private int m_fingerIndex;
    private bool m_isShowUI;

    /// <summary>A finger holds the screw while the module is not yet done.</summary>
    private bool IsUsed => m_isPressed && !completed;

    protected override void Awake()
    {
        base.Awake();
    }

    public override void StartModule()
    {
        StartCoroutine(ShowFx());
        // Nothing in this class decreases Horde.
        ParkingJamSceneController.Instance.Horde++;
        if (ModuleToDeactivate != null)
        {
            if (ModuleToDeactivate.IsModuleActive)
                ModuleToDeactivate.DeactivateModule();

        }
        
        m_isShowUI = false;
        m_fx.SetActive(true);
        // These are static events, so each StartModule should be matched by a DeactivateModule to
        // keep handlers from stacking.
        LeanTouch.OnFingerDown += OnFingerDown;
        LeanTouch.OnFingerUp += OnFingerUp;
    }

    public override void DeactivateModule()
    {
        // The press is cleared first so Update stops dragging and hiding the hint.
        m_isPressed = false;
        m_isShowUI = false;
        ScrewDriverBehaviour.Instance.ScrewDriverPool.Add(this as ScrewDriversInterface);
        ParkingJamSceneController.Instance.ScrewDrivers.Add(this);
        LeanTouch.OnFingerDown -= OnFingerDown;
        LeanTouch.OnFingerUp -= OnFingerUp;

        ParkingJamUiController.Instance.CheckComplete();
    }

    public override void Update()
    {
        if (m_stopScrew)
        {
            m_leinghtBolt = 1;
            m_stopScrew = false;
        }

        if (IsUsed)
        {
            // Dragging only runs while the touch's ray misses this screw's collider; while the
            // finger is still over the screw, nothing moves.
            bool isPointerOverGameObject = IsPointerOverInteractableObject(Input.GetTouch(m_fingerIndex).position);

            if (!isPointerOverGameObject)
            {
                if (m_isPressed)
                {
                    Vector3 mousePosition = Input.GetTouch(m_fingerIndex).position;
                    // The finger's point at the screw's depth, in the screw's parent's space.
                    mousePosition.z = Camera.main.WorldToScreenPoint(transform.position).z;
                    mousePosition = transform.parent.InverseTransformPoint(Camera.main.ScreenToWorldPoint(mousePosition));

                    // X stays one unit right of where the drag began, while Y and Z follow the
                    // finger's point.
                    gameObject.transform.localPosition = new Vector3(m_originalPosition.x + 1, mousePosition.y, mousePosition.z);

                    // A bolt length of 5 reaches 0 after five dragged frames.
                    m_leinghtBolt -= 1f;

                    // Because x is the start x plus 1, a drag begun at x = -2 puts x at -1, which
                    // sets the bolt to -1 and completes at once.
                    if (transform.localPosition.x < 0)
                    {
                        m_leinghtBolt = -1;
                    }

                    // Likewise, a drag begun beyond x = 5 puts x past 6, which completes at once.
                    if (transform.localPosition.x > 6)
                    {
                        m_leinghtBolt = 0;
                    }

                    // The bolt is out: the screw is done and leaves the scene's jam.
                    if (m_leinghtBolt <= 0)
                    {
                        TryCompleteModule();
                        DeactivateModule();
                    }
                }
            }
        }

        if (m_isShowUI)
        {
            // The hint follows the screw's local position every frame while it is held.
            ParkingJamUiController.Instance.ShowHint(gameObject.transform.localPosition);
        }
    }

    /// <summary>The screw's effect shows for a moment as it starts.</summary>
    private IEnumerator ShowFx()
    {
        yield return new WaitForSeconds(m_fxTime);
        m_fx.SetActive(false);
    }

    private void OnFingerDown(LeanFinger finger)
    {
        var position = finger.ScreenPosition;

        var ray = Camera.main.ScreenPointToRay(position);

        var hitArray = Physics.RaycastAll(ray);

        // RaycastAll lets colliders in front not block the grab. Only a collider on this exact
        // GameObject counts, not one on a child.
        if (Array.Exists(hitArray, x => x.collider.gameObject == gameObject))
        {
            m_isPressed = true;
            m_isShowUI = true;
            m_originalPosition = transform.localPosition;
            m_fingerIndex = finger.Index;
        }
    }

    private bool IsPointerOverInteractableObject(Vector2 position)
    {

        var ray = Camera.main.ScreenPointToRay(position);

        var hitArray = Physics.RaycastAll(ray);

        return Array.Exists(hitArray, x => x.collider.gameObject == gameObject);
    }

    private void OnFingerUp(LeanFinger finger)
    {
        // Any finger lifting releases the screw, not only the one that grabbed it.
        m_isPressed = false;
        m_isShowUI = false;
    }
}
