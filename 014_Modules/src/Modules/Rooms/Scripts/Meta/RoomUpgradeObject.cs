using UnityEngine;

namespace Modules.Drifting.Meta.Controller
{
    /// <summary>
    /// The room-unlock animation shown over the rooms.
    /// </summary>
    public class RoomUpgradeObject : MonoBehaviour
    {
        [SerializeField] private Animator m_animator;

        public void PlaySpineAnimation(string animationName)
        {
            m_animator.SetTrigger(animationName);
        }
    }
}
