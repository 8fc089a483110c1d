using System;
using DG.Tweening;
using Lean.Touch;
using UnityEngine;
using Zenject;
using Random = System.Random;

public abstract partial class ModuleClass : MonoBehaviour
{
    public abstract ModuleType ModuleType { get; }
    public bool IsLockRotation { get; protected set; }
    public bool IsModuleActive { get; protected set; }
    public Transform ShowFeedbackPoint => m_showFeedbackPoint;

    public event Action<float> OnProgressChangeEvent;
    public event Action<Vector3, float> OnApplyPosition;
    public event Action<float> OnResetPosition;
    public event Action<Quaternion, float> OnApplyRotation;
    public event Action<bool, Vector3, float> OnApplyZoom;

    protected bool completed;

    protected GameObject[] interactableObjects = new GameObject[0];

    /// <summary>The names of the module's interactive children, which a tap reaches as well.</summary>
    protected string[] InteractionArray = new string[0];

    public string ModType { get; protected set; }
    public string RandomizeVariant { get; protected set; }

    [SerializeField]
    private ModuleDefinition m_definition = new ModuleDefinition();

    public ModuleDefinition Definition => m_definition;

    public Action<ModuleClass> OnCompleted;
    public Action<ModuleClass> OnFailed;

    /// <summary>Raised when a module's view shows.</summary>
    public static event Action<ModuleInstance> onShow;

    public ModuleType m_ModuleType => ModuleType;

    public ModuleType SpecificModule => ModuleType;

    /// <summary>The module's own feedback, made from its prefab at the module the first time it is needed.</summary>
    public GameObject feedbackPrefab;

    [NonSerialized]
    public FeedbackView feedbackManager;

    /// <summary>The module's interactive part, whose interactions end when the module is solved.</summary>
    public InteractableObject interactableObject;

    /// <summary>Whether the module is worked with a tool now.</summary>
    public bool InstrumentMode { get; set; }

    private bool m_isStarted;

    /// <summary>
    /// Set by the bomb when the module's sequence comes up: the first set starts the module.
    /// </summary>
    public bool IsStarted
    {
        get => m_isStarted;
        set
        {
            if (value && !m_isStarted)
            {
                m_isStarted = true;
                StartModule();
            }
            m_isStarted = value;
        }
    }

    /// <summary>A bad or neutral module may stay in success when the bomb allows it.</summary>
    public bool AllowStaySuccess { get; set; }

    public bool IsResetEnabled => m_isResetEnabled;

    protected bool Tracking { get; set; }

    private BombInfo m_bombInfo;

    protected BombInfo BombInfo
    {
        get
        {
            // Looked up lazily from the parents and cached. DeactivateModule clears the cache, so
            // the next access searches the hierarchy again.
            if (m_bombInfo == null)
                m_bombInfo = GetComponentInParent<BombInfo>();
            return m_bombInfo;
        }
    }

    public bool IsHasBlink => blinkingObjectsLogic != null;

    [SerializeField]
    private BlinkingObjectsConfig blinkingObjectsConfig;

    private BlinkingObjectsLogic blinkingObjectsLogic;
    private CameraBlinkingObjects cameraBlinkingObjects;

    private BlinkingObject[] blinkingObjects;

    [SerializeField]
    private UnityEventBool m_eventStart;
    [SerializeField]
    private UnityEventBool m_eventCompleted;

    [SerializeField]
    private bool m_isResetEnabled;

    [SerializeField]
    private bool m_showInstrument;
    [SerializeField]
    private Transform m_showFeedbackPoint;

    [Header("Audio")]
    [SerializeField]
    private string m_soundOnComplete;

    [SerializeField]
    private string m_soundOnUse;

    [Inject]
    protected Camera m_mainCamera;

    [Inject]
    protected AudioManager m_audioManager;

    [Inject]
    private FeedbackView m_feedbackView;

    protected Vector2 m_startTouchPosition;
    protected int m_touchId;

    private float m_startCameraView;
    private float m_progression;

    public float Progression
    {
        get => m_progression;
        set
        {
            // Every assignment raises the event, even when the value is unchanged.
            m_progression = value;
            OnProgressChangeEvent?.Invoke(value);
        }
    }

