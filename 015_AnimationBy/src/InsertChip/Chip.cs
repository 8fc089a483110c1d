/*
 * Runs a chip that the player drags into a socket and that completes its game mode module once
 * inserted. Awake records the chip's first parent and its box colliders, and sizes the chip from
 * those colliders. StartModule gives the chip a show state. LeanTouch finger events, subscribed in
 * Start, are passed to whatever State currently holds. SetToSocket and Insert move the chip
 * through its later states, and Insert ends in a lock state, the OnInsert event and completion,
 * which also sets up the optional Obi wire.
 */
using System;
using System.Collections;
using System.Linq;
using DG.Tweening;
using static Instrument;
using Lean.Touch;
using Obi;
using TMPro;
using UnityEngine; 
using UnityEngine.Rendering; 
using Zenject;

namespace InsertChip 
{
    public class Chip : GameModeModule, IInteractable
    {
        [Space]
        [SerializeField] private Socket socket;
        [SerializeField] private float _lerpPosSpeed;
        [SerializeField] private float _offsetPos; 
        [SerializeField] private GameObject _optionalWireRoot;
        [SerializeField] private ObiRope _optionalWire;
        [SerializeField] private ObiRigidbody _optionalWireEnd;

        [Header("CHIP SETTINGS")]
        [SerializeField] private ChipShowSettings showSettings;
        [SerializeField] private ChipSelectSettings selectSettings;
        [SerializeField] private ChipUnselectSettings unselectSettings;
        [SerializeField] private ChipSetSettings setSettings;
         
        /// <summary>
        /// Starts with an empty handler, so Insert can raise it without a null check; listeners
        /// receive the inserted chip.
        /// </summary>
        public static event Action<Chip> OnInsert = chip => { };
         
        private Transform originParentTransform;
        private Transform _transformParentAtStart;
        private Vector3 originLocalScale;
        private Vector3 originLossyScale;
        private bool _isInteractable; 

        public override ModuleType ModuleType => ModuleType.Chip;
        public override bool InteractionControlled => true;
        public bool IsInteractable => _isInteractable;
        public bool IsForceInteractable => false;
        public Transform OriginParentTransform => originParentTransform;
        public Vector3 OriginLocalScale => originLocalScale;
        public Vector3 OriginLossyScale => originLossyScale;
        /// <summary>
        /// The chip's current behaviour object. Finger events and selection are sent to it
        /// according to its runtime type, so swapping it changes how input is handled.
        /// </summary>
        public IChipState State { get; set; }
        public BoxCollider[] BoxColliders { get; private set; }
        /// <summary>
        /// The largest collider size on each axis, set once in Awake by ComputeSize.
        /// </summary>
        public Vector3 Size { get; private set; }
        public Socket Socket => socket;
        public Camera MainCamera => Camera.main;
        public ChipShowSettings ShowSettings => showSettings;
        public ChipSelectSettings SelectSettings => selectSettings;
        public ChipUnselectSettings UnselectSettings => unselectSettings;
        public ChipSetSettings SetSettings => setSettings;
        public float LerpSpeed => _lerpPosSpeed;
        public float OffsetPos => _offsetPos;

        protected override void Awake()
        {
            base.Awake();
            
            // Read before anything reparents the chip, so it keeps the parent from the scene.
            originParentTransform = transform.parent;
            BoxColliders = GetComponents<BoxCollider>();
            // Must follow the BoxColliders assignment, because ComputeSize loops over that array.
            ComputeSize();
            
            if (MainCamera == null) Debug.LogError($"{nameof(MainCamera)} can not be null...");
        }
        
        private void Start() 
        {
            // These handlers are removed in both DeactivateModule and OnDestroy. Removing a
            // handler that is already gone is a no-op for C# events, so running both is harmless.
            LeanTouch.OnFingerDown += OnFingerDown;
            LeanTouch.OnFingerSet += OnFingerSet;
            LeanTouch.OnFingerUp += OnFingerUp;
        }

        public override void StartModule()
        {
            base.StartModule();

            // The chip has no State until this runs; GetShowState is virtual so a subclass can
            // supply its own show state.
            State = GetShowState();
        }

        protected virtual ChipShowState GetShowState() => new ChipShowState(chip: this, settings: ShowSettings);

        public void SetShowSettings(ChipShowSettings showSettings)
        {
            this.showSettings = showSettings;
            // Replaces the current state with a new show state built from the given settings,
            // whatever state the chip was in.
            State = new ChipShowState(chip: this, settings: ShowSettings);
        }

        private void OnDestroy()
        {
            // Null-conditional because State stays unset if the module never started.
            State?.Deactivate();
            LeanTouch.OnFingerDown -= OnFingerDown;
            LeanTouch.OnFingerSet -= OnFingerSet;
            LeanTouch.OnFingerUp -= OnFingerUp;
            base.OnDestroy();
        }

        public override void DeactivateModule()
        {
            base.DeactivateModule();

            LeanTouch.OnFingerDown -= OnFingerDown;
            LeanTouch.OnFingerSet -= OnFingerSet;
            LeanTouch.OnFingerUp -= OnFingerUp;

            if (_optionalWire != null)
            {
                // The wire's parent is read first and set back afterwards, so the wire keeps its
                // place under that parent.
                var parent = _optionalWire.transform.parent;
                DontDestroyOnLoad(_optionalWire);
                _optionalWire.transform.SetParent(parent);
            }
        }

