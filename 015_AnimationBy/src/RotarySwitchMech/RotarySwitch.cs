/*
 * Lets the player turn any of several objects by dragging a finger over it, and completes the
 * module once a rotation check over all of them succeeds. Awake stores each object's starting
 * local Euler angles, and ResetModule puts them back. LeanTouch finger events are handled only
 * between StartModule and DeactivateModule. A press raycasts and grabs one object from
 * m_rotationObjects. Each held frame measures the finger's angle around the centre of that
 * object's texture coordinates and turns the object by the change through CwAngleLogic. Lifting
 * the finger drops the grab.
 */
using System.Collections.Generic;
using System.Linq;
using Lean.Touch;
using UnityEngine;
using UnityEngine.Events;

namespace RotarySwitchMech
{
    public class RotarySwitch : GameModeModule
    {
        [SerializeField] private Transform[] m_rotationObjects;
        [SerializeField] private float m_targetRotationAngleX = 360;
        [SerializeField] private float m_minRotationAngle = 90;

        private float m_lastAppliedAngle = 0;
        /// <summary>
        /// Same order as m_rotationObjects, so index i holds the starting angles of object i.
        /// </summary>
        private Vector3[] m_startRotationObjectAngles;
        private IAngleLogic angleLogic;

        private bool isSelected;
        private RaycastHit hit;
        private float currentAngle;

        private float lastAngle;
        private float timer;

        private Transform m_currentInteraction;
        private Plane m_curInteractionPlane;
        private Quaternion m_startLocalRotation;
        private Vector3 m_startInteractionPoint;

        private List<Transform> m_completedParts;

        public override ModuleType ModuleType => ModuleType.Switch;

        protected override void Awake()
        {
            CreateInteractionArray();
        }

        private void CreateInteractionArray()
        {
            // Awake must run before ResetModule, because ResetModule walks this array to restore
            // rotations.
            m_startRotationObjectAngles = new Vector3[m_rotationObjects.Length];

            for (int i = 0; i < m_startRotationObjectAngles.Length; i++)
            {
                m_startRotationObjectAngles[i] = m_rotationObjects[i].localEulerAngles;
            }
        }

        public override void ResetModule()
        {
            base.ResetModule();

            for (int i = 0; i < m_startRotationObjectAngles.Length; i++)
            {
                m_rotationObjects[i].localEulerAngles = m_startRotationObjectAngles[i];
            }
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

        private void OnFingerDown(LeanFinger finger)
        {
            var ray = Camera.main.ScreenPointToRay(finger.ScreenPosition);

            var screenHit = Physics.Raycast(ray, out hit);

            if (screenHit == false)
                return;

            // A hit on any collider that is not one of the rotation objects leaves nothing
            // grabbed, so OnFingerSet ignores the drag.
            isSelected = m_rotationObjects.Contains(hit.transform);

            if (isSelected == false)
                return;

            m_currentInteraction = hit.transform;

            angleLogic = CreateAngleLogic();

            // The grab's first angle becomes lastAngle, so the first held frame measures from the
            // point where the finger touched.
            currentAngle = angleLogic.GetCurrentAngle(hit.textureCoord);
            lastAngle = currentAngle;
        }

        private void OnFingerSet(LeanFinger finger)
        {
            if (isSelected == false)
                return;

            // The angle is taken where the finger now is on the grabbed object.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(finger.ScreenPosition), out hit) == false || hit.transform != m_currentInteraction)
                return;

            currentAngle = angleLogic.GetCurrentAngle(hit.textureCoord);

            // Mathf.DeltaAngle(current, last) gives last minus current, wrapped into [-180, 180];
            // e.g. last 30 and current 20 give 10, which CwAngleLogic applies as -10 about local
            // Y.
            var deltaAngle = Mathf.DeltaAngle(currentAngle, lastAngle);

            Debug.Log("currentAngle=" + currentAngle + " lastAngle=" + lastAngle + "deltaAngle = " + deltaAngle);

            // A step of 90 degrees or more is read as the finger jumping across the centre; the
            // logic is remade and that frame does not turn the object.
            if (angleLogic.IsCreationLogicAngle(deltaAngle) == false)
            {
                angleLogic = CreateAngleLogic();
                deltaAngle = 0;
            }

            angleLogic.ApplyAngle(deltaAngle);

            // Completion is judged over every rotation object at once against the X target and
            // minimum angle, not only the object being grabbed.
            var isModuleCompleted = m_rotationObjects.CompareAxisWithOverwrite(Axis.X, m_targetRotationAngleX, m_minRotationAngle);

            if (isModuleCompleted)
                HandleCompleteModule();

            // Only a frame that hit the grabbed object moves lastAngle, so a frame that missed it
            // is measured from the last good point.
            lastAngle = currentAngle;
            timer = 0;
        }

        private void OnFingerUp(LeanFinger finger)
        {
            isSelected = false;
        }

        /// <summary>
        /// Each grab turns the object it took.
        /// </summary>
        protected override IAngleLogic CreateAngleLogic() => new Valve.CwAngleLogic(m_currentInteraction);

        private void HandleCompleteModule()
        {
            // Unsubscribing first means no further finger event can turn an object or complete the
            // module again.
            DeactivateModule();
            TryCompleteModule();
        }
    }
}