    private RaycastHit m_hit;

    protected virtual void Awake()
    {
    }

    protected void OnDestroy()
    {
        LeanTouch.OnFingerDown -= OnFingerDown;
        LeanTouch.OnFingerUp -= OnFingerUp;
        LeanTouch.OnFingerTap -= OnFingerTap;
    }

    public virtual void StartModule()
    {
        if (!IsHasBlink)
            InitBlinkingObjects();
        StartBlinking();

        // Subscribing again on a second StartModule call without a destroy in between adds the
        // handlers twice.
        LeanTouch.OnFingerDown += OnFingerDown;
        LeanTouch.OnFingerUp += OnFingerUp;
        LeanTouch.OnFingerTap += OnFingerTap;

        IsModuleActive = true;
        m_eventStart?.Invoke(m_showInstrument);
    }

    public virtual void DeactivateModule()
    {
        m_bombInfo = null;
        IsModuleActive = false;
        StopAllCoroutines();
    }

    /// <summary>
    /// A module whose interaction is controlled follows the finger from down to up; any other
    /// module takes the tap.
    /// </summary>
    private void OnFingerDown(LeanFinger finger)
    {
        // A finger pressed on the active module is the module's: the bomb does not turn under it.
        IsLockRotation = IsModuleActive && !completed && Physics.Raycast(m_mainCamera.ScreenPointToRay(finger.ScreenPosition), out m_hit, 100) && m_hit.transform.IsChildOf(transform);
        if (InteractionControlled && IsModuleActive && !completed)
            StartTap(finger);
    }

    private void OnFingerUp(LeanFinger finger)
    {
        IsLockRotation = false;
        if (InteractionControlled && IsModuleActive)
            EndTap(finger);
    }

    private void OnFingerTap(LeanFinger finger)
    {
        if (!IsModuleActive || completed || InteractionControlled)
            return;

        // Any finger taps: the mouse finger (index -2) and the touch fingers (index 0 and up).
        Vector3 mousePosition = finger.ScreenPosition;
        Tap(mousePosition);
    }

    protected virtual void Start()
    {

    }

    public virtual void Update()
    {

    }

    public virtual void Demine()
    {

    }

    /// <summary>
    /// Setting it true completes the module as CompletedModule does.
    /// </summary>
    public bool IsCompleted
    {
        get => completed;
        set
        {
            if (value && !completed)
                CompletedModule();
            else
                completed = value;
        }
    }

    protected virtual void StartTap(LeanFinger finger)
    {
        var touchPosition = (Vector3)finger.ScreenPosition;

        var touchObject = TryGetInteractableObjectByScreenPos(touchPosition);
        if (touchObject != null)
        {
            // TryStartInteract calls Interact with this object on success.
            if (TryStartInteract(touchObject))
            {
                m_startTouchPosition = touchPosition;
                m_touchId = finger.Index;
            }
        }
    }

    protected virtual void EndTap(LeanFinger finger)
    {
        if (finger.Index == m_touchId)
            TryStopInteract(null);
    }

    /// <summary>
    /// A tap runs as a press and an immediate release. The release uses a default LeanFinger, so
    /// EndTap clears the interaction only when its index equals the stored m_touchId.
    /// </summary>
    protected virtual void Tap(Vector3 touchPosition)
    {
        StartTap(new LeanFinger { ScreenPosition = touchPosition });
        EndTap(new LeanFinger());
    }

    public virtual bool InteractionControlled => false;

    protected GameObject TryGetInteractableObjectByScreenPos(Vector3 touchPosition)
    {
        var ray = m_mainCamera.ScreenPointToRay(touchPosition);
        // The ray reaches at most 100 world units. A hit counts only when it lands on a collider
        // whose own GameObject is in interactableObjects, or on a child of the module named in
        // InteractionArray; a hit on a child of a listed part returns null.
        if (Physics.Raycast(ray, out m_hit, 100)
            && (interactableObjects.CheckContainsObject(m_hit.transform.gameObject)
                || (Array.IndexOf(InteractionArray, m_hit.transform.name) >= 0 && m_hit.transform.IsChildOf(transform))))
        {
            return m_hit.transform.gameObject;
        }

        return null;
    }

