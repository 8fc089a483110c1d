/*
 * Reports whether a plug's collider overlaps a box at the connect point, sized to the plug and
 * rotated with the point, testing only the socket's own layer.
 */
using System.Linq;
using UnityEngine;

namespace Mechanics.ConnectAPlug.FixedPlugs
{
    public class FixedSocket : MonoBehaviour
    {
        [SerializeField] private Transform _connectablePoint;

        public Transform ConnectablePoint => _connectablePoint;

        public bool IsHit(FixedPlug plug) => Physics.OverlapBox(_connectablePoint.position,
            plug.GetAbsoluteSizeOfPlug() / 2, _connectablePoint.rotation, 1 << gameObject.layer).Any(h => h == plug.Collider);
    }
}
