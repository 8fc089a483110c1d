using System;
using Lean.Touch;
using UnityEngine;
using UnityEngine.EventSystems;
using static ParkingJamSceneController;

public class ScrewCross : ModuleClass
{
    [SerializeField]
    private float m_leinghtBolt;
    [SerializeField]
    private GameObject m_fx;

    public override ModuleType ModuleType => ModuleType.ScrewCross;
    internal bool m_stopScrew = false;
    Vector3 m_originalPosition;
    private bool m_isPressed;
    private int m_fingerIndex;

    protected override void Awake()
    {
        base.Awake();
    }

    public override void StartModule()
    {
        StartCoroutine(ShowFx());
        // Each started screw adds one to the scene's Horde count.
        ParkingJamSceneController.Instance.Horde++;
        if (ModuleToDeactivate != null)
        {
            if (!ModuleToDeactivate.IsActive)
                ModuleToDeactivate.DeactivateModule();

        }
        
        m_isShowUI = false;
        m_fx.SetActive(true);
        // Handlers added here are removed only in DeactivateModule, so starting the module twice
        // without deactivating would subscribe them twice.
        LeanTouch.OnFingerDown += OnFingerDown;
        LeanTouch.OnFingerUp += OnFingerUp;
    }

    public override void DeactivateModule()
    {
        ScrewDriverBehaviour.Instance.ScrewDriverPool.Add(this as ScrewDriversInterface);
        ParkingJamSceneController.Instance.ScrewDrivers.Add(this);
        LeanTouch.OnFingerDown -= OnFingerDown;
        LeanTouch.OnFingerUp -= OnFingerUp;

        Debug.LogError("Activate successfully own screw!");
        ParkingJamUiController.Instance.CheckComplete();
    }

    public override void Update()
    {
        // A pending stop resets the bolt length to 1 once and clears the flag, before the drag is
        // processed.
        if (m_stopScrew)
        {
            m_leinghtBolt = 1;
            m_stopScrew = false;
        }

        if (IsUsed)
        {
            // This reads the touch at the stored finger index. With no active touches
            // Input.GetTouch throws, so IsUsed should be true only while a finger is down.
            bool isPointerOverGameObject = IsPointerOverInteractableObject(Input.GetTouch(m_fingerIndex).position);

            if (!isPointerOverGameObject)
            {
                if (m_isPressed)
                {
                    Vector3 mousePosition = Input.GetTouch(m_fingerIndex).position;
                    mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);

                    // X stays one unit right of where the drag began, while Y and Z follow the
                    // finger's world point.
                    gameObject.transform.localPosition = new Vector3(m_originalPosition.x + 1, mousePosition.y, mousePosition.z);

                    // Each dragged frame takes one unit off the bolt length, so progress depends
                    // on frame rate rather than drag distance.
                    m_leinghtBolt -= 1f;

                    // Crossing local x below 0 sets the length to -1, and beyond 6 sets it to 0.
                    // The x > 6 check wins when both could apply.
                    if (transform.localPosition.x < 0)
                    {
                        m_leinghtBolt = -1;
                    }

                    if (transform.localPosition.x > 6)
                    {
                        m_leinghtBolt = 0;
                    }
                }
            }
        }

        if (m_isShowUI)
        {
            ParkingJamUiController.Instance.ShowHint(gameObject.transform.localPosition);
        }
    }

    private void OnFingerDown(LeanFinger finger)
    {
        var position = finger.ScreenPosition;

        var ray = Camera.main.ScreenPointToRay(position);

        var hitArray = Physics.RaycastAll(ray);

        // RaycastAll finds the screw even when other colliders lie in front of it.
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
        // Any finger lifting ends the press, not just the finger that grabbed the screw.
        m_isPressed = false;
        m_isShowUI = false;
    }
}