    protected void StopBlinking()
    {
        if (!IsHasBlink)
            return;

        blinkingObjectsLogic.StopLogic();
    }

    protected void StartBlinking()
    {
        if (!IsHasBlink)
            return;

        blinkingObjectsLogic.StartLogic();
    }

    protected void RestartBlinking()
    {
        if (!IsHasBlink)
            return;

        blinkingObjectsLogic.RestartLogic();
    }

    public void ApplyPosition(Vector3 position, float time)
    {
        OnApplyPosition?.Invoke(position, time);
    }

    public void ResetPosition(float time = 0)
    {
        OnResetPosition?.Invoke(time);
    }

    public void ApplyRotation(Vector3 rotation, float time)
    {
        OnApplyRotation?.Invoke(Quaternion.Euler(rotation), time);
    }

    public void ApplyZoom(bool isZoomIn, Vector3 zoomOffset, float zoomTime)
    {
        OnApplyZoom?.Invoke(isZoomIn, zoomOffset, zoomTime);
    }

    /// <summary>
    /// Requires a Collider on this GameObject; GetInnerPartBounds likewise requires one on each
    /// part.
    /// </summary>
    public Bounds GetColliderBounds()
    {
        Bounds bounds = gameObject.GetComponent<Collider>().bounds;
        return bounds;
    }

    public int GetInnerPartsCount() => interactableObjects.Length;
    public Bounds GetInnerPartBounds(int i) => interactableObjects[i].GetComponent<Collider>().bounds;

    protected virtual void Interact(GameObject interactObject) { }

    protected float GetSpeed()
    {
        // Drag length in pixels since the touch start, scaled down: a 1000 px drag gives 1000 *
        // 0.0000085 = 0.0085.
        return (Input.mousePosition - (Vector3)m_startTouchPosition).magnitude * 0.0000085f;
    }

    public bool TryStartInteract(GameObject interactObject)
    {
        if (BombInfo.TryIterationInteract(this, interactObject))
        {
            Interact(interactObject);
            return true;
        }

        return false;
    }

    public void TryStopInteract(GameObject interactObject, bool force = false)
    {
        BombInfo.UnregisterInteractModule(this, force);
    }

    protected virtual void SetInteractionArray(GameObject[] newArray)
    {
        interactableObjects = newArray;
    }

    public void ChangeBombCameraView(float distance, float time = 0)
    {
        // The current distance is stored before the change so ResetBombCameraView can restore it.
        // A second call before a reset overwrites the stored value with the already changed
        // distance.
        m_startCameraView = BombInfo.DistanceFromBomb;
        BombInfo.SetDistanceFromBomb(distance, time);
    }

    public void ResetBombCameraView(float time = 0)
    {
        BombInfo.SetDistanceFromBomb(m_startCameraView, time);
    }

    public virtual void ForceCompleteModule() { }

    /// <summary>
    /// Completes the module unless it already is.
    /// </summary>
    protected void TryCompleteModule()
    {
        if (!completed)
            CompletedModule();
    }

    /// <summary>
    /// A fresh angle logic turning this module clockwise.
    /// </summary>
    protected virtual IAngleLogic CreateAngleLogic() => new Valve.CwAngleLogic(transform);

    /// <summary>
    /// Sets the flag before raising events so handlers of OnCompleted already see IsCompleted as
    /// true.
    /// </summary>
    protected virtual void CompletedModule()
    {
        completed = true;
        m_eventCompleted?.Invoke(m_showInstrument);
        OnCompleted?.Invoke(this);
        StopBlinking();
        ShowFeedback(FeedbackType.Positive);
        PlayAudioComplete();
    }

    /// <summary>
    /// A wrong action: raises OnFailed and shows the failure feedback.
    /// </summary>
    public void OnModuleFailed()
    {
        OnFailed?.Invoke(this);
        ShowFeedback(FeedbackType.Negative);
    }

    public void OnModuleSuccess()
    {
        if (!completed)
            CompletedModule();
    }

    protected virtual void FailSequence()
    {
        ResetTracking();
        OnModuleFailed();
    }