        #region SET-POSITION
        /// <summary>
        /// Builds new show settings where the origin is the given position plus the stored
        /// ShowSettings.OriginPosition. For example, (1,0,0) plus (0,2,0) gives (1,2,0). The show
        /// position is replaced outright, and rotation, speed, scale, duration and ease are copied.
        /// The showSettings field itself is not changed, so repeated calls offset from the same
        /// stored origin and do not add up.
        /// </summary>
        public void SetPos(Vector3 originPosition, Vector3 showPosition)
        {
            State = new ChipShowState(this, settings: new ChipShowSettings(
                originPosition: originPosition + ShowSettings.OriginPosition,
                showPosition: showPosition,
                showRotation: ShowSettings.ShowRotation,
                rotationSpeed: ShowSettings.RotationSpeed,
                targetScale: ShowSettings.TargetScale,
                showDuration: ShowSettings.ShowDuration,
                showEaseType: ShowSettings.ShowEaseType
            ));
        }
        #endregion

        public override void Demine()
        {
            base.Demine();
        }

        /// <summary>
        /// True if any box collider is hit within 100 units; with no colliders it is false.
        /// </summary>
        public bool IsHit(Ray ray) 
            => BoxColliders
                .FirstOrDefault(x => x.Raycast(ray, out RaycastHit hit, 100) == true) != null;

        #region PRIVATE
        /// <summary>
        /// Keeps the largest unscaled collider size on each axis. For example, colliders (1,2,0.5)
        /// and (3,1,0.5) give (3,2,0.5). With no colliders the size stays zero.
        /// </summary>
        private void ComputeSize()
        {
            float x = 0;
            float y = 0;
            float z = 0;
            
            foreach (var boxCollider in BoxColliders)
            {
                if (boxCollider.size.x > x) x = boxCollider.size.x;
                if (boxCollider.size.y > y) y = boxCollider.size.y;
                if (boxCollider.size.z > z) z = boxCollider.size.z;
            }

            Size = new Vector3(x, y, z);
        }

        private IEnumerator SetNewParent(Transform targetTransformParentAtStart)
        {
            yield return null;
            
            OriginParentTransform.gameObject.SetActive(false);
            
            _transformParentAtStart = transform.parent;
            transform.SetParent(targetTransformParentAtStart);
        }
        #endregion
         
        #region FINGER EVENTS
        private void OnFingerDown(LeanFinger finger)
        {
            HittestChip(finger);
        }

        /// <summary>A finger down on the chip hands it to its show state to drag.</summary>
        private void HittestChip(LeanFinger finger)
        {
            // Only a show state can start a drag; a completed or inactive chip, or one in any
            // other state, ignores the touch.
            if (IsModuleActive && !IsCompleted && State is ChipShowState showState)
                showState.Select(this, finger);
        }
        
        private void OnFingerSet(LeanFinger finger)
        {
            // Unlike finger down, this has no IsCompleted check; any state that implements
            // IFingerEvents receives the event.
            if (IsModuleActive && State is IFingerEvents fingerEvents)
                fingerEvents.OnFingerSet(finger);
        }

        private void OnFingerUp(LeanFinger finger)
        {
            if (IsModuleActive && State is IFingerEvents fingerEvents)
                fingerEvents.OnFingerUp(finger);
        }

        /// <summary>
        /// These only flip the flag read by IsInteractable.
        /// </summary>
        public void InteractionBegin() => _isInteractable = true;
        public void InteractionEnd() => _isInteractable = false;

        #endregion

        /// <summary>
        /// The caller builds the socket state; the chip only stores it.
        /// </summary>
        public void SetToSocket(ChipSetToSocketState chipSetToSocketState)
        {     
            State = chipSetToSocketState;
        }

        /// <summary>The chip is in its socket: it locks, tells of its insertion and completes.</summary>
        public void Insert()
        {
            // The lock state goes in first. ChipLockState does not implement IFingerEvents, so
            // finger events stop reaching the chip, and OnInsert listeners see the chip already
            // locked before the module completes.
            State = new ChipLockState(this);
            OnInsert(this);
            ForceCompleteModule();
        }

        private void ActiveOptionalWire(bool isActive)
        {
            // Without a wire root this does nothing.
            if (_optionalWireRoot != null)
                _optionalWireRoot.SetActive(isActive);
        }

        private void ReleaseModule() => TryCompleteModule();

        public override void ForceCompleteModule()
        {
            // When the wire is active, _optionalWire is used without a null check, so it has to be
            // assigned.
            if (setSettings.IsActiveOptionalWire)
            {
                _optionalWire.simulateWhenOutsideBounds = setSettings.IsSimulateWhenOutsideBounds;
            }
            
            ActiveOptionalWire(setSettings.IsActiveOptionalWire);
            
            // Completion goes through TryCompleteModule, called via ReleaseModule.
            ReleaseModule();
        }
    }
}
