/*
 * Turns a valve model about its local Y axis while a finger drags over it, and completes the
 * module once enough turn is gathered within a time window. LeanTouch finger events are handled
 * only between StartModule and DeactivateModule. A press raycasts and selects. Each held frame
 * measures the finger's angle around the centre of the hit texture coordinates and applies the
 * change through the Cw or Ccw angle logic picked by direction. While selected, Update runs a
 * timer; when it reaches time, the gathered turn and angles go back to zero and the window starts
 * again.
 */
using Lean.Touch;
using UnityEngine;

namespace Valve
{
    public class Valve : ModuleClass
    {
        [Header("Settings")] [SerializeField] private Direction direction;
        [SerializeField] private float rotationSpeed;
        [SerializeField] private float time;
        [SerializeField] private float targetAngle = 360;

        private IAngleLogic angleLogic;

        private bool isSelected;
        private RaycastHit hit;
        private float currentAngle;

        private float lastAngle;
        private float timer;
        /// <summary>
        /// Signed sum of the applied steps, so turning back and forth cancels out.
        /// </summary>
        private float turnedAngle;

        public override ModuleType ModuleType => ModuleType.Valve;

        protected override void Awake()
        {
            CreateInteractionArray();
            // angleLogic has a value from the start, before any press.
            InitAngleLogic();
        }

        public override void StartModule()
        {
            LeanTouch.OnFingerDown += OnFingerDown;
            LeanTouch.OnFingerSet += OnFingerSet;
            LeanTouch.OnFingerUp += OnFingerUp;
        }

        public override void DeactivateModule()
        {
            LeanTouch.OnFingerDown -= OnFingerDown;
            LeanTouch.OnFingerSet -= OnFingerSet;
            LeanTouch.OnFingerUp -= OnFingerUp;
        }

        private void CreateInteractionArray()
        {
            // The MeshCollider is swapped for a new one on the same shared mesh. DestroyImmediate
            // removes the old one at once, so a single collider is left.
            if (gameObject.TryGetComponent(out MeshCollider meshCollider))
            {
                Mesh cachedMesh = meshCollider.sharedMesh;

                MeshCollider tempMeshCollider = gameObject.AddComponent<MeshCollider>();
                tempMeshCollider.sharedMesh = cachedMesh;

                DestroyImmediate(meshCollider);
            }
        }

        public override void Update()
        {
            base.Update();
            if (isSelected)
                UpdateTimer();
        }

        public override void Demine() { }

        public override void ResetModule()
        {
            timer = 0;
            // The model's rotation itself is left as it is.
            turnedAngle = 0;
        }

        private void Select(Vector2 point)
        {
            bool isSelected = IsHit(Camera.main.ScreenPointToRay(point));
            if (isSelected)
            {
                angleLogic = CreateAngleLogic();
                // The call is made for its setting of currentAngle, which then becomes the base
                // for the first held frame.
                GetDeltaAngle(hit.textureCoord);
                lastAngle = currentAngle;
            }
        }

        private void RotateValve()
        {
            var deltaAngle = GetDeltaAngle(hit.textureCoord);

            // The logic of the valve's direction gives the turn its sign.
            angleLogic.ApplyAngle(deltaAngle);

            // A full turn within one time window opens the valve.
            turnedAngle += deltaAngle;
            // Compared by size, so either turning sense counts; e.g. with 10 degrees per frame,
            // 360 takes 36 frames inside the window.
            if (Mathf.Abs(turnedAngle) >= targetAngle)
                HandleCompleteModule();
        }

        private void UpdateTimer()
        {
            // Once the window runs out the gathered turn is lost, so targetAngle must be reached
            // within time seconds of turning.
            if (timer >= time)
            {
                currentAngle = 0;
                lastAngle = 0;
                timer = 0;
                turnedAngle = 0;
                return;
            }

            timer += Time.deltaTime;
        }

        private float GetDeltaAngle(Vector2 hitPoint)
        {
            currentAngle = angleLogic.GetCurrentAngle(hitPoint);

            var deltaAngle = 0f;
            if (timer >= time)
            {
                deltaAngle = 0;
            }
            else
            {
                // The wrap handles the seam at plus or minus 180; e.g. last 170 and current -170
                // give -20, not 340.
                deltaAngle = Mathf.DeltaAngle(currentAngle, lastAngle);
                // A step of 90 degrees or more is read as a jump across the centre and adds
                // nothing.
                if (angleLogic.IsCreationLogicAngle(deltaAngle) == false)
                {
                    angleLogic = CreateAngleLogic();
                    deltaAngle = 0;
                }
            }

            Debug.Log("currentAngle=" + currentAngle + " lastAngle=" + lastAngle + "deltaAngle = " + deltaAngle);
            return deltaAngle;
        }

        private bool IsHit(Ray ray)
        {
            // The hit is stored in the shared field that RotateValve reads, and selection follows
            // any collider the ray hits.
            var isHit = Physics.Raycast(ray, out hit);
            isSelected = isHit;
            return isHit;
        }

        private void InitAngleLogic()
        {
            angleLogic = CreateAngleLogic();
        }

        protected override IAngleLogic CreateAngleLogic() => direction == Direction.CCW ? new CcwAngleLogic(transform) : new CwAngleLogic(transform);

        private void HandleCompleteModule()
        {
            TryCompleteModule();
            // Disabling the component stops Unity calling Update, so the timer stops.
            enabled = false;
        }

        private void OnFingerDown(LeanFinger finger)
        {
            Select(finger.ScreenPosition);
            lastAngle = currentAngle;
            // The valve held under the finger does not let the bomb turn.
            IsLockRotation = isSelected;
        }

        private void OnFingerSet(LeanFinger finger)
        {
            // Frames are skipped when there is no selection, the window has run out, or the ray
            // hits nothing.
            if (!isSelected || timer >= time || !IsHit(Camera.main.ScreenPointToRay(finger.ScreenPosition)))
                return;

            RotateValve();
            // The angle just taken is the one the next frame measures from.
            lastAngle = currentAngle;
        }

        private void OnFingerUp(LeanFinger finger)
        {
            // Releasing ends the drag and lets the bomb turn again.
            isSelected = IsLockRotation = false;
        }
    }
}
