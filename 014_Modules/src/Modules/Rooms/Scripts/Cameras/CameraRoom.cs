/*
 * Animates a room camera with one coroutine at a time. A look-at turns the camera toward a world
 * point and narrows its field of view along a curve, holds, then eases back. A bounce slerps the
 * facing back to a stored start direction. Both share the start field of view and facing, captured
 * in Awake and on each PlayLookAt, and both end in ResetPose, which snaps to that pose. During a
 * look-at, the same curve value also drives the room view's translation cycle value.
 */
using System.Collections;
using DG.Tweening;
using Modules.Rooms.Scripts.View;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.Rooms.Scripts.Cameras
{
    public class CameraRoom : MonoBehaviour
    {
        public Camera m_camera;
        [Header("Zoom")]
        [SerializeField] private float m_DeltaFOV;
        [SerializeField] private float m_timeZoomIn;
        [SerializeField] private float m_timeZoomWait;
        [SerializeField] private float m_timeZoomOut;
        [SerializeField] private AnimationCurve m_curve;
        [Header("Bounce")]
        [SerializeField] private float m_DeltaFOVBounce;
        [SerializeField] private float m_timeBounce;
        [SerializeField] private AnimationCurve m_curveBounce;

        public static bool IsEnabled => false;
        /// <summary>
        /// Enumerator of the last started coroutine, kept so the next Play call can stop it. It is
        /// not cleared when the coroutine finishes, so after the first play it stays non-null.
        /// </summary>
        private IEnumerator animation;
        private float startFOV;
        private Vector3 startForward;

        /// <summary>
        /// A bounce before any look-at returns to the pose the camera starts with.
        /// </summary>
        private void Awake()
        {
            startFOV = m_camera.fieldOfView;
            startForward = m_camera.transform.forward;
        }

        public void PlayLookAt(Vector3 position)
        {
            Vector3 direction = position - m_camera.transform.position;
            // A 1000-radian step does not limit the turn, so the result points straight along
            // direction.
            Vector3 targetDirection = Vector3.RotateTowards(m_camera.transform.forward, direction, 1000, 1000);
            // The start FOV and facing are captured here and restored by ResetPose, so Bounce returns
            // to the last look-at start. An earlier animation is put back to its start first, so a
            // look-at over a zoomed one keeps the rest pose.
            if (animation != null)
                ResetPose();
            startFOV = m_camera.fieldOfView;
            startForward = m_camera.transform.forward;

            // Stopping the running animation skips its ResetPose, so the new one starts from the
            // rest pose set above.
            if (animation != null)
            {
                StopCoroutine(animation);
            }

            animation = LookAt(targetDirection);
            StartCoroutine(animation);
        }

        public void PlayBounce()
        {
            // The stopped animation's ResetPose is skipped, so the bounce starts from wherever
            // that animation left the camera, field of view included.
            if (animation != null)
            {
                StopCoroutine(animation);
            }

            animation = Bounce();
            StartCoroutine(animation);
        }

        private IEnumerator LookAt(Vector3 targetDirection)
        {
            RoomsView roomsView = Model.CoreScope.CoreMediator.RoomsView;
            
            // A positive m_DeltaFOV narrows the view: a start of 60 with a delta of 10 zooms to
            // 50.
            float newFOV = startFOV - m_DeltaFOV;
            float time = 0;

            while (time < m_timeZoomIn)
            {
                // The curve is sampled before time advances, so zoom-in stops short of curve(1).
                // With m_timeZoomIn 0.5 and 0.2 s frames it samples 0, 0.4 and 0.8, and the
                // zoom-out then starts at curve(1). A zero duration skips the loop and so never
                // divides by zero.
                float curveTime = m_curve.Evaluate(time / m_timeZoomIn);
                
                time += Time.deltaTime;
                m_camera.transform.forward = Vector3.Slerp(startForward, targetDirection, curveTime);
                roomsView.SetTranslationCycleValue(curveTime);
                m_camera.fieldOfView = Mathf.Lerp(startFOV, newFOV, curveTime);
                
                yield return null;
            }

            yield return new WaitForSeconds(m_timeZoomWait);

            time = 0;
            while (time < m_timeZoomOut)
            {
                float curveTime = m_curve.Evaluate(1.0f - (time / m_timeZoomOut));
                
                time += Time.deltaTime;
                m_camera.transform.forward = Vector3.Slerp(startForward, targetDirection, curveTime);
                roomsView.SetTranslationCycleValue(curveTime);
                m_camera.fieldOfView = Mathf.Lerp(startFOV, newFOV, curveTime);

                yield return null;
            }
            
            ResetPose();
        }

        private IEnumerator Bounce()
        {
            float time = 0;

            while (time < m_timeBounce)
            {
                time += Time.deltaTime;
                // Each frame slerps from the current facing, so the remaining gap shrinks step by
                // step. The field of view is not touched until ResetPose.
                m_camera.transform.forward = Vector3.Slerp(m_camera.transform.forward, startForward, m_curveBounce.Evaluate(time / m_timeBounce));
                
                yield return null;
            }
            
            ResetPose();
        }

        private void ResetPose()
        {
            m_camera.transform.forward = startForward;
            m_camera.fieldOfView = startFOV;
            
            RoomsView roomsView = Model.CoreScope.CoreMediator.RoomsView;
            roomsView.SetSliceCycleValue(1);
        }
    }
}
