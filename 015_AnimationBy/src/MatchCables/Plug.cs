/*
 * Animates a cable plug with DOTween. Awake stores the mesh's resting local position, and both the
 * plug and unplug animations tween the mesh back to it. Slot holds the slot the plug sits in.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace MatchCables
{ 
    public class Plug : MonoBehaviour
    { 
        [SerializeField] 
        private GameObject mesh;
        [SerializeField] 
        private PlugSettings settings;

        private Vector3 originMeshLocalPosition;
        public PlugSettings Settings => settings;
        /// <summary>The slot the plug is in, or null while it is out.</summary>
        public Slot Slot { get; set; }

        private void Awake()
        { 
            originMeshLocalPosition = mesh.transform.localPosition;
        }

        /// <summary>
        /// Only the mesh's MeshCollider is tested, within 100 units.
        /// </summary>
        public bool IsHit(Ray ray) 
            => mesh.GetComponent<MeshCollider>()
                .Raycast(ray, out RaycastHit hit, 100) == true;

        /// <summary>
        /// The plug's root jumps straight to the slot. Only the mesh tweens, from wherever it is
        /// back to rest, over plugSpeed seconds, and then onCompleted runs.
        /// </summary>
        public void PlayPlugAnimation(Slot slot, Action onCompleted = null)
        {
            transform.position = slot.transform.position; 

            mesh
                .transform
                .DOLocalMove(originMeshLocalPosition, settings.plugSpeed)
                .OnComplete(() => onCompleted?.Invoke())
                .Play();
        } 

        public void PlayUnplugAnimation(Action onCompleted = null)
        {
            // The mesh jumps by unplugOffset from its current spot, then eases back. For example,
            // rest (0,0,0) with offset (0,0.2,0) jumps to (0,0.2,0) and returns over unplugSpeed
            // seconds.
            var localPos = mesh.transform.localPosition + settings.unplugOffset;
            var duration = settings.unplugSpeed;

            mesh.transform.localPosition = localPos;
            mesh.transform
                .DOLocalMove(originMeshLocalPosition, duration)
                .OnComplete(() => onCompleted?.Invoke())
                .Play();
        } 
    }
}
