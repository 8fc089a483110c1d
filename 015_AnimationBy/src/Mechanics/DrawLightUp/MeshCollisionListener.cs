/*
 * Raises EventMeshCollision whenever this object starts a physics collision, and exposes a
 * serialized Rigidbody for other code to use.
 */
using System;
using UnityEngine;

namespace Mechanics.DrawLightUp
{
    public class MeshCollisionListener : MonoBehaviour
    {
        public event Action EventMeshCollision = delegate { };
        [SerializeField] private Rigidbody m_rigidbody;

        public Rigidbody Rigidbody => m_rigidbody;

        private void OnCollisionEnter(Collision other)
        {
            EventMeshCollision?.Invoke();
        }
    }
}