    private void ShowFeedback(FeedbackType feedbackType)
    {
        if (m_feedbackView != null)
            m_feedbackView.ShowFeedback(m_showFeedbackPoint != null ? m_showFeedbackPoint : transform, feedbackType);
    }

    /// <summary>
    /// Arms a bad or neutral module: after the delay it starts and the callback runs.
    /// </summary>
    public void SetupBomb(float delay, Action onSetup)
    {
        DOVirtual.DelayedCall(delay, () =>
        {
            IsStarted = true;
            onSetup?.Invoke();
        });
    }

    protected void ResetTracking()
    {
        Tracking = false;
    }

    /// <summary>Shows or hides the module's parts (its children).</summary>
    protected void ToggleView(bool isVisible)
    {
        foreach (Transform child in transform)
            child.gameObject.SetActive(isVisible);
    }

    /// <summary>After completing: the bomb zooms back out.</summary>
    protected void HandleScaling()
    {
        ApplyZoom(false, Vector3.zero, 0.5f);
    }

    /// <summary>After the completion feedback: the module stops.</summary>
    protected void CloseFeedback()
    {
        DeactivateModule();
    }

    public virtual void SetupModuleLayers() { }

    public virtual void ResetModule() { }


    public void InitBlinkingObjects()
    {
        // Collects every BlinkingObject in the loaded scenes, not only those under this module.
        blinkingObjects = FindObjectsOfType<BlinkingObject>();
        // The serialized config is replaced by the resource named after the type; when that load
        // fails the field becomes null and no blinking logic is created.
        blinkingObjectsConfig = Resources.Load(nameof(BlinkingObjectsConfig)) as BlinkingObjectsConfig;
        if (blinkingObjectsConfig != null)
        {
            // Assumes the injected camera carries a CameraBlinkingObjects component; the length
            // check below runs on it without a null test. The camera's post effect blinks with the
            // logic.
            cameraBlinkingObjects = m_mainCamera.gameObject.GetComponent<CameraBlinkingObjects>();
            blinkingObjectsLogic = new BlinkingObjectsLogic();

            blinkingObjectsLogic.SetConfig(blinkingObjectsConfig);

            if (gameObject.GetComponent<BlinkingObject>() != null)
                blinkingObjectsLogic.AddBlinkingObject(gameObject.GetComponent<BlinkingObject>());

            // Only parts already set by SetInteractionArray are added, so that array must be
            // filled before this call.
            if (interactableObjects != null && interactableObjects.Length > 0)
                blinkingObjectsLogic.AddBlinkingObjects(interactableObjects);

            if (cameraBlinkingObjects.BlinkingObjects != null && cameraBlinkingObjects.BlinkingObjects.Length > 0)
                blinkingObjectsLogic.AddBlinkingObjects(cameraBlinkingObjects.BlinkingObjects);

            blinkingObjectsLogic.OnStartBlinking += () => cameraBlinkingObjects.SetPostEffectEnabled(true);
            blinkingObjectsLogic.OnStopBlinking += () => cameraBlinkingObjects.SetPostEffectEnabled(false);
        }
    }

    public virtual void Validate() { }

    public virtual void PlayAudioComplete()
    {
        m_audioManager.TryPlaySound(m_soundOnComplete);
    }

    public virtual void PlayAudioUse()
    {
        m_audioManager.TryPlaySound(m_soundOnUse);
    }

    public virtual void PlayAudioUse(float time)
    {
        m_audioManager.TryPlaySound(m_soundOnUse, time);
    }

    public virtual void PlayAudioByNameWithPitch(string name, float pitch)
    {
        m_audioManager.TryPlaySoundWithPitch(name, pitch);
    }

    public virtual void PlayAudioByNameWithPitch(string name, float pitch, float time)
    {
        m_audioManager.TryPlaySoundWithPitch(name, pitch, time);
    }

    /// <summary>
    /// A plain play by name uses pitch 1.
    /// </summary>
    public virtual void PlayAudioByName(string name)
    {
        m_audioManager.TryPlaySoundWithPitch(name, 1);
    }

    public virtual void PlayAudioByName(string name, float time)
    {
        m_audioManager.TryPlaySoundWithPitch(name, 1, time);
    }
}
